using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

// A small HTTP server on this machine for the tests that need the game's servers (news, scores):
// it answers each request with what the handler returns, and keeps the requests it got.
public sealed class LocalServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly Func<string, string, string> handler;
	public readonly List<string> Requests = new List<string>();
	public readonly string Url;

	public LocalServer(Func<string, string, string> handler)
	{
		this.handler = handler;
		// Binding to port 0 lets the system pick a free port. The probe is stopped so HttpListener
		// can take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		// A background thread doesn't keep the test process alive.
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			// GetContext throws once Dispose stops the listener, which ends the thread.
			try { c = listener.GetContext(); }
			catch (Exception) { return; }
			string body = new StreamReader(c.Request.InputStream).ReadToEnd();
			string path = c.Request.Url.AbsolutePath;
			// Requests are kept as the path, then '?' and the body when there is one.
			lock (Requests) Requests.Add(path + (body.Length > 0 ? "?" + body : ""));
			// A null answer is sent as an empty body.
			byte[] answer = Encoding.UTF8.GetBytes(handler(path, body) ?? "");
			c.Response.ContentLength64 = answer.Length;
			c.Response.OutputStream.Write(answer, 0, answer.Length);
			c.Response.Close();
		}
	}

	public void Dispose() { listener.Stop(); listener.Close(); }
}
