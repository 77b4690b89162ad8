/*
 * Holds one group tree entry: an identity of kind, style, instance id, parameter and title set
 * through SetIdentity, and layout bounds set through SetBounds, each read back through a getter.
 * Fields keep their default zero or null values until those setters run.
 */
using System;

namespace com.solrivik.viewer
{
    public class GroupTreeNode : java.lang.Object
    {
        /// <summary>
        /// Shared instance created in the static constructor with all fields at their defaults, so
        /// its title and toString are null.
        /// </summary>
        public static GroupTreeNode Empty;

        private byte kind;

        private byte style;

        private int instanceId;

        private string parameter;

        private string title;

        private float left;

        private float top;

        private int width;

        private int height;

        public const int KindSection = 2;

        public const int KindSubreport = 3;

        static GroupTreeNode()
        {
            Empty = new GroupTreeNode();
        }

        public GroupTreeNode()
        {
        }

        public virtual void SetIdentity(byte kind, byte style, int instanceId, string parameter, string title)
        {
            this.kind = kind;
            this.style = style;
            this.instanceId = instanceId;
            this.parameter = parameter;
            this.title = title;
        }

        /// <summary>
        /// Left and top are stored as floats, while width and height stay integers.
        /// </summary>
        public virtual void SetBounds(float left, float top, int width, int height)
        {
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
        }

        public virtual int GetInstanceId()
        {
            return instanceId;
        }

        public virtual string GetParameter()
        {
            return parameter;
        }

        public virtual string GetTitle()
        {
            return title;
        }

        public virtual byte GetKind()
        {
            return kind;
        }

        public virtual byte GetStyle()
        {
            return style;
        }

        /// <summary>
        /// Returning the title makes the node's text form its label, which is null until
        /// SetIdentity runs.
        /// </summary>
        public override string toString()
        {
            return title;
        }

        public virtual float GetLeft()
        {
            return left;
        }

        public virtual float GetTop()
        {
            return top;
        }

        public virtual int GetWidth()
        {
            return width;
        }

        public virtual int GetHeight()
        {
            return height;
        }
    }
}
