using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;
using WbLinkInterfaceNet8.Model;
using WbLinkInterfaceNet8;
using WbLinkInterfaceNet8.Helpers;
using WbLinkInterfaceNet8.View.Popup;
using WbLinkInterfaceNet8.Interface;

namespace WbLinkInterfaceNet8.View.UserControlFolder
{
    /// <summary>
    /// Logique d'interaction pour ImportationUc.xaml
    /// </summary>
    public partial class ImportationUc : UserControl, IWBTranslate
    {
        // Paramètres - Parameter
        internal ParamPropertie Parameters { get; set; }
        // Constructeur par défaut - Default constructor
        public ImportationUc()
        {
            InitializeComponent();

            // Récupération des paramètres
            Parameters = ((MainWindow)Application.Current.MainWindow).Parameters;

            // Both handlers read Parameters, which is taken above from the main window. That cast
            // throws if the main window is not a MainWindow.
            Loaded += ImportationUc_Loaded; 
            IsVisibleChanged += ImportationUc_IsVisibleChanged;

            // The list is set here so the visibility handler can read Count before Test has run.
            Parameters.ListErrorAndWarning = new List<Error_Warning>();
        }
        // Chargement du user control - Loading of UC 
        private void ImportationUc_Loaded(object sender, RoutedEventArgs e)
        {
            // Bindings resolve against Parameters only from this point on.
            DataContext = this.Parameters;
        }

