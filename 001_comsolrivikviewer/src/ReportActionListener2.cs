/*
 * ActionListener tied to one SwingReportView that answers every action event by asking the view's
 * viewer core to refresh. It never reads the event, so each source it is registered on triggers
 * the same refresh.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.solrivik.viewer
{
    [InnerClass(null, 0)]
    [SourceFile("SourceFile")]
    [Modifiers(Modifiers.Super)]
    [Implements(new string[]
    {
		"java.awt.event.ActionListener"
    })]
    sealed class ReportActionListener2 : global::java.lang.Object, global::java.util.EventListener, global::java.awt.@event.ActionListener
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private SwingReportView view;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(187)]
        internal ReportActionListener2(SwingReportView view)
        {
            this.view = view;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            160,
            74,
            112
        })]
        public void actionPerformed(java.awt.@event.ActionEvent _event)
        {
            // The core is looked up through the view on each event rather than kept in a field, so
            // each refresh goes to whatever core the view returns at that moment.
            SwingReportView.AccessViewerCore(this.view).AutoRefresh();
        }
    }
}
