/*
 * Shows how much heap memory the JVM is using against the heap it has currently allocated, in
 * whole megabytes, as a Gauge bar that polls about once a second. SetupComponents sets the
 * colours, unit, separator and a fixed 100x25 size, and creates a Swing timer whose action relay
 * is given this bar. addNotify starts that timer and removeNotify stops it, so polling runs only
 * while the component is attached. RefreshBar is the static entry point that runs Update, which
 * reads the Runtime figures and writes them into the gauge and its tooltip.
 */
namespace com.solrivik.viewer.widgets
{
    [global::System.Serializable()]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class MemoryBar : Gauge
    {

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void InitializeStatics()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 102 })]
        public MemoryBar()
        {
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(15)]
        internal static void RefreshBar(MemoryBar bar)
        {
            bar.Update();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 191, 102, 110, 105, 135, 117, 105, 154, 127, 43
            })]
        private void Update()
        {
            global::java.lang.Runtime runtime = global::java.lang.Runtime.getRuntime();
            // Integer division by 1048576 (1024*1024) truncates to whole megabytes, e.g.
            // 268,435,456 bytes gives 256. The maximum follows the allocated heap, which can grow
            // over time, not the heap limit.
            int totalMb = (int)(runtime.totalMemory() / 1048576);
            // Only changed figures are pushed, so an unchanged reading makes no setter call.
            if (totalMb != GetMaximum())
            {
                SetMaximum(totalMb);
            }
            // Used memory is total minus free, e.g. 256 MB total with 100 MB free gives 156.
            int usedMb = (int)((runtime.totalMemory() - runtime.freeMemory()) / 1048576);
            if (usedMb != GetValue())
            {
                // Reads Runtime again instead of reusing usedMb, so the stored value can differ
                // slightly from the one just compared.
                SetValue((int)((runtime.totalMemory() - runtime.freeMemory()) / 1048576));
            }
            // The tooltip shows maxMemory, the ceiling the allocated heap may grow toward, as the
            // localized label followed by e.g. "1024 M".
            setToolTipText(new global::java.lang.StringBuffer().append(com.solrivik.viewer.i18n.Localizer.GetString("MemoryBar.max_memory")).append(" ").append(global::java.lang.String.valueOf((int)(runtime.maxMemory() / 1048576))).append(" M").toString());
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 171, 127, 11, 107, 127, 20, 139, 246, 70,
            111, 111, 111})]
        internal override void SetupComponents()
        {
            SetColors(new global::java.awt.Color(255, 255, 230), new global::java.awt.Color(200, 200, 0));
            SetUnit("M");
            SetSeparator(new global::java.lang.StringBuffer().append(" ").append(com.solrivik.viewer.i18n.Localizer.GetString("MemoryBar.of")).append(" ").toString());
            setBorder(global::javax.swing.BorderFactory.createLoweredBevelBorder());
            // Fires every 1000 ms. addNotify and removeNotify dereference timer, so it has to be
            // assigned here before either runs.
            timer = new global::javax.swing.Timer(1000, new global::com.solrivik.viewer.widgets.ActionRelay(this));
            setMinimumSize(new global::java.awt.Dimension(100, 25));
            setPreferredSize(new global::java.awt.Dimension(100, 25));
            setMaximumSize(new global::java.awt.Dimension(100, 25));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 12, 109, 139, 102 })]
        public override void addNotify()
        {
            // The guard keeps start from being called again on a timer that is already running.
            if (!timer.isRunning())
            {
                timer.start();
            }
            base.addNotify();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 19, 109, 139, 102 })]
        public override void removeNotify()
        {
            // Stopping the timer on removal keeps it from polling while the bar is detached.
            if (timer.isRunning())
            {
                timer.stop();
            }
            base.removeNotify();
        }

        [global::IKVM.Attributes.HideFromJava()]
        static MemoryBar() => global::com.solrivik.viewer.widgets.Gauge.InitializeStatics();

        [global::IKVM.Attributes.HideFromJava()]
        protected MemoryBar(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
