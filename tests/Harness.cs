using com.solrivik.viewer;
using java.awt;
using javax.swing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ViewerTests
{
	// What the stand-in's screen printed: every shown window prints its text picture to standard output.
	internal static class ScreenOutput
	{
		private sealed class Tee : TextWriter
		{
			private readonly TextWriter inner;
			public Tee(TextWriter inner) => this.inner = inner;
			public override System.Text.Encoding Encoding => inner.Encoding;
			public override void Write(char value)
			{
				lock (Text) Text.Append(value);
			}
			public override void Write(string value)
			{
				lock (Text) Text.Append(value);
			}
		}

		private static readonly System.Text.StringBuilder Text = new System.Text.StringBuilder();

		static ScreenOutput() => Console.SetOut(new Tee(Console.Out));

		public static int Mark()
		{
			lock (Text) return Text.Length;
		}

		public static string Since(int mark)
		{
			lock (Text) return Text.ToString(mark, Text.Length - mark);
		}

		// Waits until what was printed since the mark holds the text; returns it.
		public static string WaitFor(string needle, int mark, int seconds = 20)
		{
			string seen = "";
			if (Wait(() => (seen = Since(mark)).Contains(needle), seconds)) return seen;
			throw new Xunit.Sdk.XunitException($"the screen never showed \"{needle}\"; it showed:\n{seen}");
		}

		public static bool Wait(Func<bool> condition, int seconds = 20)
		{
			var until = DateTime.UtcNow.AddSeconds(seconds);
			while (DateTime.UtcNow < until)
			{
				if (condition()) return true;
				Thread.Sleep(50);
			}
			return condition();
		}
	}

	// A frame holding a SwingReportViewer that shows one report, built as Program.cs builds it.
	internal sealed class OpenViewer : IDisposable
	{
		public readonly SwingReportViewer Viewer;
		public readonly JFrame Frame;

		public OpenViewer(RenderData data)
		{
			ScreenOutput.Mark();
			Viewer = new SwingReportViewer();
			Viewer.AddNewReportView(data);
			Frame = new JFrame("test");
			Frame.getContentPane().add(Viewer);
			Frame.pack();
			Frame.setVisible(true);
		}

		public ReportView View => Viewer.CurrentReportView;

		// Clicks the toolbar button of a viewer action (ActionPool's slots 0..19), as a person would.
		public void Click(int action)
		{
			javax.swing.Action a = Viewer.GetActionPool().GetViewerAction(action);
			var button = Find<AbstractButton>(Frame, b => b.getAction() == a && b.isShowing());
			Assert.True(button != null, $"no toolbar button for action {action}");
			// An action may still wait for what it needs (the page count, for the last page).
			Assert.True(ScreenOutput.Wait(() => a.isEnabled()), $"action {action} is disabled");
			OnEventThread(() => button.doClick());
		}

		public static void OnEventThread(System.Action action)
		{
			SwingUtilities.invokeLater(new Job(action));
			SwingUtilities.invokeAndWait(new Job(() => { }));
		}

		public static T Find<T>(Container root, Func<T, bool> match) where T : class
		{
			foreach (java.awt.Component c in root.getComponents())
			{
				if (c is T t && match(t)) return t;
				if (c is Container inner && Find(inner, match) is T found) return found;
			}
			return null;
		}

		// Waits for a window (a dialog the code opened) that matches.
		public static T WaitForWindow<T>(Func<T, bool> match = null, int seconds = 20) where T : Window
		{
			T found = null;
			ScreenOutput.Wait(() => (found = Window.getWindows().OfType<T>().FirstOrDefault(w => w.isShowing() && (match == null || match(w)))) != null, seconds);
			Assert.True(found != null, $"no {typeof(T).Name} opened");
			return found;
		}

		public void Dispose()
		{
			OnEventThread(() =>
			{
				foreach (Window w in Window.getWindows()) w.dispose();
			});
		}

		private sealed class Job : java.lang.Object, java.lang.Runnable
		{
			private readonly System.Action action;
			public Job(System.Action action) => this.action = action;
			public void run() => action();
		}
	}
}
