// Stand-in for IKVM's Java class library (javax.net.ssl), which no registry here serves. TLS itself is done by
// .NET (System.Net.Security) inside java.net's HTTPS connection; these types carry the caller's settings.
using java.lang;

namespace javax.net.ssl
{
	public interface HostnameVerifier
	{
		bool verify(string hostname, SSLSession session);
	}

	public interface SSLSession
	{
	}

	internal sealed class SSLSessionImpl : java.lang.Object, SSLSession
	{
		private readonly string host;
		internal readonly System.Security.Cryptography.X509Certificates.X509Certificate Certificate;
		internal SSLSessionImpl(string host, System.Security.Cryptography.X509Certificates.X509Certificate cert) { this.host = host; Certificate = cert; }
	}

	public class SSLException : java.io.IOException
	{
		public SSLException(string message) : base(message) { }
	}

	public class SSLHandshakeException : SSLException
	{
		public SSLHandshakeException(string message) : base(message) { }
	}

	public abstract class SocketFactory : java.lang.Object
	{
	}

	// .NET can't take a Java socket factory; a factory set on a connection is kept, and .NET's own TLS is used.
	public abstract class SSLSocketFactory : SocketFactory
	{
	}

	public abstract class HttpsURLConnection : java.net.HttpURLConnection
	{
		private static HostnameVerifier defaultVerifier;
		private static SSLSocketFactory defaultFactory;
		protected HostnameVerifier hostnameVerifier = defaultVerifier;
		private SSLSocketFactory sslSocketFactory = defaultFactory;

		protected HttpsURLConnection(java.net.URL url) : base(url) { }

		public virtual void setHostnameVerifier(HostnameVerifier v) => hostnameVerifier = v;
		public virtual HostnameVerifier getHostnameVerifier() => hostnameVerifier;
		public virtual void setSSLSocketFactory(SSLSocketFactory sf) => sslSocketFactory = sf;
	}
}
