/*
 * Runs an export as a progress task: it asks the render data how many export chunks to expect,
 * then pulls the chunks in order. It either writes them straight into one file or, for formats
 * starting with "htm" or "svg", reads them as a stream of length-prefixed records that unpack into
 * a main file plus a folder of companion files. The buffer, position and limit fields carry unread
 * bytes across chunk boundaries, and each chunk fetched through EnsureAvailable advances Progress.
 * Cancel stops the render data and sets Status to 3, so run reports a cancellation rather than an
 * error. The file also holds a privileged action that builds a UI class loader, a Format that
 * tries several parsers in turn but formats with a single one, and a plain font record.
 */
using System;

using com.solrivik.viewer.i18n;

namespace com.solrivik.viewer {
    /// <summary>
    /// Captures a class loader so that run, the PrivilegedAction callback, can return a new
    /// UiClassRewritingLoader wrapping it as the action's result.
    /// </summary>
    internal sealed class LoaderPrivilegedAction : java.lang.Object, java.security.PrivilegedAction
    {
        // Fields
        private readonly java.lang.ClassLoader classLoader;

        private readonly PrivilegedLoaderHost owner;

        // Methods
        internal LoaderPrivilegedAction(PrivilegedLoaderHost owner, java.lang.ClassLoader classLoader)
          : base() {
            this.owner = owner;
            this.classLoader = classLoader;
        }

        /// <summary>
        /// Initializes UiClassRewritingLoader before creating one for the captured class loader.
        /// </summary>
        public object run() {
            PrivilegedLoaderHost.UiClassRewritingLoader.EnsureInitialized();
            return new PrivilegedLoaderHost.UiClassRewritingLoader(this.classLoader);
        }
    }

    public class ExportProgress : ProgressTask
    {
        // Constants
        private const char PathSeparator = '/';
        private const string FileProperty = "file";
        private const char ExtensionSeparator = '.';

        // Fields
        private readonly RenderData renderData;
        private java.util.Properties properties;
        /// <summary>
        /// The unread bytes are buffer[position, limit); EnsureAvailable refills and compacts this
        /// window, and ExtractFiles consumes it by advancing position.
        /// </summary>
        private byte[] buffer;
        private int position;
        private int limit;

        // Methods
        internal ExportProgress(java.awt.Component component, ViewerContext context, RenderData renderData, java.util.Properties properties)
          : base(component, context, 2)
        {
            this.SetStatusMessage(null, false);
            this.renderData = renderData.GetCopy();
            this.properties = properties;
        }

        internal ExportProgress(ReportView reportView, RenderData renderData, java.util.Properties properties)
          : base(reportView, 2)
        {
            // Stays indeterminate until run learns the chunk count and clears this flag.
            this.Indeterminate = true;
            this.SetStatusMessage(null, false);
            this.renderData = renderData.GetCopy();
            this.properties = properties;
        }

        /// <summary>
        /// Decodes a little-endian 32-bit int; only the top byte is sign-extended, so FF FF FF FF
        /// gives 255 + 65280 + 16711680 - 16777216 = -1, the end marker ExtractFiles checks for.
        /// </summary>
        private int ReadInt(byte[] data, int offset)
        {
            return data[offset + 0] + (data[offset + 1] << 8) + (data[offset + 2] << 16) + ((sbyte)data[offset + 3] << 24);
        }

        private void SetStatusMessage(string message, bool isError)
        {
            ReportView view = GetReportView();
            if (view != null)
            {
                view.GetReportViewer().ViewerContext.ShowStatusMessage(view, message, isError);
            }
        }

