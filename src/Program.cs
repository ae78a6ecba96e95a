/*
 * Starts the Windows Forms app on a single-threaded apartment thread and runs MainForm's message
 * loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace WIFI_M01_Tool
{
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
            Application.Run(new MainForm());
        }
    }
}
