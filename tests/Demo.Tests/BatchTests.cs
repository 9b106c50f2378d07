/*
 * Drives the batch window end to end through Ui's reflection helpers: the main form's menu item
 * opens it, its boxes are filled in and its handle button is clicked. The first test fills a fresh
 * folder with a normal photo, a copy saved without a resolution and a text file named as a JPEG.
 * It then checks the counts, the copy in the fail folder and the colours of the written images.
 * The second test puts a stubs folder first on PATH before the open-result button runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Demo.Tests.Ui;

namespace Demo.Tests
{
    public class BatchTests
    {
        /// <summary>
        /// Clicking the menu item shows a batch window; Last() takes the newest frmBath in case
        /// more than one is open.
        /// </summary>
        private static frmBath Open(Form1 form)
        {
            Get<ToolStripMenuItem>(form, "批量处理ToolStripMenuItem").PerformClick();
            return Application.OpenForms.OfType<frmBath>().Last();
        }

        [Fact]
        public void BatchWritesTheEffectImagesAndCopiesFailuresToTheFailFolder()
        {
            // Folder() returns a new empty temp folder, so the three files made here are the only
            // inputs the batch sees.
            string folder = Folder();
            Photo(folder, "photo.jpg");
            // The same photo again, saved without a resolution: libgdiplus reads it as 0 dpi.
            using (Bitmap photo = new Bitmap(Path.Combine(folder, "photo.jpg")))
            using (Bitmap copy = new Bitmap(photo.Width, photo.Height))
            {
                using (Graphics g = Graphics.FromImage(copy))
                    g.DrawImage(photo, 0, 0, photo.Width, photo.Height);
                copy.Save(Path.Combine(folder, "nodpi.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            // Confirms the copy really reads as 0 dpi; otherwise the nodpi case below would test
            // nothing new.
            using (Bitmap nodpi = new Bitmap(Path.Combine(folder, "nodpi.jpg")))
                Assert.Equal(0, nodpi.HorizontalResolution);
            // Text under a .jpg name cannot be decoded as an image, so it becomes the one counted
            // failure.
            File.WriteAllText(Path.Combine(folder, "bad.jpg"), "not a photo");
            using (Form1 form = Start())
            using (frmBath batch = Open(form))
            {
                Get<TextBox>(batch, "txtOriginalPath").Text = folder;
                Get<TextBox>(batch, "txtResultPath").Text = Path.Combine(folder, "result");
                // With the fail path still empty, the click must stop at the message and create no
                // result folder.
                Assert.Equal("输出目录或失败目录不能为空", Answer(() => Get<Button>(batch, "btnBathHandle").PerformClick()));
                Assert.False(Directory.Exists(Path.Combine(folder, "result")));
                Get<TextBox>(batch, "txtFailPath").Text = Path.Combine(folder, "fail");
                Get<ComboBox>(batch, "cmbSize").Text = "不限";
                // The expected head colour below matches the target the auto-optimise button
                // reaches in Form1Tests.
                Get<CheckBox>(batch, "chkColor").Checked = true;
                Get<Button>(batch, "btnBathHandle").PerformClick();

                // Three inputs (photo, nodpi, bad): two succeed and one fails.
                Assert.Equal("3", Get<Label>(batch, "lblCountAll").Text);
                Assert.Equal("2", Get<Label>(batch, "lblCountSuccess").Text);
                Assert.Equal("1", Get<Label>(batch, "lblCountFail").Text);
                Assert.True(File.Exists(Path.Combine(folder, "fail", "bad_效果图.jpg")));
                using (Bitmap result = new Bitmap(Path.Combine(folder, "result", "photo_效果图.jpg")))
                {
                    // Backdrop at (5,5) and head at (60,52); the head gets tolerance 12 instead of
                    // the default 8.
                    Near(Color.FromArgb(67, 142, 219), result.GetPixel(5, 5));
                    Near(Color.FromArgb(197, 157, 141), result.GetPixel(60, 52), 12);
                }
                // A 0 dpi input must still be processed to the same backdrop colour.
                using (Bitmap result = new Bitmap(Path.Combine(folder, "result", "nodpi_效果图.jpg")))
                    Near(Color.FromArgb(67, 142, 219), result.GetPixel(5, 5));
            }
        }

        [Fact]
        public void OpenButtonStartsTheFileManagerStandIn()
        {
            // Five levels up from the build output, made absolute so it does not depend on the
            // current directory that Start() changes.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs"));
            // Prepending makes PATH lookups find the stubs first; the change lasts for the rest of
            // the test process.
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            using (Form1 form = Start())
            using (frmBath batch = Open(form))
            {
                Get<TextBox>(batch, "txtResultPath").Text = Folder();
                // Passes as long as the click does not throw; nothing about the started program is
                // checked.
                Get<Button>(batch, "btnOpenResult").PerformClick();
            }
        }
    }
}
