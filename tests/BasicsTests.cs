/*
 * Checks ExtendedPictureBox's scaling, its click mapping and its rectangle drawing by raising its
 * inner PictureBox's mouse events through reflection on a UI thread, and checks that HSLColor
 * gives pure primaries.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Obrilia.Basics;
using Obrilia.Basics.Controls;
using Xunit;

namespace Obrilia.Tests
{
    /// <summary>
    /// The rules that the Basics library's controls and colours rest on.
    /// </summary>
    public class BasicsTests
    {
        /// <summary>
        /// Raises a mouse event of the picture box's inner control, as the user's mouse would.
        /// </summary>
        private static void Mouse(ExtendedPictureBox box, string on, MouseButtons button, int x, int y)
        {
            // The private field pbxInner and Control's protected On... methods are reached by
            // name; if the field is renamed, GetField returns null and the test fails with a
            // NullReferenceException.
            PictureBox inner = (PictureBox)typeof(ExtendedPictureBox)
                .GetField("pbxInner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(inner, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        [Fact]
        public void PictureBoxToFitTakesTheSmallerRatioAndHandsOnClicksInImageCoordinates()
        {
            UiThread.Run(() =>
            {
                using (ExtendedPictureBox box = new ExtendedPictureBox())
                {
                    box.Size = new Size(200, 100);
                    box.SizeMode = ExtendedPictureBoxSizeMode.ToFit;
                    // These moves come before any image is set, one with the left button held, and
                    // they must not throw.
                    Mouse(box, "OnMouseMove", MouseButtons.None, 10, 10);
                    Mouse(box, "OnMouseMove", MouseButtons.Left, 20, 20);
                    Bitmap image = new Bitmap(400, 400);
                    box.DisplayImage = image;
                    // The box is 200 by 100 and the image 400 by 400, so the ratios are 0.5 and
                    // 0.25; the smaller one, 0.25, gives 25%.
                    Assert.Equal(25, box.Magnification);

                    Point clicked = Point.Empty;
                    box.MouseClick += (o, e) => clicked = e.Location;
                    Mouse(box, "OnMouseClick", MouseButtons.Left, 100, 50);
                    // At 25%, the click at (100, 50) is divided by 0.25, which gives image point
                    // (200, 200).
                    Assert.Equal(new Point(200, 200), clicked);

                    //  A rectangle drawn and cleared leaves the transparent image as it was.
                    Mouse(box, "OnMouseMove", MouseButtons.Left, 60, 10);
                    Mouse(box, "OnMouseMove", MouseButtons.Left, 80, 50);
                    Mouse(box, "OnMouseUp", MouseButtons.Left, 80, 50);
                    Mouse(box, "OnMouseDown", MouseButtons.Left, 80, 50);
                    // A new Bitmap starts as transparent black, ARGB 0, so any mark left by the
                    // rectangle shows up as a nonzero pixel.
                    for (int x = 0; x < image.Width; x++)
                        for (int y = 0; y < image.Height; y++)
                            Assert.Equal(0, image.GetPixel(x, y).ToArgb());
                }
            });
        }

        [Theory]
        [InlineData(0, 1.0, 0.5, 255, 0, 0)]
        [InlineData(120, 1.0, 0.5, 0, 255, 0)]
        [InlineData(240, 1.0, 0.5, 0, 0, 255)]
        [InlineData(240, 100, 50, 0, 0, 255)]
        public void HslPrimaryHuesGiveThePrimaryColours(double hue, double sat, double lum, int red, int green, int blue)
        {
            Color color = new HSLColor(hue, sat, lum).getColor();
            Assert.Equal(new[] { red, green, blue }, new int[] { color.R, color.G, color.B });
        }
    }
}
