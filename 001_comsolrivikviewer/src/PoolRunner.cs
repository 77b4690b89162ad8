/*
 * A Runnable that walks every viewer action held by one ActionPool, from last to first, and has
 * each refresh its active state.
 */
namespace com.solrivik.viewer
{
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;
    using System;

    [SourceFile("SourceFile"), InnerClass(null, 0), Implements(new string[] { "java.lang.Runnable" }), Modifiers(Modifiers.Super)]
    internal sealed class PoolRunner : java.lang.Object, java.lang.Runnable
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private ActionPool pool;

        [LineNumberTable(0x131), MethodImpl(MethodImplOptions.NoInlining)]
        internal PoolRunner(ActionPool pool)
        {
            this.pool = pool;
        }

        [LineNumberTable(new byte[] { 0xa0, 0xc0, 0x73, 50, 0xa6 }), MethodImpl(MethodImplOptions.NoInlining)]
        public void run()
        {
            // Counts down from the last index; an empty array gives a start of -1, so nothing
            // runs.
            for (int i = ActionPool.GetViewerActions(this.pool).Length - 1; i >= 0; i--)
            {
                // The array is fetched again on every pass rather than cached.
                ActionPool.GetViewerActions(this.pool)[i].UpdateActiveState();
            }
        }
    }
}
