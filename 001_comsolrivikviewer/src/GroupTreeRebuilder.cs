/*
 * Rebuilds the group-tree tab of a SwingNavigationView when run. It removes any existing tree tab,
 * builds a new SwingGroupView at that tab's position, or at index 0 if there was none,
 * re-initializes every navigation tab with the view's report data, and then restores the earlier
 * selection.
 */
using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.lang;
using java.lang.reflect;
using java.util;
using javax.swing;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[InnerClass((string)null, default(Modifiers))]
	[Implements(new string[] { "java.lang.Runnable" })]
	internal sealed class GroupTreeRebuilder : object, Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingNavigationView navigationView;

		[LineNumberTable(50)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal GroupTreeRebuilder(SwingNavigationView navigationView)
		{
			this.navigationView = navigationView;
		}

		[LineNumberTable(122)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			int groupTreeIndex = navigationView.GetNavigationTabIndex(GroupView.TAB_GROUP_TREE);
			int selectedIndex = navigationView.getSelectedIndex();
			// No selection is reported as -1. Treating it as the first tab keeps the later restore
			// within range.
			if (selectedIndex == -1)
			{
				selectedIndex = 0;
			}
			Dimension dimension = null;
			if (groupTreeIndex != -1)
			{
				dimension = ((java.awt.Component)navigationView).getSize();
				SwingNavigationView.SetHideWhenEmpty(navigationView, true);
				navigationView.RemoveNavigationTab(groupTreeIndex);
			}
			else
			{
				// Inserting the new tab at index 0 shifts every other tab right by one, so the
				// saved selection is bumped to keep pointing at the same tab; for example, 2
				// becomes 3.
				groupTreeIndex = 0;
				selectedIndex++;
			}
			SwingNavigationView swingNavigationView = navigationView;
			SwingGroupView.InitializeStatics();
			SwingNavigationView.SetSelectedTab(swingNavigationView, new SwingGroupView(navigationView, dimension, SwingNavigationView.GetReportViewOf(navigationView).DrilldownEnabled));
			SwingNavigationView.AddTabFor(navigationView, GroupView.TAB_GROUP_TREE, SwingNavigationView.GetSelectedTab(navigationView), groupTreeIndex);
			SwingNavigationView.SetHideWhenEmpty(navigationView, false);
			for (int i = 0; i < navigationView.GetNavigationTabsCount(); i++)
			{
				NavigationTab navigationTab = navigationView.GetNavigationTab(i);
				navigationTab.Init(SwingNavigationView.GetReportDataOf(navigationView));
			}
			// Clamp to the last tab; for example, with 3 tabs a saved index of 3 becomes 2.
			if (selectedIndex >= navigationView.getTabCount())
			{
				selectedIndex = navigationView.getTabCount() - 1;
			}
			navigationView.setSelectedIndex(selectedIndex);
		}
	}
}
