using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WbLinkInterfaceNet8.Helpers;
using WbLinkInterfaceNet8.Interface;
using WbLinkInterfaceNet8.Model;
using FensaRia;

namespace WbLinkInterfaceNet8.View.Popup
{
    /// <summary>
    /// Logique d'interaction pour ResolutionWindow.xaml
    /// </summary>
    public partial class ResolutionWindow : Window, IWBTranslate
    {
        public List<string> ListResolutionCode { get; set; }
        public List<Error_Warning> ListErrorAndWarning { get; set; }
        public Dictionary<string, List<string>> DicoErrFile { get; set; }
        internal ParamPropertie Parameters { get; set; }
        internal ResolutionWindow(ParamPropertie param)
        {
            InitializeComponent();
            // Set the parameter object
            Parameters = param;

            // List of all error code need by my fonction to take the correct resolution code
            ListResolutionCode = new()
            {
                "ACC_MISS",
                "ACC_MOD",
                "TAB_MOD",
                "MEM_DIFF",
                "SEQ_RUPT",
                "DOC_NUM",
                "SAM_FIL",
                "OUT_DAT",
                "ANF_MOD",
                "ACN_MISS",
                "DOC_ANA",
                "CUR_ERR",
                "PER_CLO",
                "LANG_ERR",
                "FILE_REV",
                "OUT_BKY",
                "ZON_GLA",
                "VAT_LOCK"
            };

            // List of my object Error_Warning for the resolution in the popup
            ListErrorAndWarning = new List<Error_Warning>();

            // Set the data for the UI
            DataContext = ListErrorAndWarning;

            // Sorting here orders the rows alphabetically by code, because rows are added in this
            // list's order.
            ListResolutionCode = ListResolutionCode.OrderBy(x => x).ToList();
            // Dictionary for the different file type
            DicoErrFile = new Dictionary<string, List<string>>()
            {
                { "ACC_MISS",new List<string>{"ACF,ACT"}},
                { "ACC_MOD",new List<string>{"ACF,CSF"}},
                { "TAB_MOD",new List<string>{"ACF,CSF,OTHER"}},
                { "MEM_DIFF",new List<string>{"CSF"}},
                { "SEQ_RUPT",new List<string>{"ACT"}},
                { "DOC_NUM",new List<string>{"ACT"}},
                { "SAM_FIL",new List<string>{"ACT"}},
                { "OUT_DAT",new List<string>{"ACT"}},
                { "ANF_MOD",new List<string>{"ANF"}},
                { "ACN_MISS",new List<string>{"ANT"}},
                { "DOC_ANA",new List<string>{"ANT"}},
                { "CUR_ERR",new List<string>{"OTHER"}},
                { "PER_CLO",new List<string>{"OTHER PARAM"}},
                { "LANG_ERR",new List<string>{"OTHER PARAM"}},
                { "FILE_REV",new List<string>{"OTHER PARAM"}},
                { "OUT_BKY",new List<string>{"ACT"}},
                { "ZON_GLA",new List<string>{"ANT"}},
                { "VAT_LOCK",new List<string>{"ACT"}},
            };

            // The converter maps each row's Name to its file types. It gets the dictionary before
            // any row binds, so the file-type column is filled on first display.
            DictionaryValueConverter dic = (DictionaryValueConverter)Resources["DictionaryValueConverter"];
            dic.Dictionary = DicoErrFile;
            // Set the language for the UI
            ResourceHelpers.SetLanguageText(this.ResolutionPopupGrid, Parameters.CultureInfoUsed);

            // Loop in all code for the import
            foreach (string code in ListResolutionCode)
            {
                // A code whose lookup throws gets no row, and the remaining codes still load.
                try
                {
                    // return the message from the code
                    string name = code;
                    // return the description from the code
                    string message = Parameters.Wb.Import.ErrorCodes.Item(name).Description != null
                        ? Parameters.Wb.Import.ErrorCodes.Item(name).Description.Trim()
                        : ResourceHelpers.GetLanguageText("msgNoData", Parameters.CultureInfoUsed);
                    // the resolution
                    int resolution = Parameters.Wb.Import.ErrorCodes.Item(name).GetResolution;
                    // list of resolution
                    List<string> listResolution = new List<string>();
                    // the index of the selected item for the combo box
                    int selectedIdx = 0;

                    // String array of resolution to transform in index
                    string[] tabResolution = Parameters.Wb.Import.ErrorCodes.Item(name.Trim()).AllowableActions
                        .Split(',');

                    // For each resolution, retrieve the correct index
                    foreach (string solution in tabResolution)
                    {
                        // Each action is tagged with its number, e.g. "wbAccept,wbIgnore" gives
                        // "wbAccept_1", "wbIgnore_4". This lets the stored resolution be matched
                        // to a position. An unknown action gets "_-1".
                        selectedIdx = ReturnErrorIdx(solution);
                        // this is used for the combobox to select the correct index and to remove the to resolve afterwards
                        listResolution.Add(solution + "_" + selectedIdx);
                    }

                    // Add the to resolve value and remove it for the next iteration
                    listResolution.Add("To Resolve" + "_0");

                    // Retrieve the value of the selected index set in the app
                    selectedIdx = listResolution.IndexOf(listResolution
                        .Where(x => x.Contains("_" + resolution)).FirstOrDefault());

                    // Remove the _0,_1,_2 character after the word
                    foreach (string item in listResolution.ToList())
                    {
                        // Iterating a copy lets the entries be rewritten in place. For example,
                        // "wbIgnore_4" becomes "wbIgnore", so the combo shows bare names.
                        int index = listResolution.IndexOf(item);
                        listResolution[index] = ReplaceEndOfString(item, '_', "");
                    }

                    // Add the information in my object
                    ListErrorAndWarning.Add(new Error_Warning()
                    {
                        Message = message,
                        Name = name,
                        Resolution = listResolution,
                        IsEnabled = true,
                        SelectedIndex = selectedIdx,
                        TypeError = (int)Error_Warning.Type.Warning,
                    });
                }
                catch
                { }
            }
        }

