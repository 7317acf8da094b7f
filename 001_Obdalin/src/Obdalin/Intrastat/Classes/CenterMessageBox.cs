namespace Obdalin.Intrastat.Classes;

/// <summary>
/// Message box over the owner window.
/// </summary>
internal static class CenterMessageBox
{
    internal static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
    {
        return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
    }
}
