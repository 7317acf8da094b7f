/*
 * Turns the text files in a chosen folder into .tmp database targets, each started from a .gen
 * template in a second folder. The constructor fills the model from the folders saved in the
 * shared parameters and lists the *.txt file names. The two folder buttons refresh the model and
 * save each choice back. Convert can first purge old .tmp files. It then copies each template onto
 * its target once and imports every listed text file into that target. Finally it can move the
 * targets to the working directory, saves both folders and closes.
 */
using ApoUtilities;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WbLinkInterfaceNet8.Helpers;
using WbLinkInterfaceNet8.Interface;
using WbLinkInterfaceNet8.Model;

namespace WbLinkInterfaceNet8.View.Popup
{
    /// <summary>
    /// Logique d'interaction pour TransformCubicPopup.xaml
    /// </summary>
    public partial class TransformCubicPopup : Window, IWBTranslate
    {
        internal ParamPropertie Parameters { get; set; }
        internal TransformCubicModel TransformCubicModelParam { get; set; }
        public ApoClass Apo { get; set; }
        internal TransformCubicPopup(ParamPropertie param)
        {
            Parameters = param;
            Apo = new ApoClass();
            TransformCubicModelParam = new TransformCubicModel();
            // The data context is set before the markup loads, so bindings resolve against the
            // model from the start.
            DataContext = TransformCubicModelParam;
            InitializeComponent();
            ResourceHelpers.SetLanguageText(this.TransformCubicGrid, Parameters.CultureInfoUsed);
            // The folders from the last conversion prefill the model. A blank text folder leaves
            // RepList untouched.
            TransformCubicModelParam.RepGen = Parameters.CbGen;
            TransformCubicModelParam.RepTxt = Parameters.CbTxt;
            if (!String.IsNullOrWhiteSpace(Parameters.CbTxt))
            {
                if (Directory.Exists(Parameters.CbTxt))
                {
                    // Only bare file names are kept. Every later use joins RepTxt, a backslash and
                    // the name, e.g. C:\Data plus A.txt gives C:\Data\A.txt.
                    TransformCubicModelParam.RepList = Directory.GetFiles(TransformCubicModelParam.RepTxt, "*.txt")
                        .Select(f => Path.GetFileName(f)).ToList();
                }
                else
                {
                    // A saved text folder that no longer exists only shows an error box. The
                    // window still opens.
                    CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("mbErrorDirectory",
                        Parameters.CultureInfoUsed), "Error");
                }
            }
        }

        #region IWBTranslate Methods

        public string GetText(string key)
        {
            return ResourceHelpers.GetLanguageText(key, Parameters.CultureInfoUsed);
        }

        public void UpdateLanguage()
        {
            ResourceHelpers.SetLanguageText(this.TransformCubicGrid, Parameters.CultureInfoUsed);
        }

        #endregion

        #region UI Events

