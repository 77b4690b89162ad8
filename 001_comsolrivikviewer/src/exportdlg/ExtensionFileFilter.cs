/*
 * Filters a file chooser to directories and to files whose lowercased extension is in a table
 * built from the constructor's extension. Extra extensions are added when that extension starts
 * with "htm" or "csv". The shown description is built on first request and cached. Adding an
 * extension or setting the description clears the cache.
 */
namespace com.solrivik.viewer.exportdlg {

    public class ExtensionFileFilter : global::javax.swing.filechooser.FileFilter {

        private string description;

        /// <summary>
        /// Keys are lowercased extensions. Each value is this filter itself, so only whether a key
        /// is present matters. The table stays null when the constructor gets no extension.
        /// </summary>
        private global::java.util.Hashtable filters;

        /// <summary>
        /// Null means the next getDescription call rebuilds the text.
        /// </summary>
        private string fullDescription;

        private bool useExtensionsInDescription;

        private void SetDescription(string description) {
            this.description = description;
            this.fullDescription = null;
        }

        private string getExtension(global::java.io.File f) {
            if ((object)f != null) {
                string fileName = f.getName();
                // 46 is the '.' character.
                int lastIndexOf = global::java.lang.String.instancehelper_lastIndexOf(fileName, 46);
                // "report.CSV" yields "csv". A leading dot (".profile") or a trailing dot
                // ("name.") yields null, so such files have no extension.
                if (lastIndexOf > 0 && lastIndexOf < global::java.lang.String.instancehelper_length(fileName) - 1) {
                    return global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_substring(fileName, lastIndexOf + 1));
                }
            }
            return null;
        }

        private bool isExtensionListInDescription() {
            return this.useExtensionsInDescription;
        }

        private void addExtension(string extension) {
            if ((object)this.filters == null) {
                this.filters = new global::java.util.Hashtable(5);
            }
            // Adding an extension twice just overwrites the same key.
            this.filters.put((object)global::java.lang.String.instancehelper_toLowerCase(extension), (object)this);
            this.fullDescription = null;
        }

        public ExtensionFileFilter(string ext, string @descr) {
            this.filters = null;
            this.description = null;
            this.fullDescription = null;
            this.useExtensionsInDescription = true;
            if (ext != null) {
                this.addExtension(ext);
                // The prefix test is case-sensitive and runs before lowering. "htm" adds "html"
                // and "csv" adds "txt", "tab" and "asc", but "HTM" adds nothing extra.
                if (global::java.lang.String.instancehelper_startsWith(ext, "htm")) {
                    this.addExtension("html");
                }
                else {
                    if (global::java.lang.String.instancehelper_startsWith(ext, "csv")) {
                        this.addExtension("txt");
                        this.addExtension("tab");
                        this.addExtension("asc");
                    }
                }
            }
            if (@descr != null) {
                this.SetDescription(@descr);
            }
        }

        public override bool accept(global::java.io.File f) {
            if ((object)f != null) {
                if (f.isDirectory()) {
                    return true;
                }
                string extension = this.getExtension(f);
                // When ext was null the table is still null, so a file with an extension is
                // rejected here.
                if (extension != null && (object)this.filters != null && (object)this.filters.@get((object)this.getExtension(f)) != null) {
                    return true;
                }
            }
            return false;
        }

        public override string getDescription() {
            if ((object)this.fullDescription == null) {
                // useExtensionsInDescription is set only to true, in the constructor, so this
                // branch is always taken.
                if ((object)this.description == null || this.isExtensionListInDescription()) {
                    // A description of "CSV files" with csv, txt, tab and asc gives "CSV files
                    // (.csv, .txt, .tab, .asc)". The order follows Hashtable enumeration, not the
                    // order the extensions were added.
                    this.fullDescription = this.description == null ? "(" : new global::java.lang.StringBuffer().append(this.description).append(" (").toString();
                    global::java.util.Enumeration keys = (object)this.filters != null ? this.filters.keys() : null;
                    // With no extension table the result is "()", or "X ()" for a description of
                    // "X". A non-null table always holds at least one key, so the first
                    // nextElement is safe.
                    if ((object)keys != null) {
                        this.fullDescription = new global::java.lang.StringBuffer().append(this.fullDescription).append(".").append((string)keys.nextElement()).toString();
                        while (keys.hasMoreElements()) {
                            this.fullDescription = new global::java.lang.StringBuffer().append(this.fullDescription).append(", .").append((string)keys.nextElement()).toString();
                        }
                    }
                    this.fullDescription = new global::java.lang.StringBuffer().append(this.fullDescription).append(")").toString();
                }
                else {
                    this.fullDescription = this.description;
                }
            }
            return this.fullDescription;
        }
    }
}
