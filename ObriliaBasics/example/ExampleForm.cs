using System;
using System.Drawing;
using System.Windows.Forms;
using Obrilia.Basics.Controls;
using Obrilia.Basics.ExtensionMethods;

namespace Obrilia.Basics.Example
{
    /// <summary>
    /// An example of the Basics library as another program would use it: the Mandelbrot set, 
    /// worked out with Complex and coloured through HSLColor, in an ExtendedPictureBox; a drawn 
    /// rectangle zooms in, and the ColorPanel on the right sets the colour of the set's inside. 
    /// Given a URL, it shows the image there instead.
    /// </summary>
    public class ExampleForm : Form
    {
        private const int ImageWidth = 480, ImageHeight = 360, MaxIterations = 64;
        private ExtendedPictureBox picture = new ExtendedPictureBox();
        private ColorPanel insideColor = new ColorPanel();
        //  The complex number at the image's top left corner, and the width of a pixel.
        private double left = -2.4, top = -1.2, pixelSize = 2.4 / ImageHeight;

        public ExampleForm(string url)
        {
            Text = "Obrilia.Basics example";
            ClientSize = new Size(ImageWidth + 40, ImageHeight + 24);
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem view = new ToolStripMenuItem("View");
            view.DropDownItems.Add("Switch between fit to window and full size", null, (o, e) =>
                picture.SizeMode = picture.SizeMode == ExtendedPictureBoxSizeMode.ToFit
                    ? ExtendedPictureBoxSizeMode.FullSize : ExtendedPictureBoxSizeMode.ToFit);
            view.HideMenuMargin();
            menu.Items.Add(view);

            insideColor.Dock = DockStyle.Right;
            insideColor.Width = 40;
            insideColor.DialogBox = new ColorDialog();
            insideColor.ColorValue = ColorExtensionMethods.FromString("MidnightBlue");
            insideColor.ColorValueChanged += (o, e) => Draw();

            picture.Dock = DockStyle.Fill;
            picture.MagnificationChanged += (o, e) =>
                Text = "Obrilia.Basics example - " + picture.Magnification + "%";
            Controls.Add(picture);
            Controls.Add(insideColor);
            Controls.Add(menu);
            if (url != null)
            {
                picture.DisplayImage = WebAccessHelper.RetrieveImage(url);
            }
            else
            {
                picture.RectangleSelected += (o, e) => Zoom(e.Rectangle);
                Draw();
            }
        }

        /// <summary>
        /// Shows the part of the plane under the rectangle, in image coordinates, across the 
        /// whole image.
        /// </summary>
        private void Zoom(Rectangle r)
        {
            if (r.Width == 0 || r.Height == 0)
                return;
            left += r.X * pixelSize;
            top += r.Y * pixelSize;
            pixelSize *= Math.Max((double)r.Width / ImageWidth, (double)r.Height / ImageHeight);
            Draw();
        }

        private void Draw()
        {
            Bitmap bitmap = new Bitmap(ImageWidth, ImageHeight);
            for (int x = 0; x < ImageWidth; x++)
            {
                for (int y = 0; y < ImageHeight; y++)
                {
                    Complex c = new Complex(left + x * pixelSize, top + y * pixelSize);
                    Complex z = Complex.Zero;
                    int n = 0;
                    //  Modulus is the squared modulus: |z| > 2 once it passes 4.
                    for (; n < MaxIterations && z.Modulus <= 4; n++)
                        z = z * z + c;
                    bitmap.SetPixel(x, y, n == MaxIterations ? insideColor.ColorValue
                        : new HSLColor(360.0 * n / MaxIterations, 1.0, 0.5).getColor());
                }
            }
            picture.DisplayImage = bitmap;
        }

        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm(args.Length > 0 ? args[0] : null));
        }
    }
}
