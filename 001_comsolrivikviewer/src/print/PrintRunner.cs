using java.lang;

namespace com.solrivik.viewer.print
{
	/// <summary>
	/// Runnable wrapper so the owner's panel update (ef) can run later on the event thread.
	/// </summary>
	internal sealed class PrintRunner : java.lang.Object, Runnable
	{
		private PrintDialog owner;

		internal PrintRunner(PrintDialog owner)
		{
			this.owner = owner;
		}

		public void run()
		{
			owner.UpdatePanels();
		}
	}
}
