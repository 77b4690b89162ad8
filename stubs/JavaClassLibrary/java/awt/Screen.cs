// Stand-in for IKVM's Java class library (the headless AWT's screen): no pixels. repaint() queues one coalesced paint of the
// window on the event thread through a RecordingGraphics; after each batch of events every shown window's text picture
// (its title, the visible components with their text, and the strings painted into it) is printed to standard output
// when it differs from the last one printed.
using System.Collections.Generic;
using System.Text;

namespace java.awt
{
	internal static class Screen
	{
		private static readonly object sync = new object();
		private static readonly HashSet<Window> dirty = new HashSet<Window>();
		private static bool paintPosted;
		private static readonly Dictionary<Window, Recording> painted = new Dictionary<Window, Recording>();
		private static readonly Dictionary<Window, string> lastPicture = new Dictionary<Window, string>();

		internal static void ScheduleRepaint(Window w)
		{
			if (w == null || !w.isShowing()) return;
			lock (sync)
			{
				dirty.Add(w);
				if (paintPosted) return;
				paintPosted = true;
			}
			EventQueue.invokeLater(new RunnableTask(PaintDirty));
		}

		internal static void WindowShown(Window w) { ScheduleRepaint(w); }

		internal static void WindowHidden(Window w)
		{
			bool had;
			string title;
			lock (sync)
			{
				dirty.Remove(w);
				painted.Remove(w);
				had = lastPicture.Remove(w);
			}
			title = w.PictureTitle();
			if (had) Print("[" + w.GetType().Name + (string.IsNullOrEmpty(title) ? "" : " \"" + title + "\"") + " hidden]\n");
		}

		internal static void WindowDisposed(Window w)
		{
			lock (sync)
			{
				dirty.Remove(w);
				painted.Remove(w);
				lastPicture.Remove(w);
			}
		}

		// Paints the windows that asked for it (runs on the event thread).
		private static void PaintDirty()
		{
			Window[] windows;
			lock (sync)
			{
				windows = new Window[dirty.Count];
				dirty.CopyTo(windows);
				dirty.Clear();
				paintPosted = false;
			}
			foreach (Window w in windows)
			{
				if (w.isShowing()) Paint(w);
			}
		}

		internal static Recording Paint(Window w)
		{
			var rec = new Recording(new java.awt.geom.Rectangle2D.Double(0, 0, System.Math.Max(w.getWidth(), 1), System.Math.Max(w.getHeight(), 1)));
			var g = new RecordingGraphics(rec);
			g.setFont(w.getFont() ?? new Font(Font.DIALOG, Font.PLAIN, 12));
			g.setColor(w.getForeground() ?? Color.black);
			g.setBackground(w.getBackground() ?? Color.white);
			try
			{
				if (!w.isValid()) w.validate();
				w.paint(g);
			}
			catch (System.Exception ex)
			{
				EventQueue.Report(ex);
			}
			finally
			{
				g.dispose();
			}
			lock (sync) painted[w] = rec;
			return rec;
		}

		// After each batch of events: print the pictures that changed.
		internal static void AfterBatch()
		{
			bool pending;
			lock (sync) pending = paintPosted;
			if (pending) return;
			foreach (Window w in Window.Showing())
			{
				Recording rec;
				lock (sync) painted.TryGetValue(w, out rec);
				if (rec == null) rec = Paint(w);
				string picture;
				try
				{
					picture = Picture(w, rec);
				}
				catch (System.Exception ex)
				{
					EventQueue.Report(ex);
					continue;
				}
				lock (sync)
				{
					if (lastPicture.TryGetValue(w, out string last) && last == picture) continue;
					lastPicture[w] = picture;
				}
				Print(picture);
			}
		}

		// The text picture of a window, also used by tests through Window.getWindows() and the components.
		internal static string Picture(Window w, Recording rec)
		{
			var sb = new StringBuilder();
			string title = w.PictureTitle();
			sb.Append("+-- ").Append(w.GetType().Name);
			if (!string.IsNullOrEmpty(title)) sb.Append(" \"").Append(title).Append('"');
			sb.Append(" (").Append(w.getWidth()).Append('x').Append(w.getHeight()).Append(")\n");
			AppendComponents(sb, w);
			if (rec != null)
			{
				foreach (string line in rec.TextLines()) sb.Append("| ").Append(line).Append('\n');
			}
			sb.Append("+--\n");
			return sb.ToString();
		}

		private static void AppendComponents(StringBuilder sb, Container c)
		{
			foreach (Component child in c.getComponents())
			{
				if (!child.isVisible()) continue;
				string text = child.PictureText();
				if (text != null)
				{
					sb.Append("| [").Append(child.GetType().Name).Append("] ").Append(text.Replace("\n", " / ")).Append('\n');
				}
				if (child is Container cc) AppendComponents(sb, cc);
			}
		}

		private static readonly object printLock = new object();

		private static void Print(string s)
		{
			lock (printLock)
			{
				System.Console.Out.Write(s);
				System.Console.Out.Flush();
			}
		}
	}
}
