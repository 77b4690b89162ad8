// Stand-in for IKVM's Java class library (java.applet), headless: an Applet is a Panel whose parameters, code base and
// applet context come from its AppletStub (set by whoever hosts it).
using System.Runtime.Serialization;

namespace java.applet
{
	public interface AppletStub
	{
		bool isActive();
		java.net.URL getDocumentBase();
		java.net.URL getCodeBase();
		string getParameter(string name);
		AppletContext getAppletContext();
		void appletResize(int width, int height);
	}

	public interface AppletContext
	{
		AudioClip getAudioClip(java.net.URL url);
		java.awt.Image getImage(java.net.URL url);
		Applet getApplet(string name);
		java.util.Enumeration getApplets();
		void showDocument(java.net.URL url);
		void showDocument(java.net.URL url, string target);
		void showStatus(string status);
	}

	public interface AudioClip
	{
	}

	public class Applet : java.awt.Panel
	{
		[System.NonSerialized]
		private AppletStub stub;

		public Applet()
		{
		}

		protected Applet(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public void setStub(AppletStub stub) { this.stub = stub; }
		public virtual string getParameter(string name) { return stub?.getParameter(name); }
		public virtual AppletContext getAppletContext() { return stub?.getAppletContext(); }

		public virtual void init() { }
		public virtual void start() { }
		public virtual void stop() { }
		public virtual void destroy() { }
	}
}
