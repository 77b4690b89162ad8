// Stand-in for IKVM's Java class library (java.awt.peer), headless AWT: the peer a displayable component has.
namespace java.awt.peer
{
	public interface ComponentPeer
	{
		bool isFocusable();
		bool isObscured();
		Graphics getGraphics();
		void dispose();
	}

	internal sealed class HeadlessPeer : java.lang.Object, ComponentPeer
	{
		private readonly Component target;

		internal HeadlessPeer(Component target) { this.target = target; }

		public bool isFocusable() { return target.isFocusable(); }
		public bool isObscured() { return false; }
		public Graphics getGraphics() { return target.getGraphics(); }
		public void dispose() { }
	}
}
