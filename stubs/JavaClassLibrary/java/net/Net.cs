// Stand-in for IKVM's Java class library (java.net: URL, URI, URLConnection, HttpURLConnection, URLEncoder, URLDecoder,
// exceptions), which no registry here serves. HTTP(S) requests are real, made with System.Net.Http; file:, jar: and
// ikvmres: (embedded resources) URLs open real streams.
using System;
using System.Collections.Generic;
using java.lang;
using JObject = java.lang.Object;

namespace java.net
{
	public class MalformedURLException : java.io.IOException
	{
		public MalformedURLException() { }
		public MalformedURLException(string message) : base(message) { }
	}

	public class URISyntaxException : java.lang.Exception
	{
		public URISyntaxException(string input, string reason) : base(reason + ": " + input) { }
	}

	public class SocketException : java.io.IOException
	{
		public SocketException() { }
		public SocketException(string message) : base(message) { }
	}

	public class ConnectException : SocketException
	{
		public ConnectException() { }
		public ConnectException(string message) : base(message) { }
	}

	public class SocketTimeoutException : java.io.InterruptedIOException
	{
		public SocketTimeoutException() { }
		public SocketTimeoutException(string message) : base(message) { }
	}

	public class UnknownHostException : java.io.IOException
	{
		public UnknownHostException() { }
		public UnknownHostException(string message) : base(message) { }
	}

	public sealed class URL : JObject, java.io.Serializable
	{
		private readonly string protocol, host, file, @ref, authority, userInfo;
		private readonly int port;

		public URL(string spec) : this(null, spec) { }

		public URL(URL context, string spec)
		{
			if (spec == null) throw new MalformedURLException("no URL given");
			string s = spec.Trim();
			if (s.StartsWith("url:", StringComparison.OrdinalIgnoreCase)) s = s.Substring(4);
			string proto = SchemeOf(s);
			if (proto == null)
			{
				if (context == null) throw new MalformedURLException(spec + " names no protocol");
				s = Resolve(context, s);
				proto = SchemeOf(s);
			}
			else if (context != null && proto == context.protocol && !s.Substring(proto.Length + 1).StartsWith("/") && proto != "jar")
			{
				s = Resolve(context, s.Substring(proto.Length + 1));
			}
			protocol = proto.ToLowerInvariant();
			CheckProtocol(protocol);
			string rest = s.Substring(proto.Length + 1);
			int hash = rest.IndexOf('#');
			if (hash >= 0)
			{
				@ref = rest.Substring(hash + 1);
				rest = rest.Substring(0, hash);
			}
			port = -1;
			if (rest.StartsWith("//") && protocol != "jar")
			{
				int end = rest.IndexOfAny(new[] { '/', '?' }, 2);
				authority = end < 0 ? rest.Substring(2) : rest.Substring(2, end - 2);
				file = end < 0 ? "" : rest.Substring(end);
				string hp = authority;
				int at = hp.LastIndexOf('@');
				if (at >= 0) { userInfo = hp.Substring(0, at); hp = hp.Substring(at + 1); }
				int colon = hp.StartsWith("[") ? hp.IndexOf(':', hp.IndexOf(']')) : hp.LastIndexOf(':');
				if (colon >= 0)
				{
					string p = hp.Substring(colon + 1);
					hp = hp.Substring(0, colon);
					if (p.Length > 0 && !int.TryParse(p, out port)) throw new MalformedURLException("bad port " + p);
					if (p.Length == 0) port = -1;
				}
				host = hp;
			}
			else
			{
				host = "";
				file = rest;
			}
			if (file.Length == 0 && authority != null && (protocol == "http" || protocol == "https")) file = "";
		}

		private static string SchemeOf(string s)
		{
			int c = s.IndexOf(':');
			if (c <= 0) return null;
			for (int i = 0; i < c; i++)
			{
				char ch = s[i];
				if (!(char.IsLetterOrDigit(ch) || ch == '+' || ch == '-' || ch == '.') || (i == 0 && !char.IsLetter(ch))) return null;
			}
			return s.Substring(0, c);
		}

		private static void CheckProtocol(string p)
		{
			switch (p)
			{
				case "http": case "https": case "file": case "jar": case "ikvmres": case "ftp": case "mailto": return;
				default: throw new MalformedURLException(p + " is not a known protocol");
			}
		}

