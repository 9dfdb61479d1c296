// Stand-in for Unity's WWW and WWWForm: real HTTP to the address given, done in the background while frames run.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal Dictionary<string, string> fields = new Dictionary<string, string>();
		/// <summary>
		/// Adding a field name twice keeps only the last value in this stub, whereas Unity's
		/// WWWForm sends both fields.
		/// </summary>
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}

	public class WWW
	{
		static HttpClient client = new HttpClient();
		Task<string> request;
		string failure;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			request = Send(url, form);
		}

		async Task<string> Send(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				string body = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) failure = ((int)response.StatusCode) + " " + response.ReasonPhrase;
				return body;
			}
			catch (System.Exception e)
			{
				failure = e.Message;
				return "";
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return isDone ? request.Result : ""; } }
		public string error { get { return isDone ? failure : null; } }
	}
}
