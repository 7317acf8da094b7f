using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Obdalin.Intrastat.Classes;
using WbLinkInterfaceNet8.Interface;
using Obdalin.Intrastat.Report;

namespace Obdalin.Intrastat
{
    public partial class PrintForm : Form, IWBTranslate
    {
        private CultureInfo cultureInfo;
        private WbReport report;

        internal PrintForm(WbReport report, CultureInfo cultureInfo)
        {
            Icon = SystemIcons.GetStockIcon(StockIconId.Printer, StockIconOptions.Default);
            this.report = report;
            this.cultureInfo = cultureInfo;
            // The font .NET 8 gives every form, which the designer sizes assume: with net48's smaller
            // default the buttons shrink, and Mono draws no text on them.
            Font = new Font("Segoe UI", 9F);
            InitializeComponent();
            label.Text = report.reportName;
            UpdateLanguage();
        }

        public void UpdateLanguage()
        {
            Text = GetText("PrintForm");
            // The panel is passed rather than the form itself, because the form implements
            // IWBTranslate and would call back into this method forever.
            Program.SetLanguageText(tableLayoutPanel, cultureInfo);
        }

        /// <summary>
        /// Each click builds a new preview dialog, so the print-button hook below is attached only
        /// once per dialog.
        /// </summary>
        private void bPreview_Click(object sender, EventArgs e)
        {
            try
            {
                // Mono's preview leaves its own controller on the document (.NET puts the old one
                // back): without this, Print after Preview would only draw into the preview.
                PrintController printController = report.printDocument.PrintController;
                using PrintPreviewDialog ppd = new PrintPreviewDialog();
                ppd.SetDesktopLocation(0, 0);
                ppd.Document = report.printDocument;
                ppd.PrintPreviewControl.Zoom = 1.0;

                //  Hook the toolbar print button to the print dialog for setting all print properties.
                //  The dialog's own button prints at once, so a copy that only opens the dialog takes its place.
                if (ppd.Controls[1] is ToolStrip ts)
                {
                    ts.Items.Insert(0, new ToolStripButton(ts.Items[0].Text, ts.Items[0].Image, (s, ev) => bPrint_Click(s, ev)) { DisplayStyle = ts.Items[0].DisplayStyle });
                    ts.Items[1].Visible = false;
                }

                ppd.ShowDialog();
                report.printDocument.PrintController = printController;
            }
            catch (Exception ex)
            {
                CenterMessageBox.Show(this, ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void bPrint_Click(object sender, EventArgs e)
        {
            try
            {
                using PrintDialog pd = new PrintDialog();
                pd.Document = report.printDocument;
                if (pd.ShowDialog() == DialogResult.OK)
                {
                    report.printDocument.Print();
                    // The form closes only after printing is confirmed; cancelling the dialog or a
                    // failed print leaves it open.
                    Close();
                }
            }
            catch (Exception ex)
            {
                CenterMessageBox.Show(this, ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void bQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        internal string GetText(string key)
        {
            return Program.rm.GetString(key, cultureInfo);
        }
        string IWBTranslate.GetText(string key) => GetText(key);
    }
}
