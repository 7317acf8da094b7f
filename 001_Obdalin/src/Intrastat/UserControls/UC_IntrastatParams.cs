/*
 * Edits the Intrastat settings held in a shared SharedProperties object. The constructor binds
 * each combo to the Text and Id columns, loads the item tables and translated captions through
 * UpdateLanguage, then copies the stored values into the controls with LoadParams. OK validates
 * the declarant fields, writes the controls back with SaveParams, persists them with
 * SaveParamToFile and asks the enclosing MainForm to show its grid. Cancel reloads the stored
 * values, so unsaved edits are dropped. The recover button fills fields from obdalinData.
 */
using Obdalin.Intrastat;
using Obdalin.Intrastat.Classes;
using WbLinkInterfaceNet8.Interface;

namespace Intrastat.UserControls {
    public partial class UC_IntrastatParams : UserControl, IWBTranslate {
        private SharedProperties usedProperties;
        public UC_IntrastatParams(SharedProperties usedProperties): base() {
            // The font .NET 8 gives every control, which the designer sizes assume: with net48's
            // smaller default the recover button shrinks, and Mono draws no text on it.
            Font = new Font("Segoe UI", 9F);
            InitializeComponent();
            // RefreshParamObdalin reads obdalinData without a null check, and this button is its
            // only shown caller. Hiding the button when there is no data keeps that call from
            // running.
            bRecoversFromObdalin.Visible = usedProperties.obdalinData != null;
            // The field must be set before UpdateLanguage and LoadParams below, because both read
            // it rather than the parameter.
            this.usedProperties = usedProperties;

            comboNatureOfTransaction.DisplayMember = "Text";
            comboNatureOfTransaction.ValueMember = "Id";
            comboRegion.DisplayMember = "Text";
            comboRegion.ValueMember = "Id";
            comboModeOfTransport.DisplayMember = "Text";
            comboModeOfTransport.ValueMember = "Id";
            comboTermsOfDelivery.Sorted = true;
            comboTermsOfDelivery.DisplayMember = "Text";
            comboTermsOfDelivery.ValueMember = "Id";
            // Must run before LoadParams: the combos only get their items here, and selecting an
            // index in an empty list would fail.
            UpdateLanguage();
            LoadParams();
        }
        internal void LoadParams() {
            // Combo choices are stored as list positions, not Id values, so the row order of each
            // data table must stay the same between saving and loading. A stored index outside the
            // list's range makes the SelectedIndex setter throw.
            comboNatureOfTransaction.SelectedIndex = usedProperties.transactionType;
            comboRegion.SelectedIndex = usedProperties.region;
            // Only a stored 2 selects two flows; any other value, such as 0 or 3, selects one flow
            // and will be saved back as 1.
            if (usedProperties.flowCount == 2) rbTwoFlow.Checked = true;
            else rbOneFlow.Checked = true;
            cbAskIfFileIsReplaceOrAdd.Checked = usedProperties.askMode;
            cbArrival.Checked = usedProperties.completeArr;
            cbExpedition.Checked = usedProperties.completeExp;
            comboModeOfTransport.SelectedIndex = usedProperties.fret;
            comboTermsOfDelivery.SelectedIndex = usedProperties.dlvTerm;
            tbDeclarantEntrepriseNr.Text = usedProperties.vatNr;
            tbEstablishmentNumber.Text = usedProperties.officeId;
            tbName_Declarant.Text = usedProperties.name;
            tbPhone_Declarant.Text = usedProperties.phone;
            tbFax_Declarant.Text = usedProperties.fax;
            tbAddressContact_Declarant.Text = usedProperties.address;
            tbEntrepriseNr_Third.Text = usedProperties.vatNrThird;
            tbName_Third.Text = usedProperties.nameThird;
            tbPostCode_Third.Text = usedProperties.zipThird;
            tbPhone_Third.Text = usedProperties.phoneThird;
            tbFax_Third.Text = usedProperties.faxThird;
            tbAddressContact_Third.Text = usedProperties.addressThird;
        }
        internal void SaveParams() {
            // An empty combo selection is stored as -1.
            usedProperties.transactionType = comboNatureOfTransaction.SelectedIndex;
            usedProperties.region= comboRegion.SelectedIndex;
            usedProperties.flowCount = rbTwoFlow.Checked ? 2: 1;
            usedProperties.askMode = cbAskIfFileIsReplaceOrAdd.Checked;
            usedProperties.completeArr = cbArrival.Checked ;
            usedProperties.completeExp = cbExpedition.Checked;
            usedProperties.fret = comboModeOfTransport.SelectedIndex;
            usedProperties.dlvTerm = comboTermsOfDelivery.SelectedIndex;
            usedProperties.vatNr = tbDeclarantEntrepriseNr.Text;
            usedProperties.officeId = tbEstablishmentNumber.Text;
            usedProperties.name = tbName_Declarant.Text;
            usedProperties.phone = tbPhone_Declarant.Text;
            usedProperties.fax = tbFax_Declarant.Text;
            usedProperties.address = tbAddressContact_Declarant.Text;
            usedProperties.vatNrThird = tbEntrepriseNr_Third.Text;
            usedProperties.nameThird = tbName_Third.Text;
            usedProperties.zipThird = tbPostCode_Third.Text;
            usedProperties.phoneThird = tbPhone_Third.Text;
            usedProperties.faxThird = tbFax_Third.Text;
            usedProperties.addressThird = tbAddressContact_Third.Text;
        }
        /// <summary>
        /// A field that holds only spaces counts as empty. The fax is not checked. When a field is
        /// missing the user is asked, and answering Yes still returns true, so incomplete data can
        /// be saved.
        /// </summary>
        internal bool ParamsIsValid() {
            if (string.IsNullOrEmpty(tbDeclarantEntrepriseNr.Text.TrimEnd()) ||
                string.IsNullOrEmpty(tbEstablishmentNumber.Text.TrimEnd()) ||
                string.IsNullOrEmpty(tbName_Declarant.Text.TrimEnd()) ||
                string.IsNullOrEmpty(tbPhone_Declarant.Text.TrimEnd()) ||
                string.IsNullOrEmpty(tbAddressContact_Declarant.Text.TrimEnd())
                ) {
                string message = GetText("msgDeclarantNotComplete");
                if (CenterMessageBox.Show(this.ParentForm,
                 message, "",
                 MessageBoxButtons.YesNo,
                 MessageBoxIcon.None,
                 MessageBoxDefaultButton.Button1) == DialogResult.No) return false;
            }
            return true;
        }
        /// <summary>
        /// The order matters: SaveParams must copy the controls into usedProperties before
        /// SaveParamToFile, or the file would get the previous values.
        /// </summary>
        private void bOk_Click(object sender, EventArgs e) {
            if (!ParamsIsValid()) return;
            SaveParams();
            usedProperties.SaveParamToFile();
            GetMainView(this)?.ViewGrid();
        }

