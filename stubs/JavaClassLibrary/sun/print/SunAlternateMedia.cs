// Stand-in for IKVM's Java class library (sun.print.SunAlternateMedia), which no registry here serves. It carries a
// second Media value (e.g. a tray chosen together with a paper size) in a category of its own.
using Class = java.lang.Class;
using javax.print.attribute;
using javax.print.attribute.standard;

namespace sun.print
{
	public class SunAlternateMedia : java.lang.Object, PrintRequestAttribute
	{
		private readonly Media media;

		public SunAlternateMedia(Media media)
		{
			this.media = media;
		}

		public virtual Media getMedia()
		{
			return media;
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(SunAlternateMedia));
		}

		public string getName()
		{
			return "sun-alternate-media";
		}

		public override bool equals(object obj)
		{
			return obj is SunAlternateMedia other && ReferenceEquals(other.media, media);
		}

		public override int hashCode()
		{
			return media == null ? 0 : media.hashCode();
		}

		public override string toString()
		{
			return "alternate-media: " + (media == null ? "null" : media.toString());
		}
	}
}
