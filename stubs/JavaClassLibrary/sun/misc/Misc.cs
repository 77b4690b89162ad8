// Stand-in for IKVM's Java class library (sun.misc), which no registry here serves.
// The library imports sun.misc but calls nothing in it; C# needs the namespace to hold a type for that import.
namespace sun.@misc
{
	public class BASE64Encoder : java.lang.Object
	{
	}
}
