/*
 * Starts the Windows Forms application on a single-threaded apartment thread and runs Form1 as its
 * main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace Demo
{
    /// <summary>
    /// Each member has an explicit integer value from 0 to 5.
    /// </summary>
    internal enum HandleMode
    {
        YinZhang = 0,
        MoShuBang = 1,
        DrawBorder = 2,
        DrawBackgroud = 3,
        DrawBorderAuto = 4,
        None = 5
    }

    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
