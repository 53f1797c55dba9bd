// Stand-in for the game's score service, which can't be had here: a small HTTP server on 127.0.0.1.
// It answers POST .../authenticateplayer (any host: it is reached as the HTTP_PROXY, so request URIs
// come in absolute form) with <xml><playerId>ID</playerId></xml>: the id of the user in its users file
// (`name password id` per line) whose name and password match the posted <userId> and <password>,
// else -1. Anything else gets 404. Start: dotnet run --project stubs/ScoreService [-- PORT [USERS_FILE]]
// (PORT else $SCORE_SERVICE_PORT else 8099; USERS_FILE else users.txt beside it).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

public sealed class ScoreServer : IDisposable
{
	readonly TcpListener listener;
	readonly string usersFile;
	public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

	ScoreServer(int port, string usersFile)
	{
		this.usersFile = usersFile;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	// port 0 picks a free port (see Port).
	public static ScoreServer Start(int port, string usersFile) => new ScoreServer(port, usersFile);

	public void Dispose() => listener.Stop();

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : int.Parse(Environment.GetEnvironmentVariable("SCORE_SERVICE_PORT") ?? "8099");
		string users = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "users.txt");
		using ScoreServer s = Start(port, users);
		Console.WriteLine("score service stand-in on 127.0.0.1:" + s.Port + ", users from " + users + " (Ctrl+C stops)");
		Thread.Sleep(Timeout.Infinite);
	}

	void Serve()
	{
		while (true)
		{
			TcpClient c;
			try { c = listener.AcceptTcpClient(); } catch (SocketException) { return; } catch (ObjectDisposedException) { return; }
			using (c) try { Handle(c.GetStream()); } catch (IOException) { }
		}
	}

	void Handle(NetworkStream s)
	{
		string[] request = ReadLine(s).Split(' ');
		int length = 0;
		for (string h; (h = ReadLine(s)).Length > 0;)
			if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
		byte[] body = new byte[length];
		for (int n = 0; n < length;) { int r = s.Read(body, n, length - n); if (r <= 0) break; n += r; }
		string path = request.Length > 1 ? request[1].Split('?')[0] : "";
		string status = "404 Not Found", reply = "";
		if (request[0] == "POST" && path.EndsWith("/authenticateplayer", StringComparison.OrdinalIgnoreCase))
		{
			status = "200 OK";
			reply = "<xml><playerId>" + Authenticate(Encoding.UTF8.GetString(body)) + "</playerId></xml>";
		}
		Console.WriteLine(request[0] + " " + path + " -> " + status + " " + reply);
		byte[] r8 = Encoding.UTF8.GetBytes(reply);
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/xml\r\nContent-Length: " + r8.Length + "\r\nConnection: close\r\n\r\n");
		s.Write(head); s.Write(r8);
	}

	string Authenticate(string xml)
	{
		var doc = new XmlDocument { XmlResolver = null };
		try { doc.LoadXml(xml); } catch (XmlException) { return "-1"; }
		string user = doc.GetElementsByTagName("userId").Count > 0 ? doc.GetElementsByTagName("userId")[0].InnerText : null;
		string password = doc.GetElementsByTagName("password").Count > 0 ? doc.GetElementsByTagName("password")[0].InnerText : null;
		foreach (string line in File.ReadAllLines(usersFile))
		{
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 3 && !w[0].StartsWith("#") && w[0] == user && w[1] == password) return w[2];
		}
		return "-1";
	}

	static string ReadLine(NetworkStream s)
	{
		var sb = new StringBuilder();
		for (int b; (b = s.ReadByte()) >= 0 && b != '\n';) if (b != '\r') sb.Append((char)b);
		return sb.ToString();
	}
}
