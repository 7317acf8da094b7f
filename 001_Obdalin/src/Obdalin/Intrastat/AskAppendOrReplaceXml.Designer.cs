namespace Obdalin.Intrastat {
    partial class AskAppendOrReplaceXml {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.rbReplace = new System.Windows.Forms.RadioButton();
            this.rbAppend = new System.Windows.Forms.RadioButton();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbReplace
            // 
            this.rbReplace.AutoSize = true;
            this.rbReplace.Checked = true;
            this.rbReplace.Location = new System.Drawing.Point(20, 20);
            this.rbReplace.Name = "rbReplace";
            this.rbReplace.TabIndex = 0;
            this.rbReplace.TabStop = true;
            this.rbReplace.Text = "rbReplace";
            // 
            // rbAppend
            // 
            this.rbAppend.AutoSize = true;
            this.rbAppend.Location = new System.Drawing.Point(20, 50);
            this.rbAppend.Name = "rbAppend";
            this.rbAppend.TabIndex = 1;
            this.rbAppend.Text = "rbAppend";
            // 
            // bOk
            // 
            this.bOk.Location = new System.Drawing.Point(40, 90);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(100, 25);
            this.bOk.TabIndex = 2;
            this.bOk.Text = "bOk";
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(160, 90);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(100, 25);
            this.bCancel.TabIndex = 3;
            this.bCancel.Text = "bCancel";
            // 
            // AskAppendOrReplaceXml
            // 
            this.AcceptButton = this.bOk;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(300, 130);
            this.Controls.Add(this.rbReplace);
            this.Controls.Add(this.rbAppend);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskAppendOrReplaceXml";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AskAppendOrReplaceXml";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rbReplace;
        private System.Windows.Forms.RadioButton rbAppend;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Button bCancel;
    }
}
