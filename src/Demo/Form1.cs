using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using PictureHandle;
using SJ.ActivePhoto.DotNet;
using System.IO;
namespace Demo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// One dialog is kept for the form's lifetime. Its InitialDirectory is set in Form1_Load
        /// and again before each use in btnSelectFile_Click.
        /// </summary>
        private OpenFileDialog dialog = new OpenFileDialog();
        /// <summary>
        /// Edit history. Slot 0 holds the bitmap read from disk, and each tool writes its result
        /// one slot above currentIndex. Slots above currentIndex after an undo keep their bitmaps
        /// until the next result overwrites them.
        /// </summary>
        private Bitmap[] bitmapResultArray;
        /// <summary>
        /// Index of the history entry being shown. reloadStatus sets it to -1 for a moment, so that
        /// level1_RightValueChanged can tell a reset apart from a user change.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Base bitmap for the slider tools and the regional tools. It is not always the newest
        /// history entry: after a slider change it still points at the entry the slider started
        /// from.
        /// </summary>
        private Bitmap bitSource;

        /// <summary>
        /// Root of the path of the last chosen photo. For example, "C:\photos\a.jpg" gives "C:\".
        /// It becomes the dialog's start folder on the next pick.
        /// </summary>
        private string currentPath;
        /// <summary>
        /// One stopwatch shared by all handlers. Each handler resets it before timing and writes
        /// the elapsed milliseconds to lblTime.
        /// </summary>
        private Stopwatch stopWatch = new Stopwatch();
        /// <summary>
        /// Preview bitmap that the wand routines write the highlighted selection into. It is reused
        /// across clicks while the photo size stays the same.
        /// </summary>
        private Bitmap bitRegionResult;
        private SolidBrush selectColor;
        //golbal variable
        Graphics gphYinZhang;
        Bitmap bitYinZhang;
        /// <summary>
        /// Selection mask, the same size and pixel format as the photo. A plain wand click replaces
        /// it, a Ctrl+click extends it in place, and the Regional* calls read it.
        /// </summary>
        Bitmap bitmapRegion;
        /// <summary>
        /// Stroke bitmap that mouse-up draws left-button lines into, in white on a black
        /// background. It is one of the inputs to BuildTrimapPhoto.
        /// </summary>
        private Bitmap bitActiveFowordGroud;
        /// <summary>
        /// Stroke bitmap for lines drawn with any button other than the left one, white on black
        /// like the foreground bitmap.
        /// </summary>
        private Bitmap bitActiveBackGroud;
        /// <summary>
        /// Written by BuildTrimapPhoto. Later it is seeded from (2,2) by SeedFill, painted by hand
        /// in DrawBorder mode, and passed to ReplaceWithTrimapAndComplexBack.
        /// </summary>
        private Bitmap trimap;

        /// <summary>
        /// Set to true once a background replacement has finished. reloadPicture clears it.
        /// </summary>
        private bool isFinishBackgroup;

        /// <summary>
        /// Armed by the ValueChanged handlers of the sliders and number boxes, and cleared by the
        /// MouseCaptureChanged handlers after they apply a change. A mouse release with no value
        /// change therefore adds no history entry.
        /// </summary>
        private bool isCatching;


        private bool isDrawBackgroud = false;
        SolidBrush brhWhite;
        /// <summary>
        /// Preview of the portrait selection that BuildTrimapPhoto writes. In DrawBorder mode the
        /// green edge strokes are painted onto it.
        /// </summary>
        Bitmap bitTemp;

        /// <summary>
        /// Eraser size step changed by the mouse wheel. The field itself has no limit:
        /// getEraserCursor clamps only its own copy to 1..10.
        /// </summary>
        int currentSize = 5;
        Bitmap bitTrimapActive;

        /// <summary>
        /// Set to 0 while the selection is being built, 1 once the trimap exists, and -1 when the
        /// selection is switched off.
        /// </summary>
        private int mode;
        /// <summary>
        /// Set to 1 by rdAuto or a left-button stroke, and to 0 by rdHand or any other button.
        /// </summary>
        int buildTrimapPhotoMode = 1;
        /// <summary>
        /// The photo as it was when portrait selection started. imageBrush tiles it so that
        /// right-button strokes can restore the original pixels. reloadPicture clears it.
        /// </summary>
        Bitmap bitBackgroupSource;
        /// <summary>
        /// 左边
        /// </summary>
        private bool leftActive;
        /// <summary>
        /// 右边
        /// </summary>
        private bool rightActive;

        /// <summary>
        /// Set on mouse-down in any mode except None, and cleared on mouse-up. Mouse moves paint
        /// only while it is true.
        /// </summary>
        private bool isDrawing;
        /// <summary>
        /// Where the current auto-mode stroke started. Mouse-move previews a line from here, and
        /// mouse-up draws the same line.
        /// </summary>
        private Point startPoint;
        /// <summary>
        /// White pen 5 pixels wide, used to draw strokes into the two stroke bitmaps.
        /// </summary>
        Pen drawPen;
        /// <summary>
        /// Green pen of the same width, used only for the line preview while dragging.
        /// </summary>
        Pen tempPen;
        /// <summary>
        /// Rectangle covering the whole image, used to copy whole bitmaps with DrawImage. It is set
        /// whenever portrait selection or manual mode is switched on.
        /// </summary>
        Rectangle rec;


        /// <summary>
        /// Copy of the current history entry that DrawBackgroud mode paints on. It is shown in
        /// picShow but is not put into the history.
        /// </summary>
        Bitmap bitmapDrawBorder;
        Graphics gphDrawBorder;
        /// <summary>
        /// Tiles the chosen background image at its own size from the bitmap's origin, without
        /// stretching it, unlike the stretched copy used in btnAutoReplaceBackgroud_Click.
        /// </summary>
        TextureBrush borderBrush;

        /// <summary>
        /// Tiles the pre-selection photo from the origin. When the sizes match, painting at (x,y)
        /// puts back the photo's own pixel at (x,y).
        /// </summary>
        TextureBrush imageBrush;

        Graphics gphTrimap;
        SolidBrush whiteBrush;
        /// <summary>
        /// Cursor made by getEraserCursor. It is built together with currentR, so the cursor size
        /// matches the circles that are painted.
        /// </summary>
        Cursor curErasor;
        /// <summary>
        /// Diameter in pixels of the painted circles. It stays 0 until getEraserCursor has run
        /// once.
        /// </summary>
        int currentR = 0;

        Pen greenPen;

        /// <summary>
        /// Pure green brush. The left button paints it onto both bitTemp and trimap.
        /// </summary>
        SolidBrush borderGreen;
        /// <summary>
        /// Mid grey brush. The right button paints it onto trimap, the same grey that chkBorder
        /// seeds from (2,2).
        /// </summary>
        SolidBrush borderGray;
        /// <summary>
        /// Drawing surface on trimap for DrawBorder mode. It is created each time manual mode
        /// starts while portrait selection is active.
        /// </summary>
        Graphics gphBorderTrimap;
        Graphics gphBorderTemp;

        /// <summary>
        /// Lower bound in bytes for the fitted JPEG export, set by getPhotoSize.
        /// </summary>
        private long _minSize;
        private long _maxSize;
        /// <summary>
        /// Picks what the picShow mouse handlers do: wand selection, auto strokes, edge painting,
        /// background painting, or nothing.
        /// </summary>
        private HandleMode handleMode;
        /// <summary>
        /// Name of the photo chosen in the dialog, without its extension, used in export file
        /// names. It stays null for the photo loaded at start-up, and string concatenation then
        /// treats it as empty.
        /// </summary>
        private string filename;

        public Form1()
        {
            InitializeComponent();
            // Has room for 1000 history states. Every operation advances currentIndex by one (see
            // nextIndex), and undo moves it back.
            bitmapResultArray = new Bitmap[1000];
        }

        /// <summary>
        /// Returns the slot for a new history entry. When the history is full, the oldest edit
        /// (slot 1) is dropped, so slot 0 keeps the loaded photo and undo stops there as before.
        /// </summary>
        private int nextIndex()
        {
            // When the history is full: with Length 1000 and currentIndex 999, slots 2..999 move
            // down to 1..998, currentIndex becomes 998, and 999 is returned. The caller then
            // overwrites slot 999, which still duplicates slot 998.
            if (currentIndex + 1 == bitmapResultArray.Length)
            {
                Array.Copy(bitmapResultArray, 2, bitmapResultArray, 1, bitmapResultArray.Length - 2);
                currentIndex -= 1;
            }
            // When the history is not full, the next slot is returned as is, so a result written
            // after an undo replaces the entry that stood there.
            return currentIndex + 1;
        }

        /// <summary>
        /// Returns the stored bitmap itself, not a copy.
        /// </summary>
        private Bitmap loadBitmap(int index)
        {
            return bitmapResultArray[index];
        }

        private void reloadPicture(string fileName)
        {
            // ShowPicture only updates the preview. It comes first, so a file that cannot be loaded
            // stops the reload before the history is released. The bitmap that later edits work
            // on is loaded separately below.
            ShowPicture(fileName);
            // Disposes every bitmap still held in the history before the new photo replaces slot
            // 0.
            for (int index = 0, size = bitmapResultArray.Length; index < size; index++)
            {
                Bitmap bit = bitmapResultArray[index];
                if (bit != null)
                {
                    bit.Dispose();
                }
            }

            // currentIndex is set to 0 before reloadStatus. reloadStatus keeps that value after
            // its temporary -1, so later level changes see a valid index.
            currentIndex = 0;
            reloadStatus(0);
            if (bitSource != null)
            {
                bitSource.Dispose();
            }
            // This is the bitmap that tools read and write. The picture on screen came from the
            // in-memory copy made by ShowPicture.
            bitSource = new Bitmap(fileName);
            bitmapResultArray[currentIndex] = bitSource;

            // picShow uses AutoSize, so it now has the photo's size. The window grows to fit it
            // plus a margin of 20 by 40 pixels.
            this.Width = picShow.Width + picShow.Location.X+20;
            this.Height = picShow.Height + picShow.Location.Y+40;

            // bitSource must be assigned before these lines. Unchecking chkChangeBackgroudColor
            // runs its handler, and that handler saves bitSource at once.
            chkBorder.Checked = false;
            chkChangeBackgroudColor.Checked = false;
            isFinishBackgroup = false;
            bitBackgroupSource = null;
        }

        /// <summary>
        /// mode names the adjustment to keep: 1 level1, 2 srbDbd, 3 srbBrightness, 4 the three
        /// colour bars, 5 srbSaturability. Any other value, such as 0, resets all of them. For
        /// example, reloadStatus(3) keeps the brightness bar and resets the rest.
        /// </summary>
        private void reloadStatus(int mode)
        {
            int tempCurrentIndex = currentIndex;
            // Changing level1's values raises level1_RightValueChanged. That handler does nothing
            // while currentIndex is negative, so a reset cannot start a new adjustment.
            currentIndex = -1;
            if (mode != 4)
            {
                // Setting a scrollbar value raises its ValueChanged handler. The handler copies
                // the value into the matching number box and arms isCatching.
                srbRed.Value = 0;
                srbGreen.Value = 0;
                srbBlue.Value = 0;
            }
            if (mode != 3)
            {
                srbBrightness.Value = 0;
            }

            if (mode != 2)
            {
                srbDbd.Value = 0;
            }
            if (mode != 5)
            {
                srbSaturability.Value = 0;
            }
            if (mode != 1)
            {
                level1.RightValue = 255;
                level1.MiddleValue = 126;
                level1.LeftValue = 0;
            }

            currentIndex = tempCurrentIndex;
        }

        /// <summary>
        /// Applies the numRed, numGreen and numBlue values to the current history entry and adds
        /// the result as a new entry.
        /// </summary>
        private void btnColorBalance_Click(object sender, EventArgs e)
        {
            stopWatch.Reset();
            stopWatch.Start();
            Bitmap bitmapSource = bitmapResultArray[currentIndex];
            BitmapData bitmapData = getBitmapData(bitmapSource);

            Bitmap bitmapResult = new Bitmap(bitmapSource.Width, bitmapSource.Height, bitmapSource.PixelFormat);
            BitmapData bitmapResultData = getBitmapData(bitmapResult);

            // The regional branch needs bitmapRegion from an earlier wand click, and it must match
            // the photo's size.
            if (chk.Checked)
            {
                BitmapData rgnData = getBitmapData(bitmapRegion);
                ActivePhoto.RegionalColorBalance((int)numRed.Value,
                    (int)numGreen.Value,
                    (int)numBlue.Value,
                    bitmapData.Scan0,
                    rgnData.Scan0,
                    bitmapResultData.Scan0,
                    bitmapData.Width,
                    bitmapData.Height);
                bitmapRegion.UnlockBits(rgnData);
            }
            else
            {
                ActivePhoto.ColorBalance((int)numRed.Value,
              (int)numGreen.Value,
              (int)numBlue.Value,
              bitmapData.Scan0,
              bitmapResultData.Scan0,
              bitmapData.Width,
              bitmapData.Height);
            }
            // Both bitmaps are unlocked before the result is stored or shown. A bitmap whose bits
            // are locked cannot be drawn.
            bitmapResult.UnlockBits(bitmapResultData);
            bitmapSource.UnlockBits(bitmapData);
            stopWatch.Stop();


            currentIndex = nextIndex();
            bitmapResultArray[currentIndex] = bitmapResult;
            picShow.Image = bitmapResult;
            lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";

        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(currentPath))
            {
                dialog.InitialDirectory = currentPath;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                filename = Path.GetFileName(dialog.FileName);
                // The full path, so that 重置 can reload the photo from the text box.
                txtFile.Text = dialog.FileName;
                // Only the last dot counts: "id.front.jpg" gives "id.front". A name without a dot
                // makes LastIndexOf return -1 and Substring throw.
                filename = filename.Substring(0, filename.LastIndexOf("."));
                currentPath = Path.GetPathRoot(dialog.FileName);
                // This local stopwatch hides the field, so timing a file load does not disturb the
                // shared one.
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();
                reloadPicture(dialog.FileName);
                stopWatch.Stop();
                lblTime.Text = stopWatch.ElapsedMilliseconds + "毫秒";
            }
        }

        /// <summary>
        /// Shows the image through a copy in memory. The preview image then does not depend on the
        /// file stream that Image.FromFile holds open. The memory stream stays open, as the image
        /// reads from it for as long as it lives.
        /// </summary>
        private void ShowPicture(string fileName)
        {
            using (Image image = Image.FromFile(fileName))
            {
                MemoryStream ms = new MemoryStream();
                image.Save(ms, image.RawFormat);
                picShow.Image = Image.FromStream(ms);
            }
        }



        /// <summary>
        /// Locks the whole bitmap for reading and writing in its own pixel format. Each caller must
        /// call UnlockBits on the same bitmap, as GDI+ refuses to lock a bitmap that is already
        /// locked.
        /// </summary>
        private BitmapData getBitmapData(Bitmap bit)
        {
            return bit.LockBits(new Rectangle(0, 0, bit.Width, bit.Height), ImageLockMode.ReadWrite, bit.PixelFormat);
        }

        /// <summary>
        /// Applies numDbd's value through ActivePhoto.Contrast to the current history entry and
        /// adds the result as a new entry.
        /// </summary>
        private void btnDbd_Click(object sender, EventArgs e)
        {
            stopWatch.Reset();
            stopWatch.Start();
            Bitmap bitmapSource = bitmapResultArray[currentIndex];
            BitmapData bitmapData = getBitmapData(bitmapSource);

            Bitmap bitmapResult = new Bitmap(bitmapSource.Width, bitmapSource.Height, bitmapSource.PixelFormat);
            BitmapData bitmapResultData = getBitmapData(bitmapResult);

            ActivePhoto.Contrast((int)numDbd.Value,
                bitmapData.Scan0,
                bitmapResultData.Scan0,
                bitmapResult.Width,
                bitmapResult.Height);
            bitmapResult.UnlockBits(bitmapResultData);
            bitmapSource.UnlockBits(bitmapData);
            stopWatch.Stop();

            picShow.Image = bitmapResult;
            currentIndex = nextIndex();
            bitmapResultArray[currentIndex] = bitmapResult;
            lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
        }

        /// <summary>
        /// Applies numLight's value to the current entry, limited to bitmapRegion when the wand is
        /// on. The full value is passed here: 30 stays 30, whereas pictureAdjust would pass 10.
        /// </summary>
        private void btnlight_Click(object sender, EventArgs e)
        {
            stopWatch.Reset();
            stopWatch.Start();
            Bitmap bitmapSource = bitmapResultArray[currentIndex];
            BitmapData bitmapData = getBitmapData(bitmapSource);
            if (chk.Checked)
            {
                Bitmap bitmapResult = new Bitmap(bitmapSource.Width, bitmapSource.Height, bitmapSource.PixelFormat);
                BitmapData bitmapResultData = getBitmapData(bitmapResult);
                BitmapData bitmapRegionData = getBitmapData(bitmapRegion);
                ActivePhoto.RegionalBrightness((int)numLight.Value,
                    bitmapData.Scan0,
                    bitmapRegionData.Scan0,
                    bitmapResultData.Scan0,
                    bitmapResult.Width,
                    bitmapResult.Height);
                bitmapResult.UnlockBits(bitmapResultData);
                bitmapRegion.UnlockBits(bitmapRegionData);
                currentIndex = nextIndex();
                bitmapResultArray[currentIndex] = bitmapResult;
                picShow.Image = bitmapResult;
            }
            else
            {
                Bitmap bitmapResult = new Bitmap(bitmapSource.Width, bitmapSource.Height, bitmapSource.PixelFormat);
                BitmapData bitmapResultData = getBitmapData(bitmapResult);
                ActivePhoto.Brightness((int)numLight.Value,
            bitmapData.Scan0,
            bitmapResultData.Scan0,
            bitmapResult.Width,
            bitmapResult.Height);
                bitmapResult.UnlockBits(bitmapResultData);
                currentIndex = nextIndex();
                bitmapResultArray[currentIndex] = bitmapResult;
                picShow.Image = bitmapResult;

            }

            // The source is unlocked after either branch, because both branches read from it.
            bitmapSource.UnlockBits(bitmapData);
            stopWatch.Stop();

            lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
        }

        private void btnLevel_Click(object sender, EventArgs e)
        {
            stopWatch.Reset();
            stopWatch.Start();
            Bitmap bitmapSource = bitmapResultArray[currentIndex];
            BitmapData bitmapData = getBitmapData(bitmapSource);

            Bitmap bitmapResult = new Bitmap(bitmapSource.Width, bitmapSource.Height, bitmapSource.PixelFormat);
            BitmapData bitmapResultData = getBitmapData(bitmapResult);
            bitmapResult.UnlockBits(bitmapResultData);
            bitmapSource.UnlockBits(bitmapData);
            stopWatch.Stop();

            picShow.Image = bitmapResult;
            currentIndex = nextIndex();
            bitmapResultArray[currentIndex] = bitmapResult;
            lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
        }

        /// <summary>
        /// Sharpens the current entry. bitSource then points at the result, so later slider changes
        /// start from the sharpened image.
        /// </summary>
        private void btnRuiHua_Click(object sender, EventArgs e)
        {
            stopWatch.Reset();
            stopWatch.Start();
            bitSource = bitmapResultArray[currentIndex];
            BitmapData bitmapData = getBitmapData(bitSource);

            Bitmap bitmapResult = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);
            BitmapData bitmapResultData = getBitmapData(bitmapResult);
            ActivePhoto.Sharpen(bitmapData.Scan0,
                bitmapResultData.Scan0,
                bitmapResult.Width,
                bitmapResult.Height);
            bitmapResult.UnlockBits(bitmapResultData);
            bitSource.UnlockBits(bitmapData);
            bitSource = bitmapResult;
            currentIndex = nextIndex();
            bitmapResultArray[currentIndex] = bitmapResult;
            picShow.Image = bitmapResult;
            stopWatch.Stop();
            lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
        }

        private void btnMoshubang_Click(object sender, EventArgs e)
        {


        }


        /// <summary>
        /// Switching the wand on resets every slider so that regional changes start at zero. It
        /// also limits the UI through changeUi(1) to the tools that have regional variants.
        /// </summary>
        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            if (chk.Checked)
            {
                handleMode = HandleMode.MoShuBang;
                picShow.Cursor = Cursors.Cross;
                reloadStatus(0);
                chk.Text = "点击关闭魔术棒";
                changeUi(1);
                lblMessage.Text = "按住Ctrl键可多选区域";
            }
            else
            {
                handleMode = HandleMode.None;
                picShow.Cursor = Cursors.Default;
                // The label reads the "on" text only after the wand was switched on. In that case
                // bitSource moves to the current entry, so whole-image sliders continue from the
                // regional edits.
                if (chk.Text == "点击关闭魔术棒")
                {
                    bitSource = bitmapResultArray[currentIndex];
                    reloadStatus(0);
                }
                chk.Text = "点击启用魔术棒";
                changeUi(2);
                lblMessage.Text = "";
            }
        }

        /// <summary>
        /// Mode 1 leaves only color balance and brightness enabled. level1 is set true and then
        /// false, so it ends disabled. Mode 2 enables every tool, and other values change nothing.
        /// </summary>
        private void changeUi(int mode)
        {
            if (mode == 1)
            {
                grpColorBalance.Enabled = true;
                srbBrightness.Enabled = true;
                level1.Enabled = true;
                groupBox2.Enabled = false;
                level1.Enabled = false;
                btnRuiHua.Enabled = false;
                srbDbd.Enabled = false;
                srbSaturability.Enabled = false;
            }
            else if (mode == 2)
            {

                grpColorBalance.Enabled = true;
                srbBrightness.Enabled = true;
                level1.Enabled = true;
                groupBox2.Enabled = true;
                level1.Enabled = true;
                btnRuiHua.Enabled = true;
                srbDbd.Enabled = true;
                srbSaturability.Enabled = true;
            }
        }

        /// <summary>
        /// picShow shows the image unscaled at its top-left corner because of AutoSize, so e.X and
        /// e.Y are pixel coordinates in the photo. numRc is passed as the tolerance and starts at
        /// 13.
        /// </summary>
        private void picShow_MouseClick(object sender, MouseEventArgs e)
        {
            if (handleMode == HandleMode.MoShuBang)
            {
                stopWatch.Reset();
                stopWatch.Start();
                // A Ctrl+click without a selection of this photo's size starts a new selection.
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control && bitmapRegion != null && bitmapRegion.Size == bitmapResultArray[currentIndex].Size)
                {
                    bitSource = bitmapResultArray[currentIndex];
                    BitmapData bitmapData = getBitmapData(bitSource);
                    BitmapData rgnData = getBitmapData(bitmapRegion);
                    BitmapData resultData = getBitmapData(bitRegionResult);

                    // rgnData.Scan0 is passed both as the input mask and the output mask, so the
                    // new area is added to the existing selection in place.
                    ActivePhoto.OverLayRegion(bitmapData.Scan0,
                        rgnData.Scan0,
                        e.X,
                        e.Y,
                        (int)numRc.Value,
                        resultData.Scan0,
                        rgnData.Scan0,
                        bitSource.Width,
                        bitSource.Height);
                    bitSource.UnlockBits(bitmapData);
                    bitmapRegion.UnlockBits(rgnData);
                    bitRegionResult.UnlockBits(resultData);
                    picShow.Image = bitRegionResult;
                }
                else
                {
                    // The overlay preview bitmap is created on the first plain click, and again when
                    // a photo of another size is open, with the source's size and resolution.
                    if (bitRegionResult == null || bitRegionResult.Size != bitSource.Size)
                    {
                        // The preview keeps the photo's size and pixel format, because the wand
                        // routines get only one width and height for all buffers.
                        bitRegionResult = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);
                        // libgdiplus gives a new bitmap 0 dpi, which SetResolution refuses.
                        if (bitSource.HorizontalResolution > 0)
                            bitRegionResult.SetResolution(bitSource.HorizontalResolution, bitSource.VerticalResolution);
                    }

                    bitSource = bitmapResultArray[currentIndex];
                    BitmapData bitRegionData = getBitmapData(bitRegionResult);
                    BitmapData bitmapData = getBitmapData(bitSource);
                    // A plain click always starts a new mask. Selections from earlier clicks are
                    // dropped.
                    bitmapRegion = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);
                    BitmapData rgnData = getBitmapData(bitmapRegion);

                    ActivePhoto.SelectRegion(e.X,
                        e.Y,
                        (int)numRc.Value,
                        bitmapData.Scan0,
                        bitRegionData.Scan0,
                        rgnData.Scan0,
                        bitSource.Width,
                        bitSource.Height);
                    bitSource.UnlockBits(bitmapData);
                    bitmapRegion.UnlockBits(rgnData);
                    bitRegionResult.UnlockBits(bitRegionData);
                    picShow.Image = bitRegionResult;
                }
                stopWatch.Stop();
                lblMessage.Text = "选中区域后可使用亮度调整或者色彩调整  按住Ctrl键复选";

                lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
            }
        }

        /// <summary>
        /// Runs ActivePhoto.AutoColorBalance with the numRed1, numGreen1 and numBlue1 values, which
        /// start at 197, 157 and 141. It adds the result as a new entry and makes it bitSource.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            BitmapData bitSourceData = null;
            Bitmap bitResult = null;
            BitmapData bitResultData = null;
            try
            {
                stopWatch.Reset();
                stopWatch.Start();
                bitSource = bitmapResultArray[currentIndex];
                bitSourceData = getBitmapData(bitSource);
                // The result is always 24-bit RGB, whatever the source format, so later tools
                // inherit this format.
                bitResult = new Bitmap(bitSource.Width, bitSource.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                // libgdiplus gives a new bitmap 0 dpi, which SetResolution refuses.
                if (bitSource.HorizontalResolution > 0)
                    bitResult.SetResolution(bitSource.HorizontalResolution, bitSource.VerticalResolution);
                bitResultData = getBitmapData(bitResult);
                ActivePhoto.AutoColorBalance((int)numRed1.Value,
                    (int)numGreen1.Value,
                    (int)numBlue1.Value,
                    bitSourceData.Scan0,
                    bitResultData.Scan0,
                    bitResult.Width,
                    bitResult.Height);
                bitResult.UnlockBits(bitResultData);
                bitSource.UnlockBits(bitSourceData);
                // Clearing the references here means the catch block does not unlock these bitmaps
                // a second time if a later line throws.
                bitResultData = bitSourceData = null;

                currentIndex = nextIndex();
                bitmapResultArray[currentIndex] = bitResult;
                bitSource = bitResult;

                picShow.Image = bitSource;
                stopWatch.Stop();
                lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
            }
            catch (Exception)
            {
                MessageBox.Show("自动优化失败", "消息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Unlocks the bitmaps that are still locked after a failure, so the source can be
                // locked again by later operations.
                if (bitResultData != null)
                    bitResult.UnlockBits(bitResultData);
                if (bitSourceData != null)
                    bitSource.UnlockBits(bitSourceData);
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // "111.jpg" is resolved against the current directory. It matches the default text of
            // txtFile, so the reset button reloads the same photo.
            reloadPicture("111.jpg");

            // The default background is p_red.jpg in the 背景颜色 folder under the current directory.
            selectBackgroup(Path.Combine(Environment.CurrentDirectory, "背景颜色", "p_red.jpg"));
            dialog.RestoreDirectory = true;
              dialog.InitialDirectory = Application.StartupPath;
            dialog.Filter = "JPG图像文件(*.jpg)|*.jpg";
            // The wheel handler is attached to the form, not to picShow.
            this.MouseWheel += new MouseEventHandler(picShow_MouseWheel);
        }

        /// <summary>
        /// 鼠标滚轮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void picShow_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel changes the brush only in manual mode. Each notch moves currentSize by
            // one, and the cursor and currentR are rebuilt from it.
            if (this.chkBorder.Checked)
            {
                if (e.Delta > 0)
                {
                    this.currentSize += 1;
                }
                else
                {
                    // From currentSize 13, the first three notches down still give the size-10
                    // cursor, because only getEraserCursor clamps the value. The fourth notch
                    // gives 9.
                    this.currentSize -= 1;
                }
                curErasor = getEraserCursor(currentSize);
                picShow.Cursor = curErasor;
            }
        }

        /// <summary>
        /// Copies bitmap and applies only the adjustment that mode names, in the same 1..5
        /// numbering as reloadStatus. reloadStatus runs first, so the other sliders are back at
        /// their defaults.
        /// </summary>
        private Bitmap pictureAdjust(Bitmap bitmap, int mode)
        {
            this.reloadStatus(mode);
            Bitmap result = new Bitmap(bitmap.Width, bitmap.Height, bitmap.PixelFormat);
            // libgdiplus gives a new bitmap 0 dpi, which SetResolution refuses.
            if (bitmap.HorizontalResolution > 0)
                result.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
            //使用Graphics的DrawImage来绘制图像 
            using (Graphics g = Graphics.FromImage(result))
            {
                Rectangle desRec = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                g.DrawImage(bitmap, desRec, desRec, GraphicsUnit.Pixel);
            }

            // Each call below reads from and writes to the same buffer, so the steps act in place
            // on the copy.
            BitmapData resultData = getBitmapData(result);
            if (mode == 1 || mode == 0)
            {
                // 0, 255 and 126 are the handle defaults that reloadStatus restores. With those
                // values the copy is left unchanged.
                if (level1.LeftValue != 0 || level1.RightValue != 255 || level1.MiddleValue != 126)
                {
                    ActivePhoto.Levels(level1.LeftValue,
                        level1.RightValue,
                        level1.MiddleValue,
                        resultData.Scan0,
                        resultData.Scan0,
                        result.Width,
                        result.Height);
                }
            }
            if (mode == 2 || mode == 0)
            {
                if (numDbd.Value != 0)
                {
                    ActivePhoto.Contrast(Convert.ToInt32(numDbd.Value),
                        resultData.Scan0, resultData.Scan0,
                        result.Width, result.Height);
                }
            }
            if (mode == 3 || mode == 0)
            {
                if (numLight.Value != 0)
                {
                    // Slider values are divided by 3 and rounded by Convert.ToInt32. For example,
                    // 50 gives 16.67, which becomes 17.
                    ActivePhoto.Brightness(Convert.ToInt32((numLight.Value / 3)),
                        resultData.Scan0,
                        resultData.Scan0,
                        result.Width, result.Height);

                }
            }
            if (mode == 4 || mode == 0)
            {
                if (numRed.Value != 0 || numGreen.Value != 0 || numBlue.Value != 0)
                {
                    // Each channel is divided by 3 in the same way. A red value of -100 becomes
                    // -33.
                    ActivePhoto.ColorBalance(Convert.ToInt32(numRed.Value / 3),
                        Convert.ToInt32(numGreen.Value / 3),
                        Convert.ToInt32(numBlue.Value / 3),
                        resultData.Scan0,
                        resultData.Scan0,
                        result.Width,
                        result.Height);

                }
            }
            if (mode == 5 || mode == 0)
            {
                if (numSaturability.Value != 0)
                {
                    ActivePhoto.Saturability(Convert.ToInt32(numSaturability.Value / 3),
                        resultData.Scan0,
                        resultData.Scan0,
                        result.Width,
                        result.Height);
                }
            }
            result.UnlockBits(resultData);
            return result;
        }

        /// <summary>
        /// Runs when the scrollbar loses mouse capture, after a drag or click ends. Unlike the
        /// other bars it does not check isCatching, so every release adds an entry.
        /// </summary>
        private void srbSaturability_MouseCaptureChanged(object sender, EventArgs e)
        {
            stopWatch.Reset();
            stopWatch.Start();

            Bitmap bitmap = pictureAdjust(bitSource, 5);
            picShow.Image = bitmap;
            currentIndex = nextIndex();
            bitmapResultArray[currentIndex] = bitmap;

            stopWatch.Stop();
            lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
        }

        private void picShow_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills red, green and blue from the current entry through ref parameters and shows the
        /// three values in the labels.
        /// </summary>
        private void btnGetParamter_Click(object sender, EventArgs e)
        {
            stopWatch.Reset();
            stopWatch.Start();
            int red = 0, green = 0, blue = 0;
            Bitmap bitmapResult = bitmapResultArray[currentIndex];
            BitmapData bitmapResultData = getBitmapData(bitmapResult);
            ActivePhoto.GetParameter(bitmapResultData.Scan0,
                bitSource.Width,
                bitSource.Height,
                ref red,
                ref green,
                ref blue);
            bitmapResult.UnlockBits(bitmapResultData);
            stopWatch.Stop();

            lblRed.Text = red.ToString();
            lblGreen.Text = green.ToString();
            lblBlue.Text = blue.ToString();

            lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
        }

        /// <summary>
        /// The scrollbars run from -100 to 100, which fits inside the number boxes' range of -255
        /// to 255.
        /// </summary>
        private void srbSaturability_ValueChanged(object sender, EventArgs e)
        {
            this.numSaturability.Value = srbSaturability.Value;
            isCatching = true;
        }

        private void srbSaturability_Scroll(object sender, ScrollEventArgs e)
        {

        }

        private void srbGreen_ValueChanged(object sender, EventArgs e)
        {
            this.numGreen.Value = srbGreen.Value;
            isCatching = true;
        }

        /// <summary>
        /// Typing into numRed also arms isCatching, so the next capture change of a colour bar
        /// applies it.
        /// </summary>
        private void numRed_ValueChanged(object sender, EventArgs e)
        {
            isCatching = true;
        }

        /// <summary>
        /// Shared by all three colour scrollbars. With the wand on, the full values are applied
        /// inside bitmapRegion. Otherwise pictureAdjust applies one third of each value to the
        /// whole image.
        /// </summary>
        private void srbRed_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (isCatching)
            {
                stopWatch.Reset();
                stopWatch.Start();

                if (chk.Checked)
                {
                    if (numRed.Value != 0 || numGreen.Value != 0 || numBlue.Value != 0)
                    {
                        // Regional results start from bitSource. A wand click or switching the
                        // wand off sets bitSource, so two colour drags without a click between
                        // them apply to the same base.
                        BitmapData bitmapSourceData = getBitmapData(bitSource);
                        Bitmap bitResult = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);
                        BitmapData bitResultData = getBitmapData(bitResult);
                        BitmapData bitmapRegionData = getBitmapData(bitmapRegion);

                        if (numRed.Value != 0 || numGreen.Value != 0 || numBlue.Value != 0)
                        {
                            ActivePhoto.RegionalColorBalance((int)numRed.Value,
                                (int)numGreen.Value,
                                (int)numBlue.Value,
                                bitmapSourceData.Scan0,
                                bitmapRegionData.Scan0,
                                bitResultData.Scan0,
                                bitResult.Width,
                                bitResult.Height);

                        }

                        bitSource.UnlockBits(bitmapSourceData);
                        bitResult.UnlockBits(bitResultData);
                        bitmapRegion.UnlockBits(bitmapRegionData);

                        currentIndex = nextIndex();
                        bitmapResultArray[currentIndex] = bitResult;
                        picShow.Image = bitResult;
                    }
                }
                else
                {
                    Bitmap bitmap = pictureAdjust(bitSource, 4);
                    picShow.Image = bitmap;
                    currentIndex = nextIndex();
                    bitmapResultArray[currentIndex] = bitmap;
                }
                stopWatch.Stop();
                isCatching = false;
                lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
            }
        }

        private void srbRed_ValueChanged(object sender, EventArgs e)
        {
            // When dragged, an HScrollBar reaches at most Maximum − LargeChange + 1. With the
            // defaults here that is 91, not 100.
            this.numRed.Value = srbRed.Value;
            isCatching = true;
        }

        private void srbBlue_ValueChanged(object sender, EventArgs e)
        {
            this.numBlue.Value = srbBlue.Value;
            isCatching = true;
        }

        private void srbBrightness_ValueChanged(object sender, EventArgs e)
        {
            this.numLight.Value = srbBrightness.Value;
            isCatching = true;
        }

        private void srbBrightness_MouseCaptureChanged(object sender, EventArgs e)
        {
            // btnlight_Click reads neither argument, so nulls are passed.
            btnlight_Click(null, null);
        }

        /// <summary>
        /// srbDbd runs from 0 to 200, so when dragged it tops out at 191.
        /// </summary>
        private void srbDbd_ValueChanged(object sender, EventArgs e)
        {
            this.numDbd.Value = srbDbd.Value;
            isCatching = true;
        }

        /// <summary>
        /// Applies contrast to bitSource through pictureAdjust mode 2. numDbd's value is passed
        /// without the division by 3.
        /// </summary>
        private void srbDbd_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (isCatching)
            {
                stopWatch.Reset();
                stopWatch.Start();
                Bitmap bitmap = pictureAdjust(bitSource, 2);
                picShow.Image = bitmap;
                currentIndex = nextIndex();
                bitmapResultArray[currentIndex] = bitmap;
                stopWatch.Stop();
                lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
                isCatching = false;
            }
        }

        private void btnSelectBackgroupImage_Click(object sender, EventArgs e)
        {

            // This local dialog hides the shared field and opens in the 背景颜色 folder.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Path.Combine(Environment.CurrentDirectory, "背景颜色");
            dialog.Filter = "jpg文件(*.jpg)|*.jpg"; //设置要选择的文件的类型
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                selectBackgroup(dialog.FileName);
            }
        }

        /// <summary>
        /// The button's BackgroundImage serves as the store for the chosen background. Replacement
        /// and borderBrush both read it from there.
        /// </summary>
        private void selectBackgroup(string fileName)
        {
            // The previous image is released, so its file is no longer held open.
            Image old = btnSelectBackgroupImage.BackgroundImage;
            btnSelectBackgroupImage.BackgroundImage = Image.FromFile(fileName);
            if (old != null)
                old.Dispose();
        }

        /// <summary>
        /// Needs portrait selection to be on, which means the trimap exists. Unchecking it below
        /// runs that checkbox's off branch before the replacement.
        /// </summary>
        private void btnAutoReplaceBackgroud_Click(object sender, EventArgs e)
        {
            if (this.chkChangeBackgroudColor.Checked)
            {
                chkChangeBackgroudColor.Checked = false;
                if (this.chkBorder.Checked)
                {
                    chk.Checked = false;
                    SeedFill seed = new SeedFill();
                    // trimap is seeded from (2,2) with white. If the pixel at the bottom centre,
                    // 10 rows up, is then pure white, the user must confirm before going on. For a
                    // 400×500 trimap that pixel is (200,490).
                    seed.FloodFillMethod(this.trimap, new Point(2, 2), Color.FromArgb(255, 255, 255));
                    Color color = this.trimap.GetPixel(this.trimap.Width / 2, this.trimap.Height - 10);
                    if ((color.R == 255) && (color.G == 255) && (color.B == 255) && (MessageBox.Show("请确认人像区域闭合。是否继续处理？", "确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK))
                    {
                        return;
                    }
                }
            }
            else
            {
                MessageBox.Show("请选取人像区域", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            stopWatch.Reset();
            stopWatch.Start();
            bitSource = bitmapResultArray[currentIndex];
            BitmapData bitmapData = getBitmapData(bitSource);

            Bitmap bitmapResult = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);
            BitmapData bitmapResultData = getBitmapData(bitmapResult);

            BitmapData trimapData = getBitmapData(trimap);
            Bitmap bitBackgroup = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);

            // The background image is stretched onto the photo's full size. For example, a 600×800
            // image is scaled to 358×441.
            using (Graphics g = Graphics.FromImage(bitBackgroup))
            {
                Rectangle desc = new Rectangle(0, 0, bitBackgroup.Width, bitBackgroup.Height);
                Rectangle src = new Rectangle(0, 0, btnSelectBackgroupImage.BackgroundImage.Width, btnSelectBackgroupImage.BackgroundImage.Height);
                g.DrawImage(btnSelectBackgroupImage.BackgroundImage, desc, src, GraphicsUnit.Pixel);
            }

            BitmapData bitBackgroundData = getBitmapData(bitBackgroup);
            BitmapData bitForwardGroundData = getBitmapData(this.bitActiveFowordGroud);
            try
            {
                ActivePhoto.ReplaceWithTrimapAndComplexBack(bitBackgroundData.Scan0,
                    trimapData.Scan0, bitmapData.Scan0,
                bitmapResultData.Scan0, bitSource.Width, bitSource.Height);
            }
            catch (Exception)
            {
                MessageBox.Show("背景替换失败", "消息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The finally block still unlocks every bitmap before this return, and the
                // unfinished result is not stored.
                return;
            }
            finally
            {
                bitSource.UnlockBits(bitmapData);
                bitBackgroup.UnlockBits(bitBackgroundData);
                bitmapResult.UnlockBits(bitmapResultData);
                trimap.UnlockBits(trimapData);
                bitActiveFowordGroud.UnlockBits(bitForwardGroundData);
            }
            // Saved only once unlocked, as GDI+ will not encode a bitmap whose bits are locked.
            bitSource.Save("bitSource.bmp");
            // These files go to the current directory under fixed names and are overwritten on
            // each run.
            trimap.Save("bitTrimap.bmp");
            bitBackgroup.Save("backgroup.bmp");
            bitmapResult.Save("bit.bmp");
            stopWatch.Stop();
            picShow.Image = bitmapResult;
            currentIndex = nextIndex();
            bitmapResultArray[currentIndex] = bitmapResult;
            lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
            isFinishBackgroup = true;


            // Unchecking and rechecking makes sure chkBorder's handler runs its on branch. Because
            // portrait selection is now off, that branch opens DrawBackgroud mode on a copy of the
            // new result.
            chkBorder.Checked = false;
            chkBorder.Checked = true;
            handleMode = HandleMode.DrawBackgroud;
        }

        private void btnReloadPicture_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure, such as a missing file or unreadable image, shows a message. The
                // history is left as it was if ShowPicture was the step that failed.
                reloadPicture(txtFile.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("载入图片失败", "消息", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shared by all three level1 handle events. pictureAdjust(…, 1) leaves level1 untouched,
        /// so it does not raise these events again.
        /// </summary>
        private void level1_RightValueChanged(object sender, EventArgs e)
        {
            if (this.currentIndex >= 0)
            {
                stopWatch.Reset();
                stopWatch.Start();
                // Starts from bitSource, as the other sliders do, so the result follows the
                // handles' values instead of stacking on the last levels result.
                Bitmap bitmap = pictureAdjust(bitSource, 1);
                picShow.Image = bitmap;
                currentIndex = nextIndex();
                bitmapResultArray[currentIndex] = bitmap;
                stopWatch.Stop();
                lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
            }
        }

        private void label10_Click(object sender, EventArgs e)
        {

        }

        private void btnReback_Click(object sender, EventArgs e)
        {
            // Undo stops at slot 0, the loaded photo. Entries above stay in the array, but nothing
            // here steps forward to them.
            if (this.currentIndex > 0)
            {
                currentIndex--;
                loadIndex(currentIndex);
            }
        }

        private void loadIndex(int index)
        {
            if (index > -1)
            {
                // bitSource follows the restored entry, so slider changes start from the state
                // shown.
                bitSource = bitmapResultArray[index];
                picShow.Image = bitSource;
            }
        }

        private void level1_MouseDown(object sender, MouseEventArgs e)
        {
            this.isCatching = true;
        }

        private void 批量处理ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Each click opens a new, non-modal batch window.
            frmBath frm = new frmBath();
            frm.Show();
        }

        private void 导出原图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            // The suggested folder 导出相片 under the program folder is created if it does not exist.
            string startPath=Application.StartupPath+"\\导出相片\\";
            if (!Directory.Exists(startPath))
                Directory.CreateDirectory(startPath);
            dialog.InitialDirectory=startPath;
            int i = 1;
             dialog.Filter = "jpg文件(*.jpg)|*.jpg"; 

             // Suggests the first unused number. If 导出原图1.jpg and 导出原图2.jpg exist, it offers
             // 导出原图3.jpg.
             while (File.Exists(startPath + "导出原图" + i.ToString() + ".jpg"))
            {
                i++;
            }
            dialog.FileName = startPath + "导出原图" + i.ToString() + ".jpg";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Slot 0 is the photo as loaded, without any edits.
                Bitmap bitmap = bitmapResultArray[0];
                bitmap.Save(dialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Saves the current history entry at the encoder's default quality, without fitting the
        /// file size. The menu-bar variant below saves picShow.Image instead.
        /// </summary>
        private void 导出效果图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            string startPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + Path.DirectorySeparatorChar;
            if (!Directory.Exists(startPath))
                Directory.CreateDirectory(startPath);
            dialog.InitialDirectory = startPath;
            int i = 1;
            dialog.Filter = "jpg文件(*.jpg)|*.jpg"; 

            // The name includes the photo name: with filename "a" and 导出效果图a_1.jpg present, the
            // suggestion is 导出效果图a_2.jpg.
            while (File.Exists(startPath + "导出效果图" + filename + "_" + i.ToString() + ".jpg"))
            {
                i++;
            }
            dialog.FileName = startPath + "导出效果图" + filename + "_" + i.ToString() + ".jpg";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Bitmap bitmap = bitmapResultArray[currentIndex];
                bitmap.Save(dialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Same flow as the colour handler. With the wand on, the full numLight value is applied
        /// inside bitmapRegion; otherwise pictureAdjust applies one third to bitSource.
        /// </summary>
        private void srbBrightness_MouseCaptureChanged_1(object sender, EventArgs e)
        {
            if (isCatching)
            {
                stopWatch.Reset();
                stopWatch.Start();

                if (chk.Checked)
                {
                    if (numLight.Value != 0)
                    {
                        BitmapData bitmapSourceData = getBitmapData(bitSource);
                        Bitmap bitResult = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);
                        BitmapData bitResultData = getBitmapData(bitResult);
                        BitmapData bitmapRegionData = getBitmapData(bitmapRegion);


                        if (numLight.Value != 0)
                        {
                            ActivePhoto.RegionalBrightness((int)numLight.Value,
                                bitmapSourceData.Scan0,
                                bitmapRegionData.Scan0,
                                bitResultData.Scan0,
                                bitResult.Width,
                                bitResult.Height);

                        }

                        bitSource.UnlockBits(bitmapSourceData);
                        bitResult.UnlockBits(bitResultData);
                        bitmapRegion.UnlockBits(bitmapRegionData);

                        currentIndex = nextIndex();
                        bitmapResultArray[currentIndex] = bitResult;
                        picShow.Image = bitResult;
                    }
                }
                else
                {
                    Bitmap bitmap = pictureAdjust(bitSource, 3);
                    picShow.Image = bitmap;
                    currentIndex = nextIndex();
                    bitmapResultArray[currentIndex] = bitmap;
                }
                stopWatch.Stop();
                isCatching = false;
                lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
            }
        }

        /// <summary>
        /// Saves bitSource to 1.bmp in the current directory each time the checkbox changes,
        /// whether it is being checked or unchecked.
        /// </summary>
        private void chkChangeBackgroudColor_CheckedChanged(object sender, EventArgs e)
        {
            bitSource.Save("1.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
            stopWatch.Reset();
            stopWatch.Start();
            if (chkChangeBackgroudColor.Checked)
            {
                mode = 0;
                leftActive = false;
                rightActive = false;
                // chkBorder is unchecked before handleMode is set. Its off branch sets handleMode
                // to None, and doing it the other way round would lose DrawBorderAuto.
                chkBorder.Checked = false;

                chkChangeBackgroudColor.Text = "关闭选取人像区域";
                txtMessage2.Text = "左键在不要的区域划线    右键在要选中的区域划线";
                handleMode = HandleMode.DrawBorderAuto;
                bitmapDrawBorder = null;

                brhWhite = new SolidBrush(Color.FromArgb(255, 255, 255));
                bitSource = bitmapResultArray[currentIndex];
                // Keeps the pre-selection photo, so that chkBorder's imageBrush can restore it
                // later.
                bitBackgroupSource = bitSource;
                BitmapData bitSourceData = getBitmapData(bitSource);

                bitTemp = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);
                // libgdiplus gives a new bitmap 0 dpi, which SetResolution refuses.
                if (bitSource.HorizontalResolution > 0)
                    bitTemp.SetResolution(bitSource.HorizontalResolution, bitSource.VerticalResolution);
                BitmapData bitTempData = getBitmapData(bitTemp);

                trimap = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);
                BitmapData trimapData = getBitmapData(trimap);

                bitActiveFowordGroud = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);
                Graphics gph = Graphics.FromImage(bitActiveFowordGroud);
                // Both stroke bitmaps are cleared to black before they are locked, because GDI+
                // cannot draw into a bitmap whose bits are locked.
                gph.Clear(Color.FromArgb(0, 0, 0));
                BitmapData activeFowordData = getBitmapData(bitActiveFowordGroud);
                bitActiveBackGroud = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);
                gph = Graphics.FromImage(bitActiveBackGroud);
                gph.Clear(Color.FromArgb(0, 0, 0));
                BitmapData activeBackwordData = getBitmapData(bitActiveBackGroud);


                #region mypen

                drawPen = new Pen(new SolidBrush(Color.FromArgb(255, 255, 255)), 5);
                tempPen = new Pen(new SolidBrush(Color.FromArgb(0, 255, 0)), 5);
                if (greenPen == null)
                {
                    greenPen = new Pen(new SolidBrush(Color.FromArgb(0, 255, 0)), 5);
                }
                rec = new Rectangle(0, 0, bitTemp.Width, bitTemp.Height);
                #endregion

                try
                {
                    ActivePhoto.BuildTrimapPhoto(bitSourceData.Scan0, bitTempData.Scan0, trimapData.Scan0,
                    activeFowordData.Scan0, activeBackwordData.Scan0,
                    bitTemp.Width, bitTemp.Height);
                }
                catch (Exception)
                {
                    MessageBox.Show("背景替换失败", "消息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The finally block unlocks the bitmaps before this return. The checkbox stays
                    // checked.
                    return;
                }
                finally
                {
                    bitSource.UnlockBits(bitSourceData);
                    bitTemp.UnlockBits(bitTempData);
                    trimap.UnlockBits(trimapData);
                    bitActiveFowordGroud.UnlockBits(activeFowordData);
                    bitActiveBackGroud.UnlockBits(activeBackwordData);
                }
                // Saved only once unlocked, as GDI+ will not encode a bitmap whose bits are locked.
                bitSource.Save("source.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                bitTemp.Save("temp.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                trimap.Save("trimap.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                bitActiveFowordGroud.Save("forward.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                bitActiveBackGroud.Save("backword.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                stopWatch.Stop();
                // bitTemp, the selection preview written by BuildTrimapPhoto, is shown now.
                picShow.Image = bitTemp;
                lblTime.Text = stopWatch.ElapsedMilliseconds.ToString() + "毫秒";
                mode = 1;
                // With chkDrawBorderLine checked, manual edge painting starts at once, in
                // DrawBorder mode, because portrait selection is active.
                if (chkDrawBorderLine.Checked)
                {
                    chkBorder.Checked = true;
                }
            }
            else
            {
                txtMessage2.Clear();
                mode = -1;
                chkChangeBackgroudColor.Text = "开始选取人像区域";
                isDrawBackgroud = false;
            }


        }

        private void picShow_MouseDown(object sender, MouseEventArgs e)
        {
            // Returning before isDrawing is set keeps mouse moves from painting when no mode is
            // active.
            if (handleMode == HandleMode.None)
                return;
            isDrawing = true;
            if (handleMode == HandleMode.DrawBorderAuto)
            {
                startPoint = e.Location;
            }
            else if (handleMode == HandleMode.DrawBorder)
            {

                // The circle is centred on the cursor. With currentR 9 at (100,50), it is the
                // rectangle (96,46,9,9), because 9/2 is 4 in integer division.
                Rectangle rec = new Rectangle(e.X - currentR / 2, e.Y - currentR / 2, currentR, currentR);
                if (e.Button == MouseButtons.Left)
                {
                    // The left button marks an edge in green on both the preview and the trimap.
                    // The right button restores the preview from imageBrush and sets the trimap
                    // back to grey.
                    gphBorderTemp.FillEllipse(borderGreen, rec);
                    gphBorderTrimap.FillEllipse(borderGreen, rec);

                }
                else if (e.Button == MouseButtons.Right)
                {
                    gphBorderTemp.FillEllipse(imageBrush, rec);
                    gphBorderTrimap.FillEllipse(borderGray, rec);
                }
                picShow.Image = bitTemp;
            }
            else if (handleMode == HandleMode.DrawBackgroud)
            {
                Rectangle rec = new Rectangle(e.X - currentR / 2, e.Y - currentR / 2, currentR, currentR);
                if (e.Button == MouseButtons.Left)
                {
                    // The left button paints the tiled background. The right button paints back
                    // the pre-selection photo.
                    gphDrawBorder.FillEllipse(borderBrush, rec);
                }
                else if (e.Button == MouseButtons.Right)
                {
                    gphDrawBorder.FillEllipse(imageBrush, rec);
                }
                picShow.Image = bitmapDrawBorder;
            }
        }

        private void chkBorder_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBorder.Checked)
            {
                this.chkBorder.Text = "关闭手动操作";
                // The restore brush tiles bitBackgroupSource, which portrait selection assigns, or
                // the current state when no selection was started on this photo.
                imageBrush = new TextureBrush(this.bitBackgroupSource ?? bitmapResultArray[currentIndex]);
                rec = new Rectangle(0, 0, bitSource.Width, bitSource.Height);
                // The cursor is built only the first time. After that the old cursor and its
                // currentR are kept while currentSize restarts at 3, so the next wheel notch
                // rebuilds the brush from 4 or 2.
                this.currentSize = 3;

                if (curErasor == null)
                {
                    curErasor = getEraserCursor(this.currentSize);
                }

                picShow.Cursor = curErasor;

                if (this.chkChangeBackgroudColor.Checked)
                {

                    this.handleMode = HandleMode.DrawBorder;
                    this.gphBorderTrimap = Graphics.FromImage(this.trimap);
                    this.gphBorderTemp = Graphics.FromImage(this.bitTemp);
                    SeedFill seed = new SeedFill();
                    // The trimap is seeded from (2,2) with the same grey that right-button strokes
                    // paint.
                    seed.FloodFillMethod(this.trimap, new Point(2, 2), Color.FromArgb(128, 128, 128));
                    if (this.borderGreen == null)
                    {
                        this.borderGreen = new SolidBrush(Color.FromArgb(0, 255, 0));
                    }
                    if (this.borderGray == null)
                    {
                        this.borderGray = new SolidBrush(Color.FromArgb(128, 128, 128));
                    }
                    this.txtMessage2.Text = "鼠标左键绘制边缘        鼠标右键撤销边缘";
                }
                else
                {

                    handleMode = HandleMode.DrawBackgroud;
                    bitSource = bitmapResultArray[currentIndex];
                    // Background painting works on a copy of the current entry, so the history
                    // entry itself is not changed.
                    bitmapDrawBorder = new Bitmap(bitSource.Width, bitSource.Height, bitSource.PixelFormat);
                    gphDrawBorder = Graphics.FromImage(bitmapDrawBorder);
                    gphDrawBorder.DrawImage(bitSource, rec, rec, GraphicsUnit.Pixel);
                    borderBrush = new TextureBrush(btnSelectBackgroupImage.BackgroundImage);
                    this.txtMessage2.Text = "鼠标左键绘制背景        鼠标右键恢复原图";
                }
            }
            else
            {
                handleMode = HandleMode.None;
                this.chkBorder.Text = "开始手动操作";
                picShow.Cursor = Cursors.Default;
                this.txtMessage2.Clear();
            }
        }

        /// <summary>
        /// Circles are painted only at the positions that mouse-move reports, so a fast drag can
        /// leave gaps between them.
        /// </summary>
        private void picShow_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDrawing)
            {
                if (handleMode == HandleMode.DrawBorder)
                {
                    Rectangle rec = new Rectangle(e.X - currentR / 2, e.Y - currentR / 2, currentR, currentR);
                    if (e.Button == MouseButtons.Left)
                    {
                        gphBorderTemp.FillEllipse(borderGreen, rec);
                        gphBorderTrimap.FillEllipse(borderGreen, rec);

                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        gphBorderTemp.FillEllipse(imageBrush, rec);
                        gphBorderTrimap.FillEllipse(borderGray, rec);
                    }
                    picShow.Image = bitTemp;
                }
                else if (handleMode == HandleMode.DrawBackgroud)
                {
                    Rectangle rec = new Rectangle(e.X - currentR / 2, e.Y - currentR / 2, currentR, currentR);
                    if (e.Button == MouseButtons.Left)
                    {
                        gphDrawBorder.FillEllipse(borderBrush, rec);
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        gphDrawBorder.FillEllipse(imageBrush, rec);
                    }
                    picShow.Image = bitmapDrawBorder;
                }
                else if (this.handleMode == HandleMode.DrawBorderAuto)
                {

                    // In auto mode each move builds a fresh copy of bitTemp with a green line from
                    // startPoint to the cursor. bitTemp itself is unchanged until mouse-up.
                    Bitmap bitmap = new Bitmap(bitTemp.Width, bitTemp.Height, bitTemp.PixelFormat);

                    Graphics gph = Graphics.FromImage(bitmap);

                    gph.DrawImage(bitTemp, rec, rec, GraphicsUnit.Pixel);

                    gph.DrawLine(tempPen, startPoint, e.Location);
                    gph.Dispose();
                    picShow.Image = bitmap;

                }
            }
        }

        private void picShow_MouseUp(object sender, MouseEventArgs e)
        {
            if (isDrawing)
            {
                isDrawing = false;
                if (handleMode == HandleMode.DrawBorderAuto)
                {
                    stopWatch.Reset();
                    stopWatch.Start();


                    if (e.Button == MouseButtons.Left)
                    {
                        // The left button draws into the foreground bitmap and sets rightActive.
                        // Any other button draws into the background bitmap and sets leftActive.
                        Graphics gph = Graphics.FromImage(bitActiveFowordGroud);
                        gph.DrawLine(drawPen, startPoint, e.Location);
                        rightActive = true;
                    }
                    else
                    {
                        Graphics gph = Graphics.FromImage(bitActiveBackGroud);
                        gph.DrawLine(drawPen, startPoint, e.Location);
                        leftActive = true;
                    }


                    bitSource = bitmapResultArray[currentIndex];
                    // The debug files are saved before the bits are locked, because GDI+ will not
                    // encode a locked bitmap.
                    bitSource.Save("source.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                    bitTemp.Save("temp.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                    trimap.Save("trimap.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                    bitActiveFowordGroud.Save("foword.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                    bitActiveBackGroud.Save("backword.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                    BitmapData bitSourceData = getBitmapData(bitSource);
                    BitmapData bitTempData = getBitmapData(bitTemp);
                    BitmapData trimapData = getBitmapData(trimap);

                    BitmapData activeFowordData = getBitmapData(bitActiveFowordGroud);
                    BitmapData activeBackwordData = getBitmapData(bitActiveBackGroud);

                    // cost is the time taken by the stroke and the file saves. The label shows it
                    // before the total, for example "120-480毫秒".
                    long cost = stopWatch.ElapsedMilliseconds;
                    try
                    {

                        if (e.Button == MouseButtons.Left)
                        {
                            this.buildTrimapPhotoMode = 1;
                        }
                        else
                        {
                            this.buildTrimapPhotoMode = 0;
                        }
                        // BuildTrimapPhoto runs again with all strokes made so far and rewrites
                        // bitTemp and trimap.
                        ActivePhoto.BuildTrimapPhoto(bitSourceData.Scan0, bitTempData.Scan0, trimapData.Scan0,
                       activeFowordData.Scan0, activeBackwordData.Scan0,
                       bitTemp.Width, bitTemp.Height);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("背景替换失败", "消息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    finally
                    {
                        bitSource.UnlockBits(bitSourceData);
                        bitTemp.UnlockBits(bitTempData);
                        trimap.UnlockBits(trimapData);
                        bitActiveFowordGroud.UnlockBits(activeFowordData);
                        bitActiveBackGroud.UnlockBits(activeBackwordData);
                    }

                    picShow.Image = bitTemp;
                    stopWatch.Stop();
                    lblTime.Text = cost + "-" + stopWatch.ElapsedMilliseconds + "毫秒";
                }
            }
        }

        private void rdAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdAuto.Checked)
            {
                this.buildTrimapPhotoMode = 1;
            }
        }

        private void rdHand_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdHand.Checked)
            {
                this.buildTrimapPhotoMode = 0;
            }
        }

        /// <summary>
        /// Clamps size to 1..10 and sets currentR to the icon width × size / 10 in integer
        /// division. A 32-pixel icon at size 3 gives 9 pixels, and at size 10 it gives the full 32.
        /// </summary>
        private Cursor getEraserCursor(int size)
        {

            if (size > 10)
            {
                size = 10;
            }
            if (size < 1)
            {
                size = 1;
            }
            Icon ico = Demo.Properties.Resources.EraserX;
            Bitmap bmp = ico.ToBitmap();
            // currentR is set here as a side effect, and every painting handler reads it for the
            // circle size.
            currentR = ico.Width * size / 10;

            Bitmap result = new Bitmap(currentR, currentR);
            Graphics gph = Graphics.FromImage(result);
            gph.DrawImage(bmp, new Rectangle(0, 0, result.Width, result.Height), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
            Cursor c = new Cursor(result.GetHicon());
            return c;
        }

        private void 导出原图ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            string startPath = Application.StartupPath + "\\导出相片\\";
            if (!Directory.Exists(startPath))
                Directory.CreateDirectory(startPath);
            dialog.InitialDirectory = startPath;
            int i = 1;
            dialog.Filter = "jpg文件(*.jpg)|*.jpg";

            while (File.Exists(startPath + "导出原图" + i.ToString() + ".jpg"))
            {
                i++;
            }
            dialog.FileName = startPath + "导出原图" + i.ToString() + ".jpg";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Slot 0 is the photo as loaded, without any edits.
                Bitmap bitmap = bitmapResultArray[0];
                bitmap.Save(dialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Byte limits per photo type. "不限" gives 0..1024000, "二代/驾驶/居住" 14336..30720, "出入境"
        /// 40960..51200, and any other text, including typed text, 20480..30720.
        /// </summary>
        void getPhotoSize()
        {
            if (cmbSize.Text == "不限")
            {
                _minSize = 0;
                _maxSize = 1024000;
            }
            else if (cmbSize.Text == "二代/驾驶/居住")
            {
                _minSize = 14 * 1024;
                _maxSize = 30 * 1024;
            }
            else if (cmbSize.Text == "出入境")
            {
                _minSize = 40 * 1024;//40K
                _maxSize = 50 * 1024;//50K
            }
            else
            {
                _minSize = 20 * 1024;
                _maxSize = 30 * 1024;
            }
        }


        /// <summary>
        /// Saves picShow.Image, which can be a preview not held in the history, such as the wand
        /// overlay or the background painting. The JPEG quality starts at 96 and is changed to fit
        /// the size limits of the chosen type.
        /// </summary>
        private void 导出效果图ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            string startPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + Path.DirectorySeparatorChar;
            if (!Directory.Exists(startPath))
                Directory.CreateDirectory(startPath);
            dialog.InitialDirectory = startPath;
            int i = 1;
            dialog.Filter = "jpg文件(*.jpg)|*.jpg";

            while (File.Exists(startPath + "导出效果图" + filename + "_" + i.ToString() + ".jpg"))
            {
                i++;
            }
            dialog.FileName = startPath + "导出效果图" + filename + "_" + i.ToString() + ".jpg";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Bitmap bitmap = picShow.Image as Bitmap;
                EncoderParameters encoderParams = new EncoderParameters(1);
                int quality =96;
                EncoderParameter quantityEncoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                encoderParams.Param[0] = quantityEncoderParam;
                MemoryStream memoryStream = new MemoryStream();


                this.getPhotoSize();
                ImageCodecInfo encoderInfo = GetCodecInfo();
                bitmap.Save(memoryStream, encoderInfo, encoderParams);
                long length = memoryStream.Length;
                // Lowers the quality one step at a time while the file is too large. For "出入境", an
                // encoding of 60 KB at 96 is retried at 95, 94 and so on until it is under 51200
                // bytes.
                while (length >= _maxSize)
                {
                    quality -= 1;
                    encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                    memoryStream.Dispose();
                    memoryStream = new MemoryStream();
                    bitmap.Save(memoryStream, encoderInfo, encoderParams);
                    length = memoryStream.Length;
                }
                // Then raises the quality one step at a time while the file is at or below the
                // lower limit.
                while (length <= _minSize)
                {
                    memoryStream.GetBuffer();
                    quality += 1;
                    encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                    memoryStream.Dispose();
                    memoryStream = new MemoryStream();
                    bitmap.Save(memoryStream, encoderInfo, encoderParams);
                    length = memoryStream.Length;
                }
                using (FileStream fs = new FileStream(dialog.FileName, System.IO.FileMode.Create))
                {
                    // WriteTo copies the whole stream, whatever its current position.
                    // FileMode.Create overwrites any existing file.
                    memoryStream.WriteTo(fs);
                }
                memoryStream.Dispose();
            }
        }
        /// <summary>
        /// Returns the first installed encoder whose MIME type is image/jpeg, or null if there is
        /// none.
        /// </summary>
        private ImageCodecInfo GetCodecInfo()
        {
            string mimeType = "image/jpeg";
            ImageCodecInfo[] Arr_Encoders = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo encoder in Arr_Encoders)
            {
                if (encoder.MimeType == mimeType)
                    return encoder;
            }
            return null;
        }


        bool isShowTips = false;
        /// <summary>
        /// getPhotoSize reads cmbSize.Text at export time, so changing the selection here only sets
        /// the flag.
        /// </summary>
        private void cmbSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            isShowTips = true;
        }

    }
}
