using System.Windows.Forms;

namespace System.Windows.Forms
{
    /// <summary>
    /// .NET 8 only; here for Application.SetHighDpiMode below.
    /// </summary>
    public enum HighDpiMode { DpiUnaware, SystemAware, PerMonitor, PerMonitorV2, DpiUnawareGdiScaled }
}

namespace System.Drawing
{
    /// <summary>
    /// .NET 8 only; here for SystemIcons.GetStockIcon below.
    /// </summary>
    public enum StockIconId { Printer = 16 }

    [Flags]
    public enum StockIconOptions { Default = 0 }
}

/// <summary>
/// The three .NET 8 WinForms calls the program makes, for net48: the DPI mode is left to the
/// system, the folder dialog keeps its own title, the stock icon is the application icon.
/// </summary>
internal static class NetCoreShims
{
    extension(Application)
    {
        public static bool SetHighDpiMode(HighDpiMode highDpiMode) => false;
    }

    extension(System.Drawing.SystemIcons)
    {
        public static System.Drawing.Icon GetStockIcon(System.Drawing.StockIconId stockIcon, System.Drawing.StockIconOptions options) => System.Drawing.SystemIcons.Application;
    }

    extension(FolderBrowserDialog dialog)
    {
        public bool UseDescriptionForTitle { get => false; set { } }
    }
}
