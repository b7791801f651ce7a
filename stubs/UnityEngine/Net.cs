// Stand-in for Unity's WWW and WWWForm: real HTTP (GET, or POST with a form), run in the
// background; isDone turns true when the answer is in, as a coroutine's yield expects.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		/// <summary>
		/// Unity sends binary data as a multipart file part; this stub adds it as a Base64 text
		/// field in the url-encoded form instead.
		/// </summary>
		public void AddBinaryData(string name, byte[] data) { AddField(name, Convert.ToBase64String(data)); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		byte[] m_bytes = new byte[0];
		string m_error;
		volatile bool m_done;
		public string url { get; private set; }

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r;
					if (postData == null) r = await client.GetAsync(url);
					else
					{
						ByteArrayContent content = new ByteArrayContent(postData);
						content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
						r = await client.PostAsync(url, content);
					}
					m_bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { m_error = e.InnerException != null ? e.InnerException.Message : e.Message; }
				m_done = true;
			});
		}
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_done ? 1 : 0; } }
		public float uploadProgress { get { return m_done ? 1 : 0; } }
		public string error { get { return m_done ? m_error : null; } }
		public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }
		public string text { get { return m_done ? Encoding.UTF8.GetString(m_bytes) : ""; } }
		/// <summary>
		/// Unlike Unity, which builds the texture from the downloaded image, this stub ignores the
		/// response and returns a new blank 8x8 texture.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(8, 8); } }
		public AudioClip audioClip { get { return new AudioClip(); } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
		/// <summary>
		/// The body is empty here, whereas Unity loads the downloaded image into tex.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { }
		// For the host and tests: waits (in real time) for the answer.
		public bool WaitDone(int ms) { return task.Wait(ms); }
	}
}
