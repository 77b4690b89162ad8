/*
 * Shows one report in a Swing window: a viewer gets a URL-based report source, then it is placed
 * in a frame whose closing ends the program.
 */
using com.solrivik.viewer;
using javax.swing;


namespace TestViewer
{
    class Program
    {
        static void Main(string[] args)
        {
            // create CR Viewer
            
            URLRenderData viewerData = new URLRenderData("http://localhost:9000/?report=file:d:/2/1/report1.rpt");
            SwingReportViewer viewer = new SwingReportViewer();
            viewer.AddNewReportView(viewerData);
            JFrame f = new JFrame("test");
            f.setDefaultCloseOperation(JFrame.EXIT_ON_CLOSE);
            f.getContentPane().add(viewer);
            // Sizing follows the add, so the frame is sized around the viewer.
            f.pack();
            f.setVisible(true);
        }
    }
}