        /// <summary>
        /// Fetches a single chunk when fewer than count bytes are unread and appends it after those
        /// bytes. A missing chunk throws if required is true and otherwise returns false.
        /// </summary>
        private bool EnsureAvailable(int count, bool required)
        {
            int available = this.limit - this.position;
            if (available < count)
            {
                byte[] chunk = this.renderData.GetNextExportChunk();
                Progress = Progress + 1;
                if (chunk == null)
                {
                    if (required)
                    {
                        throw new ViewerException(Localizer.GetString("error.export.unexpected_end"));
                    }
                    return false;
                }
                if (this.buffer == null)
                {
                    this.buffer = chunk;
                    this.position = 0;
                    this.limit = chunk.Length;
                }
                else
                {
                    // Grows the buffer only when the unread tail plus the new chunk would not fit;
                    // for example, length 10, position 8, limit 10 leaves 2 unread, and a 6-byte
                    // chunk fits because 10 - 2 >= 6.
                    if (this.buffer.Length - available < chunk.Length)
                    {
                        byte[] grown = new byte[available + chunk.Length];
                        Array.Copy(this.buffer, this.position, grown, 0, available);
                        this.buffer = grown;
                    }
                    else
                    {
                        // Moves the unread tail to the front so the new chunk can be appended
                        // right after it and position can restart at 0.
                        Array.Copy(this.buffer, this.position, this.buffer, 0, available);
                    }
                    this.position = 0;
                    this.limit = available;
                    Array.Copy(chunk, 0, this.buffer, this.limit, chunk.Length);
                    this.limit += chunk.Length;
                }
            }
            return true;
        }

        private void OpenInApplication(java.io.File file)
        {
            try
            {
                if (!ViewerUtils.UseDesktopMethod("open", file))
                {
                    ViewerUtils.ShowDocumentOldMethod(file);
                }
            }
            catch (Exception e)
            {
                ShowError(new ViewerException(Localizer.GetString("export.inApplicationFailed"), e));
            }
        }

        /// <summary>
        /// Reads records of a 4-byte name length, UTF-8 name bytes, a 4-byte data length and the
        /// data bytes. The first record becomes the returned main file, and every later record is
        /// written into a folder named after the main file's base name.
        /// </summary>
        private java.io.File ExtractFiles(string format, string path)
        {
            this.position = 0;
            java.io.File mainFile = null;
            string baseName = "";
            bool directoryPrepared = false;
            bool mainWritten = false;
            // Continues while bytes are still buffered or more chunks are expected according to
            // TotalProgress.
            while (this.limit > this.position || TotalProgress > Progress)
            {
                this.EnsureAvailable(4, true);
                int length = ReadInt(this.buffer, this.position);
                if (length == -1)
                {
                    break;
                }
                // Name lengths above 512 are rejected as malformed data, and the buffered bytes
                // are passed into the exception as text.
                if (length > 512)
                {
                    throw new ViewerException(0, Localizer.GetString("error.export.data_wrong"), format, null, null, null, 0, System.Text.Encoding.Default.GetString(this.buffer, 0, this.limit));
                }
                this.position += 4;
                this.EnsureAvailable(length, true);
                string name = System.Text.Encoding.UTF8.GetString(this.buffer, this.position, length);
                java.io.FileOutputStream output;
                if (!mainWritten)
                {
                    // Without a "layout" property, the user's chosen path supplies the directory
                    // and the extension, while the stream supplies the base name; a chosen
                    // "/out/report.html" with name "r.htm" becomes "/out/r.html".
                    if (this.properties.getProperty("layout") == null)
                    {
                        if (path.Substring(path.LastIndexOf(ExtensionSeparator)) != name.Substring(name.LastIndexOf(ExtensionSeparator)))
                        {
                            name = name.Substring(0, name.LastIndexOf(ExtensionSeparator)) + path.Substring(path.LastIndexOf(ExtensionSeparator));
                        }
                        string chosenDirectory = path.Substring(0, path.LastIndexOf(PathSeparator) + 1);
                        path = chosenDirectory + name;
                        // Rejects a stream name that would resolve outside the chosen directory,
                        // for example through ".." segments.
                        this.CheckInside(chosenDirectory, path);
                    }
                    mainFile = new java.io.File(path);
                    output = new java.io.FileOutputStream(mainFile);
                    baseName = name.Substring(0, name.LastIndexOf(ExtensionSeparator));
                    mainWritten = true;
                }
                else
                {
                    // Companion files go next to the main file in a folder named after its base
                    // name, so "/out/r.html" puts "img.png" at "/out/r/img.png".
                    string directory = path.Substring(0, path.LastIndexOf(PathSeparator) + 1) + baseName;
                    this.CheckInside(directory, directory + PathSeparator + name);
                    // The folder is prepared once, on the first companion record, and reused for
                    // the rest.
                    if (!directoryPrepared)
                    {
                        this.PrepareDirectory(directory);
                        directoryPrepared = true;
                    }
                    output = new java.io.FileOutputStream(directory + PathSeparator + name);
                }
                this.position += length;
                this.EnsureAvailable(4, true);
                length = ReadInt(this.buffer, this.position);
                this.position += 4;
                // The data length may span several chunks, so each pass writes whatever is
                // buffered, up to the remaining length, and then refills.
                while (length > 0)
                {
                    this.EnsureAvailable(1, true);
                    int count = Math.Min(this.limit - this.position, length);
                    output.write(this.buffer, this.position, count);
                    this.position += count;
                    length -= count;
                }
                output.close();
            }
            return mainFile;
        }

