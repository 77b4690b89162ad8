/*
 * Hides a given VersionDialog whenever an AWT action event arrives, using the dialog reference
 * stored once by the constructor.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.solrivik.viewer
{
    [Modifiers(Modifiers.Super)]
    [SourceFile("SourceFile")]
    [ImplementsAttribute(new string[]
    {
        "java.awt.event.ActionListener"
    })]
    [InnerClass(null, 0)]
    internal sealed class ViewerHideListener : global::java.lang.Object, global::java.util.EventListener, global::java.awt.@event.ActionListener
    {
        [LineNumberTable(136)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ViewerHideListener(VersionDialog dialog)
        {
            this.dialog = dialog;
        }

        // The event argument is ignored, so every action source wired to this listener hides the
        // same dialog.
        [LineNumberTable(new byte[]
        {
            87,
            108
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void actionPerformed(global::java.awt.@event.ActionEvent e)
        {
            // Hiding rather than disposing leaves the dialog intact so it can be shown again.
            this.dialog.setVisible(false);
        }

        // The constructor does not check this for null, so a null dialog would fail only when an
        // action fires.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private readonly VersionDialog dialog;
    }
}
