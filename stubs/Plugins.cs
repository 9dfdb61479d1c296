// Stand-ins for the game's Android plug-ins: AdmobAd (banner ads), IABAndroid (in-app billing) and FacebookAndroid (sign-in).
// They keep what they are told; billing never marks anything bought.

public class AdmobAd
{
	static AdmobAd instance = new AdmobAd();
	public bool bannerShown;
	public static AdmobAd Instance() { return instance; }
	public void ShowBannerAd() { bannerShown = true; }
	public void HideBannerAd() { bannerShown = false; }
}

public static class IABAndroid
{
	public static string publicKey;
	public static void init(string key) { publicKey = key; }
}

public static class FacebookAndroid
{
	public static bool initialized;
	public static void init(bool value) { initialized = value; }
}
