/*
 * A tabbed pane whose tabs can carry a StatusIcon that acts as a close button. The mouse handlers
 * track the pointer over that icon: status 3 while hovered, 2 while pressed or dragged inside it,
 * and 1 otherwise, with a repaint after each change. activeIcon remembers the icon last hovered or
 * pressed so it can be reset, and pressPoint records where a press on an icon began. Releasing
 * within 6 pixels of that press inside a visible icon, or releasing the middle button on any tab
 * that has a StatusIcon, asks the SwingReportViewer to close that tab's report view. Tabs added
 * without the flag get no icon, and all mouse handling skips them.
 */
using System;
using System.Runtime.CompilerServices;
using java.awt;
using java.awt.geom;
using java.awt.@event;
using java.util;
using javax.swing;
using javax.swing.plaf;
using IKVM.Attributes;

namespace com.solrivik.viewer
{
    [Implements(new string[]
    {
        "java.awt.event.MouseListener",
        "java.awt.event.MouseMotionListener"
    })]
    [SourceFile("SourceFile")]
    [Serializable]
    public class ReportTabbedPane : JTabbedPane, EventListener, MouseListener, MouseMotionListener
    {
        private SwingReportViewer reportViewer;

        // The icon whose hover or pressed look is currently shown; set by hover, press or a
        // release, and cleared after a close.
        private StatusIcon activeIcon;

        // Set only when a press lands inside a tab's icon; cleared when the release drifts 6
        // pixels or more from it.
        private Point2D.Double pressPoint;

        [SpecialName]
        private static ikvm.@internal.CallerID callerId;

