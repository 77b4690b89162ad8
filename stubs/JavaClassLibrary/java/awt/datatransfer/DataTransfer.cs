// Stand-in for IKVM's Java class library (java.awt.datatransfer), headless AWT: an in-memory clipboard.
using System.Collections.Generic;

namespace java.awt.datatransfer
{
	public interface Transferable
	{
		DataFlavor[] getTransferDataFlavors();
		bool isDataFlavorSupported(DataFlavor flavor);
		object getTransferData(DataFlavor flavor);
	}

	public interface ClipboardOwner
	{
		void lostOwnership(Clipboard clipboard, Transferable contents);
	}

	public interface FlavorListener : java.util.EventListener
	{
		void flavorsChanged(FlavorEvent e);
	}

	public class FlavorEvent : java.util.EventObject
	{
		public FlavorEvent(Clipboard source) : base(source) { }
	}

	public class UnsupportedFlavorException : java.lang.Exception
	{
		public UnsupportedFlavorException(DataFlavor flavor) : base(flavor == null ? null : flavor.getHumanPresentableName()) { }
	}

	public class DataFlavor : java.lang.Object, java.io.Serializable, java.lang.Cloneable
	{
		public static readonly DataFlavor stringFlavor = new DataFlavor("application/x-java-serialized-object; class=java.lang.String", "Unicode String", typeof(string));
		public static readonly DataFlavor imageFlavor = new DataFlavor("image/x-java-image; class=java.awt.Image", "Image", typeof(Image));

		private readonly string mimeType;
		private string humanName;
		private readonly System.Type representation;

		private DataFlavor(string mimeType, string humanName, System.Type representation)
		{
			this.mimeType = mimeType;
			this.humanName = humanName;
			this.representation = representation;
		}

		public DataFlavor() : this("application/x-java-serialized-object", null, typeof(object)) { }

		private string BaseType() { return mimeType.Split(';')[0].Trim(); }
		public virtual string getHumanPresentableName() { return humanName ?? BaseType(); }
		public virtual java.lang.Class getRepresentationClass() { return java.lang.Class.FromType(representation); }

		public virtual bool equals(DataFlavor that)
		{
			return that != null && BaseType() == that.BaseType() && representation == that.representation;
		}

		public override bool equals(object o) { return o is DataFlavor d && equals(d); }
		public override int hashCode() { return BaseType().GetHashCode() ^ (representation?.GetHashCode() ?? 0); }
		public override string toString() { return GetType().FullName + "[mimetype=" + BaseType() + ";representationclass=" + getRepresentationClass().getName() + "]"; }
	}

	public class Clipboard : java.lang.Object
	{
		protected ClipboardOwner owner;
		protected Transferable contents;
		private readonly string name;
		private readonly List<FlavorListener> flavorListeners = new List<FlavorListener>();

		public Clipboard(string name) { this.name = name; }

		public virtual void setContents(Transferable contents, ClipboardOwner owner)
		{
			ClipboardOwner oldOwner;
			Transferable oldContents;
			lock (this)
			{
				oldOwner = this.owner;
				oldContents = this.contents;
				this.owner = owner;
				this.contents = contents;
			}
			if (oldOwner != null && oldOwner != owner)
			{
				EventQueue.invokeLater(new RunnableTask(() => oldOwner.lostOwnership(this, oldContents)));
			}
			FlavorListener[] ls;
			lock (flavorListeners) ls = flavorListeners.ToArray();
			// Listeners are notified on every call here, unlike Java, which notifies them only
			// when the set of available flavors has changed.
			foreach (var l in ls) l.flavorsChanged(new FlavorEvent(this));
		}

		public virtual Transferable getContents(object requestor)
		{
			lock (this) return contents;
		}
	}

	public class StringSelection : java.lang.Object, Transferable, ClipboardOwner
	{
		private readonly string data;

		public StringSelection(string data) { this.data = data; }

		/// <summary>
		/// Only stringFlavor is offered in this stub, unlike Java's StringSelection, which also
		/// offers the deprecated plainTextFlavor.
		/// </summary>
		public virtual DataFlavor[] getTransferDataFlavors() { return new[] { DataFlavor.stringFlavor }; }
		public virtual bool isDataFlavorSupported(DataFlavor flavor) { return DataFlavor.stringFlavor.equals(flavor); }

		public virtual object getTransferData(DataFlavor flavor)
		{
			if (DataFlavor.stringFlavor.equals(flavor)) return data;
			throw new UnsupportedFlavorException(flavor);
		}

		public virtual void lostOwnership(Clipboard clipboard, Transferable contents) { }
	}
}
