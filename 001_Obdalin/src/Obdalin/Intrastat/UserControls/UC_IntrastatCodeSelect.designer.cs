namespace Obdalin.Intrastat.UserControls {
    partial class UC_IntrastatCodeSelect {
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
            tableLayoutPanel = new TableLayoutPanel();
            dataGridIntrastatCodes = new DataGridView();
            tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridIntrastatCodes).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Controls.Add(dataGridIntrastatCodes, 0, 0);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 1;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 30F));
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.Size = new Size(567, 345);
            tableLayoutPanel.TabIndex = 0;
            // 
            // dataGridIntrastatCodes
            // 
            dataGridIntrastatCodes.AllowUserToAddRows = false;
            dataGridIntrastatCodes.AllowUserToDeleteRows = false;
            dataGridIntrastatCodes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            tableLayoutPanel.SetColumnSpan(dataGridIntrastatCodes, 2);
            dataGridIntrastatCodes.Dock = DockStyle.Fill;
            dataGridIntrastatCodes.Location = new Point(3, 3);
            dataGridIntrastatCodes.Name = "dataGridIntrastatCodes";
            dataGridIntrastatCodes.ReadOnly = true;
            dataGridIntrastatCodes.RowHeadersVisible = false;
            dataGridIntrastatCodes.Size = new Size(561, 339);
            dataGridIntrastatCodes.TabIndex = 0;
            // 
            // UC_IntrastatCodeSelect
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel);
            Name = "UC_IntrastatCodeSelect";
            Size = new Size(567, 345);
            tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dataGridIntrastatCodes).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.DataGridView dataGridIntrastatCodes;
    }
}
