/*
 * Exercises ActivePhoto on tiny hand-built 24 bpp buffers and checks exact channel values traced
 * from each operation's formula. The helpers build and pin byte arrays with the same 4-byte row
 * padding and address pixels in memory order blue, green, red. Several tests pass one pointer as
 * both source and result, so they also check that an operation works in place. The trimap tests
 * share a small portrait whose backdrop and person sit far apart in colour.
 */
using System;
using System.Runtime.InteropServices;
using SJ.ActivePhoto.DotNet;
using Xunit;

namespace Demo.Tests
{
    public class ActivePhotoTests
    {
        /// <summary>
        /// A 24 bpp buffer of width × height (rows padded to 4 bytes), every pixel the given grey.
        /// </summary>
        private static byte[] Image(int width, int height, byte grey)
        {
            // Width 2 gives 6 pixel bytes per row, padded to 8; the padding bytes also get the
            // grey.
            byte[] data = new byte[((width * 3 + 3) & ~3) * height];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = grey;
            }
            return data;
        }

        private static IntPtr Pin(byte[] data)
        {
            // Pins the array so the address stays valid while ActivePhoto reads and writes through
            // raw pointers.
            return GCHandle.Alloc(data, GCHandleType.Pinned).AddrOfPinnedObject();
        }

        private static int At(int width, int x, int y)
        {
            return y * ((width * 3 + 3) & ~3) + x * 3;
        }

        /// <summary>
        /// Arguments come in memory order: blue, green, red.
        /// </summary>
        private static void Set(byte[] data, int width, int x, int y, int b, int g, int r)
        {
            int o = At(width, x, y);
            data[o] = (byte)b;
            data[o + 1] = (byte)g;
            data[o + 2] = (byte)r;
        }

        private static int[] Get(byte[] data, int width, int x, int y)
        {
            int o = At(width, x, y);
            return new int[] { data[o], data[o + 1], data[o + 2] };
        }

        [Fact]
        public void AdjustmentsClampWorkInPlaceAndKeepToTheRegion()
        {
            byte[] image = Image(2, 1, 0);
            Set(image, 2, 0, 0, 10, 100, 250);
            Set(image, 2, 1, 0, 200, 50, 5);
            IntPtr p = Pin(image);
            // Pixel 0's red is 250 + 20 = 270, which clamps to 255.
            ActivePhoto.Brightness(20, p, p, 2, 1);
            Assert.Equal(new[] { 30, 120, 255 }, Get(image, 2, 0, 0));
            // Arguments are red, green, blue; pixel 1 is now (220, 70, 25), so blue 290 clamps to
            // 255 and red 25 - 30 clamps to 0.
            ActivePhoto.ColorBalance(-30, 0, 70, p, p, 2, 1);
            Assert.Equal(new[] { 255, 70, 0 }, Get(image, 2, 1, 0));

            byte[] region = Image(2, 1, 0);
            Set(region, 2, 0, 0, 255, 255, 255);
            // Only pixel 0 has a non-zero first region byte; it was (100, 120, 225) after the
            // balance, and pixel 1 stays as it was.
            ActivePhoto.RegionalBrightness(-30, p, Pin(region), p, 2, 1);
            Assert.Equal(new[] { 70, 90, 195 }, Get(image, 2, 0, 0));
            Assert.Equal(new[] { 255, 70, 0 }, Get(image, 2, 1, 0));
        }

        [Fact]
        public void ContrastLevelsAndSaturationFollowTheirFormulas()
        {
            byte[] image = Image(1, 1, 0);
            Set(image, 1, 0, 0, 37, 100, 200);
            IntPtr p = Pin(image);
            ActivePhoto.Contrast(0, p, p, 1, 1);
            Assert.Equal(new[] { 37, 100, 200 }, Get(image, 1, 0, 0));
            // Doubles each channel's distance from 128: 37 gives -54, clamped to 0; 100 gives 72;
            // 200 gives 272, clamped to 255.
            ActivePhoto.Contrast(100, p, p, 1, 1);
            Assert.Equal(new[] { 0, 72, 255 }, Get(image, 1, 0, 0));

            Set(image, 1, 0, 0, 40, 125, 220);
            // The range is 150 and the middle sits at 0.5, so gamma maps 0.5 to 128; 40 lies below
            // left and gives 0, and 220 lies above right and gives 255.
            ActivePhoto.Levels(50, 200, 125, p, p, 1, 1);
            Assert.Equal(new[] { 0, 128, 255 }, Get(image, 1, 0, 0));

            Set(image, 1, 0, 0, 100, 100, 100);
            // A grey pixel equals its own luma, so there is no distance to scale.
            ActivePhoto.Saturability(50, p, p, 1, 1);
            Assert.Equal(new[] { 100, 100, 100 }, Get(image, 1, 0, 0));
        }

