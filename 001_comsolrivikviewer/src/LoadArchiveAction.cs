/*
 * Lets the user pick a report archive (.jra or .jar) and starts a background task that loads it
 * into the viewer. ResolveSavePath picks the folder the chooser opens in, trying a stored
 * preference, then the viewer's default export directory, the user's home, and finally the working
 * directory; SaveArchiveAction calls it too. Once a chosen file exists, its parent folder is
 * written back to the same "paths"/"savePath" preference, so the next open or save dialog starts
 * there.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.awt.@event;
using javax.swing;
using com.solrivik.viewer.i18n;
using IKVM.Attributes;
using File = java.io.File;

namespace com.solrivik.viewer
{
    [SourceFile("SourceFile")]
    [Serializable]
    public class LoadArchiveAction : ViewerAction
    {
        /// <summary>
        /// Kept for use as the dialog parent, as the input to ResolveSavePath and as the target of
        /// the load task.
        /// </summary>
        private ReportViewer viewer;

        /// <summary>
        /// Passes the caller's arguments plus the fixed values 4 and 18 to the base action, then
        /// marks the action active at once, so loading works even when no report is open.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 189, 114, 103, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LoadArchiveAction(ReportViewer rv, string str1, string str2, int i, ActionPool ap) : base(rv, str1, str2, i, 4, 18, ap)
        {
            viewer = rv;
            SetActive(true);
        }

        /// <summary>
        /// Returns the first non-null candidate: the saved preference, the viewer's
        /// DefaultExportDirectory, the user.home property, or the canonical working directory. It
        /// returns null only when reading user.home throws and resolving "." also throws. The
        /// result may name a file rather than a folder, so callers test isDirectory. rv must be a
        /// SwingReportViewer or the cast throws.
        /// </summary>
        [LineNumberTable(new byte[] {
            42, 113, 102, 108, 99, 164, 252, 71, 226, 58,
            129, 187, 2, 97, 226, 69
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ResolveSavePath(ReportViewer rv)
        {
            string stringPref = ViewerUtils.GetStringPref("paths", "savePath", null);
            if (stringPref == null)
            {
                string defaultExportDirectory = ((SwingReportViewer)rv).DefaultExportDirectory;
                if (defaultExportDirectory != null)
                {
                    stringPref = defaultExportDirectory;
                }
                else
                {
                    // System.getProperty can throw, for example a SecurityException under a
                    // security manager; the working directory is the last fallback.
                    try
                    {
                        stringPref = java.lang.System.getProperty("user.home");
                    }
                    catch (System.Exception)
                    {
                        try
                        {
                            stringPref = new File(".").getCanonicalPath();
                        }
                        catch (java.io.IOException)
                        {
                            return null;
                        }
                    }
                }
            }
            return stringPref;
        }

        [LineNumberTable(new byte[]
        {
            2, 102, 112, 108, 99, 103, 104, 137, 103, 167,
            127, 3, 109, 104, 104, 103, 118, 103, 109, 109,
            137, 104, 129, 104, 113, 110, 104, 135
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void actionPerformed(ActionEvent ae)
        {
            JFileChooser fileChooser = new JFileChooser();
            fileChooser.setDialogTitle(Localizer.GetString("actions.jra_load"));
            string text = LoadArchiveAction.ResolveSavePath(viewer);
            if (text != null)
            {
                File file = new File(text);
                // isDirectory is also false for a path that no longer exists, so such a path opens
                // the chooser on its parent folder.
                if (file.isDirectory())
                {
                    fileChooser.setCurrentDirectory(file);
                }
                else
                {
                    fileChooser.setCurrentDirectory(file.getParentFile());
                }
            }
            // One filter accepts both extensions, and the all-files filter is removed, so only
            // archives are listed.
            ExtensionFileFilter fileFilter = new ExtensionFileFilter(new string[]
            {
                "jra",
                "jar"
            }, " java report archive (*.jra,*.jar)");
            fileChooser.removeChoosableFileFilter(fileChooser.getAcceptAllFileFilter());
            fileChooser.addChoosableFileFilter(fileFilter);
            fileChooser.setFileFilter(fileFilter);
            // 0 is JFileChooser.FILES_ONLY, and a result of 0 on the next line is APPROVE_OPTION;
            // cancelling changes nothing.
            fileChooser.setFileSelectionMode(0);
            if (fileChooser.showOpenDialog((java.awt.Component)viewer) == 0)
            {
                File file2 = fileChooser.getSelectedFile();
                // The chosen file is replaced by what the active filter's ResolveFile returns, and
                // that result is what gets checked and loaded.
                if (fileChooser.getFileFilter() is ExtensionFileFilter)
                {
                    ExtensionFileFilter fileFilter2 = (ExtensionFileFilter)fileChooser.getFileFilter();
                    file2 = fileFilter2.ResolveFile(file2);
                }
                // A missing file ends the action silently: no preference is saved and no task is
                // started.
                if (!file2.exists())
                {
                    return;
                }
                string parent = file2.getParent();
                ViewerUtils.SetStringPref("paths", "savePath", parent);
                // Indeterminate is set before StartProgress so the progress display starts in
                // indeterminate mode.
                new ArchiveLoadTask(viewer, file2)
                {
                    Indeterminate = true
                }.StartProgress();
            }
        }

        [HideFromJava]
        protected LoadArchiveAction(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Overridden with no body, so the active state set in the constructor is never changed
        /// here.
        /// </summary>
        internal override void UpdateActiveState()
        {
        }
    }
}