        private void ImportationUc_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                // Each time the control is shown with results, the filters are reset to show both
                // types and the checkbox labels get their counts, for example "Warnings (3)".
                if (Parameters.ListErrorAndWarning.Count > 0)
                {
                    Parameters.IsShowWithoutResoChecked = false;
                    Parameters.ErrorIsChecked = true;
                    Parameters.WarningIsChecked = true;
                    Parameters.IsErrorAndWarningEnabled = true;
                    // Calcul des erreurs et avertissement
                    cbWarning.Content = ResourceHelpers.GetLanguageText("cbWarning", Parameters.CultureInfoUsed) + " (" + Parameters.ListErrorAndWarning.Where(x => x.TypeError == (int)Error_Warning.Type.Warning).Count().ToString() + ")";
                    cbError.Content = ResourceHelpers.GetLanguageText("cbError", Parameters.CultureInfoUsed) + " (" + Parameters.ListErrorAndWarning.Where(x => x.TypeError == (int)Error_Warning.Type.Error).Count().ToString() + ")";
                }
                else
                {
                    // When nothing was found, a placeholder message is added. TypeError 2 is
                    // neither an error nor a warning, so the counts leave it out. The list is then
                    // no longer empty, so the next time the control is shown the other branch
                    // runs.
                    Parameters.ListErrorAndWarning.Add(new Error_Warning {Message = ResourceHelpers.GetLanguageText("tNoError", Parameters.CultureInfoUsed), TypeError = (int)Error_Warning.Type.Information});
                    SetupCollectionView();
                }
            }
        }

        // Configuration du CollectionViewSource pour le filtre -  Configuring the CollectionViewSource for the filter
        public void SetupCollectionView()
        {
            // The default view belongs to the current list instance, so it has to be rebuilt after
            // ListErrorAndWarning is replaced.
            Parameters.FilteredErrorAndWarning = CollectionViewSource.GetDefaultView(Parameters.ListErrorAndWarning);

            // The predicate runs again on each Refresh and reads the checkbox flags as they are at
            // that moment.
            Parameters.FilteredErrorAndWarning.Filter = new Predicate<object>(FilterErrorAndWarning);
        }
        // Filtrer les éléments d'erreur et d'avertissement pour n'afficher que les erreurs ou les avertissements en fonction des cases à cocher sélectionnées - Filter the error and warning items to show only errors or warnings based on the selected checkboxes
        private bool FilterErrorAndWarning(object obj)
        {
            Error_Warning errorWarning = obj as Error_Warning;
            if (errorWarning == null)
                return false;
            // The "no error" row always shows
            if (errorWarning.TypeError == (int)Error_Warning.Type.Information)
                return true;

            if (Parameters.IsShowWithoutResoChecked)
            {
               // This box overrides the type boxes. Only rows whose combo currently sits on "To
               // Resolve" stay visible. Rows without that choice, such as fatal errors, are
               // hidden.
               return errorWarning.Resolution.Contains("To Resolve") && errorWarning.SelectedIndex == errorWarning.Resolution.IndexOf("To Resolve");
            }

            if (Parameters.ErrorIsChecked && errorWarning.TypeError == (int)Error_Warning.Type.Error)
                return true;
            if (Parameters.WarningIsChecked && errorWarning.TypeError == (int)Error_Warning.Type.Warning)
                return true;

            return false;
        }

        // Méthode principale pour effectuer les importation et les tests 1 à 1 (1 automate) - Main method to perform 1 to 1 import and tests (1 robot)
        internal bool Test()
        {
            long warnings = 0;
            string fileVatAlt = Parameters.PathName;
            string fileFormatExpected = "";

            List<Error_Warning> listWarn = new List<Error_Warning>();
            // listWarn and Parameters.ListErrorAndWarning are one instance. Every entry added
            // below, including the one added when the test fails, is what the screen shows.
            Parameters.ListErrorAndWarning = listWarn;


            Parameters.LogMessage("Test begin");
            try
            {
                // Vérifier si la valeur de l'enregistrement actif est positif ou négatif -  Check if the value of the active record is positive or negative
                if (Parameters.DefaultPeriod < 0)
                {
                    // A negative default period is clamped to 0 and then passed to the DLL as
                    // text.
                    Parameters.DefaultPeriod = 0;
                }

                Parameters.LogMessage("Set default period. Default period:" + Parameters.DefaultPeriod);
                if (!Parameters.Wb.Import.SetDefaultPeriod(Parameters.DefaultPeriod.ToString()))
                {
                    // Affichage de votre message personnalisé
                    CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("msgSetdef", Parameters.CultureInfoUsed), "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                    Parameters.LogMessage("Error default period");
                    // Each failure path restores the arrow cursor, logs, shows a message and
                    // returns false without building the filter view.
                    Cursor = Cursors.Arrow;
                    return false;

                }

                // Remplacer le fichier VATALT s'il n'en existe pas déjà un -  Replacing the VATALT file if one does not already exist
                if (Parameters.ChkParam5)
                {
                    Parameters.LogMessage("Copy of the VATALT file in progress");
                    if (File.Exists(fileVatAlt + "\\VatAlt.dbf"))
                    {
                        fileVatAlt += "\\VatAlt.dbf";
                    }
                    else if (File.Exists(fileVatAlt + "\\import\\VatAlt.dbf"))
                    {
                        fileVatAlt += "\\import\\VatAlt.dbf";
                    }
                    // Vérifier si le chemin n'est pas vide -  Check if the path is not empty
                    if (!string.IsNullOrEmpty(fileVatAlt))
                    {
                        // Vérifier si le fichier est un fichier VATALT -  Check if the file is a VATALT file
                        if (fileVatAlt.ToUpper().Contains("VATALT.DBF"))
                        {
                            // Copier le fichier dans le dossier selectionné -  Copy the file to the selected folder
                            if (!File.Exists(Parameters.WorkingDirectory + "\\vatalt.dbf")) File.Copy(fileVatAlt, Parameters.WorkingDirectory + "\\vatalt.dbf");
                        }
                    }
                }

                //Vérification du format source (DBF, CSV, SDF, TXT) et situationnement du 3ème cadre de l’onglet Importation (Format-Filenames) -  Check the source format (DBF, CSV, SDF, TXT) and position the 3rd frame of the Import-Filenames tab
                switch (Parameters.FileFormat)
                {
                    // Values 0 to 3 name the file format passed to FileFormat below. Value 4 is
                    // applied only through the link format.
                    case 0:
                        Parameters.LogMessage("Format selected :" + Parameters.FileFormat);
                        fileFormatExpected = "DBF";
                        break;
                    case 1:
                        Parameters.LogMessage("Format selected :" + Parameters.FileFormat);
                        fileFormatExpected = "TXT";
                        break;
                    case 2:
                        Parameters.LogMessage("Format selected :" + Parameters.FileFormat);
                        fileFormatExpected = "CSV";
                        break;
                    case 3:
                        Parameters.LogMessage("Format selected :" + Parameters.FileFormat);
                        fileFormatExpected = "SDF";
                        break;
                    case 4:
                        Parameters.LogMessage("Format selected :" + Parameters.FileFormat);
                        fileFormatExpected = "CPTLNK";
                        break;
                }
                // Exclusion du champs signifiant -  Exclusion of the significant fields
                if (!string.IsNullOrEmpty(Parameters.CbField))
                {
                    string field = Parameters.CbField.Replace("CSFS", "CSF");        // Correction de certain champs qui ne sont pas identifier par la dll wb -  Correction of certain fields that are not identified by the wb dll
                    if (!Parameters.Wb.Import.SigFieldToExclude(field))
                    {
                        Parameters.LogMessage("Error when exclude field. " + Parameters.Wb.LastErrorMessage);
                        // Affichage de votre message personnalisé
                        CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("errFieldExclude", Parameters.CultureInfoUsed), "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                        Cursor = Cursors.Arrow;
                        return false;
                    }
                }
                // Le paramètre FormatLink se positionne en fonction des fichiers (classique ou format 21) -  The FormatLink parameter is set according to the files (classic or 21 format)
                if (Parameters.FileFormat < 4)
                {
                    if (!Parameters.Wb.Import.FileFormat(fileFormatExpected))
                    {
                        Parameters.LogMessage("Error when format applied. " + Parameters.Wb.LastErrorMessage);
                        // Affichage de votre message personnalisé
                        CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("errFormatFile", Parameters.CultureInfoUsed), "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                        Cursor = Cursors.Arrow;
                        return false;
                    }

                    // set_LinkFormat takes its argument by ref, so the value must go through a
                    // local variable.
                    FensaRia.FormatLink fm = FensaRia.FormatLink.wbObdalin;
                    fm = FensaRia.FormatLink.wbObdalin;
                    Parameters.Wb.Import.set_LinkFormat(ref fm);
                }
                else if (Parameters.FileFormat == 4)
                {
                    FensaRia.FormatLink fm = FensaRia.FormatLink.wbObdalin;
                    // Format 4 uses the wbCubic link format. Formats 0 to 3 use wbObdalin after
                    // FileFormat is set.
                    fm = FensaRia.FormatLink.wbCubic;
                    Parameters.Wb.Import.set_LinkFormat(ref fm);
                }

                // Renommer le fichier Expmatch et supprimer les fichiers Dbf et Cdx -  Rename the Expmatch file and delete the Dbf and Cdx files
                Parameters.LogMessage("Working directory: (" + Parameters.WorkingDirectory + ")");
                if (Parameters.FileFormat == 4)
                {
                    // EXPMATCH.DBF is renamed to .TMP so the *.DBF deletion below spares it, and
                    // it is renamed back afterwards. Windows paths ignore case, so the upper-cased
                    // path names the same file.
                    if (File.Exists(Parameters.WorkingDirectory + "\\EXPMATCH.DBF"))
                    {
                        File.Move(Parameters.WorkingDirectory.ToUpper() + "\\expmatch.dbf", Parameters.WorkingDirectory.ToUpper() + "\\EXPMATCH.TMP");
                        Parameters.LogMessage("EXPMATCH file have been transform in .tmp");
                    }

                    // Deletion failures are swallowed so the import still goes on. The first file
                    // that cannot be deleted stops the remaining deletions in this block.
                    try
                    {
                        // On Windows the "*.DBF" pattern ignores case. Because the extension has
                        // three letters, it also matches longer extensions that start with DBF.
                        string[] filesDbf = Directory.GetFiles(Parameters.WorkingDirectory, "*.DBF");

                        foreach (string fileDbf in filesDbf)
                        {
                            File.Delete(fileDbf);
                            Parameters.LogMessage("Dbf files have been deleted from directory");
                        }

                        string[] filesCdx = Directory.GetFiles(Parameters.WorkingDirectory, "*.CDX");

                        foreach (string fileCdx in filesCdx)
                        {
                            File.Delete(fileCdx);
                            Parameters.LogMessage("Cdx files have been deleted from directory");
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Restores EXPMATCH.DBF, and this runs even when the deletion block failed.
                    if (File.Exists(Parameters.WorkingDirectory.ToUpper() + "\\EXPMATCH.TMP"))
                    {
                        File.Move(Parameters.WorkingDirectory.ToUpper() + "\\EXPMATCH.TMP", Parameters.WorkingDirectory.ToUpper() + "\\EXPMATCH.DBF");
                        Parameters.LogMessage("EXPMATCH file have been transform in .dbf");
                    }
                }

                // Attribution dossier d’import contenu dans onglet Importation (Format-Filenames) -  Import of the import folder contained in the Import (Format-Filenames) tab
                if (!Parameters.Wb.Import.Directory(Parameters.WorkingDirectory))
                {
                    string msgError = "";
                    string msgErrorLang = "";

                    // This is the same DLL message in three languages. Only an exact match selects
                    // the data-specific text.
                    string[] errWithData = { "Application-defined or object-defined error", "Erreur définie par l'application ou par l'objet", "Toepassings- of objectgedefinieerde fout" };
                    if (errWithData.Contains(Parameters.Wb.LastErrorMessage))
                    {
                        msgError = "Error when directory assignment. Error with the data you are trying to inject";
                        msgErrorLang = ResourceHelpers.GetLanguageText("errDirData", Parameters.CultureInfoUsed);
                    }
                    else
                    {
                        msgError = "Error when directory assignment. " + Parameters.Wb.LastErrorMessage;
                        msgErrorLang = ResourceHelpers.GetLanguageText("errDir", Parameters.CultureInfoUsed);
                    }
                    Parameters.LogMessage(msgError);

                    // Affichage de votre message personnalisé
                    CenterMessageBox.ShowMessage(msgErrorLang, "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                    Cursor = Cursors.Arrow;
                    return false;
                }

                //Attribuer les champs personnalisables en fonction du type de fichier (seulement fichier format  21) -  Assign customizable fields according to the file type (only file format 21)
                if (Parameters.FileFormat == 4)
                {
                    Parameters.LogMessage("Assignment matching customizable fields");
                    // The customizable field correspondence is assigned only for format 4.
                    if (!Parameters.Wb.Import.SigParamFieldLink(Parameters.CbCorr))
                    {
                        Parameters.LogMessage("Error when correspondence assignment. " + Parameters.Wb.LastErrorMessage);
                        // Affichage de votre message personnalisé
                        CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("errField", Parameters.CultureInfoUsed), "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                        Cursor = Cursors.Arrow;
                        return false;
                    }
                }
                Parameters.LogMessage("Resolution applied");


                // Achtung transfert en mode Test (lancement de la fonction test de ITS contenant les codes d’erreur à identifier) -  Attention transfer in Test mode (launching the ITS test function containing the error codes to identify)
                Parameters.LogMessage("Test function begin");

                listWarn.Clear();

                // When the test fails, a single disabled error row carrying the DLL message is
                // listed instead of the warnings.
                if (!Parameters.Wb.Import.test())
                {
                    List<string> items = new List<string>();
                    items.Add(ResourceHelpers.GetLanguageText("errResolution", Parameters.CultureInfoUsed));

                    // Affichage de votre message personnalisé
                    CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("err_test", Parameters.CultureInfoUsed), "Critical", MessageBoxButton.OK, MessageBoxImage.Error);

                    listWarn.Add(new Error_Warning { Message = Parameters.Wb.LastErrorMessage, Resolution = items, IsEnabled = false, SelectedIndex = 0, Source = "pack://application:,,,/Images/avertissement.png", TypeError = (int)Error_Warning.Type.Error });


                    Cursor = Cursors.Arrow;
                    Parameters.LogMessage("Error when test. " + Parameters.Wb.LastErrorMessage);
                    return false;
                }
                // Attribution du nombre d’avertissement contenu dans warnings -  Assignment of the number of warnings contained in warnings
                if (DLLVersionGreaterThan("6.00.460"))
                {
                    Parameters.LogMessage("Warnings: " + Parameters.Wb.Import.Warnings.Count());
                    warnings = Parameters.Wb.Import.Warnings.Count();
                }
                else {
                    Parameters.LogMessage("Warnings: " + Parameters.Wb.Import.Warnings.Count());
                    warnings = Parameters.Wb.Import.Warnings.Count();
                }
                // Remplissage des combobox avec les actions autorisées -  Filling the combo boxes with authorized actions
                Parameters.LogMessage("Management off warnings resolution combobox");

                // Items are fetched by 1-based position, from 1 up to the count.
                for (short i = 1; i <= warnings; i++)
                {
                    // A warning whose lookup throws is left out, and the remaining warnings are
                    // still listed.
                    try
                    {
                        List<string> itemsWarn = new List<string>();

                        int cbSelectedIndex = 0;
                        string resolve = "pack://application:,,,/Images/avertissement.png";

                        // Recupére le code d'erreur retourné par la dll
                        string code;
                        // Récupération du texte de l'erreur retourné par la dll
                        string warningMsg;
                        int resol;

                        if (DLLVersionGreaterThan("6.00.460"))
                        {
                            code = Parameters.Wb.Import.Warnings.Item(i).code.Trim();
                            warningMsg = Parameters.Wb.Import.ErrorCodes.Item(code).Description.Trim();
                            warningMsg += " (" + Parameters.Wb.Import.Warnings.Item(i).Param.Trim() + ")";

                            // This is the current resolution for the code, used below to preselect
                            // the combo.
                            resol = Parameters.Wb.Import.ErrorCodes.Item(code).GetResolution;
                        }
                        else
                        {
                            code = Parameters.Wb.Import.Warnings.Item(i).code.Trim();
                            warningMsg = Parameters.Wb.Import.ErrorCodes.Item(code).Description.Trim();
                            warningMsg += " (" + Parameters.Wb.Import.Warnings.Item(i).Param.Trim() + ")";

                            resol = Parameters.Wb.Import.ErrorCodes.Item(code).GetResolution;
                        }

                        // Récupération du tableau des actions pour l'erreur retourné par la dll
                        string[] actionsTableArray = Parameters.Wb.Import.ErrorCodes.Item(code.Trim()).AllowableActions.Split(',');

                        // Récupération des actions 
                        foreach (var action in actionsTableArray)
                        {
                            // Each action is tagged with its resolution number, so "wbReplace"
                            // becomes "wbReplace_2". An unknown action gets "_-1".
                            cbSelectedIndex = ReturnErrorIdx(action);
                            itemsWarn.Add(action + "_" + cbSelectedIndex);
                        }
                        // "To Resolve" is always the last choice and maps to resolution 0. The
                        // "only without resolution" filter looks for this exact text once the
                        // suffix is stripped.
                        itemsWarn.Add("To Resolve_0");

                        // Preselects the action whose suffix matches the resolution the DLL
                        // currently holds for this code. Example: actions "wbAccept,wbReplace"
                        // give "wbAccept_1", "wbReplace_2", "To Resolve_0"; with resol 2 the index
                        // is 1. With no match, FirstOrDefault yields null and IndexOf returns -1,
                        // which leaves the combo empty.
                        cbSelectedIndex = itemsWarn.IndexOf(itemsWarn.Where(x => x.Contains("_" + resol.ToString())).FirstOrDefault());

                        // Iterates over a copy because setting an element through the indexer
                        // changes the list version, and enumerating the list itself would then
                        // throw.
                        foreach (string item in itemsWarn.ToList())
                        {
                            int indexOf = itemsWarn.IndexOf(item);
                            // Cuts at the first underscore, so "wbAccept_1" becomes "wbAccept" and
                            // the combo shows bare action names.
                            itemsWarn[indexOf] = ReplaceEndOfString(item, '_', "");
                        }

                        // Ajoute les valeur dans la liste d'erreur
                        listWarn.Add(new Error_Warning { Message = warningMsg, Name = code, Resolution = itemsWarn, IsEnabled = true, SelectedIndex = cbSelectedIndex, Source = resolve, TypeError = (int)Error_Warning.Type.Warning });
                    }
                    catch
                    {
                        //Rien à mettre mais obligatoire pour ne pas planter
                    }
                }
                // Attribution du nombre d’erreurs fatales contenu dans fatErrors -  Assignment of the number of fatal errors contained in fatErrors
                if (DLLVersionGreaterThan("6.00.460"))
                {
                    // The warning count variable is reused here for the fatal error count.
                    warnings = Parameters.Wb.Import.FatalErrors.Count();
                }
                else
                {
                    warnings = Parameters.Wb.Import.FatalErrors.Count();
                }
                Parameters.LogMessage("Fatal errors: " + warnings);

                // Remplissage des combo box avec les erreurs fatales (aucune action disponible) -  Filling the combo boxes with fatal errors (no actions available)
                Parameters.LogMessage("Management off fatal errors resolution combobox");
                for (short i = 1; i <= warnings; i++)
                {
                    try
                    {
                        string code;
                        string warningMsg;

                        List<string> itemsErr = new List<string>();
                        string resolve = "pack://application:,,,/Images/annuler.png";

                        if (DLLVersionGreaterThan("6.00.460"))
                        {
                            code = Parameters.Wb.Import.FatalErrors.Item(i).code;
                            warningMsg = Parameters.Wb.Import.ErrorCodes.Item(code).Description.Trim();
                            warningMsg += " (" + Parameters.Wb.Import.FatalErrors.Item(i).Param.Trim() + ")";
                        }
                        else
                        {
                            code = Parameters.Wb.Import.FatalErrors.Item(i).code;
                            warningMsg = Parameters.Wb.Import.ErrorCodes.Item(code).Description.Trim();
                            warningMsg += " (" + Parameters.Wb.Import.FatalErrors.Item(i).Param.Trim() + ")";
                        }

                        // Fatal errors get a single fixed, disabled choice, so they cannot be
                        // resolved here.
                        itemsErr.Add(ResourceHelpers.GetLanguageText("errResolution", Parameters.CultureInfoUsed));

                        // TypeError 0 marks an error and 1 a warning. The filters and the checkbox
                        // counts depend on these values.
                        listWarn.Add(new Error_Warning { Message = warningMsg, Name = code, Resolution = itemsErr, IsEnabled = false, SelectedIndex = 0, Source = resolve, TypeError = (int)Error_Warning.Type.Error });
                    }
                    catch
                    {
                        //Rien à mettre mais obligatoire pour ne pas planter
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception ends the test with false. Entries already added stay in the list,
                // and SetupCollectionView is not reached, as with every early return.
                Parameters.LogMessage("Error when importation. " + exception.Message + " " + Parameters.Wb.LastErrorMessage);
                // Affichage de votre message personnalisé
                CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("errImport", Parameters.CultureInfoUsed), "Critical", MessageBoxButton.OK, MessageBoxImage.Error);

                Cursor = Cursors.Arrow;
                return false;
            }

            // Setup du collection view de la listbox
            SetupCollectionView();

            return true;
        }
        // Vérifiez la version de la dll de Obdalin - Check the version of Obdalin dll
        private bool DLLVersionGreaterThan(string version)
        {
            Version currentVersion = new Version(Parameters.Wb.GetDllVersion());
            Version versionToCompare = new Version(version);
            return currentVersion.CompareTo(versionToCompare) > 0;
        }

        // Méthode retournant l'index de l'erreur -  Method returning the error index
        private int ReturnErrorIdx(string txtSoluce)
        {
            // These numbers are cast to TypeSolution when a resolution is chosen, so they must
            // follow that enum's values. Matching ignores case, and any other text returns -1.
            switch (txtSoluce.ToUpper())
            {
                case "WBTORESOLVE":
                case "TO RESOLVE":
                    return (int)FensaRia.TypeSolution.wbToResolve;
                case "WBACCEPT":
                    return (int)FensaRia.TypeSolution.wbAccept;
                case "WBREPLACE":
                    return (int)FensaRia.TypeSolution.wbReplace;
                case "WBBLANKRECORD":
                    return (int)FensaRia.TypeSolution.wbBlankRecord;
                case "WBIGNORE":
                    return (int)FensaRia.TypeSolution.wbIgnore;
                case "WBDONTCOPY":
                    return (int)FensaRia.TypeSolution.WbDontCopy;
                case "WBERASEALL":
                    return (int)FensaRia.TypeSolution.wbEraseAll;
                case "WBINFORMATION":
                    return (int)FensaRia.TypeSolution.wbInformation;
                default:
                    return -1;
            }
        }
        // Méthode pour remplacer la fin d'une chaine par un caractère - Method to replace the end of a string with a character
        private string ReplaceEndOfString(string input, char character, string replacement)
        {
            int index = input.IndexOf(character);
            if (index >= 0)
            {
                return input.Substring(0, index) + replacement;
            }
            return input;
        }
        // Méthode pour changer les likes dans le fichier de Log le choix changes dans les combobox - Method to change the likes in the Log file the choice changes in the combobox
        private void CmbResolution_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            Parameters.LogMessage("Resolution changed");
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                // Récupérer l'objet de données associé au ComboBox lui-même
                Error_Warning currentErrorWarning = comboBox.DataContext as Error_Warning;
                if (currentErrorWarning != null)
                {
                    //Mandatory to import
                    // Code from the ComboBoxItem , change Resolution to match the one displayed
                    string resolution = comboBox.SelectedItem as string;

                    // Rows without a code, such as the test failure entry and the placeholder,
                    // and the disabled rows of fatal errors send nothing to the DLL.
                    if (currentErrorWarning.Name != null && currentErrorWarning.IsEnabled)
                    {
                        // The resolution is stored per error code in the DLL, not per row. Every
                        // row with the same code must therefore show the same choice, and the loop
                        // below aligns them.
                        Parameters.Wb.Import.ErrorCodes.Item(currentErrorWarning.Name).SetResolution = (FensaRia.TypeSolution)ReturnErrorIdx(resolution);
                        Parameters.LogMessage("Applied resolution " + (FensaRia.TypeSolution)ReturnErrorIdx(resolution));
                        // Chercher tous les ComboBoxItem avec l'index correspondant et sélectionnés -  find all ComboBoxItem with corresponding index and selected
                        foreach (var errorWarning in Parameters.ListErrorAndWarning.Where(x => x.Name == currentErrorWarning.Name))
                        {
                            // Each row's own action list is searched. A row without that text gets
                            // -1 and shows no selection.
                            errorWarning.SelectedIndex = errorWarning.Resolution.IndexOf(resolution);
                        }
                    }
                }
            }
        }
        // Méthode pour nettrales les filtres de la listbox -  Method to clear the filters from the listbox
        private void CbShowOnlyWihtoutReso_Checked(object sender, RoutedEventArgs e)
        {
            // Checking this box clears and disables the type boxes. Unchecking it re-enables and
            // checks both.
            if (Parameters.IsShowWithoutResoChecked)
            {

                foreach (var x in Parameters.ListErrorAndWarning)
                {
                    Parameters.IsErrorAndWarningEnabled = false;
                    Parameters.ErrorIsChecked = false;
                    Parameters.WarningIsChecked = false;
                }
            }
            else
            {
                Parameters.IsErrorAndWarningEnabled = true;
                Parameters.ErrorIsChecked = true;
                Parameters.WarningIsChecked = true;
            }

            // Changing the type boxes above runs their handlers, whose SetupCollectionView builds
            // FilteredErrorAndWarning on the current list before this Refresh.
            Parameters.FilteredErrorAndWarning.Refresh();
        }
        // Méthode pour afficher ou non les erreurs - Method to show or not errors
        private void CbShowOnlyError_Checked(object sender, RoutedEventArgs e)
        {
            if (Parameters.ErrorIsChecked)
            {
                if (!Parameters.WarningIsChecked)
                {
                    // OrderByDescending on a bool puts true first, so errors come first. The sort
                    // is stable, so each group keeps its order.
                    Parameters.ListErrorAndWarning = Parameters.ListErrorAndWarning.OrderByDescending(x => x.TypeError == (int)Error_Warning.Type.Error).ToList();
                }
            }
            SetupCollectionView();
        }
        // Méthode pour afficher ou non les avertissements - Method to display or not the warnings
        private void CbShowOnlyWarning_Checked(object sender, RoutedEventArgs e)
        {
           if (Parameters.WarningIsChecked)
            {
                if (Parameters.ErrorIsChecked)
                {
                    // Warnings come first when both types are shown.
                    Parameters.ListErrorAndWarning = Parameters.ListErrorAndWarning.OrderByDescending(x => x.TypeError == (int)Error_Warning.Type.Warning).ToList();
                }
            }
            else
            {
                if (Parameters.ErrorIsChecked)
                {
                    Parameters.ListErrorAndWarning = Parameters.ListErrorAndWarning.OrderByDescending(x => x.TypeError == (int)Error_Warning.Type.Error).ToList();
                }
            }

            SetupCollectionView();
        }
        #region Translate
        public string GetText(string key)
        {
            return ResourceHelpers.GetLanguageText(key, Parameters.CultureInfoUsed);
        }
        public void UpdateLanguage()
        {
            ResourceHelpers.SetLanguageText(ImportationGrid, Parameters.CultureInfoUsed);
        }
        #endregion
    }
}