        [Fact]
        public void SharpenWeighsTheSideNeighboursAndCopiesTheBorder()
        {
            byte[] image = Image(3, 3, 50);
            Set(image, 3, 1, 1, 60, 20, 90);
            IntPtr p = Pin(image);
            // Centre: 5 * 60 - 4 * 50 = 100, 5 * 20 - 200 = -100 clamped to 0, and 5 * 90 - 200 =
            // 250.
            ActivePhoto.Sharpen(p, p, 3, 3);
            Assert.Equal(new[] { 100, 0, 250 }, Get(image, 3, 1, 1));
            Assert.Equal(new[] { 50, 50, 50 }, Get(image, 3, 1, 0));
        }

        [Fact]
        public void MeasurementTakesSkinOrElseAllPixels()
        {
            byte[] image = Image(2, 1, 0);
            Set(image, 2, 0, 0, 100, 100, 100);
            Set(image, 2, 1, 0, 200, 0, 0);
            int r = 0, g = 0, b = 0;
            // Neither pixel is skin (grey fails red - green > 15, the blue one has red 0), so the
            // mean of both is taken: blue 150, green 50, red 50.
            ActivePhoto.GetParameter(Pin(image), 2, 1, ref r, ref g, ref b);
            Assert.Equal(new[] { 150, 50, 50 }, new[] { b, g, r });

            Set(image, 2, 1, 0, 120, 150, 200);
            // This pixel passes every test (Cb about 104.6, Cr about 155.4), so it alone sets the
            // mean.
            ActivePhoto.GetParameter(Pin(image), 2, 1, ref r, ref g, ref b);
            Assert.Equal(new[] { 120, 150, 200 }, new[] { b, g, r });

            // A saturated red backdrop is not skin.
            Set(image, 2, 0, 0, 50, 50, 200);
            // Cr here is about 203, above the 173 limit.
            ActivePhoto.GetParameter(Pin(image), 2, 1, ref r, ref g, ref b);
            Assert.Equal(new[] { 120, 150, 200 }, new[] { b, g, r });

            Set(image, 2, 0, 0, 0, 0, 200);
            Set(image, 2, 1, 0, 0, 0, 100);
            // Targets are red 100, green 80, blue 60. Green 0 rules out skin, so the measure is
            // all pixels: red 150, blue and green 0, which leaves those two channels unscaled. Red
            // 200 becomes 200 * 100 / 150, rounded to 133.
            ActivePhoto.AutoColorBalance(100, 80, 60, Pin(image), Pin(image), 2, 1);
            Assert.Equal(new[] { 0, 0, 133 }, Get(image, 2, 0, 0));
        }

        [Fact]
        public void WandTakesConnectedPixelsUpToTheToleranceAndCtrlClickAdds()
        {
            byte[] image = Image(5, 1, 100);
            Set(image, 5, 1, 0, 110, 90, 110);
            Set(image, 5, 2, 0, 111, 100, 100);
            byte[] preview = Image(5, 1, 0), region = Image(5, 1, 0);
            // Against the clicked 100s at tolerance 10, pixel 1 (off by 10) joins and pixel 2
            // (blue off by 11) does not, which also cuts off pixels 3 and 4. The preview inverts
            // pixel 1 to 145, 165, 145.
            ActivePhoto.SelectRegion(0, 0, 10, Pin(image), Pin(preview), Pin(region), 5, 1);
            Assert.Equal(new byte[] { 255, 255, 0, 0, 0 }, new[] { region[0], region[3], region[6], region[9], region[12] });
            Assert.Equal(new[] { 145, 165, 145 }, Get(preview, 5, 1, 0));
            Assert.Equal(new[] { 111, 100, 100 }, Get(preview, 5, 2, 0));

            // The region is read before it is rewritten; at tolerance 0 from x 4, pixels 4 and 3
            // join and pixel 2 stops the fill.
            ActivePhoto.OverLayRegion(Pin(image), Pin(region), 4, 0, 0, Pin(preview), Pin(region), 5, 1);
            Assert.Equal(new byte[] { 255, 255, 0, 255, 255 }, new[] { region[0], region[3], region[6], region[9], region[12] });

            // A seed outside the image selects nothing, so the whole region, written earlier, is
            // cleared.
            ActivePhoto.SelectRegion(9, 0, 255, Pin(image), Pin(preview), Pin(region), 5, 1);
            Assert.All(region, value => Assert.Equal(0, value));
        }

        /// <summary>
        /// 20×20: a light backdrop and a dark person from x 5..14, y 8 to the bottom.
        /// </summary>
        private static byte[] Portrait()
        {
            byte[] image = Image(20, 20, 230);
            for (int y = 8; y < 20; y++)
            {
                for (int x = 5; x < 15; x++)
                {
                    Set(image, 20, x, y, 30, 30, 30);
                }
            }
            return image;
        }

