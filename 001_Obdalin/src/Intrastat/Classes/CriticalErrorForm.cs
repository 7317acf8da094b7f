using System;

using System.Drawing;
using System.Windows.Forms;

using System.IO;
using Obdalin.Intrastat.Classes;
using WbLinkInterfaceNet8.Interface;

namespace Intrastat.Classes
{
    public partial class CriticalErrorForm : Form, IWBTranslate
    {
        private CheckIntrastatData checkData;
        private SharedProperties properties;

        /// <summary>
        /// Shows the blocking errors of a check. CheckData runs only if it has not run yet, to
        /// avoid duplicated messages; with no fault the text box stays empty.
        /// </summary>
        internal CriticalErrorForm(CheckIntrastatData checkData)
        {
            this.checkData = checkData;
            this.properties = checkData.properties;
            // The font .NET 8 gives every form, which the designer sizes assume: with net48's smaller
            // default the buttons shrink, and Mono draws no text on them.
            Font = new Font("Segoe UI", 9F);

            InitializeComponent();
            this.Icon = System.Drawing.SystemIcons.Error;

            UpdateLanguage();
            if (!checkData.isChecked)
                checkData.CheckData();

            if (checkData.haveFault)
                textBoxMessage.Text = checkData.GetFaultsMessage();

        }

        #region IWBTranslate
        public string GetText(string key)
        {
            return Obdalin.Intrastat.Program.GetLanguageText(key, properties.cultureInfo);
        }

        public void UpdateLanguage()
        {
            this.Text = GetText(this.Name);
            Obdalin.Intrastat.Program.SetLanguageText(this.tableLayoutPanel, properties.cultureInfo);
        }
        #endregion


        private void bOpenLogFile_Click(object sender, EventArgs e)
        {
            // The log is rewritten on each click under CompagnyPath\INTRASTAT, which must already
            // exist or WriteAllText throws.
            string logFile = Path.Combine(properties.CompagnyPath, "INTRASTAT", "log.txt");
            if (File.Exists(logFile)) File.Delete(logFile);
            File.WriteAllText(logFile, checkData.GetFaultsMessage());
            System.Diagnostics.Process.Start("notepad.exe", logFile);
        }

        private void bContinue_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
