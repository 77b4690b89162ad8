/*
 * Builds Swing pieces for a viewer: looking up the Frame or Dialog that owns a component, creating
 * modal dialogs, fixed-size icon-only buttons, flat toolbars, and picking a prompt panel class
 * from a prompt's flags and type code. WrappingLayout places components left to right and starts a
 * new row when the next one would not fit the container's inner width. Its size queries write each
 * visible component's row position into the stored rectangles. layoutContainer then offsets those
 * rectangles by the container insets, centers each component vertically within its row, and
 * applies them.
 */
using System.Runtime.CompilerServices;

namespace com.solrivik.viewer
{
    public class ViewerWidgets : ViewerUtils
    {

        /// <summary>
        /// Has no body; calling it runs the static constructor, and with it ViewerUtils.ClearState,
        /// if that has not happened yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize() { }
        /// <summary>
        /// Walks up the parent chain recursively and returns the first Frame or Dialog it finds.
        /// Other Window kinds are passed through to their parent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static java.awt.Window FindParentWindow(java.awt.Component component)
        {
            // Reached when the chain ends without a Frame or Dialog, or when the caller passes
            // null; JOptionPane's root frame then serves as the owner.
            if (component == null)
            {
                return javax.swing.JOptionPane.getRootFrame();
            }
            if (component is java.awt.Frame || component is java.awt.Dialog)
            {
                return (java.awt.Window)component;
            }
            return FindParentWindow(component.getParent());
        }

        /// <summary>
        /// The action supplies the icon, enabled state and handler; ConfigureButton then clears the
        /// text and fixes the size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static javax.swing.JButton CreateButton(javax.swing.Action action)
        {
            javax.swing.JButton jbutton = new javax.swing.JButton(action);
            ConfigureButton(jbutton, action);
            return jbutton;
        }

        /// <summary>
        /// The flag is passed unchanged to the PromptPanel and DateControl constructors. The switch
        /// uses the raw type code without the % 128 reduction that CreatePromptPanel applies, so a
        /// code such as 137 lands in the default case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PromptPanel CreatePromptDialog(javax.swing.JDialog jDialog, PromptData promptData, bool flag)
        {
            switch (promptData.GetType())
            {
                // Type code 8 is the only one that gets the boolean dialog.
                case 8:
                    return new BooleanPromptDialog(jDialog, promptData);
                case 6:
                case 7:
                    return new PromptPanel(jDialog, promptData, flag);
                // Codes 9, 10 and 15 all produce a DateControl, through two separate case groups.
                case 9:
                    return new DateControl(jDialog, promptData, flag);
                case 10:
                case 15:
                    return new DateControl(jDialog, promptData, flag);
                // Covers 6, 7 and every other unlisted code.
                default:
                    return new PromptPanel(jDialog, promptData, flag);
            }
        }

        /// <summary>
        /// The owner comes from FindWindowAndNotify, so it already has a native peer when the
        /// dialog is built.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static javax.swing.JDialog CreateModalDialog(java.awt.Component component, string str)
        {
            java.awt.Window window = FindWindowAndNotify(component);
            javax.swing.JDialog jDialog;
            if (window is java.awt.Frame)
            {
                // The constructor flag is false only when the owner is the shared frame.
                jDialog = new javax.swing.JDialog((java.awt.Frame)window, str, (window != ViewerUtils.SharedFrame));
            }
            else
            {
                // Any owner that is not a Frame is cast to Dialog. This holds as long as the
                // fallback from GetOrCreateFrame is a Frame.
                jDialog = new javax.swing.JDialog((java.awt.Dialog)window, str, true);
            }
            var jDialog2 = jDialog;
            // Forces modality whatever the constructor flag was, so dialogs owned by the shared
            // frame end up modal as well.
            jDialog2.setModal(true);
            return jDialog2;
        }