        #region Private Method
        /// <summary>
        /// Case-insensitive match from action name to number. These numbers are both the suffixes
        /// used above and the values cast to TypeSolution, so the two must stay in step. Any other
        /// text gives -1.
        /// </summary>
        private int ReturnErrorIdx(string txtSoluce)
        {
            switch (txtSoluce.ToUpper())
            {
                case "WBTORESOLVE":
                case "TO RESOLVE":
                    return (int)TypeSolution.wbToResolve;
                case "WBACCEPT":
                    return (int)TypeSolution.wbAccept;
                case "WBREPLACE":
                    return (int)TypeSolution.wbReplace;
                case "WBBLANKRECORD":
                    return (int)TypeSolution.wbBlankRecord;
                case "WBIGNORE":
                    return (int)TypeSolution.wbIgnore;
                case "WBDONTCOPY":
                    return (int)TypeSolution.WbDontCopy;
                case "WBERASEALL":
                    return (int)TypeSolution.wbEraseAll;
                case "WBINFORMATION":
                    return (int)TypeSolution.wbInformation;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// return the string before the caracter, if caracter return -1 return input
        /// </summary>
        /// <param name="input">string</param>
        /// <param name="character">caracter to litter</param>
        /// <param name="replacement">the string after the split</param>
        /// <returns></returns>
        private string ReplaceEndOfString(string input, char character, string replacement)
        {
            // Cuts at the first occurrence only, so an action name that itself contains the
            // character would be cut short.
            int index = input.IndexOf(character);
            if (index >= 0)
            {
                return input.Substring(0, index) + replacement;
            }
            else
            {
                return input;
            }
        }
        #endregion

        #region UI Events

        /// <summary>
        /// Setting SelectedIndex through the binding also raises this event, so loading a row
        /// writes its resolution back once.
        /// </summary>
        private void CmbResolution_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox? combo = sender as ComboBox;
            if (combo != null)
            {
                Error_Warning? errorWarning = combo.DataContext as Error_Warning;
                if (errorWarning != null)
                {
                    string? txtSolution = combo.SelectedItem as string;
                    if (errorWarning.Name is string)
                    {
                        // The shown text is mapped back to its number, and the cast relies on that
                        // number being a valid TypeSolution.
                        Parameters.Wb.Import.ErrorCodes.Item(errorWarning.Name).SetResolution = (TypeSolution)ReturnErrorIdx(txtSolution);
                    }
                }
            }
        }
        #endregion

        #region IWBTranslate Methods

        public string GetText(string key)
        {
            return ResourceHelpers.GetLanguageText(key, Parameters.CultureInfoUsed);
        }

        public void UpdateLanguage()
        {
            ResourceHelpers.SetLanguageText(this.ResolutionPopupGrid, Parameters.CultureInfoUsed);
        }

        #endregion
    }
}
