using System.Text;
using System.Windows;
using System.Windows.Controls;
using FensaRia;
using WbLinkInterfaceNet8.View.Popup;
using WbLinkInterfaceNet8.Resources;
using WbLinkInterfaceNet8.View;

namespace WbLinkInterfaceNet8
{
    /// <summary>
    /// Logique d'interaction pour MainWindowBis.xaml
    /// </summary>
    public partial class MainWindowBis : Window
    {
        private ObdalinObject _wb;
        private string LanguageInUse;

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
        /// InitializeComponent must run before BtnPrevious is touched, because the button is
        /// created from the XAML.
        /// </summary>
        public MainWindowBis()
        {
            LanguageInUse = "en-US";
            Wb = new ObdalinObject();
            this.InitializeComponent();
            // Previous stays disabled until BtnNext_Click enables it.
            BtnPrevious.IsEnabled = false;

            // Initialize Obdalin
            int result = Wb.Init();

            // Init results: 0 succeeds silently, 1 and 2 show the init message with the engine's
            // last error appended, 3 reports demo mode, and 4 offers a local connection. Any other
            // value shows nothing.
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
                    MessageBoxResult msgboxResult = CenterMessageBox.ShowMessage(CollSentence("Init_Local", LanguageInUse), "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);

                    if (msgboxResult == MessageBoxResult.OK)
                    {
                        // Try to initialize local Obdalin
                        int resultLocal = Wb.InitLocal();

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
            if(this.Title == "InformationPage") 
            {
                BtnPrevious.IsEnabled = false;
            }
        }

        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            if (this.Title == "ConnectionPage")
            {
                BtnPrevious.IsEnabled = true;
            }
        }

        /// <summary>
        /// Looks up a message in the resource set for the language. Any code other than fr-FR or
        /// nl-NL falls back to English.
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
            // A key missing from the resource set returns the key itself, so callers never get
            // null.
            return resourceManager.GetString(key) ?? key;
        }

    }
}
