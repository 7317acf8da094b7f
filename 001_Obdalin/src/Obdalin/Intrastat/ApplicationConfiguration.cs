using System.Windows.Forms;

namespace Obdalin.Intrastat {
    /// <summary>
    /// Call Initialize before any form is created, because the text-rendering default can no longer
    /// be changed once a window exists.
    /// </summary>
    internal static class ApplicationConfiguration {
        /// <summary>
        ///  Initializes the application configuration required to start applications on Windows.
        /// </summary>
        public static void Initialize() {
            // To customize application configuration such as set high DPI settings or default font,
            // see https://aka.ms/applicationconfiguration.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.SetHighDpiMode(HighDpiMode.SystemAware);
        }
    }
}
