using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ChessSpider
{
    public partial class FilterGamesForm : Form
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterGamesForm));
            tabFilterTypes = new System.Windows.Forms.TabControl();
            TabHeaderFilter = new System.Windows.Forms.TabPage();
            txtAnnotator = new System.Windows.Forms.TextBox();
            lblAnnotator = new System.Windows.Forms.Label();
            txtCommentsMax = new System.Windows.Forms.TextBox();
            txtComplexityMax = new System.Windows.Forms.TextBox();
            txtCommentsMin = new System.Windows.Forms.TextBox();
            lblComments = new System.Windows.Forms.Label();
            txtComplexityMin = new System.Windows.Forms.TextBox();
            lblComplexity = new System.Windows.Forms.Label();
            lblECOInfo = new System.Windows.Forms.Label();
            cboECO = new System.Windows.Forms.ComboBox();
            lblECOCombo = new System.Windows.Forms.Label();
            chkIgnoreColours = new System.Windows.Forms.CheckBox();
            txtEloBMax = new System.Windows.Forms.TextBox();
            txtEloWMax = new System.Windows.Forms.TextBox();
            chkIncomplete = new System.Windows.Forms.CheckBox();
            chkDraw = new System.Windows.Forms.CheckBox();
            chkBlackWin = new System.Windows.Forms.CheckBox();
            chkWhiteWin = new System.Windows.Forms.CheckBox();
            lblResult = new System.Windows.Forms.Label();
            txtYear = new System.Windows.Forms.TextBox();
            lblYear = new System.Windows.Forms.Label();
            txtEloBMin = new System.Windows.Forms.TextBox();
            lblEloB = new System.Windows.Forms.Label();
            txtEloWMin = new System.Windows.Forms.TextBox();
            lblEloW = new System.Windows.Forms.Label();
            txtSite = new System.Windows.Forms.TextBox();
            lblSite = new System.Windows.Forms.Label();
            txtBlack = new System.Windows.Forms.TextBox();
            lblBlack = new System.Windows.Forms.Label();
            txtEvent = new System.Windows.Forms.TextBox();
            lblEvent = new System.Windows.Forms.Label();
            txtWhite = new System.Windows.Forms.TextBox();
            lblWhite = new System.Windows.Forms.Label();
            tabPosition = new System.Windows.Forms.TabPage();
            btnGamePosition = new System.Windows.Forms.Button();
            lblSetupPosition = new System.Windows.Forms.Label();
            btnStart = new System.Windows.Forms.Button();
            btnClearPosition = new System.Windows.Forms.Button();
            picFlipBoard = new System.Windows.Forms.PictureBox();
            picEmptySquare = new System.Windows.Forms.PictureBox();
            btnApplyFEN = new System.Windows.Forms.Button();
            txtFEN = new System.Windows.Forms.TextBox();
            lblFEN = new System.Windows.Forms.Label();
            picWN = new System.Windows.Forms.PictureBox();
            picWB = new System.Windows.Forms.PictureBox();
            picWQ = new System.Windows.Forms.PictureBox();
            picWK = new System.Windows.Forms.PictureBox();
            picWP = new System.Windows.Forms.PictureBox();
            picBR = new System.Windows.Forms.PictureBox();
            picBN = new System.Windows.Forms.PictureBox();
            picBB = new System.Windows.Forms.PictureBox();
            picBQ = new System.Windows.Forms.PictureBox();
            picBK = new System.Windows.Forms.PictureBox();
            picBP = new System.Windows.Forms.PictureBox();
            picWR = new System.Windows.Forms.PictureBox();
            picSetupPosition = new CustomPictureBox();
            tabEndgame = new System.Windows.Forms.TabPage();
            lblEndgameType = new System.Windows.Forms.Label();
            rbtBBsc = new System.Windows.Forms.RadioButton();
            rbtRBR = new System.Windows.Forms.RadioButton();
            rbtQQ = new System.Windows.Forms.RadioButton();
            rbtRBRBoc = new System.Windows.Forms.RadioButton();
            rbtKPsKPs = new System.Windows.Forms.RadioButton();
            rbtRNRN = new System.Windows.Forms.RadioButton();
            rbtBN = new System.Windows.Forms.RadioButton();
            rbtRBRBsc = new System.Windows.Forms.RadioButton();
            rbtRRRR = new System.Windows.Forms.RadioButton();
            rbtRBRN = new System.Windows.Forms.RadioButton();
            rbtRR = new System.Windows.Forms.RadioButton();
            rbtQRminpc = new System.Windows.Forms.RadioButton();
            rbtRPs = new System.Windows.Forms.RadioButton();
            rbtR2minpcs = new System.Windows.Forms.RadioButton();
            rbtQminPQ = new System.Windows.Forms.RadioButton();
            rbtNPs = new System.Windows.Forms.RadioButton();
            rbtRN = new System.Windows.Forms.RadioButton();
            rbtBPs = new System.Windows.Forms.RadioButton();
            rbtBBoc = new System.Windows.Forms.RadioButton();
            rbtRNR = new System.Windows.Forms.RadioButton();
            rbtRB = new System.Windows.Forms.RadioButton();
            rbtNN = new System.Windows.Forms.RadioButton();
            rtQ3minpc = new System.Windows.Forms.RadioButton();
            rbtBNK = new System.Windows.Forms.RadioButton();
            rbtQ2minpc = new System.Windows.Forms.RadioButton();
            rbtQPQ = new System.Windows.Forms.RadioButton();
            rbtQminpc = new System.Windows.Forms.RadioButton();
            rbtKPK = new System.Windows.Forms.RadioButton();
            rbtQRR = new System.Windows.Forms.RadioButton();
            rbtQR = new System.Windows.Forms.RadioButton();
            rbtQPs = new System.Windows.Forms.RadioButton();
            rbtRPPR = new System.Windows.Forms.RadioButton();
            rbtRPR = new System.Windows.Forms.RadioButton();
            btnCancel = new System.Windows.Forms.Button();
            btnSearch = new System.Windows.Forms.Button();
            btnReset = new System.Windows.Forms.Button();
            tabFilterTypes.SuspendLayout();
            TabHeaderFilter.SuspendLayout();
            tabPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picFlipBoard).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picEmptySquare).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picWN).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picWB).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picWQ).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picWK).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picWP).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picBR).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picBN).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picBB).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picBQ).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picBK).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picBP).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picWR).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picSetupPosition).BeginInit();
            tabEndgame.SuspendLayout();
            SuspendLayout();
            // 
            // tabFilterTypes
            // 
            tabFilterTypes.Controls.Add(TabHeaderFilter);
            tabFilterTypes.Controls.Add(tabPosition);
            tabFilterTypes.Controls.Add(tabEndgame);
            tabFilterTypes.Location = new Point(12, 12);
            tabFilterTypes.Name = "tabFilterTypes";
            tabFilterTypes.SelectedIndex = 0;
            tabFilterTypes.Size = new Size(482, 333);
            tabFilterTypes.TabIndex = 1;
            // 
            // TabHeaderFilter
            // 
            TabHeaderFilter.BackColor = Color.Teal;
            TabHeaderFilter.Controls.Add(txtAnnotator);
            TabHeaderFilter.Controls.Add(lblAnnotator);
            TabHeaderFilter.Controls.Add(txtCommentsMax);
            TabHeaderFilter.Controls.Add(txtComplexityMax);
            TabHeaderFilter.Controls.Add(txtCommentsMin);
            TabHeaderFilter.Controls.Add(lblComments);
            TabHeaderFilter.Controls.Add(txtComplexityMin);
            TabHeaderFilter.Controls.Add(lblComplexity);
            TabHeaderFilter.Controls.Add(lblECOInfo);
            TabHeaderFilter.Controls.Add(cboECO);
            TabHeaderFilter.Controls.Add(lblECOCombo);
            TabHeaderFilter.Controls.Add(chkIgnoreColours);
            TabHeaderFilter.Controls.Add(txtEloBMax);
            TabHeaderFilter.Controls.Add(txtEloWMax);
            TabHeaderFilter.Controls.Add(chkIncomplete);
            TabHeaderFilter.Controls.Add(chkDraw);
            TabHeaderFilter.Controls.Add(chkBlackWin);
            TabHeaderFilter.Controls.Add(chkWhiteWin);
            TabHeaderFilter.Controls.Add(lblResult);
            TabHeaderFilter.Controls.Add(txtYear);
            TabHeaderFilter.Controls.Add(lblYear);
            TabHeaderFilter.Controls.Add(txtEloBMin);
            TabHeaderFilter.Controls.Add(lblEloB);
            TabHeaderFilter.Controls.Add(txtEloWMin);
            TabHeaderFilter.Controls.Add(lblEloW);
            TabHeaderFilter.Controls.Add(txtSite);
            TabHeaderFilter.Controls.Add(lblSite);
            TabHeaderFilter.Controls.Add(txtBlack);
            TabHeaderFilter.Controls.Add(lblBlack);
            TabHeaderFilter.Controls.Add(txtEvent);
            TabHeaderFilter.Controls.Add(lblEvent);
            TabHeaderFilter.Controls.Add(txtWhite);
            TabHeaderFilter.Controls.Add(lblWhite);
            TabHeaderFilter.Location = new Point(4, 24);
            TabHeaderFilter.Name = "TabHeaderFilter";
            TabHeaderFilter.Padding = new System.Windows.Forms.Padding(3);
            TabHeaderFilter.Size = new Size(474, 305);
            TabHeaderFilter.TabIndex = 0;
            TabHeaderFilter.Text = "Header";
            // 
            // txtAnnotator
            // 
            txtAnnotator.Location = new Point(317, 143);
            txtAnnotator.Name = "txtAnnotator";
            txtAnnotator.Size = new Size(135, 23);
            txtAnnotator.TabIndex = 11;
            // 
            // lblAnnotator
            // 
            lblAnnotator.AutoSize = true;
            lblAnnotator.ForeColor = Color.White;
            lblAnnotator.Location = new Point(253, 147);
            lblAnnotator.Name = "lblAnnotator";
            lblAnnotator.Size = new Size(64, 15);
            lblAnnotator.TabIndex = 25;
            lblAnnotator.Text = "Annotator:";
            // 
            // txtCommentsMax
            // 
            txtCommentsMax.Location = new Point(313, 267);
            txtCommentsMax.MaxLength = 4;
            txtCommentsMax.Name = "txtCommentsMax";
            txtCommentsMax.Size = new Size(43, 23);
            txtCommentsMax.TabIndex = 20;
            // 
            // txtComplexityMax
            // 
            txtComplexityMax.Location = new Point(126, 267);
            txtComplexityMax.MaxLength = 4;
            txtComplexityMax.Name = "txtComplexityMax";
            txtComplexityMax.Size = new Size(43, 23);
            txtComplexityMax.TabIndex = 18;
            // 
            // txtCommentsMin
            // 
            txtCommentsMin.Location = new Point(264, 267);
            txtCommentsMin.MaxLength = 4;
            txtCommentsMin.Name = "txtCommentsMin";
            txtCommentsMin.Size = new Size(43, 23);
            txtCommentsMin.TabIndex = 19;
            // 
            // lblComments
            // 
            lblComments.AutoSize = true;
            lblComments.ForeColor = Color.White;
            lblComments.Location = new Point(194, 270);
            lblComments.Name = "lblComments";
            lblComments.Size = new Size(69, 15);
            lblComments.TabIndex = 24;
            lblComments.Text = "Comments:";
            // 
            // txtComplexityMin
            // 
            txtComplexityMin.Location = new Point(77, 267);
            txtComplexityMin.MaxLength = 4;
            txtComplexityMin.Name = "txtComplexityMin";
            txtComplexityMin.Size = new Size(43, 23);
            txtComplexityMin.TabIndex = 17;
            // 
            // lblComplexity
            // 
            lblComplexity.AutoSize = true;
            lblComplexity.ForeColor = Color.White;
            lblComplexity.Location = new Point(6, 270);
            lblComplexity.Name = "lblComplexity";
            lblComplexity.Size = new Size(71, 15);
            lblComplexity.TabIndex = 22;
            lblComplexity.Text = "Complexity:";
            // 
            // lblECOInfo
            // 
            lblECOInfo.Font = new Font("Segoe UI", 8F);
            lblECOInfo.ForeColor = Color.White;
            lblECOInfo.Location = new Point(14, 210);
            lblECOInfo.Name = "lblECOInfo";
            lblECOInfo.Size = new Size(438, 15);
            lblECOInfo.TabIndex = 18;
            // 
            // cboECO
            // 
            cboECO.Font = new Font("Segoe UI", 8F);
            cboECO.FormattingEnabled = true;
            cboECO.Location = new Point(76, 180);
            cboECO.Name = "cboECO";
            cboECO.Size = new Size(377, 21);
            cboECO.TabIndex = 12;
            cboECO.SelectedIndexChanged += new System.EventHandler(cboECO_SelectedIndexChanged);
            // 
            // lblECOCombo
            // 
            lblECOCombo.AutoSize = true;
            lblECOCombo.ForeColor = Color.White;
            lblECOCombo.Location = new Point(41, 182);
            lblECOCombo.Name = "lblECOCombo";
            lblECOCombo.Size = new Size(33, 15);
            lblECOCombo.TabIndex = 17;
            lblECOCombo.Text = "ECO:";
            // 
            // chkIgnoreColours
            // 
            chkIgnoreColours.AutoSize = true;
            chkIgnoreColours.ForeColor = Color.White;
            chkIgnoreColours.Location = new Point(354, 49);
            chkIgnoreColours.Name = "chkIgnoreColours";
            chkIgnoreColours.Size = new Size(104, 19);
            chkIgnoreColours.TabIndex = 3;
            chkIgnoreColours.Text = "Ignore Colours";
            chkIgnoreColours.UseVisualStyleBackColor = true;
            // 
            // txtEloBMax
            // 
            txtEloBMax.Location = new Point(124, 143);
            txtEloBMax.MaxLength = 4;
            txtEloBMax.Name = "txtEloBMax";
            txtEloBMax.Size = new Size(43, 23);
            txtEloBMax.TabIndex = 9;
            // 
            // txtEloWMax
            // 
            txtEloWMax.Location = new Point(124, 107);
            txtEloWMax.MaxLength = 4;
            txtEloWMax.Name = "txtEloWMax";
            txtEloWMax.Size = new Size(43, 23);
            txtEloWMax.TabIndex = 7;
            // 
            // chkIncomplete
            // 
            chkIncomplete.AutoSize = true;
            chkIncomplete.Checked = true;
            chkIncomplete.CheckState = System.Windows.Forms.CheckState.Checked;
            chkIncomplete.ForeColor = Color.White;
            chkIncomplete.Location = new Point(232, 234);
            chkIncomplete.Name = "chkIncomplete";
            chkIncomplete.Size = new Size(48, 19);
            chkIncomplete.TabIndex = 16;
            chkIncomplete.Text = "Line";
            chkIncomplete.UseVisualStyleBackColor = true;
            // 
            // chkDraw
            // 
            chkDraw.AutoSize = true;
            chkDraw.Checked = true;
            chkDraw.CheckState = System.Windows.Forms.CheckState.Checked;
            chkDraw.ForeColor = Color.White;
            chkDraw.Location = new Point(176, 234);
            chkDraw.Name = "chkDraw";
            chkDraw.Size = new Size(53, 19);
            chkDraw.TabIndex = 15;
            chkDraw.Text = "½-½";
            chkDraw.UseVisualStyleBackColor = true;
            // 
            // chkBlackWin
            // 
            chkBlackWin.AutoSize = true;
            chkBlackWin.Checked = true;
            chkBlackWin.CheckState = System.Windows.Forms.CheckState.Checked;
            chkBlackWin.ForeColor = Color.White;
            chkBlackWin.Location = new Point(125, 234);
            chkBlackWin.Name = "chkBlackWin";
            chkBlackWin.Size = new Size(43, 19);
            chkBlackWin.TabIndex = 14;
            chkBlackWin.Text = "0-1";
            chkBlackWin.UseVisualStyleBackColor = true;
            // 
            // chkWhiteWin
            // 
            chkWhiteWin.AutoSize = true;
            chkWhiteWin.Checked = true;
            chkWhiteWin.CheckState = System.Windows.Forms.CheckState.Checked;
            chkWhiteWin.ForeColor = Color.White;
            chkWhiteWin.Location = new Point(76, 234);
            chkWhiteWin.Name = "chkWhiteWin";
            chkWhiteWin.Size = new Size(43, 19);
            chkWhiteWin.TabIndex = 13;
            chkWhiteWin.Text = "1-0";
            chkWhiteWin.UseVisualStyleBackColor = true;
            // 
            // lblResult
            // 
            lblResult.AutoSize = true;
            lblResult.ForeColor = Color.White;
            lblResult.Location = new Point(31, 235);
            lblResult.Name = "lblResult";
            lblResult.Size = new Size(42, 15);
            lblResult.TabIndex = 16;
            lblResult.Text = "Result:";
            // 
            // txtYear
            // 
            txtYear.Location = new Point(409, 107);
            txtYear.MaxLength = 4;
            txtYear.Name = "txtYear";
            txtYear.Size = new Size(43, 23);
            txtYear.TabIndex = 10;
            // 
            // lblYear
            // 
            lblYear.AutoSize = true;
            lblYear.ForeColor = Color.White;
            lblYear.Location = new Point(377, 111);
            lblYear.Name = "lblYear";
            lblYear.Size = new Size(32, 15);
            lblYear.TabIndex = 12;
            lblYear.Text = "Year:";
            // 
            // txtEloBMin
            // 
            txtEloBMin.Location = new Point(76, 143);
            txtEloBMin.MaxLength = 4;
            txtEloBMin.Name = "txtEloBMin";
            txtEloBMin.Size = new Size(43, 23);
            txtEloBMin.TabIndex = 8;
            // 
            // lblEloB
            // 
            lblEloB.AutoSize = true;
            lblEloB.ForeColor = Color.White;
            lblEloB.Location = new Point(17, 147);
            lblEloB.Name = "lblEloB";
            lblEloB.Size = new Size(57, 15);
            lblEloB.TabIndex = 10;
            lblEloB.Text = "Black Elo:";
            // 
            // txtEloWMin
            // 
            txtEloWMin.Location = new Point(76, 107);
            txtEloWMin.MaxLength = 4;
            txtEloWMin.Name = "txtEloWMin";
            txtEloWMin.Size = new Size(43, 23);
            txtEloWMin.TabIndex = 6;
            // 
            // lblEloW
            // 
            lblEloW.AutoSize = true;
            lblEloW.ForeColor = Color.White;
            lblEloW.Location = new Point(14, 110);
            lblEloW.Name = "lblEloW";
            lblEloW.Size = new Size(60, 15);
            lblEloW.TabIndex = 8;
            lblEloW.Text = "White Elo:";
            // 
            // txtSite
            // 
            txtSite.Location = new Point(317, 73);
            txtSite.Name = "txtSite";
            txtSite.Size = new Size(135, 23);
            txtSite.TabIndex = 5;
            // 
            // lblSite
            // 
            lblSite.AutoSize = true;
            lblSite.ForeColor = Color.White;
            lblSite.Location = new Point(285, 76);
            lblSite.Name = "lblSite";
            lblSite.Size = new Size(29, 15);
            lblSite.TabIndex = 6;
            lblSite.Text = "Site:";
            // 
            // txtBlack
            // 
            txtBlack.Location = new Point(317, 20);
            txtBlack.Name = "txtBlack";
            txtBlack.Size = new Size(135, 23);
            txtBlack.TabIndex = 2;
            // 
            // lblBlack
            // 
            lblBlack.AutoSize = true;
            lblBlack.ForeColor = Color.White;
            lblBlack.Location = new Point(279, 23);
            lblBlack.Name = "lblBlack";
            lblBlack.Size = new Size(38, 15);
            lblBlack.TabIndex = 4;
            lblBlack.Text = "Black:";
            // 
            // txtEvent
            // 
            txtEvent.Location = new Point(76, 72);
            txtEvent.Name = "txtEvent";
            txtEvent.Size = new Size(135, 23);
            txtEvent.TabIndex = 4;
            // 
            // lblEvent
            // 
            lblEvent.AutoSize = true;
            lblEvent.ForeColor = Color.White;
            lblEvent.Location = new Point(35, 76);
            lblEvent.Name = "lblEvent";
            lblEvent.Size = new Size(39, 15);
            lblEvent.TabIndex = 2;
            lblEvent.Text = "Event:";
            // 
            // txtWhite
            // 
            txtWhite.Location = new Point(76, 20);
            txtWhite.Name = "txtWhite";
            txtWhite.Size = new Size(135, 23);
            txtWhite.TabIndex = 1;
            // 
            // lblWhite
            // 
            lblWhite.AutoSize = true;
            lblWhite.ForeColor = Color.White;
            lblWhite.Location = new Point(33, 24);
            lblWhite.Name = "lblWhite";
            lblWhite.Size = new Size(41, 15);
            lblWhite.TabIndex = 0;
            lblWhite.Text = "White:";
            // 
            // tabPosition
            // 
            tabPosition.BackColor = Color.Teal;
            tabPosition.Controls.Add(btnGamePosition);
            tabPosition.Controls.Add(lblSetupPosition);
            tabPosition.Controls.Add(btnStart);
            tabPosition.Controls.Add(btnClearPosition);
            tabPosition.Controls.Add(picFlipBoard);
            tabPosition.Controls.Add(picEmptySquare);
            tabPosition.Controls.Add(btnApplyFEN);
            tabPosition.Controls.Add(txtFEN);
            tabPosition.Controls.Add(lblFEN);
            tabPosition.Controls.Add(picWN);
            tabPosition.Controls.Add(picWB);
            tabPosition.Controls.Add(picWQ);
            tabPosition.Controls.Add(picWK);
            tabPosition.Controls.Add(picWP);
            tabPosition.Controls.Add(picBR);
            tabPosition.Controls.Add(picBN);
            tabPosition.Controls.Add(picBB);
            tabPosition.Controls.Add(picBQ);
            tabPosition.Controls.Add(picBK);
            tabPosition.Controls.Add(picBP);
            tabPosition.Controls.Add(picWR);
            tabPosition.Controls.Add(picSetupPosition);
            tabPosition.Location = new Point(4, 24);
            tabPosition.Name = "tabPosition";
            tabPosition.Padding = new System.Windows.Forms.Padding(3);
            tabPosition.Size = new Size(474, 305);
            tabPosition.TabIndex = 1;
            tabPosition.Text = "Position";
            // 
            // btnGamePosition
            // 
            btnGamePosition.BackColor = Color.White;
            btnGamePosition.Cursor = Cursors.Hand;
            btnGamePosition.ForeColor = Color.Black;
            btnGamePosition.Location = new Point(179, 265);
            btnGamePosition.Name = "btnGamePosition";
            btnGamePosition.Size = new Size(75, 23);
            btnGamePosition.TabIndex = 21;
            btnGamePosition.Text = "Game";
            btnGamePosition.UseVisualStyleBackColor = false;
            btnGamePosition.Click += new System.EventHandler(btnGamePosition_Click);
            // 
            // lblSetupPosition
            // 
            lblSetupPosition.AutoSize = true;
            lblSetupPosition.Font = new Font("Segoe UI", 10F);
            lblSetupPosition.ForeColor = Color.White;
            lblSetupPosition.Location = new Point(36, 21);
            lblSetupPosition.Name = "lblSetupPosition";
            lblSetupPosition.Size = new Size(112, 19);
            lblSetupPosition.TabIndex = 20;
            lblSetupPosition.Text = "Set up a position";
            // 
            // btnStart
            // 
            btnStart.BackColor = Color.White;
            btnStart.Cursor = Cursors.Hand;
            btnStart.ForeColor = Color.Black;
            btnStart.Location = new Point(98, 265);
            btnStart.Name = "btnStart";
            btnStart.Size = new Size(75, 23);
            btnStart.TabIndex = 19;
            btnStart.Text = "Start";
            btnStart.UseVisualStyleBackColor = false;
            btnStart.Click += new System.EventHandler(btnStart_Click);
            // 
            // btnClearPosition
            // 
            btnClearPosition.BackColor = Color.White;
            btnClearPosition.Cursor = Cursors.Hand;
            btnClearPosition.ForeColor = Color.Black;
            btnClearPosition.Location = new Point(17, 265);
            btnClearPosition.Name = "btnClearPosition";
            btnClearPosition.Size = new Size(75, 23);
            btnClearPosition.TabIndex = 18;
            btnClearPosition.Text = "Clear";
            btnClearPosition.UseVisualStyleBackColor = false;
            btnClearPosition.Click += new System.EventHandler(btnClearPosition_Click);
            // 
            // picFlipBoard
            // 
            picFlipBoard.Cursor = Cursors.Hand;
            picFlipBoard.Image = (Image)resources.GetObject("picFlipBoard.Image");
            picFlipBoard.Location = new Point(242, 234);
            picFlipBoard.Name = "picFlipBoard";
            picFlipBoard.Size = new Size(27, 27);
            picFlipBoard.TabIndex = 17;
            picFlipBoard.TabStop = false;
            picFlipBoard.Click += new System.EventHandler(picFlipBoard_Click);
            // 
            // picEmptySquare
            // 
            picEmptySquare.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            picEmptySquare.Cursor = Cursors.Hand;
            picEmptySquare.Image = (Image)resources.GetObject("picEmptySquare.Image");
            picEmptySquare.Location = new Point(256, 120);
            picEmptySquare.Name = "picEmptySquare";
            picEmptySquare.Size = new Size(27, 27);
            picEmptySquare.TabIndex = 16;
            picEmptySquare.TabStop = false;
            picEmptySquare.Click += new System.EventHandler(picEmptySquare_Click);
            // 
            // btnApplyFEN
            // 
            btnApplyFEN.BackColor = Color.White;
            btnApplyFEN.ForeColor = Color.Black;
            btnApplyFEN.Location = new Point(319, 194);
            btnApplyFEN.Name = "btnApplyFEN";
            btnApplyFEN.Size = new Size(75, 23);
            btnApplyFEN.TabIndex = 15;
            btnApplyFEN.Text = "Apply";
            btnApplyFEN.UseVisualStyleBackColor = false;
            btnApplyFEN.Click += new System.EventHandler(btnApplyFEN_Click);
            // 
            // txtFEN
            // 
            txtFEN.Location = new Point(283, 165);
            txtFEN.Name = "txtFEN";
            txtFEN.Size = new Size(154, 23);
            txtFEN.TabIndex = 14;
            // 
            // lblFEN
            // 
            lblFEN.AutoSize = true;
            lblFEN.ForeColor = Color.White;
            lblFEN.Location = new Point(252, 169);
            lblFEN.Name = "lblFEN";
            lblFEN.Size = new Size(31, 15);
            lblFEN.TabIndex = 13;
            lblFEN.Text = "FEN:";
            // 
            // picWN
            // 
            picWN.Cursor = Cursors.Hand;
            picWN.Image = (Image)resources.GetObject("picWN.Image");
            picWN.Location = new Point(288, 58);
            picWN.Name = "picWN";
            picWN.Size = new Size(27, 27);
            picWN.TabIndex = 12;
            picWN.TabStop = false;
            // 
            // picWB
            // 
            picWB.Cursor = Cursors.Hand;
            picWB.Image = (Image)resources.GetObject("picWB.Image");
            picWB.Location = new Point(319, 58);
            picWB.Name = "picWB";
            picWB.Size = new Size(27, 27);
            picWB.TabIndex = 11;
            picWB.TabStop = false;
            // 
            // picWQ
            // 
            picWQ.Cursor = Cursors.Hand;
            picWQ.Image = (Image)resources.GetObject("picWQ.Image");
            picWQ.Location = new Point(350, 58);
            picWQ.Name = "picWQ";
            picWQ.Size = new Size(27, 27);
            picWQ.TabIndex = 10;
            picWQ.TabStop = false;
            // 
            // picWK
            // 
            picWK.Cursor = Cursors.Hand;
            picWK.Image = (Image)resources.GetObject("picWK.Image");
            picWK.Location = new Point(381, 58);
            picWK.Name = "picWK";
            picWK.Size = new Size(27, 27);
            picWK.TabIndex = 9;
            picWK.TabStop = false;
            // 
            // picWP
            // 
            picWP.Cursor = Cursors.Hand;
            picWP.Image = (Image)resources.GetObject("picWP.Image");
            picWP.Location = new Point(412, 58);
            picWP.Name = "picWP";
            picWP.Size = new Size(27, 27);
            picWP.TabIndex = 8;
            picWP.TabStop = false;
            // 
            // picBR
            // 
            picBR.Cursor = Cursors.Hand;
            picBR.Image = (Image)resources.GetObject("picBR.Image");
            picBR.Location = new Point(257, 89);
            picBR.Name = "picBR";
            picBR.Size = new Size(27, 27);
            picBR.TabIndex = 7;
            picBR.TabStop = false;
            // 
            // picBN
            // 
            picBN.Cursor = Cursors.Hand;
            picBN.Image = (Image)resources.GetObject("picBN.Image");
            picBN.Location = new Point(288, 89);
            picBN.Name = "picBN";
            picBN.Size = new Size(27, 27);
            picBN.TabIndex = 6;
            picBN.TabStop = false;
            // 
            // picBB
            // 
            picBB.Cursor = Cursors.Hand;
            picBB.Image = (Image)resources.GetObject("picBB.Image");
            picBB.Location = new Point(319, 89);
            picBB.Name = "picBB";
            picBB.Size = new Size(27, 27);
            picBB.TabIndex = 5;
            picBB.TabStop = false;
            // 
            // picBQ
            // 
            picBQ.Cursor = Cursors.Hand;
            picBQ.Image = (Image)resources.GetObject("picBQ.Image");
            picBQ.Location = new Point(350, 89);
            picBQ.Name = "picBQ";
            picBQ.Size = new Size(27, 27);
            picBQ.TabIndex = 4;
            picBQ.TabStop = false;
            // 
            // picBK
            // 
            picBK.Cursor = Cursors.Hand;
            picBK.Image = (Image)resources.GetObject("picBK.Image");
            picBK.Location = new Point(381, 89);
            picBK.Name = "picBK";
            picBK.Size = new Size(27, 27);
            picBK.TabIndex = 3;
            picBK.TabStop = false;
            // 
            // picBP
            // 
            picBP.Cursor = Cursors.Hand;
            picBP.Image = (Image)resources.GetObject("picBP.Image");
            picBP.Location = new Point(412, 89);
            picBP.Name = "picBP";
            picBP.Size = new Size(27, 27);
            picBP.TabIndex = 2;
            picBP.TabStop = false;
            // 
            // picWR
            // 
            picWR.Cursor = Cursors.Hand;
            picWR.Image = (Image)resources.GetObject("picWR.Image");
            picWR.Location = new Point(257, 58);
            picWR.Name = "picWR";
            picWR.Size = new Size(27, 27);
            picWR.TabIndex = 1;
            picWR.TabStop = false;
            picWR.Click += new System.EventHandler(picWR_Click);
            // 
            // picSetupPosition
            // 
            this.picSetupPosition.Image = Image.FromFile(System.IO.Path.Combine(Helpers.GenericImagesFolder, "Board25.png"));
            picSetupPosition.Location = new Point(36, 59);
            picSetupPosition.Name = "picSetupPosition";
            picSetupPosition.Size = new Size(200, 200);
            picSetupPosition.TabIndex = 0;
            picSetupPosition.TabStop = false;
            picSetupPosition.MouseClick += new System.Windows.Forms.MouseEventHandler(picSetupPosition_MouseClick);
            // 
            // tabEndgame
            // 
            tabEndgame.BackColor = Color.Teal;
            tabEndgame.Controls.Add(lblEndgameType);
            tabEndgame.Controls.Add(rbtBBsc);
            tabEndgame.Controls.Add(rbtRBR);
            tabEndgame.Controls.Add(rbtQQ);
            tabEndgame.Controls.Add(rbtRBRBoc);
            tabEndgame.Controls.Add(rbtKPsKPs);
            tabEndgame.Controls.Add(rbtRNRN);
            tabEndgame.Controls.Add(rbtBN);
            tabEndgame.Controls.Add(rbtRBRBsc);
            tabEndgame.Controls.Add(rbtRRRR);
            tabEndgame.Controls.Add(rbtRBRN);
            tabEndgame.Controls.Add(rbtRR);
            tabEndgame.Controls.Add(rbtQRminpc);
            tabEndgame.Controls.Add(rbtRPs);
            tabEndgame.Controls.Add(rbtR2minpcs);
            tabEndgame.Controls.Add(rbtQminPQ);
            tabEndgame.Controls.Add(rbtNPs);
            tabEndgame.Controls.Add(rbtRN);
            tabEndgame.Controls.Add(rbtBPs);
            tabEndgame.Controls.Add(rbtBBoc);
            tabEndgame.Controls.Add(rbtRNR);
            tabEndgame.Controls.Add(rbtRB);
            tabEndgame.Controls.Add(rbtNN);
            tabEndgame.Controls.Add(rtQ3minpc);
            tabEndgame.Controls.Add(rbtBNK);
            tabEndgame.Controls.Add(rbtQ2minpc);
            tabEndgame.Controls.Add(rbtQPQ);
            tabEndgame.Controls.Add(rbtQminpc);
            tabEndgame.Controls.Add(rbtKPK);
            tabEndgame.Controls.Add(rbtQRR);
            tabEndgame.Controls.Add(rbtQR);
            tabEndgame.Controls.Add(rbtQPs);
            tabEndgame.Controls.Add(rbtRPPR);
            tabEndgame.Controls.Add(rbtRPR);
            tabEndgame.Location = new Point(4, 24);
            tabEndgame.Name = "tabEndgame";
            tabEndgame.Padding = new System.Windows.Forms.Padding(3);
            tabEndgame.Size = new Size(474, 305);
            tabEndgame.TabIndex = 2;
            tabEndgame.Text = "Endgame";
            // 
            // lblEndgameType
            // 
            lblEndgameType.AutoSize = true;
            lblEndgameType.Font = new Font("Segoe UI", 10F);
            lblEndgameType.ForeColor = Color.White;
            lblEndgameType.Location = new Point(17, 14);
            lblEndgameType.Name = "lblEndgameType";
            lblEndgameType.Size = new Size(136, 19);
            lblEndgameType.TabIndex = 34;
            lblEndgameType.Text = "Select Endgame type";
            // 
            // rbtBBsc
            // 
            rbtBBsc.AutoSize = true;
            rbtBBsc.Font = new Font("Segoe UI", 10F);
            rbtBBsc.ForeColor = Color.White;
            rbtBBsc.Location = new Point(17, 268);
            rbtBBsc.Name = "rbtBBsc";
            rbtBBsc.Size = new Size(57, 23);
            rbtBBsc.TabIndex = 11;
            rbtBBsc.Text = "B - B";
            rbtBBsc.UseVisualStyleBackColor = true;
            // 
            // rbtRBR
            // 
            rbtRBR.AutoSize = true;
            rbtRBR.Font = new Font("Segoe UI", 10F);
            rbtRBR.ForeColor = Color.White;
            rbtRBR.Location = new Point(17, 246);
            rbtRBR.Name = "rbtRBR";
            rbtRBR.Size = new Size(65, 23);
            rbtRBR.TabIndex = 10;
            rbtRBR.Text = "RB - R";
            rbtRBR.UseVisualStyleBackColor = true;
            // 
            // rbtQQ
            // 
            rbtQQ.AutoSize = true;
            rbtQQ.Font = new Font("Segoe UI", 10F);
            rbtQQ.ForeColor = Color.White;
            rbtQQ.Location = new Point(17, 224);
            rbtQQ.Name = "rbtQQ";
            rbtQQ.Size = new Size(63, 23);
            rbtQQ.TabIndex = 9;
            rbtQQ.Text = "Q - Q";
            rbtQQ.UseVisualStyleBackColor = true;
            // 
            // rbtRBRBoc
            // 
            rbtRBRBoc.AutoSize = true;
            rbtRBRBoc.Font = new Font("Segoe UI", 10F);
            rbtRBRBoc.ForeColor = Color.White;
            rbtRBRBoc.Location = new Point(17, 202);
            rbtRBRBoc.Name = "rbtRBRBoc";
            rbtRBRBoc.Size = new Size(73, 23);
            rbtRBRBoc.TabIndex = 8;
            rbtRBRBoc.Text = "RB - Rb";
            rbtRBRBoc.UseVisualStyleBackColor = true;
            // 
            // rbtKPsKPs
            // 
            rbtKPsKPs.AutoSize = true;
            rbtKPsKPs.Font = new Font("Segoe UI", 10F);
            rbtKPsKPs.ForeColor = Color.White;
            rbtKPsKPs.Location = new Point(17, 180);
            rbtKPsKPs.Name = "rbtKPsKPs";
            rbtKPsKPs.Size = new Size(93, 23);
            rbtKPsKPs.TabIndex = 7;
            rbtKPsKPs.Text = "KP+ - KP+";
            rbtKPsKPs.UseVisualStyleBackColor = true;
            // 
            // rbtRNRN
            // 
            rbtRNRN.AutoSize = true;
            rbtRNRN.Font = new Font("Segoe UI", 10F);
            rbtRNRN.ForeColor = Color.White;
            rbtRNRN.Location = new Point(17, 158);
            rbtRNRN.Name = "rbtRNRN";
            rbtRNRN.Size = new Size(77, 23);
            rbtRNRN.TabIndex = 6;
            rbtRNRN.Text = "RN - RN";
            rbtRNRN.UseVisualStyleBackColor = true;
            // 
            // rbtBN
            // 
            rbtBN.AutoSize = true;
            rbtBN.Font = new Font("Segoe UI", 10F);
            rbtBN.ForeColor = Color.White;
            rbtBN.Location = new Point(17, 136);
            rbtBN.Name = "rbtBN";
            rbtBN.Size = new Size(59, 23);
            rbtBN.TabIndex = 5;
            rbtBN.Text = "B - N";
            rbtBN.UseVisualStyleBackColor = true;
            // 
            // rbtRBRBsc
            // 
            rbtRBRBsc.AutoSize = true;
            rbtRBRBsc.Font = new Font("Segoe UI", 10F);
            rbtRBRBsc.ForeColor = Color.White;
            rbtRBRBsc.Location = new Point(17, 114);
            rbtRBRBsc.Name = "rbtRBRBsc";
            rbtRBRBsc.Size = new Size(73, 23);
            rbtRBRBsc.TabIndex = 4;
            rbtRBRBsc.Text = "RB - RB";
            rbtRBRBsc.UseVisualStyleBackColor = true;
            // 
            // rbtRRRR
            // 
            rbtRRRR.AutoSize = true;
            rbtRRRR.Font = new Font("Segoe UI", 10F);
            rbtRRRR.ForeColor = Color.White;
            rbtRRRR.Location = new Point(17, 92);
            rbtRRRR.Name = "rbtRRRR";
            rbtRRRR.Size = new Size(73, 23);
            rbtRRRR.TabIndex = 3;
            rbtRRRR.Text = "RR - RR";
            rbtRRRR.UseVisualStyleBackColor = true;
            // 
            // rbtRBRN
            // 
            rbtRBRN.AutoSize = true;
            rbtRBRN.Font = new Font("Segoe UI", 10F);
            rbtRBRN.ForeColor = Color.White;
            rbtRBRN.Location = new Point(17, 70);
            rbtRBRN.Name = "rbtRBRN";
            rbtRBRN.Size = new Size(75, 23);
            rbtRBRN.TabIndex = 2;
            rbtRBRN.Text = "RB - RN";
            rbtRBRN.UseVisualStyleBackColor = true;
            // 
            // rbtRR
            // 
            rbtRR.AutoSize = true;
            rbtRR.Checked = true;
            rbtRR.Font = new Font("Segoe UI", 10F);
            rbtRR.ForeColor = Color.White;
            rbtRR.Location = new Point(17, 48);
            rbtRR.Name = "rbtRR";
            rbtRR.Size = new Size(57, 23);
            rbtRR.TabIndex = 1;
            rbtRR.TabStop = true;
            rbtRR.Text = "R - R";
            rbtRR.UseVisualStyleBackColor = true;
            // 
            // rbtQRminpc
            // 
            rbtQRminpc.AutoSize = true;
            rbtQRminpc.Font = new Font("Segoe UI", 10F);
            rbtQRminpc.ForeColor = Color.White;
            rbtQRminpc.Location = new Point(176, 268);
            rbtQRminpc.Name = "rbtQRminpc";
            rbtQRminpc.Size = new Size(127, 23);
            rbtQRminpc.TabIndex = 22;
            rbtQRminpc.Text = "Q - R+minor pc.";
            rbtQRminpc.UseVisualStyleBackColor = true;
            // 
            // rbtRPs
            // 
            rbtRPs.AutoSize = true;
            rbtRPs.Font = new Font("Segoe UI", 10F);
            rbtRPs.ForeColor = Color.White;
            rbtRPs.Location = new Point(176, 246);
            rbtRPs.Name = "rbtRPs";
            rbtRPs.Size = new Size(63, 23);
            rbtRPs.TabIndex = 21;
            rbtRPs.Text = "R - Ps";
            rbtRPs.UseVisualStyleBackColor = true;
            // 
            // rbtR2minpcs
            // 
            rbtR2minpcs.AutoSize = true;
            rbtR2minpcs.Font = new Font("Segoe UI", 10F);
            rbtR2minpcs.ForeColor = Color.White;
            rbtR2minpcs.Location = new Point(176, 224);
            rbtR2minpcs.Name = "rbtR2minpcs";
            rbtR2minpcs.Size = new Size(124, 23);
            rbtR2minpcs.TabIndex = 20;
            rbtR2minpcs.Text = "R - 2 minor pcs.";
            rbtR2minpcs.UseVisualStyleBackColor = true;
            // 
            // rbtQminPQ
            // 
            rbtQminPQ.AutoSize = true;
            rbtQminPQ.Font = new Font("Segoe UI", 10F);
            rbtQminPQ.ForeColor = Color.White;
            rbtQminPQ.Location = new Point(176, 202);
            rbtQminPQ.Name = "rbtQminPQ";
            rbtQminPQ.Size = new Size(130, 23);
            rbtQminPQ.TabIndex = 19;
            rbtQminPQ.Text = "Q+minor pc. - Q";
            rbtQminPQ.UseVisualStyleBackColor = true;
            // 
            // rbtNPs
            // 
            rbtNPs.AutoSize = true;
            rbtNPs.Font = new Font("Segoe UI", 10F);
            rbtNPs.ForeColor = Color.White;
            rbtNPs.Location = new Point(176, 180);
            rbtNPs.Name = "rbtNPs";
            rbtNPs.Size = new Size(65, 23);
            rbtNPs.TabIndex = 18;
            rbtNPs.Text = "N - Ps";
            rbtNPs.UseVisualStyleBackColor = true;
            // 
            // rbtRN
            // 
            rbtRN.AutoSize = true;
            rbtRN.Font = new Font("Segoe UI", 10F);
            rbtRN.ForeColor = Color.White;
            rbtRN.Location = new Point(176, 158);
            rbtRN.Name = "rbtRN";
            rbtRN.Size = new Size(59, 23);
            rbtRN.TabIndex = 17;
            rbtRN.Text = "R - N";
            rbtRN.UseVisualStyleBackColor = true;
            // 
            // rbtBPs
            // 
            rbtBPs.AutoSize = true;
            rbtBPs.Font = new Font("Segoe UI", 10F);
            rbtBPs.ForeColor = Color.White;
            rbtBPs.Location = new Point(176, 136);
            rbtBPs.Name = "rbtBPs";
            rbtBPs.Size = new Size(63, 23);
            rbtBPs.TabIndex = 16;
            rbtBPs.Text = "B - Ps";
            rbtBPs.UseVisualStyleBackColor = true;
            // 
            // rbtBBoc
            // 
            rbtBBoc.AutoSize = true;
            rbtBBoc.Font = new Font("Segoe UI", 10F);
            rbtBBoc.ForeColor = Color.White;
            rbtBBoc.Location = new Point(176, 114);
            rbtBBoc.Name = "rbtBBoc";
            rbtBBoc.Size = new Size(57, 23);
            rbtBBoc.TabIndex = 15;
            rbtBBoc.Text = "B - b";
            rbtBBoc.UseVisualStyleBackColor = true;
            // 
            // rbtRNR
            // 
            rbtRNR.AutoSize = true;
            rbtRNR.Font = new Font("Segoe UI", 10F);
            rbtRNR.ForeColor = Color.White;
            rbtRNR.Location = new Point(176, 92);
            rbtRNR.Name = "rbtRNR";
            rbtRNR.Size = new Size(67, 23);
            rbtRNR.TabIndex = 14;
            rbtRNR.Text = "RN - R";
            rbtRNR.UseVisualStyleBackColor = true;
            // 
            // rbtRB
            // 
            rbtRB.AutoSize = true;
            rbtRB.Font = new Font("Segoe UI", 10F);
            rbtRB.ForeColor = Color.White;
            rbtRB.Location = new Point(176, 70);
            rbtRB.Name = "rbtRB";
            rbtRB.Size = new Size(57, 23);
            rbtRB.TabIndex = 13;
            rbtRB.Text = "R - B";
            rbtRB.UseVisualStyleBackColor = true;
            // 
            // rbtNN
            // 
            rbtNN.AutoSize = true;
            rbtNN.Font = new Font("Segoe UI", 10F);
            rbtNN.ForeColor = Color.White;
            rbtNN.Location = new Point(176, 48);
            rbtNN.Name = "rbtNN";
            rbtNN.Size = new Size(61, 23);
            rbtNN.TabIndex = 12;
            rbtNN.Text = "N - N";
            rbtNN.UseVisualStyleBackColor = true;
            // 
            // rtQ3minpc
            // 
            rtQ3minpc.AutoSize = true;
            rtQ3minpc.Font = new Font("Segoe UI", 10F);
            rtQ3minpc.ForeColor = Color.White;
            rtQ3minpc.Location = new Point(331, 268);
            rtQ3minpc.Name = "rtQ3minpc";
            rtQ3minpc.Size = new Size(127, 23);
            rtQ3minpc.TabIndex = 33;
            rtQ3minpc.Text = "Q - 3 minor pcs.";
            rtQ3minpc.UseVisualStyleBackColor = true;
            // 
            // rbtBNK
            // 
            rbtBNK.AutoSize = true;
            rbtBNK.Font = new Font("Segoe UI", 10F);
            rbtBNK.ForeColor = Color.White;
            rbtBNK.Location = new Point(331, 246);
            rbtBNK.Name = "rbtBNK";
            rbtBNK.Size = new Size(67, 23);
            rbtBNK.TabIndex = 32;
            rbtBNK.Text = "BN - K";
            rbtBNK.UseVisualStyleBackColor = true;
            // 
            // rbtQ2minpc
            // 
            rbtQ2minpc.AutoSize = true;
            rbtQ2minpc.Font = new Font("Segoe UI", 10F);
            rbtQ2minpc.ForeColor = Color.White;
            rbtQ2minpc.Location = new Point(331, 224);
            rbtQ2minpc.Name = "rbtQ2minpc";
            rbtQ2minpc.Size = new Size(127, 23);
            rbtQ2minpc.TabIndex = 31;
            rbtQ2minpc.Text = "Q - 2 minor pcs.";
            rbtQ2minpc.UseVisualStyleBackColor = true;
            // 
            // rbtQPQ
            // 
            rbtQPQ.AutoSize = true;
            rbtQPQ.Font = new Font("Segoe UI", 10F);
            rbtQPQ.ForeColor = Color.White;
            rbtQPQ.Location = new Point(331, 202);
            rbtQPQ.Name = "rbtQPQ";
            rbtQPQ.Size = new Size(71, 23);
            rbtQPQ.TabIndex = 30;
            rbtQPQ.Text = "QP - Q";
            rbtQPQ.UseVisualStyleBackColor = true;
            // 
            // rbtQminpc
            // 
            rbtQminpc.AutoSize = true;
            rbtQminpc.Font = new Font("Segoe UI", 10F);
            rbtQminpc.ForeColor = Color.White;
            rbtQminpc.Location = new Point(331, 180);
            rbtQminpc.Name = "rbtQminpc";
            rbtQminpc.Size = new Size(109, 23);
            rbtQminpc.TabIndex = 29;
            rbtQminpc.Text = "Q - minor pc.";
            rbtQminpc.UseVisualStyleBackColor = true;
            // 
            // rbtKPK
            // 
            rbtKPK.AutoSize = true;
            rbtKPK.Font = new Font("Segoe UI", 10F);
            rbtKPK.ForeColor = Color.White;
            rbtKPK.Location = new Point(331, 158);
            rbtKPK.Name = "rbtKPK";
            rbtKPK.Size = new Size(65, 23);
            rbtKPK.TabIndex = 28;
            rbtKPK.Text = "KP - K";
            rbtKPK.UseVisualStyleBackColor = true;
            // 
            // rbtQRR
            // 
            rbtQRR.AutoSize = true;
            rbtQRR.Font = new Font("Segoe UI", 10F);
            rbtQRR.ForeColor = Color.White;
            rbtQRR.Location = new Point(331, 136);
            rbtQRR.Name = "rbtQRR";
            rbtQRR.Size = new Size(68, 23);
            rbtQRR.TabIndex = 27;
            rbtQRR.Text = "Q - RR";
            rbtQRR.UseVisualStyleBackColor = true;
            // 
            // rbtQR
            // 
            rbtQR.AutoSize = true;
            rbtQR.Font = new Font("Segoe UI", 10F);
            rbtQR.ForeColor = Color.White;
            rbtQR.Location = new Point(331, 114);
            rbtQR.Name = "rbtQR";
            rbtQR.Size = new Size(60, 23);
            rbtQR.TabIndex = 26;
            rbtQR.Text = "Q - R";
            rbtQR.UseVisualStyleBackColor = true;
            // 
            // rbtQPs
            // 
            rbtQPs.AutoSize = true;
            rbtQPs.Font = new Font("Segoe UI", 10F);
            rbtQPs.ForeColor = Color.White;
            rbtQPs.Location = new Point(331, 92);
            rbtQPs.Name = "rbtQPs";
            rbtQPs.Size = new Size(66, 23);
            rbtQPs.TabIndex = 25;
            rbtQPs.Text = "Q - Ps";
            rbtQPs.UseVisualStyleBackColor = true;
            // 
            // rbtRPPR
            // 
            rbtRPPR.AutoSize = true;
            rbtRPPR.Font = new Font("Segoe UI", 10F);
            rbtRPPR.ForeColor = Color.White;
            rbtRPPR.Location = new Point(331, 70);
            rbtRPPR.Name = "rbtRPPR";
            rbtRPPR.Size = new Size(73, 23);
            rbtRPPR.TabIndex = 24;
            rbtRPPR.Text = "RPP - R";
            rbtRPPR.UseVisualStyleBackColor = true;
            // 
            // rbtRPR
            // 
            rbtRPR.AutoSize = true;
            rbtRPR.Font = new Font("Segoe UI", 10F);
            rbtRPR.ForeColor = Color.White;
            rbtRPR.Location = new Point(331, 48);
            rbtRPR.Name = "rbtRPR";
            rbtRPR.Size = new Size(65, 23);
            rbtRPR.TabIndex = 23;
            rbtRPR.Text = "RP - R";
            rbtRPR.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.BackColor = Color.White;
            btnCancel.Cursor = Cursors.Hand;
            btnCancel.ForeColor = Color.Black;
            btnCancel.Location = new Point(295, 350);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 23;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // btnSearch
            // 
            btnSearch.BackColor = Color.White;
            btnSearch.Cursor = Cursors.Hand;
            btnSearch.ForeColor = Color.Black;
            btnSearch.Location = new Point(129, 350);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(75, 23);
            btnSearch.TabIndex = 21;
            btnSearch.Text = "Search";
            btnSearch.UseVisualStyleBackColor = false;
            btnSearch.Click += new System.EventHandler(btnSearch_Click);
            // 
            // btnReset
            // 
            btnReset.BackColor = Color.White;
            btnReset.Cursor = Cursors.Hand;
            btnReset.ForeColor = Color.Black;
            btnReset.Location = new Point(213, 350);
            btnReset.Name = "btnReset";
            btnReset.Size = new Size(75, 23);
            btnReset.TabIndex = 22;
            btnReset.Text = "Reset";
            btnReset.UseVisualStyleBackColor = false;
            btnReset.Click += new System.EventHandler(btnReset_Click);
            // 
            // FilterGamesForm
            // 
            AcceptButton = btnSearch;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Teal;
            CancelButton = btnCancel;
            ClientSize = new Size(506, 379);
            Controls.Add(btnReset);
            Controls.Add(tabFilterTypes);
            Controls.Add(btnCancel);
            Controls.Add(btnSearch);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FilterGamesForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Filter Games";
            tabFilterTypes.ResumeLayout(false);
            TabHeaderFilter.ResumeLayout(false);
            TabHeaderFilter.PerformLayout();
            tabPosition.ResumeLayout(false);
            tabPosition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picFlipBoard).EndInit();
            ((System.ComponentModel.ISupportInitialize)picEmptySquare).EndInit();
            ((System.ComponentModel.ISupportInitialize)picWN).EndInit();
            ((System.ComponentModel.ISupportInitialize)picWB).EndInit();
            ((System.ComponentModel.ISupportInitialize)picWQ).EndInit();
            ((System.ComponentModel.ISupportInitialize)picWK).EndInit();
            ((System.ComponentModel.ISupportInitialize)picWP).EndInit();
            ((System.ComponentModel.ISupportInitialize)picBR).EndInit();
            ((System.ComponentModel.ISupportInitialize)picBN).EndInit();
            ((System.ComponentModel.ISupportInitialize)picBB).EndInit();
            ((System.ComponentModel.ISupportInitialize)picBQ).EndInit();
            ((System.ComponentModel.ISupportInitialize)picBK).EndInit();
            ((System.ComponentModel.ISupportInitialize)picBP).EndInit();
            ((System.ComponentModel.ISupportInitialize)picWR).EndInit();
            ((System.ComponentModel.ISupportInitialize)picSetupPosition).EndInit();
            tabEndgame.ResumeLayout(false);
            tabEndgame.PerformLayout();
            ResumeLayout(false);
        }
    }
}