        /// <summary>
        /// The order of checks matters: multiple values win over range, and range wins over the
        /// single-value panels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPanelProvider CreatePromptPanel(javax.swing.JDialog jDialog, PromptData promptData)
        {
            if (promptData.IsMultipleAllowed())
            {
                return new PromptValuesPanel(jDialog, promptData);
            }
            if (promptData.IsRange())
            {
                // The remainder keeps only the low seven bits of the code, so 137 becomes 9 and
                // 143 becomes 15.
                int type = promptData.GetType() % 128;
                if (type == 9 || type == 15)
                {
                    // Only changeable date ranges get the dedicated date-range panel; fixed ones
                    // fall through to the generic range panel.
                    if (promptData.IsChangeable())
                    {
                        return new DateRangePanel(jDialog, promptData);
                    }
                }
                return new RangePromptPanel(jDialog, promptData);
            }
            // Single-value prompts always pass false as the flag.
            return CreatePromptDialog(jDialog, promptData, false);
        }

        /// <summary>
        /// Sorts the caller's array in place, using the order defined by ButtonComparer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SortButtons(javax.swing.JButton[] array)
        {
            java.util.Arrays.sort(array, new ButtonComparer());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static com.solrivik.viewer.widgets.ActionButtonGroup CreateActionWidget(java.util.ArrayList list, javax.swing.Action action)
        {
            return new com.solrivik.viewer.widgets.ActionButtonGroup(list, action);
        }

        /// <summary>
        /// Same setup as CreateButton, but the result keeps a selected state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static javax.swing.JToggleButton CreateToggleButton(javax.swing.Action action)
        {
            javax.swing.JToggleButton jtoggleButton = new javax.swing.JToggleButton(action);
            ConfigureButton(jtoggleButton, action);
            return jtoggleButton;
        }

        /// <summary>
        /// Produces a toolbar that cannot be dragged out, has no border or background, and
        /// highlights its buttons on hover.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static javax.swing.JToolBar CreateToolBar()
        {
            javax.swing.JToolBar jtoolBar = new javax.swing.JToolBar();
            jtoolBar.setFloatable(false);
            jtoolBar.setRollover(true);
            jtoolBar.setOpaque(false);
            jtoolBar.setBorderPainted(false);
            jtoolBar.setBorder(null);
            return jtoolBar;
        }

        /// <summary>
        /// The action's ActionCommandKey value must be a string or null, or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ConfigureButton(javax.swing.AbstractButton abstractButton, javax.swing.Action action)
        {
            // The name lets code find the button by its command key, because the visible text is
            // removed next.
            abstractButton.setName((string)action.getValue("ActionCommandKey"));
            abstractButton.setText("");
            abstractButton.setRolloverEnabled(true);
            // Setting preferred, minimum and maximum to the same 26x26 keeps layouts from
            // stretching or shrinking the button.
            abstractButton.setPreferredSize(new java.awt.Dimension(26, 26));
            abstractButton.setMinimumSize(new java.awt.Dimension(26, 26));
            abstractButton.setMaximumSize(new java.awt.Dimension(26, 26));
        }

        /// <summary>
        /// Iterative form of FindParentWindow with two differences. A window without a peer gets
        /// addNotify so it can own a dialog, and the fallback is ViewerUtils.GetOrCreateFrame
        /// instead of the JOptionPane root frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static java.awt.Window FindWindowAndNotify(java.awt.Component component)
        {
            java.awt.Component component2 = component;
            while (true)
            {
                if (component2 == null)
                {
                    break;
                }
                if (component2 is java.awt.Frame || component2 is java.awt.Dialog)
                {
                    if (component2.getPeer() == null)
                    {
                        component2.addNotify();
                    }
                    return (java.awt.Window)component2;
                }
                component2 = component2.getParent();
            }
            return ViewerUtils.GetOrCreateFrame();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewerWidgets()
        {
        }

        /// <summary>
        /// Runs once per process before the first use of this class.
        /// </summary>
        static ViewerWidgets()
        {
            ViewerUtils.ClearState();
        }
    }
    /// <summary>
    /// Calling code must keep each component's bounds in componentBounds at the same index as the
    /// component in components.
    /// </summary>
    public class WrappingLayout : java.lang.Object, java.awt.LayoutManager, java.awt.LayoutManager2
    {

        /// <summary>
        /// Components in the order they were added; this order is the left-to-right, top-to-bottom
        /// placement order.
        /// </summary>
        private java.util.ArrayList components;
        /// <summary>
        /// One Rectangle per component. The size computation rewrites these rectangles in place,
        /// and layoutContainer applies them.
        /// </summary>
        private java.util.ArrayList componentBounds;
        /// <summary>
        /// Container width at the last computation made while the container was valid; -1 forces
        /// the next size query to recompute.
        /// </summary>
        private int cachedWidth;
        /// <summary>
        /// Records the first container laid out.
        /// </summary>
        private java.awt.Container layoutParent;

        /// <summary>
        /// When the width matches cachedWidth, the container's current size is returned and the
        /// rectangles are left as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.awt.Dimension minimumLayoutSize(java.awt.Container container)
        {
            if (!container.isValid())
            {
                container.validate();
            }
            lock (container.getTreeLock())
            {
                int num = container.getWidth();
                if (this.cachedWidth == num)
                {
                    return container.getSize();
                }
                java.awt.Insets insets = container.getInsets();
                // The running state is the next x in the row (num2), the top of the current row
                // (num3) and the tallest height in it so far (num4).
                num -= insets.left + insets.right;
                int num2 = 0;
                int num3 = 0;
                int num4 = 0;
                int index = 0;
                while (true)
                {
                    if (index >= this.components.size())
                    {
                        break;
                    }
                    java.awt.Component component = (java.awt.Component)this.components.get(index);
                    // Invisible components take no space, and their rectangles keep their old
                    // values.
                    if (!component.isVisible())
                    {
                        index++;
                        continue;
                    }
                    java.awt.Rectangle rectangle = (java.awt.Rectangle)this.componentBounds.get(index);
                    java.awt.Insets insets2 = ((javax.swing.JComponent)component).getInsets();
                    int num5 = insets2.left + insets2.right;
                    int width = component.getMinimumSize().width;
                    int height = component.getMinimumSize().height;
                    // A one-pixel toolbar separator is widened to 2 and given the current row's
                    // height.
                    if (component is javax.swing.JToolBar.Separator && width == 1)
                    {
                        width = 2;
                        height = num4;
                    }
                    // Wraps when the component plus its horizontal insets would pass the inner
                    // width. For example, with width 100, three 40-wide components with no insets
                    // land at x 0 and 40, then the third wraps to x 0 on the next row.
                    if (num2 + width + num5 > num)
                    {
                        num3 += num4;
                        rectangle.x = 0;
                        rectangle.y = num3;
                        num4 = height;
                        num2 = width;
                    }
                    else
                    {
                        // The component fits, so it goes at the current x and can raise the row
                        // height.
                        rectangle.x = num2;
                        rectangle.y = num3;
                        num2 += width;
                        if (height > num4)
                        {
                            num4 = height;
                        }
                    }
                    rectangle.width = width;
                    rectangle.height = height;
                    index++;
                }
                // Adds the last row's height, which the loop only adds when a later component
                // wraps.
                num3 += num4;
                num += insets.left + insets.right;
                // Caches only when the container is valid, so a size computed during invalidation
                // is not reused.
                if (container.isValid())
                {
                    this.cachedWidth = num;
                }
                // The result uses the full container width and the summed row heights plus the
                // vertical insets.
                num3 += insets.top + insets.bottom;
                return new java.awt.Dimension(num, num3);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WrappingLayout()
        {
            this.components = new java.util.ArrayList();
            this.componentBounds = new java.util.ArrayList();
            this.cachedWidth = -1;
            this.layoutParent = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addLayoutComponent(string str, java.awt.Component component)
        {
            lock (component.getTreeLock())
            {
                this.components.add(component);
                this.componentBounds.add(component.getBounds());
                this.cachedWidth = -1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void layoutContainer(java.awt.Container container)
        {
            lock (container.getTreeLock())
            {
                // Records only the first container this layout is used with.
                if (this.layoutParent == null)
                {
                    this.layoutParent = container;
                }
                int num = container.getWidth();
                java.awt.Insets insets = container.getInsets();
                num -= insets.left + insets.right;
                // Holds the row height to use for each component's vertical centering; -1 means
                // not yet assigned.
                int[] array = new int[this.components.size()];
                for (int index = 0; index < array.Length; index++)
                {
                    array[index] = -1;
                }
                int num2 = -1;
                int num3 = 0;
                for (int index = 0; index < this.components.size(); index++)
                {
                    java.awt.Component component = (java.awt.Component)this.components.get(index);
                    java.awt.Insets insets2 = ((javax.swing.JComponent)component).getInsets();
                    int num4 = insets2.left + insets2.right;
                    int width = component.getMinimumSize().width;
                    int height = component.getMinimumSize().height;
                    if (num2 == -1)
                    {
                        num2 = height;
                    }
                    else if (height > num2)
                    {
                        num2 = height;
                    }
                    // On a wrap, every earlier component still at -1 gets the height gathered for
                    // the row just closed.
                    if (num3 + width + num4 > num)
                    {
                        int num5 = index - 1;
                        while (num5 >= 0 && array[num5] == -1)
                        {
                            array[num5] = num2;
                            num5 += -1;
                        }
                        num3 = width;
                        num2 = height;
                    }
                    else
                    {
                        num3 += width;
                    }
                }
                
                // The last row never triggers a wrap, so its components are filled in here.
                int num6 = this.components.size() - 1;
                while (num6 >= 0 && array[num6] == -1)
                {
                    array[num6] = num2;
                    num6 += -1;
                }
                // The x and y values come from the last size computation, shifted here by the
                // container's insets.
                for (int index = 0; index < this.components.size(); index++)
                {
                    java.awt.Component component2 = (java.awt.Component)this.components.get(index);
                    java.awt.Rectangle rectangle = (java.awt.Rectangle)this.componentBounds.get(index);
                    ((javax.swing.JComponent)component2).getInsets();
                    rectangle.x = rectangle.x + insets.left;
                    rectangle.y = rectangle.y + insets.top;
                    // Centers within the row. For example, a row height of 30 and a component
                    // height of 20 move it down by 5.
                    int num7 = (array[index] - rectangle.height) / 2;
                    rectangle.y = rectangle.y + num7;
                    component2.setBounds(rectangle);
                }
            }
        }

        /// <summary>
        /// Preferred, minimum and maximum sizes are all the same wrapped size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.awt.Dimension preferredLayoutSize(java.awt.Container container)
        {
            return this.minimumLayoutSize(container);
        }

        /// <summary>
        /// The component must have been added first; otherwise indexOf returns -1 and removing
        /// index -1 throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void removeLayoutComponent(java.awt.Component component)
        {
            lock (component.getTreeLock())
            {
                // The index is read before anything is removed, so both lists lose the same
                // position.
                int index = this.components.indexOf(component);
                this.componentBounds.remove(index);
                this.components.remove(component);
                this.cachedWidth = -1;
            }
        }

        /// <summary>
        /// Components are aligned to the left edge.
        /// </summary>
        public virtual float getLayoutAlignmentX(java.awt.Container container)
        {
            return 0f;
        }

        /// <summary>
        /// Components are centered vertically.
        /// </summary>
        public virtual float getLayoutAlignmentY(java.awt.Container container)
        {
            return 0.5f;
        }

        /// <summary>
        /// Only clears the cache; the rectangles are rebuilt on the next size query.
        /// </summary>
        public virtual void invalidateLayout(java.awt.Container container)
        {
            this.cachedWidth = -1;
        }

        /// <summary>
        /// Matching the maximum to the minimum keeps containers from giving this layout extra room.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.awt.Dimension maximumLayoutSize(java.awt.Container container)
        {
            return this.minimumLayoutSize(container);
        }

        /// <summary>
        /// The constraint object is ignored. Adding works as in the string-keyed form: the
        /// component is appended, its rectangle is stored, and the cache is cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addLayoutComponent(java.awt.Component component, object obj)
        {
            lock (component.getTreeLock())
            {
                this.components.add(component);
                this.componentBounds.add(component.getBounds());
                this.cachedWidth = -1;
            }
        }
    }
}
