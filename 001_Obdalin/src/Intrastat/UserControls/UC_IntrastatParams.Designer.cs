namespace Intrastat.UserControls {
    partial class UC_IntrastatParams {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            tabControlParam = new System.Windows.Forms.TabControl();
            tabDefaultValues = new System.Windows.Forms.TabPage();
            groupCompleteDeclarationsOnly = new System.Windows.Forms.GroupBox();
            tableLayoutPanelGroupCompleteDeclaration = new System.Windows.Forms.TableLayoutPanel();
            comboTermsOfDelivery = new System.Windows.Forms.ComboBox();
            comboModeOfTransport = new System.Windows.Forms.ComboBox();
            cbArrival = new System.Windows.Forms.CheckBox();
            cbExpedition = new System.Windows.Forms.CheckBox();
            lModeOfTransport = new System.Windows.Forms.Label();
            lTermsOfDelivery = new System.Windows.Forms.Label();
            groupSimplifiedAndCompleteDeclarations = new System.Windows.Forms.GroupBox();
            tableLayoutPanelGroupSimplied = new System.Windows.Forms.TableLayoutPanel();
            lRegion = new System.Windows.Forms.Label();
            lNatureOfTransaction = new System.Windows.Forms.Label();
            comboNatureOfTransaction = new System.Windows.Forms.ComboBox();
            comboRegion = new System.Windows.Forms.ComboBox();
            rbOneFlow = new System.Windows.Forms.RadioButton();
            rbTwoFlow = new System.Windows.Forms.RadioButton();
            cbAskIfFileIsReplaceOrAdd = new System.Windows.Forms.CheckBox();
            tabDeclarant = new System.Windows.Forms.TabPage();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            groupDeclarant = new System.Windows.Forms.GroupBox();
            tableLayoutPanelGroupDeclarant = new System.Windows.Forms.TableLayoutPanel();
            tbAddressContact_Declarant = new System.Windows.Forms.TextBox();
            tbFax_Declarant = new System.Windows.Forms.TextBox();
            tbPhone_Declarant = new System.Windows.Forms.TextBox();
            tbEstablishmentNumber = new System.Windows.Forms.TextBox();
            lDeclarantEntrepriseNr = new System.Windows.Forms.Label();
            lEstablishmentNumber = new System.Windows.Forms.Label();
            lName_Declarant = new System.Windows.Forms.Label();
            lEntrepriseNr10Digits = new System.Windows.Forms.Label();
            lPhone_Declarant = new System.Windows.Forms.Label();
            lFax_Declarant = new System.Windows.Forms.Label();
            lAddressContact_Declarant = new System.Windows.Forms.Label();
            tbDeclarantEntrepriseNr = new System.Windows.Forms.TextBox();
            tbName_Declarant = new System.Windows.Forms.TextBox();
            bRecoversFromObdalin = new System.Windows.Forms.Button();
            groupThirdPartyDecl = new System.Windows.Forms.GroupBox();
            tableLayoutPanelGroupThirdPartyDecl = new System.Windows.Forms.TableLayoutPanel();
            tbAddressContact_Third = new System.Windows.Forms.TextBox();
            tbFax_Third = new System.Windows.Forms.TextBox();
            tbPhone_Third = new System.Windows.Forms.TextBox();
            tbName_Third = new System.Windows.Forms.TextBox();
            tbPostCode_Third = new System.Windows.Forms.TextBox();
            tbEntrepriseNr_Third = new System.Windows.Forms.TextBox();
            lEntrepriseNr = new System.Windows.Forms.Label();
            lPostCode = new System.Windows.Forms.Label();
            lCounrtyCodeThirdPartyDeclEntrepriseNr = new System.Windows.Forms.Label();
            lName_ThirdParty = new System.Windows.Forms.Label();
            lPhone_ThirdParty = new System.Windows.Forms.Label();
            lFax_ThirdParty = new System.Windows.Forms.Label();
            lAddressContact_ThirdParty = new System.Windows.Forms.Label();
            tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            bOk = new System.Windows.Forms.Button();
            bCancel = new System.Windows.Forms.Button();
            tabControlParam.SuspendLayout();
            tabDefaultValues.SuspendLayout();
            groupCompleteDeclarationsOnly.SuspendLayout();
            tableLayoutPanelGroupCompleteDeclaration.SuspendLayout();
            groupSimplifiedAndCompleteDeclarations.SuspendLayout();
            tableLayoutPanelGroupSimplied.SuspendLayout();
            tabDeclarant.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            groupDeclarant.SuspendLayout();
            tableLayoutPanelGroupDeclarant.SuspendLayout();
            groupThirdPartyDecl.SuspendLayout();
            tableLayoutPanelGroupThirdPartyDecl.SuspendLayout();
            tableLayoutPanelMain.SuspendLayout();
            SuspendLayout();
            // 
            // tabControlParam
            // 
            tableLayoutPanelMain.SetColumnSpan(tabControlParam, 3);
            tabControlParam.Controls.Add(tabDefaultValues);
            tabControlParam.Controls.Add(tabDeclarant);
            tabControlParam.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControlParam.Location = new System.Drawing.Point(3, 3);
            tabControlParam.Name = "tabControlParam";
            tabControlParam.SelectedIndex = 0;
            tabControlParam.Size = new System.Drawing.Size(794, 504);
            tabControlParam.TabIndex = 0;
            // 
            // tabDefaultValues
            // 
            tabDefaultValues.Controls.Add(groupCompleteDeclarationsOnly);
            tabDefaultValues.Controls.Add(groupSimplifiedAndCompleteDeclarations);
            tabDefaultValues.Location = new System.Drawing.Point(4, 24);
            tabDefaultValues.Name = "tabDefaultValues";
            tabDefaultValues.Padding = new System.Windows.Forms.Padding(3);
            tabDefaultValues.Size = new System.Drawing.Size(786, 476);
            tabDefaultValues.TabIndex = 0;
            tabDefaultValues.Text = "tabDefaultValues";
            tabDefaultValues.UseVisualStyleBackColor = true;
            // 
            // groupCompleteDeclarationsOnly
            // 
            groupCompleteDeclarationsOnly.Controls.Add(tableLayoutPanelGroupCompleteDeclaration);
            groupCompleteDeclarationsOnly.Dock = System.Windows.Forms.DockStyle.Fill;
            groupCompleteDeclarationsOnly.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            groupCompleteDeclarationsOnly.Location = new System.Drawing.Point(3, 253);
            groupCompleteDeclarationsOnly.Name = "groupCompleteDeclarationsOnly";
            groupCompleteDeclarationsOnly.Size = new System.Drawing.Size(780, 220);
            groupCompleteDeclarationsOnly.TabIndex = 1;
            groupCompleteDeclarationsOnly.TabStop = false;
            groupCompleteDeclarationsOnly.Text = "groupCompleteDeclarationsOnly";
            // 
            // tableLayoutPanelGroupCompleteDeclaration
            // 
            tableLayoutPanelGroupCompleteDeclaration.ColumnCount = 2;
            tableLayoutPanelGroupCompleteDeclaration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            tableLayoutPanelGroupCompleteDeclaration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanelGroupCompleteDeclaration.Controls.Add(comboTermsOfDelivery, 1, 3);
            tableLayoutPanelGroupCompleteDeclaration.Controls.Add(comboModeOfTransport, 1, 2);
            tableLayoutPanelGroupCompleteDeclaration.Controls.Add(cbArrival, 0, 0);
            tableLayoutPanelGroupCompleteDeclaration.Controls.Add(cbExpedition, 0, 1);
            tableLayoutPanelGroupCompleteDeclaration.Controls.Add(lModeOfTransport, 0, 2);
            tableLayoutPanelGroupCompleteDeclaration.Controls.Add(lTermsOfDelivery, 0, 3);
            tableLayoutPanelGroupCompleteDeclaration.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelGroupCompleteDeclaration.Location = new System.Drawing.Point(3, 19);
            tableLayoutPanelGroupCompleteDeclaration.Name = "tableLayoutPanelGroupCompleteDeclaration";
            tableLayoutPanelGroupCompleteDeclaration.RowCount = 4;
            tableLayoutPanelGroupCompleteDeclaration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupCompleteDeclaration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupCompleteDeclaration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupCompleteDeclaration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanelGroupCompleteDeclaration.Size = new System.Drawing.Size(774, 198);
            tableLayoutPanelGroupCompleteDeclaration.TabIndex = 0;
            // 
            // comboTermsOfDelivery
            // 
            comboTermsOfDelivery.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            comboTermsOfDelivery.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            comboTermsOfDelivery.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboTermsOfDelivery.DropDownWidth = 400;
            comboTermsOfDelivery.FormattingEnabled = true;
            comboTermsOfDelivery.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            comboTermsOfDelivery.Location = new System.Drawing.Point(143, 93);
            comboTermsOfDelivery.Name = "comboTermsOfDelivery";
            comboTermsOfDelivery.Size = new System.Drawing.Size(247, 23);
            comboTermsOfDelivery.TabIndex = 5;
            // 
            // comboModeOfTransport
            // 
            comboModeOfTransport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboModeOfTransport.DropDownWidth = 300;
            comboModeOfTransport.FormattingEnabled = true;
            comboModeOfTransport.Location = new System.Drawing.Point(143, 63);
            comboModeOfTransport.Name = "comboModeOfTransport";
            comboModeOfTransport.Size = new System.Drawing.Size(247, 23);
            comboModeOfTransport.TabIndex = 4;
            // 
            // cbArrival
            // 
            cbArrival.AutoSize = true;
            tableLayoutPanelGroupCompleteDeclaration.SetColumnSpan(cbArrival, 2);
            cbArrival.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cbArrival.Location = new System.Drawing.Point(3, 6);
            cbArrival.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            cbArrival.Name = "cbArrival";
            cbArrival.Size = new System.Drawing.Size(73, 19);
            cbArrival.TabIndex = 0;
            cbArrival.Text = "cbArrival";
            cbArrival.UseVisualStyleBackColor = true;
            // 
            // cbExpedition
            // 
            cbExpedition.AutoSize = true;
            tableLayoutPanelGroupCompleteDeclaration.SetColumnSpan(cbExpedition, 2);
            cbExpedition.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cbExpedition.Location = new System.Drawing.Point(3, 33);
            cbExpedition.Name = "cbExpedition";
            cbExpedition.Size = new System.Drawing.Size(95, 19);
            cbExpedition.TabIndex = 1;
            cbExpedition.Text = "cbExpedition";
            cbExpedition.UseVisualStyleBackColor = true;
            // 
            // lModeOfTransport
            // 
            lModeOfTransport.AutoSize = true;
            lModeOfTransport.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lModeOfTransport.Location = new System.Drawing.Point(3, 66);
            lModeOfTransport.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lModeOfTransport.Name = "lModeOfTransport";
            lModeOfTransport.Size = new System.Drawing.Size(103, 15);
            lModeOfTransport.TabIndex = 2;
            lModeOfTransport.Text = "lModeOfTransport";
            // 
            // lTermsOfDelivery
            // 
            lTermsOfDelivery.AutoSize = true;
            lTermsOfDelivery.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lTermsOfDelivery.Location = new System.Drawing.Point(3, 96);
            lTermsOfDelivery.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lTermsOfDelivery.Name = "lTermsOfDelivery";
            lTermsOfDelivery.Size = new System.Drawing.Size(96, 15);
            lTermsOfDelivery.TabIndex = 3;
            lTermsOfDelivery.Text = "lTermsOfDelivery";
            // 
            // groupSimplifiedAndCompleteDeclarations
            // 
            groupSimplifiedAndCompleteDeclarations.Controls.Add(tableLayoutPanelGroupSimplied);
            groupSimplifiedAndCompleteDeclarations.Dock = System.Windows.Forms.DockStyle.Top;
            groupSimplifiedAndCompleteDeclarations.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            groupSimplifiedAndCompleteDeclarations.Location = new System.Drawing.Point(3, 3);
            groupSimplifiedAndCompleteDeclarations.Name = "groupSimplifiedAndCompleteDeclarations";
            groupSimplifiedAndCompleteDeclarations.Size = new System.Drawing.Size(780, 250);
            groupSimplifiedAndCompleteDeclarations.TabIndex = 0;
            groupSimplifiedAndCompleteDeclarations.TabStop = false;
            groupSimplifiedAndCompleteDeclarations.Text = "groupSimplifiedAndCompleteDeclarations";
            // 
            // tableLayoutPanelGroupSimplied
            // 
            tableLayoutPanelGroupSimplied.ColumnCount = 2;
            tableLayoutPanelGroupSimplied.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            tableLayoutPanelGroupSimplied.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelGroupSimplied.Controls.Add(lRegion, 0, 1);
            tableLayoutPanelGroupSimplied.Controls.Add(lNatureOfTransaction, 0, 0);
            tableLayoutPanelGroupSimplied.Controls.Add(comboNatureOfTransaction, 1, 0);
            tableLayoutPanelGroupSimplied.Controls.Add(comboRegion, 1, 1);
            tableLayoutPanelGroupSimplied.Controls.Add(rbOneFlow, 0, 3);
            tableLayoutPanelGroupSimplied.Controls.Add(rbTwoFlow, 0, 4);
            tableLayoutPanelGroupSimplied.Controls.Add(cbAskIfFileIsReplaceOrAdd, 0, 5);
            tableLayoutPanelGroupSimplied.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelGroupSimplied.Location = new System.Drawing.Point(3, 19);
            tableLayoutPanelGroupSimplied.Name = "tableLayoutPanelGroupSimplied";
            tableLayoutPanelGroupSimplied.RowCount = 6;
            tableLayoutPanelGroupSimplied.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupSimplied.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupSimplied.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tableLayoutPanelGroupSimplied.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanelGroupSimplied.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupSimplied.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanelGroupSimplied.Size = new System.Drawing.Size(774, 228);
            tableLayoutPanelGroupSimplied.TabIndex = 2;
            // 
            // lRegion
            // 
            lRegion.AutoSize = true;
            lRegion.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lRegion.Location = new System.Drawing.Point(3, 36);
            lRegion.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            lRegion.Name = "lRegion";
            lRegion.Size = new System.Drawing.Size(47, 15);
            lRegion.TabIndex = 3;
            lRegion.Text = "lRegion";
            // 
            // lNatureOfTransaction
            // 
            lNatureOfTransaction.AutoSize = true;
            lNatureOfTransaction.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lNatureOfTransaction.Location = new System.Drawing.Point(3, 6);
            lNatureOfTransaction.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            lNatureOfTransaction.Name = "lNatureOfTransaction";
            lNatureOfTransaction.Size = new System.Drawing.Size(119, 15);
            lNatureOfTransaction.TabIndex = 1;
            lNatureOfTransaction.Text = "lNatureOfTransaction";
            // 
            // comboNatureOfTransaction
            // 
            comboNatureOfTransaction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboNatureOfTransaction.DropDownWidth = 650;
            comboNatureOfTransaction.FormattingEnabled = true;
            comboNatureOfTransaction.Location = new System.Drawing.Point(143, 3);
            comboNatureOfTransaction.Name = "comboNatureOfTransaction";
            comboNatureOfTransaction.Size = new System.Drawing.Size(247, 23);
            comboNatureOfTransaction.TabIndex = 0;
            // 
            // comboRegion
            // 
            comboRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboRegion.FormattingEnabled = true;
            comboRegion.Location = new System.Drawing.Point(143, 33);
            comboRegion.Name = "comboRegion";
            comboRegion.Size = new System.Drawing.Size(247, 23);
            comboRegion.TabIndex = 2;
            // 
            // rbOneFlow
            // 
            rbOneFlow.AutoSize = true;
            tableLayoutPanelGroupSimplied.SetColumnSpan(rbOneFlow, 2);
            rbOneFlow.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            rbOneFlow.Location = new System.Drawing.Point(3, 113);
            rbOneFlow.Name = "rbOneFlow";
            rbOneFlow.Size = new System.Drawing.Size(83, 19);
            rbOneFlow.TabIndex = 4;
            rbOneFlow.TabStop = true;
            rbOneFlow.Text = "rbOneFlow";
            rbOneFlow.UseVisualStyleBackColor = true;
            // 
            // rbTwoFlow
            // 
            rbTwoFlow.AutoSize = true;
            rbTwoFlow.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            rbTwoFlow.Location = new System.Drawing.Point(3, 135);
            rbTwoFlow.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            rbTwoFlow.Name = "rbTwoFlow";
            rbTwoFlow.Size = new System.Drawing.Size(82, 19);
            rbTwoFlow.TabIndex = 5;
            rbTwoFlow.TabStop = true;
            rbTwoFlow.Text = "rbTwoFlow";
            rbTwoFlow.UseVisualStyleBackColor = true;
            // 
            // cbAskIfFileIsReplaceOrAdd
            // 
            cbAskIfFileIsReplaceOrAdd.AutoSize = true;
            tableLayoutPanelGroupSimplied.SetColumnSpan(cbAskIfFileIsReplaceOrAdd, 2);
            cbAskIfFileIsReplaceOrAdd.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cbAskIfFileIsReplaceOrAdd.Location = new System.Drawing.Point(3, 168);
            cbAskIfFileIsReplaceOrAdd.Name = "cbAskIfFileIsReplaceOrAdd";
            cbAskIfFileIsReplaceOrAdd.Size = new System.Drawing.Size(167, 19);
            cbAskIfFileIsReplaceOrAdd.TabIndex = 6;
            cbAskIfFileIsReplaceOrAdd.Text = "cbAskIfFileIsReplaceOrAdd";
            cbAskIfFileIsReplaceOrAdd.UseVisualStyleBackColor = true;
            // 
            // tabDeclarant
            // 
            tabDeclarant.Controls.Add(tableLayoutPanel2);
            tabDeclarant.Location = new System.Drawing.Point(4, 24);
            tabDeclarant.Name = "tabDeclarant";
            tabDeclarant.Padding = new System.Windows.Forms.Padding(3);
            tabDeclarant.Size = new System.Drawing.Size(786, 476);
            tabDeclarant.TabIndex = 1;
            tabDeclarant.Text = "tabDeclarant";
            tabDeclarant.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.Controls.Add(groupDeclarant, 0, 0);
            tableLayoutPanel2.Controls.Add(groupThirdPartyDecl, 1, 0);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.Size = new System.Drawing.Size(780, 470);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // groupDeclarant
            // 
            groupDeclarant.Controls.Add(tableLayoutPanelGroupDeclarant);
            groupDeclarant.Dock = System.Windows.Forms.DockStyle.Fill;
            groupDeclarant.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            groupDeclarant.Location = new System.Drawing.Point(3, 3);
            groupDeclarant.Name = "groupDeclarant";
            groupDeclarant.Size = new System.Drawing.Size(384, 464);
            groupDeclarant.TabIndex = 0;
            groupDeclarant.TabStop = false;
            groupDeclarant.Text = "groupDeclarant";
            // 
            // tableLayoutPanelGroupDeclarant
            // 
            tableLayoutPanelGroupDeclarant.ColumnCount = 5;
            tableLayoutPanelGroupDeclarant.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            tableLayoutPanelGroupDeclarant.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelGroupDeclarant.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupDeclarant.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            tableLayoutPanelGroupDeclarant.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanelGroupDeclarant.Controls.Add(tbAddressContact_Declarant, 0, 6);
            tableLayoutPanelGroupDeclarant.Controls.Add(tbFax_Declarant, 1, 4);
            tableLayoutPanelGroupDeclarant.Controls.Add(tbPhone_Declarant, 1, 3);
            tableLayoutPanelGroupDeclarant.Controls.Add(tbEstablishmentNumber, 4, 0);
            tableLayoutPanelGroupDeclarant.Controls.Add(lDeclarantEntrepriseNr, 0, 0);
            tableLayoutPanelGroupDeclarant.Controls.Add(lEstablishmentNumber, 2, 0);
            tableLayoutPanelGroupDeclarant.Controls.Add(lName_Declarant, 0, 2);
            tableLayoutPanelGroupDeclarant.Controls.Add(lEntrepriseNr10Digits, 1, 1);
            tableLayoutPanelGroupDeclarant.Controls.Add(lPhone_Declarant, 0, 3);
            tableLayoutPanelGroupDeclarant.Controls.Add(lFax_Declarant, 0, 4);
            tableLayoutPanelGroupDeclarant.Controls.Add(lAddressContact_Declarant, 0, 5);
            tableLayoutPanelGroupDeclarant.Controls.Add(tbDeclarantEntrepriseNr, 1, 0);
            tableLayoutPanelGroupDeclarant.Controls.Add(tbName_Declarant, 1, 2);
            tableLayoutPanelGroupDeclarant.Controls.Add(bRecoversFromObdalin, 3, 3);
            tableLayoutPanelGroupDeclarant.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelGroupDeclarant.Location = new System.Drawing.Point(3, 19);
            tableLayoutPanelGroupDeclarant.Name = "tableLayoutPanelGroupDeclarant";
            tableLayoutPanelGroupDeclarant.RowCount = 7;
            tableLayoutPanelGroupDeclarant.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupDeclarant.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupDeclarant.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupDeclarant.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupDeclarant.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupDeclarant.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupDeclarant.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelGroupDeclarant.Size = new System.Drawing.Size(378, 442);
            tableLayoutPanelGroupDeclarant.TabIndex = 0;
            // 
            // tbAddressContact_Declarant
            // 
            tableLayoutPanelGroupDeclarant.SetColumnSpan(tbAddressContact_Declarant, 5);
            tbAddressContact_Declarant.Dock = System.Windows.Forms.DockStyle.Fill;
            tbAddressContact_Declarant.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbAddressContact_Declarant.Location = new System.Drawing.Point(12, 183);
            tbAddressContact_Declarant.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            tbAddressContact_Declarant.Multiline = true;
            tbAddressContact_Declarant.Name = "tbAddressContact_Declarant";
            tbAddressContact_Declarant.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            tbAddressContact_Declarant.Size = new System.Drawing.Size(363, 256);
            tbAddressContact_Declarant.TabIndex = 13;
            // 
            // tbFax_Declarant
            // 
            tableLayoutPanelGroupDeclarant.SetColumnSpan(tbFax_Declarant, 2);
            tbFax_Declarant.Dock = System.Windows.Forms.DockStyle.Fill;
            tbFax_Declarant.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbFax_Declarant.Location = new System.Drawing.Point(153, 123);
            tbFax_Declarant.Name = "tbFax_Declarant";
            tbFax_Declarant.Size = new System.Drawing.Size(52, 23);
            tbFax_Declarant.TabIndex = 12;
            tbFax_Declarant.Visible = false;
            // 
            // tbPhone_Declarant
            // 
            tableLayoutPanelGroupDeclarant.SetColumnSpan(tbPhone_Declarant, 2);
            tbPhone_Declarant.Dock = System.Windows.Forms.DockStyle.Fill;
            tbPhone_Declarant.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbPhone_Declarant.Location = new System.Drawing.Point(153, 93);
            tbPhone_Declarant.Name = "tbPhone_Declarant";
            tbPhone_Declarant.Size = new System.Drawing.Size(52, 23);
            tbPhone_Declarant.TabIndex = 10;
            // 
            // tbEstablishmentNumber
            // 
            tbEstablishmentNumber.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbEstablishmentNumber.Location = new System.Drawing.Point(341, 3);
            tbEstablishmentNumber.Name = "tbEstablishmentNumber";
            tbEstablishmentNumber.Size = new System.Drawing.Size(34, 23);
            tbEstablishmentNumber.TabIndex = 8;
            // 
            // lDeclarantEntrepriseNr
            // 
            lDeclarantEntrepriseNr.AutoSize = true;
            lDeclarantEntrepriseNr.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lDeclarantEntrepriseNr.Location = new System.Drawing.Point(3, 6);
            lDeclarantEntrepriseNr.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lDeclarantEntrepriseNr.Name = "lDeclarantEntrepriseNr";
            lDeclarantEntrepriseNr.Size = new System.Drawing.Size(125, 15);
            lDeclarantEntrepriseNr.TabIndex = 0;
            lDeclarantEntrepriseNr.Text = "lDeclarantEntrepriseNr";
            // 
            // lEstablishmentNumber
            // 
            lEstablishmentNumber.AutoSize = true;
            tableLayoutPanelGroupDeclarant.SetColumnSpan(lEstablishmentNumber, 2);
            lEstablishmentNumber.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lEstablishmentNumber.Location = new System.Drawing.Point(181, 6);
            lEstablishmentNumber.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lEstablishmentNumber.Name = "lEstablishmentNumber";
            lEstablishmentNumber.Size = new System.Drawing.Size(128, 15);
            lEstablishmentNumber.TabIndex = 1;
            lEstablishmentNumber.Text = "lEstablishmentNumber";
            // 
            // lName_Declarant
            // 
            lName_Declarant.AutoSize = true;
            lName_Declarant.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lName_Declarant.Location = new System.Drawing.Point(3, 66);
            lName_Declarant.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lName_Declarant.Name = "lName_Declarant";
            lName_Declarant.Size = new System.Drawing.Size(97, 15);
            lName_Declarant.TabIndex = 3;
            lName_Declarant.Text = "lName_Declarant";
            // 
            // lEntrepriseNr10Digits
            // 
            lEntrepriseNr10Digits.AutoSize = true;
            tableLayoutPanelGroupDeclarant.SetColumnSpan(lEntrepriseNr10Digits, 4);
            lEntrepriseNr10Digits.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lEntrepriseNr10Digits.Location = new System.Drawing.Point(153, 30);
            lEntrepriseNr10Digits.Name = "lEntrepriseNr10Digits";
            lEntrepriseNr10Digits.Size = new System.Drawing.Size(117, 15);
            lEntrepriseNr10Digits.TabIndex = 2;
            lEntrepriseNr10Digits.Text = "lEntrepriseNr10Digits";
            // 
            // lPhone_Declarant
            // 
            lPhone_Declarant.AutoSize = true;
            lPhone_Declarant.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lPhone_Declarant.Location = new System.Drawing.Point(3, 96);
            lPhone_Declarant.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lPhone_Declarant.Name = "lPhone_Declarant";
            lPhone_Declarant.Size = new System.Drawing.Size(99, 15);
            lPhone_Declarant.TabIndex = 4;
            lPhone_Declarant.Text = "lPhone_Declarant";
            // 
            // lFax_Declarant
            // 
            lFax_Declarant.AutoSize = true;
            lFax_Declarant.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lFax_Declarant.Location = new System.Drawing.Point(3, 126);
            lFax_Declarant.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lFax_Declarant.Name = "lFax_Declarant";
            lFax_Declarant.Size = new System.Drawing.Size(83, 15);
            lFax_Declarant.TabIndex = 5;
            lFax_Declarant.Text = "lFax_Declarant";
            lFax_Declarant.Visible = false;
            // 
            // lAddressContact_Declarant
            // 
            lAddressContact_Declarant.AutoSize = true;
            tableLayoutPanelGroupDeclarant.SetColumnSpan(lAddressContact_Declarant, 4);
            lAddressContact_Declarant.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lAddressContact_Declarant.Location = new System.Drawing.Point(3, 165);
            lAddressContact_Declarant.Margin = new System.Windows.Forms.Padding(3, 15, 3, 0);
            lAddressContact_Declarant.Name = "lAddressContact_Declarant";
            lAddressContact_Declarant.Size = new System.Drawing.Size(149, 15);
            lAddressContact_Declarant.TabIndex = 6;
            lAddressContact_Declarant.Text = "lAddressContact_Declarant";
            // 
            // tbDeclarantEntrepriseNr
            // 
            tbDeclarantEntrepriseNr.Dock = System.Windows.Forms.DockStyle.Fill;
            tbDeclarantEntrepriseNr.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbDeclarantEntrepriseNr.Location = new System.Drawing.Point(153, 3);
            tbDeclarantEntrepriseNr.Name = "tbDeclarantEntrepriseNr";
            tbDeclarantEntrepriseNr.ReadOnly = true;
            tbDeclarantEntrepriseNr.Size = new System.Drawing.Size(22, 23);
            tbDeclarantEntrepriseNr.TabIndex = 7;
            // 
            // tbName_Declarant
            // 
            tableLayoutPanelGroupDeclarant.SetColumnSpan(tbName_Declarant, 4);
            tbName_Declarant.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbName_Declarant.Location = new System.Drawing.Point(153, 63);
            tbName_Declarant.Name = "tbName_Declarant";
            tbName_Declarant.Size = new System.Drawing.Size(222, 23);
            tbName_Declarant.TabIndex = 9;
            // 
            // bRecoversFromObdalin
            // 
            tableLayoutPanelGroupDeclarant.SetColumnSpan(bRecoversFromObdalin, 2);
            bRecoversFromObdalin.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            bRecoversFromObdalin.Location = new System.Drawing.Point(211, 93);
            bRecoversFromObdalin.Name = "bRecoversFromObdalin";
            bRecoversFromObdalin.Size = new System.Drawing.Size(164, 24);
            bRecoversFromObdalin.TabIndex = 11;
            bRecoversFromObdalin.Text = "bRecoversFromObdalin";
            bRecoversFromObdalin.UseVisualStyleBackColor = true;
            bRecoversFromObdalin.Click += bRecoversFromObdalin_Click;
            // 
            // groupThirdPartyDecl
            // 
            groupThirdPartyDecl.Controls.Add(tableLayoutPanelGroupThirdPartyDecl);
            groupThirdPartyDecl.Dock = System.Windows.Forms.DockStyle.Fill;
            groupThirdPartyDecl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            groupThirdPartyDecl.Location = new System.Drawing.Point(393, 3);
            groupThirdPartyDecl.Name = "groupThirdPartyDecl";
            groupThirdPartyDecl.Size = new System.Drawing.Size(384, 464);
            groupThirdPartyDecl.TabIndex = 1;
            groupThirdPartyDecl.TabStop = false;
            groupThirdPartyDecl.Text = "groupThirdPartyDecl";
            // 
            // tableLayoutPanelGroupThirdPartyDecl
            // 
            tableLayoutPanelGroupThirdPartyDecl.ColumnCount = 4;
            tableLayoutPanelGroupThirdPartyDecl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            tableLayoutPanelGroupThirdPartyDecl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelGroupThirdPartyDecl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            tableLayoutPanelGroupThirdPartyDecl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(tbAddressContact_Third, 0, 6);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(tbFax_Third, 1, 4);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(tbPhone_Third, 1, 3);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(tbName_Third, 1, 2);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(tbPostCode_Third, 3, 0);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(tbEntrepriseNr_Third, 1, 0);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(lEntrepriseNr, 0, 0);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(lPostCode, 2, 0);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(lCounrtyCodeThirdPartyDeclEntrepriseNr, 1, 1);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(lName_ThirdParty, 0, 2);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(lPhone_ThirdParty, 0, 3);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(lFax_ThirdParty, 0, 4);
            tableLayoutPanelGroupThirdPartyDecl.Controls.Add(lAddressContact_ThirdParty, 0, 5);
            tableLayoutPanelGroupThirdPartyDecl.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelGroupThirdPartyDecl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tableLayoutPanelGroupThirdPartyDecl.Location = new System.Drawing.Point(3, 19);
            tableLayoutPanelGroupThirdPartyDecl.Name = "tableLayoutPanelGroupThirdPartyDecl";
            tableLayoutPanelGroupThirdPartyDecl.RowCount = 7;
            tableLayoutPanelGroupThirdPartyDecl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupThirdPartyDecl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupThirdPartyDecl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupThirdPartyDecl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupThirdPartyDecl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupThirdPartyDecl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanelGroupThirdPartyDecl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelGroupThirdPartyDecl.Size = new System.Drawing.Size(378, 442);
            tableLayoutPanelGroupThirdPartyDecl.TabIndex = 0;
            // 
            // tbAddressContact_Third
            // 
            tableLayoutPanelGroupThirdPartyDecl.SetColumnSpan(tbAddressContact_Third, 5);
            tbAddressContact_Third.Dock = System.Windows.Forms.DockStyle.Fill;
            tbAddressContact_Third.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbAddressContact_Third.Location = new System.Drawing.Point(12, 183);
            tbAddressContact_Third.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            tbAddressContact_Third.Multiline = true;
            tbAddressContact_Third.Name = "tbAddressContact_Third";
            tbAddressContact_Third.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            tbAddressContact_Third.Size = new System.Drawing.Size(363, 256);
            tbAddressContact_Third.TabIndex = 14;
            // 
            // tbFax_Third
            // 
            tableLayoutPanelGroupThirdPartyDecl.SetColumnSpan(tbFax_Third, 2);
            tbFax_Third.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbFax_Third.Location = new System.Drawing.Point(143, 123);
            tbFax_Third.Name = "tbFax_Third";
            tbFax_Third.Size = new System.Drawing.Size(124, 23);
            tbFax_Third.TabIndex = 12;
            tbFax_Third.Visible = false;
            // 
            // tbPhone_Third
            // 
            tableLayoutPanelGroupThirdPartyDecl.SetColumnSpan(tbPhone_Third, 2);
            tbPhone_Third.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbPhone_Third.Location = new System.Drawing.Point(143, 93);
            tbPhone_Third.Name = "tbPhone_Third";
            tbPhone_Third.Size = new System.Drawing.Size(124, 23);
            tbPhone_Third.TabIndex = 11;
            // 
            // tbName_Third
            // 
            tableLayoutPanelGroupThirdPartyDecl.SetColumnSpan(tbName_Third, 3);
            tbName_Third.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbName_Third.Location = new System.Drawing.Point(143, 63);
            tbName_Third.Name = "tbName_Third";
            tbName_Third.Size = new System.Drawing.Size(232, 23);
            tbName_Third.TabIndex = 10;
            // 
            // tbPostCode_Third
            // 
            tbPostCode_Third.Dock = System.Windows.Forms.DockStyle.Fill;
            tbPostCode_Third.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbPostCode_Third.Location = new System.Drawing.Point(321, 3);
            tbPostCode_Third.Name = "tbPostCode_Third";
            tbPostCode_Third.Size = new System.Drawing.Size(54, 23);
            tbPostCode_Third.TabIndex = 9;
            // 
            // tbEntrepriseNr_Third
            // 
            tbEntrepriseNr_Third.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tbEntrepriseNr_Third.Location = new System.Drawing.Point(143, 3);
            tbEntrepriseNr_Third.Name = "tbEntrepriseNr_Third";
            tbEntrepriseNr_Third.Size = new System.Drawing.Size(112, 23);
            tbEntrepriseNr_Third.TabIndex = 8;
            // 
            // lEntrepriseNr
            // 
            lEntrepriseNr.AutoSize = true;
            lEntrepriseNr.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lEntrepriseNr.Location = new System.Drawing.Point(3, 6);
            lEntrepriseNr.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lEntrepriseNr.Name = "lEntrepriseNr";
            lEntrepriseNr.Size = new System.Drawing.Size(75, 15);
            lEntrepriseNr.TabIndex = 1;
            lEntrepriseNr.Text = "lEntrepriseNr";
            // 
            // lPostCode
            // 
            lPostCode.AutoSize = true;
            lPostCode.Dock = System.Windows.Forms.DockStyle.Left;
            lPostCode.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lPostCode.Location = new System.Drawing.Point(267, 6);
            lPostCode.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lPostCode.Name = "lPostCode";
            lPostCode.Size = new System.Drawing.Size(48, 24);
            lPostCode.TabIndex = 2;
            lPostCode.Text = "lPostCode";
            // 
            // lCounrtyCodeThirdPartyDeclEntrepriseNr
            // 
            lCounrtyCodeThirdPartyDeclEntrepriseNr.AutoSize = true;
            tableLayoutPanelGroupThirdPartyDecl.SetColumnSpan(lCounrtyCodeThirdPartyDeclEntrepriseNr, 3);
            lCounrtyCodeThirdPartyDeclEntrepriseNr.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lCounrtyCodeThirdPartyDeclEntrepriseNr.Location = new System.Drawing.Point(143, 30);
            lCounrtyCodeThirdPartyDeclEntrepriseNr.Name = "lCounrtyCodeThirdPartyDeclEntrepriseNr";
            lCounrtyCodeThirdPartyDeclEntrepriseNr.Size = new System.Drawing.Size(223, 15);
            lCounrtyCodeThirdPartyDeclEntrepriseNr.TabIndex = 3;
            lCounrtyCodeThirdPartyDeclEntrepriseNr.Text = "lCounrtyCodeThirdPartyDeclEntrepriseNr";
            // 
            // lName_ThirdParty
            // 
            lName_ThirdParty.AutoSize = true;
            lName_ThirdParty.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lName_ThirdParty.Location = new System.Drawing.Point(3, 66);
            lName_ThirdParty.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lName_ThirdParty.Name = "lName_ThirdParty";
            lName_ThirdParty.Size = new System.Drawing.Size(101, 15);
            lName_ThirdParty.TabIndex = 4;
            lName_ThirdParty.Text = "lName_ThirdParty";
            // 
            // lPhone_ThirdParty
            // 
            lPhone_ThirdParty.AutoSize = true;
            lPhone_ThirdParty.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lPhone_ThirdParty.Location = new System.Drawing.Point(3, 96);
            lPhone_ThirdParty.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lPhone_ThirdParty.Name = "lPhone_ThirdParty";
            lPhone_ThirdParty.Size = new System.Drawing.Size(103, 15);
            lPhone_ThirdParty.TabIndex = 5;
            lPhone_ThirdParty.Text = "lPhone_ThirdParty";
            // 
            // lFax_ThirdParty
            // 
            lFax_ThirdParty.AutoSize = true;
            lFax_ThirdParty.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lFax_ThirdParty.Location = new System.Drawing.Point(3, 126);
            lFax_ThirdParty.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lFax_ThirdParty.Name = "lFax_ThirdParty";
            lFax_ThirdParty.Size = new System.Drawing.Size(87, 15);
            lFax_ThirdParty.TabIndex = 6;
            lFax_ThirdParty.Text = "lFax_ThirdParty";
            lFax_ThirdParty.Visible = false;
            // 
            // lAddressContact_ThirdParty
            // 
            lAddressContact_ThirdParty.AutoSize = true;
            tableLayoutPanelGroupThirdPartyDecl.SetColumnSpan(lAddressContact_ThirdParty, 4);
            lAddressContact_ThirdParty.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lAddressContact_ThirdParty.Location = new System.Drawing.Point(3, 165);
            lAddressContact_ThirdParty.Margin = new System.Windows.Forms.Padding(3, 15, 3, 0);
            lAddressContact_ThirdParty.Name = "lAddressContact_ThirdParty";
            lAddressContact_ThirdParty.Size = new System.Drawing.Size(153, 15);
            lAddressContact_ThirdParty.TabIndex = 7;
            lAddressContact_ThirdParty.Text = "lAddressContact_ThirdParty";
            // 
            // tableLayoutPanelMain
            // 
            tableLayoutPanelMain.ColumnCount = 3;
            tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelMain.Controls.Add(tabControlParam, 0, 0);
            tableLayoutPanelMain.Controls.Add(bOk, 0, 1);
            tableLayoutPanelMain.Controls.Add(bCancel, 1, 1);
            tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            tableLayoutPanelMain.RowCount = 2;
            tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tableLayoutPanelMain.Size = new System.Drawing.Size(800, 560);
            tableLayoutPanelMain.TabIndex = 1;
            // 
            // bOk
            // 
            bOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            bOk.BackColor = System.Drawing.SystemColors.MenuHighlight;
            bOk.Location = new System.Drawing.Point(20, 520);
            bOk.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            bOk.Name = "bOk";
            bOk.Size = new System.Drawing.Size(100, 30);
            bOk.TabIndex = 1;
            bOk.Text = "bOk";
            bOk.UseVisualStyleBackColor = false;
            bOk.Click += bOk_Click;
            // 
            // bCancel
            // 
            bCancel.Location = new System.Drawing.Point(120, 520);
            bCancel.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            bCancel.Name = "bCancel";
            bCancel.Size = new System.Drawing.Size(100, 30);
            bCancel.TabIndex = 2;
            bCancel.Text = "bCancel";
            bCancel.UseVisualStyleBackColor = true;
            bCancel.Click += bCancel_Click;
            // 
            // UC_IntrastatParams
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tableLayoutPanelMain);
            Name = "UC_IntrastatParams";
            Size = new System.Drawing.Size(800, 560);
            tabControlParam.ResumeLayout(false);
            tabDefaultValues.ResumeLayout(false);
            groupCompleteDeclarationsOnly.ResumeLayout(false);
            tableLayoutPanelGroupCompleteDeclaration.ResumeLayout(false);
            tableLayoutPanelGroupCompleteDeclaration.PerformLayout();
            groupSimplifiedAndCompleteDeclarations.ResumeLayout(false);
            tableLayoutPanelGroupSimplied.ResumeLayout(false);
            tableLayoutPanelGroupSimplied.PerformLayout();
            tabDeclarant.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            groupDeclarant.ResumeLayout(false);
            tableLayoutPanelGroupDeclarant.ResumeLayout(false);
            tableLayoutPanelGroupDeclarant.PerformLayout();
            groupThirdPartyDecl.ResumeLayout(false);
            tableLayoutPanelGroupThirdPartyDecl.ResumeLayout(false);
            tableLayoutPanelGroupThirdPartyDecl.PerformLayout();
            tableLayoutPanelMain.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlParam;
        private System.Windows.Forms.TabPage tabDefaultValues;
        private System.Windows.Forms.TabPage tabDeclarant;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.GroupBox groupCompleteDeclarationsOnly;
        private System.Windows.Forms.GroupBox groupSimplifiedAndCompleteDeclarations;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGroupCompleteDeclaration;
        private System.Windows.Forms.GroupBox groupDeclarant;
        private System.Windows.Forms.GroupBox groupThirdPartyDecl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.ComboBox comboNatureOfTransaction;
        private System.Windows.Forms.Label lNatureOfTransaction;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGroupSimplied;
        private System.Windows.Forms.Label lRegion;
        private System.Windows.Forms.ComboBox comboRegion;
        private System.Windows.Forms.RadioButton rbOneFlow;
        private System.Windows.Forms.RadioButton rbTwoFlow;
        private System.Windows.Forms.CheckBox cbAskIfFileIsReplaceOrAdd;
        private System.Windows.Forms.CheckBox cbArrival;
        private System.Windows.Forms.CheckBox cbExpedition;
        private System.Windows.Forms.ComboBox comboTermsOfDelivery;
        private System.Windows.Forms.ComboBox comboModeOfTransport;
        private System.Windows.Forms.Label lModeOfTransport;
        private System.Windows.Forms.Label lTermsOfDelivery;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGroupDeclarant;
        private System.Windows.Forms.Label lDeclarantEntrepriseNr;
        private System.Windows.Forms.Label lEstablishmentNumber;
        private System.Windows.Forms.Label lName_Declarant;
        private System.Windows.Forms.Label lEntrepriseNr10Digits;
        private System.Windows.Forms.Label lPhone_Declarant;
        private System.Windows.Forms.Label lFax_Declarant;
        private System.Windows.Forms.Label lAddressContact_Declarant;
        private System.Windows.Forms.TextBox tbEstablishmentNumber;
        private System.Windows.Forms.TextBox tbDeclarantEntrepriseNr;
        private System.Windows.Forms.TextBox tbAddressContact_Declarant;
        private System.Windows.Forms.TextBox tbFax_Declarant;
        private System.Windows.Forms.TextBox tbPhone_Declarant;
        private System.Windows.Forms.TextBox tbName_Declarant;
        private System.Windows.Forms.Button bRecoversFromObdalin;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGroupThirdPartyDecl;
        private System.Windows.Forms.TextBox tbEntrepriseNr_Third;
        private System.Windows.Forms.Label lEntrepriseNr;
        private System.Windows.Forms.Label lPostCode;
        private System.Windows.Forms.Label lCounrtyCodeThirdPartyDeclEntrepriseNr;
        private System.Windows.Forms.Label lName_ThirdParty;
        private System.Windows.Forms.Label lPhone_ThirdParty;
        private System.Windows.Forms.Label lFax_ThirdParty;
        private System.Windows.Forms.Label lAddressContact_ThirdParty;
        private System.Windows.Forms.TextBox tbAddressContact_Third;
        private System.Windows.Forms.TextBox tbFax_Third;
        private System.Windows.Forms.TextBox tbPhone_Third;
        private System.Windows.Forms.TextBox tbName_Third;
        private System.Windows.Forms.TextBox tbPostCode_Third;
    }
}