        /// <summary>
        /// Compares canonical paths so that symbolic links and ".." segments are resolved before
        /// the prefix test.
        /// </summary>
        private void CheckInside(string baseDirectory, string target)
        {
            string basePath = new java.io.File(baseDirectory).getCanonicalPath();
            string targetPath = new java.io.File(target).getCanonicalPath();
            // The trailing separator stops a sibling such as "/out/rx" from passing as inside
            // "/out/r".
            string prefix = basePath.EndsWith(java.io.File.separator, StringComparison.Ordinal) ? basePath : basePath + java.io.File.separator;
            if (!targetPath.StartsWith(prefix, StringComparison.Ordinal))
            {
                throw new ViewerException(Localizer.GetString("error.export.data_wrong"));
            }
        }

        private void PrepareDirectory(string path)
        {
            java.io.File directory = new java.io.File(path);
            if (!directory.exists())
            {
                directory.mkdirs();
            }
            else if (!directory.isDirectory())
            {
                // A plain file that already has the folder's name is deleted so the folder can be
                // created in its place; if deletion fails, the export stops.
                if (!directory.delete())
                {
                    throw new java.lang.RuntimeException("\n" + Localizer.GetString("error.export.cannot_delete") + " " + path);
                }
                directory.mkdirs();
            }
        }

        public sealed override string GetName()
        {
            return "Export Progress";
        }

        /// <summary>
        /// Status 3 is what run's catch block checks for to treat the resulting failure as a user
        /// cancellation.
        /// </summary>
        public override void Cancel()
        {
            this.renderData.Stop();
            Status = 3;
        }