        /// <summary>
        /// usedProperties has not been changed since the last OK, so reloading it discards the
        /// user's edits.
        /// </summary>
        private void bCancel_Click(object sender, EventArgs e) {
            LoadParams();
            GetMainView(this)?.ViewGrid();
        }

        /// <summary>
        /// Walks up the parent chain recursively and returns the first MainForm ancestor, or null
        /// when the top is reached without one; the passed control itself is not tested.
        /// </summary>
        internal MainForm? GetMainView(Control uc) {
            if (uc.Parent is MainForm) return (MainForm)uc.Parent; else if (uc.Parent == null) return null;
            else return GetMainView(uc.Parent);
        }

        public string GetText(string key) {
            return Obdalin.Intrastat.Program.GetLanguageText(key, usedProperties.cultureInfo);
        }
        /// <summary>
        /// Sets the translated texts on every control under tableLayoutPanelMain, then rebinds the
        /// combos to the item tables for the current culture.
        /// </summary>
        public void UpdateLanguage() {
            Obdalin.Intrastat.Program.SetLanguageText(tableLayoutPanelMain, usedProperties.cultureInfo);
            comboNatureOfTransaction.DataSource = usedProperties.dtTransactionType;
            comboRegion.DataSource = usedProperties.dtRegion;
            comboModeOfTransport.DataSource = usedProperties.dtFret;
            comboTermsOfDelivery.DataSource = usedProperties.dtDeliveryTerm;
        }
        /// <summary>
        /// Without force only empty fields are filled; with force every listed field is
        /// overwritten.
        /// </summary>
        public void RefreshParamObdalin(bool force = false) {
            ObdalinData obdalinData = usedProperties.obdalinData;
            if (String.IsNullOrEmpty(tbAddressContact_Declarant.Text) | force) {
                tbAddressContact_Declarant.Text = obdalinData.GetParam("NAMESIG1") + "\n" + obdalinData.GetParam("SOCADR1") + "\n" + obdalinData.GetParam("SOCZIP") + " " + obdalinData.GetParam("SOCCITY");
            }
            if (String.IsNullOrEmpty(tbAddressContact_Third.Text) | force) {
                tbAddressContact_Third.Text = obdalinData.GetParam("EXPADR1") + "\n" + obdalinData.GetParam("EXPADR2");
            }
            // Pairs each text box with the parameter key it is filled from; the declarant's phone
            // is handled here too.
            List<(Control, string)> listThirdParty = new List<(Control, string)> {
                (tbPhone_Declarant, "NUMTEL"),
                (tbEntrepriseNr_Third, "EXPENT"),
                (tbName_Third, "EXPNAME"),
                (tbPhone_Third, "EXPTEL"),
                (tbFax_Third, "EXPFAX"),
                (tbPostCode_Third, "EXPZIP" )
            };
            foreach ((Control uc, string param) in listThirdParty) {
                if (String.IsNullOrEmpty(uc.Text) | force) {
                    uc.Text = obdalinData.GetParam(param);
                }
            }
            // Unlike the other fields this one is set whenever the value is longer than two
            // characters, even without force. Dots are removed and the first two characters
            // dropped, so "BE0123.456.789" becomes "0123456789".
            string? socvatNo = obdalinData.GetParam("SOCVATNO").TrimEnd();
            if (!string.IsNullOrEmpty(socvatNo)&&socvatNo.Length>2) tbDeclarantEntrepriseNr.Text =socvatNo.Replace(".", "").Substring(2);
            
        }

        private void bRecoversFromObdalin_Click(object sender, EventArgs e) {
            RefreshParamObdalin(true);
        }
    }
}
