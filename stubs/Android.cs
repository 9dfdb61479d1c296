// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and the device behind it:
// java/util/Locale.getDefault().getLanguage() answers the language of the LANG environment variable, "en" when unset.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public T Call<T>(string method)
		{
			if (className != "java/util/Locale" || method != "getLanguage") throw new NotSupportedException(className + "." + method);
			string lang = Environment.GetEnvironmentVariable("LANG");
			if (string.IsNullOrEmpty(lang)) return (T)(object)"en";
			return (T)(object)lang.Split('_', '.')[0].ToLowerInvariant();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T CallStatic<T>(string method)
		{
			if (className != "java/util/Locale" || method != "getDefault") throw new NotSupportedException(className + "." + method);
			return (T)(object)new AndroidJavaObject(className);
		}
	}
}
