/*
 * Checks SeedFill.FloodFillMethod on a 6×6 bitmap, which new Bitmap(w, h) creates in 32bpp ARGB.
 * The left strip (x 0–2) is white, the rest is black, and one pixel at (4,3) is blue. The fill
 * from (1,1) must grey exactly the white strip, and the fill seeded on the blue pixel must turn
 * only that pixel red.
 */
using System.Drawing;
using PictureHandle;
using Xunit;

namespace Demo.Tests
{
    public class SeedFillTests
    {
        [Fact]
        public void FillTakesTheSeedsRegionInA32BitBitmapAndASinglePixel()
        {
            using (Bitmap bitmap = new Bitmap(6, 6))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Black);
                    g.FillRectangle(Brushes.White, 0, 0, 3, 6);
                }
                bitmap.SetPixel(4, 3, Color.Blue);
                SeedFill seed = new SeedFill();
                seed.FloodFillMethod(bitmap, new Point(1, 1), Color.FromArgb(128, 128, 128));
                seed.FloodFillMethod(bitmap, new Point(4, 3), Color.Red);

                for (int x = 0; x < 6; x++)
                    for (int y = 0; y < 6; y++)
                    {
                        // ToArgb comparison also checks alpha, so every pixel must match exactly.
                        Color expected = x < 3 ? Color.FromArgb(128, 128, 128) : (x == 4 && y == 3 ? Color.Red : Color.Black);
                        Assert.Equal(expected.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
                    }
            }
        }
    }
}