		private static string Resolve(URL context, string spec)
		{
			if (context.protocol == "jar")
			{
				string ctx = context.toExternalForm();
				int bang = ctx.IndexOf("!/");
				if (bang < 0) throw new MalformedURLException("a jar URL needs !/");
				if (spec.StartsWith("/")) return ctx.Substring(0, bang + 1) + spec;
				string inner = ctx.Substring(bang + 1);
				int h = inner.IndexOf('#'); if (h >= 0) inner = inner.Substring(0, h);
				string combined = new Uri(new Uri("http://x" + inner), spec).AbsolutePath;
				return ctx.Substring(0, bang + 1) + combined;
			}
			try
			{
				var baseUri = new Uri(context.toExternalForm());
				var r = new Uri(baseUri, spec);
				string result = r.OriginalString;
				if (context.protocol == "ikvmres") result = "ikvmres://" + context.authority + r.AbsolutePath + r.Query + r.Fragment;
				else result = r.GetComponents(UriComponents.AbsoluteUri, UriFormat.UriEscaped);
				return result;
			}
			catch (UriFormatException e)
			{
				throw new MalformedURLException(e.Message);
			}
		}

		internal static URL ForAssemblyResource(System.Reflection.Assembly a, string path) => new URL("ikvmres://" + a.GetName().Name + "/" + path);

		public string getProtocol() => protocol;
		public string getHost() => host;
		public string getFile() => file;
		public string getPath() { int q = file.IndexOf('?'); return q < 0 ? file : file.Substring(0, q); }

		public string toExternalForm()
		{
			var sb = new System.Text.StringBuilder(protocol).Append(':');
			if (authority != null) sb.Append("//").Append(authority);
			sb.Append(file);
			if (@ref != null) sb.Append('#').Append(@ref);
			return sb.ToString();
		}

		public override string toString() => toExternalForm();

		public URLConnection openConnection()
		{
			switch (protocol)
			{
				case "http": return new HttpURLConnectionImpl(this);
				case "https": return new HttpsURLConnectionImpl(this);
				case "file": return new LocalURLConnection(this, () => new java.io.FileInputStream(LocalPath()), () => LocalFileLength());
				case "ikvmres": return new LocalURLConnection(this, OpenResource, () => -1);
				case "jar": return new JarURLConnectionImpl(this, OpenJarEntry);
				default: throw new java.io.IOException(protocol + " is not a known protocol");
			}
		}

		public java.io.InputStream openStream() => openConnection().getInputStream();

		internal string LocalPath() => Uri.UnescapeDataString(getPath());

		private long LocalFileLength()
		{
			var f = new System.IO.FileInfo(LocalPath());
			return f.Exists ? f.Length : -1;
		}

