// Stand-in for UnityEngine.WWW (downloads): written for this project from how the game's scripts use it. It reads a local
// file path or file:// URL at once, or fetches from an http server on this machine; other hosts answer with an error.
// Images are not decoded: texture is a blank Texture2D (a PNG's size is read from its header; missing art is 8x8).
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable, Engine.IWait
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> fetch;
		byte[] data;
		string failure;
		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
			{
				if (uri.IsLoopback) fetch = http.GetByteArrayAsync(uri);
				else failure = "Could not resolve host: " + uri.Host;
				return;
			}
			string path = uri != null && uri.IsFile ? uri.LocalPath : url;
			try { data = File.ReadAllBytes(path); }
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException) { failure = "Couldn't open file " + path; }
		}

		public bool isDone { get { return fetch == null || fetch.IsCompleted; } }
		bool Engine.IWait.keepWaiting { get { return !isDone; } }
		public float progress { get { return isDone ? 1f : 0f; } }

		void Finish()
		{
			if (fetch == null || data != null || failure != null) return;
			try { data = fetch.GetAwaiter().GetResult(); }
			catch (Exception e) { failure = e.InnerException != null ? e.InnerException.Message : e.Message; }
		}

		public string error { get { Finish(); return failure; } }
		public byte[] bytes { get { Finish(); return data ?? new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { var t = new Texture2D(8, 8); LoadImageIntoTexture(t); return t; } }

		public void LoadImageIntoTexture(Texture2D tex)
		{
			byte[] b = bytes;
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G')
			{
				tex.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				tex.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
			}
			else { tex.width = 8; tex.height = 8; }
		}

		public void Dispose() { data = null; }
	}
}
