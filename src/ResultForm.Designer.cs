using System.Drawing;
using System.Windows.Forms;

namespace ChessSpider
{
    partial class ResultForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnOpenWhite;
        private System.Windows.Forms.Button btnOpenBlack;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnViewFolder;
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultForm));
            lblMessage = new Label();
            btnOpenWhite = new Button();
            btnOpenBlack = new Button();
            btnViewFolder = new Button();
            SuspendLayout();
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.Font = new Font("Segoe UI", 10F);
            lblMessage.ForeColor = Color.White;
            lblMessage.Location = new Point(12, 9);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(77, 19);
            lblMessage.TabIndex = 0;
            lblMessage.Text = "lblMessage";
            // 
            // btnOpenWhite
            // 
            btnOpenWhite.BackColor = Color.White;
            btnOpenWhite.Cursor = Cursors.Hand;
            btnOpenWhite.DialogResult = DialogResult.Cancel;
            btnOpenWhite.Font = new Font("Segoe UI", 10F);
            btnOpenWhite.ForeColor = Color.Black;
            btnOpenWhite.Location = new Point(92, 47);
            btnOpenWhite.Name = "btnOpenWhite";
            btnOpenWhite.Size = new Size(110, 28);
            btnOpenWhite.TabIndex = 1;
            btnOpenWhite.Text = "Open White";
            btnOpenWhite.UseVisualStyleBackColor = false;
            // 
            // btnOpenBlack
            // 
            btnOpenBlack.BackColor = Color.White;
            btnOpenBlack.Cursor = Cursors.Hand;
            btnOpenBlack.DialogResult = DialogResult.Cancel;
            btnOpenBlack.Font = new Font("Segoe UI", 10F);
            btnOpenBlack.ForeColor = Color.Black;
            btnOpenBlack.Location = new Point(208, 47);
            btnOpenBlack.Name = "btnOpenBlack";
            btnOpenBlack.Size = new Size(110, 28);
            btnOpenBlack.TabIndex = 2;
            btnOpenBlack.Text = "Open Black";
            btnOpenBlack.UseVisualStyleBackColor = false;
            // 
            // btnViewFolder
            // 
            btnViewFolder.BackColor = Color.White;
            btnViewFolder.Cursor = Cursors.Hand;
            btnViewFolder.DialogResult = DialogResult.Cancel;
            btnViewFolder.Font = new Font("Segoe UI", 10F);
            btnViewFolder.ForeColor = Color.Black;
            btnViewFolder.Location = new Point(324, 47);
            btnViewFolder.Name = "btnViewFolder";
            btnViewFolder.Size = new Size(110, 28);
            btnViewFolder.TabIndex = 3;
            btnViewFolder.Text = "View Folder";
            btnViewFolder.UseVisualStyleBackColor = false;
            // 
            // ResultForm
            // 
            BackColor = Color.Teal;
            CausesValidation = false;
            ClientSize = new Size(524, 89);
            Controls.Add(btnViewFolder);
            Controls.Add(btnOpenBlack);
            Controls.Add(btnOpenWhite);
            Controls.Add(lblMessage);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ResultForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "ChessSpider! 4.0";
            Load += ResultForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
