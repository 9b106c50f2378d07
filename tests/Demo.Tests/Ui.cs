using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Demo;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Demo.Tests
{
    /// <summary>
    /// Starts the windows as Program does and reaches their designer fields and handlers.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static readonly Color Backdrop = Color.FromArgb(235, 235, 235);
        public static readonly Color Skin = Color.FromArgb(200, 150, 120);
        public static readonly Color Shirt = Color.FromArgb(40, 40, 40);

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        /// <summary>
        /// Calls a control's protected On... method, so its event runs through the designer's wiring.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, Any, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        public static void Mouse(Control control, string what, MouseButtons button, int x, int y, int delta = 0)
        {
            Raise(control, "OnMouse" + what, new MouseEventArgs(button, 1, x, y, delta));
        }

        public static void Line(Control control, MouseButtons button, int x1, int y1, int x2, int y2)
        {
            Mouse(control, "Down", button, x1, y1);
            Mouse(control, "Move", button, x2, y2);
            Mouse(control, "Up", button, x2, y2);
        }

        /// <summary>
        /// Moves a slider to value and releases it, as a drag does.
        /// </summary>
        public static void Slide(Form1 form, string slider, int value)
        {
            ScrollBar bar = Get<ScrollBar>(form, slider);
            bar.Value = value;
            Raise(bar, "OnMouseCaptureChanged", EventArgs.Empty);
        }

        public static Form1 Start()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        public static Form1 StartWithPhoto()
        {
            Form1 form = Start();
            Open(form);
            return form;
        }

        /// <summary>
        /// Opens photo.jpg through 重置 with the name typed in.
        /// </summary>
        public static void Open(Form1 form)
        {
            Get<TextBox>(form, "txtFile").Text = Photo(Folder(), "photo.jpg");
            Get<Button>(form, "btnReloadPicture").PerformClick();
        }

        public static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "demo-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Copies photo.jpg, an ID-like photo of 120×150 at 96 dpi: a plain light backdrop, a
        /// skin-coloured head around (60, 52) and a dark shirt touching the bottom.
        /// </summary>
        public static string Photo(string folder, string name)
        {
            string path = Path.Combine(folder, name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "photo.jpg"), path);
            return path;
        }

        /// <summary>
        /// Runs action, closes the message box that it shows and returns the box's text.
        /// </summary>
        public static string Answer(Action action)
        {
            string text = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms)
                    {
                        if (box.GetType().Name == "MessageBoxForm")
                        {
                            text = Get<string>(box, "msgbox_text");
                            box.Close();
                            return;
                        }
                    }
                };
                timer.Start();
                action();
            }
            return text;
        }

        public static Bitmap Shown(Form1 form)
        {
            return (Bitmap)Get<PictureBox>(form, "picShow").Image;
        }

        public static int History(Form1 form)
        {
            return Get<int>(form, "currentIndex");
        }

        public static void Near(Color expected, Color actual, int tolerance = 8)
        {
            Xunit.Assert.True(Math.Abs(expected.R - actual.R) <= tolerance && Math.Abs(expected.G - actual.G) <= tolerance && Math.Abs(expected.B - actual.B) <= tolerance,
                "expected about " + expected + ", got " + actual);
        }
    }
}
