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
		string getPeerHost();
		int getPeerPort();
		string getProtocol();
		string getCipherSuite();
	}

	internal sealed class SSLSessionImpl : java.lang.Object, SSLSession
	{
		private readonly string host;
		internal readonly System.Security.Cryptography.X509Certificates.X509Certificate Certificate;
		internal SSLSessionImpl(string host, System.Security.Cryptography.X509Certificates.X509Certificate cert) { this.host = host; Certificate = cert; }
		public string getPeerHost() => host;
		public int getPeerPort() => -1;
		public string getProtocol() => "TLS";
		public string getCipherSuite() => "SSL_NULL_WITH_NULL_NULL";
	}

	public class SSLException : java.io.IOException
	{
		public SSLException(string message) : base(message) { }
		public SSLException(string message, System.Exception cause) : base(message, cause) { }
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
		private static SSLSocketFactory defaultFactory;
		public static SocketFactory getDefault() => defaultFactory ?? (defaultFactory = new DefaultFactory());
		public abstract string[] getDefaultCipherSuites();
		public abstract string[] getSupportedCipherSuites();

		private sealed class DefaultFactory : SSLSocketFactory
		{
			public override string[] getDefaultCipherSuites() => new string[0];
			public override string[] getSupportedCipherSuites() => new string[0];
		}
	}

	public abstract class HttpsURLConnection : java.net.HttpURLConnection
	{
		private static HostnameVerifier defaultVerifier;
		private static SSLSocketFactory defaultFactory;
		protected HostnameVerifier hostnameVerifier = defaultVerifier;
		private SSLSocketFactory sslSocketFactory = defaultFactory;

		protected HttpsURLConnection(java.net.URL url) : base(url) { }

		public static void setDefaultHostnameVerifier(HostnameVerifier v) => defaultVerifier = v ?? throw new IllegalArgumentException("no default HostnameVerifier specified");
		public static HostnameVerifier getDefaultHostnameVerifier() => defaultVerifier;
		public static void setDefaultSSLSocketFactory(SSLSocketFactory sf) => defaultFactory = sf ?? throw new IllegalArgumentException("no default SSLSocketFactory specified");
		public static SSLSocketFactory getDefaultSSLSocketFactory() => defaultFactory;

		public virtual void setHostnameVerifier(HostnameVerifier v) => hostnameVerifier = v ?? throw new IllegalArgumentException("no HostnameVerifier specified");
		public virtual HostnameVerifier getHostnameVerifier() => hostnameVerifier;
		public virtual void setSSLSocketFactory(SSLSocketFactory sf) => sslSocketFactory = sf ?? throw new IllegalArgumentException("no SSLSocketFactory specified");
		public virtual SSLSocketFactory getSSLSocketFactory() => sslSocketFactory;
	}
}
