// Stand-in for the game's scores server: a small HTTP server on 127.0.0.1 that answers any GET,
// whatever host or path it names (as a proxy sees it), with the rates file it was started with.
// Usage: ScoresServer PORT RATES_FILE
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class ScoresServer
{
	readonly TcpListener listener;
	readonly string ratesFile;

	public ScoresServer(int port, string ratesFile)
	{
		this.ratesFile = ratesFile;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public static void Main(string[] args)
	{
		if (args.Length < 2) { Console.Error.WriteLine("usage: ScoresServer PORT RATES_FILE"); Environment.Exit(2); }
		var server = new ScoresServer(int.Parse(args[0]), args[1]);
		Console.WriteLine("scores server on http://127.0.0.1:" + server.Port + "/ serving " + args[1]);
		server.Serve();
	}

	/// <summary>Answers requests on a background thread until the process ends.</summary>
	public void Start() { new Thread(Serve) { IsBackground = true }.Start(); }

	public void Stop() { listener.Stop(); }

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (SocketException) { return; }
			catch (ObjectDisposedException) { return; }
			using (client)
			using (var stream = client.GetStream())
			{
				var reader = new StreamReader(stream, Encoding.ASCII);
				string request = reader.ReadLine() ?? "";
				string line;
				while (!string.IsNullOrEmpty(line = reader.ReadLine())) { }
				var body = Encoding.UTF8.GetBytes(request.StartsWith("GET ") ? File.ReadAllText(ratesFile) : "");
				var status = request.StartsWith("GET ") ? "200 OK" : "405 Method Not Allowed";
				var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(body, 0, body.Length);
			}
		}
	}
}
