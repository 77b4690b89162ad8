using java.lang;
using javax.print.attribute;


namespace com.solrivik.viewer.print
{
	/// <summary>
	/// Asks for transparent parts to be printed smoothly: while a request holds it, the printed
	/// pages are drawn with antialiasing (PrinterJobProgress.Init). ChromaticityPanel adds and
	/// removes it with its check box; both look it up by its class, which is also its category.
	/// </summary>
	[System.Serializable]
	public class Transparency : java.lang.Object, DocAttribute, Attribute, PrintJobAttribute, PrintRequestAttribute
	{
		public Transparency()
		{
		}

		public virtual Class getCategory()
		{
			return this.getClass();
		}

		public virtual string getName()
		{
			return "Transparency";
		}
	}
}
