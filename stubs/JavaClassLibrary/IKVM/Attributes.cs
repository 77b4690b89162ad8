// Stand-in for IKVM's runtime attributes (IKVM.Attributes), which no registry here serves.
// They only carry the metadata the compiled Java classes were marked with; nothing reads them at run time.
using System;

namespace IKVM.Attributes
{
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
		public ModifiersAttribute(Modifiers modifiers, bool isEnum) { Modifiers = modifiers; IsEnum = isEnum; }
		public ModifiersAttribute(int modifiers) { Modifiers = (Modifiers)modifiers; }
		public Modifiers Modifiers { get; }
		public bool IsEnum { get; }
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
		public ThrowsAttribute(Type[] types) { Types = types; }
		public string[] Classes { get; }
		public Type[] Types { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class HideFromJavaAttribute : Attribute
	{
		public HideFromJavaAttribute() { }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class SignatureAttribute : Attribute
	{
		public SignatureAttribute(string signature) { Signature = signature; }
		public string Signature { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class EnclosingMethodAttribute : Attribute
	{
		public EnclosingMethodAttribute(string className, string methodName, string signature) { ClassName = className; MethodName = methodName; MethodSignature = signature; }
		public string ClassName { get; }
		public string MethodName { get; }
		public string MethodSignature { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class ConstantPoolAttribute : Attribute
	{
		public ConstantPoolAttribute(object[] constantPool) { ConstantPool = constantPool; }
		public object[] ConstantPool { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class NameSigAttribute : Attribute
	{
		public NameSigAttribute(string name, string sig) { Name = name; Sig = sig; }
		public string Name { get; }
		public string Sig { get; }
	}
}
