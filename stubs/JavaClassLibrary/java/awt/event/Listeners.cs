// Stand-in for IKVM's Java class library (java.awt.event listener interfaces and adapters), headless AWT.
namespace java.awt.@event
{
	public interface ActionListener : java.util.EventListener
	{
		void actionPerformed(ActionEvent e);
	}

	public interface MouseListener : java.util.EventListener
	{
		void mouseClicked(MouseEvent e);
		void mousePressed(MouseEvent e);
		void mouseReleased(MouseEvent e);
		void mouseEntered(MouseEvent e);
		void mouseExited(MouseEvent e);
	}

	public interface MouseMotionListener : java.util.EventListener
	{
		void mouseDragged(MouseEvent e);
		void mouseMoved(MouseEvent e);
	}

	public interface MouseWheelListener : java.util.EventListener
	{
		void mouseWheelMoved(MouseWheelEvent e);
	}

	public interface KeyListener : java.util.EventListener
	{
		void keyTyped(KeyEvent e);
		void keyPressed(KeyEvent e);
		void keyReleased(KeyEvent e);
	}

	public interface FocusListener : java.util.EventListener
	{
		void focusGained(FocusEvent e);
		void focusLost(FocusEvent e);
	}

	public interface ComponentListener : java.util.EventListener
	{
		void componentResized(ComponentEvent e);
		void componentMoved(ComponentEvent e);
		void componentShown(ComponentEvent e);
		void componentHidden(ComponentEvent e);
	}

	public interface ContainerListener : java.util.EventListener
	{
		void componentAdded(ContainerEvent e);
		void componentRemoved(ContainerEvent e);
	}

	public interface HierarchyListener : java.util.EventListener
	{
		void hierarchyChanged(HierarchyEvent e);
	}

	public interface WindowListener : java.util.EventListener
	{
		void windowOpened(WindowEvent e);
		void windowClosing(WindowEvent e);
		void windowClosed(WindowEvent e);
		void windowIconified(WindowEvent e);
		void windowDeiconified(WindowEvent e);
		void windowActivated(WindowEvent e);
		void windowDeactivated(WindowEvent e);
	}

	public interface WindowFocusListener : java.util.EventListener
	{
		void windowGainedFocus(WindowEvent e);
		void windowLostFocus(WindowEvent e);
	}

	public interface WindowStateListener : java.util.EventListener
	{
		void windowStateChanged(WindowEvent e);
	}

	public interface ItemListener : java.util.EventListener
	{
		void itemStateChanged(ItemEvent e);
	}

	public interface AdjustmentListener : java.util.EventListener
	{
		void adjustmentValueChanged(AdjustmentEvent e);
	}

	public abstract class MouseAdapter : java.lang.Object, MouseListener, MouseMotionListener, MouseWheelListener
	{
		public virtual void mouseClicked(MouseEvent e) { }
		public virtual void mousePressed(MouseEvent e) { }
		public virtual void mouseReleased(MouseEvent e) { }
		public virtual void mouseEntered(MouseEvent e) { }
		public virtual void mouseExited(MouseEvent e) { }
		public virtual void mouseDragged(MouseEvent e) { }
		public virtual void mouseMoved(MouseEvent e) { }
		public virtual void mouseWheelMoved(MouseWheelEvent e) { }
	}

	public abstract class MouseMotionAdapter : java.lang.Object, MouseMotionListener
	{
		public virtual void mouseDragged(MouseEvent e) { }
		public virtual void mouseMoved(MouseEvent e) { }
	}

	public abstract class KeyAdapter : java.lang.Object, KeyListener
	{
		public virtual void keyTyped(KeyEvent e) { }
		public virtual void keyPressed(KeyEvent e) { }
		public virtual void keyReleased(KeyEvent e) { }
	}

	public abstract class ComponentAdapter : java.lang.Object, ComponentListener
	{
		public virtual void componentResized(ComponentEvent e) { }
		public virtual void componentMoved(ComponentEvent e) { }
		public virtual void componentShown(ComponentEvent e) { }
		public virtual void componentHidden(ComponentEvent e) { }
	}

	public abstract class WindowAdapter : java.lang.Object, WindowListener, WindowFocusListener, WindowStateListener
	{
		public virtual void windowOpened(WindowEvent e) { }
		public virtual void windowClosing(WindowEvent e) { }
		public virtual void windowClosed(WindowEvent e) { }
		public virtual void windowIconified(WindowEvent e) { }
		public virtual void windowDeiconified(WindowEvent e) { }
		public virtual void windowActivated(WindowEvent e) { }
		public virtual void windowDeactivated(WindowEvent e) { }
		public virtual void windowGainedFocus(WindowEvent e) { }
		public virtual void windowLostFocus(WindowEvent e) { }
		public virtual void windowStateChanged(WindowEvent e) { }
	}
}
