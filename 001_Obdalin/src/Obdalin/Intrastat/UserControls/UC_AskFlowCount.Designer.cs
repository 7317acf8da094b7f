namespace Obdalin.Intrastat.UserControls {
    partial class UC_AskFlowCount {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent() {
            this.groupSubmitToTheDeclaration = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.bContinue = new System.Windows.Forms.Button();
            this.rbOneFlow = new System.Windows.Forms.RadioButton();
            this.rbTwoFlow = new System.Windows.Forms.RadioButton();
            this.groupSubmitToTheDeclaration.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupSubmitToTheDeclaration
            // 
            this.groupSubmitToTheDeclaration.BackColor = System.Drawing.SystemColors.Control;
            this.groupSubmitToTheDeclaration.Controls.Add(this.tableLayoutPanel);
            this.groupSubmitToTheDeclaration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupSubmitToTheDeclaration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupSubmitToTheDeclaration.Location = new System.Drawing.Point(0, 0);
            this.groupSubmitToTheDeclaration.Name = "groupSubmitToTheDeclaration";
            this.groupSubmitToTheDeclaration.Size = new System.Drawing.Size(300, 150);
            this.groupSubmitToTheDeclaration.TabIndex = 0;
            this.groupSubmitToTheDeclaration.TabStop = false;
            this.groupSubmitToTheDeclaration.Text = "groupSubmitToTheDeclaration";
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel.Controls.Add(this.bContinue, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.rbOneFlow, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.rbTwoFlow, 0, 2);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(3, 19);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 5;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(294, 128);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // bContinue
            // 
            this.bContinue.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tableLayoutPanel.SetColumnSpan(this.bContinue, 2);
            this.bContinue.Location = new System.Drawing.Point(89, 103);
            this.bContinue.Name = "bContinue";
            this.bContinue.Size = new System.Drawing.Size(116, 22);
            this.bContinue.TabIndex = 2;
            this.bContinue.Text = "bContinue";
            this.bContinue.UseVisualStyleBackColor = true;
            this.bContinue.Click += new System.EventHandler(this.bContinue_Click);
            // 
            // rbOneFlow
            // 
            this.rbOneFlow.AutoSize = true;
            this.rbOneFlow.Location = new System.Drawing.Point(15, 23);
            this.rbOneFlow.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.rbOneFlow.Name = "rbOneFlow";
            this.rbOneFlow.Size = new System.Drawing.Size(83, 19);
            this.rbOneFlow.TabIndex = 0;
            this.rbOneFlow.TabStop = true;
            this.rbOneFlow.Text = "rbOneFlow";
            this.rbOneFlow.UseVisualStyleBackColor = true;
            // 
            // rbTwoFlow
            // 
            this.rbTwoFlow.AutoSize = true;
            this.rbTwoFlow.Location = new System.Drawing.Point(15, 53);
            this.rbTwoFlow.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.rbTwoFlow.Name = "rbTwoFlow";
            this.rbTwoFlow.Size = new System.Drawing.Size(82, 19);
            this.rbTwoFlow.TabIndex = 1;
            this.rbTwoFlow.TabStop = true;
            this.rbTwoFlow.Text = "rbTwoFlow";
            this.rbTwoFlow.UseVisualStyleBackColor = true;
            // 
            // UC_AskFlowCount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupSubmitToTheDeclaration);
            this.Name = "UC_AskFlowCount";
            this.Size = new System.Drawing.Size(300, 150);
            this.groupSubmitToTheDeclaration.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupSubmitToTheDeclaration;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Button bContinue;
        private System.Windows.Forms.RadioButton rbOneFlow;
        private System.Windows.Forms.RadioButton rbTwoFlow;
    }
}