        // Repaints only when the status actually changes, so plain mouse moves do not cause
        // constant repaints.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            127, 104, 110, 108, 166
        })]
        private void ResetActiveIcon()
        {
            if (activeIcon != null && activeIcon.status != 1)
            {
                activeIcon.status = 1;
                repaint();
            }
        }

        // A null title becomes "". An empty title also means no tooltip, since the title doubles
        // as the tooltip text. The icon i is wrapped in a StatusIcon only when b is true and is
        // dropped otherwise. Example: ("", c, img, false) adds a tab with an empty title, no icon
        // and no tooltip.
        [LineNumberTable(new byte[]
        {
            159, 130, 163, 99, 135, 159, 3
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AddTabWithIcon(string str, Component c, Icon i, bool b)
        {
            if (str == null)
            {
                str = "";
            }
            addTab(str, (b) ? new StatusIcon(i, b) : null, c, (java.lang.String.instancehelper_length(str) > 0) ? str : null);
        }

        // Tabs are placed at the TOP (1) and wrap onto extra rows (0). The UI is replaced by the
        // result of adapting a CustomTabbedPaneUI together with the current UI through a
        // PrivilegedLoaderHost built on this class's loader. Listeners are added before setUI.
        [LineNumberTable(new byte[]
        {
            159, 175, 234, 61, 199, 103, 135, 127, 12, 103,
            103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportTabbedPane(SwingReportViewer srv) : base(1, 0)
        {
            pressPoint = null;
            addMouseMotionListener(this);
            reportViewer = srv;
            TabbedPaneUI ui = (TabbedPaneUI)new PrivilegedLoaderHost(base.getClass().getClassLoader(ReportTabbedPane.GetCallerId())).Adapt(new CustomTabbedPaneUI(), getUI());
            addMouseListener(this);
            setUI(ui);
        }

        // Always passes a null icon, so with b true the StatusIcon wraps a null icon.
        [LineNumberTable(new byte[]
        {
            159, 131, 131, 106
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AddTab(string str, Component c, bool b)
        {
            AddTabWithIcon(str, c, null, b);
        }

        public virtual void mouseClicked(MouseEvent me)
        {
        }

        // Icons installed through AddTabWithIcon are always StatusIcons, which is what the cast
        // relies on. Off any tab, or on a tab without an icon, the highlighted icon is reset.
        [LineNumberTable(new byte[]
        {
            14, 121, 132, 102, 131, 109, 131, 102, 131, 105,
            134, 121, 103, 103, 104, 105, 103, 134
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void mouseMoved(MouseEvent me)
        {
            int num = getUI().tabForCoordinate(this, me.getX(), me.getY());
            if (num < 0)
            {
                ResetActiveIcon();
                return;
            }
            StatusIcon v = (StatusIcon)getIconAt(num);
            if (v == null)
            {
                ResetActiveIcon();
                return;
            }
            // Moving onto another tab's icon first resets the old one so that two icons never look
            // hovered at once.
            if (v != activeIcon)
            {
                ResetActiveIcon();
            }
            if (v.GetBounds().contains(me.getX(), me.getY()))
            {
                v.status = 3;
                activeIcon = v;
                repaint();
                return;
            }
            // On the tab but outside the icon, the icon drops back to status 1.
            if (v.status != 1)
            {
                v.status = 1;
                repaint();
            }
        }

        // Only activeIcon reacts. Dragging out of its bounds sets status 1, and dragging back in
        // sets 2 again, so the pressed look follows the pointer.
        [LineNumberTable(new byte[]
        {
            41, 107, 108, 124, 108, 104, 124, 108, 166
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void mouseDragged(MouseEvent me)
        {
            if (activeIcon == null)
            {
                return;
            }
            Rectangle bounds = activeIcon.GetBounds();
            if (!bounds.contains(me.getX(), me.getY()) && activeIcon != null)
            {
                activeIcon.status = 1;
                repaint();
                return;
            }
            if (bounds.contains(me.getX(), me.getY()) && activeIcon != null)
            {
                activeIcon.status = 2;
                repaint();
            }
        }

        public virtual void mouseEntered(MouseEvent me)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            59, 102
        })]
        public virtual void mouseExited(MouseEvent me)
        {
            ResetActiveIcon();
        }

        // A disabled pane ignores presses. pressPoint and activeIcon change only when the press
        // lands inside a tab's icon bounds.
        [LineNumberTable(new byte[]
        {
            64, 104, 129, 121, 100, 129, 109, 99, 103, 116,
            121, 114, 108, 102, 163
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void mousePressed(MouseEvent me)
        {
            if (!isEnabled())
            {
                return;
            }
            int num = getUI().tabForCoordinate(this, me.getX(), me.getY());
            if (num < 0)
            {
                return;
            }
            StatusIcon v = (StatusIcon)getIconAt(num);
            if (v != null)
            {
                Rectangle bounds = v.GetBounds();
                if (bounds.contains(me.getX(), me.getY()))
                {
                    pressPoint = new Point2D.Double(me.getX(), me.getY());
                    activeIcon = (StatusIcon)getIconAt(num);
                    activeIcon.status = 2;
                    repaint();
                    return;
                }
            }
        }

        // The checks run in a fixed order. A middle-button (BUTTON2) release closes the tab first,
        // whether or not a press was recorded or the pointer is on the icon. Otherwise a recorded
        // press decides between a close click and a cancelled drag.
        [LineNumberTable(new byte[]
        {
            86, 121, 132, 129, 109, 131, 129, 137, 113, 107,
            159, 5, 104, 129, 103, 151, 108, 169, 103, 121,
            103, 103, 104, 105, 103, 198
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void mouseReleased(MouseEvent me)
        {
            int num = getUI().tabForCoordinate(this, me.getX(), me.getY());
            if (num < 0)
            {
                return;
            }
            StatusIcon v = (StatusIcon)getIconAt(num);
            if (v == null)
            {
                return;
            }
            if (me.getButton() == 2)
            {
                reportViewer.CloseReportView(num);
                return;
            }
            if (pressPoint != null)
            {
                // Example: a press at (10,10) and a release at (13,14) are 5 pixels apart, which
                // is under 6, so the tab closes if the icon is visible and still contains the
                // pointer.
                if (((Point2D)pressPoint).distance(me.getX(), me.getY()) < 6.0)
                {
                    if (v.visible)
                    {
                        Rectangle bounds = v.GetBounds();
                        if (bounds.contains(me.getX(), me.getY()))
                        {
                            reportViewer.CloseReportView(num);
                            activeIcon = null;
                        }
                        return;
                    }
                }
                else
                {
                    // The pointer moved 6 pixels or more, so the press is cancelled and the icon
                    // returns to its hover or normal look.
                    pressPoint = null;
                    if (v.GetBounds().contains(me.getX(), me.getY()))
                    {
                        v.status = 3;
                        activeIcon = v;
                        repaint();
                        return;
                    }
                    if (v.status != 1)
                    {
                        v.status = 1;
                        repaint();
                    }
                }
            }
        }

        // The CallerID is created on first use and reused afterwards; the constructor passes it to
        // getClassLoader.
        [SpecialName]
        private static ikvm.@internal.CallerID GetCallerId()
        {
            if (ReportTabbedPane.callerId == null)
            {
                ReportTabbedPane.callerId = new ReportTabbedPane.DefaultCallerId();
            }
            return ReportTabbedPane.callerId;
        }

        private sealed class DefaultCallerId : ikvm.@internal.CallerID
        {
            internal DefaultCallerId()
            {
            }
        }
    }
}