        /// <summary>
        /// Any exception from file access or the import is caught and only logged. A failure
        /// part-way leaves the targets already written in place and keeps the window open.
        /// </summary>
        private void bConvert_Click(object sender, RoutedEventArgs e)
        {
            string genName;
            string txtName = "";
            List<string> converted = new List<string>();
            try
            {
                // With no listed text files nothing happens and no message is shown.
                if (TransformCubicModelParam.RepList.Count > 0)
                {
                    if (!String.IsNullOrWhiteSpace(TransformCubicModelParam.RepGen)
                    && !String.IsNullOrWhiteSpace(TransformCubicModelParam.RepTxt))
                    {
                        // Leftover .tmp files can be deleted after a Yes. On No they stay, but any
                        // target named again in this run is still overwritten by the template copy
                        // below.
                        if (Directory.EnumerateFiles(TransformCubicModelParam.RepTxt, "*.tmp").Any())
                        {
                            List<string> filesTmp = Directory.GetFiles(TransformCubicModelParam.RepTxt, "*.tmp")
                                .Select(f => Path.GetFileName(f)).ToList();
                            if (CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("mbExist",
                                Parameters.CultureInfoUsed), "Question", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                foreach (string tmp in filesTmp)
                                {
                                    File.Delete(TransformCubicModelParam.RepTxt + "\\" + tmp);
                                }
                            }
                        }

                        foreach (string item in TransformCubicModelParam.RepList)
                        {
                            // SCLI.gen to cover two case foreach CPTCSF,CPTSCF and CPTSC
                            if (item.ToUpper().StartsWith("CPTSCF")
                                || item.ToUpper().StartsWith("CPTSC")
                                || item.ToUpper().StartsWith("CPTSF"))
                            {
                                genName = "SCLI.gen";
                                txtName = "CPTSC01.tmp";
                            }
                            else
                            {
                                genName = Path.ChangeExtension(item, ".gen");
                                txtName = Path.ChangeExtension(item, ".tmp");
                                // The template name drops the last six characters of the file
                                // name. For example, ABCD01.txt (length 10) gives ABCD.gen, with
                                // target ABCD01.tmp. A name shorter than six characters makes
                                // Remove throw, which ends the run in the catch.
                                genName = item.Remove(item.Length - 6) + ".gen";
                                // An empty target is created first. For a target not yet converted
                                // in this run, the template copy then overwrites it.
                                File.Create(TransformCubicModelParam.RepTxt + "\\" + txtName).Close();
                            }

                            // The template is copied over the target once in a run, so each target
                            // starts from the template's structure and the CPTSC and CPTSF files,
                            // which share one target, are all added to it.
                            if (!converted.Contains(txtName))
                            {
                                // A missing template file throws and stops the whole run.
                                File.Copy(TransformCubicModelParam.RepGen + "\\" + genName,
                                    TransformCubicModelParam.RepTxt + "\\" + txtName, true);
                            }
                            // The shared CPTSC01.tmp target can be added several times, so the
                            // move step uses Distinct.
                            converted.Add(txtName);

                            // Read the line of the text file whose name has been provided
                            StreamReader st = new StreamReader(File.Open(TransformCubicModelParam.RepTxt + "\\" + item, FileMode.Open, FileAccess.Read));
                            // Only the first line is read, and only to choose the import mode. An
                            // empty file gives null and gets no import, but its target already
                            // holds the template copy.
                            string firstLine = st.ReadLine();
                            st.Close();
                            if (firstLine != null)
                            {
                                // Mode 21 is used when the first line starts with a double quote,
                                // mode 22 otherwise. Both write into the same target.
                                if (firstLine.StartsWith("\""))
                                {
                                    // convert txt to dbf
                                    Apo.ImportToDBF(21, TransformCubicModelParam.RepTxt + "\\" + item, TransformCubicModelParam.RepTxt + "\\" + txtName);
                                }
                                else
                                {
                                    // convert txt to dbf
                                    Apo.ImportToDBF(22, TransformCubicModelParam.RepTxt + "\\" + item, TransformCubicModelParam.RepTxt + "\\" + txtName);
                                }
                            }
                        }

                        // Copy file and delete
                        if (!String.IsNullOrWhiteSpace(Parameters.WorkingDirectory)
                            && !String.Equals(TransformCubicModelParam.RepTxt.Trim(), Parameters.WorkingDirectory.Trim(),
                            StringComparison.OrdinalIgnoreCase))
                        {
                            // The move is offered only when a working directory is set and differs
                            // from the text folder, compared trimmed and ignoring case. On Yes
                            // each target is copied with overwrite, then deleted from the text
                            // folder.
                            if (CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("mbMoove", Parameters.CultureInfoUsed),
                                "Question", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                foreach (string tmp in converted.Distinct())
                                {
                                    File.Copy(TransformCubicModelParam.RepTxt + "\\" + tmp, Parameters.WorkingDirectory + "\\" + tmp, true);
                                    File.Delete(TransformCubicModelParam.RepTxt + "\\" + tmp);
                                }
                            }
                        }

                        // The success message, saving the folders and closing are reached only
                        // when no exception was thrown.
                        CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("mbOk",
                            Parameters.CultureInfoUsed), "Information");

                        // Saving the folders lets the next opening of this popup prefill them.
                        Parameters.CbGen = TransformCubicModelParam.RepGen;
                        Parameters.CbTxt = TransformCubicModelParam.RepTxt;

                        this.Close();
                    }
                    else
                    {
                        // Shown when either folder is blank. The window stays open for a new
                        // choice.
                        CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("mbErrorRep",
                            Parameters.CultureInfoUsed), "Error");
                    }
                }
            }
            catch (Exception)
            {
                Parameters.LogMessage("Error during cubic conversion");
            }
        }

        private void bRepGen_Click(object sender, RoutedEventArgs e)
        {
            OpenFolderDialog openFolderDialog = new OpenFolderDialog();
            // Cancelling keeps the previous template folder. Unlike the text-folder button, no
            // files are listed here.
            if (openFolderDialog.ShowDialog() == true)
            {
                TransformCubicModelParam.RepGen = openFolderDialog.FolderName;
                Parameters.CbGen = TransformCubicModelParam.RepGen;
            }
        }

        private void bTxtFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFolderDialog openFolderDialog = new OpenFolderDialog();
            if (openFolderDialog.ShowDialog() == true)
            {
                TransformCubicModelParam.RepTxt = openFolderDialog.FolderName;
                // The list is rebuilt from the new folder and replaces any earlier one, so Convert
                // works on the *.txt files present when the folder was picked.
                TransformCubicModelParam.RepList = Directory.GetFiles(TransformCubicModelParam.RepTxt, "*.txt")
                    .Select(f => Path.GetFileName(f)).ToList();
                Parameters.CbTxt = TransformCubicModelParam.RepTxt;
            }
        }

        #endregion
    }
}
