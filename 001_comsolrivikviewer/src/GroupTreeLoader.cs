/*
 * Decodes a group tree token stream on a background thread and hands the resulting nodes to a
 * group view. StartLoading stores the expand flag and starts a new thread running run. That method
 * fetches the bytes from the view's report data and lets the inherited token reader dispatch each
 * token to Load. Load decodes the node list token and passes other tokens to the base loader, and
 * ReadNode decodes one node record.
 */
using System;
using com.solrivik.viewer.i18n;

namespace com.solrivik.viewer
{
    internal sealed class GroupTreeLoader : Loader, java.lang.Runnable
    {
        private readonly GroupView groupView;

        private GroupTreeNode[] nodes;

        private bool expand;

        private const string BlankTitle = "    ";

        public GroupTreeLoader(ReportView reportView, GroupView groupView)
        {
            this.expand = false;
            this.groupView = groupView;
        }

        public void StartLoading(bool expand)
        {
            this.expand = expand;
            new java.lang.Thread(this).start();
        }

        public override void run()
        {
            RenderData renderData = this.groupView.GetReportData();
            // Offset and nodes are reset on each run, so a reload starts at the beginning and
            // never shows nodes from an earlier stream.
            offset = 0;
            nodes = null;
            try
            {
                data = renderData.GetGroupTree();
                if (data != null)
                {
                    ReadTokens();
                }
            }
            catch (global::System.Exception ex)
            {
                java.lang.Exception cause = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                // Exceptions that do not map to a Java exception are rethrown, and the view then
                // receives no tree. A mapped exception is reported only if the thread was not
                // interrupted, and CreateGroupTree still runs with whatever nodes were read,
                // possibly null.
                if (cause == null)
                {
                    throw;
                }
                if (!java.lang.Thread.currentThread().isInterrupted())
                {
                    ViewerException error = ViewerException.CreateViewerExceptionWithMessage(Localizer.GetString("error.grouptree.data_could_not_be_read"), cause);
                    java.lang.Throwable.instancehelper_initCause(error, cause);
                    this.groupView.ShowError(error);
                }
            }
            this.groupView.CreateGroupTree(this.nodes, this.expand);
        }

        public static RenderData CreateSubreportData(GroupTreeNode node, RenderData source)
        {
            RenderData renderData = source.GetCopy();
            // The subreport property is built from the instance id and the parameter appended with
            // no separator; instance 7 with an empty parameter gives type=3&instance=7.
            string subreport = new java.lang.StringBuffer().append("type=3&instance=").append(node.GetInstanceId()).append(node.GetParameter()).toString();
            renderData.SetReportProperty("subreport", subreport);
            renderData.ReportTitle = node.GetTitle();
            return renderData;
        }

        protected internal override bool Load(int token)
        {
            if (token == 90)
            {
                int count = ReadInt();
                this.nodes = new GroupTreeNode[count];
                int index = 0;
                while (true)
                {
                    if (index < count)
                    {
                        // If the data ends before count records are read, the loop stops and the
                        // remaining array entries stay null.
                        if (this.offset >= this.data.Length)
                        {
                            break;
                        }
                        int nodeToken = ReadInt();
                        if (nodeToken != 91)
                        {
                            string str = Localizer.GetString("error.grouptree.grouptreenode_expected");
                            throw new ViewerException(str);
                        }
                        this.tokenSize = ReadInt();
                        this.oldOffset = this.offset;
                        this.ReadNode(index);
                        // Jumping to the record start plus its declared size skips any bytes
                        // ReadNode did not consume.
                        this.offset = this.oldOffset + this.tokenSize;
                        index++;
                        continue;
                    }
                    break;
                }
            }
            else
            {
                return base.Load(token);
            }
            return true;
        }

        private void ReadNode(int index)
        {
            // Kind and style are narrowed to a signed byte before being stored, so a value of 258
            // becomes 2.
            int kind = (sbyte)ReadInt();
            int style = (sbyte)ReadInt();
            int instanceId = ReadInt();
            string parameter = ReadString();
            string title = ReadString();
            // toString returns the title, so an empty title is shown as four spaces instead.
            if (java.lang.String.instancehelper_length(title) == 0)
            {
                title = BlankTitle;
            }
            int left = ReadInt();
            int top = ReadInt();
            int width = ReadInt();
            int height = ReadInt();
            GroupTreeNode node = new GroupTreeNode();
            node.SetIdentity((byte)kind, (byte)style, instanceId, parameter, title);
            node.SetBounds(left, top, width, height);
            this.nodes[index] = node;
        }
    }
}
