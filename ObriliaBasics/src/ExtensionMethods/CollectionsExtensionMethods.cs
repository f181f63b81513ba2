/*
 * Joins an ArrayList's items by their ToString text, with a comma and a space between them, so 1,
 * 2 and 3 give "1, 2, 3".
 */
using System.Collections;

namespace Obrilia.Basics.ExtensionMethods
{
	public static class CollectionsExtensionMethods
	{
		public static string GetCSV( this ArrayList al )
		{
			var sb = "";
			foreach( var item in al )
			{
				if( sb != "" )
				{
					sb += ", ";
				}
				sb += item.ToString();
			}
			return sb;
		}
	}
}
