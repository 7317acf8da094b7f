namespace FAIA
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxSaftFormat = new System.Windows.Forms.ComboBox();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.comboBoxFinancial = new System.Windows.Forms.ComboBox();
            this.comboBoxCompany = new System.Windows.Forms.ComboBox();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.buttonExportDirectory = new System.Windows.Forms.Button();
            this.textBoxExportDirectory = new System.Windows.Forms.TextBox();
            this.labelExportDirectory = new System.Windows.Forms.Label();
            this.labelCountry = new System.Windows.Forms.Label();
            this.radioBtnCivilYear = new System.Windows.Forms.RadioButton();
            this.radioBtnFiscalYear = new System.Windows.Forms.RadioButton();
            this.labelCompany = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelLogin = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.labelExporting = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxSaftFormat);
            this.groupBox1.Controls.Add(this.comboBoxYear);
            this.groupBox1.Controls.Add(this.comboBoxFinancial);
            this.groupBox1.Controls.Add(this.comboBoxCompany);
            this.groupBox1.Controls.Add(this.txtPwd);
            this.groupBox1.Controls.Add(this.txtLogin);
            this.groupBox1.Controls.Add(this.buttonExportDirectory);
            this.groupBox1.Controls.Add(this.textBoxExportDirectory);
            this.groupBox1.Controls.Add(this.labelExportDirectory);
            this.groupBox1.Controls.Add(this.labelCountry);
            this.groupBox1.Controls.Add(this.radioBtnCivilYear);
            this.groupBox1.Controls.Add(this.radioBtnFiscalYear);
            this.groupBox1.Controls.Add(this.labelCompany);
            this.groupBox1.Controls.Add(this.labelPassword);
            this.groupBox1.Controls.Add(this.labelLogin);
            this.groupBox1.Controls.Add(this.labelMessage);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(311, 363);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // comboBoxSaftFormat
            // 
            this.comboBoxSaftFormat.FormattingEnabled = true;
            this.comboBoxSaftFormat.Location = new System.Drawing.Point(130, 277);
            this.comboBoxSaftFormat.Name = "comboBoxSaftFormat";
            this.comboBoxSaftFormat.Size = new System.Drawing.Size(171, 23);
            this.comboBoxSaftFormat.TabIndex = 15;
            // 
            // comboBoxYear
            // 
            this.comboBoxYear.FormattingEnabled = true;
            this.comboBoxYear.Location = new System.Drawing.Point(130, 241);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(171, 23);
            this.comboBoxYear.TabIndex = 14;
            // 
            // comboBoxFinancial
            // 
            this.comboBoxFinancial.FormattingEnabled = true;
            this.comboBoxFinancial.Location = new System.Drawing.Point(130, 203);
            this.comboBoxFinancial.Name = "comboBoxFinancial";
            this.comboBoxFinancial.Size = new System.Drawing.Size(171, 23);
            this.comboBoxFinancial.TabIndex = 13;
            // 
            // comboBoxCompany
            // 
            this.comboBoxCompany.FormattingEnabled = true;
            this.comboBoxCompany.Location = new System.Drawing.Point(130, 154);
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Size = new System.Drawing.Size(171, 23);
            this.comboBoxCompany.TabIndex = 12;
            this.comboBoxCompany.DropDown += new System.EventHandler(this.CompanyDropDown);
            this.comboBoxCompany.SelectedIndexChanged += new System.EventHandler(this.CompanyComboboxSelectChanged);
            this.comboBoxCompany.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboboxkeypress);
            this.comboBoxCompany.Leave += new System.EventHandler(this.CompanyLeaveFocus);
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(130, 123);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(171, 23);
            this.txtPwd.TabIndex = 11;
            this.txtPwd.UseSystemPasswordChar = true;
            this.txtPwd.Leave += new System.EventHandler(this.PwdLostFocus);
            // 
            // txtLogin
            // 
            this.txtLogin.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtLogin.Location = new System.Drawing.Point(130, 92);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(171, 23);
            this.txtLogin.TabIndex = 10;
            this.txtLogin.Leave += new System.EventHandler(this.LoginLostFocus);
            // 
            // buttonExportDirectory
            // 
            this.buttonExportDirectory.Location = new System.Drawing.Point(273, 325);
            this.buttonExportDirectory.Name = "buttonExportDirectory";
            this.buttonExportDirectory.Size = new System.Drawing.Size(28, 23);
            this.buttonExportDirectory.TabIndex = 9;
            this.buttonExportDirectory.Text = "...";
            this.buttonExportDirectory.UseVisualStyleBackColor = true;
            this.buttonExportDirectory.Click += new System.EventHandler(this.buttonExportDirectory_Click);
            // 
            // textBoxExportDirectory
            // 
            this.textBoxExportDirectory.Enabled = false;
            this.textBoxExportDirectory.Location = new System.Drawing.Point(30, 325);
            this.textBoxExportDirectory.Name = "textBoxExportDirectory";
            this.textBoxExportDirectory.Size = new System.Drawing.Size(237, 23);
            this.textBoxExportDirectory.TabIndex = 8;
            // 
            // labelExportDirectory
            // 
            this.labelExportDirectory.AutoSize = true;
            this.labelExportDirectory.Location = new System.Drawing.Point(9, 305);
            this.labelExportDirectory.Name = "labelExportDirectory";
            this.labelExportDirectory.Size = new System.Drawing.Size(90, 15);
            this.labelExportDirectory.TabIndex = 7;
            this.labelExportDirectory.Text = "Export directory";
            // 
            // labelCountry
            // 
            this.labelCountry.AutoSize = true;
            this.labelCountry.Location = new System.Drawing.Point(9, 277);
            this.labelCountry.Name = "labelCountry";
            this.labelCountry.Size = new System.Drawing.Size(89, 15);
            this.labelCountry.TabIndex = 6;
            this.labelCountry.Text = "Country format";
            // 
            // radioBtnCivilYear
            // 
            this.radioBtnCivilYear.AutoSize = true;
            this.radioBtnCivilYear.Location = new System.Drawing.Point(9, 227);
            this.radioBtnCivilYear.Name = "radioBtnCivilYear";
            this.radioBtnCivilYear.Size = new System.Drawing.Size(73, 19);
            this.radioBtnCivilYear.TabIndex = 5;
            this.radioBtnCivilYear.TabStop = true;
            this.radioBtnCivilYear.Text = "Civil Year";
            this.radioBtnCivilYear.UseVisualStyleBackColor = true;
            this.radioBtnCivilYear.CheckedChanged += new System.EventHandler(this.radioBtnCivilYear_CheckedChanged);
            // 
            // radioBtnFiscalYear
            // 
            this.radioBtnFiscalYear.AutoSize = true;
            this.radioBtnFiscalYear.Location = new System.Drawing.Point(9, 180);
            this.radioBtnFiscalYear.Name = "radioBtnFiscalYear";
            this.radioBtnFiscalYear.Size = new System.Drawing.Size(79, 19);
            this.radioBtnFiscalYear.TabIndex = 4;
            this.radioBtnFiscalYear.TabStop = true;
            this.radioBtnFiscalYear.Text = "Fiscal Year";
            this.radioBtnFiscalYear.UseVisualStyleBackColor = true;
            this.radioBtnFiscalYear.CheckedChanged += new System.EventHandler(this.radioBtnFiscalYear_CheckedChanged);
            // 
            // labelCompany
            // 
            this.labelCompany.AutoSize = true;
            this.labelCompany.Location = new System.Drawing.Point(9, 149);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(59, 15);
            this.labelCompany.TabIndex = 3;
            this.labelCompany.Text = "Company";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(9, 123);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(57, 15);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Password";
            // 
            // labelLogin
            // 
            this.labelLogin.AutoSize = true;
            this.labelLogin.Location = new System.Drawing.Point(9, 95);
            this.labelLogin.Name = "labelLogin";
            this.labelLogin.Size = new System.Drawing.Size(37, 15);
            this.labelLogin.TabIndex = 1;
            this.labelLogin.Text = "Login";
            // 
            // labelMessage
            // 
            this.labelMessage.BackColor = System.Drawing.Color.White;
            this.labelMessage.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage.Location = new System.Drawing.Point(6, 14);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(299, 71);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = " Before creating your FAIA file, please start\r\n a file reorganization and an accounting test\r\n for the financial years of your\r\n Company that you want to export.\r\n";
            // 
            // labelExporting
            // 
            this.labelExporting.AutoSize = true;
            this.labelExporting.Location = new System.Drawing.Point(14, 378);
            this.labelExporting.Name = "labelExporting";
            this.labelExporting.Size = new System.Drawing.Size(26, 15);
            this.labelExporting.TabIndex = 1;
            this.labelExporting.Text = "test";
            this.labelExporting.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(14, 400);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(309, 15);
            this.progressBar.TabIndex = 2;
            this.progressBar.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(142, 421);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 29);
            this.button1.TabIndex = 3;
            this.button1.Text = "Start";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(241, 421);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(82, 29);
            this.button2.TabIndex = 4;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 460);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelExporting);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(351, 499);
            this.MinimumSize = new System.Drawing.Size(351, 499);
            this.Name = "Form1";
            this.Text = "Exact ObdaLin FAIA";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_Closed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label labelLogin;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxFinancial;
        private System.Windows.Forms.Label labelCompany;
        private System.Windows.Forms.ComboBox comboBoxCompany;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label labelExporting;
        private System.Windows.Forms.RadioButton radioBtnCivilYear;
        private System.Windows.Forms.RadioButton radioBtnFiscalYear;
        private System.Windows.Forms.ComboBox comboBoxYear;
        private System.Windows.Forms.Label labelCountry;
        private System.Windows.Forms.ComboBox comboBoxSaftFormat;
        private System.Windows.Forms.Button buttonExportDirectory;
        private System.Windows.Forms.Label labelExportDirectory;
        private System.Windows.Forms.TextBox textBoxExportDirectory;
        private System.Windows.Forms.Label labelMessage;
    }
}
