// Stands in for Unity's WWW and WWWForm: a real HTTP GET/POST, sent to GAME_HOST through StandIn.HostSetting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StandIn;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly StringBuilder m_body = new StringBuilder();

		public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
		public byte[] data => Encoding.UTF8.GetBytes(m_body.ToString());

		public void AddField(string fieldName, string value)
		{
			if (m_body.Length > 0)
				m_body.Append('&');
			m_body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}
	}

	// Yielding a WWW waits until the response (or the failure) has arrived.
	public sealed class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		readonly Task m_task;
		byte[] m_bytes = new byte[0];
		string m_error;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			m_task = Send(HostSetting.Map(url), postData, headers);
		}

		async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
					request.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (var h in headers)
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				using (HttpResponseMessage response = await s_client.SendAsync(request).ConfigureAwait(false))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_error = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
			}
		}

		public string url { get; }
		public bool isDone => m_task.IsCompleted;
		/// <summary>
		/// Unity's progress rises as the data arrives; this stub reports only 0 until the request
		/// ends, then 1.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
		public string error => isDone ? m_error : null;
		public byte[] bytes => isDone ? m_bytes : new byte[0];
		public string text => isDone ? new UTF8Encoding(false).GetString(m_bytes) : "";
		public override bool keepWaiting => !isDone;

		/// <summary>
		/// Unity's Dispose aborts a pending download; this one does nothing, so the request runs
		/// on.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
