using System;

using System.Windows.Forms;
using Obdalin.Intrastat.Classes;

namespace Intrastat.Classes
{
    partial class CriticalErrorForm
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

        #region Panel declarations
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private Label lCriticalError;
        private Button bOpenLogFile;
        private Button bContinue;
        private TextBox textBoxMessage;
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lCriticalError = new System.Windows.Forms.Label();
            this.bOpenLogFile = new System.Windows.Forms.Button();
            this.bContinue = new System.Windows.Forms.Button();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Controls.Add(this.lCriticalError, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.bOpenLogFile, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.bContinue, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.textBoxMessage, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(550, 288);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // lCriticalError
            // 
            this.lCriticalError.AutoSize = true;
            this.tableLayoutPanel.SetColumnSpan(this.lCriticalError, 2);
            this.lCriticalError.Location = new System.Drawing.Point(3, 3);
            this.lCriticalError.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lCriticalError.Name = "lCriticalError";
            this.lCriticalError.Size = new System.Drawing.Size(72, 15);
            this.lCriticalError.TabIndex = 0;
            this.lCriticalError.Text = "lCriticalError";
            // 
            // bOpenLogFile
            // 
            this.bOpenLogFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.bOpenLogFile.Location = new System.Drawing.Point(132, 261);
            this.bOpenLogFile.Name = "bOpenLogFile";
            this.bOpenLogFile.Size = new System.Drawing.Size(140, 23);
            this.bOpenLogFile.TabIndex = 1;
            this.bOpenLogFile.Text = "bOpenLogFile";
            this.bOpenLogFile.UseVisualStyleBackColor = true;
            this.bOpenLogFile.Click += new System.EventHandler(this.bOpenLogFile_Click);
            // 
            // bContinue
            // 
            this.bContinue.Location = new System.Drawing.Point(278, 261);
            this.bContinue.Name = "bContinue";
            this.bContinue.Size = new System.Drawing.Size(75, 23);
            this.bContinue.TabIndex = 2;
            this.bContinue.Text = "bContinue";
            this.bContinue.UseVisualStyleBackColor = true;
            this.bContinue.Click += new System.EventHandler(this.bContinue_Click);
            // 
            // textBoxMessage
            // 
            this.tableLayoutPanel.SetColumnSpan(this.textBoxMessage, 2);
            this.textBoxMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxMessage.Location = new System.Drawing.Point(3, 33);
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.ReadOnly = true;
            this.textBoxMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxMessage.Size = new System.Drawing.Size(544, 222);
            this.textBoxMessage.TabIndex = 3;
            // 
            // CriticalErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 288);
            this.Controls.Add(this.tableLayoutPanel);
            this.MinimizeBox = false;
            this.Name = "CriticalErrorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CriticalErrorForm";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
