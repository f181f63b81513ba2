/*
 * Selects how ExtendedPictureBox shows its image: zoomed into the control, or at full size.
 */
namespace Obrilia.Basics.Controls
{
	public enum ExtendedPictureBoxSizeMode
	{
		ToFit,
		FullSize
	}
}
