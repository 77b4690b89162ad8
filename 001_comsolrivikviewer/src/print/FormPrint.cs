/*
 * A marker print attribute usable in doc, job and request sets; its category is its own runtime
 * class and its name is "FormPrint".
 */
using java.lang;
using javax.print.attribute;


namespace com.solrivik.viewer.print
{
	[System.Serializable]
	public class FormPrint : java.lang.Object, DocAttribute, Attribute, PrintJobAttribute, PrintRequestAttribute
	{
		public FormPrint()
		{
		}

		public virtual Class getCategory()
		{
			return this.getClass();
		}

		public virtual string getName()
		{
			return "FormPrint";
		}
	}
}
