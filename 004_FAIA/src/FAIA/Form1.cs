/*
 * The form collects a login, a password, a company, a financial or civil year, a country format
 * and an export directory, then writes the export on a worker thread through SafTXML. The
 * constructor builds the country list from the SafT_*.xml files beside the executable and keeps
 * m_listSaftXMLFiles index-aligned with the combo items. The company events log in through mWBC,
 * open the chosen folder, fill the year lists, preselect the country format and close the folder
 * again. button1_Click validates the inputs, saves the export directory to UserParam.xml, builds a
 * SafTXML and starts WriteSaftResult on m_Thread. The static helpers re-run themselves on the UI
 * thread through Control.Invoke whenever InvokeRequired is true.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Reflection;
using WindowsFormsApplication1;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Diagnostics;
using Obdalin.Database.Migration;

namespace FAIA
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Full paths of the SafT_*.xml files that survive the filter in the constructor. Entry i
        /// belongs to item i of comboBoxSaftFormat, and button1_Click reads both lists with the
        /// same SelectedIndex, so the two must stay the same length and order.
        /// </summary>
        List<string> m_listSaftXMLFiles;

        /// <summary>
        /// Runs m_xmlSaft.WriteSaftResult. It stays null until the first successful Start click,
        /// which is why button2_Click checks it before testing IsAlive.
        /// </summary>
        private Thread m_Thread = null;
        /// <summary>
        /// The export object built by the latest Start click. button2_Click sets its STOPTHREAD
        /// flag to ask the worker to stop.
        /// </summary>
        private SafTXML m_xmlSaft = null;
        /// <summary>
        /// Created and initialised in the constructor and set to null in Form_Closed. Every company
        /// event calls Login on it before openFolder and the list queries, and calls closeFolder
        /// once Login has succeeded.
        /// </summary>
        private CObdalinAPI mWBC = null;
        /// <summary>
        /// True only while CompanyDropDown rebinds comboBoxCompany. Changing DataSource can raise
        /// SelectedIndexChanged and Leave-related work, so the company handlers return at once and
        /// open no folder while the flag is set.
        /// </summary>
        private bool m_bInitCompany = false;

        /// <summary>
        /// These delegate types match the static helpers' signatures, so each helper can pass
        /// itself to Control.Invoke and run again on the thread that owns the control.
        /// </summary>
        private delegate void EnableControlDelegate(Control ctrl, bool bSet);
        private delegate void HideControlDelegate(Control ctrl);
        private delegate void SetLabelProgressDelegate(Control ctrl, string strVal);
        private delegate void SetProgressDelegate(Control ctrl, int[] valParams);
        private delegate DialogResult ShowMessageDlgDelegate(Control owner, string text, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK);
        private delegate void StepProgressDelegate(Control ctrl);

        public Form1()
        {
            // This must run first, because everything after it reads or fills the designer's
            // controls.
            InitializeComponent();

            mWBC = new CObdalinAPI();
            mWBC.Init("");

            string strAppPath = Path.GetDirectoryName(Application.ExecutablePath);
            // Only files named SafT_*.xml in the executable's own directory are offered. Their
            // suffix after the last underscore becomes the text shown in the country combo.
            m_listSaftXMLFiles = Directory.GetFiles(strAppPath, "SafT_*.xml").ToList();

            if (m_listSaftXMLFiles != null)
            {
                List<string> listCountryString = new List<string>();

                // Worked example: "SafT_AB.xml" gives the name "SafT_AB", the last underscore is
                // at index 4, and "AB" is added to the list. A file whose suffix is blank is
                // removed instead.
                for (int i = 0; i < m_listSaftXMLFiles.Count; i++)
                {
                    string strFile = Path.GetFileNameWithoutExtension(m_listSaftXMLFiles[i]);
                    int idxUnderscore = strFile.LastIndexOf('_');
                    if (idxUnderscore != -1)
                    {
                        string strCountry = strFile.Substring(idxUnderscore + 1);
                        if (strCountry.Trim() != "")
                        {
                            listCountryString.Add(strCountry);
                        }
                        else
                        {
                            // Removing the entry shifts the next file into slot i, so i is
                            // decremented to examine that slot again. Without this, a file would
                            // be skipped and the two lists would lose their alignment.
                            m_listSaftXMLFiles.RemoveAt(i);
                            i--;
                        }
                    }
                    else
                    {
                        m_listSaftXMLFiles.RemoveAt(i);
                        i--;
                    }
                }

                // The BindingSource makes combo item k the suffix taken from file k. This is the
                // alignment that button1_Click depends on.
                var source = new BindingSource();
                source.DataSource = listCountryString;
                comboBoxSaftFormat.DataSource = source;
            }

            // The text is cleared first so that it stays empty when UserParam.xml is absent or
            // lacks a LastExportedDirectory element.
            textBoxExportDirectory.Text = "";
            LoadParamInXML(strAppPath);

            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);

                // The title gets major, minor and build joined by CConstants.DOT_DATE, with minor
                // padded to 2 digits and build to 3. For example, 1, 2 and 5 give "1", "02" and
                // "005". If reading the version fails, the title is left unchanged.
                this.Text = this.Text + " " + fileVersionInfo.ProductMajorPart.ToString("") + CConstants.DOT_DATE + fileVersionInfo.ProductMinorPart.ToString("D2") + CConstants.DOT_DATE + fileVersionInfo.ProductBuildPart.ToString("D3");
            }
            catch (Exception)
            {
                // Handle exception if there's any problem reading the version information
            }

        }

        /// <summary>
        /// The dialog is shown modally over parentForm and is disposed once it closes.
        /// </summary>
        public void ShowCustomMessageBox(Form parentForm, string message)
        {
            using (CustomMessageBox customMessageBox = new CustomMessageBox(message))
            {
                customMessageBox.ShowDialog(parentForm);
            }
        }

        /// <summary>
        /// Inputs are checked in a fixed order: login, then company and financial-year selection,
        /// then directory text, then that the directory exists. The first failure shows a message
        /// and returns before anything is written. A financial-year selection is required here even
        /// when Civil Year is checked.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (txtLogin.Text == "")
            {
                MessageBoxEx.Show(this, "Please select a login");
                return;
            }

            if ((comboBoxCompany.SelectedItem == null) || (comboBoxFinancial.SelectedItem == null))
            {
                MessageBoxEx.Show(this, "Please select a Company and a year");
                return;
            }
            if (textBoxExportDirectory.Text == "")
            {
                MessageBoxEx.Show(this, "Please select a directory");
                return;
            }

            if (!Directory.Exists(textBoxExportDirectory.Text))
            {
                MessageBoxEx.Show(this, "The directory doesn't exist. Please select another.");
                return;
            }

            string strAppPath = Path.GetDirectoryName(Application.ExecutablePath);

            try
            {
                // Saving the directory is best effort. A failure is only logged, and the export
                // goes on.
                WriteParamToXML(strAppPath, textBoxExportDirectory.Text);
            }
            catch (FileNotFoundException ex)
            {
                Log.LogTime(ex.Message);
            }
            catch
            {
                Log.LogTime("error writing to paramxml");
            }

            string strExePath = Path.GetDirectoryName(Application.ExecutablePath);
            try
            {
                // The temp folder beside the executable is passed to SafTXML as its working
                // directory. If it cannot be created, the export is abandoned.
                if (!Directory.Exists(strExePath + "\\temp"))
                {
                    Directory.CreateDirectory(strExePath + "\\temp");
                }
            }
            catch
            {
                MessageBoxEx.Show(this, "Impossible to create temporary directory");
                return;
            }

            // This check comes after UserParam.xml has been written and temp has been created, so
            // both happen even when no country format is selected.
            if (comboBoxSaftFormat.SelectedIndex == -1)
            {
                MessageBoxEx.Show(this, "Please select a country format");
                return;
            }

            // The progress bar and label are shown and the inputs disabled before setup. Every
            // setup failure path below reverses these three steps.
            ProgressBar.Show();
            LabelExporting.Text = "";
            LabelExporting.Show();
            EnableControl(false);

            try
            {
                string strCompanyName = "";
                strCompanyName = comboBoxCompany.Text;

                // The name is "yyyy-MM-dd_<company>_<format>" plus CConstants.XML_EXTENSION. It is
                // appended straight to the export directory, so that text has to end with a
                // backslash, as buttonExportDirectory_Click ensures; a typed one gets it here.
                if (!textBoxExportDirectory.Text.EndsWith(@"\"))
                {
                    textBoxExportDirectory.Text = textBoxExportDirectory.Text + @"\";
                }
                string strXMLFile = string.Format("{0:yyyy-MM-dd}", DateTime.Now) + "_" + strCompanyName.Trim() +
                                    "_" + comboBoxSaftFormat.Items[comboBoxSaftFormat.SelectedIndex].ToString().Trim() + CConstants.XML_EXTENSION;

                // The error file uses the same date, company and format prefix as the main file.
                // It ends in "_ERROR.xml" and is written to the same directory.
                string strXMLErrorFile = string.Format("{0:yyyy-MM-dd}", DateTime.Now) + "_" + strCompanyName.Trim() +
                                         "_" + comboBoxSaftFormat.Items[comboBoxSaftFormat.SelectedIndex].ToString().Trim() + "_ERROR.xml";

                // The year passed is the text of the financial selection when Fiscal Year is
                // checked. Otherwise it is the civil-year selection, including when neither radio
                // button is checked. radioBtnCivilYear.Checked is passed alongside it, and this
                // form is passed so the export can reach its controls.
                m_xmlSaft = new SafTXML(textBoxExportDirectory.Text + strXMLFile,
                                       textBoxExportDirectory.Text + strXMLErrorFile,
                                        txtLogin.Text,
                                        txtPwd.Text,
                                        strCompanyName,
                                        radioBtnFiscalYear.Checked == true ? ComboBoxFinancial.GetItemText(comboBoxFinancial.SelectedItem) : comboBoxYear.GetItemText(comboBoxYear.SelectedItem),
                                        radioBtnCivilYear.Checked,
                                        strExePath + "\\temp", this);

                //load SAF-T file structure
                m_xmlSaft.LoadSaftTTypeXML(strExePath + "\\SAFTTypes.xml");

                //set countrycode
                string strCountryCode = m_listSaftXMLFiles[comboBoxSaftFormat.SelectedIndex];
                // The path is cut at its last CConstants.DOT, then only the text after the last
                // underscore is kept. If either separator is missing, the string stays as it was
                // at that stage.
                int idxSeparator = strCountryCode.LastIndexOf(CConstants.DOT);
                if (idxSeparator != -1)
                {
                    strCountryCode = strCountryCode.Substring(0, idxSeparator);
                    idxSeparator = strCountryCode.LastIndexOf("_");
                    if (idxSeparator != -1)
                    {
                        strCountryCode = strCountryCode.Substring(idxSeparator + 1);
                    }
                }

                m_xmlSaft.CountryCode = strCountryCode;
                // The parameters file is always Parameters.xml in the executable's directory.
                m_xmlSaft.ParametersPath = strExePath + "\\Parameters.xml";
            }
            catch (FileNotFoundException fe)
            {
                // A setup failure is logged and shown, and the export does not start.
                Log.LogTime(fe.Message);
                ProgressBar.Hide();
                LabelExporting.Hide();
                EnableControl(true);
                MessageBoxEx.Show(this, fe.Message);
                return;
            }
            catch (Exception ex)
            {
                // Any other setup failure restores the form in the same way and shows the message,
                // but does not log it.
                ProgressBar.Hide();
                LabelExporting.Hide();
                EnableControl(true);
                MessageBoxEx.Show(this, ex.Message);
                return;
            }
            //load xml structure from xml file to export

            m_xmlSaft.LoadFAIAXML(m_listSaftXMLFiles[comboBoxSaftFormat.SelectedIndex]);
            // Start returns at once and the click handler ends. Nothing in this method re-enables
            // the controls when the thread finishes.
            m_Thread = new Thread(new ThreadStart(m_xmlSaft.WriteSaftResult));
            m_Thread.Start();
        }

        /// <summary>
        /// When called from a thread other than the control's owner, Invoke re-runs this method on
        /// the owner thread and blocks until it returns. The control is then hidden there.
        /// </summary>
        public static void HideControl(Control ctrl)
        {
            if (ctrl.InvokeRequired)
            {
                HideControlDelegate d = new HideControlDelegate(HideControl);
                ctrl.Invoke(d, new object[] { ctrl });
            }
            else
            {
                ctrl.Hide();
            }
        }

        /// <summary>
        /// This follows the same marshalling pattern as HideControl, but sets Enabled instead.
        /// </summary>
        public static void EnableControl(Control ctrl, bool bSet)
        {
            if (ctrl.InvokeRequired)
            {
                EnableControlDelegate d = new EnableControlDelegate(EnableControl);
                ctrl.Invoke(d, new object[] { ctrl, bSet });
            }
            else
            {
                ctrl.Enabled = bSet;
            }
        }

        /// <summary>
        /// This overload must be called on the UI thread. With true, only the year combo that
        /// matches the checked radio button is enabled. textBoxExportDirectory, which starts
        /// disabled in the designer, is enabled here by true. DoEvents lets the new state paint
        /// before the caller continues.
        /// </summary>
        public void EnableControl(bool bSet)
        {
            comboBoxCompany.Enabled = bSet;
            txtLogin.Enabled = bSet;
            txtPwd.Enabled = bSet;
            button1.Enabled = bSet;
            radioBtnCivilYear.Enabled = bSet;
            radioBtnFiscalYear.Enabled = bSet;
            comboBoxYear.Enabled = (bSet == true && radioBtnCivilYear.Checked == true);
           
            comboBoxFinancial.Enabled = (bSet == true && radioBtnFiscalYear.Checked == true);  ;
            comboBoxSaftFormat.Enabled = bSet;
            textBoxExportDirectory.Enabled = bSet;
            buttonExportDirectory.Enabled = bSet;

            labelCompany.Enabled = bSet;
            labelCountry.Enabled = bSet;
            labelExportDirectory.Enabled = bSet;
            labelLogin.Enabled = bSet;
            LabelPassword.Enabled = bSet;
            LabelMessage.Enabled = bSet;

            Application.DoEvents();
        }

        /// <summary>
        /// valParams is {maximum, minimum, value}. The value is clamped to the maximum before
        /// marshalling, and the caller's array is changed in place. For example, {100, 0, 130}
        /// becomes {100, 0, 100}. A null array, a length other than 3, or a control that is not a
        /// ProgressBar changes nothing.
        /// </summary>
        public static void SetProgress(Control ctrl, int[] valParams)
        {
            if (valParams != null && valParams.Length == 3)
            {
                if (valParams[0] < valParams[2])
                {
                    valParams[2] = valParams[0];
                }
            }

            if (ctrl.InvokeRequired)
            {
                SetProgressDelegate d = new SetProgressDelegate(SetProgress);
                ctrl.Invoke(d, new object[] { ctrl, valParams });
            }
            else
            {
                ProgressBar pgb = ctrl as ProgressBar;
                if (pgb != null && valParams != null && valParams.Length == 3)
                {
                    pgb.Maximum = valParams[0];
                    pgb.Minimum = valParams[1];
                    pgb.Value = valParams[2];
                }
            }
        }

        /// <summary>
        /// PerformStep adds the bar's Step. The designer does not set Step, so the ProgressBar
        /// default applies.
        /// </summary>
        public static void StepProgress(Control ctrl)
        {
            if (ctrl.InvokeRequired)
            {
                StepProgressDelegate d = new StepProgressDelegate(StepProgress);
                ctrl.Invoke(d, new object[] { ctrl });
            }
            else
            {
                ProgressBar pgb = ctrl as ProgressBar;
                if (pgb != null)
                {
                    pgb.PerformStep();
                }
            }
        }

        /// <summary>
        /// This sets Text on any control, after marshalling to the owner thread when needed.
        /// </summary>
        public static void SetLabelProgress(Control ctrl, string strVal)
        {
            if (ctrl.InvokeRequired)
            {
                SetLabelProgressDelegate d = new SetLabelProgressDelegate(SetLabelProgress);
                ctrl.Invoke(d, new object[] { ctrl, strVal });
            }
            else
            {
                ctrl.Text = strVal;
            }
        }

        /// <summary>
        /// Off the UI thread, the dialog runs through Invoke and its DialogResult is returned; a
        /// null result becomes Cancel. On the UI thread, owner is cast to Form1, so it must be one
        /// there.
        /// </summary>
        public static DialogResult ShowMessageDlg(Control owner, string text, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            if (owner.InvokeRequired)
            {
                ShowMessageDlgDelegate d = new ShowMessageDlgDelegate(ShowMessageDlg);
                object re = owner.Invoke(d, new object[] { owner, text, caption, buttons });
                if (re != null)
                {
                    return (DialogResult)re;
                }
                else
                    return DialogResult.Cancel;
            }
            else
            {
                return MessageBoxEx.Show((Form1)owner, text, caption, buttons);
            }

        }

        /// <summary>
        /// Changing the login drops the company and financial bindings built with the old
        /// credentials. CompanyDropDown and the company selection fill them again.
        /// </summary>
        private void LoginLostFocus(object sender, EventArgs e)
        {
            ComboBoxCompany.DataSource = null;
            ComboBoxFinancial.DataSource = null;
        }

        /// <summary>
        /// This does the same as LoginLostFocus, for the password box.
        /// </summary>
        private void PwdLostFocus(object sender, EventArgs e)
        {
            ComboBoxCompany.DataSource = null;
            comboBoxFinancial.DataSource = null;
        }

        /// <summary>
        /// The lists are filled only when a login is typed, the selected company name is not empty
        /// and Login succeeds. A failed Login shows nothing. openFolder returning 0 means success;
        /// any other value shows the API's last error only if it is not blank. FindStringExact
        /// returns -1 when no country item matches, which clears the country selection. closeFolder
        /// runs after both outcomes.
        /// </summary>
        private void CompanyComboboxSelectChanged(object sender, EventArgs e)
        {
            if (m_bInitCompany == true)
                return;

            comboBoxFinancial.DataSource = null;

            if (txtLogin.Text != "")
            {
                string strCompanyName = comboBoxCompany.GetItemText(comboBoxCompany.SelectedItem);

                if (strCompanyName != "")
                {
                    if (mWBC.Login(txtLogin.Text, txtPwd.Text))
                    {
                        short nRet = mWBC.openFolder(strCompanyName);
                        if (nRet != 0)
                        {
                            if (mWBC.getLastErrorMessage().Trim() != "")
                            {
                                MessageBox.Show(mWBC.getLastErrorMessage());
                            }
                        }
                        else
                        {
                            var sourceFinancial = new BindingSource();
                            sourceFinancial.DataSource = mWBC.getFinancialList();
                            comboBoxFinancial.DataSource = sourceFinancial;

                            var sourceYear = new BindingSource();
                            sourceYear.DataSource = mWBC.getCivilYear();
                            comboBoxYear.DataSource = sourceYear;

                            string strCountryFormat = mWBC.getCountryForCurrenCompany();
                            comboBoxSaftFormat.SelectedIndex = comboBoxSaftFormat.FindStringExact(strCountryFormat);
                        }

                        mWBC.closeFolder();
                    }
                }
            }

        }

        /// <summary>
        /// The form closes even if the user answers No. Only the worker stop request depends on a
        /// Yes.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (m_Thread != null && m_Thread.IsAlive && m_xmlSaft != null)
            {
                if (MessageBoxEx.Show(this, "Do you want to stop ?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The worker is asked to stop through STOPTHREAD and given up to 120000 ms (2
                    // minutes). The log and the form are closed whether or not it finished. Messages
                    // are handled while waiting, so a call the worker makes on the form goes through.
                    m_xmlSaft.STOPTHREAD = true;
                    // Join returns true as soon as the thread ends, which ends the loop early.
                    // Each pass waits 100 ms, for at most 1200 passes.
                    for (int nWait = 0; nWait < 1200 && !m_Thread.Join(100); ++nWait)
                        Application.DoEvents();
                }
            }
            Log.CloseFile();
            Close();
        }

        #region getter setter

        /// <summary>
        /// These instance methods do no marshalling or clamping. Callers must be on the UI thread
        /// and keep nMin &lt;= nVal &lt;= nMax, or ProgressBar.Value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetProgress(int nMax, int nMin, int nVal)
        {
            progressBar.Maximum = nMax;
            progressBar.Minimum = nMin;
            progressBar.Value = nVal;
        }

        public void StepProgress()
        {
            progressBar.PerformStep();
        }

        public void SetProgressLabel(string strVal)
        {
            LabelExporting.Text = strVal;
        }

        /// <summary>
        /// The properties in this region return or replace the backing field only. A setter does
        /// not swap the control inside Controls, and the old control keeps its event wiring.
        /// </summary>
        public Button Button1
        {
            get
            {
                return button1;
            }

            set
            {
                button1 = value;
            }
        }

        public Label LabelLogin
        {
            get
            {
                return labelLogin;
            }

            set
            {
                labelLogin = value;
            }
        }

        public TextBox TxtLogin
        {
            get
            {
                return txtLogin;
            }

            set
            {
                txtLogin = value;
            }
        }

        public Label LabelPassword
        {
            get
            {
                return labelPassword;
            }

            set
            {
                labelPassword = value;
            }
        }

        public TextBox TxtPwd
        {
            get
            {
                return txtPwd;
            }

            set
            {
                txtPwd = value;
            }
        }

        public ComboBox ComboBoxFinancial
        {
            get
            {
                return comboBoxFinancial;
            }

            set
            {
                comboBoxFinancial = value;
            }
        }

        public Label LabelCompany
        {
            get
            {
                return labelCompany;
            }

            set
            {
                labelCompany = value;
            }
        }

        public ComboBox ComboBoxCompany
        {
            get
            {
                return comboBoxCompany;
            }

            set
            {
                comboBoxCompany = value;
            }
        }

        public Button Button2
        {
            get
            {
                return button2;
            }

            set
            {
                button2 = value;
            }
        }

        public ProgressBar ProgressBar
        {
            get
            {
                return progressBar;
            }

            set
            {
                progressBar = value;
            }
        }

        public Label LabelExporting
        {
            get
            {
                return labelExporting;
            }

            set
            {
                labelExporting = value;
            }
        }

        public RadioButton RadioBtnCivilYear
        {
            get
            {
                return radioBtnCivilYear;
            }

            set
            {
                radioBtnCivilYear = value;
            }
        }

        public RadioButton RadioBtnFiscalYear
        {
            get
            {
                return radioBtnFiscalYear;
            }

            set
            {
                radioBtnFiscalYear = value;
            }
        }

        public ComboBox ComboBoxYear
        {
            get
            {
                return comboBoxYear;
            }

            set
            {
                comboBoxYear = value;
            }
        }

        public Label LabelCountry
        {
            get
            {
                return labelCountry;
            }

            set
            {
                labelCountry = value;
            }
        }

        /// <summary>
        /// This exposes the same comboBoxSaftFormat field as ComboBoxSaftFormat further down.
        /// </summary>
        public ComboBox ComboBoxSaftFormat1
        {
            get
            {
                return comboBoxSaftFormat;
            }

            set
            {
                comboBoxSaftFormat = value;
            }
        }

        public Button ButtonExportDirectory
        {
            get
            {
                return buttonExportDirectory;
            }

            set
            {
                buttonExportDirectory = value;
            }
        }

        public Label LabelExportDirectory
        {
            get
            {
                return labelExportDirectory;
            }

            set
            {
                labelExportDirectory = value;
            }
        }

        public Label LabelMessage
        {
            get
            {
                return labelMessage;
            }

            set
            {
                labelMessage = value;
            }
        }

        public TextBox TextBoxExportDirectory
        {
            get
            {
                return textBoxExportDirectory;
            }

            set
            {
                textBoxExportDirectory = value;
            }
        }

        public ComboBox ComboBoxSaftFormat
        {
            get
            {
                return comboBoxSaftFormat;
            }

            set
            {
                comboBoxSaftFormat = value;
            }
        }

        #endregion

        /// <summary>
        /// This runs whenever Checked changes in either direction and does not read Checked. It
        /// just enables the civil-year combo and disables the financial one.
        /// </summary>
        private void radioBtnCivilYear_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxFinancial.Enabled = false;
            comboBoxYear.Enabled = true;
        }

        private void radioBtnFiscalYear_CheckedChanged(object sender, EventArgs e)
        {
            // This mirrors radioBtnCivilYear_CheckedChanged, enabling the financial-year combo
            // instead.
            comboBoxFinancial.Enabled = true;
            comboBoxYear.Enabled = false;
        }

        /// <summary>
        /// The trailing backslash lets button1_Click append file names to this text directly.
        /// Cancelling the dialog leaves the current text unchanged.
        /// </summary>
        private void buttonExportDirectory_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            DialogResult result = folderDlg.ShowDialog();

            if (result == DialogResult.OK)
            {
                textBoxExportDirectory.Text = folderDlg.SelectedPath;
                if (!textBoxExportDirectory.Text.EndsWith(@"\"))
                {
                    textBoxExportDirectory.Text = textBoxExportDirectory.Text + @"\";
                }
            }
        }

        /// <summary>
        /// This overwrites UserParam.xml in the application directory as ISO-8859-15. The file
        /// holds a Parameters root with a single LastExportedDirectory element containing the path.
        /// Exceptions propagate to the catches in button1_Click.
        /// </summary>
        public void WriteParamToXML(string strAppPath, string strExportedPath)
        {

            if (!strAppPath.EndsWith(CConstants.BACK_SLASH))
            {
                strAppPath = strAppPath + CConstants.BACK_SLASH;
            }

            strAppPath = strAppPath + "UserParam.xml";

            XmlTextWriter textWriter = new XmlTextWriter(strAppPath, System.Text.Encoding.GetEncoding("ISO-8859-15"));
            textWriter.WriteStartDocument(false);
            textWriter.WriteStartElement("Parameters");
            textWriter.WriteStartElement("LastExportedDirectory");
            textWriter.WriteValue(strExportedPath);
            textWriter.WriteEndElement();
            textWriter.WriteEndElement();
            textWriter.WriteEndDocument();

            textWriter.Flush();
            textWriter.Close();
        }

        /// <summary>
        /// Only the children of top-level nodes are scanned. If LastExportedDirectory appears more
        /// than once, the last one wins. A missing file returns silently, but Load exceptions are
        /// not caught here and so reach the constructor.
        /// </summary>
        public void LoadParamInXML(string strAppPath)
        {
            if (!strAppPath.EndsWith(CConstants.BACK_SLASH))
            {
                strAppPath = strAppPath + CConstants.BACK_SLASH;
            }

            strAppPath = strAppPath + "UserParam.xml";

            if (!File.Exists(strAppPath))
            {
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(strAppPath);

            for (int i = 0; i < xmlDoc.ChildNodes.Count; i++)
            {
                XmlNode node = xmlDoc.ChildNodes[i];

                if (node.HasChildNodes)
                {
                    for (int j = 0; j < node.ChildNodes.Count; j++)
                    {
                        if (node.ChildNodes[j].Name.CompareTo("LastExportedDirectory") == 0)
                        {
                            textBoxExportDirectory.Text = node.ChildNodes[j].InnerText;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The company list is rebuilt every time the drop-down opens, with m_bInitCompany set
        /// around the rebinding. If the login text is empty or Login fails, the existing list is
        /// left unchanged.
        /// </summary>
        private void CompanyDropDown(object sender, EventArgs e)
        {
            if (txtLogin.Text != "")
            {
                if (mWBC.Login(txtLogin.Text, txtPwd.Text))
                {
                    m_bInitCompany = true;
                    var sourceCompany = new BindingSource();
                    sourceCompany.DataSource = mWBC.getAccountingFolderList();
                    comboBoxCompany.DataSource = sourceCompany;
                    m_bInitCompany = false;
                }
            }
        }

        /// <summary>
        /// This is the same sequence as CompanyComboboxSelectChanged, except the typed text is used
        /// when nothing is selected, and the name is trimmed. An openFolder failure always shows
        /// the last error message here, even when it is blank.
        /// </summary>
        private void CompanyLeaveFocus(object sender, EventArgs e)
        {
            if (m_bInitCompany == true)
                return;
            
            comboBoxFinancial.DataSource = null;

            if (txtLogin.Text != "")
            {
                string strCompanyName = CConstants.EMPTY_STRING;

                if (comboBoxCompany.SelectedItem != null)
                {
                    strCompanyName = comboBoxCompany.GetItemText(comboBoxCompany.SelectedItem);
                }
                else
                {
                    strCompanyName = ComboBoxCompany.Text;
                }
                strCompanyName = strCompanyName.Trim();

                if (strCompanyName != CConstants.EMPTY_STRING)
                {
                    if (mWBC.Login(txtLogin.Text, txtPwd.Text))
                    {
                        short nRet = mWBC.openFolder(strCompanyName);
                        if (nRet != 0)
                        {
                            MessageBox.Show(mWBC.getLastErrorMessage());
                        }
                        else
                        {
                            var sourceFinancial = new BindingSource();
                            sourceFinancial.DataSource = mWBC.getFinancialList();
                            comboBoxFinancial.DataSource = sourceFinancial;

                            var sourceYear = new BindingSource();
                            sourceYear.DataSource = mWBC.getCivilYear();
                            comboBoxYear.DataSource = sourceYear;

                            string strCountryFormat = mWBC.getCountryForCurrenCompany();
                            comboBoxSaftFormat.SelectedIndex = comboBoxSaftFormat.FindStringExact(strCountryFormat);
                        }
                        mWBC.closeFolder();
                    }
                }
            }
        }

        /// <summary>
        /// Only ASCII 'a' to 'z' are uppercased as they are typed. Every other character passes
        /// through unchanged.
        /// </summary>
        private void comboboxkeypress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a') && (e.KeyChar <= 'z'))
                e.KeyChar = Convert.ToChar(e.KeyChar.ToString().ToUpper());
            else
                return;
        }

        /// <summary>
        /// The form drops its reference to the API object when it closes.
        /// </summary>
        private void Form_Closed(object sender, FormClosedEventArgs e)
        {
            mWBC = null;
        }
    }
}
