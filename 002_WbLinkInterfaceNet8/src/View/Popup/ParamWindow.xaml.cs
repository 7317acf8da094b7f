/*
 * A settings popup that edits a shared ParamPropertie object. The constructor makes that object
 * the data context and translates the grid's texts to its culture. The translation methods reuse
 * the same culture. The folder picker writes the chosen backup directory back into the object.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using WbLinkInterfaceNet8.Helpers;
using WbLinkInterfaceNet8.Interface;
using WbLinkInterfaceNet8.Model;

namespace WbLinkInterfaceNet8.View.Popup
{
    /// <summary>
    /// Logique d'interaction pour ParamWindow.xaml
    /// </summary>
    public partial class ParamWindow : Window, IWBTranslate
    {
        internal ParamPropertie Parameters { get; set; }
        internal ParamWindow(ParamPropertie param)
        {
            InitializeComponent();
            Parameters = param;
            DataContext = Parameters;
            ResourceHelpers.SetLanguageText(this.SettingGrid, Parameters.CultureInfoUsed);
        }

        #region IWBTranslate Methods

        public string GetText(string key)
        {
            return ResourceHelpers.GetLanguageText(key, Parameters.CultureInfoUsed);
        }

        public void UpdateLanguage()
        {
            ResourceHelpers.SetLanguageText(this.SettingGrid, Parameters.CultureInfoUsed);
        }

        #endregion

        #region UI Events

        private void OpenDialogDirectInjection(object sender, RoutedEventArgs e)
        {
            var openFolderDialog = new OpenFolderDialog
            {
                AddToRecent = false,
                Multiselect = false,
                InitialDirectory = Parameters.TxtBackup,
            };
            // The dialog's owner is the application's main window, not this popup. Only a
            // confirmed choice returns true; cancelling leaves the backup path as it was.
            bool? result = openFolderDialog.ShowDialog(Application.Current.MainWindow);
            if (result == true)
            {
                Parameters.LogMessage("Backup Directory: " + openFolderDialog.FolderName);
                Parameters.TxtBackup = openFolderDialog.FolderName;
                // Both the model and the text box are given the new path, so the field shows it
                // right away whatever its binding does.
                txtBackup.Text = Parameters.TxtBackup;
            }
        }

        #endregion
    }
}
