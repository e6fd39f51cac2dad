using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ChessSpider
{
    public partial class ManageRepertoire : Form
    {
        // Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageRepertoire));
            this.picCurrentPosition = new PictureBox();
            this.lblCurrentPosition = new Label();
            this.btnAddToRepertoire = new Button();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.pnlRepertoirePositions = new DoubleBufferedFlowLayoutPanel();
            this.lblCurrentRepertoireFile = new Label();
            this.txtFEN = new TextBox();
            this.label1 = new Label();
            this.btnAddFENToRepertoire = new Button();
            this.picFlipBoards = new PictureBox();
            this.lblInfo = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.picCurrentPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFlipBoards)).BeginInit();
            base.SuspendLayout();
            this.picCurrentPosition.Location = new Point(574, 206);
            this.picCurrentPosition.Margin = new Padding(4, 3, 4, 3);
            this.picCurrentPosition.Name = "picCurrentPosition";
            this.picCurrentPosition.Size = new Size(233, 231);
            this.picCurrentPosition.TabIndex = 0;
            this.picCurrentPosition.TabStop = false;
            this.lblCurrentPosition.AutoSize = true;
            this.lblCurrentPosition.Font = new Font("Segoe UI", 11f);
            this.lblCurrentPosition.ForeColor = Color.White;
            this.lblCurrentPosition.Location = new Point(568, 182);
            this.lblCurrentPosition.Margin = new Padding(4, 0, 4, 0);
            this.lblCurrentPosition.Name = "lblCurrentPosition";
            this.lblCurrentPosition.Size = new Size(113, 20);
            this.lblCurrentPosition.TabIndex = 1;
            this.lblCurrentPosition.Text = "Current Position";
            this.btnAddToRepertoire.BackColor = Color.White;
            this.btnAddToRepertoire.Cursor = Cursors.Hand;
            this.btnAddToRepertoire.ForeColor = Color.Black;
            this.btnAddToRepertoire.Location = new Point(609, 414);
            this.btnAddToRepertoire.Margin = new Padding(4, 3, 4, 3);
            this.btnAddToRepertoire.Name = "btnAddToRepertoire";
            this.btnAddToRepertoire.Size = new Size(130, 27);
            this.btnAddToRepertoire.TabIndex = 2;
            this.btnAddToRepertoire.TabStop = false;
            this.btnAddToRepertoire.Text = "Add to Repertoire";
            this.btnAddToRepertoire.UseVisualStyleBackColor = false;
            this.btnAddToRepertoire.Click += this.btnAddToRepertoire_Click;
            this.btnSave.BackColor = Color.White;
            this.btnSave.Cursor = Cursors.Hand;
            this.btnSave.ForeColor = Color.Black;
            this.btnSave.Location = new Point(562, 613);
            this.btnSave.Margin = new Padding(4, 3, 4, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(119, 27);
            this.btnSave.TabIndex = 4;
            this.btnSave.TabStop = false;
            this.btnSave.Text = "Save Changes";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += this.btnSave_Click;
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.Cursor = Cursors.Hand;
            this.btnCancel.ForeColor = Color.Black;
            this.btnCancel.Location = new Point(688, 613);
            this.btnCancel.Margin = new Padding(4, 3, 4, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(106, 27);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.pnlRepertoirePositions.BackColor = Color.Teal;
            this.pnlRepertoirePositions.BorderStyle = BorderStyle.FixedSingle;
            this.pnlRepertoirePositions.Location = new Point(26, 61);
            this.pnlRepertoirePositions.Margin = new Padding(4, 3, 4, 3);
            this.pnlRepertoirePositions.Name = "pnlRepertoirePositions";
            this.pnlRepertoirePositions.Size = new Size(517, 579);
            this.pnlRepertoirePositions.TabIndex = 6;
            this.lblCurrentRepertoireFile.AutoSize = true;
            this.lblCurrentRepertoireFile.Font = new Font("Segoe UI", 11f);
            this.lblCurrentRepertoireFile.ForeColor = Color.White;
            this.lblCurrentRepertoireFile.Location = new Point(22, 29);
            this.lblCurrentRepertoireFile.Margin = new Padding(4, 0, 4, 0);
            this.lblCurrentRepertoireFile.Name = "lblCurrentRepertoireFile";
            this.lblCurrentRepertoireFile.Size = new Size(50, 20);
            this.lblCurrentRepertoireFile.TabIndex = 7;
            this.lblCurrentRepertoireFile.Text = "label1";
            this.txtFEN.Font = new Font("Segoe UI", 10f);
            this.txtFEN.Location = new Point(600, 491);
            this.txtFEN.Margin = new Padding(4, 3, 4, 3);
            this.txtFEN.Name = "txtFEN";
            this.txtFEN.Size = new Size(173, 25);
            this.txtFEN.TabIndex = 8;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Segoe UI", 11f);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(565, 494);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 20);
            this.label1.TabIndex = 9;
            this.label1.Text = "FEN";
            this.btnAddFENToRepertoire.BackColor = Color.White;
            this.btnAddFENToRepertoire.Cursor = Cursors.Hand;
            this.btnAddFENToRepertoire.ForeColor = Color.Black;
            this.btnAddFENToRepertoire.Location = new Point(613, 522);
            this.btnAddFENToRepertoire.Margin = new Padding(4, 3, 4, 3);
            this.btnAddFENToRepertoire.Name = "btnAddFENToRepertoire";
            this.btnAddFENToRepertoire.Size = new Size(130, 27);
            this.btnAddFENToRepertoire.TabIndex = 10;
            this.btnAddFENToRepertoire.TabStop = false;
            this.btnAddFENToRepertoire.Text = "Add to Repertoire";
            this.btnAddFENToRepertoire.UseVisualStyleBackColor = false;
            this.btnAddFENToRepertoire.Click += this.btnAddFENToRepertoire_Click;
            this.picFlipBoards.Cursor = Cursors.Hand;
            this.picFlipBoards.Image = (Image)resources.GetObject("picFlipBoards.Image");
            this.picFlipBoards.Location = new Point(554, 61);
            this.picFlipBoards.Margin = new Padding(4, 3, 4, 3);
            this.picFlipBoards.Name = "picFlipBoards";
            this.picFlipBoards.Size = new Size(29, 29);
            this.picFlipBoards.TabIndex = 11;
            this.picFlipBoards.TabStop = false;
            this.picFlipBoards.Click += new EventHandler(this.picFlipBoards_Click);
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new Font("Segoe UI", 11f);
            this.lblInfo.ForeColor = Color.White;
            this.lblInfo.Location = new Point(26, 648);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(50, 20);
            this.lblInfo.TabIndex = 12;
            this.lblInfo.Text = "";
            base.AcceptButton = this.btnSave;
            base.AutoScaleDimensions = new SizeF(7f, 15f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Teal;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(817, 688);
            base.Controls.Add(this.lblInfo);
            base.Controls.Add(this.picFlipBoards);
            base.Controls.Add(this.btnAddFENToRepertoire);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.txtFEN);
            base.Controls.Add(this.lblCurrentRepertoireFile);
            base.Controls.Add(this.pnlRepertoirePositions);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.btnAddToRepertoire);
            base.Controls.Add(this.lblCurrentPosition);
            base.Controls.Add(this.picCurrentPosition);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Margin = new Padding(4, 3, 4, 3);
            base.Name = "ManageRepertoire";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Manage Repertoire";
            base.Load += new EventHandler(this.ManageRepertoireForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picCurrentPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFlipBoards)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private IContainer components;
        private PictureBox picCurrentPosition;
        private Label lblCurrentPosition;
        private Button btnAddToRepertoire;
        private Button btnSave;
        private Button btnCancel;
        private DoubleBufferedFlowLayoutPanel pnlRepertoirePositions;
        private Label lblCurrentRepertoireFile;
        private TextBox txtFEN;
        private Label label1;
        private Button btnAddFENToRepertoire;
        private PictureBox picFlipBoards;
        private Label lblInfo;
    }
}
