// Stand-in for the game's web server: builds the share message from the posted score and records
// each clear log it receives. It listens on loopback only; the game's own URLs reach it as their
// proxy (http_proxy), so any host name is answered by path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Server
{
	public class GameServer : IDisposable
	{
		readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

		/// <summary>The form fields of each clear log received, in order.</summary>
		public readonly List<Dictionary<string, string>> ClearLogs = new List<Dictionary<string, string>>();

		public GameServer(int port = 0)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Task.Run(Accept);
		}

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		/// <summary>The answer to a posted form, by the request's path.</summary>
		public string Answer(string path, Dictionary<string, string> form, out int status)
		{
			status = 200;
			if (path.EndsWith("/twitter/str_a.php"))
			{
				form.TryGetValue("point", out string point);
				return "I escaped from " + point + " rooms!\n#EscapeGame";
			}
			if (path == "/log")
			{
				lock (ClearLogs) ClearLogs.Add(form);
				return "ok";
			}
			status = 404;
			return "not found";
		}

		async Task Accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = await listener.AcceptTcpClientAsync();
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				_ = Task.Run(() => Handle(client));
			}
		}

		void Handle(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string[] request = (reader.ReadLine() ?? "").Split(' ');
				int length = 0;
				for (string header; !string.IsNullOrEmpty(header = reader.ReadLine());)
				{
					if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(header.Substring(15).Trim());
				}
				char[] body = new char[length];
				for (int read = 0; read < length;) read += reader.Read(body, read, length - read);
				string path = request.Length > 1 ? new Uri(new Uri("http://localhost"), request[1]).AbsolutePath : "/";
				Dictionary<string, string> form = new string(body).Split('&', StringSplitOptions.RemoveEmptyEntries)
					.Select(p => p.Split('=')).ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
				string answer = Answer(path, form, out int status);
				Console.WriteLine("[server] " + string.Join(" ", request.Take(2)) + " " + string.Join("&", form.Select(kv => kv.Key + "=" + kv.Value)) + " -> " + status);
				byte[] content = Encoding.UTF8.GetBytes(answer);
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head);
				stream.Write(content);
			}
		}

		public void Dispose() { listener.Stop(); }
	}
}
