namespace Obdalin.Intrastat
{
    partial class PrintForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            label = new System.Windows.Forms.Label();
            bPreview = new System.Windows.Forms.Button();
            bPrint = new System.Windows.Forms.Button();
            bQuit = new System.Windows.Forms.Button();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.ColumnCount = 3;
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel.Controls.Add(label, 0, 0);
            tableLayoutPanel.Controls.Add(bPreview, 0, 1);
            tableLayoutPanel.Controls.Add(bPrint, 1, 1);
            tableLayoutPanel.Controls.Add(bQuit, 2, 1);
            tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 2;
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel.Size = new System.Drawing.Size(310, 69);
            tableLayoutPanel.TabIndex = 0;
            //
            // label
            //
            label.AutoSize = true;
            tableLayoutPanel.SetColumnSpan(label, 3);
            label.Location = new System.Drawing.Point(3, 10);
            label.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            label.Name = "label";
            label.Size = new System.Drawing.Size(32, 15);
            label.TabIndex = 0;
            label.Text = "label";
            //
            // bPreview
            //
            bPreview.Anchor = System.Windows.Forms.AnchorStyles.Right;
            bPreview.Location = new System.Drawing.Point(22, 40);
            bPreview.Name = "bPreview";
            bPreview.Size = new System.Drawing.Size(75, 23);
            bPreview.TabIndex = 1;
            bPreview.Text = "bPreview";
            bPreview.UseVisualStyleBackColor = true;
            bPreview.Click += bPreview_Click;
            //
            // bPrint
            //
            bPrint.Anchor = System.Windows.Forms.AnchorStyles.Left;
            bPrint.BackColor = System.Drawing.SystemColors.MenuHighlight;
            bPrint.Location = new System.Drawing.Point(103, 40);
            bPrint.Name = "bPrint";
            bPrint.Size = new System.Drawing.Size(75, 23);
            bPrint.TabIndex = 2;
            bPrint.Text = "bPrint";
            bPrint.UseVisualStyleBackColor = false;
            bPrint.Click += bPrint_Click;
            //
            // bQuit
            //
            bQuit.Anchor = System.Windows.Forms.AnchorStyles.Right;
            bQuit.Location = new System.Drawing.Point(232, 40);
            bQuit.Name = "bQuit";
            bQuit.Size = new System.Drawing.Size(75, 23);
            bQuit.TabIndex = 3;
            bQuit.Text = "bQuit";
            bQuit.UseVisualStyleBackColor = true;
            bQuit.Click += bQuit_Click;
            //
            // PrintForm
            //
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(310, 69);
            Controls.Add(tableLayoutPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "PrintForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "PrintForm";
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Button bPreview;
        private System.Windows.Forms.Button bPrint;
        private System.Windows.Forms.Button bQuit;
    }
}
