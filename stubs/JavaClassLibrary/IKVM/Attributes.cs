// Stand-in for IKVM's runtime attributes (IKVM.Attributes), which no registry here serves.
// They only carry the metadata the compiled Java classes were marked with; nothing reads them at run time.
using System;

namespace IKVM.Attributes
{
	/// <summary>
	/// This stub declares only the flags up to 0x0020, whereas IKVM's Modifiers enum also names the
	/// higher Java access flags, such as Native, Interface, Abstract and Synthetic.
	/// </summary>
	[Flags]
	public enum Modifiers : ushort
	{
		Public = 0x0001,
		Private = 0x0002,
		Protected = 0x0004,
		Static = 0x0008,
		Final = 0x0010,
		Super = 0x0020,
		Synchronized = 0x0020
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class ModifiersAttribute : Attribute
	{
		public ModifiersAttribute(Modifiers modifiers) { Modifiers = modifiers; }
		public ModifiersAttribute(int modifiers) { Modifiers = (Modifiers)modifiers; }
		public Modifiers Modifiers { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class LineNumberTableAttribute : Attribute
	{
		public LineNumberTableAttribute(ushort lineNumber) { LineNumber = lineNumber; }
		public LineNumberTableAttribute(int lineNumber) { LineNumber = lineNumber; }
		public LineNumberTableAttribute(byte[] table) { Table = table; }
		public int LineNumber { get; }
		public byte[] Table { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class SourceFileAttribute : Attribute
	{
		public SourceFileAttribute(string file) { SourceFile = file; }
		public string SourceFile { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class InnerClassAttribute : Attribute
	{
		public InnerClassAttribute(string innerClassName, Modifiers modifiers) { InnerClassName = innerClassName; Modifiers = modifiers; }
		public InnerClassAttribute(string innerClassName, int modifiers) { InnerClassName = innerClassName; Modifiers = (Modifiers)modifiers; }
		public string InnerClassName { get; }
		public Modifiers Modifiers { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class ImplementsAttribute : Attribute
	{
		public ImplementsAttribute(params string[] interfaces) { Interfaces = interfaces; }
		public string[] Interfaces { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class ThrowsAttribute : Attribute
	{
		public ThrowsAttribute(params string[] classes) { Classes = classes; }
		public string[] Classes { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class HideFromJavaAttribute : Attribute
	{
		public HideFromJavaAttribute() { }
	}

}