        public override void run()
        {
            try
            {
                string format = this.properties.getProperty("export_fmt");
                int chunkCount = this.renderData.GetExportChunkCount(this.properties);
                Indeterminate = false;
                if (chunkCount == 0)
                {
                    // An unknown count of 0 becomes int.MaxValue, so the loops run until
                    // GetNextExportChunk returns null.
                    chunkCount = int.MaxValue;
                }
                TotalProgress = chunkCount;
                string fileName = this.properties.getProperty(FileProperty);
                java.io.File file;
                // HTML and SVG exports may consist of several files and go through the record
                // parser; every other format is written as raw concatenated chunks.
                if (format.ToLower().StartsWith("htm", StringComparison.Ordinal))
                {
                    file = this.ExtractFiles(format, fileName);
                }
                else if (format.ToLower().StartsWith("svg", StringComparison.Ordinal))
                {
                    file = this.ExtractFiles(format, fileName);
                }
                else
                {
                    file = new java.io.File(fileName);
                    java.io.FileOutputStream output = new java.io.FileOutputStream(file);
                    // Progress here is the page number just written, since this path does not go
                    // through EnsureAvailable.
                    for (int page = 1; page <= chunkCount; page++)
                    {
                        byte[] chunk = this.renderData.GetNextExportChunk();
                        if (chunk == null)
                        {
                            break;
                        }
                        output.write(chunk);
                        Progress = page;
                    }
                    output.close();
                }
                this.SetStatusMessage(Localizer.GetString("export.finished"), false);
                Status = 2;
                // Opening the result in an application happens only after Status is set to 2, and
                // only when a file was produced.
                if (this.properties.getProperty("exportInApplication", "false") == "true" && file != null)
                {
                    this.OpenInApplication(file);
                }
            }
            catch (Exception e)
            {
                java.lang.Throwable.instancehelper_printStackTrace(e);
                // A failure after Cancel is logged and shown as a cancellation, not as an error,
                // and the status stays at 3.
                if (Status == 3)
                {
                    ViewerUtils.Log("Export: Export canceled by user");
                    this.SetStatusMessage(Localizer.GetString("export.canceled"), false);
                }
                else
                {
                    ShowError(e);
                    this.SetStatusMessage(Localizer.GetString("export.failed"), true);
                    Status = 4;
                }
            }
            finally
            {
                CleanUp();
            }
        }
    }

    [Serializable]
    public class FallbackFormatter : java.text.Format
    {
        // Fields
        private java.text.Format outputFormat;

        private readonly java.text.Format[] formats;

        // Methods
        protected FallbackFormatter(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
        }

        /// <summary>
        /// The constructor rejects a null or empty array, so element 0 exists for instances built
        /// through it.
        /// </summary>
        public virtual java.text.Format GetPrimaryFormat()
        {
            return this.formats[0];
        }

        public FallbackFormatter(java.text.Format[] farr, java.text.Format f)
          : base()
        {
            this.formats = farr;
            if (farr == null || farr.Length == 0 || f == null)
            {
                throw new java.lang.IllegalArgumentException("formats may not be null or empty!");
            }
            this.outputFormat = f;
        }

        /// <summary>
        /// Tries each format in array order and returns the first successful parse, so earlier
        /// formats take priority.
        /// </summary>
        public override object parseObject(string str)
        {
            int errorOffset = -1;
            for (int i = 0; i < this.formats.Length; i++)
            {
                java.text.Format format = this.formats[i];
                try
                {
                    return format.parseObject(str);
                }
                catch (java.text.ParseException ex)
                {
                    // Keeps the offset from the first format's failure, so it is the one reported
                    // when every format fails.
                    if (errorOffset < 0)
                    {
                        errorOffset = ex.getErrorOffset();
                    }
                }
            }
            // Reaching this point means every format threw ParseException.
            throw new java.text.ParseException(str, errorOffset);
        }

        public override object parseObject(string str, java.text.ParsePosition pp)
        {
            try
            {
                // Delegates to the single-argument overload and turns its ParseException into a
                // null result.
                return this.parseObject(str);
            }
            catch (java.text.ParseException)
            {
                return null;
            }
        }

        public virtual void SetOutputFormat(java.text.Format f)
        {
            this.outputFormat = f;
        }

        public override java.lang.StringBuffer format(object obj, java.lang.StringBuffer sb, java.text.FieldPosition fp)
        {
            // Output always goes through outputFormat, whichever parse format accepted the input.
            return this.outputFormat.format(obj, sb, fp);
        }
    }

    /// <summary>
    /// Holds a font with an id and an ordinal; the internal fields are read and set directly rather
    /// than through accessors.
    /// </summary>
    public class FontInfo : java.lang.Object
    {
        internal java.awt.Font font;

        internal int id;

        internal int Ordinal;

        public FontInfo()
          : base()
        {
        }
    }

}
