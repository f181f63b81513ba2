/*
 * Looks up a System.Drawing colour by name through Color.FromName, for example Red.
 */
using System.Drawing;

namespace Obrilia.Basics.ExtensionMethods
{
	public static class ColorExtensionMethods
	{
		public static System.Drawing.Color FromString( string colorName )
		{
			return Color.FromName( colorName );
		}
	}
}
