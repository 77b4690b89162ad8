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
		void play();
		void loop();
		void stop();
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
		public virtual bool isActive() { return stub != null && stub.isActive(); }
		public virtual java.net.URL getDocumentBase() { return stub?.getDocumentBase(); }
		public virtual java.net.URL getCodeBase() { return stub?.getCodeBase(); }
		public virtual string getParameter(string name) { return stub?.getParameter(name); }
		public virtual AppletContext getAppletContext() { return stub?.getAppletContext(); }

		public virtual void resize(int width, int height)
		{
			java.awt.Dimension d = getSize();
			if (d.width != width || d.height != height)
			{
				setSize(width, height);
				stub?.appletResize(width, height);
			}
		}

		public virtual void resize(java.awt.Dimension d) { resize(d.width, d.height); }
		public virtual void showStatus(string msg) { getAppletContext()?.showStatus(msg); }
		public virtual java.awt.Image getImage(java.net.URL url) { return getAppletContext()?.getImage(url); }
		public virtual java.awt.Image getImage(java.net.URL url, string name) { return getImage(new java.net.URL(url, name)); }
		public virtual AudioClip getAudioClip(java.net.URL url) { return getAppletContext()?.getAudioClip(url); }
		public virtual string getAppletInfo() { return null; }
		public virtual string[][] getParameterInfo() { return null; }
		public virtual java.util.Locale getLocale() { return base.getLocale(); }
		public virtual void init() { }
		public virtual void start() { }
		public virtual void stop() { }
		public virtual void destroy() { }
	}
}
