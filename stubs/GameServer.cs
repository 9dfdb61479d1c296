// Stand-in for the game's online server, which can't be had here: it answers DatabaseManager's four requests
// (getID, submitData, getScores, uploadLevel) over HTTP on loopback, and keeps what it is sent in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer
{
	public const int DefaultPort = 8087;
	HttpListener listener = new HttpListener();
	int nextPlayerId = 1, nextLevelId = 1;
	public Dictionary<string, string> stats = new Dictionary<string, string>();
	public Dictionary<int, Dictionary<string, string>> levels = new Dictionary<int, Dictionary<string, string>>();
	Dictionary<int, float> ratings = new Dictionary<int, float>();

	public GameServer(int port) { listener.Prefixes.Add("http://localhost:" + port + "/"); }

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Close(); }

	// Other players' votes; only a test's own call seeds one.
	public void Rate(int levelId, float rating) { lock (this) ratings[levelId] = rating; }

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); } catch (Exception) { return; }
			string answer;
			lock (this) answer = Answer(context.Request);
			byte[] body = Encoding.UTF8.GetBytes(answer ?? "");
			context.Response.StatusCode = answer == null ? 404 : 200;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	string Answer(HttpListenerRequest request)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		string body = new StreamReader(request.InputStream).ReadToEnd();
		foreach (string pair in (body + "&" + request.Url.Query.TrimStart('?')).Split('&'))
			if (pair.Contains("="))
				form[Uri.UnescapeDataString(pair.Split('=')[0])] = Uri.UnescapeDataString(pair.Split('=')[1].Replace('+', ' '));
		switch (request.Url.AbsolutePath)
		{
			case "/getID":
				return (nextPlayerId++).ToString();
			case "/submitData":
				stats[form["id"]] = form["data"];
				return "OK";
			case "/uploadLevel":
				levels[nextLevelId] = form;
				return (nextLevelId++).ToString();
			case "/getScores":
				StringBuilder scores = new StringBuilder();
				foreach (string id in form["ids"].Split(','))
				{
					float rating;
					ratings.TryGetValue(int.Parse(id), out rating);
					scores.Append(id + "," + rating.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n");
				}
				return scores.ToString();
		}
		return null;
	}
}
