// Stand-in for IKVM's Java class library (java.awt.peer), headless AWT: the peer a displayable component has.
namespace java.awt.peer
{
	public interface ComponentPeer
	{
	}

	internal sealed class HeadlessPeer : java.lang.Object, ComponentPeer
	{
		private readonly Component target;

		internal HeadlessPeer(Component target) { this.target = target; }
	}
}
