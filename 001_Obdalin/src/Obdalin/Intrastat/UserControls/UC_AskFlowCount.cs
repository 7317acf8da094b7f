using Obdalin.Intrastat.Classes;
using WbLinkInterfaceNet8.Interface;

namespace Obdalin.Intrastat.UserControls {
    public partial class UC_AskFlowCount : UserControl, IWBTranslate {
        private SharedProperties properties;
        public UC_AskFlowCount(SharedProperties prop) {
            // Assigned first because UpdateLanguage reads the culture from it.
            properties = prop;
            InitializeComponent();
            // Mono's table layout shrinks the button into its short designer row and never gives
            // the height back, and draws no text on it then.
            bContinue.Height = 22;
            UpdateLanguage();

            //Default radio button
            if (properties.flowCount == 2) {
                // Any flowCount other than 2, including 0, preselects the one-flow option.
                rbTwoFlow.Checked = true;
            } else
                rbOneFlow.Checked = true;
        }

        public string GetText(string key) {
            return Program.GetLanguageText(key, properties.cultureInfo);
        }

        public void UpdateLanguage() {
            Program.SetLanguageText(groupSubmitToTheDeclaration, properties.cultureInfo);
        }

        private void bContinue_Click(object sender, EventArgs e) {
            // The answer is saved at once, so the question is not asked again on the next start.
            properties.flowCount = rbTwoFlow.Checked ? 2 : 1;
            properties.SaveParamToFile();
            (ParentForm as MainForm)?.ViewGrid();
        }
    }
}
