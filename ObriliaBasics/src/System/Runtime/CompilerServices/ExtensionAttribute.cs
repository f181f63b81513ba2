/*
 * Declares the attribute type the C# compiler attaches to extension methods, such as those in
 * ExtensionMethods.
 */
namespace System.Runtime.CompilerServices
{
	public class ExtensionAttribute : Attribute
	{
	}
}
