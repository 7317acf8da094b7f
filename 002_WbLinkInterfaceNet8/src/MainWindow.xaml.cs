/*
 * Hosts a two-step wizard in SwitchableFrame, with the connection page first and the import page
 * second. The window's Title serves as the step marker that both navigation handlers check before
 * acting. One ParamPropertie instance is the DataContext and is passed to every popup, so the
 * language, the working directory and the Wb object are shared state. Once the window is loaded,
 * Wb is initialized and its result is reported through localized messages looked up by
 * CollSentence.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using FensaRia;
using WbLinkInterfaceNet8.View.Popup;
using WbLinkInterfaceNet8.Resources;
using WbLinkInterfaceNet8.View;
using Microsoft.Win32;
using WbLinkInterfaceNet8.Helpers;
using WbLinkInterfaceNet8.Model;
using WbLinkInterfaceNet8.View.UserControlFolder;

namespace WbLinkInterfaceNet8
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Backing field of Wb, which the constructor fills from Parameters.Wb so the window and
        /// Parameters hold the same reference.
        /// </summary>
        private ObdalinObject _wb;
        /// <summary>
        /// Culture name such as "en-US" that picks the resource set in CollSentence; every change
        /// is copied into Parameters.LanguageInUse.
        /// </summary>
        private string LanguageInUse;

        /// <summary>
        /// Shared by every screen; set before InitializeComponent and before the pages read it.
        /// </summary>
        internal ParamPropertie Parameters { get; set; }

        // The two pages shown in SwitchableFrame: connection, then the import test
        private readonly ConnectionUc ConnectionPage;
        private readonly ImportationUc ImportationPage;

        public ObdalinObject Wb 
        {
            get 
            {
                return _wb;
            }
            set 
            {
                _wb = value;
            }
        }
        /// <summary>
        /// InitializeComponent must run before bPrevious is touched, because the button is
        /// created from the XAML.
        /// </summary>
        public MainWindow()
        {
            LanguageInUse = "en-US";
            Parameters = new ParamPropertie();
            // Read after Parameters is created so the window and the popups, which all receive
            // Parameters, work on one object.
            Wb = Parameters.Wb;
            Parameters.LanguageInUse = LanguageInUse;
            // Set before InitializeComponent so XAML bindings resolve against Parameters as soon
            // as they are created.
            DataContext = Parameters;
            this.InitializeComponent();
            bPrevious.IsEnabled = false;
            // Both pages are built once and kept, so moving back and forth keeps what was entered
            // on them.
            ConnectionPage = new ConnectionUc();
            ImportationPage = new ImportationUc();
            SwitchableFrame.Navigate(ConnectionPage);
            Loaded += MainWindow_Loaded;
        }

        /// <summary>
        /// The messages below need a shown owner window, so they run once the window is loaded.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Selecting the language translates every text
            cmb_language.SelectedIndex = Parameters.SelectedIndexLanguage;

            // Initialize Obdalin
            int result = Wb.Init();

            // Init codes: 0 shows nothing, 1 and 2 show the error text, 3 shows the demo notice
            // and 4 offers a local init. Any other value shows nothing.
            switch (result)
            {
                case 0:
                    // Initiation successful
                    break;
                case 1:
                case 2:
                    CenterMessageBox.ShowMessage(CollSentence("msg_init", LanguageInUse) + "\n" + Wb.LastErrorMessage, "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                case 3:
                    CenterMessageBox.ShowMessage(CollSentence("Init_DEMO", LanguageInUse), "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                case 4: // Failed to initialize, prompt for local initialization
                    // Yes is the default button of this question.
                    MessageBoxResult msgboxResult = CenterMessageBox.ShowMessage(CollSentence("Init_Local", LanguageInUse), "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);

                    if (msgboxResult == MessageBoxResult.Yes)
                    {
                        // Try to initialize local Obdalin
                        int resultLocal = Wb.InitLocal();

                        // A failed local init shows the same message as codes 1 and 2. Answering
                        // No skips the local init and shows nothing more.
                        if (resultLocal != 0)
                        {
                            CenterMessageBox.ShowMessage(CollSentence("msg_init", LanguageInUse) + "\n" + Wb.LastErrorMessage, "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            // Initiation successful
                        }
                    }
                    break;
            }
        }



        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            // Previous acts only on the import step and sets Title back, so that Next matches
            // "ConnectionPage" again.
            if(this.Title == "InformationPage") 
            {
                bPrevious.IsEnabled = false;
                SwitchableFrame.Navigate(ConnectionPage);
                Title = "ConnectionPage";
            }
        }

        /// <summary>
        /// Short-circuit order matters here. Login runs only on the connection step, and Test runs
        /// only after a successful login. A failed Test still advances when ListErrorAndWarning has
        /// entries.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            // Log in, run the import test, then show its result (also the row of a failed test)
            if (this.Title == "ConnectionPage"
                && ConnectionPage.Login()
                && (ImportationPage.Test() || Parameters.ListErrorAndWarning.Count > 0))
            {
                // Previous is enabled only while the import page is shown.
                bPrevious.IsEnabled = true;
                SwitchableFrame.Navigate(ImportationPage);
                Title = "InformationPage";
            }
        }

        // English, French, Dutch in the order of cmbEnglish, cmbFrench, cmbDutch
        private void CmbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex indexes this array directly, so it must be 0, 1 or 2, in the same
            // order as the combo items.
            string[] languages = ["en-US", "fr-FR", "nl-NL"];
            Parameters.SelectedIndexLanguage = cmb_language.SelectedIndex;
            LanguageInUse = languages[cmb_language.SelectedIndex];
            Parameters.LanguageInUse = LanguageInUse;
            // The main grid is retranslated with Parameters.CultureInfoUsed, and then each page
            // refreshes its own texts.
            ResourceHelpers.SetLanguageText(MainGrid, Parameters.CultureInfoUsed);
            ConnectionPage.UpdateLanguage();
            ImportationPage.UpdateLanguage();
        }

        private void BtnOpenWorkingDir_Click(object sender, RoutedEventArgs e)
        {
            // The dialog opens at the current working directory. Cancelling leaves the directory
            // unchanged and logs nothing.
            var openFolderDialog = new OpenFolderDialog { InitialDirectory = Parameters.WorkingDirectory };
            if (openFolderDialog.ShowDialog(this) == true)
            {
                Parameters.WorkingDirectory = openFolderDialog.FolderName;
                Parameters.LogMessage("Working directory: " + Parameters.WorkingDirectory);
            }
        }

        private void BParam_Click(object sender, RoutedEventArgs e)
        {
            // Each popup is modal, owned by this window, and receives the same Parameters
            // instance.
            new ParamWindow(Parameters) { Owner = this }.ShowDialog();
        }

        private void BResolution_Click(object sender, RoutedEventArgs e)
        {
            new ResolutionWindow(Parameters) { Owner = this }.ShowDialog();
        }

        private void BEquals_Click(object sender, RoutedEventArgs e)
        {
            new EqualsPopup(Parameters) { Owner = this }.ShowDialog();
        }

        private void CbConv_Click(object sender, RoutedEventArgs e)
        {
            new TransformCubicPopup(Parameters) { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// Maps a culture name to its resource set, and any unknown name falls back to English. For
        /// example, CollSentence("Init_DEMO", "de-DE") reads the English set. GetString returns
        /// null for a missing key, so the key itself is returned instead.
        /// </summary>
        string CollSentence(string key, string language)
        {
            System.Resources.ResourceManager resourceManager;

            switch (language)
            {
                case "fr-FR":
                    resourceManager = new System.Resources.ResourceManager("WbLinkInterfaceNet8.Resources.Ressource_fr", typeof(MainWindow).Assembly);
                    break;
                case "nl-NL":
                    resourceManager = new System.Resources.ResourceManager("WbLinkInterfaceNet8.Resources.Ressource_nl", typeof(MainWindow).Assembly);
                    break;
                default: // "en-US"
                    resourceManager = new System.Resources.ResourceManager("WbLinkInterfaceNet8.Resources.Ressource_en", typeof(MainWindow).Assembly);
                    break;
            }
            return resourceManager.GetString(key) ?? key;
        }

    }
}
