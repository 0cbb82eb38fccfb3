// Stand-in for the game's online scores server (the one the Highscore client talks to): a plain HTTP
// server on this machine (127.0.0.1) that keeps the posted scores in memory and answers the table.
//   GET /post?name=N&id=I&score=S   keeps the posted score
//   GET /table                      the best eleven, one "pos|name|score|id" line each; free places
//                                   are answered as empty lines ("pos||0|"), so the table always has eleven places
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class OnlineScoresServer : IDisposable
{
	public const int TableSize = 11;
	class Row { public string name, id; public int score; }
	readonly HttpListener listener = new HttpListener();
	readonly List<Row> rows = new List<Row>();
	public int Port { get; private set; }
	public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

	/// <summary>Starts listening on 127.0.0.1 at the port, or at a free one when port is 0.</summary>
	public OnlineScoresServer(int port = 0)
	{
		if (port == 0)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Port = port;
		listener.Prefixes.Add(Url);
		listener.Start();
		new Thread(Serve) { IsBackground = true, Name = "scores server" }.Start();
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = listener.GetContext(); }
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
			int status = 200;
			string answer;
			lock (rows)
			{
				string path = c.Request.Url.AbsolutePath.Trim('/');
				var q = c.Request.QueryString;
				int score;
				if (path == "post" && int.TryParse(q["score"], out score))
				{
					rows.Add(new Row { name = q["name"] ?? "", id = q["id"] ?? "", score = score });
					answer = "OK";
				}
				else if (path == "table") answer = Table();
				else { status = 400; answer = "unknown request"; }
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			c.Response.StatusCode = status;
			c.Response.ContentType = "text/plain; charset=utf-8";
			c.Response.ContentLength64 = bytes.Length;
			c.Response.OutputStream.Write(bytes, 0, bytes.Length);
			c.Response.Close();
		}
	}

	string Table()
	{
		var best = rows.OrderByDescending(r => r.score).Take(TableSize).ToList();
		var text = new StringBuilder();
		for (int i = 0; i < TableSize; i++)
			text.Append(i + 1).Append('|').Append(i < best.Count ? best[i].name + "|" + best[i].score + "|" + best[i].id : "|0|").Append('\n');
		return text.ToString();
	}

	public void Dispose() { listener.Close(); }
}
