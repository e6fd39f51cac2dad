namespace ChessSpider
{
    partial class GameForm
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GameForm));
            pnlMoveNavigation = new Panel();
            picSearchPosition = new PictureBox();
            picFlipBoard = new PictureBox();
            picGotoEnd = new PictureBox();
            picMoveNext = new PictureBox();
            picMoveNextNested = new PictureBox();
            picMoveBackNested = new PictureBox();
            picMoveBack = new PictureBox();
            picGotoStart = new PictureBox();
            pnlNotation = new DoubleBufferedFlowLayoutPanel();
            dgvGames = new CustomDataGridView();
            menuGameForm = new MenuStrip();
            menuGameForm_File = new ToolStripMenuItem();
            menuGameForm_File_OpenPGN = new ToolStripMenuItem();
            menuFile_RecentFiles = new ToolStripMenuItem();
            menuGame_Exit = new ToolStripMenuItem();
            repertoireToolStripMenuItem = new ToolStripMenuItem();
            menuRepertoire_openSpider = new ToolStripMenuItem();
            menuRepertoire_OpenRepertoireFile = new ToolStripMenuItem();
            menuRepertoire_ManageRepertoireFile = new ToolStripMenuItem();
            menuRepertoire_OpenManageRepertoireFile = new ToolStripMenuItem();
            menuRepertoire_CreateRepertoireFile = new ToolStripMenuItem();
            menuRepertoire_CopyRepertoireFile = new ToolStripMenuItem();
            menuRepertoire_OpenRepertoireLocation = new ToolStripMenuItem();
            gameToolStripMenuItem = new ToolStripMenuItem();
            menuGames_FilterGames = new ToolStripMenuItem();
            menuGame_LoadNextGame = new ToolStripMenuItem();
            menuGame_LoadPreviousGame = new ToolStripMenuItem();
            menuGame_LoadRandomGames = new ToolStripMenuItem();
            menuGame_GetCurrentECOGames = new ToolStripMenuItem();
            menuGame_GetCurrentWhite = new ToolStripMenuItem();
            menuGame_GetCurrentBlack = new ToolStripMenuItem();
            menuGame_GetCurrentEvent = new ToolStripMenuItem();
            menuGame_GetCurrentSite = new ToolStripMenuItem();
            menuGame_ExportGames = new ToolStripMenuItem();
            menuPosition = new ToolStripMenuItem();
            menuPosition_AddToRepertoire = new ToolStripMenuItem();
            menuPosition_FindPosition = new ToolStripMenuItem();
            menuPosition_FlipBoard = new ToolStripMenuItem();
            menuMoves = new ToolStripMenuItem();
            menuMoves_Start = new ToolStripMenuItem();
            goToEndToolStripMenuItem = new ToolStripMenuItem();
            menuMoves_Back1Move = new ToolStripMenuItem();
            menu_Moves_Next1Move = new ToolStripMenuItem();
            menuBackNested = new ToolStripMenuItem();
            menuMoves_NextVariation = new ToolStripMenuItem();
            menuHelp = new ToolStripMenuItem();
            menuHelp_Help = new ToolStripMenuItem();
            menuHelp_About = new ToolStripMenuItem();
            lblMessage = new Label();
            toolTipGame = new ToolTip(components);
            lblCurrentFile = new Label();
            btnClearFilter = new Button();
            btnMoveToBottom = new Button();
            btnMoveToTop = new Button();
            lblInfo = new Label();
            lblCoordinate = new Label();
            btnStop = new Button();
            pnlMoveNavigation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picSearchPosition).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picFlipBoard).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picGotoEnd).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picMoveNext).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picMoveNextNested).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picMoveBackNested).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picMoveBack).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picGotoStart).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvGames).BeginInit();
            menuGameForm.SuspendLayout();
            SuspendLayout();
            // 
            // pnlMoveNavigation
            // 
            pnlMoveNavigation.BackColor = ChessSpiderTeal;
            pnlMoveNavigation.Controls.Add(picSearchPosition);
            pnlMoveNavigation.Controls.Add(picFlipBoard);
            pnlMoveNavigation.Controls.Add(picGotoEnd);
            pnlMoveNavigation.Controls.Add(picMoveNext);
            pnlMoveNavigation.Controls.Add(picMoveNextNested);
            pnlMoveNavigation.Controls.Add(picMoveBackNested);
            pnlMoveNavigation.Controls.Add(picMoveBack);
            pnlMoveNavigation.Controls.Add(picGotoStart);
            pnlMoveNavigation.Location = new Point(115, 450);
            pnlMoveNavigation.Name = "pnlMoveNavigation";
            pnlMoveNavigation.TabIndex = 0;
            // 
            // picSearchPosition
            // 
            picSearchPosition.BackColor = Color.Transparent;
            picSearchPosition.Cursor = Cursors.Hand;
            picSearchPosition.Image = (Image)resources.GetObject("picSearchPosition.Image");
            picSearchPosition.Location = new Point(205, 3);
            picSearchPosition.Name = "picSearchPosition";
            picSearchPosition.Size = new Size(25, 25);
            picSearchPosition.TabIndex = 7;
            picSearchPosition.TabStop = false;
            picSearchPosition.Click += picSearchPosition_Click;
            // 
            // picFlipBoard
            // 
            picFlipBoard.BackColor = Color.Transparent;
            picFlipBoard.Cursor = Cursors.Hand;
            picFlipBoard.Image = (Image)resources.GetObject("picFlipBoard.Image");
            picFlipBoard.Location = new Point(175, 3);
            picFlipBoard.Name = "picFlipBoard";
            picFlipBoard.Size = new Size(25, 25);
            picFlipBoard.TabIndex = 6;
            picFlipBoard.TabStop = false;
            // 
            // picGotoEnd
            // 
            picGotoEnd.BackColor = Color.Transparent;
            picGotoEnd.Cursor = Cursors.Hand;
            picGotoEnd.Image = (Image)resources.GetObject("picGotoEnd.Image");
            picGotoEnd.Location = new Point(145, 4);
            picGotoEnd.Name = "picGotoEnd";
            picGotoEnd.Size = new Size(25, 25);
            picGotoEnd.TabIndex = 5;
            picGotoEnd.TabStop = false;
            // 
            // picMoveNext
            // 
            picMoveNext.BackColor = Color.Transparent;
            picMoveNext.Cursor = Cursors.Hand;
            picMoveNext.Image = (Image)resources.GetObject("picMoveNext.Image");
            picMoveNext.Location = new Point(115, 4);
            picMoveNext.Name = "picMoveNext";
            picMoveNext.Size = new Size(25, 25);
            picMoveNext.TabIndex = 4;
            picMoveNext.TabStop = false;
            // 
            // picMoveNextNested
            // 
            picMoveNextNested.BackColor = Color.Transparent;
            picMoveNextNested.Cursor = Cursors.Hand;
            picMoveNextNested.Image = (Image)resources.GetObject("picMoveNextNested.Image");
            picMoveNextNested.Location = new Point(85, 4);
            picMoveNextNested.Name = "picMoveNextNested";
            picMoveNextNested.Size = new Size(25, 25);
            picMoveNextNested.TabIndex = 3;
            picMoveNextNested.TabStop = false;
            // 
            // picMoveBackNested
            // 
            picMoveBackNested.BackColor = Color.Transparent;
            picMoveBackNested.Cursor = Cursors.Hand;
            picMoveBackNested.Image = (Image)resources.GetObject("picMoveBackNested.Image");
            picMoveBackNested.Location = new Point(55, 4);
            picMoveBackNested.Name = "picMoveBackNested";
            picMoveBackNested.Size = new Size(25, 25);
            picMoveBackNested.TabIndex = 2;
            picMoveBackNested.TabStop = false;
            // 
            // picMoveBack
            // 
            picMoveBack.BackColor = Color.Transparent;
            picMoveBack.Cursor = Cursors.Hand;
            picMoveBack.Image = (Image)resources.GetObject("picMoveBack.Image");
            picMoveBack.Location = new Point(25, 4);
            picMoveBack.Name = "picMoveBack";
            picMoveBack.Size = new Size(25, 25);
            picMoveBack.TabIndex = 1;
            picMoveBack.TabStop = false;
            // 
            // picGotoStart
            // 
            picGotoStart.BackColor = Color.Transparent;
            picGotoStart.Cursor = Cursors.Hand;
            picGotoStart.Image = (Image)resources.GetObject("picGotoStart.Image");
            picGotoStart.Location = new Point(-5, 4);
            picGotoStart.Name = "picGotoStart";
            picGotoStart.Size = new Size(25, 25);
            picGotoStart.TabIndex = 0;
            picGotoStart.TabStop = false;
            // 
            // pnlNotation
            // 
            pnlNotation.AutoScroll = true;
            pnlNotation.BackColor = Color.Teal;
            pnlNotation.BorderStyle = BorderStyle.Fixed3D;
            pnlNotation.Font = new Font("Segoe UI", 11F);
            pnlNotation.Location = new Point(449, 50);
            pnlNotation.Name = "pnlNotation";
            pnlNotation.TabIndex = 9;
            // 
            // dgvGames
            // 
            dgvGames.AllowUserToAddRows = false;
            dgvGames.AllowUserToDeleteRows = false;
            dgvGames.AllowUserToResizeRows = false;
            dgvGames.BackgroundColor = Color.White;
            dgvGames.CellBorderStyle = DataGridViewCellBorderStyle.None;
            dgvGames.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvGames.GridColor = Color.Teal;
            dgvGames.Location = new Point(31, 501);
            dgvGames.MultiSelect = false;
            dgvGames.Name = "dgvGames";
            dgvGames.ReadOnly = true;
            dgvGames.RowHeadersVisible = false;
            dgvGames.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvGames.TabIndex = 0;
            dgvGames.TabStop = false;
            // 
            // menuGameForm
            // 
            menuGameForm.ImageScalingSize = new Size(24, 24);
            menuGameForm.Items.AddRange(new ToolStripItem[] { menuGameForm_File, repertoireToolStripMenuItem, gameToolStripMenuItem, menuPosition, menuMoves, menuHelp });
            menuGameForm.Location = new Point(0, 0);
            menuGameForm.Name = "menuGameForm";
            menuGameForm.TabIndex = 9;
            menuGameForm.Text = "menuStrip1";
            // 
            // menuGameForm_File
            // 
            menuGameForm_File.DropDownItems.AddRange(new ToolStripItem[] { menuGameForm_File_OpenPGN, menuFile_RecentFiles, menuGame_Exit });
            menuGameForm_File.Name = "menuGameForm_File";
            menuGameForm_File.ShortcutKeys = Keys.Alt | Keys.F;
            menuGameForm_File.Size = new Size(37, 20);
            menuGameForm_File.Text = "File";
            // 
            // menuGameForm_File_OpenPGN
            // 
            menuGameForm_File_OpenPGN.Name = "menuGameForm_File_OpenPGN";
            menuGameForm_File_OpenPGN.ShortcutKeys = Keys.Control | Keys.O;
            menuGameForm_File_OpenPGN.Size = new Size(146, 22);
            menuGameForm_File_OpenPGN.Text = "Open";
            // 
            // menuFile_RecentFiles
            // 
            menuFile_RecentFiles.Name = "menuFile_RecentFiles";
            menuFile_RecentFiles.Size = new Size(146, 22);
            menuFile_RecentFiles.Text = "Recent Files";
            // 
            // menuGame_Exit
            // 
            menuGame_Exit.Name = "menuGame_Exit";
            menuGame_Exit.ShortcutKeys = Keys.Alt | Keys.F4;
            menuGame_Exit.Size = new Size(146, 22);
            menuGame_Exit.Text = "Exit";
            menuGame_Exit.Click += menuGame_Exit_Click;
            // 
            // repertoireToolStripMenuItem
            // 
            repertoireToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { menuRepertoire_openSpider, menuRepertoire_OpenRepertoireFile, menuRepertoire_ManageRepertoireFile, menuRepertoire_OpenManageRepertoireFile, menuRepertoire_CreateRepertoireFile, menuRepertoire_CopyRepertoireFile, menuRepertoire_OpenRepertoireLocation });
            repertoireToolStripMenuItem.Name = "repertoireToolStripMenuItem";
            repertoireToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.R;
            repertoireToolStripMenuItem.Size = new Size(73, 20);
            repertoireToolStripMenuItem.Text = "Repertoire";
            // 
            // menuRepertoire_openSpider
            // 
            menuRepertoire_openSpider.Name = "menuRepertoire_openSpider";
            menuRepertoire_openSpider.ShortcutKeys = Keys.Control | Keys.S;
            menuRepertoire_openSpider.Size = new Size(287, 22);
            menuRepertoire_openSpider.Text = "Go to Spider!";
            menuRepertoire_openSpider.Click += menuRepertoire_openSpider_Click;
            // 
            // menuRepertoire_OpenRepertoireFile
            // 
            menuRepertoire_OpenRepertoireFile.Name = "menuRepertoire_OpenRepertoireFile";
            menuRepertoire_OpenRepertoireFile.ShortcutKeys = Keys.Control | Keys.R;
            menuRepertoire_OpenRepertoireFile.Size = new Size(287, 22);
            menuRepertoire_OpenRepertoireFile.Text = "Open Repertoire File";
            // 
            // menuRepertoire_ManageRepertoireFile
            // 
            menuRepertoire_ManageRepertoireFile.Name = "menuRepertoire_ManageRepertoireFile";
            menuRepertoire_ManageRepertoireFile.ShortcutKeys = Keys.Control | Keys.M;
            menuRepertoire_ManageRepertoireFile.Size = new Size(287, 22);
            menuRepertoire_ManageRepertoireFile.Text = "Manage Repertoire File";
            menuRepertoire_ManageRepertoireFile.Click += menuRepertoire_ManageRepertoireFile_Click;
            // 
            // menuRepertoire_OpenManageRepertoireFile
            // 
            menuRepertoire_OpenManageRepertoireFile.Name = "menuRepertoire_OpenManageRepertoireFile";
            menuRepertoire_OpenManageRepertoireFile.ShortcutKeys = Keys.Control | Keys.Alt | Keys.M;
            menuRepertoire_OpenManageRepertoireFile.Size = new Size(287, 22);
            menuRepertoire_OpenManageRepertoireFile.Text = "Open and Manage Rep. File";
            menuRepertoire_OpenManageRepertoireFile.Click += menuRepertoire_OpenManageRepertoireFile_Click;
            // 
            // menuRepertoire_CreateRepertoireFile
            // 
            menuRepertoire_CreateRepertoireFile.Name = "menuRepertoire_CreateRepertoireFile";
            menuRepertoire_CreateRepertoireFile.ShortcutKeys = Keys.Insert;
            menuRepertoire_CreateRepertoireFile.Size = new Size(287, 22);
            menuRepertoire_CreateRepertoireFile.Text = "Create Repertoire File";
            menuRepertoire_CreateRepertoireFile.Click += menuRepertoire_CreateRepertoireFile_Click;
            // 
            // menuRepertoire_CopyRepertoireFile
            // 
            menuRepertoire_CopyRepertoireFile.Name = "menuRepertoire_CopyRepertoireFile";
            menuRepertoire_CopyRepertoireFile.ShortcutKeys = Keys.Control | Keys.C;
            menuRepertoire_CopyRepertoireFile.Size = new Size(287, 22);
            menuRepertoire_CopyRepertoireFile.Text = "Copy Repertoire File";
            menuRepertoire_CopyRepertoireFile.Click += menuRepertoire_CopyRepertoireFile_Click;
            // 
            // menuRepertoire_OpenRepertoireLocation
            // 
            menuRepertoire_OpenRepertoireLocation.Name = "menuRepertoire_OpenRepertoireLocation";
            menuRepertoire_OpenRepertoireLocation.ShortcutKeys = Keys.Control | Keys.L;
            menuRepertoire_OpenRepertoireLocation.Size = new Size(287, 22);
            menuRepertoire_OpenRepertoireLocation.Text = "Open Rep. File Location";
            menuRepertoire_OpenRepertoireLocation.Click += menuRepertoire_OpenRepertoireLocation_Click;
            // 
            // gameToolStripMenuItem
            // 
            gameToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { menuGames_FilterGames, menuGame_LoadNextGame, menuGame_LoadPreviousGame, menuGame_LoadRandomGames, menuGame_GetCurrentECOGames, menuGame_GetCurrentWhite, menuGame_GetCurrentBlack, menuGame_GetCurrentEvent, menuGame_GetCurrentSite, menuGame_ExportGames });
            gameToolStripMenuItem.Name = "gameToolStripMenuItem";
            gameToolStripMenuItem.Size = new Size(50, 20);
            gameToolStripMenuItem.Text = "Game";
            // 
            // menuGames_FilterGames
            // 
            menuGames_FilterGames.Name = "menuGames_FilterGames";
            menuGames_FilterGames.ShortcutKeys = Keys.F5;
            menuGames_FilterGames.Size = new Size(246, 22);
            menuGames_FilterGames.Text = "Filter Games";
            menuGames_FilterGames.Click += menuGames_FilterGames_Click;
            // 
            // menuGame_LoadNextGame
            // 
            menuGame_LoadNextGame.Name = "menuGame_LoadNextGame";
            menuGame_LoadNextGame.ShortcutKeys = Keys.Control | Keys.N;
            menuGame_LoadNextGame.Size = new Size(246, 22);
            menuGame_LoadNextGame.Text = "Load Next Game";
            // 
            // menuGame_LoadPreviousGame
            // 
            menuGame_LoadPreviousGame.Name = "menuGame_LoadPreviousGame";
            menuGame_LoadPreviousGame.ShortcutKeys = Keys.Control | Keys.P;
            menuGame_LoadPreviousGame.Size = new Size(246, 22);
            menuGame_LoadPreviousGame.Text = "Load Previous Game";
            // 
            // menuGame_LoadRandomGames
            // 
            menuGame_LoadRandomGames.Name = "menuGame_LoadRandomGames";
            menuGame_LoadRandomGames.ShortcutKeys = Keys.Control | Keys.Alt | Keys.R;
            menuGame_LoadRandomGames.Size = new Size(246, 22);
            menuGame_LoadRandomGames.Text = "Load Random Game";
            menuGame_LoadRandomGames.Click += menuGame_LoadRandomGames_Click;
            // 
            // menuGame_GetCurrentECOGames
            // 
            menuGame_GetCurrentECOGames.Name = "menuGame_GetCurrentECOGames";
            menuGame_GetCurrentECOGames.ShortcutKeys = Keys.Control | Keys.Alt | Keys.E;
            menuGame_GetCurrentECOGames.Size = new Size(246, 22);
            menuGame_GetCurrentECOGames.Text = "Get Current ECO";
            // 
            // menuGame_GetCurrentWhite
            // 
            menuGame_GetCurrentWhite.Name = "menuGame_GetCurrentWhite";
            menuGame_GetCurrentWhite.ShortcutKeys = Keys.Control | Keys.Alt | Keys.W;
            menuGame_GetCurrentWhite.Size = new Size(246, 22);
            menuGame_GetCurrentWhite.Text = "Get Current White";
            // 
            // menuGame_GetCurrentBlack
            // 
            menuGame_GetCurrentBlack.Name = "menuGame_GetCurrentBlack";
            menuGame_GetCurrentBlack.ShortcutKeys = Keys.Control | Keys.Alt | Keys.B;
            menuGame_GetCurrentBlack.Size = new Size(246, 22);
            menuGame_GetCurrentBlack.Text = "Get Current Black";
            // 
            // menuGame_GetCurrentEvent
            // 
            menuGame_GetCurrentEvent.Name = "menuGame_GetCurrentEvent";
            menuGame_GetCurrentEvent.ShortcutKeys = Keys.Control | Keys.Alt | Keys.V;
            menuGame_GetCurrentEvent.Size = new Size(246, 22);
            menuGame_GetCurrentEvent.Text = "Get Current Event";
            // 
            // menuGame_GetCurrentSite
            // 
            menuGame_GetCurrentSite.Name = "menuGame_GetCurrentSite";
            menuGame_GetCurrentSite.ShortcutKeys = Keys.Control | Keys.Alt | Keys.S;
            menuGame_GetCurrentSite.Size = new Size(246, 22);
            menuGame_GetCurrentSite.Text = "Get Current Site";
            // 
            // menuGame_ExportGames
            // 
            menuGame_ExportGames.Name = "menuGame_ExportGames";
            menuGame_ExportGames.ShortcutKeys = Keys.Alt | Keys.E;
            menuGame_ExportGames.Size = new Size(246, 22);
            menuGame_ExportGames.Text = "Export Games";
            menuGame_ExportGames.Click += menuGame_ExportGames_Click;
            // 
            // menuPosition
            // 
            menuPosition.DropDownItems.AddRange(new ToolStripItem[] { menuPosition_AddToRepertoire, menuPosition_FindPosition, menuPosition_FlipBoard });
            menuPosition.Name = "menuPosition";
            menuPosition.Size = new Size(62, 20);
            menuPosition.Text = "Position";
            // 
            // menuPosition_AddToRepertoire
            // 
            menuPosition_AddToRepertoire.Name = "menuPosition_AddToRepertoire";
            menuPosition_AddToRepertoire.ShortcutKeys = Keys.F10;
            menuPosition_AddToRepertoire.Size = new Size(213, 22);
            menuPosition_AddToRepertoire.Text = "Add to Repertoire File";
            menuPosition_AddToRepertoire.Click += menuPosition_AddToRepertoire_Click;
            // 
            // menuPosition_FindPosition
            // 
            menuPosition_FindPosition.Name = "menuPosition_FindPosition";
            menuPosition_FindPosition.ShortcutKeys = Keys.F12;
            menuPosition_FindPosition.Size = new Size(213, 22);
            menuPosition_FindPosition.Text = "Find Position";
            // 
            // menuPosition_FlipBoard
            // 
            menuPosition_FlipBoard.Name = "menuPosition_FlipBoard";
            menuPosition_FlipBoard.ShortcutKeys = Keys.Control | Keys.F;
            menuPosition_FlipBoard.Size = new Size(213, 22);
            menuPosition_FlipBoard.Text = "Rotate Board";
            // 
            // menuMoves
            // 
            menuMoves.DropDownItems.AddRange(new ToolStripItem[] { menuMoves_Start, goToEndToolStripMenuItem, menuMoves_Back1Move, menu_Moves_Next1Move, menuBackNested, menuMoves_NextVariation });
            menuMoves.Name = "menuMoves";
            menuMoves.Size = new Size(54, 20);
            menuMoves.Text = "Moves";
            // 
            // menuMoves_Start
            // 
            menuMoves_Start.Name = "menuMoves_Start";
            menuMoves_Start.Size = new Size(200, 22);
            menuMoves_Start.Text = "Go to Start";
            menuMoves_Start.ShortcutKeyDisplayString = "Home";
            menuMoves_Start.Click += menuMoves_Start_Click;
            // 
            // goToEndToolStripMenuItem
            // 
            goToEndToolStripMenuItem.Name = "goToEndToolStripMenuItem";
            goToEndToolStripMenuItem.Size = new Size(200, 22);
            goToEndToolStripMenuItem.Text = "Go to End";
            goToEndToolStripMenuItem.ShortcutKeyDisplayString = "End";
            goToEndToolStripMenuItem.Click += goToEndToolStripMenuItem_Click;
            // 
            // menuMoves_Back1Move
            // 
            menuMoves_Back1Move.Name = "menuMoves_Back1Move";
            menuMoves_Back1Move.Size = new Size(200, 22);
            menuMoves_Back1Move.Text = "Previous move in line";
            menuMoves_Back1Move.ShortcutKeyDisplayString = ",";
            menuMoves_Back1Move.Click += menuMoves_Back1Move_Click;
            // 
            // menu_Moves_Next1Move
            // 
            menu_Moves_Next1Move.Name = "menu_Moves_Next1Move";
            menu_Moves_Next1Move.Size = new Size(200, 22);
            menu_Moves_Next1Move.Text = "Next move in line";
            menu_Moves_Next1Move.ShortcutKeyDisplayString = ".";
            menu_Moves_Next1Move.Click += menu_Moves_Next1Move_Click;
            // 
            // menuBackNested
            // 
            menuBackNested.Name = "menuBackNested";
            menuBackNested.Size = new Size(200, 22);
            menuBackNested.Text = "Go to previous variation";
            menuBackNested.ShortcutKeyDisplayString = "Up";
            menuBackNested.Click += menuBackNested_Click;
            // 
            // menuMoves_NextVariation
            // 
            menuMoves_NextVariation.Name = "menuMoves_NextVariation";
            menuMoves_NextVariation.Size = new Size(200, 22);
            menuMoves_NextVariation.Text = "Go to next variation";
            menuMoves_NextVariation.ShortcutKeyDisplayString = "Down";
            menuMoves_NextVariation.Click += menuMoves_NextVariation_Click;
            // 
            // menuHelp
            // 
            menuHelp.DropDownItems.AddRange(new ToolStripItem[] { menuHelp_Help, menuHelp_About });
            menuHelp.Name = "menuHelp";
            menuHelp.ShortcutKeys = Keys.Alt | Keys.H;
            menuHelp.Size = new Size(44, 20);
            menuHelp.Text = "Help";
            // 
            // menuHelp_Help
            // 
            menuHelp_Help.Name = "menuHelp_Help";
            menuHelp_Help.ShortcutKeys = Keys.F1;
            menuHelp_Help.Size = new Size(149, 22);
            menuHelp_Help.Text = "Help";
            menuHelp_Help.Click += menuHelp_Help_Click;
            // 
            // menuHelp_About
            // 
            menuHelp_About.Name = "menuHelp_About";
            menuHelp_About.ShortcutKeys = Keys.Control | Keys.A;
            menuHelp_About.Size = new Size(149, 22);
            menuHelp_About.Text = "About";
            menuHelp_About.Click += menuHelp_About_Click;
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.ForeColor = Color.White;
            lblMessage.Location = new Point(457, 470);
            lblMessage.MaximumSize = new Size(650, 30);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(0, 19);
            lblMessage.TabIndex = 11;
            // 
            // toolTipGame
            // 
            toolTipGame.AutoPopDelay = 5000;
            toolTipGame.BackColor = Color.White;
            toolTipGame.InitialDelay = 500;
            toolTipGame.ReshowDelay = 300;
            // 
            // lblCurrentFile
            // 
            lblCurrentFile.AutoEllipsis = true;
            lblCurrentFile.ForeColor = Color.White;
            lblCurrentFile.Location = new Point(448, 463);
            lblCurrentFile.Name = "lblCurrentFile";
            lblCurrentFile.Size = new Size(666, 20);
            lblCurrentFile.TabIndex = 13;
            // 
            // btnClearFilter
            // 
            btnClearFilter.BackColor = Color.White;
            btnClearFilter.Cursor = Cursors.Hand;
            btnClearFilter.ForeColor = Color.Black;
            btnClearFilter.Location = new Point(769, 842);
            btnClearFilter.Name = "btnClearFilter";
            btnClearFilter.Size = new Size(97, 32);
            btnClearFilter.TabIndex = 0;
            btnClearFilter.TabStop = false;
            btnClearFilter.Text = "Clear Filter";
            btnClearFilter.UseVisualStyleBackColor = false;
            // 
            // btnMoveToBottom
            // 
            btnMoveToBottom.BackColor = Color.White;
            btnMoveToBottom.Cursor = Cursors.Hand;
            btnMoveToBottom.ForeColor = Color.Black;
            btnMoveToBottom.Location = new Point(874, 842);
            btnMoveToBottom.Name = "btnMoveToBottom";
            btnMoveToBottom.Size = new Size(131, 32);
            btnMoveToBottom.TabIndex = 0;
            btnMoveToBottom.TabStop = false;
            btnMoveToBottom.Text = "Go to Bottom";
            btnMoveToBottom.UseVisualStyleBackColor = false;
            // 
            // btnMoveToTop
            // 
            btnMoveToTop.BackColor = Color.White;
            btnMoveToTop.Cursor = Cursors.Hand;
            btnMoveToTop.ForeColor = Color.Black;
            btnMoveToTop.Location = new Point(1012, 842);
            btnMoveToTop.Name = "btnMoveToTop";
            btnMoveToTop.Size = new Size(105, 32);
            btnMoveToTop.TabIndex = 0;
            btnMoveToTop.TabStop = false;
            btnMoveToTop.Text = "Go to Top";
            btnMoveToTop.UseVisualStyleBackColor = false;
            // 
            // lblInfo
            // 
            lblInfo.AutoSize = true;
            lblInfo.Font = new Font("Segoe UI", 11F);
            lblInfo.ForeColor = Color.White;
            lblInfo.Location = new Point(31, 849);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(0, 20);
            lblInfo.TabIndex = 19;
            // 
            // lblCoordinate
            // 
            lblCoordinate.AutoSize = true;
            lblCoordinate.Font = new Font("Segoe UI", 9F);
            lblCoordinate.ForeColor = Color.White;
            lblCoordinate.Name = "lblCoordinate";
            lblCoordinate.TabIndex = 19;
            // 
            // btnStop
            // 
            btnStop.BackColor = Color.White;
            btnStop.Cursor = Cursors.Hand;
            btnStop.Font = new Font("Segoe UI", 10F);
            btnStop.ForeColor = Color.Black;
            btnStop.Location = new Point(698, 842);
            btnStop.Name = "btnStop";
            btnStop.Size = new Size(65, 32);
            btnStop.TabIndex = 20;
            btnStop.TabStop = false;
            btnStop.Text = "Stop";
            btnStop.UseVisualStyleBackColor = false;
            btnStop.Click += btnStop_Click;
            // 
            // GameForm
            // 
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Teal;
            Controls.Add(btnStop);
            Controls.Add(lblInfo);
            Controls.Add(lblCoordinate);
            Controls.Add(btnMoveToTop);
            Controls.Add(btnMoveToBottom);
            Controls.Add(btnClearFilter);
            Controls.Add(lblCurrentFile);
            Controls.Add(lblMessage);
            Controls.Add(dgvGames);
            Controls.Add(pnlMoveNavigation);
            Controls.Add(pnlNotation);
            Controls.Add(menuGameForm);
            DoubleBuffered = true;
            Font = new Font("Segoe UI", 10F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = false;
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MainMenuStrip = menuGameForm;
            Margin = new Padding(4);
            Name = "GameForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ChessSpider! 4.0";
            TransparencyKey = Color.Transparent;
            FormClosing += GameForm_FormClosing;
            Load += GameForm_Load;
            KeyDown += GameForm_KeyDown;
            PreviewKeyDown += GameForm_PreviewKeyDown;
            pnlMoveNavigation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)picSearchPosition).EndInit();
            ((System.ComponentModel.ISupportInitialize)picFlipBoard).EndInit();
            ((System.ComponentModel.ISupportInitialize)picGotoEnd).EndInit();
            ((System.ComponentModel.ISupportInitialize)picMoveNext).EndInit();
            ((System.ComponentModel.ISupportInitialize)picMoveNextNested).EndInit();
            ((System.ComponentModel.ISupportInitialize)picMoveBackNested).EndInit();
            ((System.ComponentModel.ISupportInitialize)picMoveBack).EndInit();
            ((System.ComponentModel.ISupportInitialize)picGotoStart).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvGames).EndInit();
            menuGameForm.ResumeLayout(false);
            menuGameForm.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private Panel pnlMoveNavigation;
        private CustomDataGridView dgvGames;
        private PictureBox picGotoStart;
        private PictureBox picMoveBack;
        private PictureBox picMoveBackNested;
        private PictureBox picMoveNextNested;
        private PictureBox picMoveNext;
        private PictureBox picGotoEnd;
        private PictureBox picFlipBoard;
        private MenuStrip menuGameForm;
        private ToolStripMenuItem menuGameForm_File;
        private ToolStripMenuItem menuGameForm_File_OpenPGN;
        private Label lblMessage;
        private ToolStripMenuItem repertoireToolStripMenuItem;
        private ToolStripMenuItem menuRepertoire_openSpider;
        private ToolStripMenuItem menuRepertoire_ManageRepertoireFile;
        private ToolStripMenuItem menuRepertoire_OpenRepertoireFile;
        private ToolStripMenuItem gameToolStripMenuItem;
        private ToolStripMenuItem menuGames_FilterGames;
        private ToolStripMenuItem menuHelp;
        private ToolStripMenuItem menuHelp_Help;
        private ToolStripMenuItem menuHelp_About;
        private ToolStripMenuItem menuGame_LoadNextGame;
        private ToolStripMenuItem menuGame_LoadPreviousGame;
        private ToolTip toolTipGame;
        private Label lblCurrentFile;
        private ToolStripMenuItem menuRepertoire_CreateRepertoireFile;
        private ToolStripMenuItem menuRepertoire_CopyRepertoireFile;
        private ToolStripMenuItem menuRepertoire_OpenManageRepertoireFile;
        private Button btnClearFilter;
        private ToolStripMenuItem menuFile_RecentFiles;
        private ToolStripMenuItem menuGame_Exit;
        private Button btnMoveToBottom;
        private Button btnMoveToTop;
        private PictureBox picSearchPosition;
        private ToolStripMenuItem menuGame_LoadRandomGames;
        private DoubleBufferedFlowLayoutPanel pnlNotation;
        private ToolStripMenuItem menuGame_ExportGames;
        private ToolStripMenuItem menuPosition;
        private ToolStripMenuItem menuPosition_AddToRepertoire;
        private ToolStripMenuItem menuPosition_FindPosition;
        private ToolStripMenuItem menuPosition_FlipBoard;
        private Label lblInfo;
        private Label lblCoordinate;
        private ToolStripMenuItem menuMoves;
        private ToolStripMenuItem menuMoves_Start;
        private ToolStripMenuItem menuMoves_Back1Move;
        private ToolStripMenuItem menuBackNested;
        private ToolStripMenuItem menuMoves_NextVariation;
        private ToolStripMenuItem menu_Moves_Next1Move;
        private ToolStripMenuItem goToEndToolStripMenuItem;
        private ToolStripMenuItem menuRepertoire_OpenRepertoireLocation;
        private ToolStripMenuItem menuGame_GetCurrentECOGames;
        private ToolStripMenuItem menuGame_GetCurrentWhite;
        private ToolStripMenuItem menuGame_GetCurrentBlack;
        private ToolStripMenuItem menuGame_GetCurrentEvent;
        private ToolStripMenuItem menuGame_GetCurrentSite;
        private Button btnStop;
    }
}
