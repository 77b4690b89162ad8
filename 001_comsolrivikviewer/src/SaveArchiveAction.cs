/*
 * Saves the current report view as an archive, either .jra or .jar ("with viewer"), through a save
 * dialog. The starting folder comes from LoadArchiveAction.ResolveSavePath, and if that path names
 * a file, its name without extension is preselected. Which formats are offered depends on the
 * view's render info Items list, where an empty list allows both. UpdateActiveState enables the
 * action only for a view that has render info with Option8 set, is not already showing
 * ArchiveRenderData, and allows an archive format. After a confirmed save, the parent folder is
 * stored in the shared "paths"/"savePath" preference and an ArchiveSaveTask runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.awt.@event;
using javax.swing;
using com.solrivik.viewer.archive;
using com.solrivik.viewer.i18n;
using IKVM.Attributes;
using File = java.io.File;

namespace com.solrivik.viewer
{
    [SourceFile("SourceFile")]
    [Serializable]
    public class SaveArchiveAction : ViewerAction
    {
        private ReportViewer viewer;

        /// <summary>
        /// Unlike the load action, this does not call SetActive; the enabled state comes from
        /// UpdateActiveState.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 176, 114, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SaveArchiveAction(ReportViewer rv, string str1, string str2, int i, ActionPool ap) : base(rv, str1, str2, i, 4, 18, ap)
        {
            viewer = rv;
        }

        [LineNumberTable(new byte[]
        {
            159, 181, 102, 112, 108, 102, 103, 104, 137, 103,
            103, 104, 107, 101, 140, 174, 113, 113, 109, 119,
            100, 127, 2, 104, 164, 127, 2, 136, 104, 103,
            118, 104, 109, 109, 139, 105, 127, 15, 100, 161,
            105, 113, 116, 104, 135
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void actionPerformed(ActionEvent ae)
        {
            JFileChooser fileChooser = new JFileChooser();
            fileChooser.setDialogTitle(Localizer.GetString("actions.jra_save"));
            string text = LoadArchiveAction.ResolveSavePath(viewer);
            if (text != null)
            {
                File file = new File(text);
                if (file.isDirectory())
                {
                    fileChooser.setCurrentDirectory(file);
                }
                else
                {
                    // Example: a saved path of reports/q1.jra opens the chooser in reports with
                    // "q1" selected. Using lastIndexOf on '.' (46) turns "a.b.jra" into "a.b", and
                    // a name without a dot is kept whole.
                    File parentFile = file.getParentFile();
                    fileChooser.setCurrentDirectory(parentFile);
                    string text2 = file.getName();
                    int num = java.lang.String.instancehelper_lastIndexOf(text2, 46);
                    if (num != -1)
                    {
                        text2 = java.lang.String.instancehelper_substring(text2, 0, num);
                    }
                    fileChooser.setSelectedFile(new File(parentFile, text2));
                }
            }
            ExtensionFileFilter fileFilter = new ExtensionFileFilter("jra", "java report archive (*.jra)");
            ExtensionFileFilter fileFilter2 = new ExtensionFileFilter("jar", "java report archive with viewer (*.jar)");
            fileChooser.removeChoosableFileFilter(fileChooser.getAcceptAllFileFilter());
            // The filters offered follow the current view's render info.
            ViewerOptions exportInfo = ((SwingReportView)View).GetCore().GetRenderInfo();
            // The "with viewer" filter is the default and is replaced when jra is allowed.
            // Example: with Items ["jar"], only the jar filter is offered and selected; with Items
            // empty, both are offered and jra is selected.
            ExtensionFileFilter currentF = fileFilter2;
            if (exportInfo.Items.size() == 0 || exportInfo.Items.contains("jra"))
            {
                fileChooser.addChoosableFileFilter(fileFilter);
                currentF = fileFilter;
            }
            if (exportInfo.Items.size() == 0 || exportInfo.Items.contains("jar"))
            {
                fileChooser.addChoosableFileFilter(fileFilter2);
            }
            fileChooser.setFileFilter(currentF);
            fileChooser.setFileSelectionMode(0);
            if (fileChooser.showSaveDialog((java.awt.Component)viewer) == 0)
            {
                File file2 = fileChooser.getSelectedFile();
                if (fileChooser.getFileFilter() is ExtensionFileFilter)
                {
                    ExtensionFileFilter fileFilter3 = (ExtensionFileFilter)fileChooser.getFileFilter();
                    // The file returned by the active filter's AppendDefaultExtension is the one
                    // checked for existence and saved.
                    file2 = fileFilter3.AppendDefaultExtension(file2);
                }
                if (file2.exists())
                {
                    // Option type 0 is YES_NO_OPTION. Any answer other than YES (0), including
                    // closing the dialog, aborts without saving the preference.
                    int num2 = JOptionPane.showConfirmDialog((java.awt.Component)viewer, Localizer.FormatMessage("export.File_exists_overwrite", file2.getName()), Localizer.GetString("export.File_exists_Title"), 0);
                    if (num2 != 0)
                    {
                        return;
                    }
                }
                string parent = file2.getParent();
                ViewerUtils.SetStringPref("paths", "savePath", parent);
                // The save targets viewer.CurrentReportView as it is when the dialog closes.
                new ArchiveSaveTask(viewer.CurrentReportView, file2)
                {
                    Indeterminate = true
                }.StartProgress();
            }
        }

        /// <summary>
        /// Disabled with no view, or with no render info. Also disabled for a view already showing
        /// ArchiveRenderData, and when Option8 is off. Otherwise it is enabled only if Items is
        /// empty or contains "jra" or "jar".
        /// </summary>
        [LineNumberTable(new byte[]
        {
            43, 104, 140, 118, 99, 140, 125, 127, 26, 137,
            169, 199
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void UpdateActiveState()
        {
            if (View == null)
            {
                setEnabled(false);
                return;
            }
            ViewerOptions exportInfo = ((SwingReportView)View).GetCore().GetRenderInfo();
            if (exportInfo == null)
            {
                setEnabled(false);
                return;
            }
            if (View != null && !(View.GetReportData() is ArchiveRenderData))
            {
                if (exportInfo.Option8)
                {
                    if (exportInfo.Items.size() == 0 || exportInfo.Items.contains("jra") || exportInfo.Items.contains("jar"))
                    {
                        setEnabled(true);
                        return;
                    }
                }
                setEnabled(false);
                return;
            }
            setEnabled(false);
        }

        [HideFromJava]
        protected SaveArchiveAction(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
