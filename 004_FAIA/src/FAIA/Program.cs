/*
 * Sets up Windows Forms visual styles and text rendering defaults, then runs Form1 on the STA main
 * thread until that form closes.
 */
using System;
using System.Windows.Forms;

namespace FAIA
{
    static class Program
    {
        /// <summary>
        /// Starts the export window.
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
