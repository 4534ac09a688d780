// Stand-in for the studio's store: an HTTP server on the loopback address that the game reaches through
// http_proxy. It knows no accounts, so it answers every request "no_user".
// Port: the first argument (0 picks a free one), else 8080.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Store
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 8080);
			listener.Start();
			Console.WriteLine("Store listening on " + listener.LocalEndpoint);
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					try { Answer(client.GetStream()); }
					catch (IOException) { }
				}
			}
		}

		static void Answer(NetworkStream stream)
		{
			// Reads the request line and headers, then the body, before answering.
			string head = "";
			while (!head.EndsWith("\r\n\r\n"))
			{
				int b = stream.ReadByte();
				if (b < 0) return;
				head += (char)b;
			}
			int length = 0;
			foreach (string line in head.Split("\r\n"))
				if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
			stream.ReadExactly(new byte[length]);
			byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: 7\r\nConnection: close\r\n\r\nno_user");
			stream.Write(answer);
		}
	}
}
