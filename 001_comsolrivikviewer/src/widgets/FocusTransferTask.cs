/*
 * Packages a date field mouse handler as a Runnable whose run calls transferFocus on the component
 * GetOwner returns for it, letting the focus move happen whenever the task is executed.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using java.lang;

namespace com.solrivik.viewer.widgets
{


    [SourceFile("SourceFile")]
    [InnerClass(null, 0)]
    [Modifiers(Modifiers.Super)]
    [Implements(new string[] {"java.lang.Runnable"})]
    internal sealed class FocusTransferTask : Object, Runnable
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private readonly DateField.DateFieldMouseHandler handler;

        [LineNumberTable(199)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FocusTransferTask(DateField.DateFieldMouseHandler handler)
        {
            this.handler = handler;
        }

        [LineNumberTable(new byte[] {160, 86, 112})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void run()
        {
            // The owner is looked up on each run, not at construction.
            DateField.DateFieldMouseHandler.GetOwner(handler).transferFocus();
        }
    }
}