        [Fact]
        public void TrimapMarksBackgroundPersonAndTheBandBetween()
        {
            byte[] image = Portrait(), preview = Image(20, 20, 0), trimap = Image(20, 20, 0);
            // The backdrop is the top row's mean, 230; every 230 pixel joins it, and the person
            // touching the bottom border stays out. A pixel is in the band when the other class
            // lies within 2 pixels in x and y. Row 5 is three rows from the person and stays
            // white, rows 6 and 9 are grey, and (10, 18) is five columns from the backdrop and
            // stays black. In the preview the band is green in blue, green, red order.
            ActivePhoto.BuildTrimapPhoto(Pin(image), Pin(preview), Pin(trimap), IntPtr.Zero, IntPtr.Zero, 20, 20);
            Assert.Equal(new[] { 255, 255, 255 }, Get(trimap, 20, 10, 5));
            Assert.Equal(new[] { 128, 128, 128 }, Get(trimap, 20, 10, 6));
            Assert.Equal(new[] { 128, 128, 128 }, Get(trimap, 20, 10, 9));
            Assert.Equal(new[] { 0, 0, 0 }, Get(trimap, 20, 10, 18));
            Assert.Equal(new[] { 0, 255, 0 }, Get(preview, 20, 10, 6));
            Assert.Equal(new[] { 30, 30, 30 }, Get(preview, 20, 10, 18));
        }

        [Fact]
        public void LinesMarkSimilarAreasAndPersonLinesWin()
        {
            byte[] image = Portrait(), preview = Image(20, 20, 0), trimap = Image(20, 20, 0);
            byte[] unwanted = Image(20, 20, 0), person = Image(20, 20, 0);
            // The dot lies on the person, and the fill from it takes every 30 pixel, so the whole
            // image is background and no band remains.
            Set(unwanted, 20, 10, 15, 255, 255, 255);
            ActivePhoto.BuildTrimapPhoto(Pin(image), Pin(preview), Pin(trimap), Pin(unwanted), Pin(person), 20, 20);
            Assert.Equal(new[] { 255, 255, 255 }, Get(trimap, 20, 10, 15));

            // Person dots on the backdrop and on the person cover every pixel and win. A 60-byte
            // row has no padding, so every byte is checked.
            Set(person, 20, 1, 1, 255, 255, 255);
            Set(person, 20, 10, 15, 255, 255, 255);
            ActivePhoto.BuildTrimapPhoto(Pin(image), Pin(preview), Pin(trimap), Pin(unwanted), Pin(person), 20, 20);
            Assert.All(trimap, value => Assert.Equal(0, value));
        }

        [Fact]
        public void ReplacementTakesTheBackgroundBlendsTheBandAndWorksInPlace()
        {
            byte[] image = Image(6, 1, 0), background = Image(6, 1, 0), trimap = Image(6, 1, 0);
            for (int x = 0; x < 6; x++)
            {
                Set(background, 6, x, 0, 0, 0, 250);
            }
            Set(image, 6, 0, 0, 200, 100, 100);
            // Only pixel 0 is white, so the backdrop mean is (200, 100, 100).
            Set(trimap, 6, 0, 0, 255, 255, 255);
            Set(image, 6, 1, 0, 50, 50, 50);
            Set(image, 6, 2, 0, 50, 50, 50);
            // Green is neither white nor grey 128, so the source is kept.
            Set(trimap, 6, 2, 0, 0, 255, 0);
            Set(image, 6, 3, 0, 200, 100, 100);
            Set(trimap, 6, 3, 0, 128, 128, 128);
            Set(image, 6, 4, 0, 140, 100, 100);
            Set(trimap, 6, 4, 0, 128, 128, 128);
            Set(image, 6, 5, 0, 0, 100, 100);
            Set(trimap, 6, 5, 0, 128, 128, 128);
            IntPtr p = Pin(image);
            // In the band, pixel 3 is at distance 0 (alpha 1) and pixel 4 at distance 60 (alpha
            // 0.5, giving 70, 50, 175). Pixel 5 is at distance 200, so its alpha clamps to 0 and
            // it keeps the source.
            ActivePhoto.ReplaceWithTrimapAndComplexBack(Pin(background), Pin(trimap), p, p, 6, 1);
            Assert.Equal(new[] { 0, 0, 250 }, Get(image, 6, 0, 0));
            Assert.Equal(new[] { 50, 50, 50 }, Get(image, 6, 1, 0));
            Assert.Equal(new[] { 50, 50, 50 }, Get(image, 6, 2, 0));
            Assert.Equal(new[] { 0, 0, 250 }, Get(image, 6, 3, 0));
            Assert.Equal(new[] { 70, 50, 175 }, Get(image, 6, 4, 0));
            Assert.Equal(new[] { 0, 100, 100 }, Get(image, 6, 5, 0));
        }
    }
}
