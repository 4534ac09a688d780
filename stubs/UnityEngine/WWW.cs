// Stand-in for the Unity engine's WWW: reads file:// URLs, and posts forms over HTTP through the standard
// http_proxy setting, read at each request. The request completes before the constructor returns; a coroutine's
// yield on it resumes two frames after the one that made it, so the wait shows as a real request's would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
	}

	public class WWW
	{
		public readonly string url;
		readonly int frame = Time.frameCount;
		public bool isDone { get { return Time.frameCount > frame + 1; } }
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("file://")) { bytes = File.ReadAllBytes(url.Substring(7)); return; }
				HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
				using HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(Environment.GetEnvironmentVariable("http_proxy")) }) { Timeout = TimeSpan.FromSeconds(10) };
				HttpResponseMessage response = client.Send(request);
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = (e.InnerException ?? e).Message; }
		}

		/// <summary>A clip named after the file; a WAV file's header gives its length.</summary>
		public AudioClip GetAudioClip(bool threeD)
		{
			float length = 0;
			if (bytes.Length >= 44 && System.Text.Encoding.ASCII.GetString(bytes, 0, 4) == "RIFF")
				length = (float)(bytes.Length - 44) / Math.Max(1, BitConverter.ToInt32(bytes, 28));
			return new AudioClip { name = Path.GetFileNameWithoutExtension(url), length = length };
		}
		public AudioClip audioClip { get { return GetAudioClip(true); } }
	}
}
