// Stand-in for the report server that renders reports: a minimal HTTP/1.1 server on a TcpListener
// bound to 127.0.0.1 only. It reads a request line, headers and a body (Content-Length or
// chunked), answers "Expect: 100-continue", keeps connections alive, and merges the query string
// with a form body into one parameter table (body wins): split on '&' and the first '=',
// URL-decode, expand "&#NNN;", lower-case the keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ReportServer
{
	/// <summary>
	/// Start must come before Run: it binds the listener and returns the actual port, which matters
	/// when port 0 was asked for. Run then blocks, accepting connections and handing each to Serve
	/// on a background thread of its own. Stop sets the volatile stopping flag and stops the
	/// listener, so the blocked accept fails and Run returns. Serve answers requests one after
	/// another on the same connection: it reads the request with ReadLine and ReadBody, fills the
	/// parameter table with AddParameters, calls the handler and sends the reply with Write. An
	/// exception from the handler becomes a 500 reply, while I/O and socket errors just close the
	/// connection.
	/// </summary>
	public sealed class HttpServer
	{
		private readonly TcpListener listener;
		private readonly Func<string, string, Dictionary<string, string>, Reply> handler;
		private readonly bool verbose;
		private volatile bool stopping;

		public HttpServer(int port, Func<string, string, Dictionary<string, string>, Reply> handler, bool verbose)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			this.handler = handler;
			this.verbose = verbose;
		}

		public int Start()
		{
			listener.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		public void Stop()
		{
			stopping = true;
			listener.Stop();
		}

		public void Run()
		{
			while (!stopping)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (SocketException)
				{
					if (stopping)
					{
						return;
					}
					continue;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				// A thread of its own: a kept-alive connection blocks in its read, and on pool threads
				// a few of them starve the pool, so each new connection waited about a second.
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					client.NoDelay = true;
					NetworkStream stream = client.GetStream();
					stream.ReadTimeout = 60000;
					BufferedStream input = new BufferedStream(stream);
					while (!stopping)
					{
						string requestLine = ReadLine(input);
						if (requestLine == null)
						{
							return;
						}
						if (requestLine.Length == 0)
						{
							continue;
						}
						string[] parts = requestLine.Split(' ');
						if (parts.Length != 3 || !parts[2].StartsWith("HTTP/", StringComparison.Ordinal))
						{
							Write(stream, new Reply { Status = 400, ContentType = "text/plain", Body = Encoding.ASCII.GetBytes("bad request line\n") }, false, false);
							return;
						}
						Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						string line;
						while ((line = ReadLine(input)) != null && line.Length > 0)
						{
							int colon = line.IndexOf(':');
							if (colon > 0)
							{
								headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
							}
						}
						if (line == null)
						{
							return;
						}
						string method = parts[0].ToUpperInvariant();
						bool http11 = parts[2] == "HTTP/1.1";
						headers.TryGetValue("Connection", out string connection);
						bool keepAlive = http11 ? !"close".Equals(connection, StringComparison.OrdinalIgnoreCase) : "keep-alive".Equals(connection, StringComparison.OrdinalIgnoreCase);
						if (headers.TryGetValue("Expect", out string expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
						{
							byte[] go = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
							stream.Write(go, 0, go.Length);
						}
						byte[] body = ReadBody(input, headers);
						Reply reply;
						string target = parts[1];
						int question = target.IndexOf('?');
						string path = question >= 0 ? target.Substring(0, question) : target;
						string query = question >= 0 ? target.Substring(question + 1) : "";
						Dictionary<string, string> parameters = new Dictionary<string, string>();
						if (method != "GET" && method != "POST" && method != "HEAD")
						{
							reply = new Reply { Status = 405, ContentType = "text/plain", Body = Encoding.ASCII.GetBytes("method not allowed\n") };
						}
						else
						{
							AddParameters(parameters, query);
							headers.TryGetValue("Content-Type", out string contentType);
							if (method == "POST" && body.Length > 0 && (contentType == null || contentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase)))
							{
								AddParameters(parameters, Encoding.UTF8.GetString(body));
							}
							try
							{
								reply = handler(method, path, parameters);
							}
							catch (Exception ex)
							{
								reply = new Reply { Status = 500, ContentType = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes("report server stand-in failed: " + ex + "\n") };
							}
						}
						if (verbose)
						{
							parameters.TryGetValue("cmd", out string cmd);
							parameters.TryGetValue("page", out string page);
							Console.WriteLine(method + " " + path + " cmd=" + cmd + " page=" + page + " -> " + reply.Status + " " + reply.ContentType + " " + reply.Body.Length + " bytes");
						}
						Write(stream, reply, keepAlive, method == "HEAD");
						if (!keepAlive)
						{
							return;
						}
					}
				}
				catch (IOException)
				{
				}
				catch (SocketException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		private static void Write(Stream stream, Reply reply, bool keepAlive, bool headOnly)
		{
			StringBuilder head = new StringBuilder();
			head.Append("HTTP/1.1 ").Append(reply.Status).Append(' ').Append(Reason(reply.Status)).Append("\r\n");
			head.Append("Content-Type: ").Append(reply.ContentType).Append("\r\n");
			head.Append("Content-Length: ").Append(reply.Body.Length.ToString(CultureInfo.InvariantCulture)).Append("\r\n");
			head.Append("Cache-Control: no-cache\r\n");
			head.Append("Connection: ").Append(keepAlive ? "keep-alive" : "close").Append("\r\n\r\n");
			byte[] headBytes = Encoding.ASCII.GetBytes(head.ToString());
			stream.Write(headBytes, 0, headBytes.Length);
			if (!headOnly)
			{
				stream.Write(reply.Body, 0, reply.Body.Length);
			}
			stream.Flush();
		}

		private static string Reason(int status)
		{
			switch (status)
			{
				case 200: return "OK";
				case 400: return "Bad Request";
				case 404: return "Not Found";
				case 405: return "Method Not Allowed";
				default: return "Internal Server Error";
			}
		}

		private static string ReadLine(Stream input)
		{
			StringBuilder line = new StringBuilder();
			while (true)
			{
				int b = input.ReadByte();
				if (b < 0)
				{
					return line.Length > 0 ? line.ToString() : null;
				}
				if (b == '\n')
				{
					if (line.Length > 0 && line[line.Length - 1] == '\r')
					{
						line.Length--;
					}
					return line.ToString();
				}
				if (line.Length > 65536)
				{
					throw new IOException("header line too long");
				}
				line.Append((char)b);
			}
		}

		private static byte[] ReadBody(Stream input, Dictionary<string, string> headers)
		{
			if (headers.TryGetValue("Transfer-Encoding", out string encoding) && encoding.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				MemoryStream body = new MemoryStream();
				while (true)
				{
					string sizeLine = ReadLine(input) ?? throw new IOException("chunked body ended early");
					int semicolon = sizeLine.IndexOf(';');
					int size = int.Parse(semicolon >= 0 ? sizeLine.Substring(0, semicolon) : sizeLine, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
					if (size == 0)
					{
						while (!string.IsNullOrEmpty(ReadLine(input)))
						{
						}
						return body.ToArray();
					}
					byte[] chunk = ReadExactly(input, size);
					body.Write(chunk, 0, chunk.Length);
					ReadLine(input);
				}
			}
			if (headers.TryGetValue("Content-Length", out string lengthText) && int.TryParse(lengthText, out int length) && length > 0)
			{
				if (length > 16 * 1024 * 1024)
				{
					throw new IOException("request body too large");
				}
				return ReadExactly(input, length);
			}
			return new byte[0];
		}

		private static byte[] ReadExactly(Stream input, int length)
		{
			byte[] data = new byte[length];
			int offset = 0;
			while (offset < length)
			{
				int read = input.Read(data, offset, length - offset);
				if (read <= 0)
				{
					throw new IOException("body ended early");
				}
				offset += read;
			}
			return data;
		}

		/// <summary>Adds "k=v&amp;k=v" pairs: URL-decoded, "&amp;#NNN;" expanded, keys lower-cased.</summary>
		public static void AddParameters(Dictionary<string, string> parameters, string text)
		{
			foreach (string pair in text.Split('&'))
			{
				if (pair.Length == 0)
				{
					continue;
				}
				int equals = pair.IndexOf('=');
				string key = Decode(equals >= 0 ? pair.Substring(0, equals) : pair).ToLowerInvariant();
				string value = equals >= 0 ? Decode(pair.Substring(equals + 1)) : "";
				if (key.Length > 0)
				{
					parameters[key] = value;
				}
			}
		}

		public static string Decode(string text)
		{
			string decoded = WebUtility.UrlDecode(text);
			return Regex.Replace(decoded, "&#(\\d{1,7});", match =>
			{
				int code = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
				return code <= 0xFFFF ? ((char)code).ToString() : char.ConvertFromUtf32(Math.Min(code, 0x10FFFF));
			});
		}
	}
}
