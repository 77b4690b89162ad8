/*
 * A BoxLayout that keeps the container it was built for and invalidates that container's layout
 * after each component add or remove, so cached sizes are worked out again. The explicit
 * LayoutManager members only forward to the inherited layout and sizing methods of the same name.
 */
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.lang;
using java.lang.reflect;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using javax.swing;
using sun.@misc;

namespace com.solrivik.viewer
{
	[Serializable]
	[Implements(new string[] { "java.awt.LayoutManager" })]
	[SourceFile("SourceFile")]
	public class ContainerBoxLayout : BoxLayout, java.awt.LayoutManager
	{
		[LineNumberTable(new byte[] { 159, 162, 106, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ContainerBoxLayout(java.awt.Container c, int i)
			: base(c, i)
		{
			// Stored because the add and remove overrides get no container argument, but
			// invalidateLayout needs one.
			TargetContainer = c;
		}

		[LineNumberTable(new byte[] { 159, 166, 104, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void addLayoutComponent(string str, Component c)
		{
			base.addLayoutComponent(str, c);
			// Runs after the base add, so the invalidation comes once the component is registered.
			// The two-argument overload and the remove override follow the same order.
			invalidateLayout(TargetContainer);
		}

		[LineNumberTable(new byte[] { 159, 170, 104, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void addLayoutComponent(Component c, object obj)
		{
			base.addLayoutComponent(c, obj);
			invalidateLayout(TargetContainer);
		}

		[LineNumberTable(new byte[] { 159, 174, 103, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void removeLayoutComponent(Component c)
		{
			base.removeLayoutComponent(c);
			invalidateLayout(TargetContainer);
		}

		[HideFromJava]
		void java.awt.LayoutManager.layoutContainer(java.awt.Container container)
		{
			layoutContainer(container);
		}

		[HideFromJava]
		java.awt.Dimension java.awt.LayoutManager.preferredLayoutSize(java.awt.Container container)
		{
			return preferredLayoutSize(container);
		}

		[HideFromJava]
		java.awt.Dimension java.awt.LayoutManager.minimumLayoutSize(java.awt.Container container)
		{
			return minimumLayoutSize(container);
		}

		[HideFromJava]
		protected ContainerBoxLayout(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		// Set only by the public constructor. It is the container passed to invalidateLayout after
		// each add or remove.
		internal java.awt.Container TargetContainer;
	}
}
