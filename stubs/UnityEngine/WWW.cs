// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm over HttpClient; the frame loop waits for every pending request.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		internal static readonly List<WWW> s_Pending = new List<WWW>();
		readonly Task<(byte[], string)> m_Task;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		bool m_Done;

		public WWW(string url) : this(url, null) { }

		// The request starts at once: a form is POSTed url-encoded, else it is a GET.
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			m_Task = Send(url, form);
			s_Pending.Add(this);
		}

		static async Task<(byte[], string)> Send(string url, WWWForm form)
		{
			try
			{
				using HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (form != null) request.Content = new FormUrlEncodedContent(form.m_Fields);
				using HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false);
				byte[] data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				return (data, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
			}
			catch (Exception e) { return (new byte[0], e.Message); }
		}

		public string url { get; }
		public bool isDone => m_Done;
		public float progress => m_Done ? 1f : 0f;
		public string error => m_Error;
		public byte[] bytes => m_Bytes;
		public string text => m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? Encoding.UTF8.GetString(m_Bytes, 3, m_Bytes.Length - 3) : Encoding.UTF8.GetString(m_Bytes);
		public Texture2D texture => new Texture2D(2, 2);

		public void Dispose() { s_Pending.Remove(this); }

		// Blocks until every pending request has its answer (30 s at most), so a coroutine that yields a
		// WWW always resumes on the next frame with the answer.
		internal static void CompleteAll()
		{
			DateTime deadline = DateTime.UtcNow.AddSeconds(30);
			foreach (WWW w in s_Pending.ToArray())
			{
				TimeSpan left = deadline - DateTime.UtcNow;
				if (w.m_Task.Wait(left > TimeSpan.Zero ? left : TimeSpan.Zero)) (w.m_Bytes, w.m_Error) = w.m_Task.Result;
				else w.m_Error = "Request timeout";
				w.m_Done = true;
			}
			s_Pending.Clear();
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}
}
