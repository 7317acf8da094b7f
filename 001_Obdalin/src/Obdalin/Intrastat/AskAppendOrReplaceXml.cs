using Obdalin.Intrastat.Classes;

namespace Obdalin.Intrastat {
    /// <summary>
    /// Asks whether the declaration replaces the one already sent for the period or is added to it.
    /// Cancel leaves the dialog result Cancel and the action unchanged.
    /// </summary>
    public partial class AskAppendOrReplaceXml : Form {
        internal IntrastatXml.ActionType action = IntrastatXml.ActionType.replace;

        public AskAppendOrReplaceXml(SharedProperties properties) {
            InitializeComponent();
            Program.SetLanguageText(this, properties.cultureInfo);
        }

        private void bOk_Click(object sender, EventArgs e) {
            action = rbAppend.Checked ? IntrastatXml.ActionType.append : IntrastatXml.ActionType.replace;
            DialogResult = DialogResult.OK;
        }
    }
}
