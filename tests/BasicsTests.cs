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
        [Fact]
        public void PictureBoxToFitTakesTheSmallerRatioAndHandsOnClicksInImageCoordinates()
        {
            UiThread.Run(() =>
            {
                using (ExtendedPictureBox box = new ExtendedPictureBox())
                {
                    box.Size = new Size(200, 100);
                    box.SizeMode = ExtendedPictureBoxSizeMode.ToFit;
                    box.DisplayImage = new Bitmap(400, 400);
                    Assert.Equal(25, box.Magnification);

                    Point clicked = Point.Empty;
                    box.MouseClick += (o, e) => clicked = e.Location;
                    PictureBox inner = (PictureBox)typeof(ExtendedPictureBox)
                        .GetField("pbxInner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(inner, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, 50, 0) });
                    Assert.Equal(new Point(200, 200), clicked);
                }
            });
        }

        [Theory]
        [InlineData(0, 255, 0, 0)]
        [InlineData(120, 0, 255, 0)]
        [InlineData(240, 0, 0, 255)]
        public void HslPrimaryHuesGiveThePrimaryColours(double hue, int red, int green, int blue)
        {
            Color color = new HSLColor(hue, 1.0, 0.5).getColor();
            Assert.Equal(new[] { red, green, blue }, new int[] { color.R, color.G, color.B });
        }
    }
}
