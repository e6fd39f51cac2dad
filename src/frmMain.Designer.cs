using System;
using System.Windows.Forms;

namespace ChessSpider
{
    public partial class frmMain : Form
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

        #region Windows Form Designer generated code

        private Button btnSelectWhitePositions;
        private Button btnOpenPGNFile;
        private Button btnGetRepertoireGames;
        private TextBox txtMinElo;
        private Button btnSelectBlackPositions;
        private Label lblMinimumElo;
        private ListView lvWhitePositions;
        private ListView lvBlackPositions;
        private Label lblInfo;
        private Button btnLatestGames;
        private PictureBox imgTWICHelp;
        private ToolTip toolTipTWIC;
        private RadioButton rbtOne;
        private RadioButton rbtBoth;
        private RadioButton rbtAverage;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChessSpider.frmMain));
            this.btnSelectWhitePositions = new System.Windows.Forms.Button();
            this.btnOpenPGNFile = new System.Windows.Forms.Button();
            this.btnGetRepertoireGames = new System.Windows.Forms.Button();
            this.txtMinElo = new System.Windows.Forms.TextBox();
            this.btnSelectBlackPositions = new System.Windows.Forms.Button();
            this.lblMinimumElo = new System.Windows.Forms.Label();
            this.lvWhitePositions = new System.Windows.Forms.ListView();
            this.lvBlackPositions = new System.Windows.Forms.ListView();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnLatestGames = new System.Windows.Forms.Button();
            this.imgTWICHelp = new System.Windows.Forms.PictureBox();
            this.toolTipTWIC = new System.Windows.Forms.ToolTip(this.components);
            this.rbtOne = new System.Windows.Forms.RadioButton();
            this.rbtBoth = new System.Windows.Forms.RadioButton();
            this.rbtAverage = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.imgTWICHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelectWhitePositions
            // 
            this.btnSelectWhitePositions.BackColor = System.Drawing.Color.White;
            this.btnSelectWhitePositions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSelectWhitePositions.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.btnSelectWhitePositions.ForeColor = System.Drawing.Color.Black;
            this.btnSelectWhitePositions.Location = new System.Drawing.Point(97, 37);
            this.btnSelectWhitePositions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnSelectWhitePositions.Name = "btnSelectWhitePositions";
            this.btnSelectWhitePositions.Size = new System.Drawing.Size(196, 30);
            this.btnSelectWhitePositions.TabIndex = 1;
            this.btnSelectWhitePositions.TabStop = false;
            this.btnSelectWhitePositions.Text = "Select White Positions";
            this.btnSelectWhitePositions.UseVisualStyleBackColor = false;
            this.btnSelectWhitePositions.Click += new System.EventHandler(this.btnSelectWhitePositions_Click);
            // 
            // btnOpenPGNFile
            // 
            this.btnOpenPGNFile.BackColor = System.Drawing.Color.White;
            this.btnOpenPGNFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpenPGNFile.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.btnOpenPGNFile.ForeColor = System.Drawing.Color.Black;
            this.btnOpenPGNFile.Location = new System.Drawing.Point(400, 114);
            this.btnOpenPGNFile.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnOpenPGNFile.Name = "btnOpenPGNFile";
            this.btnOpenPGNFile.Size = new System.Drawing.Size(120, 30);
            this.btnOpenPGNFile.TabIndex = 5;
            this.btnOpenPGNFile.TabStop = false;
            this.btnOpenPGNFile.Text = "Open PGN";
            this.btnOpenPGNFile.UseVisualStyleBackColor = false;
            this.btnOpenPGNFile.Click += new System.EventHandler(this.btnOpenPGNFile_Click);
            // 
            // btnGetRepertoireGames
            // 
            this.btnGetRepertoireGames.BackColor = System.Drawing.Color.White;
            this.btnGetRepertoireGames.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGetRepertoireGames.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.btnGetRepertoireGames.ForeColor = System.Drawing.Color.Black;
            this.btnGetRepertoireGames.Location = new System.Drawing.Point(400, 149);
            this.btnGetRepertoireGames.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnGetRepertoireGames.Name = "btnGetRepertoireGames";
            this.btnGetRepertoireGames.Size = new System.Drawing.Size(120, 30);
            this.btnGetRepertoireGames.TabIndex = 6;
            this.btnGetRepertoireGames.TabStop = false;
            this.btnGetRepertoireGames.Text = "Get Games";
            this.btnGetRepertoireGames.UseVisualStyleBackColor = false;
            this.btnGetRepertoireGames.Click += new System.EventHandler(this.btnGetRepertoireGames_Click);
            // 
            // txtMinElo
            // 
            this.txtMinElo.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.txtMinElo.Location = new System.Drawing.Point(337, 42);
            this.txtMinElo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtMinElo.MaxLength = 4;
            this.txtMinElo.Name = "txtMinElo";
            this.txtMinElo.Size = new System.Drawing.Size(47, 25);
            this.txtMinElo.TabIndex = 2;
            this.txtMinElo.TabStop = false;
            this.txtMinElo.TextChanged += new System.EventHandler(this.txtMinElo_TextChanged);
            this.txtMinElo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMinElo_KeyPress);
            // 
            // btnSelectBlackPositions
            // 
            this.btnSelectBlackPositions.BackColor = System.Drawing.Color.White;
            this.btnSelectBlackPositions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSelectBlackPositions.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.btnSelectBlackPositions.ForeColor = System.Drawing.Color.Black;
            this.btnSelectBlackPositions.Location = new System.Drawing.Point(630, 37);
            this.btnSelectBlackPositions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnSelectBlackPositions.Name = "btnSelectBlackPositions";
            this.btnSelectBlackPositions.Size = new System.Drawing.Size(196, 30);
            this.btnSelectBlackPositions.TabIndex = 3;
            this.btnSelectBlackPositions.TabStop = false;
            this.btnSelectBlackPositions.Text = "Select Black Positions";
            this.btnSelectBlackPositions.UseVisualStyleBackColor = false;
            this.btnSelectBlackPositions.Click += new System.EventHandler(this.btnSelectBlackPositions_Click);
            // 
            // lblMinimumElo
            // 
            this.lblMinimumElo.AutoSize = true;
            this.lblMinimumElo.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblMinimumElo.ForeColor = System.Drawing.Color.White;
            this.lblMinimumElo.Location = new System.Drawing.Point(301, 43);
            this.lblMinimumElo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMinimumElo.Name = "lblMinimumElo";
            this.lblMinimumElo.Size = new System.Drawing.Size(30, 19);
            this.lblMinimumElo.TabIndex = 6;
            this.lblMinimumElo.Text = "Elo:";
            // 
            // lvWhitePositions
            // 
            this.lvWhitePositions.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
            this.lvWhitePositions.BackColor = System.Drawing.Color.Teal;
            this.lvWhitePositions.Location = new System.Drawing.Point(34, 78);
            this.lvWhitePositions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.lvWhitePositions.Name = "lvWhitePositions";
            this.lvWhitePositions.Size = new System.Drawing.Size(326, 669);
            this.lvWhitePositions.TabIndex = 0;
            this.lvWhitePositions.TabStop = false;
            this.lvWhitePositions.UseCompatibleStateImageBehavior = false;
            // 
            // lvBlackPositions
            // 
            this.lvBlackPositions.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
            this.lvBlackPositions.BackColor = System.Drawing.Color.Teal;
            this.lvBlackPositions.Location = new System.Drawing.Point(561, 78);
            this.lvBlackPositions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.lvBlackPositions.Name = "lvBlackPositions";
            this.lvBlackPositions.Size = new System.Drawing.Size(326, 669);
            this.lvBlackPositions.TabIndex = 0;
            this.lvBlackPositions.TabStop = false;
            this.lvBlackPositions.UseCompatibleStateImageBehavior = false;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblInfo.ForeColor = System.Drawing.Color.White;
            this.lblInfo.Location = new System.Drawing.Point(34, 764);
            this.lblInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInfo.MaximumSize = new System.Drawing.Size(583, 23);
            this.lblInfo.MinimumSize = new System.Drawing.Size(583, 23);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(583, 23);
            this.lblInfo.TabIndex = 9;
            // 
            // btnLatestGames
            // 
            this.btnLatestGames.BackColor = System.Drawing.Color.White;
            this.btnLatestGames.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLatestGames.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.btnLatestGames.ForeColor = System.Drawing.Color.Black;
            this.btnLatestGames.Location = new System.Drawing.Point(400, 78);
            this.btnLatestGames.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnLatestGames.Name = "btnLatestGames";
            this.btnLatestGames.Size = new System.Drawing.Size(120, 30);
            this.btnLatestGames.TabIndex = 4;
            this.btnLatestGames.TabStop = false;
            this.btnLatestGames.Text = "Latest TWIC";
            this.btnLatestGames.UseVisualStyleBackColor = false;
            // 
            // imgTWICHelp
            // 
            this.imgTWICHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgTWICHelp.Image = ((System.Drawing.Image)(resources.GetObject("imgTWICHelp.Image")));
            this.imgTWICHelp.Location = new System.Drawing.Point(526, 80);
            this.imgTWICHelp.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.imgTWICHelp.Name = "imgTWICHelp";
            this.imgTWICHelp.Size = new System.Drawing.Size(28, 28);
            this.imgTWICHelp.TabIndex = 11;
            this.imgTWICHelp.TabStop = false;
            this.imgTWICHelp.Click += new System.EventHandler(this.imgTWICHelp_Click);
            // 
            // rbtOne
            // 
            this.rbtOne.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbtOne.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.rbtOne.ForeColor = System.Drawing.Color.White;
            this.rbtOne.Location = new System.Drawing.Point(401, 42);
            this.rbtOne.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.rbtOne.Name = "rbtOne";
            this.rbtOne.Size = new System.Drawing.Size(70, 28);
            this.rbtOne.TabIndex = 0;
            this.rbtOne.Text = "One";
            // 
            // rbtBoth
            // 
            this.rbtBoth.Checked = true;
            this.rbtBoth.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbtBoth.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.rbtBoth.ForeColor = System.Drawing.Color.White;
            this.rbtBoth.Location = new System.Drawing.Point(471, 42);
            this.rbtBoth.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.rbtBoth.Name = "rbtBoth";
            this.rbtBoth.Size = new System.Drawing.Size(76, 28);
            this.rbtBoth.TabIndex = 1;
            this.rbtBoth.TabStop = true;
            this.rbtBoth.Text = "Both";
            // 
            // rbtAverage
            // 
            this.rbtAverage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbtAverage.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.rbtAverage.ForeColor = System.Drawing.Color.White;
            this.rbtAverage.Location = new System.Drawing.Point(547, 42);
            this.rbtAverage.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.rbtAverage.Name = "rbtAverage";
            this.rbtAverage.Size = new System.Drawing.Size(74, 30);
            this.rbtAverage.TabIndex = 2;
            this.rbtAverage.Text = "Avg.";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.ClientSize = new System.Drawing.Size(918, 797);
            this.Controls.Add(this.rbtOne);
            this.Controls.Add(this.rbtBoth);
            this.Controls.Add(this.rbtAverage);
            this.Controls.Add(this.imgTWICHelp);
            this.Controls.Add(this.btnLatestGames);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lvBlackPositions);
            this.Controls.Add(this.lvWhitePositions);
            this.Controls.Add(this.lblMinimumElo);
            this.Controls.Add(this.btnSelectBlackPositions);
            this.Controls.Add(this.txtMinElo);
            this.Controls.Add(this.btnGetRepertoireGames);
            this.Controls.Add(this.btnOpenPGNFile);
            this.Controls.Add(this.btnSelectWhitePositions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ChessSpider! 4.0";
            ((System.ComponentModel.ISupportInitialize)(this.imgTWICHelp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
