/*
 * Exercises the main editing form through Ui's reflection helpers: buttons are clicked, sliders
 * are set and released, and mouse events are raised on the picture box, the level control and the
 * form. Most tests begin with StartWithPhoto, which loads the 120×150 photo through the reset
 * button. Each test then reads the shown image, the bitmapResultArray history and currentIndex.
 * Slot 0 holds the loaded photo, each recorded edit raises currentIndex by one and undo walks it
 * back. Colours are compared with Ui's Backdrop, Skin and Shirt within a tolerance.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static Demo.Tests.Ui;

namespace Demo.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void StartShowsThePlaceholderAndTakesTheRedBackground()
        {
            using (Form1 form = Start())
            {
                // The placeholder's size, before any photo replaces it.
                Assert.Equal(new Size(358, 441), Shown(form).Size);
                Assert.NotNull(Get<Bitmap[]>(form, "bitmapResultArray")[0]);
                Near(Color.Red, ((Bitmap)Get<Button>(form, "btnSelectBackgroupImage").BackgroundImage).GetPixel(5, 5));
            }
        }

        [Fact]
        public void ResetOpensTheTypedPhotoAndStartsANewHistory()
        {
            using (Form1 form = StartWithPhoto())
            {
                // An edit first, so the reset can be seen to bring currentIndex back to 0.
                Get<Button>(form, "btnRuiHua").PerformClick();
                Assert.Equal(1, History(form));
                Get<Button>(form, "btnReloadPicture").PerformClick();
                Assert.Equal(0, History(form));
                Assert.Equal(new Size(120, 150), Shown(form).Size);
                Near(Skin, Shown(form).GetPixel(60, 50));

                // A name that cannot be loaded leaves the history as it was.
                Get<Button>(form, "btnRuiHua").PerformClick();
                // Relative to the directory set by Start(), where no such file is expected, so
                // loading fails with the message.
                Get<TextBox>(form, "txtFile").Text = "missing.jpg";
                Assert.Equal("载入图片失败", Answer(() => Get<Button>(form, "btnReloadPicture").PerformClick()));
                Assert.Equal(1, History(form));
                // GetPixel throws on a disposed bitmap, so this checks that the original in slot 0
                // survived the failed load.
                Get<Bitmap[]>(form, "bitmapResultArray")[0].GetPixel(60, 50);
            }
        }

        [Fact]
        public void AutoOptimiseMovesTheSkinToTheTargets()
        {
            using (Form1 form = StartWithPhoto())
            {
                // One click records one entry and moves the head from Skin (200, 150, 120) to
                // within 8 of (197, 157, 141).
                Get<Button>(form, "button1").PerformClick();
                Assert.Equal(1, History(form));
                Near(Color.FromArgb(197, 157, 141), Shown(form).GetPixel(60, 50));
            }
        }

        [Fact]
        public void DraggingTheWhiteLevelHandleBrightensAndTheResetAddsNoEntry()
        {
            using (Form1 form = StartWithPhoto())
            {
                Level level = Get<Level>(form, "level1");
                // Drags from 6 px inside the right edge, where the white handle is expected, to
                // three quarters of the width.
                Line(level, MouseButtons.Left, level.Width - 6, 15, level.Width * 3 / 4, 15);
                Assert.InRange(level.RightValue, 170, 210);
                Assert.Equal(1, History(form));
                Color head = Shown(form).GetPixel(60, 52);
                // Brighter means the channel sum exceeds Skin's 470 by more than 30.
                Assert.True(head.R + head.G + head.B > Skin.R + Skin.G + Skin.B + 30);

                // A second drag applies the new value to the photo, not to the first result.
                Line(level, MouseButtons.Left, level.Width * 3 / 4, 15, level.Width * 7 / 8, 15);
                Assert.Equal(2, History(form));
                Color lighter = Shown(form).GetPixel(60, 52);
                // The second drag raises the white level again, so the head is brightened less
                // than after the first one; stacking on the first result would have made it
                // brighter instead.
                Assert.True(lighter.R + lighter.G + lighter.B < head.R + head.G + head.B);

                // Ticking chk resets the right value to 255 but records no new entry, so
                // currentIndex stays 2.
                Get<CheckBox>(form, "chk").Checked = true;
                Assert.Equal(255, level.RightValue);
                Assert.Equal(2, History(form));
            }
        }

        [Fact]
        public void ContrastSliderSpreadsTheColours()
        {
            using (Form1 form = StartWithPhoto())
            {
                // At 100 the shirt (40, 40, 40) at (60,130) must fall below 5 red and the backdrop
                // at (5,5) must reach 255.
                Slide(form, "srbDbd", 100);
                Assert.Equal(1, History(form));
                Assert.True(Shown(form).GetPixel(60, 130).R < 5);
                Assert.Equal(255, Shown(form).GetPixel(5, 5).R);
            }
        }

        [Fact]
        public void SaturationSliderMovesTheChannelsApart()
        {
            using (Form1 form = StartWithPhoto())
            {
                Slide(form, "srbSaturability", 90);
                Assert.Equal(1, History(form));
                Color head = Shown(form).GetPixel(60, 50);
                // The red–blue gap must grow by more than 15 beyond Skin's 80 (200 − 120).
                Assert.True(head.R - head.B > Skin.R - Skin.B + 15);
            }
        }

        [Fact]
        public void ColourBalanceSliderAddsToItsChannel()
        {
            using (Form1 form = StartWithPhoto())
            {
                Slide(form, "srbBlue", 90);
                Assert.Equal(1, History(form));
                // Only blue changes: the shirt goes from (40, 40, 40) to about (40, 40, 70).
                Near(Color.FromArgb(Shirt.R, Shirt.G, Shirt.B + 30), Shown(form).GetPixel(60, 130));
            }
        }

        [Fact]
        public void BrightnessSliderLightensThePhoto()
        {
            using (Form1 form = StartWithPhoto())
            {
                Slide(form, "srbBrightness", 60);
                Assert.Equal(1, History(form));
                // Each channel gains about 20, so the shirt becomes about (60, 60, 60).
                Near(Color.FromArgb(Shirt.R + 20, Shirt.G + 20, Shirt.B + 20), Shown(form).GetPixel(60, 130));
            }
        }

        [Fact]
        public void SharpenRaisesTheEdgeContrast()
        {
            using (Form1 form = StartWithPhoto())
            {
                Get<Button>(form, "btnRuiHua").PerformClick();
                Assert.Equal(1, History(form));
                // Variation along row 50 is compared between the shown result and the untouched
                // original in slot 0.
                Assert.True(Variation(Shown(form)) > Variation(Get<Bitmap[]>(form, "bitmapResultArray")[0]));
            }
        }

        /// <summary>
        /// Sums the absolute red differences of neighbouring pixels along row 50 only; reds 10, 30,
        /// 20 give 20 + 10 = 30, and a larger sum means sharper edges.
        /// </summary>
        private static int Variation(Bitmap bitmap)
        {
            int sum = 0;
            for (int x = 1; x < bitmap.Width; x++)
            {
                sum += System.Math.Abs(bitmap.GetPixel(x, 50).R - bitmap.GetPixel(x - 1, 50).R);
            }
            return sum;
        }

        [Fact]
        public void WandSelectsTheBackdropAndTheSlidersChangeOnlyTheSelection()
        {
            using (Form1 form = Start())
            {
                // A first wand click on the 358×441 placeholder, then one on the smaller photo.
                CheckBox wand = Get<CheckBox>(form, "chk");
                wand.Checked = true;
                // This first click runs on the 358×441 placeholder; the checks after Open show the
                // wand still works on the smaller photo.
                Mouse(Get<PictureBox>(form, "picShow"), "Click", MouseButtons.Left, 5, 5);
                // Unticked around Open, so the photo is reloaded outside wand mode.
                wand.Checked = false;
                Open(form);
                wand.Checked = true;
                Mouse(Get<PictureBox>(form, "picShow"), "Click", MouseButtons.Left, 5, 5);
                Assert.Equal(new Size(120, 150), Shown(form).Size);
                Near(Skin, Shown(form).GetPixel(60, 50));
                // bitmapRegion marks the selection: red 255 on the backdrop at (110,140) and 0
                // inside the head at (60,50).
                Bitmap region = Get<Bitmap>(form, "bitmapRegion");
                Assert.Equal(255, region.GetPixel(110, 140).R);
                Assert.Equal(0, region.GetPixel(60, 50).R);
                // The selected backdrop is shown inverted, 255 minus each channel, so 235 shows as
                // 20, while the head keeps Skin.
                Near(Color.FromArgb(255 - Backdrop.R, 255 - Backdrop.G, 255 - Backdrop.B), Shown(form).GetPixel(5, 5));

                // Each slider edit is recorded and changes only the selection.
                Slide(form, "srbBrightness", -50);
                Slide(form, "srbRed", -40);
                Assert.Equal(2, History(form));
                Near(Color.FromArgb(Backdrop.R - 50, Backdrop.G - 50, Backdrop.B - 50), Get<Bitmap[]>(form, "bitmapResultArray")[1].GetPixel(5, 5));
                // Slot 1 holds the brightness result with the backdrop at 185. The red result
                // shows 195 red with green and blue still 235, so it does not carry the earlier
                // brightness change.
                Near(Color.FromArgb(Backdrop.R - 40, Backdrop.G, Backdrop.B), Shown(form).GetPixel(5, 5));
                Near(Skin, Shown(form).GetPixel(60, 50));
            }
        }

        [Fact]
        public void GetParameterShowsTheSkinMean()
        {
            using (Form1 form = StartWithPhoto())
            {
                Get<Button>(form, "btnGetParamter").PerformClick();
                // Each label value must lie within 10 of Skin's matching channel.
                Near(Skin, Color.FromArgb(int.Parse(Get<Label>(form, "lblRed").Text), int.Parse(Get<Label>(form, "lblGreen").Text), int.Parse(Get<Label>(form, "lblBlue").Text)), 10);
            }
        }

        [Fact]
        public void UndoStepsBackToTheOriginalAndStops()
        {
            using (Form1 form = StartWithPhoto())
            {
                Get<Button>(form, "btnRuiHua").PerformClick();
                Get<Button>(form, "button1").PerformClick();
                Button undo = Get<Button>(form, "btnReback");
                // Assert.Same checks that slot 1 itself is shown, not just equal pixels.
                undo.PerformClick();
                Assert.Same(Get<Bitmap[]>(form, "bitmapResultArray")[1], Shown(form));
                undo.PerformClick();
                // The third undo runs at index 0 and must change nothing.
                undo.PerformClick();
                Assert.Equal(0, History(form));
                Assert.Same(Get<Bitmap[]>(form, "bitmapResultArray")[0], Shown(form));

                // A full history drops its oldest edit and keeps the original in slot 0.
                Bitmap original = Shown(form);
                // After 1000 edits currentIndex stops at 999 instead of reaching 1000, and slot 0
                // keeps the same original object.
                for (int i = 0; i < 1000; i++)
                    Get<Button>(form, "btnRuiHua").PerformClick();
                Assert.Equal(999, History(form));
                Assert.Same(original, Get<Bitmap[]>(form, "bitmapResultArray")[0]);
            }
        }

        [Fact]
        public void PortraitSelectionBuildsTheTrimapAndTheLinesChangeIt()
        {
            using (Form1 form = StartWithPhoto())
            {
                // Ticking this builds trimap: white on the backdrop at (2,2), black on the shirt
                // at (60,140), and the shown image is pure green at (20,100).
                Get<CheckBox>(form, "chkChangeBackgroudColor").Checked = true;
                Bitmap trimap = Get<Bitmap>(form, "trimap");
                Assert.Equal(Color.FromArgb(255, 255, 255), trimap.GetPixel(2, 2));
                Assert.Equal(Color.FromArgb(0, 0, 0), trimap.GetPixel(60, 140));
                Assert.Equal(Color.FromArgb(0, 255, 0), Shown(form).GetPixel(20, 100));

                PictureBox picture = Get<PictureBox>(form, "picShow");
                // The pixel at (60,140) lies 10 px below the y = 130 line, so the stroke is wider
                // than a pixel. Left turns it white; right over the same path turns it black
                // again.
                Line(picture, MouseButtons.Left, 30, 130, 90, 130);
                Assert.Equal(Color.FromArgb(255, 255, 255), trimap.GetPixel(60, 140));
                Line(picture, MouseButtons.Right, 30, 130, 90, 130);
                Assert.Equal(Color.FromArgb(0, 0, 0), trimap.GetPixel(60, 140));
            }
        }

        [Fact]
        public void ManualEdgeDrawsAndErasesAndTheWheelSizesTheBrush()
        {
            using (Form1 form = StartWithPhoto())
            {
                Get<CheckBox>(form, "chkChangeBackgroudColor").Checked = true;
                // With chkBorder also ticked, the backdrop in trimap reads mid grey 128 instead of
                // white.
                Get<CheckBox>(form, "chkBorder").Checked = true;
                Bitmap trimap = Get<Bitmap>(form, "trimap");
                Assert.Equal(Color.FromArgb(128, 128, 128), trimap.GetPixel(2, 2));

                Mouse(form, "Wheel", MouseButtons.None, 0, 0, 120);
                // A wheel delta of 120 sets currentR to 32 * 4 / 10 = 12 in integer maths.
                Assert.Equal(32 * 4 / 10, Get<int>(form, "currentR"));

                PictureBox picture = Get<PictureBox>(form, "picShow");
                // A left click paints green into trimap at (10,10), and the right click below
                // restores the grey 128.
                Mouse(picture, "Down", MouseButtons.Left, 10, 10);
                Mouse(picture, "Up", MouseButtons.Left, 10, 10);
                Assert.Equal(Color.FromArgb(0, 255, 0), trimap.GetPixel(10, 10));
                Mouse(picture, "Down", MouseButtons.Right, 10, 10);
                Mouse(picture, "Up", MouseButtons.Right, 10, 10);
                Assert.Equal(Color.FromArgb(128, 128, 128), trimap.GetPixel(10, 10));
            }
        }

        [Fact]
        public void ReplaceBackgroundPutsRedBehindThePersonThenTheBrushPaints()
        {
            using (Form1 form = StartWithPhoto())
            {
                PictureBox picture = Get<PictureBox>(form, "picShow");
                // Background painting before any portrait selection.
                CheckBox manual = Get<CheckBox>(form, "chkBorder");
                // With chkBorder ticked before any portrait selection, a left click already paints
                // red, the background button's colour, onto the head.
                manual.Checked = true;
                Mouse(picture, "Down", MouseButtons.Left, 60, 50);
                Mouse(picture, "Up", MouseButtons.Left, 60, 50);
                Near(Color.Red, Shown(form).GetPixel(60, 50));
                manual.Checked = false;

                Get<CheckBox>(form, "chkChangeBackgroudColor").Checked = true;
                // One recorded entry; slot 1 has red behind the person at (5,5) and keeps Skin on
                // the head.
                Get<Button>(form, "btnAutoReplaceBackgroud").PerformClick();
                Assert.Equal(1, History(form));
                Near(Color.Red, Get<Bitmap[]>(form, "bitmapResultArray")[1].GetPixel(5, 5));
                Near(Skin, Get<Bitmap[]>(form, "bitmapResultArray")[1].GetPixel(60, 50));

                // After the replacement, a left click paints red on the head in the shown image
                // and a right click restores Skin.
                Mouse(picture, "Down", MouseButtons.Left, 60, 50);
                Mouse(picture, "Up", MouseButtons.Left, 60, 50);
                Near(Color.Red, Shown(form).GetPixel(60, 50));
                Mouse(picture, "Down", MouseButtons.Right, 60, 50);
                Mouse(picture, "Up", MouseButtons.Right, 60, 50);
                Near(Skin, Shown(form).GetPixel(60, 50));
            }
        }
    }
}
