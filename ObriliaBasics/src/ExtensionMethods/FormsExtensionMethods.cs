/*
 * Hides the image and check margins of a menu item's drop-down, which must be a
 * ToolStripDropDownMenu; the second method offers the same as an ordinary static call.
 */
using System.Windows.Forms;

namespace Obrilia.Basics.ExtensionMethods
{
	public static class FormsExtensionMethods
	{
		public static void HideMenuMargin( this ToolStripMenuItem menuItem )
		{
			( (ToolStripDropDownMenu) menuItem.DropDown ).ShowImageMargin = false;
			( (ToolStripDropDownMenu) menuItem.DropDown ).ShowCheckMargin = false;
		}

		public static void HideMenuMargin_nonExtended( ToolStripMenuItem menuItem )
		{
			menuItem.HideMenuMargin();
		}
	}
}
