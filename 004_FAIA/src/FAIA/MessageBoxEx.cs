using System.Windows.Forms;

namespace FAIA
{
    /// <summary>
    /// Message box shown over its owner form.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(Form owner, string text, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }
    }
}
