using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

// A web server on loopback for the web view tests: each path answers with its page, or redirects with a cookie.
public class LocalWebServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public readonly ConcurrentDictionary<string, int> Hits = new ConcurrentDictionary<string, int>();
	public Action<string> OnRequest = path => { };

	public LocalWebServer()
	{
		BaseUrl = $"http://127.0.0.1:{FreePort()}/";
		listener.Prefixes.Add(BaseUrl);
		listener.Start();
		Task.Run(Serve);
	}

	public string BaseUrl { get; }

	public static int FreePort()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string path = context.Request.Url.AbsolutePath;
			Hits.AddOrUpdate(path, 1, (_, n) => n + 1);
			OnRequest(path);
			var response = context.Response;
			if (path == "/signon")
			{
				response.AppendHeader("Set-Cookie", "SignOnToken=tok-42; Path=/");
				response.Redirect(BaseUrl + "complete?from=signon");
			}
			else if (path == "/jump")
				response.Redirect("proxyapp://opened?item=7");
			byte[] body = Encoding.UTF8.GetBytes($"<html><head><title>Page {path}</title></head><body></body></html>");
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}

	public void Dispose() => listener.Close();
}
