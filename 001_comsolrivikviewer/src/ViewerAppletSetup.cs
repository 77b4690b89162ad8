namespace com.solrivik.viewer
{
	/// <summary>
	/// Puts the report viewer into its applet. The applet has a BorderLayout by then, so the viewer
	/// fills the whole applet area.
	/// </summary>
	public class ViewerAppletSetup : java.lang.Object
	{
		public static void AddReportViewerToApplet(ViewerApplet applet, ReportViewer viewer)
		{
			applet.add(viewer.GetComponent(), "Center");
		}
	}
}