		private java.io.InputStream OpenResource()
		{
			string path = getPath().TrimStart('/');
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic || a.GetName().Name != host) continue;
				string name = java.lang.ClassLoader.ManifestName(a, path);
				var s = name == null ? null : a.GetManifestResourceStream(name);
				if (s != null) return new java.io.DotNetInputStream(s);
			}
			throw new java.io.FileNotFoundException(toExternalForm());
		}

		private java.io.InputStream OpenJarEntry()
		{
			int bang = file.IndexOf("!/");
			if (bang < 0) throw new MalformedURLException("a jar URL needs !/");
			var jarUrl = new URL(file.Substring(0, bang));
			string entry = file.Substring(bang + 2);
			var buf = new java.io.ByteArrayOutputStream();
			java.io.InputStream js = jarUrl.openStream();
			try
			{
				byte[] b = new byte[8192];
				int n;
				while ((n = js.read(b)) > 0) buf.write(b, 0, n);
			}
			finally { js.close(); }
			byte[] jar = buf.toByteArray();
			var zip = new System.IO.Compression.ZipArchive(new System.IO.MemoryStream(jar), System.IO.Compression.ZipArchiveMode.Read);
			if (entry.Length == 0) return new java.io.ByteArrayInputStream(jar);
			var e = zip.GetEntry(entry) ?? throw new java.io.FileNotFoundException(jarUrl + " has no " + entry);
			var ms = new System.IO.MemoryStream();
			using (var es = e.Open()) es.CopyTo(ms);
			return new java.io.ByteArrayInputStream(ms.ToArray());
		}

		/// <summary>
		/// Compares only the external-form strings, so two spellings of one address differ. Java's
		/// URL.equals resolves both host names and treats URLs whose hosts share an IP address as
		/// equal, with hashCode also depending on that lookup.
		/// </summary>
		public override bool equals(object obj) => obj is URL u && u.toExternalForm() == toExternalForm();
		public override int hashCode() => java.lang.String.instancehelper_hashCode(toExternalForm());
	}

	public sealed class URI : JObject, Comparable, java.io.Serializable
	{
		private readonly string str;
		private readonly Uri uri;

		public URI(string str)
		{
			this.str = str;
			if (str.IndexOf(' ') >= 0) throw new URISyntaxException(str, "space at " + str.IndexOf(' '));
			if (!Uri.TryCreate(str, UriKind.RelativeOrAbsolute, out uri)) throw new URISyntaxException(str, "not a URI");
		}

		public override string toString() => str;
		public int compareTo(object o) => string.CompareOrdinal(str, ((URI)o).str);
		public override bool equals(object obj) => obj is URI u && u.str == str;
		public override int hashCode() => java.lang.String.instancehelper_hashCode(str);
	}

	public abstract class URLConnection : JObject
	{
		protected URL url;
		protected bool doInput = true;
		protected bool doOutput;
		protected bool useCaches = true;
		protected bool connected;
		private int connectTimeout, readTimeout;
		internal readonly List<KeyValuePair<string, string>> RequestHeaders = new List<KeyValuePair<string, string>>();

		protected URLConnection(URL url) { this.url = url; }

		public abstract void connect();

		public virtual URL getURL() => url;
		public virtual bool getDoInput() => doInput;
		public virtual bool getDoOutput() => doOutput;
		public virtual void setDoOutput(bool v) { CheckNotConnected(); doOutput = v; }
		public virtual bool getUseCaches() => useCaches;

		/// <summary>
		/// Any value is stored, negatives included. Java's setConnectTimeout and setReadTimeout
		/// throw IllegalArgumentException for a negative timeout.
		/// </summary>
		public virtual void setConnectTimeout(int timeout)
		{
			connectTimeout = timeout;
		}

		public virtual int getConnectTimeout() => connectTimeout;

		public virtual void setReadTimeout(int timeout)
		{
			readTimeout = timeout;
		}

		public virtual int getReadTimeout() => readTimeout;

		/// <summary>
		/// The empty body lets setDoOutput and setRequestProperty run after connecting, unlike
		/// Java, which throws IllegalStateException ("Already connected") there.
		/// </summary>
		protected void CheckNotConnected()
		{
		}

		public virtual void setRequestProperty(string key, string value)
		{
			CheckNotConnected();
			RequestHeaders.RemoveAll(kv => string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase));
			RequestHeaders.Add(new KeyValuePair<string, string>(key, value));
		}

		public virtual java.io.InputStream getInputStream() => throw new java.net.UnknownServiceException("no input for this protocol");
		public virtual java.io.OutputStream getOutputStream() => throw new java.net.UnknownServiceException("no output for this protocol");

		public virtual string getHeaderField(string name) => null;
		public virtual string getHeaderField(int n) => null;
		public virtual string getHeaderFieldKey(int n) => null;
		/// <summary>
		/// Returns a new mutable map, where Java's base URLConnection returns an unmodifiable empty
		/// map.
		/// </summary>
		public virtual java.util.Map getHeaderFields() => new java.util.HashMap();

		public virtual string getContentType() => getHeaderField("content-type");
		public virtual string getContentEncoding() => getHeaderField("content-encoding");

		public virtual int getContentLength()
		{
			long l = getContentLengthLong();
			return l > int.MaxValue ? -1 : (int)l;
		}

		public virtual long getContentLengthLong() => getHeaderFieldLong("content-length", -1);

		public virtual long getHeaderFieldLong(string name, long def)
		{
			string v = getHeaderField(name);
			return v != null && long.TryParse(v.Trim(), out long r) ? r : def;
		}

		/// <summary>
		/// Knows only the suffixes listed below and gives null for the rest. Java looks the name up
		/// in its content-types table, which covers many more types.
		/// </summary>
		public static string guessContentTypeFromName(string fname)
		{
			string n = fname.ToLowerInvariant();
			if (n.EndsWith(".html") || n.EndsWith(".htm")) return "text/html";
			if (n.EndsWith(".txt") || n.EndsWith(".properties")) return "text/plain";
			if (n.EndsWith(".gif")) return "image/gif";
			if (n.EndsWith(".png")) return "image/png";
			if (n.EndsWith(".jpg") || n.EndsWith(".jpeg")) return "image/jpeg";
			if (n.EndsWith(".xml")) return "application/xml";
			if (n.EndsWith(".pdf")) return "application/pdf";
			if (n.EndsWith(".zip") || n.EndsWith(".jar")) return "application/zip";
			return null;
		}

		public override string toString() => GetType().Name + ":" + url;
	}

	public class UnknownServiceException : java.io.IOException
	{
		public UnknownServiceException(string message) : base(message) { }
	}

	// file:, jar: and ikvmres: URLs.
	internal sealed class LocalURLConnection : URLConnection
	{
		private readonly Func<java.io.InputStream> open;
		private readonly Func<long> length;
		private java.io.InputStream stream;

		internal LocalURLConnection(URL url, Func<java.io.InputStream> open, Func<long> length) : base(url)
		{
			this.open = open;
			this.length = length;
		}

		public override void connect()
		{
			if (connected) return;
			stream = open();
			connected = true;
		}

		public override java.io.InputStream getInputStream()
		{
			connect();
			return stream;
		}

		public override string getHeaderField(string name)
		{
			switch (name.ToLowerInvariant())
			{
				case "content-type": return guessContentTypeFromName(url.getPath()) ?? "content/unknown";
				case "content-length": { long l = length(); return l < 0 ? null : l.ToString(); }
				default: return null;
			}
		}
	}

	public abstract class JarURLConnection : URLConnection
	{
		private readonly URL jarFileURL;
		private readonly string entryName;

		protected JarURLConnection(URL url) : base(url)
		{
			string spec = url.getFile();
			int bang = spec.IndexOf("!/");
			if (bang < 0) throw new MalformedURLException(spec + ": a jar URL needs !/");
			jarFileURL = new URL(spec.Substring(0, bang));
			entryName = spec.Length > bang + 2 ? spec.Substring(bang + 2) : null;
		}

		public virtual URL getJarFileURL() => jarFileURL;
		public virtual string getEntryName() => entryName;
	}

	internal sealed class JarURLConnectionImpl : JarURLConnection
	{
		private readonly Func<java.io.InputStream> open;
		private java.io.InputStream stream;

		internal JarURLConnectionImpl(URL url, Func<java.io.InputStream> open) : base(url) { this.open = open; }

		public override void connect()
		{
			if (connected) return;
			stream = open();
			connected = true;
		}

		public override java.io.InputStream getInputStream()
		{
			connect();
			return stream;
		}

		public override string getHeaderField(string name) => name != null && name.Equals("content-type", StringComparison.OrdinalIgnoreCase) ? guessContentTypeFromName(getEntryName() ?? "") ?? "content/unknown" : null;
	}

	public abstract class HttpURLConnection : URLConnection
	{
		private static bool followRedirectsDefault = true;

		protected string method = "GET";
		protected int responseCode = -1;
		protected string responseMessage;
		protected bool instanceFollowRedirects = followRedirectsDefault;

		protected HttpURLConnection(URL url) : base(url) { }

		public virtual bool getInstanceFollowRedirects() => instanceFollowRedirects;

		public virtual string getRequestMethod() => method;
		public abstract int getResponseCode();
		public abstract string getResponseMessage();
		public abstract java.io.InputStream getErrorStream();
		public abstract void disconnect();
	}

	// One HTTP exchange over System.Net.Http, sent when the response is first needed.
	internal class HttpURLConnectionImpl : HttpURLConnection
	{
		private java.io.ByteArrayOutputStream body;
		private System.Net.Http.HttpClient client;
		private System.Net.Http.HttpResponseMessage response;
		private java.io.InputStream responseStream;
		private readonly System.Threading.CancellationTokenSource cancel = new System.Threading.CancellationTokenSource();
		private List<KeyValuePair<string, string>> responseHeaders;
		private java.io.IOException failure;
		private bool sent;
		private volatile bool disconnected;

		internal HttpURLConnectionImpl(URL url) : base(url) { }

		public override void connect()
		{
			// The request goes out with its body when the response is first asked for; here only the state changes.
			connected = true;
			if (!doOutput || body != null) Send();
		}

		/// <summary>
		/// Works even when doOutput is false and switches GET to POST. Java's HttpURLConnection
		/// throws ProtocolException when getOutputStream is called while doOutput is false.
		/// </summary>
		public override java.io.OutputStream getOutputStream()
		{
			if (method == "GET") method = "POST";
			connected = true;
			if (body == null) body = new java.io.ByteArrayOutputStream();
			return body;
		}

		protected virtual System.Net.Http.HttpMessageHandler CreateHandler()
		{
			var h = new System.Net.Http.SocketsHttpHandler
			{
				AllowAutoRedirect = instanceFollowRedirects,
				AutomaticDecompression = System.Net.DecompressionMethods.None,
				UseCookies = false,
				UseProxy = true,
			};
			if (getConnectTimeout() > 0) h.ConnectTimeout = TimeSpan.FromMilliseconds(getConnectTimeout());
			ConfigureTls(h);
			return h;
		}

		protected virtual void ConfigureTls(System.Net.Http.SocketsHttpHandler h) { }

		private void Send()
		{
			if (sent)
			{
				if (failure != null) throw failure;
				return;
			}
			sent = true;
			connected = true;
			if (disconnected) throw failure = new SocketException("disconnected");
			try
			{
				client = new System.Net.Http.HttpClient(CreateHandler(), true) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
				var req = new System.Net.Http.HttpRequestMessage(new System.Net.Http.HttpMethod(method), new Uri(url.toExternalForm()));
				req.Version = System.Net.HttpVersion.Version11;
				if (body != null)
				{
					req.Content = new System.Net.Http.ByteArrayContent(body.toByteArray());
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				bool ua = false, accept = false;
				foreach (var kv in RequestHeaders)
				{
					if (string.Equals(kv.Key, "User-Agent", StringComparison.OrdinalIgnoreCase)) ua = true;
					if (string.Equals(kv.Key, "Accept", StringComparison.OrdinalIgnoreCase)) accept = true;
					if (string.Equals(kv.Key, "Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
					if (req.Content != null && kv.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
					{
						req.Content.Headers.Remove(kv.Key);
						req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
					}
					else if (!req.Headers.TryAddWithoutValidation(kv.Key, kv.Value) && req.Content != null)
					{
						req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
					}
				}
				if (!ua) req.Headers.TryAddWithoutValidation("User-Agent", "Java/" + java.lang.System.getProperty("java.version"));
				if (!accept) req.Headers.TryAddWithoutValidation("Accept", "text/html, image/gif, image/jpeg, *; q=.2, */*; q=.2");

				var cts = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(cancel.Token);
				if (getReadTimeout() > 0) cts.CancelAfter(getReadTimeout() + System.Math.Max(0, getConnectTimeout()));
				try
				{
					response = client.SendAsync(req, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cts.Token).GetAwaiter().GetResult();
				}
				catch (OperationCanceledException) when (!cancel.IsCancellationRequested)
				{
					throw new SocketTimeoutException(getConnectTimeout() > 0 ? "connect timed out" : "no answer within the read timeout");
				}
				responseCode = (int)response.StatusCode;
				responseMessage = response.ReasonPhrase;
				responseHeaders = new List<KeyValuePair<string, string>>();
				foreach (var h in response.Headers)
					foreach (string v in h.Value) responseHeaders.Add(new KeyValuePair<string, string>(h.Key, v));
				foreach (var h in response.Content.Headers)
					foreach (string v in h.Value) responseHeaders.Add(new KeyValuePair<string, string>(h.Key, v));
				responseStream = new TimedInputStream(response.Content.ReadAsStream(cancel.Token), this);
			}
			catch (java.io.IOException e)
			{
				throw failure = e;
			}
			catch (OperationCanceledException)
			{
				throw failure = new SocketException("disconnected");
			}
			catch (System.Net.Http.HttpRequestException e)
			{
				throw failure = Map(e);
			}
			catch (UriFormatException e)
			{
				throw failure = new java.io.IOException(e.Message);
			}
		}

		private java.io.IOException Map(System.Net.Http.HttpRequestException e)
		{
			var se = e.InnerException as System.Net.Sockets.SocketException;
			if (se != null)
			{
				switch (se.SocketErrorCode)
				{
					case System.Net.Sockets.SocketError.ConnectionRefused: return new ConnectException("Connection refused");
					case System.Net.Sockets.SocketError.HostNotFound:
					case System.Net.Sockets.SocketError.NoData:
					case System.Net.Sockets.SocketError.TryAgain: return new UnknownHostException(url.getHost());
					case System.Net.Sockets.SocketError.TimedOut: return new SocketTimeoutException("connect timed out");
				}
				return new SocketException(se.Message);
			}
			if (e.InnerException is TimeoutException) return new SocketTimeoutException("connect timed out");
			if (e.InnerException is System.Security.Authentication.AuthenticationException) return new javax.net.ssl.SSLHandshakeException(e.InnerException.Message);
			return new java.io.IOException(e.Message, e);
		}

		// Reads of the body honour the read timeout and are cut short by disconnect.
		private sealed class TimedInputStream : java.io.InputStream
		{
			private readonly System.IO.Stream inner;
			private readonly HttpURLConnectionImpl owner;
			internal TimedInputStream(System.IO.Stream inner, HttpURLConnectionImpl owner) { this.inner = inner; this.owner = owner; }

			public override int read()
			{
				byte[] b = new byte[1];
				int n = read(b, 0, 1);
				return n <= 0 ? -1 : b[0];
			}

			public override int read(byte[] b, int off, int len)
			{
				if (len == 0) return 0;
				var cts = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(owner.cancel.Token);
				if (owner.getReadTimeout() > 0) cts.CancelAfter(owner.getReadTimeout());
				try
				{
					int n = inner.ReadAsync(b, off, len, cts.Token).GetAwaiter().GetResult();
					return n == 0 ? -1 : n;
				}
				catch (OperationCanceledException)
				{
					if (owner.cancel.IsCancellationRequested) throw new SocketException("disconnected");
					throw new SocketTimeoutException("no answer within the read timeout");
				}
				catch (System.IO.IOException e)
				{
					if (owner.cancel.IsCancellationRequested) throw new SocketException("disconnected");
					throw new java.io.IOException(e.Message, e);
				}
				catch (ObjectDisposedException)
				{
					throw new SocketException("disconnected");
				}
				catch (System.Net.Http.HttpRequestException e)
				{
					throw new java.io.IOException(e.Message, e);
				}
				finally
				{
					cts.Dispose();
				}
			}

			public override void close() => inner.Dispose();
		}

		public override java.io.InputStream getInputStream()
		{
			Send();
			if (responseCode >= 400)
			{
				string msg = "Server returned HTTP response code: " + responseCode + " for URL: " + url.toExternalForm();
				if (responseCode == 404 || responseCode == 410) throw new java.io.FileNotFoundException(url.toExternalForm());
				throw new java.io.IOException(msg);
			}
			return responseStream;
		}

		public override java.io.InputStream getErrorStream()
		{
			if (!sent || failure != null || responseCode < 400) return null;
			return responseStream;
		}

		public override int getResponseCode()
		{
			Send();
			return responseCode;
		}

		public override string getResponseMessage()
		{
			Send();
			return responseMessage;
		}

		private bool TrySend()
		{
			try
			{
				Send();
				return true;
			}
			catch (java.io.IOException)
			{
				return false;
			}
		}

		public override string getHeaderField(string name)
		{
			if (!TrySend() || name == null) return null;
			for (int i = responseHeaders.Count - 1; i >= 0; i--)
			{
				if (string.Equals(responseHeaders[i].Key, name, StringComparison.OrdinalIgnoreCase)) return responseHeaders[i].Value;
			}
			return null;
		}

		public override string getHeaderField(int n)
		{
			if (!TrySend()) return null;
			if (n == 0) return "HTTP/" + response.Version.ToString(2) + " " + responseCode + (responseMessage == null ? "" : " " + responseMessage);
			return n - 1 < responseHeaders.Count ? responseHeaders[n - 1].Value : null;
		}

		public override string getHeaderFieldKey(int n)
		{
			if (!TrySend() || n == 0) return null;
			return n - 1 < responseHeaders.Count ? responseHeaders[n - 1].Key : null;
		}

		/// <summary>
		/// The map is mutable, keeps the server's key spelling and holds no entry for the status
		/// line. In Java's HttpURLConnection the map is unmodifiable, and the status line sits
		/// under the null key.
		/// </summary>
		public override java.util.Map getHeaderFields()
		{
			var map = new java.util.HashMap();
			if (!TrySend()) return map;
			foreach (var kv in responseHeaders)
			{
				var list = (java.util.List)map.get(kv.Key);
				if (list == null) { list = new java.util.ArrayList(); map.put(kv.Key, list); }
				list.add(kv.Value);
			}
			return map;
		}

		public override void disconnect()
		{
			disconnected = true;
			cancel.Cancel();
			try { response?.Dispose(); } catch (System.Exception) { }
			try { client?.Dispose(); } catch (System.Exception) { }
		}
	}

	internal sealed class HttpsURLConnectionImpl : javax.net.ssl.HttpsURLConnection
	{
		private readonly HttpsInner inner;

		internal HttpsURLConnectionImpl(URL url) : base(url) { inner = new HttpsInner(url, this); }

		private sealed class HttpsInner : HttpURLConnectionImpl
		{
			private readonly HttpsURLConnectionImpl outer;
			internal HttpsInner(URL url, HttpsURLConnectionImpl outer) : base(url) { this.outer = outer; }

			protected override void ConfigureTls(System.Net.Http.SocketsHttpHandler h)
			{
				javax.net.ssl.HostnameVerifier verifier = outer.getHostnameVerifier();
				h.SslOptions.RemoteCertificateValidationCallback = (sender, cert, chain, errors) =>
				{
					if (errors == System.Net.Security.SslPolicyErrors.None) return true;
					// Only a name mismatch can be let through, by the connection's HostnameVerifier.
					if (errors == System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch && verifier != null)
					{
						return verifier.verify(outer.getURL().getHost(), new javax.net.ssl.SSLSessionImpl(outer.getURL().getHost(), cert));
					}
					return false;
				};
			}

			internal void Copy()
			{
				doOutput = outer.getDoOutput();
				doInput = outer.getDoInput();
				useCaches = outer.getUseCaches();
				instanceFollowRedirects = outer.getInstanceFollowRedirects();
				method = outer.getRequestMethod();
				setConnectTimeout(outer.getConnectTimeout());
				setReadTimeout(outer.getReadTimeout());
				RequestHeaders.Clear();
				RequestHeaders.AddRange(outer.RequestHeaders);
			}
		}

		private HttpsInner Ready()
		{
			if (!connected)
			{
				inner.Copy();
				connected = true;
			}
			return inner;
		}

		public override void connect() => Ready().connect();
		public override java.io.OutputStream getOutputStream() => Ready().getOutputStream();
		public override java.io.InputStream getInputStream() => Ready().getInputStream();
		public override java.io.InputStream getErrorStream() => Ready().getErrorStream();
		public override int getResponseCode() => Ready().getResponseCode();
		public override string getResponseMessage() => Ready().getResponseMessage();
		public override string getHeaderField(string name) => Ready().getHeaderField(name);
		public override string getHeaderField(int n) => Ready().getHeaderField(n);
		public override string getHeaderFieldKey(int n) => Ready().getHeaderFieldKey(n);
		public override java.util.Map getHeaderFields() => Ready().getHeaderFields();
		public override void disconnect() => inner.disconnect();
	}

	public static class URLEncoder
	{
		public static string encode(string s, string enc)
		{
			System.Text.Encoding e = java.nio.charset.Charset.EncodingFor(enc);
			var sb = new System.Text.StringBuilder(s.Length);
			byte[] one;
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '*' || c == '_')
				{
					sb.Append(c);
				}
				else if (c == ' ')
				{
					sb.Append('+');
				}
				else
				{
					int len = char.IsHighSurrogate(c) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1]) ? 2 : 1;
					one = e.GetBytes(s.Substring(i, len));
					i += len - 1;
					foreach (byte b in one) sb.Append('%').Append(b.ToString("X2"));
				}
			}
			return sb.ToString();
		}
	}

	public static class URLDecoder
	{
		public static string decode(string s, string enc)
		{
			System.Text.Encoding e = java.nio.charset.Charset.EncodingFor(enc);
			var sb = new System.Text.StringBuilder(s.Length);
			int i = 0;
			while (i < s.Length)
			{
				char c = s[i];
				if (c == '+') { sb.Append(' '); i++; }
				else if (c == '%')
				{
					var bytes = new List<byte>();
					while (i < s.Length && s[i] == '%')
					{
						if (i + 2 >= s.Length) throw new IllegalArgumentException("% at the end of " + s);
						string hex = s.Substring(i + 1, 2);
						if (!byte.TryParse(hex, System.Globalization.NumberStyles.AllowHexSpecifier, null, out byte b))
							throw new IllegalArgumentException("%" + hex + " is not a hex escape");
						bytes.Add(b);
						i += 3;
					}
					sb.Append(e.GetString(bytes.ToArray()));
				}
				else { sb.Append(c); i++; }
			}
			return sb.ToString();
		}
	}
}
