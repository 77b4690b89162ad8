// Example standing in for a browser's applet host (which can't be had): it shows ViewerApplet in a frame.
using System.Collections.Generic;
using com.solrivik.viewer;
using java.applet;
using java.awt.@event;
using javax.swing;

namespace ViewerAppletHost
{
	// Does what a browser's applet host does for <applet code="com.solrivik.viewer.ViewerApplet">
	// and no more: the AppletStub hands out the <param> values, then init and start; closing the
	// window stops and destroys the applet.
	// Usage: ViewerAppletHost [report URL] [Name=Value ...]
	public static class Program
	{
		public static void Main(string[] args) => Show(args);

		// Hosts the applet in a new frame and returns the frame.
		public static JFrame Show(string[] args)
		{
			var parameters = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
			{
				["ReportName"] = args.Length > 0 ? args[0] : "http://localhost:9000/?report=file:d:/2/1/report1.rpt",
			};
			for (int i = 1; i < args.Length; i++)
			{
				int eq = args[i].IndexOf('=');
				if (eq > 0) parameters[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
			}
			var applet = new ViewerApplet();
			var stub = new Stub(parameters);
			applet.setStub(stub);
			var frame = new JFrame("ViewerApplet");
			frame.setDefaultCloseOperation(WindowConstants.DISPOSE_ON_CLOSE);
			frame.getContentPane().add(applet);
			applet.init();
			frame.addWindowListener(new Closer(applet, stub));
			frame.pack();
			frame.setVisible(true);
			stub.Active = true;
			applet.start();
			return frame;
		}

		private sealed class Closer : WindowAdapter
		{
			private readonly Applet applet;
			private readonly Stub stub;

			public Closer(Applet applet, Stub stub)
			{
				this.applet = applet;
				this.stub = stub;
			}

			public override void windowClosing(WindowEvent e)
			{
				stub.Active = false;
				applet.stop();
				applet.destroy();
			}
		}

		private sealed class Stub : java.lang.Object, AppletStub, AppletContext
		{
			private readonly Dictionary<string, string> parameters;

			public bool Active;

			public Stub(Dictionary<string, string> parameters) => this.parameters = parameters;

			public bool isActive() => Active;
			public java.net.URL getDocumentBase() => new java.net.URL(parameters["ReportName"]);
			public java.net.URL getCodeBase() => new java.net.URL(getDocumentBase(), ".");
			public string getParameter(string name) => parameters.TryGetValue(name, out string value) ? value : null;
			public AppletContext getAppletContext() => this;
			public void appletResize(int width, int height) { }

			// The browser side of the context: it opens documents and shows status text; here both are printed.
			public AudioClip getAudioClip(java.net.URL url) => null;
			public java.awt.Image getImage(java.net.URL url) => java.awt.Toolkit.getDefaultToolkit().getImage(url);
			public Applet getApplet(string name) => null;
			public java.util.Enumeration getApplets() => new java.util.Vector().elements();
			public void showDocument(java.net.URL url) => showDocument(url, "_self");
			public void showDocument(java.net.URL url, string target) => System.Console.WriteLine("[browser] " + target + ": " + url);
			public void showStatus(string status) => System.Console.WriteLine("[status] " + status);
		}
	}
}
