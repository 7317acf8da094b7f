using System.Drawing;
using System.Windows.Forms;

namespace Obdalin.Database.Migration
{
    public class CustomMessageBox : Form
    {
        private Label messageLabel;
        private Button btnOK;
        private System.ComponentModel.IContainer components = null;
        public CustomMessageBox()
        {
            InitializeComponent();
        }
        public CustomMessageBox(string message)
        {
            InitializeComponent();
            this.messageLabel.Text = message;
        }

        public CustomMessageBox(string message, string title)
        {
            InitializeComponent();
            this.messageLabel.Text = message;
            this.Text = title;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.StartPosition = FormStartPosition.CenterParent;

            // Create and configure the message label
            this.messageLabel = new Label
            {
                Text = "",
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Apax", 9.749998F, FontStyle.Regular, GraphicsUnit.Point, 0)
            };

            // Create and configure the OK button
            this.btnOK = new Button
            {
                Text = "Ok",
                Font = new Font("Apax", 9.749998F, FontStyle.Regular, GraphicsUnit.Point, 0),
                BackColor = Color.FromArgb(6, 80, 208),
                ForeColor = Color.White,
                Size = new Size(85, 28)
            };
            this.btnOK.FlatAppearance.BorderColor = SystemColors.ActiveBorder;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Click += (sender, e) => this.Close();

            // Set up the form properties
            this.SuspendLayout();
            this.BackColor = Color.White;
            this.ClientSize = new Size(284, 261);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.messageLabel);
            this.Font = new Font("Apax", 9.749998F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "CustomMessageBox";
            this.Text = "";
            this.btnOK.Location = new Point(this.ClientSize.Width - this.btnOK.Width - 10, this.ClientSize.Height - this.btnOK.Height - 10); // 10px margin from bottom right
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
