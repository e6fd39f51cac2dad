/*
 * Loads a PGN file's games into a DataTable, lists them in a filterable grid, and replays the
 * chosen game on a painted board beside clickable move labels. OpenPGNFile resets the filter, then
 * BindGamesList reads the file through PgnLoader and UpdateList runs FilterGamesList, which builds
 * a RowFilter from the static FilterGamesForm.Previous* values and may scan games for a position
 * or endgame on a worker thread. LoadGame, GetGameData and BuildNotationLinks set up one game, and
 * GotoPosition replays it from the start and repaints. Scans and GotoPosition share PiecesCount,
 * MoveSource and MoveDest, and isBusy, set by EnableDisableControls, makes handlers return early.
 */
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace ChessSpider
{
    public partial class GameForm : Form
    {
        #region Class Level Variables/Properties

        /// <summary>
        /// View bound to the grid. It is null until the first filter runs. FilterGamesList and
        /// btnClearFilter_Click rebuild it over Games, and SearchPosition and EndgameSearch replace
        /// it with the DefaultView of a copied table, so after a search it no longer looks at Games
        /// itself. UpdateInfoLabel and the export read whatever view is current.
        /// </summary>
        private DataView FilteredView;

        /// <summary>
        /// True until the first LoadLastGameAtPly finishes. While it is true, the saved game and
        /// ply are restored, and LoadGame treats GameNumber - 1 as the grid row to select and
        /// scroll to.
        /// </summary>
        private bool FirstOpen = true;
        /// <summary>
        /// Re-entry guard for LoadGamesAsync. A second call made while a file is still loading
        /// returns at once. The finally block clears it even when reading fails.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Set by the Exit menu after the user has confirmed. Application.Exit then raises
        /// FormClosing, and this flag stops that handler from asking the same question a second
        /// time.
        /// </summary>
        private bool AskedExitQuestion = false;
        /// <summary>
        /// Cap on the recent-files list. AddToRecentFiles removes only the last entry when the
        /// count goes over, so one insert takes the list from 16 back to 15.
        /// </summary>
        private const int MaxRecentFiles = 15;
        /// <summary>
        /// Row interval for progress text and Stop checks in the scans. Both fire only when rowNum
        /// % BatchSize == 0, so they happen at rows 0, 5000, 10000 and so on.
        /// </summary>
        private const int BatchSize = 5000; // Number of games per batch
        /// <summary>
        /// File opened at start when the recent list is empty, when its first entry no longer
        /// exists, or when that entry is larger than 30 MB.
        /// </summary>
        private readonly string FallbackPGNFile = Path.Combine(AppContext.BaseDirectory, "Data", "Morphy to Kasparov.pgn");
        private readonly string ImagesFolder = Path.Combine(AppContext.BaseDirectory, "Images");
        /// <summary>
        /// Every game of the open file, one row each. SetGamesDataTable replaces the whole table,
        /// so views made earlier stay attached to the old table.
        /// </summary>
        private DataTable Games = new DataTable();
        /// <summary>
        /// A new PgnLoader is created for each file in BindGamesList before LoadGamesAsync uses it.
        /// </summary>
        private PgnLoader loader;
        private int loadedGameCount = 0;
        private bool InitGridDone = false;
        /// <summary>
        /// Teal used by the designer for the navigation panel, by OnPaint to clear the form and for
        /// the grid's selected row.
        /// </summary>
        public static readonly Color ChessSpiderTeal = Color.Teal;
        /// <summary>
        /// Colour for dark squares, the hovered grid row and the highlighted current move.
        /// SaveUserSettings and GotoPosition find the current move label by comparing BackColor
        /// with this value, so it also works as a state marker.
        /// </summary>
        public static readonly Color ObmeToBlue = Color.FromArgb(112, 134, 184);
        /// <summary>
        /// Text colours for variation depth in HighlightVariations: depth 0 uses MainLineColor,
        /// depths 1 to 3 use the Level1 to Level3 colours, and any other value uses
        /// Level4LineColor.
        /// </summary>
        private readonly Color MainLineColor = ColorTranslator.FromHtml("#FFFFFF");
        private readonly Color Level1LineColor = ColorTranslator.FromHtml("#F6D860");
        private readonly Color Level2LineColor = ColorTranslator.FromHtml("#F4A261");
        private readonly Color Level3LineColor = Color.Tan;
        private readonly Color Level4LineColor = Color.DarkBlue;
        /// <summary>
        /// Null until a repertoire text file is chosen or created. The manage, add, copy and
        /// open-location commands all refuse to run while it is null.
        /// </summary>
        private string RepertoireFileName { get; set; }
        public frmMain SpiderForm { get; private set; }
        public ManageRepertoire ManageRepertoireForm { get; private set; }
        public FilterGamesForm FilterForm { get; private set; }
        /// <summary>
        /// Board shown by OnPaint, indexed by square. A value of 0 means an empty square, and any
        /// other value minus one indexes PositionParser.PieceImageName. It is static, so other code
        /// can read the same array.
        /// </summary>
        public static byte[] Position { get; set; }
        /// <summary>
        /// Copied from CurrentGame in DecodeGame_Var and passed into the next Game_Var constructor.
        /// </summary>
        private ushort MoveOffset { get; set; }
        /// <summary>
        /// Ply shown on the board, where 0 is the start position. Only GotoPosition sets it, and
        /// only when updatePosition is true. ScanGamePositions also uses it to limit how deep a
        /// search goes.
        /// </summary>
        private int CurrentPly { get; set; }
        private byte Promoted { get; set; }
        /// <summary>
        /// Moves of the current game after Helpers.ModifyPGNmoves, passed to the Game_Var
        /// constructor.
        /// </summary>
        private string GameText { get; set; }
        private int PlyCount { get; set; }
        /// <summary>
        /// This is exactly the string FilterGamesList builds when every field is at its default.
        /// FilterGamesList empties a filter equal to it, so an unfiltered list has an empty
        /// RowFilter, which hides the Clear Filter button. If the filter format or the default
        /// bounds change, this string must change with them.
        /// </summary>
        private const string defaultSearchString = "(White LIKE '%') AND (Black LIKE '%') AND (WhiteElo >= 0 AND WhiteElo <= 5000) AND (BlackElo >= 0 AND BlackElo <= 5000) AND (Result IN ('1-0', '0-1', '1/2-1/2', '*')) AND (Complexity >= 0 AND Complexity <= 4000) AND (AnnotationCount >= 0 AND AnnotationCount <= 500)";
        /// <summary>
        /// Game on the board. It stays null until the first successful GetGameData, and the
        /// navigation, search and grid handlers all read it.
        /// </summary>
        public Game_Var CurrentGame { get; set; }
        /// <summary>
        /// Raw notation of the current game. DisplayNotation rewrites it for display, and
        /// BuildNotationLinks then splits that rewritten text into tokens.
        /// </summary>
        private string ThisGameNotation { get; set; }
        /// <summary>
        /// False until GetGameData completes a game. CheckLoadedGame uses it to block navigation,
        /// and FilterListWithProgress passes the endgame index only while it is true.
        /// </summary>
        private bool LoadedGame { get; set; }
        /// <summary>
        /// Path of the open PGN file. OpenPGNFile sets it to an empty string after removing a
        /// missing file from the recent list.
        /// </summary>
        private static string CurrentPGNFile { get; set; }
        /// <summary>
        /// Squares of the last replayed move, which OnPaint highlights when CurrentPly &gt; 0.
        /// GotoPosition writes them, and so do the scans on worker threads; 1000 means no move has
        /// been played yet.
        /// </summary>
        public static int MoveSource { get; set; }
        public static int MoveDest { get; set; }
        /// <summary>
        /// Counters behind the search progress text. Each position or endgame search resets both
        /// before its loop starts.
        /// </summary>
        private int PositionsSearched { get; set; } = 0;
        private int GamesFound { get; set; } = 0;
        /// <summary>
        /// Count of each piece code 1..12 at index code - 1. GotoPosition and both scans refill it
        /// from the start position, and GetCurrentPosition updates it by ref after each move.
        /// MatchesEndgameType reads only this array, so it must match the position being tested.
        /// </summary>
        private byte[] PiecesCount = new byte[12];

        /// <summary>
        /// 0 draws the board with row 8 at the top, 1 draws it rotated. picFlipBoard_Click toggles
        /// it with 1 - Flipped, and BuildNotationLinks sets it to 1 for file names containing
        /// "_Black.pgn".
        /// </summary>
        private byte Flipped { get; set; } = 0;

        /// <summary>
        /// True after the filter dialog closes with OK, and false for Find Position. When true,
        /// ScanGamePositions searches up to 999 plies past CurrentPly instead of 6 or 12.
        /// </summary>
        public bool FromSetupPosition;
        /// <summary>
        /// Bitmap sized to the board plus BoardX and BoardY. OnPaint recreates it only when
        /// boardSize changes.
        /// </summary>
        private Bitmap buffer;
        /// <summary>
        /// True while EnableDisableControls has the form disabled. Nearly every handler returns at
        /// once while it is set.
        /// </summary>
        private bool isBusy;
        /// <summary>
        /// Every notation label of the current game in order. Move labels carry their ply as an int
        /// Tag, diagrams carry "Diagram n", and comments and the result carry text tags.
        /// GotoPosition finds the label for a ply as the nth label with an integer Tag.
        /// </summary>
        private List<LinkLabel> Links;
        private int numDiagrams;
        private Dictionary<string, ImageInfo> textToImageMap;
        /// <summary>
        /// Lazy-loading state for pnlNotation: skip is the next index in Links to add, and
        /// countBatches counts the full batches of take labels already added. LoadGame resets both.
        /// </summary>
        private int skip;
        private int countBatches;
        /// <summary>
        /// Index into Links, not a ply. Labels at or past it have not been added to the panel yet,
        /// and GotoPosition adds batches until its target label's index is below it.
        /// </summary>
        private int LastShownPly;
        /// <summary>
        /// Set in OnShown. OnResize ignores size changes until then, because Load has already run
        /// SetFormLayout.
        /// </summary>
        private bool isInitialised;
        /// <summary>
        /// Board side in pixels and one eighth of it, both set by CalculateBoardSize. Integer
        /// division can leave a few pixels of boardSize unused.
        /// </summary>
        private int boardSize;
        private int squareSize;
        /// <summary>
        /// EnableDisableControls sets this to !disable, so it is false while busy and true
        /// afterwards. The Stop button sets it to true, and the scans test it only on rows where
        /// rowNum % BatchSize == 0.
        /// </summary>
        private bool StopLoading;
        /// <summary>
        /// Pixel offset of the board's top-left corner. OnPaint draws the border at (29, 45), three
        /// pixels outside this corner.
        /// </summary>
        private const int BoardX = 32;
        private const int BoardY = 48;
        /// <summary>
        /// Number of labels added to pnlNotation per batch in ShowNextBatchOfMoves.
        /// </summary>
        private int take = 500;

        /// <summary>
        /// Maps PGN "$n" glyph tokens to display text. When such a token appears outside a comment,
        /// BuildNotationLinks appends the mapped text to the previous label instead of making a new
        /// label.
        /// </summary>
        private Dictionary<string, string> HumanAnnotationSymbols = new Dictionary<string, string>
        {
           { "$1", "!" },
            { "$2", "?" },
            { "$3", "!!" },
            { "$4", "??" },
            { "$5", "!?" },
            { "$6", "?!" },
            { "$8", "□" },
            { "$11", "=" },
            { "$12", "–+" },
            { "$13", "∞" },
            { "$14", "+=" },
            { "$15", "=+" },
            { "$16", "±" },
            { "$17", "∓" },
            { "$18", "+-" },
            { "$19", "-+" },
            { "$22", "⊙" },
            { "$32", "↻" },
            { "$36", "↑" },
            { "$40", "→" },
            { "$44", "=/∞" },
            { "$132", "→" },
            { "$138", "⊕" },
            { "$146", "n" }
        };

        /// <summary>
        /// True only while Find Position runs UpdateList, so that FilterListWithProgress passes -1
        /// and no endgame search runs alongside the position search.
        /// </summary>
        private bool SearchedPosition { get; set; } = false;
       
        #endregion

        #region Constructor 
        /// <summary>
        /// Order matters here: InitializeComponent creates the controls; the window settings then
        /// replace the designer's fixed dialog style; the grid, recent files, board and notation
        /// setup run inside one SuspendLayout; finally the handlers are attached.
        /// </summary>
        public GameForm()
        {
            InitializeComponent();

            // MinimumSize keeps the client area large enough for CalculateBoardSize to give a
            // positive board. A MaximumSize of (0, 0) means no upper limit.
            WindowState = FormWindowState.Maximized;
            AutoSize = false;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.Sizable;
            SizeGripStyle = SizeGripStyle.Auto;
            MaximizeBox = true;
            MinimizeBox = true;
            MinimumSize = new Size(1200, 800);
            MaximumSize = new Size(0, 0);

            SuspendLayout();
            // InitGamesGrid builds the Games table before anything binds to it.
            // InitializeRecentFilesList chooses the CurrentPGNFile that GameForm_Load opens.
            InitGamesGrid();
            InitializeRecentFilesList();
            InitBoard();
            InitNotation();
            ResumeLayout();

            // Scrolling the notation panel can add the next batch of move labels, through
            // EnsureLastMoveFullyVisible.
            pnlNotation.Scroll += pnlNotation_Scroll;

            //menu event handling
            menuGameForm_File_OpenPGN.Click += async (s, e) => await menuGameForm_File_OpenPGN_Click();
            // Wrapped in a lambda because the target method takes extra optional parameters beyond
            // the event signature.
            menuRepertoire_OpenRepertoireFile.Click += (s, e) => menuRepertoire_OpenRepertoireFile_Click(s, e);
            // These handlers return Task, so each one is wrapped in an async lambda to fit the
            // EventHandler signature. The click event returns before the awaited work finishes.
            menuGame_LoadPreviousGame.Click += async (s, e) => await menuGame_LoadPreviousGame_Click(s, e);
            menuGame_LoadNextGame.Click += async (s, e) => await menuGame_LoadNextGame_Click(s, e);
            menuGame_GetCurrentECOGames.Click += async (s, e) => await menuGame_GetCurrentECO_Click(s, e);
            menuGame_GetCurrentWhite.Click += async (s, e) => await menuGame_GetCurrentWhite_Click(s, e);
            menuGame_GetCurrentBlack.Click += async (s, e) => await menuGame_GetCurrentBlack_Click(s, e);
            menuGame_GetCurrentEvent.Click += async (s, e) => await menuGame_GetCurrentEvent_Click(s, e);
            menuGame_GetCurrentSite.Click += async (s, e) => await menuGame_GetCurrentSite_Click(s, e);
            picFlipBoard.Click += async (s, e) => await picFlipBoard_Click(s, e);
            menuPosition_FlipBoard.Click += async (s, e) => await picFlipBoard_Click(s, e);
            menuPosition_FindPosition.Click += async (s, e) => await menuPosition_FindPosition_Click();

            picGotoStart.Click += async (s, e) => await picGotoStart_Click(s, e);
            picMoveNext.Click += async (s, e) => await picMoveNext_Click(s, e);
            picGotoEnd.Click += async (s, e) => await picGotoEnd_Click(s, e);
            picMoveNextNested.Click += async (s, e) => await picMoveNextNested_Click(s, e);
            picMoveBackNested.Click += async (s, e) => await picMoveBackNested_Click(s, e);
            btnClearFilter.Click += async (s, e) => await btnClearFilter_Click(s, e);
            btnMoveToBottom.Click += async (s, e) => await btnMoveToBottom_Click(s, e);
            btnMoveToTop.Click += async (s, e) => await btnMoveToTop_Click(s, e);
            picMoveBack.Click += async (s, e) => await picMoveBack_Click(s, e);
            dgvGames.CellClick += async (s, e) => await dgvGames_CellClick(s, e);
            dgvGames.CellMouseEnter += dgvGames_CellMouseEnter;
            dgvGames.CellMouseLeave += dgvGames_CellMouseLeave;
            toolTipGame.SetToolTip(picGotoStart, "Go to start");
            toolTipGame.SetToolTip(picMoveBack, "Go back one move");
            toolTipGame.SetToolTip(picMoveBackNested, "Go back one move, including nested variations");
            toolTipGame.SetToolTip(picMoveNextNested, "Go to next move, including nested variations");
            toolTipGame.SetToolTip(picMoveNext, "Go to next move");
            toolTipGame.SetToolTip(picGotoEnd, "Go to end");
            toolTipGame.SetToolTip(picFlipBoard, "Rotate the board");
            toolTipGame.SetToolTip(picSearchPosition, "Search games for above position");
            // Unhandled exceptions on the UI thread are shown in a message box, with their stack
            // trace, instead of ending the application.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            dgvGames.CellFormatting += dgvGames_CellFormatting;

            // With KeyPreview on, GameForm_KeyDown sees keys before the focused control does, so
            // navigation keys work wherever focus is.
            KeyPreview = true;
            Focus();
        }

        /// <summary>
        /// Invalidate only queues a repaint, and the task completes at once; the drawing itself
        /// happens later in OnPaint.
        /// </summary>
        private Task RefreshBoard()
        {
            Invalidate();
            return Task.CompletedTask;
        }

        /// <summary>
        /// GetRecentFiles sets CurrentPGNFile, and its returned list is not used here. The menu is
        /// then built from the settings.
        /// </summary>
        private void InitializeRecentFilesList()
        {
            GetRecentFiles();
            UpdateRecentFilesMenu();
        }

        /// <summary>
        /// Rebuilds the Recent Files submenu from the settings every time it is called. Each item's
        /// click handler captures its own filePath, because a foreach variable is fresh on each
        /// pass, and opens that file.
        /// </summary>
        private void UpdateRecentFilesMenu()
        {
            menuFile_RecentFiles.DropDownItems.Clear();

            // Add the recent files
            if (Properties.Settings.Default.RecentFiles != null)
            {
                foreach (string filePath in Properties.Settings.Default.RecentFiles)
                {
                    var recentFileItem = new ToolStripMenuItem(filePath);
                    recentFileItem.Click += async (s, e) =>
                    {
                        CurrentPGNFile = filePath;
                        await OpenPGNFile();
                    };
                    menuFile_RecentFiles.DropDownItems.Add(recentFileItem);
                }
            }

            // Add "No Recent Files" option if there are no recent files
            if (Properties.Settings.Default.RecentFiles == null || Properties.Settings.Default.RecentFiles.Count == 0)
            {
                // A disabled placeholder, so the submenu is never empty.
                var noRecentFilesItem = new ToolStripMenuItem("No Recent Files");
                noRecentFilesItem.Enabled = false;
                menuFile_RecentFiles.DropDownItems.Add(noRecentFilesItem);
            }
        }

        /// <summary>
        /// Moves a file to the front of the stored recent list. Every caller shown passes
        /// CurrentPGNFile as filePath, and the body inserts CurrentPGNFile, so a new path is
        /// inserted at index 0 and an existing one is removed and reinserted there.
        /// </summary>
        private void AddToRecentFiles(string filePath)
        {
            if (Properties.Settings.Default.RecentFiles == null)
            {
                Properties.Settings.Default.RecentFiles = new System.Collections.Specialized.StringCollection();
            }

            // Ensure the file isn't already in the list
            if (!Properties.Settings.Default.RecentFiles.Contains(filePath))
            {
                Properties.Settings.Default.RecentFiles.Insert(0, CurrentPGNFile);
            }
            else
            {
                Properties.Settings.Default.RecentFiles.Remove(CurrentPGNFile);
                Properties.Settings.Default.RecentFiles.Insert(0, CurrentPGNFile);
            }

            // Save the list to the settings
            Properties.Settings.Default.Save();

            // Limit the list to MaxRecentFiles
            if (Properties.Settings.Default.RecentFiles.Count > MaxRecentFiles)
            {
                // Removes only one entry. Each call adds at most one, so the count goes from 16
                // back to 15.
                Properties.Settings.Default.RecentFiles.RemoveAt(Properties.Settings.Default.RecentFiles.Count - 1);
            }

            // Update the menu
            UpdateRecentFilesMenu();
        }
        #endregion

        #region Form Event Handlers
        /// <summary>
        /// Runs once before the form is first shown. Layout is computed here because OnResize
        /// ignores sizes until OnShown. The form stays hidden while the first file loads, and
        /// BeginInvoke shows it again after the current message has been handled.
        /// </summary>
        protected async void GameForm_Load(object sender, EventArgs e)
        {
            // Overrides the designer's transparent TransparencyKey, so no colour in the form is
            // drawn see-through.
            TransparencyKey = Color.Empty;
            dgvGames.MouseDown += dgvGames_MouseDown;
            SetFormLayout();
            //prevent flicker on first load
            this.Visible = false;
            Invalidate();
            // On first open this loads the game list and then restores the game and ply saved at
            // the last exit.
            await OpenPGNFile();
            BeginInvoke((Action)(() => this.Visible = true));
            dgvGames.PerformLayout();
        }


        /// <summary>
        /// Fill mode stretches the visible columns across the grid's width. ResizeGrid calls this
        /// each time the layout changes.
        /// </summary>
        private void ResizeDataGridColumns()
        {
            dgvGames.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        /// <summary>
        /// Changes display text only; the table values stay raw, so filters still compare raw data.
        /// For example, a WhiteElo of 0 shows blank, "1/2-1/2" shows as "½-½", a Site of "?" shows
        /// blank, and the Date "1999.??.??" shows as "1999".
        /// </summary>
        private void dgvGames_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (dgvGames.Columns[e.ColumnIndex].Name == "WhiteElo" || dgvGames.Columns[e.ColumnIndex].Name == "BlackElo"
                || dgvGames.Columns[e.ColumnIndex].Name == "Length")
            {
                if (e.Value is int val && val == 0)
                {
                    // Check if the value is 0 and actually an integer, not a string
                    e.Value = ""; // Replace 0 with an empty string
                    e.FormattingApplied = true; // Tell the cell that formatting has been applied
                }
            }
            else if (dgvGames.Columns[e.ColumnIndex].Name == "Result")
            {
                if (e.Value as string == "1/2-1/2")
                {
                    e.Value = "½-½"; // Show draws with the half symbol
                    e.FormattingApplied = true; // Tell the cell that formatting has been applied
                }
            }
            else if (dgvGames.Columns[e.ColumnIndex].Name == "Site" || dgvGames.Columns[e.ColumnIndex].Name == "Event")
            {
                if (e.Value as string == "?")
                {
                    e.Value = "";  // Replace the unknown marker with an empty string
                    e.FormattingApplied = true; // Tell the cell that formatting has been applied
                }
            }
            else if (dgvGames.Columns[e.ColumnIndex].Name == "Date")
            {
                // Every ".??" is removed, so a partly unknown date keeps only its known leading
                // parts.
                e.Value = e.Value.ToString().Replace(".??", "");  // Remove unknown date parts
                e.FormattingApplied = true; // Tell the cell that formatting has been applied
            }
        }

        /// <summary>
        /// On the first open, restores the game number and ply from the settings, with 0 read as
        /// game 1. On later calls it loads game 1 at ply 0. UpdateList has already loaded the first
        /// grid row just before, so this replaces that game.
        /// </summary>
        private async Task LoadLastGameAtPly()
        {
            int lastGameNumber = 1;
            int lastPlyNumber = 0;
            if (Properties.Settings.Default.RecentFiles != null && FirstOpen)
            {
                lastGameNumber = Properties.Settings.Default.LastGameNumber;
                // A stored LastGameNumber of 0 means none was saved, so game 1 is used instead.
                if (lastGameNumber == 0)
                {
                    lastGameNumber = 1;
                }
                lastPlyNumber = Properties.Settings.Default.LastPlyNumber;
            }
            await LoadGame(lastGameNumber, true, lastPlyNumber);
            FirstOpen = false;
        }

        /// <summary>
        /// Sets games grid to list of current file games
        /// </summary>
        private async Task BindGamesList()
        {

            // Nothing happens without a current file. The order matters: the games must be loaded
            // and filtered before a game can be chosen from them.
            if (!string.IsNullOrEmpty(CurrentPGNFile))
            {
                // A new loader for each file.
                loader = new PgnLoader();
                await LoadGamesAsync();
                await LoadLastGameAtPly();
                lblCurrentFile.Text = CurrentPGNFile;
                if (FilteredView != null)
                {
                    // The Clear Filter button shows only while some row filter remains in effect.
                    btnClearFilter.Visible = (FilteredView.RowFilter != string.Empty);
                }
            }
        }

        /// <summary> 
        /// Filters games list on the given criteria
        /// </summary>
        private async Task FilterGamesList(string White, string Black, bool IgnoreColours, string Event, string Site, string Annotator, string EloWMin, string EloWMax, string EloBMin, string EloBMax, string Year,
        int ComplexityMin, int ComplexityMax, int CommentsMin, int CommentsMax, string ECO,
        bool whiteWin, bool blackWin, bool draw, bool incomplete, byte[] Position, int SearchedEndgameIndex)
        {
            // Builds a DataView RowFilter from the given fields, then optionally narrows the
            // result by a position search and then by an endgame search. Both searches replace
            // FilteredView with a view over a copied table. The grid is unbound for the whole run
            // and rebound in the finally block.
            string rowFilterString = string.Empty;
            // A fresh view over every game, sorted by GameNumber, so a filter never narrows an
            // earlier filter.
            FilteredView = new DataView(Games);
            FilteredView.Sort = "GameNumber";
            FilteredView.RowStateFilter = DataViewRowState.CurrentRows;

            try
            {
                dgvGames.SuspendLayout();
                // The searches below write to the rows on a worker thread, so the grid lets go of
                // them until the new view is bound.
                dgvGames.DataSource = null;
                // AllowEdit is turned on so that the scans can write PositionMatchPly and
                // EndgameMatchPly through the view's rows.
                FilteredView.AllowEdit = true;

                var filter = new StringBuilder();
                // The string building and the scans run on a worker thread. The scans reach the UI
                // only through Invoke, and their .Wait() calls block this worker thread rather
                // than the UI thread.
                await Task.Run(() =>
                {
                    // Single quotes are doubled for RowFilter string literals, so "a'b" becomes
                    // "a''b". Null values pass through as null.
                    White = ReplaceSingleQuotes(White);
                    Black = ReplaceSingleQuotes(Black);
                    Event = ReplaceSingleQuotes(Event);
                    Site = ReplaceSingleQuotes(Site);
                    Annotator = ReplaceSingleQuotes(Annotator);
                    Year = ReplaceSingleQuotes(Year);
                    // ECO codes are compared on their first three characters only, so "B90a"
                    // becomes "B90". Shorter values are kept as they are.
                    if (!string.IsNullOrEmpty(ECO) && ECO.Length >= 3) ECO = ECO.AsSpan(0, 3).ToString();
                    ECO = ReplaceSingleQuotes(ECO);

                    // Add the player filter
                    if (IgnoreColours)
                    {
                        // With IgnoreColours, each name may match either player. For example,
                        // White "Ka" and Black "" give one clause that matches every game and one
                        // that needs either player to start with "Ka".
                        filter.Append($"(Black LIKE '{Black}%' OR White LIKE '{Black}%') AND ");
                        filter.Append($"(White LIKE '{White}%' OR Black LIKE '{White}%') AND ");
                    }
                    else
                    {
                        // Names are matched as prefixes; an empty name gives LIKE '%', which
                        // matches any name that is not null.
                        filter.Append($"(White LIKE '{White}%') AND ");
                        filter.Append($"(Black LIKE '{Black}%') AND ");
                    }

                    // Add the other filters
                    if (!string.IsNullOrEmpty(Event)) filter.Append($"(Event LIKE '{Event}%') AND ");
                    if (!string.IsNullOrEmpty(Site)) filter.Append($"(Site LIKE '{Site}%') AND ");
                    if (!string.IsNullOrEmpty(Annotator)) filter.Append($"(Annotator LIKE '{Annotator}%') AND ");
                    // Empty Elo bounds default to 0 and 5000, which are the bounds that
                    // defaultSearchString expects.
                    if (string.IsNullOrEmpty(EloWMin)) EloWMin = "0";
                    if (string.IsNullOrEmpty(EloWMax)) EloWMax = "5000";
                    if (string.IsNullOrEmpty(EloBMin)) EloBMin = "0";
                    if (string.IsNullOrEmpty(EloBMax)) EloBMax = "5000";
                    filter.Append($"(WhiteElo >= {EloWMin} AND WhiteElo <= {EloWMax}) AND ");
                    filter.Append($"(BlackElo >= {EloBMin} AND BlackElo <= {EloBMax}) AND ");
                    // Year and ECO may appear anywhere in their field, because both are wrapped in
                    // % on each side.
                    if (!string.IsNullOrEmpty(Year)) filter.Append($"(Date LIKE '%{Year}%') AND ");
                    if (!string.IsNullOrEmpty(ECO)) filter.Append($"(ECO LIKE '%{ECO}%') AND ");

                    //filter by result
                    string res = FilterGamesForm.GetResultFilter(whiteWin, blackWin, draw, incomplete);
                    if (!string.IsNullOrEmpty(res))
                    {
                        filter.Append($"(Result IN {res}) AND "); //existing result filtering  
                    }
                    else
                    {
                        // With no result box ticked, the filter compares Result with an empty
                        // string, so none of the standard result values match.
                        filter.Append("(Result = '') AND ");  //no filtering, don't show games!
                    }

                    // A maximum of 0 is read as no limit and becomes 4000 or 500, so a user cannot
                    // ask for a maximum of exactly 0.
                    if (ComplexityMax == 0) ComplexityMax = 4000;
                    if (CommentsMax == 0) CommentsMax = 500;
                    filter.Append($"(Complexity >= {ComplexityMin} AND Complexity <= {ComplexityMax}) AND ");
                    filter.Append($"(AnnotationCount >= {CommentsMin} AND AnnotationCount <= {CommentsMax}) AND ");

                    // Remove trailing " AND " from the filter
                    rowFilterString = filter.ToString();
                    // Every clause ends in " AND ", so the last five characters are removed.
                    if (rowFilterString.EndsWith(" AND "))
                    {
                        rowFilterString = rowFilterString.AsSpan(0, rowFilterString.Length - 5).ToString();
                    }
                    if (rowFilterString == defaultSearchString) rowFilterString = string.Empty;
                    // The string must match defaultSearchString clause for clause and in the same
                    // order for an unfiltered list to end with an empty RowFilter.
                    FilteredView.RowFilter = rowFilterString;

                    // A position search runs only when the stored position differs from the
                    // initial position. It gets a clone, so the scans cannot change the stored
                    // search position.
                    if (!PositionParser.ArePositionsEqual(Position, PositionParser.initialPosition))
                    {
                        SearchPosition((byte[])Position.Clone()).Wait();
                    }

                    // The endgame search runs on whatever FilteredView is at this point, so it
                    // narrows the position-search result when both apply. An index of -1 means no
                    // endgame search.
                    FilterGamesForm.PreviousEndgameSearchedIndex = SearchedEndgameIndex;
                    if (SearchedEndgameIndex != -1)
                    {
                        EndgameSearch(SearchedEndgameIndex).Wait();
                    }
                });
            }
            finally
            {
                // Runs even when a search throws, so the grid is always rebound and editing
                // through the view is turned off again.
                FilteredView.AllowEdit = false;
                // After a search this view belongs to a copied table, so later changes to Games do
                // not show in the grid until the next filter.
                dgvGames.DataSource = FilteredView;
                // The grid makes new columns for each new view, so they are hidden and named again.
                InitGridDone = false;
                dgvGames.ResumeLayout();
                btnClearFilter.Visible = (FilteredView.RowFilter != string.Empty);
            }
        }

        private async Task LoadDefaultGame(bool refreshNotationPanel)
        {
            // Load the first game
            if (dgvGames.Rows.Count > 0) await LoadGame(int.Parse(dgvGames.Rows[0].Cells[0].Value.ToString()), refreshNotationPanel, 0);
        }

        /// <summary>
        /// Only doubles quotes; any other RowFilter special characters pass through unchanged.
        /// </summary>
        private string ReplaceSingleQuotes(string str)
        {
            return str?.Replace("'", "''");
        }

        /// <summary>
        /// A RowIndex of -1 is the header row, so only data rows change colour on hover.
        /// </summary>
        void dgvGames_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                dgvGames.Rows[e.RowIndex].DefaultCellStyle.BackColor = ObmeToBlue;
                dgvGames.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.White;
                Cursor.Current = Cursors.Hand;
            }
        }

        void dgvGames_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                dgvGames.Rows[e.RowIndex].DefaultCellStyle.BackColor = dgvGames.DefaultCellStyle.BackColor;
                dgvGames.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Black;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Header clicks arrive with RowIndex -1 and are ignored. The clicked row is selected by
        /// itself before its game loads.
        /// </summary>
        public async Task dgvGames_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                var row = dgvGames.Rows[e.RowIndex];
                dgvGames.ClearSelection();
                row.Selected = true;
                await LoadGameFromRow(row);
            }
        }

        /// <summary>
        /// Searches for a given position
        /// </summary>
        private async Task SearchPosition(byte[] searchedPosition)
        {
            // Counts each piece code 1..12 in the searched position, storing the count at index
            // code - 1. GetCurrentPosition receives these counts for each move of each scanned
            // game.
            byte[] searchedPositionPiecesCount = new byte[12];
            for (int piece = 1; piece <= 12; piece++)
                searchedPositionPiecesCount[piece - 1] = (byte)searchedPosition.Where(p => p == piece).Count();

            // Create a new DataTable to store the matched games
            DataTable updatedTable = FilteredView.ToTable();
            // ToTable copies both the schema and the rows of the current view; Clear then empties
            // the copy, so it receives only the rows this loop adds.
            updatedTable.Clear();

            string gameNotation = "";
            byte sideToMove = 0;
            // Progress counters start again for this search.
            PositionsSearched = 0;
            GamesFound = 0;

            // Every row that has notation is copied into updatedTable with its match ply, whether
            // or not it matched, and the RowFilter at the end keeps only the matches.
            for (int rowNum = 0; rowNum < FilteredView.Count; rowNum++)
            {
                DataRowView row = FilteredView[rowNum];

                // Starting at -1 means a scan that throws, or that finds nothing, leaves the row
                // with no match.
                row["PositionMatchPly"] = -1;
                byte[] initialPositionOrSetup = GetDataForSearch(row, rowNum, ref gameNotation, ref sideToMove);
                // A null result means the row has blank notation; such rows are skipped and never
                // copied.
                if (initialPositionOrSetup != null)
                {
                    string Notation = Helpers.ModifyPGNmoves(gameNotation);
                    // The scan's checkPrune flag is true when the row's Complexity equals its
                    // PlyCount. Any exception thrown by the scan is swallowed here.
                    try
                    {
                        // Offload CPU-bound work to a background thread
                        int matchPly = await Task.Run(() => ScanGamePositions(Notation, searchedPosition, searchedPositionPiecesCount, initialPositionOrSetup, sideToMove, row["Complexity"].Equals(row.Row.Field<int>("PlyCount")), rowNum));
                        row["PositionMatchPly"] = matchPly;
                    }
                    catch (Exception)
                    {
                    }

                    //add matching games
                    DataRow newRow = updatedTable.NewRow();
                    // The copy takes the row's values, including the match ply just written.
                    newRow.ItemArray = row.Row.ItemArray.Clone() as object[];
                    updatedTable.Rows.Add(newRow);

                    // The stop check runs only on rows that are a multiple of BatchSize and after
                    // that row is copied, so a Stop pressed at row 7000 takes effect at row 10000.
                    // Invoke is needed because this runs on a worker thread.
                    if (rowNum % BatchSize == 0 && StopLoading)
                    {
                        this.Invoke(() => EnableDisableControls(false));
                        break;
                    }
                }
            }

            // Apply the new filter to the updated table to extract only matching games
            updatedTable.DefaultView.RowFilter = "(PositionMatchPly > 0)"; // Keep rows where a match was found
            // A game whose start position already equals the searched position gets 0 and is not
            // kept, because the filter needs a value greater than 0.
            FilteredView = updatedTable.DefaultView;
        }

        /// <summary>
        /// Same flow as SearchPosition, except that each row is tested against endgame type
        /// SearchedEndgameIndex and the result is stored in EndgameMatchPly.
        /// </summary>
        private async Task EndgameSearch(int SearchedEndgameIndex)
        {
            // Create a new DataTable to store the matched games
            DataTable updatedTable = FilteredView.ToTable();
            // The copy starts empty and keeps the view's schema; the loop adds the processed rows
            // back.
            updatedTable.Clear();

            string gameNotation = "";
            byte sideToMove = 0;
            PositionsSearched = 0;
            GamesFound = 0;

            // GetDataForSearch resets PositionMatchPly, which drops the row from a view filtered
            // by a position search, so the rows are taken before the loop.
            DataRowView[] rows = FilteredView.Cast<DataRowView>().ToArray();
            for (int rowNum = 0; rowNum < rows.Length; rowNum++)
            {
                DataRowView row = rows[rowNum];

                row["EndgameMatchPly"] = -1;
                byte[] initialPositionOrSetup = GetDataForSearch(row, rowNum, ref gameNotation, ref sideToMove);
                if (initialPositionOrSetup != null)
                {
                    string Notation = Helpers.ModifyPGNmoves(gameNotation);
                    // Unlike the position scan, this one also receives the notation before
                    // ModifyPGNmoves. As before, any exception leaves the row at -1.
                    try
                    {
                        // Offload CPU-bound work to a background thread
                        int matchPly = await Task.Run(() => ScanGamePositionsForEndgame(Notation, gameNotation,
                            SearchedEndgameIndex, initialPositionOrSetup, sideToMove,  row["Complexity"].Equals(row.Row.Field<int>("PlyCount")), rowNum));
                        row["EndgameMatchPly"] = matchPly;
                    }
                    catch (Exception)
                    {
                    }

                    //add matching games
                    DataRow newRow = updatedTable.NewRow();
                    newRow.ItemArray = row.Row.ItemArray.Clone() as object[];
                    updatedTable.Rows.Add(newRow);

                    // The same batched stop check as in SearchPosition.
                    if (rowNum % BatchSize == 0 && StopLoading)
                    {
                        this.Invoke(() => EnableDisableControls(false));
                        break;
                    }
                }
            }

            // Apply the new filter to the updated table to extract only matching games
            updatedTable.DefaultView.RowFilter = "(EndgameMatchPly > 0)"; // Keep rows where a match was found
            // As with positions, a value of 0, meaning the start position already matches, is
            // filtered out.
            FilteredView = updatedTable.DefaultView;
        }

        /// <summary>
        /// Resets both match plies, returns the row's notation through gameNotation, and returns
        /// the start position. With a FEN, the side to move is the character after the first space
        /// and the board is parsed from the text before it. For example, a FEN whose second field
        /// is "b" gives Black to move.
        /// </summary>
        private byte[] GetDataForSearch(DataRowView row, int rowNum, ref string gameNotation, ref byte sideToMove)
        {
            row["PositionMatchPly"] = -1;
            row["EndgameMatchPly"] = -1;

            // Load the game from the selected row
            gameNotation = row["Notation"].ToString();
            // Blank notation returns null, and the callers skip the row.
            if (string.IsNullOrWhiteSpace(gameNotation)) return null;

            byte[] initialPositionOrSetup = new byte[64];
            sideToMove = (byte)Side.white;
            string fen = row["FEN"].ToString();
            if (!string.IsNullOrEmpty(fen))
            {
                // Split the FEN string to get the game start (side to move) and initial position
                int spaceIndex = fen.IndexOf(' ');
                sideToMove = fen[spaceIndex + 1] == 'w' ? (byte)Side.white : (byte)Side.black;
                initialPositionOrSetup = FEN.GetPositionFromFEN(fen.AsSpan(0, spaceIndex).ToString());
            }
            else
            {
                // The shared initialPosition array itself is returned, not a copy.
                initialPositionOrSetup = PositionParser.initialPosition;
            }
            return initialPositionOrSetup;
        }

        /// <summary>
        /// Replays a game until the searched position appears. It returns ply + 1 at the first
        /// match, 0 when the start position already matches, and -1 for no match, an error, null
        /// moves or an exception. The depth is capped at CurrentPly + numMoves plies, where
        /// CurrentPly belongs to the game on screen.
        /// </summary>
        private async Task<int> ScanGamePositions(string GameNotation, byte[] searchingPosition, byte[] searchedPositionPiecesCount, byte[] initialPositionOrSetup, byte onMove, bool checkPrune, int rowNum)
        {
            return await Task.Run(() =>
            {
                // A start position that already matches is reported as 0 without replaying any
                // moves.
                if (PositionParser.ArePositionsEqual(searchingPosition, initialPositionOrSetup)) return 0;

                var positionParser = new PositionParser();
                // The parser starts from this game's own start position and side to move.
                positionParser.InitPositionInfo(initialPositionOrSetup, ref positionParser.LastPosition, ref positionParser.ParentPosition, ref positionParser.posStack, onMove);

                string[] SplitMoves = GameNotation.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int plyCount = SplitMoves.Length;

                // "Z0" tokens mark null moves, and such games are rejected before any replay.
                if (SplitMoves.Any(m => m.Contains("Z0"))) return -1; // Discard games with null moves

                // The shared PiecesCount is refilled from the start position next, and
                // GetCurrentPosition then updates it move by move.
                bool HasError = false;

                //piece count filter
                for (int piece = 1; piece <= 12; piece++)
                    PiecesCount[piece - 1] = (byte)initialPositionOrSetup.Where(p => p == piece).Count();

                var removedPos = new Stack<byte[]>();

                // True only when pruning applies and every token ends in a rank digit or is a
                // castle. "Nf3" passes; "exd5+" and "e8=Q" fail because they end in '+' and 'Q'.
                bool noCapOrPawn = (checkPrune && SplitMoves.All(m => (m[m.Length - 1] >= '1' && m[m.Length - 1] <= '8') || m == "O-O" || m == "O-O-O"));
                // 1000 is the "no move yet" value for the from and to squares.
                int from = 1000;
                int to = 1000;

                // Pruned games look 6 plies past CurrentPly, and others look 12. After the filter
                // dialog, FromSetupPosition raises this to 999.
                int numMoves = (checkPrune ? 6 : 12);
                if (FromSetupPosition) numMoves = 999;
                try
                {
                    int ply = 0;
                    // For example, with CurrentPly 10 and no pruning, plies 0 to 21 are replayed,
                    // giving 22 positions at most.
                    for (; ply < plyCount && ply < CurrentPly + numMoves; ply++)
                    {
                        var move = SplitMoves[ply];
                        // GetCurrentPosition applies one move token and returns the new position,
                        // updating PiecesCount and the from and to squares.
                        GamePosition curGamePos = positionParser.GetCurrentPosition(move, ref HasError, ref PiecesCount, searchedPositionPiecesCount, ref from, ref to, ref removedPos, noCapOrPawn);
                        // Any move the parser cannot apply ends the scan as a non-match.
                        if (HasError) return -1;

                        // The scans also write these shared values, from worker threads.
                        MoveSource = from; // for highlighting the move on the board
                        MoveDest = to;

                        //match found
                        if (PositionParser.ArePositionsEqual(searchingPosition, curGamePos.Position))
                        {
                            GamesFound++;
                            // ply + 1 is the number of plies played, so a match after the first
                            // move returns 1. GotoPosition(1) then shows that position.
                            return ply + 1;
                        }
                    }

                    //add batch no. of games searched for UI display on every BatchSize-th game
                    PositionsSearched += ply;
                    // Progress is shown relative to every game in the file, not the filtered
                    // count: row 5000 of 20000 shows 25%. Invoke moves the label update onto the
                    // UI thread.
                    if (rowNum % BatchSize == 0)
                    {
                        this.Invoke(new Action(() =>
                            {
                                var percentage = (int)(rowNum / (double)Games.Rows.Count * 100);
                                lblInfo.Text = $"{rowNum}/{Games.Rows.Count} ({percentage}%) games - {PositionsSearched} positions searched - {GamesFound} game(s) found";
                            }));
                    }

                    //unsuccessfull match
                    return -1;
                }

                catch (Exception)
                {
                    //Possible exceptions in here
                }
                // Reached only after an exception in the loop.
                return -1;
            });
        }

        /// <summary>
        /// Returns the ply at which the position first matches endgame type searchedEndgameIndex.
        /// When checkPrune is set, it needs that match to hold for two positions in a row. The
        /// lambda returns Task.FromResult values, and Task.Run's overload for task-returning
        /// delegates unwraps them, so the caller still gets an int.
        /// </summary>
        private async Task<int> ScanGamePositionsForEndgame(string GameNotation, string originalNotation, int searchedEndgameIndex, byte[] initialPositionOrSetup, byte onMove, bool checkPrune, int rowNum)
        {
            return await Task.Run(() =>
            {
                //piece count filter
                for (int piece = 1; piece <= 12; piece++)
                    PiecesCount[piece - 1] = (byte)initialPositionOrSetup.Where(p => p == piece).Count();

                //first check for success: search endgame in initialPosition
                if (MatchesEndgameType(initialPositionOrSetup, searchedEndgameIndex)) return Task.FromResult(0);
                
                // A start position that already matches returns 0 above, and EndgameSearch's
                // filter for values greater than 0 does not keep it.
                var positionParser = new PositionParser();
                positionParser.InitPositionInfo(initialPositionOrSetup, ref positionParser.LastPosition, ref positionParser.ParentPosition, ref positionParser.posStack, onMove);

                string[] SplitMoves = GameNotation.Split(" ", StringSplitOptions.RemoveEmptyEntries);
                int plyCount = SplitMoves.Length;

                // Games with null-move tokens are rejected before any replay.
                if (SplitMoves.Any(m => m.Contains("Z0"))) return Task.FromResult(-1); // Discard games with null moves

                bool HasError = false;
                // Holds the ply of an unconfirmed match while pruning; -1 means none is pending.
                int matchedPly = -1;

                var removedPos = new Stack<byte[]>();
                int from = 1000;
                int to = 1000;
                try
                {
                    for (int ply = 0; ply < plyCount; ply++)
                    {
                        var move = SplitMoves[ply];
                        // No searched-position counts and no noCapOrPawn shortcut are passed here,
                        // so every move is replayed fully.
                        GamePosition curGamePos = positionParser.GetCurrentPosition(move, ref HasError, ref PiecesCount, null, ref from, ref to, ref removedPos, false);
                        MoveSource = from; // for highlighting the move on the board
                        MoveDest = to;


                        // Without pruning, the first matching position returns ply + 1.
                        if (matchedPly == -1 && MatchesEndgameType(curGamePos.Position, searchedEndgameIndex))
                        {
                            if (!checkPrune)
                            {
                                GamesFound++;
                                return Task.FromResult(ply + 1);
                            }
                            else
                            {
                                // For example, if the positions after ply indices 40 and 41 both
                                // match, ply 40 is stored and ply 41 returns 41, the same number
                                // the non-pruning path would give for ply 40. If ply 41 does not
                                // match, the pending match is dropped.
                                matchedPly = ply;
                            }
                        }
                        else
                        {
                            // Lookahead for pruning
                            if (ply == matchedPly + 1 && MatchesEndgameType(curGamePos.Position, searchedEndgameIndex))
                            {
                                GamesFound++;
                                return Task.FromResult(ply);
                            }
                            // The endgame did not last, so a later ply may start it again.
                            matchedPly = -1;
                        }
                    }

                    //add batch no. of games searched for UI display on every BatchSize-th game
                    PositionsSearched += plyCount;
                    // The same batched progress update as ScanGamePositions, counted here by every
                    // ply in the game.
                    if (rowNum % BatchSize == 0)
                    {
                        this.Invoke(new Action(() =>
                        {
                            var percentage = (int)(rowNum / (double)Games.Rows.Count * 100);
                            lblInfo.Text = $"{rowNum}/{Games.Rows.Count} ({percentage}%) games - {PositionsSearched} positions searched - {GamesFound} game(s) found";
                        }));
                    }
                }
                catch (Exception)
                {
                    //Possible exceptions in here
                }

                //unsuccessfull match
                return Task.FromResult(-1);
            });
        }

        /// <summary>
        /// Parity of row plus column. Squares 0 and 9 give 0 and square 1 gives 1, so two bishops
        /// on squares of the same parity compare equal.
        /// </summary>
        private int WhatColour(int sq)
        {
            int r = sq / 8;
            int c = sq % 8;
            return (r + c) % 2; //0=dark squared; 1 = light squared
        }

        /// <summary>
        /// Checks only the shared PiecesCount array (index = piece code - 1). The board itself is
        /// read only where bishop square colours are compared, in cases 3, 7, 10 and 14, which look
        /// up the squares of the white and the black bishop. Any index outside 0..32 never matches.
        /// </summary>
        bool MatchesEndgameType(byte[] currentPosition, int searchedEndgameIndex)
        {
            // Each case compares counts at indices 0 to 3, 5, 6 to 9 and 11 with fixed values. No
            // case reads index 4 or 10. Many cases are two mirrored alternatives that swap index i
            // with i + 6.
            switch (searchedEndgameIndex)
            {
                // Needs exactly one at indices 0 and 6 and none at 1, 7, 2, 8, 3 or 9. Indices 5
                // and 11 are not checked, so any number is allowed there.
                case 0:
                    return PiecesCount[0] == 1 && PiecesCount[6] == 1 && PiecesCount[1] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[2] == 0 && PiecesCount[8] == 0 && PiecesCount[3] == 0 && PiecesCount[9] == 0;

                case 1:
                    return PiecesCount[0] == 1 && PiecesCount[6] == 1 &&
                           (PiecesCount[2] == 1 && PiecesCount[7] == 1 && PiecesCount[1] == 0 && PiecesCount[8] == 0 ||
                            PiecesCount[1] == 1 && PiecesCount[8] == 1 && PiecesCount[2] == 0 && PiecesCount[7] == 0) &&
                           PiecesCount[3] == 0 && PiecesCount[9] == 0;

                case 2:
                    return PiecesCount[0] == 2 && PiecesCount[6] == 2 && PiecesCount[1] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[2] == 0 && PiecesCount[8] == 0 && PiecesCount[3] == 0 && PiecesCount[9] == 0;

                // Cases 3 and 7 share the same count test and differ only in the square parity
                // comparison: equal in case 3, different in case 7. Cases 10 and 14 follow the
                // same pattern.
                case 3:
                    return PiecesCount[0] == 1 && PiecesCount[6] == 1 && PiecesCount[1] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[2] == 1 && PiecesCount[8] == 1 && PiecesCount[3] == 0 && PiecesCount[9] == 0 &&
                           WhatColour(Array.FindIndex(currentPosition, sq => sq == (byte)ChessPieces.WhiteBishop)) ==
                           WhatColour(Array.FindIndex(currentPosition, sq => sq == (byte)ChessPieces.BlackBishop));

                case 4:
                    return PiecesCount[0] == 0 && PiecesCount[6] == 0 &&
                           (PiecesCount[2] == 1 && PiecesCount[7] == 1 && PiecesCount[1] == 0 && PiecesCount[8] == 0 ||
                            PiecesCount[1] == 1 && PiecesCount[8] == 1 && PiecesCount[2] == 0 && PiecesCount[7] == 0) &&
                           PiecesCount[3] == 0 && PiecesCount[9] == 0;

                case 5:
                    return PiecesCount[0] == 1 && PiecesCount[6] == 1 && PiecesCount[1] == 1 && PiecesCount[7] == 1 &&
                           PiecesCount[2] == 0 && PiecesCount[8] == 0 && PiecesCount[3] == 0 && PiecesCount[9] == 0;

                // Indices 0 to 3 and 6 to 9 must all be zero, and index 5 or 11 must be non-zero.
                case 6:
                    return PiecesCount[0] == 0 && PiecesCount[6] == 0 && PiecesCount[1] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[2] == 0 && PiecesCount[8] == 0 && PiecesCount[3] == 0 && PiecesCount[9] == 0 &&
                           PiecesCount[5] + PiecesCount[11] > 0;

                case 7:
                    return PiecesCount[0] == 1 && PiecesCount[6] == 1 && PiecesCount[1] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[2] == 1 && PiecesCount[8] == 1 && PiecesCount[3] == 0 && PiecesCount[9] == 0 &&
                           WhatColour(Array.FindIndex(currentPosition, sq => sq == (byte)ChessPieces.WhiteBishop)) !=
                           WhatColour(Array.FindIndex(currentPosition, sq => sq == (byte)ChessPieces.BlackBishop));

                case 8:
                    return PiecesCount[0] == 0 && PiecesCount[6] == 0 && PiecesCount[1] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[2] == 0 && PiecesCount[8] == 0 && PiecesCount[3] == 1 && PiecesCount[9] == 1;

                // The sum test allows exactly one piece across indices 2 and 8, on either side.
                case 9:
                    return PiecesCount[0] == 1 && PiecesCount[6] == 1 && PiecesCount[1] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[2] + PiecesCount[8] == 1 && PiecesCount[3] == 0 && PiecesCount[9] == 0;

                case 10:
                    return PiecesCount[0] == 0 && PiecesCount[6] == 0 && PiecesCount[1] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[2] == 1 && PiecesCount[8] == 1 && PiecesCount[3] == 0 && PiecesCount[9] == 0 &&
                           WhatColour(Array.FindIndex(currentPosition, sq => sq == (byte)ChessPieces.WhiteBishop)) ==
                           WhatColour(Array.FindIndex(currentPosition, sq => sq == (byte)ChessPieces.BlackBishop));

                case 11:
                    return PiecesCount[0] == 0 && PiecesCount[6] == 0 && PiecesCount[1] == 1 && PiecesCount[7] == 1 &&
                           PiecesCount[2] == 0 && PiecesCount[8] == 0 && PiecesCount[3] == 0 && PiecesCount[9] == 0;

                // The two alternatives swap which side holds the single pieces at indices 0 and 2.
                case 12:
                    return (PiecesCount[0] == 1 && PiecesCount[2] == 0 && PiecesCount[6] == 0 && PiecesCount[8] == 1 ||
                            PiecesCount[0] == 0 && PiecesCount[2] == 1 && PiecesCount[6] == 1 && PiecesCount[8] == 0) &&
                           PiecesCount[1] == 0 && PiecesCount[7] == 0 && PiecesCount[3] == 0 && PiecesCount[9] == 0;

                case 13:
                    return PiecesCount[0] == 1 && PiecesCount[1] == 1 && PiecesCount[3] == 0 && PiecesCount[2] == 0 &&
                           PiecesCount[6] == 1 && PiecesCount[7] == 0 && PiecesCount[9] == 0 && PiecesCount[8] == 0 ||
                           PiecesCount[6] == 1 && PiecesCount[7] == 1 && PiecesCount[9] == 0 && PiecesCount[8] == 0 &&
                           PiecesCount[0] == 1 && PiecesCount[1] == 0 && PiecesCount[3] == 0 && PiecesCount[2] == 0;

                case 14:
                    return PiecesCount[0] == 0 && PiecesCount[6] == 0 && PiecesCount[1] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[2] == 1 && PiecesCount[8] == 1 && PiecesCount[3] == 0 && PiecesCount[9] == 0 &&
                           WhatColour(Array.FindIndex(currentPosition, sq => sq == (byte)ChessPieces.WhiteBishop)) !=
                           WhatColour(Array.FindIndex(currentPosition, sq => sq == (byte)ChessPieces.BlackBishop));

                case 15:
                    return PiecesCount[3] == 0 && PiecesCount[9] == 0 && PiecesCount[0] == 0 && PiecesCount[6] == 0 &&
                           PiecesCount[1] == 0 && PiecesCount[7] == 0 && PiecesCount[2] == 1 && PiecesCount[8] == 0 &&
                           PiecesCount[5] == 0 && PiecesCount[11] > 0 ||
                           PiecesCount[9] == 0 && PiecesCount[3] == 0 && PiecesCount[6] == 0 && PiecesCount[0] == 0 &&
                           PiecesCount[7] == 0 && PiecesCount[1] == 0 && PiecesCount[8] == 1 && PiecesCount[2] == 0 &&
                           PiecesCount[11] == 0 && PiecesCount[5] > 0;

                case 16:
                    return (PiecesCount[0] == 1 && PiecesCount[1] == 0 && PiecesCount[6] == 0 && PiecesCount[7] == 1 ||
                            PiecesCount[0] == 0 && PiecesCount[1] == 1 && PiecesCount[6] == 1 && PiecesCount[7] == 0) &&
                           PiecesCount[2] == 0 && PiecesCount[8] == 0 && PiecesCount[3] == 0 && PiecesCount[9] == 0;

                case 17:
                    return PiecesCount[3] == 0 && PiecesCount[9] == 0 && PiecesCount[0] == 0 && PiecesCount[6] == 0 &&
                           PiecesCount[1] == 1 && PiecesCount[7] == 0 && PiecesCount[2] == 0 && PiecesCount[8] == 0 &&
                           PiecesCount[5] == 0 && PiecesCount[11] > 0 ||
                           PiecesCount[9] == 0 && PiecesCount[3] == 0 && PiecesCount[6] == 0 && PiecesCount[0] == 0 &&
                           PiecesCount[7] == 1 && PiecesCount[1] == 0 && PiecesCount[8] == 0 && PiecesCount[2] == 0 &&
                           PiecesCount[11] == 0 && PiecesCount[5] > 0;

                case 18:
                    return PiecesCount[3] == 1 &&
                           (PiecesCount[2] == 1 && PiecesCount[1] == 0 && PiecesCount[0] == 0 ||
                            PiecesCount[1] == 1 && PiecesCount[2] == 0 && PiecesCount[0] == 0) &&
                           PiecesCount[9] == 1 && PiecesCount[6] == 0 && PiecesCount[8] == 0 && PiecesCount[7] == 0 ||
                           PiecesCount[9] == 1 &&
                           (PiecesCount[8] == 1 && PiecesCount[7] == 0 && PiecesCount[6] == 0 ||
                            PiecesCount[7] == 1 && PiecesCount[8] == 0 && PiecesCount[6] == 0) &&
                           PiecesCount[3] == 1 && PiecesCount[0] == 0 && PiecesCount[2] == 0 && PiecesCount[1] == 0;

                case 19:
                    return PiecesCount[3] == 0 && PiecesCount[0] == 1 && PiecesCount[2] == 0 && PiecesCount[1] == 0 &&
                           PiecesCount[9] == 0 && PiecesCount[6] == 0 && PiecesCount[7] + PiecesCount[8] == 2 ||
                           PiecesCount[9] == 0 && PiecesCount[6] == 1 && PiecesCount[8] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[3] == 0 && PiecesCount[0] == 0 && PiecesCount[1] + PiecesCount[2] == 2;

                case 20:
                    return PiecesCount[3] == 0 && PiecesCount[9] == 0 && PiecesCount[0] == 1 && PiecesCount[6] == 0 &&
                           PiecesCount[1] == 0 && PiecesCount[7] == 0 && PiecesCount[2] == 0 && PiecesCount[8] == 0 &&
                           PiecesCount[5] == 0 && PiecesCount[11] > 0 ||
                           PiecesCount[9] == 0 && PiecesCount[3] == 0 && PiecesCount[6] == 1 && PiecesCount[0] == 0 &&
                           PiecesCount[7] == 0 && PiecesCount[1] == 0 && PiecesCount[8] == 0 && PiecesCount[2] == 0 &&
                           PiecesCount[11] == 0 && PiecesCount[5] > 0;

                case 21:
                    return PiecesCount[3] == 1 && PiecesCount[0] == 0 && PiecesCount[2] == 0 && PiecesCount[1] == 0 &&
                           PiecesCount[9] == 0 && PiecesCount[6] == 1 && PiecesCount[7] + PiecesCount[8] == 1 ||
                           PiecesCount[9] == 1 && PiecesCount[6] == 0 && PiecesCount[8] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[3] == 0 && PiecesCount[0] == 1 && PiecesCount[1] + PiecesCount[2] == 1;

                case 22:
                    return PiecesCount[0] == 1 && PiecesCount[6] == 1 && PiecesCount[3] + PiecesCount[9] == 0 &&
                           PiecesCount[2] + PiecesCount[8] == 0 && PiecesCount[1] + PiecesCount[7] == 0 &&
                           PiecesCount[5] == 1 && PiecesCount[11] == 0 ||
                           PiecesCount[6] == 1 && PiecesCount[0] == 1 && PiecesCount[9] + PiecesCount[3] == 0 &&
                           PiecesCount[8] + PiecesCount[2] == 0 && PiecesCount[7] + PiecesCount[1] == 0 &&
                           PiecesCount[11] == 1 && PiecesCount[5] == 0;

                case 23:
                    return PiecesCount[0] == 1 && PiecesCount[6] == 1 && PiecesCount[3] + PiecesCount[9] == 0 &&
                           PiecesCount[2] + PiecesCount[8] == 0 && PiecesCount[1] + PiecesCount[7] == 0 &&
                           PiecesCount[5] == 2 && PiecesCount[11] == 0 ||
                           PiecesCount[6] == 1 && PiecesCount[0] == 1 && PiecesCount[9] + PiecesCount[3] == 0 &&
                           PiecesCount[8] + PiecesCount[2] == 0 && PiecesCount[7] + PiecesCount[1] == 0 &&
                           PiecesCount[11] == 2 && PiecesCount[5] == 0;

                case 24:
                    return PiecesCount[3] == 1 && PiecesCount[9] == 0 && PiecesCount[0] == 0 && PiecesCount[6] == 0 &&
                           PiecesCount[1] == 0 && PiecesCount[7] == 0 && PiecesCount[2] == 0 && PiecesCount[8] == 0 &&
                           PiecesCount[5] == 0 && PiecesCount[11] > 0 ||
                           PiecesCount[9] == 1 && PiecesCount[3] == 0 && PiecesCount[6] == 0 && PiecesCount[0] == 0 &&
                           PiecesCount[7] == 0 && PiecesCount[1] == 0 && PiecesCount[8] == 0 && PiecesCount[2] == 0 &&
                           PiecesCount[11] == 0 && PiecesCount[5] > 0;

                case 25:
                    return PiecesCount[3] == 1 && PiecesCount[9] == 0 && PiecesCount[0] == 0 && PiecesCount[6] == 1 &&
                           PiecesCount[2] == 0 && PiecesCount[8] == 0 && PiecesCount[1] == 0 && PiecesCount[7] == 0 ||
                           PiecesCount[9] == 1 && PiecesCount[3] == 0 && PiecesCount[6] == 0 && PiecesCount[0] == 1 &&
                           PiecesCount[8] == 0 && PiecesCount[2] == 0 && PiecesCount[7] == 0 && PiecesCount[1] == 0;

                case 26:
                    return PiecesCount[3] == 1 && PiecesCount[9] == 0 && PiecesCount[0] == 0 && PiecesCount[6] == 2 &&
                           PiecesCount[2] == 0 && PiecesCount[8] == 0 && PiecesCount[1] == 0 && PiecesCount[7] == 0 ||
                           PiecesCount[9] == 1 && PiecesCount[3] == 0 && PiecesCount[6] == 0 && PiecesCount[0] == 2 &&
                           PiecesCount[8] == 0 && PiecesCount[2] == 0 && PiecesCount[7] == 0 && PiecesCount[1] == 0;

                case 27:
                    return PiecesCount[3] == 0 && PiecesCount[0] == 0 && PiecesCount[2] == 0 && PiecesCount[1] == 0 &&
                           PiecesCount[5] == 1 && PiecesCount[9] == 0 && PiecesCount[6] == 0 && PiecesCount[8] == 0 &&
                           PiecesCount[7] == 0 && PiecesCount[11] == 0 ||
                           PiecesCount[9] == 0 && PiecesCount[6] == 0 && PiecesCount[8] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[11] == 1 && PiecesCount[3] == 0 && PiecesCount[0] == 0 && PiecesCount[2] == 0 &&
                           PiecesCount[1] == 0 && PiecesCount[5] == 0;

                case 28:
                    return PiecesCount[3] == 1 && PiecesCount[0] == 0 && PiecesCount[2] == 0 && PiecesCount[1] == 0 &&
                           PiecesCount[9] == 0 && PiecesCount[6] == 0 && PiecesCount[7] + PiecesCount[8] == 1 ||
                           PiecesCount[9] == 1 && PiecesCount[6] == 0 && PiecesCount[8] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[3] == 0 && PiecesCount[0] == 0 && PiecesCount[1] + PiecesCount[2] == 1;

                case 29:
                    return PiecesCount[3] == 1 && PiecesCount[0] == 0 && PiecesCount[2] == 0 && PiecesCount[1] == 0 &&
                           PiecesCount[5] == 1 && PiecesCount[9] == 1 && PiecesCount[6] == 0 && PiecesCount[8] == 0 &&
                           PiecesCount[7] == 0 && PiecesCount[11] == 0 ||
                           PiecesCount[9] == 1 && PiecesCount[6] == 0 && PiecesCount[8] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[11] == 1 && PiecesCount[3] == 1 && PiecesCount[0] == 0 && PiecesCount[2] == 0 &&
                           PiecesCount[1] == 0 && PiecesCount[5] == 0;

                case 30:
                    return PiecesCount[3] == 1 && PiecesCount[0] == 0 && PiecesCount[2] == 0 && PiecesCount[1] == 0 &&
                           PiecesCount[9] == 0 && PiecesCount[6] == 0 && PiecesCount[7] + PiecesCount[8] == 2 ||
                           PiecesCount[9] == 1 && PiecesCount[6] == 0 && PiecesCount[8] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[3] == 0 && PiecesCount[0] == 0 && PiecesCount[1] + PiecesCount[2] == 2;

                case 31:
                    return PiecesCount[3] == 0 && PiecesCount[0] == 0 && PiecesCount[2] == 1 && PiecesCount[1] == 1 &&
                           PiecesCount[9] == 0 && PiecesCount[6] == 0 && PiecesCount[8] == 0 && PiecesCount[7] == 0 ||
                           PiecesCount[9] == 0 && PiecesCount[6] == 0 && PiecesCount[8] == 1 && PiecesCount[7] == 1 &&
                           PiecesCount[3] == 0 && PiecesCount[0] == 0 && PiecesCount[2] == 0 && PiecesCount[1] == 0;

                case 32:
                    return PiecesCount[3] == 1 && PiecesCount[0] == 0 && PiecesCount[2] == 0 && PiecesCount[1] == 0 &&
                           PiecesCount[9] == 0 && PiecesCount[6] == 0 && PiecesCount[7] + PiecesCount[8] == 3 ||
                           PiecesCount[9] == 1 && PiecesCount[6] == 0 && PiecesCount[8] == 0 && PiecesCount[7] == 0 &&
                           PiecesCount[3] == 0 && PiecesCount[0] == 0 && PiecesCount[1] + PiecesCount[2] == 3;

                // Any other index never matches, so EndgameSearch keeps no games.
                default:
                    return false;
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Returns the user's Yes or No. Both exit paths save the settings only on Yes.
        /// </summary>
        private DialogResult ConfirmExit()
        {
            return MessageBox.Show("Are you sure you want to exit?", //Message
                                   "ChessSpider!", //Title
                                   MessageBoxButtons.YesNo,	//Buttons
                                   MessageBoxIcon.Question);  //Icon	
        }

        //Deal with user closing the form any other way
        private void GameForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // After the Exit menu has confirmed, the flag is set and the question is skipped here.
            // Otherwise a No cancels the close and a Yes saves the settings.
            if (!AskedExitQuestion)
            {
                if (ConfirmExit() == DialogResult.Yes)
                {
                    SaveUserSettings();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Stores the current game number and the current ply, which it finds as the label painted
        /// ObmeToBlue. With no highlighted label the ply becomes 0; with Links still null the
        /// stored ply is left as it was.
        /// </summary>
        private void SaveUserSettings()
        {
            if (CurrentGame != null)
                Properties.Settings.Default.LastGameNumber = CurrentGame.GameNumber;
            if (Links != null)
            {
                LinkLabel linkLabel = Links.Where(l => l.BackColor == ObmeToBlue).FirstOrDefault();
                if (linkLabel != null)
                    Properties.Settings.Default.LastPlyNumber = int.Parse(linkLabel.Tag.ToString());
                else
                    Properties.Settings.Default.LastPlyNumber = 0;
            }

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Runs with an empty file too, but then does nothing. The controls are disabled for the
        /// whole run, in this order: filter, count label, column setup, then the first grid row's
        /// game. The finally block re-enables them even if something throws.
        /// </summary>
        private async Task UpdateList()
        {
            if (Games.Rows.Count > 0)
            {
                // These enable and disable calls do not nest: the first call with false, here or
                // in a caller, re-enables everything.
                EnableDisableControls(true);
                try
                {
                    // Perform the filtering with progress
                    await FilterListWithProgress();

                    // Update the count at the bottom of the form
                    UpdateInfoLabel();

                    // Bind grid (should be fast)
                    if (!InitGridDone)
                    {
                        SetGridColumns();
                        InitGridDone = true;
                    }

                    //Auto-load default game (now that all games list fully loaded)
                    await LoadDefaultGame(true);
                }
                finally
                {
                    // Always re-enables the controls, which also sets StopLoading back to true.
                    this.EnableDisableControls(false);
                }
            }
        }

        /// <summary>
        /// Filters the list with progress by invoking FilterGamesList() method.
        /// </summary>
        public async Task FilterListWithProgress()
        {
            // Null booleans count as ticked, and a null position becomes a clone of the initial
            // position, which turns off the position search. The endgame index is passed only when
            // a game is loaded and Find Position is not running.
            await FilterGamesList(FilterGamesForm.PreviousWhite, FilterGamesForm.PreviousBlack, FilterGamesForm.PreviousIgnoreColours, FilterGamesForm.PreviousEvent,
                                  FilterGamesForm.PreviousSite, FilterGamesForm.PreviousAnnotator, FilterGamesForm.PreviousEloWMin, FilterGamesForm.PreviousEloWMax, FilterGamesForm.PreviousEloBMin, FilterGamesForm.PreviousEloBMax, FilterGamesForm.PreviousYear,
                                  FilterGamesForm.PreviousComplexityMin, FilterGamesForm.PreviousComplexityMax, FilterGamesForm.PreviousCommentsMin, FilterGamesForm.PreviousCommentsMax, FilterGamesForm.PreviousECO,
                                  FilterGamesForm.PreviousWhiteWin ?? true, FilterGamesForm.PreviousBlackWin ?? true, FilterGamesForm.PreviousDraw ?? true, FilterGamesForm.PreviousIncomplete ?? true,
                                  FilterGamesForm.PreviousSearchedPosition ?? (byte[])PositionParser.initialPosition.Clone(), LoadedGame && !SearchedPosition ? FilterGamesForm.PreviousEndgameSearchedIndex : -1);
        }


        /// <summary>
        /// Hides helper columns the user should not see and shortens some headers; both Elo columns
        /// get the same header, "Elo".
        /// </summary>
        private void SetGridColumns()
        {
            //hide unrequired columns
            dgvGames.Columns["FEN"].Visible = false;
            dgvGames.Columns["Notation"].Visible = false;
            dgvGames.Columns["PositionMatchPly"].Visible = false;
            dgvGames.Columns["EndgameMatchPly"].Visible = false;
            dgvGames.Columns["Annotator"].Visible = false;
            dgvGames.Columns["PlyCount"].Visible = false;

            dgvGames.Columns["GameNumber"].HeaderText = "Number";
            dgvGames.Columns["WhiteElo"].HeaderText = "Elo";
            dgvGames.Columns["BlackElo"].HeaderText = "Elo";
            dgvGames.Columns["AnnotationCount"].HeaderText = "Text";
            dgvGames.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        /// <summary>
        /// Uses singular wording for exactly one game.
        /// </summary>
        private void UpdateInfoLabel()
        {
            if (FilteredView.Count == 1)
            {
                lblInfo.Text = $"1 game";
            }
            else
            {
                lblInfo.Text = $"{FilteredView.Count} games";
            }
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Shows the message and stack trace of any unhandled UI-thread exception; the application
        /// keeps running.
        /// </summary>
        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBox.Show("Exception: " + e.Exception.Message + "\nStack Trace: " + e.Exception.StackTrace);
        }

        /// <summary>
        /// Each scroll event may add the next batch of notation labels.
        /// </summary>
        private void pnlNotation_Scroll(object sender, ScrollEventArgs e)
        {
            EnsureLastMoveFullyVisible();
        }

        /// <summary>
        /// Adds the next batch, keeping the scroll position, whenever the last label in the panel
        /// ends below the panel's client area.
        /// </summary>
        private void EnsureLastMoveFullyVisible()
        {
            int visibleBottom = pnlNotation.ClientRectangle.Bottom;
            LinkLabel lastMove = pnlNotation.Controls.OfType<LinkLabel>().LastOrDefault();
            if (lastMove == null) return;

            if (lastMove.Bottom > visibleBottom)
            {
                ShowNextBatchOfMoves(false);
            }
        }

        private void InitNotation()
        {
            //Common to both flow panels
            pnlNotation.HorizontalScroll.Maximum = 0;
            // Horizontal scrolling is zeroed and hidden while AutoScroll is off; AutoScroll is
            // then turned back on, leaving only vertical scrolling, and the labels wrap left to
            // right.
            pnlNotation.HorizontalScroll.Visible = false;
            pnlNotation.AutoScroll = false;
            pnlNotation.VerticalScroll.Visible = true;
            pnlNotation.AutoScroll = true;
            pnlNotation.FlowDirection = FlowDirection.LeftToRight;
            pnlNotation.WrapContents = true;
        }

        #region Key Event Handlers
        /// <summary>
        /// Clearing ActiveControl keeps focus out of the grid and menus, so these keys always
        /// navigate. The Task-returning handlers are not awaited, so the key event returns before
        /// the move finishes.
        /// </summary>
        private void GameForm_KeyDown(object sender, KeyEventArgs e)
        {
            ActiveControl = null;
            if (e.KeyCode == Keys.Oemcomma)
            {
                // Comma and period step within the current line, skipping variations.
                picMoveBack_Click(sender, e);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.OemPeriod)
            {
                picMoveNext_Click(sender, e);
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Up)
            {
                picMoveBackNested_Click(sender, e);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Down)
            {
                picMoveNextNested_Click(sender, e);
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Home)
            {
                picGotoStart_Click(sender, e);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.End)
            {
                picGotoEnd_Click(sender, e);
                e.Handled = true;
            }

            // N, P and F are plain letter keys here, separate from the menu's Ctrl shortcuts.
            if (e.KeyCode == Keys.N) //load next game
            {
                menuGame_LoadNextGame_Click(sender, e);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.P) //load previous game
            {
                menuGame_LoadPreviousGame_Click(sender, e);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.F) //flip board
            {
                picFlipBoard_Click(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Marks the arrow, Home, End, N, P and F keys as input keys, so the form's KeyDown
        /// receives them instead of having them used for focus or dialog navigation.
        /// </summary>
        private void GameForm_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Home || e.KeyCode == Keys.End ||
                e.KeyCode == Keys.N || e.KeyCode == Keys.P || e.KeyCode == Keys.F)
            {
                e.IsInputKey = true;
            }
        }
        #endregion

        #region Parse Notation
        /// <summary>
        /// An empty notation returns at once. Otherwise ThisGameNotation is rewritten in place
        /// before it is parsed.
        /// </summary>
        private async Task DisplayNotation()
        {
            if (ThisGameNotation == string.Empty) return;

            ThisGameNotation = Helpers.ModifyPGNmovesForDisplay(ThisGameNotation);
            await ParseNotation();
        }

        /// <summary>
        /// Swaps piece letters for chess figurine symbols; for example, "Bxb5" becomes "♗xb5".
        /// Lowercase 'n' becomes a plain "N", and every other character, including the file letter
        /// 'b', stays the same.
        /// </summary>
        private void ReplaceChessPieces(LinkLabel linkLabel)
        {
            Dictionary<char, string> characterMap = new Dictionary<char, string>
            {
                { 'n', "N" },
                { 'K', "♔" },
                { 'Q', "♕" },
                { 'R', "♖" },
                { 'B', "♗" },
                { 'N', "♘" }
            };

            string updatedText = string.Empty;

            for (int i = 0; i < linkLabel.Text.Length; i++)
            {
                if (characterMap.ContainsKey(linkLabel.Text[i]))
                {
                    updatedText += characterMap[linkLabel.Text[i]];
                }
                else
                {
                    updatedText += linkLabel.Text[i];
                }
            }
            linkLabel.Text = updatedText;
        }

        private void HighlightVariations(LinkLabel linkLabel, int depth)
        {
            // Diagram labels and labels without a tag keep their own colours.
            if(linkLabel is null || linkLabel.Tag is null  || linkLabel.Tag.ToString().Contains("Diagram")) return;

            //only 4 colours, and don't highlight main lines within a variation
            if (depth > 4) 
            {  
                // A depth of 5 becomes 1 and 6 becomes 2. Depth 8 becomes 4, and anything that
                // still falls outside 0 to 3, including negative depths, gets Level4LineColor.
                depth -= 4;
            }

            switch (depth)
            {
                case 0:
                    linkLabel.LinkColor = MainLineColor;
                    break;
                case 1:
                    linkLabel.LinkColor = Level1LineColor;
                    break;
                case 2:
                    linkLabel.LinkColor = Level2LineColor;
                    break;
                case 3:
                    linkLabel.LinkColor = Level3LineColor;
                    break;
                default:
                    linkLabel.LinkColor = Level4LineColor;
                    break;
            }
        }
        #endregion

        #region Initial Setup
        private void InitBoard()
        {
            //load Initial Position
            Position = PositionParser.initialPosition;
            // Together with Flipped = 0, this leaves the form showing the initial position from
            // White's side with navigation blocked.
            LoadedGame = false;//No game loaded, so no moves can be navigated yet!
            Flipped = 0;
        }

        /// <summary>
        /// Builds the Games schema and sets grid styles. Columns are generated later, when
        /// FilterGamesList binds a view.
        /// </summary>
        private void InitGamesGrid() //setup on Designer
        {
            //Customise Grid
            SetGamesDataTable();
            // Columns are cleared so that auto-generation alone decides the grid's columns from
            // the bound view.
            dgvGames.Columns.Clear();
            dgvGames.AutoGenerateColumns = true;
            dgvGames.ClearSelection();
            foreach (DataGridViewColumn column in dgvGames.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            dgvGames.Font = new Font("Segoe UI", 9, FontStyle.Regular);
            // Selected rows use the teal colour with white text.
            dgvGames.DefaultCellStyle.SelectionBackColor = ChessSpiderTeal;
            dgvGames.DefaultCellStyle.SelectionForeColor = Color.White;
        }

        #endregion

        /// <summary>
        /// Clears to teal and paints 64 squares, the last move's squares and the pieces. With
        /// Flipped 0, column c and row r go to x = (c - 1) * squareSize + 32 and y = (8 - r) *
        /// squareSize + 48; flipping mirrors both. With squareSize 60, column 3 row 2 lands at
        /// (152, 408), or at (332, 108) when flipped.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.Clear(ChessSpiderTeal);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // Create the buffer when the board size changes
            if (buffer == null || buffer.Width != boardSize + BoardX || buffer.Height != boardSize + BoardY)
            {
                // The buffer is allocated with room for the board offset. It is recreated only
                // when the board size changes, and the old one is disposed.
                buffer?.Dispose();
                // Allocated with room for the board offsets.
                buffer = new Bitmap(boardSize + BoardX, boardSize+BoardY); //add x, y
            }

            for (int btmrow = 1; btmrow <= 8; btmrow++)
            {
                for (int col = 1; col <= 8; col++)
                {
                    // Board index of the square for this column and rank, used to read Position
                    // and to compare with the move squares.
                    int square = PositionParser.GetFlatSquare(col, btmrow);
                    using (SolidBrush brush = new(Color.White))
                    {
                        int horizontalShift = Flipped == 0 ? col - 1 : 8 - col;
                        int verticalShift = Flipped == 0 ? 8 - btmrow : btmrow - 1;
                        int x = horizontalShift * squareSize + BoardX; 
                        int y = verticalShift * squareSize + BoardY;
                        // Squares whose row plus column is even are blue, so column 1 row 1 is
                        // blue.
                        brush.Color = ((btmrow + col) % 2 == 0 ? ObmeToBlue : Color.White);
                        g.FillRectangle(brush,x, y, squareSize, squareSize);
                        
                        // The start position has no last move, so no square is highlighted at ply
                        // 0.
                        if (CurrentPly > 0)
                        {
                            if(MoveSource == square || MoveDest == square)
                            {
                                brush.Color = Color.LightGreen;
                                g.FillRectangle(brush, x + 1, y + 1, squareSize - 2, squareSize - 2);
                            }
                        }

                        // Each piece image is read from disk and disposed on every paint of each
                        // occupied square.
                        if (Position[square] > 0)
                        {
                            using Image img = Image.FromFile(Path.Combine(PositionParser.PieceImageFolder, PositionParser.PieceImageName[Position[square] - 1]));
                            // The one-pixel inset keeps square edges visible around pieces and
                            // highlights.
                            g.DrawImage(img, x + 1, y + 1, squareSize - 1, squareSize - 1);
                        }

                        //draw border around the chess board
                        using (Pen pen = new Pen(ObmeToBlue, 2))
                        g.DrawRectangle(pen, 29, 45, boardSize+5, boardSize+5);
                    }
                }
            }
            // Keeps the corner label's position and text, "a1" or "h8", in step with the board
            // size and orientation.
            RepositionCoordinateLabel();
            // Draw the large, high-resolution image to fill the form
            e.Graphics.DrawImage(buffer, new Rectangle(BoardX, BoardY, BoardX + boardSize, BoardY+ boardSize));
        }

        /// Prevents flicker
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //No need for style change
        }
        #endregion

        #region Upload PGN File and Filter Games List
        /// <summary>
        /// Reads the whole file, turns it into rows and filters it. The recent list changes only
        /// when the file yields at least one game. Loading never nests: a call made during a load
        /// returns at once.
        /// </summary>
        private async Task LoadGamesAsync()
        {
            if (CurrentPGNFile != "")
            {
                if (isLoading)
                    return;
                isLoading = true;

                List<PgnGame> lstGames = new List<PgnGame>();
                EnableDisableControls(true);
                // EnableDisableControls shows the Stop button, and it is hidden again because the
                // file read itself has no stop check.
                btnStop.Visible = false;
                Cursor.Current = Cursors.WaitCursor;

                try
                {
                    // Reads UTF-8, or the encoding named by a byte-order mark, with a 64 KB
                    // buffer. The progress label is given to the loader for updates.
                    using (var reader = new StreamReader(CurrentPGNFile, Encoding.UTF8, true, 65536)) // Buffered reading
                    {
                        lstGames.AddRange(await loader.LoadGamesFromFile(reader, lblInfo));
                    }

                    // Convert the games to a DataTable for binding
                    ConvertGamesListToDataTable(lstGames);
                    // A file with no games changes neither the recent list nor the grid.
                    if (Games.Rows.Count > 0)
                    {
                        AddToRecentFiles(CurrentPGNFile);
                        await UpdateList();
                    }
                }
                finally
                {
                    // A load that fails still ends, so the next one is not ignored.
                    isLoading = false;
                    Cursor.Current = Cursors.Default;
                    EnableDisableControls(false);
                }
            }
        }

        /// <summary>
        /// Column order matters, because GameNumber is added first and the grid code reads it as
        /// Cells[0]. The primary key makes Rows.Add throw on a duplicate game number. CaseSensitive
        /// false makes LIKE and = in filters ignore case.
        /// </summary>
        private void SetGamesDataTable()
        {
            // Define the columns matching the struct properties
            Games = new DataTable();
            Games.Columns.Clear();
            // The int columns let the cell formatter recognise 0 values and let filters compare
            // numbers, not text.
            Games.Columns.Add("GameNumber", typeof(int));
            Games.Columns.Add("White", typeof(string));
            Games.Columns.Add("WhiteElo", typeof(int));
            Games.Columns.Add("Black", typeof(string));
            Games.Columns.Add("BlackElo", typeof(int));
            Games.Columns.Add("Event", typeof(string));
            Games.Columns.Add("Site", typeof(string));
            Games.Columns.Add("Round", typeof(string));
            Games.Columns.Add("Date", typeof(string)); // Use string to handle incomplete dates without worrying about formatting
            Games.Columns.Add("Result", typeof(string));
            Games.Columns.Add("ECO", typeof(string));
            Games.Columns.Add("Complexity", typeof(int));
            Games.Columns.Add("AnnotationCount", typeof(int));
            Games.Columns.Add("PlyCount", typeof(int));
            Games.Columns.Add("Length", typeof(int));
            Games.Columns.Add("FEN", typeof(string));
            Games.Columns.Add("Notation", typeof(string));
            Games.Columns.Add("PositionMatchPly", typeof(int));
            Games.Columns.Add("EndgameMatchPly", typeof(int));
            Games.Columns.Add("Annotator", typeof(string));
            // Games.Select in GetGameData looks games up by this key.
            Games.PrimaryKey = new DataColumn[] { Games.Columns["GameNumber"] };
            Games.CaseSensitive = false;
        }

        /// <summary>
        /// Starts from an empty table each time, so the rows always come from one file only.
        /// </summary>
        private void ConvertGamesListToDataTable(List<PgnGame> lst)
        {
            SetGamesDataTable();

            // Populate the DataTable with the data
            foreach (var game in lst)
            {
                DataRow row = Games.NewRow();
                row["GameNumber"] = game.GameNumber;
                row["White"] = game.White;
                row["WhiteElo"] = game.WhiteElo;
                row["Black"] = game.Black;
                row["BlackElo"] = game.BlackElo;
                row["Event"] = game.Event;
                row["Site"] = game.Site;
                row["Round"] = game.Round;
                row["Date"] = game.Date;
                row["Result"] = game.Result;
                row["ECO"] = game.ECO;
                row["Complexity"] = game.Complexity;
                row["AnnotationCount"] = game.AnnotationCount;
                row["PlyCount"] = game.PlyCount;
                row["Length"] = game.Length;
                row["FEN"] = game.FEN;
                row["Notation"] = game.Notation;
                row["PositionMatchPly"] = game.PositionMatchPly;
                row["EndgameMatchPly"] = game.EndgameMatchPly;
                row["Annotator"] = game.Annotator;
                Games.Rows.Add(row);
            }
        }
        #endregion

        private void EnableDisableControls(bool disable)
        {
            // Disable menus for the duration of the action
            foreach (Button btn in this.Controls.OfType<Button>().Where(ctrl => ctrl.Name != "btnStop"))
                btn.Enabled = !disable;
            // The navigation panel, grid and menu follow the same flag as the buttons.
            pnlMoveNavigation.Enabled = !disable;
            dgvGames.Enabled = !disable;
            menuGameForm.Enabled = !disable;

            //need to disable searching method
            isBusy = disable;
            // The Stop button is visible only while busy, and StopLoading is false then, so a
            // click is the only thing that turns it true during a scan.
            btnStop.Visible = disable;
            StopLoading = !disable;
        }

        #region Navigate PGN Games


        /// <summary>
        /// Chooses the startup file. With an empty list it uses the fallback and lists it if it
        /// exists. Otherwise it uses the first listed file, unless that file is missing or larger
        /// than 30 MB (31,457,280 bytes), in which case it uses the fallback without changing the
        /// list.
        /// </summary>
        private List<string> GetRecentFiles()
        {
            // Check if the recent files list is empty
            if (Properties.Settings.Default.RecentFiles == null ||
                Properties.Settings.Default.RecentFiles.Count == 0)
            {
                // Use the fallback file and add it to the list if it exists
                CurrentPGNFile = FallbackPGNFile;
                if (File.Exists(CurrentPGNFile))
                {
                    AddToRecentFiles(CurrentPGNFile);
                }
            }
            else if (File.Exists(Properties.Settings.Default.RecentFiles[0]))
            {
                // Use the first file in the recent files list
                CurrentPGNFile = Properties.Settings.Default.RecentFiles[0];

                // Check if the file size is greater than 30MB
                FileInfo fileInfo = new FileInfo(CurrentPGNFile);
                // Too large for a startup load, so the smaller fallback is opened instead.
                if (fileInfo.Length > 30 * 1024 * 1024) // 30MB in bytes
                {
                    CurrentPGNFile = FallbackPGNFile; // Set the fallback file
                }
            }
            else
            {
                // In case the file in the recent files list doesn't exist
                CurrentPGNFile = FallbackPGNFile;
            }

            // Return the recent files list if it exists, otherwise return an empty list
            return Properties.Settings.Default.RecentFiles != null
                ? Properties.Settings.Default.RecentFiles.Cast<string>().ToList()
                : new List<string>();
        }


        /// <summary>
        /// With refreshNotationPanel false, only the batch counters reset. Otherwise the game is
        /// decoded and displayed, and the grid row is selected. On first open with a non-zero ply,
        /// row GameNumber - 1 is selected and scrolled to; if that row is past the end, game 1 at
        /// ply 0 is used instead.
        /// </summary>
        public async Task LoadGame(int GameNumber, bool refreshNotationPanel, int ply = 0)
        {

            if (Games.Rows.Count > 0)
            {
                // BuildNotationLinks starts adding labels from the first one again.
                skip = 0;// Track how many controls have been loaded
                countBatches = 0;

                if (refreshNotationPanel)
                {
                    bool scrollIntoView = false;
                    int currentIndex = dgvGames.CurrentCell?.RowIndex ?? -1;

                    if (ply != 0)
                    {
                        if (FirstOpen)
                        {
                            // The saved game number is treated as a row index, which relies on the
                            // grid being sorted by GameNumber.
                            currentIndex = GameNumber-1;
                        }
                        // For example, a saved game 120 with only 100 rows falls back to game 1 at
                        // ply 0.
                        if (currentIndex >= dgvGames.Rows.Count)
                        {
                            currentIndex = 0;
                            ply = 0;
                            GameNumber = 1;
                        }
                        else
                        {
                            if (FirstOpen) scrollIntoView = true;
                        }
                        FirstOpen = false;
                    }

                    // The game is loaded before the row is selected; the selection itself does not
                    // trigger a load.
                    await GetGameData(GameNumber, refreshNotationPanel, ply);

                    // Outside first open, currentIndex is the grid's current row, so the row
                    // already current stays selected.
                    if (currentIndex >= 0 && currentIndex < dgvGames.Rows.Count)
                    {
                        dgvGames.CurrentCell = dgvGames.Rows[currentIndex].Cells[0];
                        dgvGames.ClearSelection();
                        dgvGames.Rows[currentIndex].Selected = true;

                        if (scrollIntoView)
                        {
                            dgvGames.FirstDisplayedScrollingRowIndex = currentIndex;  // Set the first displayed row to the current index
                        }
                    }

                    // The first label is the game header, so the panel scrolls back to the top.
                    var linkLabel = pnlNotation.Controls.OfType<LinkLabel>().FirstOrDefault();
                    if (linkLabel != null)
                    {
                        pnlNotation.ScrollControlIntoView(linkLabel);
                    }
                }
            }
        }

        /// <summary>
        /// Looks a game up in Games by number, rejects null moves and bad FENs, builds CurrentGame
        /// and shows it at a chosen ply. The ply is taken in this order: the ply argument, then a
        /// stored position match, then a stored endgame match, then 0. Any early return leaves the
        /// previous game in place.
        /// </summary>
        private async Task GetGameData(int gameNumber, bool refreshNotationPanel, int ply = 0)
        {
            // An out-of-range number, such as 150 in a 100-game file, loads game 1.
            if (gameNumber > Games.Rows.Count) gameNumber = 1;

            // Retrieve data from the Games DataTable based on the game number
            var rows = Games.Select($"GameNumber = {gameNumber}");
            // A number that no row holds loads nothing.
            if (rows.Length == 0) return;

            DataRow game = rows[0];

            // Check for null moves
            if (game.Field<string>("Notation").Split(' ').Any(m => m.Contains("Z0"))) // Discard games with null moves
            {
                // These games are refused before any board or notation state changes.
                MessageBox.Show($"This game contains null moves, which are not supported.",
                                "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //populate struct from grid row attributes without calling database
            PgnGame thisGame = new PgnGame
            {
                GameNumber = (uint)gameNumber,
                White = game.Field<string>("White") ?? "",
                WhiteElo = (ushort)game.Field<int>("WhiteElo"),
                Black = game.Field<string>("Black") ?? "",
                BlackElo = (ushort)game.Field<int>("BlackElo"),
                Event = game.Field<string>("Event") ?? "",
                Site = game.Field<string>("Site") ?? "",
                Round = game.Field<string>("Round") ?? "",
                Date = game.Field<string>("Date") ?? "",
                Result = game.Field<string>("Result") ?? "",
                ECO = game.Field<string>("ECO") ?? "",
                FEN = game.Field<string>("FEN") ?? "",
                Notation = game.Field<string>("Notation") ?? "",
                PositionMatchPly = game.Field<int?>("PositionMatchPly") ?? -1,
                EndgameMatchPly = game.Field<int?>("EndgameMatchPly") ?? -1,
                ContainsNullMove = false,
                Annotator = game.Field<string>("Annotator") ?? ""
            };
            // DisplayNotation later reformats this text in place.
            ThisGameNotation = thisGame.Notation;

            byte[] startingPosition;
            // whiteStarted stays true when White moves first and becomes false only when the FEN
            // names Black to move. The constructor below receives both this value and its
            // negation.
            bool whiteStarted = true;
            // Start of game is either FEN string or initial position
            int moveNumber = 1;
            // Here the whole FEN is passed to GetPositionFromFEN, whereas GetDataForSearch passes
            // only the text before the first space.
            string fen = thisGame.FEN;
            if (fen != "")
            {
                int spaceIndex = fen.IndexOf(' ');
                char sideToMove = fen[spaceIndex + 1];
                // The move number is the last FEN field, so "... 0 23" gives 23. If parsing fails,
                // TryParse leaves 0, not 1.
                int.TryParse(fen.AsSpan(fen.LastIndexOf(' ') + 1), out moveNumber);

                // Only "b" changes whiteStarted; any other character leaves White to move.
                if (sideToMove.Equals('b')) { whiteStarted = false; }
                //setup board
                startingPosition = FEN.GetPositionFromFEN(fen);
                // A null board means the FEN could not be parsed, and the game is not shown.
                if (startingPosition == null)
                {
                    MessageBox.Show("Invalid FEN position.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                // Cloned so that replaying moves cannot change the shared initial position.
                startingPosition = (byte[])PositionParser.initialPosition.Clone();
            }

            // Normalised move tokens; these make up Game_Var's SplitMoves, which GotoPosition
            // replays one by one.
            GameText = Helpers.ModifyPGNmoves(ThisGameNotation);
            // The same startingPosition array is passed twice.
            CurrentGame = new Game_Var(gameNumber, startingPosition,
                    thisGame.White, thisGame.Black, thisGame.ECO, thisGame.Event, thisGame.Site, startingPosition,
                    GameText, whiteStarted, MoveOffset, thisGame.Result, thisGame.FriendlyHeader, !whiteStarted, moveNumber);

            //decode the game from the notation - CurrentGame is a variable within the form
            await DecodeGame_Var(CurrentGame, startingPosition);

            if (refreshNotationPanel)
            {
                // Decide which moves to search through for navigation
                if (ply != 0)
                {
                    // A ply from the caller overrides any stored match plies.
                    await DisplayGame_Var(ply);
                }
                else
                {
                    // Searches store -1 for no match, so any value of 0 or more is a match ply to
                    // show.
                    if (thisGame.PositionMatchPly >= 0)
                    {
                        await DisplayGame_Var(thisGame.PositionMatchPly);
                    }
                    else
                    {
                        if (thisGame.EndgameMatchPly >= 0)
                        {
                            await DisplayGame_Var(thisGame.EndgameMatchPly);
                        }
                        else
                        {
                            await DisplayGame_Var(0);
                        }
                    }
                }
            }

            // Set only after a game is fully shown, which enables the navigation buttons.
            LoadedGame = true;
        }

        /// <summary>
        /// The parameter hides the CurrentGame property inside this method. Promoted, MoveOffset
        /// and PlyCount are set on a worker thread, but a game with null moves skips the PlyCount
        /// update.
        /// </summary>
        private async Task DecodeGame_Var(Game_Var CurrentGame, byte[] pos)

        {
            await Task.Run(() =>
            {
                Promoted = 0;
                MoveOffset = CurrentGame.MoveOffset;
                if (CurrentGame.SplitMoves.Any(m => m.Contains("Z0"))) // Discard games with null moves
                    return;

                // Allows searching for endgames
                PlyCount = CurrentGame.SplitMoves.Length;
            });
        }

        /// <summary>
        /// The notation must be built first, because GotoPosition highlights one of the labels it
        /// creates.
        /// </summary>
        private async Task DisplayGame_Var(int gotoPly)
        {
            await DisplayNotation();
            await GotoPosition(CurrentGame.StartingPosition, gotoPly, true);
        }

        /// <summary>
        /// Lets other forms open a file here through the same path as the menu.
        /// </summary>
        public async Task SetCurrentFile(string fileName)
        {
            CurrentPGNFile = fileName;
            await OpenPGNFile();
        }

        #endregion

        #region Prepare Notation for Formatted Display
        private async Task ParseNotation()
        {
            await BuildNotationLinks();
        }

        /// <summary>
        /// Turns the notation tokens into labels. It tracks variation depth from parentheses,
        /// comment nesting from braces, and a ply counter for moves; it also makes diagram labels,
        /// attaches glyphs and builds comment labels. It then adds the header and the first batch
        /// of labels to the panel, and may flip the board for "_Black.pgn" files.
        /// </summary>
        private async Task BuildNotationLinks()
        {
            // Diagram numbers, the image map and the label list start empty for each game.
            numDiagrams = 0;
            byte[] pos = new byte[64];
            if (textToImageMap != null) textToImageMap.Clear();
            else textToImageMap = new();
            if (Links != null) Links.Clear();
            else Links = new();

            // Greater than 0 while inside a brace comment; moves are not counted and glyphs are
            // not attached while it is non-zero.
            int commentBits = 0;
            // Counts only move labels, so it equals the ply GotoPosition replays to for each
            // label.
            int ply = 0;
            // Variation depth: increased by a token that starts with '(', and decreased by
            // trailing ')' characters.
            int depth = 0;
            // Set to null after every token so that only a label made for the current token gets
            // coloured.
            LinkLabel linkLabel = new LinkLabel();

            StringBuilder thisComment = new StringBuilder();

            // Splitting on spaces means brackets and braces stay attached to the tokens they
            // touch.
            string[] textBits = ThisGameNotation.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            bool closedCommentAndVariation = false;
            // Main processing loop
            for (int textBitCount = 0; textBitCount < textBits.Length; textBitCount++)
            {
                bool isAnnotationSymbol = false;
                // Handle depth adjustment after closing brackets
                if (closedCommentAndVariation)
                {
                    // A depth drop deferred from the previous token, which had "})" trimmed; one
                    // drop is applied whatever the number of brackets that were trimmed.
                    depth--;
                    
                }
                closedCommentAndVariation = false;

                // For a move token, a space is inserted after a dot that is followed by a letter,
                // so "12.Nf3" becomes "12. Nf3".
                if (isMove(string.Concat(textBits[textBitCount].Where(c => c != '(' && c != ')'))))
                {
                    var pattern = @"\.(?!\s)([a-zA-Z])";
                    var replacement = ". $1";
                    // Perform the replacement
                    textBits[textBitCount] = Regex.Replace(textBits[textBitCount], pattern, replacement);
                }

                // The token as the later steps see it. The glyph and bracket steps may shorten or
                // empty it.
                string testMove = textBits[textBitCount];

                // Remove brackets for further checks
                string strippedMove = testMove.Replace(")", "");

                // Handle annotation symbols
                if (HumanAnnotationSymbols.ContainsKey(strippedMove) && commentBits == 0)
                {
                    // For example, "$1)" adds "!)" to the previous label's text and lowers the
                    // depth by 1. The token is then emptied, so nothing below counts it again.
                    isAnnotationSymbol = true;
                    string symbol = HumanAnnotationSymbols[strippedMove];
                    Links[Links.Count - 1].Text += symbol + testMove.Replace(strippedMove, ""); // Attach symbol to the previous move link
                    HighlightVariations(Links[Links.Count - 1], depth);//colour it: only needs after, because already known depth from main line display
                    // Decrease depth for any closing brackets
                    depth -= testMove.Count(m => m == ')');
                    testMove = string.Empty;
                }
                // Handle outer brackets
                else if (testMove.Length > 0 && testMove[0] == '(' && commentBits == 0)
                {
                    // A token such as "((e4" raises the depth by one, not two.
                    depth++;
                }

                // Handle comments
                if (testMove.Contains('{'))
                {
                    // A token holding a whole comment, such as "{text}", raises the count here and
                    // lowers it again further down in the same pass.
                    commentBits++;
                }

                // Finds closing parentheses that come straight after a closing brace at the end of
                // the token.
                var match = Regex.Match(testMove, @"\}(?<roundBrackets>\)+)$");
                if (match.Success)
                {
                    int roundBracketsCount = match.Groups["roundBrackets"].Value.Length;
                    //correct bracket depth after comment end processed
                    if (Links.Count > 0)
                    {
                        // The parentheses are cut off so the comment text does not include them,
                        // and the depth drop is left for the next token.
                        testMove = testMove[..^roundBracketsCount];
                        closedCommentAndVariation = true;
                    }
                }

                // Either the "[#]" marker or the U+0004 character in a token makes a diagram of
                // the position reached so far.
                if (testMove.Contains("[#]") || testMove.Contains('\x0004'))
                {
                    // updatePosition false returns the position after ply moves without changing
                    // the board or CurrentPly.
                    pos = await GotoPosition(CurrentGame.StartingPosition, ply, false);
                    numDiagrams++;
                    bool blkPerspective = false;
                    // Diagrams from "_Black.pgn" files start from Black's side.
                    if (CurrentPGNFile != null)
                        blkPerspective = CurrentPGNFile.IndexOf("_Black.pgn", StringComparison.OrdinalIgnoreCase) != -1;
                    string linkText = "Diagram " + numDiagrams.ToString();
                    Bitmap image = Helpers.GetImage(pos, blkPerspective);
                    var linkDiagram = new LinkLabel
                    {
                        Image = image,
                        Name = linkText,
                        Tag = linkText,
                        Cursor = Cursors.Hand,
                        Visible = true,
                        LinkColor = ColorTranslator.FromHtml("#A8D5BA"),
                        AutoSize = false,
                        Size = new Size(202, 202),
                        Margin = new Padding(190, 20, 190, 20)
                    };

                    // Keeps each diagram's position and orientation by name, so that a click can
                    // redraw it flipped.
                    textToImageMap[linkText] = new ImageInfo(pos, blkPerspective);
                    var imageInfo = textToImageMap[linkText];
                    var picDiagram = new PictureBox
                    {
                        Image = Helpers.GetImage(imageInfo.Position, imageInfo.BlackPerspective),
                        Name = linkDiagram.Name,
                        Text = linkDiagram.Name,
                        Tag = linkDiagram.Name,
                        Width = 202,
                        Height = 202
                    };
                    linkDiagram.Controls.Add(picDiagram);

                    // Clicking a diagram flips its stored orientation and redraws it. This happens
                    // only when the diagram's label is already in the panel.
                    picDiagram.Click += (object sender, EventArgs e) =>
                    {
                        if (textToImageMap.ContainsKey(linkDiagram.Name))
                        {
                            if (pnlNotation.Controls.OfType<LinkLabel>().FirstOrDefault(ll => ll.Name == ((PictureBox)sender).Name) != null)
                            {
                                ImageInfo imageInfo = textToImageMap[linkDiagram.Name];
                                imageInfo.BlackPerspective = !imageInfo.BlackPerspective;

                                Bitmap image = Helpers.GetImage(imageInfo.Position, imageInfo.BlackPerspective);
                                picDiagram.Image = image;
                            }
                        }
                    };

                    Links.Add(linkDiagram);

                    // Clean the notation
                    testMove = testMove.Replace("[#]", "").Replace("\x0004","");
                }
                else
                {
                    // Handle moves
                    if (commentBits == 0)
                    {
                        // Only tokens outside comments can become moves. Castling is accepted
                        // whenever "O-O" appears, even with extra characters.
                        if (isMove(Helpers.CleanPgnMove(testMove)) || testMove.Contains("O-O"))
                        {
                            ply++; // Track moves by ply

                            // Heuristic for move numbers: if the previous token is a move number (for example, "1." or "3."), combine it with the testMove
                            if (textBitCount > 0 && isMoveNumber(textBits[textBitCount - 1].Replace("(", "")))
                            {
                                // A preceding move number such as "12." or "12..." is joined to
                                // the move, so the label reads "12. Nf3".
                                testMove = textBits[textBitCount - 1] + " " + testMove;
                            }

                            // The integer Tag is what SaveUserSettings and GotoPosition read back
                            // to find the ply of a label.
                            linkLabel = new LinkLabel
                            {
                                Text = testMove,
                                Tag = ply,
                                Visible = true,
                                AutoSize = true,
                                LinkBehavior = LinkBehavior.NeverUnderline,
                                TextAlign = ContentAlignment.TopLeft,
                                Margin = new Padding(0, 0, 0, 0),
                                Padding = new Padding(2, 0, 2, 4)
                            };
                            linkLabel.Font = new Font("Segoe UI", 11, FontStyle.Regular);
                            // Keys pressed while a label has focus are passed on to the form's
                            // KeyDown handler.
                            linkLabel.PreviewKeyDown += (s, e) =>
                            {
                                this.OnKeyDown(new KeyEventArgs(e.KeyData));
                            };

                            // Clicking a move replays the game to that label's ply. The call is
                            // not awaited.
                            linkLabel.LinkClicked += (sender, e) =>
                            {
                                var clickedPly = int.Parse(((LinkLabel)sender).Tag.ToString());
                                GotoPosition(CurrentGame.StartingPosition, clickedPly);
                            };

                            Links.Add(linkLabel);
                        }
                    }
                }

                // Highlight variations
                if (!isAnnotationSymbol) HighlightVariations(linkLabel, depth); //linkLabel can be null until text is published
                // HighlightVariations ignores a null label, so tokens that made no label are not
                // coloured.
                linkLabel = null;

                // Handle comment bits
                if (commentBits > 0)
                {
                    // Replace acts on the whole builder, so every brace collected so far is
                    // removed; a space separates the words.
                    thisComment.Append(testMove).Replace("{", "").Replace("}", "").Append(' ');
                }
                // Handle comment end
                if (testMove.Contains('}'))
                {
                    // Lowers the comment count in the same pass in which the closing brace is
                    // seen.
                    commentBits--;
                }

                // Trailing parentheses outside comments end variations. Emptied glyph tokens are
                // skipped because their length is 0.
                if (commentBits == 0 && testMove.Length > 0)
                {
                    var lastChar = testMove[testMove.Length - 1];
                    if (lastChar == ')')
                    {
                        // Decrease depth for closing brackets at the end of the move
                        depth -= Helpers.CountClosingBrackets(testMove);// Decrement by the number of trailing ')'
                    }
                }

                // Handle comment processing
                if (testMove.Contains('}') && commentBits == 0)
                {
                    // A comment is complete once its closing brace brings the count back to 0.
                    string commentText = thisComment.ToString();
                    bool isHidden = false;
                    // Comments holding these commands are dropped and not displayed.
                    if (commentText.IndexOf("%evp", StringComparison.OrdinalIgnoreCase) != -1 ||
                        commentText.IndexOf("%mdl", StringComparison.OrdinalIgnoreCase) != -1 ||
                        commentText.IndexOf("%emt", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        //non-displayble comment in PGN
                        isHidden = true;
                    }
                    if (!isHidden)
                    {
                        //PGN cannot have open bracket/close bracket at end of comment, so clean it up
                        if (commentText.Length > 0 && commentText[0] == '(') commentText = commentText[1..];
                        // Brackets around a comment are removed. For example, "(a strong idea) "
                        // loses its "(" first, the second test sees a trailing space, and the
                        // third removes ") ", leaving "a strong idea".
                        if (commentText.Length > 0 && commentText[commentText.Length - 1] == ')') commentText = commentText[..^1];
                        if (commentText.EndsWith(") ")) commentText = commentText[..^2];

                        // Create a label for the comment with comment styling (italic)
                        linkLabel = new LinkLabel()
                        {
                            Text = commentText,
                            AutoSize = true,
                            Tag = (isAnnotationSymbol ? "Annotation" : ""),
                            Visible = true,
                            LinkBehavior = LinkBehavior.NeverUnderline,
                            Margin = new Padding(20, 0, 20, 0),
                            Padding = new Padding(8, 0, 8, 10)

                        };

                        linkLabel.Font = new Font("Segoe UI", 11, FontStyle.Italic);

                        // Comment labels are coloured by depth only when some label came before
                        // them.
                        Links.Add(linkLabel);
                        if (Links.Count > 1) //Main line already labelled
                        {
                            HighlightVariations(linkLabel, depth);
                        }
                        linkLabel = null;
                    }
                    thisComment.Clear();
                }
            }

            //Finally, replace piece letters in move links with piece symbols
            var linkLabels = Links.Where(l => int.TryParse(l.Tag.ToString(), out _));
            // Only move labels, which have integer tags, get figurines, so comments keep their
            // letters.
            foreach (LinkLabel l in linkLabels)
            {
                ReplaceChessPieces(l);
            }

            //Tidy up
            if (Links.Count > 0 && Links[0].Tag.ToString() == string.Empty)//Start of game, therefore White to play
            {
                // A comment label at the very start is shown in the main-line colour.
                Links[0].LinkColor = MainLineColor;
            }

            pnlNotation.Margin = new Padding(10);
            pnlNotation.Padding = new Padding(8, 0, 8, 20);
            // The old game's labels leave the panel before the new header and the first batch go
            // in.
            pnlNotation.Controls.Clear();

            // Add the result at the end
            Links.Add(new LinkLabel // Result at end of game
            {
                Text = CurrentGame.Result,
                Tag = "",
                LinkColor = Color.White,
                VisitedLinkColor = Color.White,
                DisabledLinkColor = Color.White,
                ActiveLinkColor = Color.White,
                LinkBehavior = LinkBehavior.NeverUnderline,
                Height = 50,
                Margin = new Padding(0),
                Padding = new Padding(0),
            });

            //add game header
            pnlNotation.Controls.Add(new LinkLabel()
            {
                Text = CurrentGame.FriendlyHeader,
                Width = pnlNotation.Width - 20,
                Height = 40,
                Padding = new Padding(10),
                Font = new Font("Segoe UI", 12, FontStyle.Regular),
                LinkColor = Color.Yellow,
                VisitedLinkColor = Color.Yellow,
                DisabledLinkColor = Color.Yellow,
                ActiveLinkColor = Color.Yellow,
                LinkBehavior = LinkBehavior.NeverUnderline,
                Visible = true,
            });

            // Called on the UI thread, which also reads and sets the panel's scroll position.
            ShowNextBatchOfMoves();

            //Flip Image?
            byte wasFlipped = Flipped;
            // Only "_Black.pgn" files set the board to flipped; for other files it stays as it
            // was. It is repainted only if it changed.
            if (CurrentPGNFile.IndexOf("_Black.pgn", StringComparison.OrdinalIgnoreCase) != -1) Flipped = 1;
            if (wasFlipped != Flipped) await RefreshBoard();

        }

        /// <summary>
        /// Adds the next block of up to take labels from Links to the panel. With 1230 labels and
        /// take 500, the first two calls add labels 0 to 499 and 500 to 999, and later calls add
        /// from 1000 onward. With fewer than 500 labels, all are added at once and LastShownPly
        /// becomes 500.
        /// </summary>
        private void ShowNextBatchOfMoves(bool whileNavigationThroughMoves = false)
        {
            // The scroll position is read before adding labels, because adding them can move it.
            int oldScrollPosition = pnlNotation.VerticalScroll.Value;
            var totalLinks = Links.Count;
            // Integer division counts only full batches, so 1230 labels gives 2.
            var totalBatches = Links.Count/take;
            if (countBatches < totalBatches)
            {
                // Invoke runs the addition on the UI thread, or synchronously when this call is
                // already on it.
                var batch = Links.Skip(skip).Take(take).ToArray();
                this.Invoke(new Action(() =>
                {
                    pnlNotation.SuspendLayout();
                    pnlNotation.Controls.AddRange(batch);
                    pnlNotation.ResumeLayout();
                }));
                skip += take;
                countBatches++;
                // Marks the first index in Links that has not been added yet.
                LastShownPly = skip;
            }
            else
            {
                // The remainder after the full batches; LastShownPly is set one full batch past
                // it.
                var batch = Links.Skip(take * countBatches).Take(take).ToArray();
                this.Invoke(new Action(() =>
                {
                    pnlNotation.SuspendLayout();
                    pnlNotation.Controls.AddRange(batch);
                    pnlNotation.ResumeLayout();
                }));
                LastShownPly = take * countBatches + take;

            }
            // Loading more while scrolling keeps the user's position. Loading more while
            // navigating moves down 400 pixels, stopping at the maximum.
            if (!whileNavigationThroughMoves) pnlNotation.VerticalScroll.Value = oldScrollPosition; 
            else
            {
                if (pnlNotation.VerticalScroll.Value + 400 <= pnlNotation.VerticalScroll.Maximum)
                {
                    pnlNotation.VerticalScroll.Value += 400;
                }
                else
                {
                    pnlNotation.VerticalScroll.Value = pnlNotation.VerticalScroll.Maximum;
                }
            }
        }

        /// <summary>
        /// Matches one SAN move, optionally prefixed by "12." or "12...". For example, "Nf3",
        /// "exd5", "e8=Q+", "12. Nf3" and "O-O-O#" match, while "Nf3!" and "12." do not.
        /// </summary>
        private bool isMove(string testMove)
        {
            // Pattern to match chess moves (SAN) - do not ignore numbers
            var movePattern = @"^(?:\d+\.\.\.\s?)?(?:\d+\.\s?)?(?:[PNBRQK]?[a-h]?[1-8]?(x)?[a-h][1-8](=[NBRQ])?|O-O(-O)?)([+#]?)$" ;
            return Regex.IsMatch(testMove, movePattern);
        }

        /// <summary>
        /// Matches a bare move number, such as "12.", "12..." or "12. ".
        /// </summary>
        private bool isMoveNumber(string testMoveNumber)
        {
            // Pattern to match move numbers (whole numbers followed by a dot)
            var moveNumberPattern = @"^\d+\.(?:\.\.)?\s?$";
            return Regex.IsMatch(testMoveNumber, moveNumberPattern);
        }

        /// <summary>
        /// For example, setCharAt("abc", 1, 'x') returns "axc". An index past the end returns the
        /// string unchanged.
        /// </summary>
        public string setCharAt(string str, int index, char ichar
        )
        {
            if (index > str.Length - 1)
            {
                return str;
            }
            else
            {
                return str[..index] + ichar + str[(index + 1)..];
            }
        }

        /// <summary>
        /// Maps each Piece value to one character: a backquote for empty, 'a' for wK up to 'l' for
        /// bK in this order, and '\0' for anything else.
        /// </summary>
        public char GetPieceChar(int iPiece)
        {
            switch (iPiece)
            {
                case ((int)Piece.empty):
                    return '`';
                case ((int)Piece.wK):
                    return 'a';
                case ((int)Piece.wQ):
                    return 'b';
                case ((int)Piece.wR):
                    return 'c';
                case ((int)Piece.wB):
                    return 'd';
                case ((int)Piece.wN):
                    return 'e';
                case ((int)Piece.wP):
                    return 'f';
                case ((int)Piece.bP):
                    return 'g';
                case ((int)Piece.bN):
                    return 'h';
                case ((int)Piece.bB):
                    return 'i';
                case ((int)Piece.bR):
                    return 'j';
                case ((int)Piece.bQ):
                    return 'k';
                case ((int)Piece.bK):
                    return 'l';
            }
            return '\0';
        }
        /// <summary>
        /// Returns the index just past the variation that starts at startIndex, or just before the
        /// variation that ends there. Each token with '(' counts once and each ')' counts
        /// separately when going forward, and the reverse when going back. For tokens "", "e4",
        /// "(d4", "d5)", "e5", start 2 gives 4 and start 3 going back gives 1.
        /// </summary>
        private int SkipVariation(string[] moves, int startIndex, int direction = 1)
        {
            int unmatchedParenthesesCount = 0;
            int i = startIndex;

            // Without a balancing bracket, the loop runs out and returns moves.Length going
            // forward, or 0 going back.
            if (direction == 1)  // Moving forward
            {
                for (; i < moves.Length; i++)
                {
                    var move = moves[i];
                    if (move.Contains('('))
                        unmatchedParenthesesCount++;
                    if (move.Contains(')'))
                        unmatchedParenthesesCount -= move.Count(m => m == ')');

                    // A token with no brackets returns startIndex + 1 at once.
                    if (unmatchedParenthesesCount == 0)
                        return i+1;
                }
            }
            else  // Moving backward
            {
                for (; i > 0; i--)
                {
                    var move = moves[i];
                    if (move.Contains('('))
                        unmatchedParenthesesCount -= move.Count(m => m == '(');
                    if (move.Contains(')'))
                        unmatchedParenthesesCount++;

                    if (unmatchedParenthesesCount == 0)
                        return i-1;
                }
            }

            return i;  // Return the position after/before the variation
        }


        #endregion

        #region Local navigation event handlers
        /// <summary>
        /// Moves forward one move on the current line, jumping past any variations in the way. The
        /// "" put in front makes moves[k] the token of ply k. With tokens e4, (d4, d5), e5 at ply
        /// 1, ply 2 opens a variation, SkipVariation returns 4, and the board shows the position
        /// after e5.
        /// </summary>
        private async Task MoveNext()
        {
            var splitMoves = CurrentGame.SplitMoves;
            if (CurrentPly < splitMoves.Length)
            {
                // Create a list from the array
                var movesList = new List<string>(splitMoves);
                // Insert the value at the beginning
                movesList.Insert(0, "");
                // Convert the list back to an array if necessary
                var moves = movesList.ToArray();

                // When the current token closes a variation, the line has ended and the board
                // stays where it is.
                if (!moves[CurrentPly].Contains(')')) //not last move before end of line
                {
                    int nextPly = CurrentPly + 1;
                    if (nextPly < moves.Length)
                    {
                        // Skip any variations
                        while (nextPly < moves.Length && moves[nextPly].Contains('('))
                        {
                            nextPly = SkipVariation(moves, nextPly);
                        }

                        // Move to the next available move
                        if (nextPly < moves.Length)
                        {
                            await GotoPosition(CurrentGame.StartingPosition, nextPly);
                        }
                    }
                }
            }
        }

        private async Task MoveNextNested()
        {
            var splitMoves = CurrentGame.SplitMoves;
            if (CurrentPly < splitMoves.Length)
            {
                // Steps one token, whatever it is, so it enters variations instead of skipping
                // them.
                await GotoPosition(CurrentGame.StartingPosition, CurrentPly + 1);
            }
        }

        /// <summary>
        /// Moves back one move on the current line, jumping over variations that end just before
        /// it. With tokens e4, (d4, d5), e5 at ply 4, ply 3 ends a variation and SkipVariation
        /// going back lands on ply 1. At a token that opens a variation it does nothing.
        /// </summary>
        private async Task MoveBack()
        {
            if (CurrentPly > 0)
            {
                // Create a list from the array
                var movesList = new List<string>(CurrentGame.SplitMoves);
                    // Insert the value at the beginning
                    movesList.Insert(0, "");
                    
                    // Convert the list back to an array if necessary
                    var moves = movesList.ToArray();
                if (!moves[CurrentPly].Contains('('))//picMoveBack case
                {
                  
                    int prevPly = CurrentPly - 1;
                    if (prevPly >= 0)
                    {
                        // Skip any variations
                        while (prevPly >= 0 && moves[prevPly].Contains(')'))
                        {
                            prevPly = SkipVariation(moves, prevPly, -1);  // Move backward
                        }

                        // Move to the previous available move
                        if (prevPly >= 0)
                        {
                            await GotoPosition(CurrentGame.StartingPosition, prevPly);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Steps back one token, even into a variation that has just ended.
        /// </summary>
        private async Task MoveBackNested()
        {
            if (CurrentPly > 0)
            {
                await GotoPosition(CurrentGame.StartingPosition, CurrentPly - 1);
            }
        }

        //Returns an updated position after positioning at desired ply
        public async Task<byte[]> GotoPosition(byte[] initialPositionOrSetup, int newply, bool updatePosition = true) //even ply numbers for Black positions in Notation Panel
        {
            // Always replays from the start position, so the cost grows with the ply. An
            // out-of-range ply returns a clone of the start position and leaves the board
            // unchanged.
            if (newply >= 0 && newply <= CurrentGame.SplitMoves.Length)
            {
                // onMove is 0 (Side.white) when WhiteMove is true, which is when White moves first.
                byte onMove = (byte)(CurrentGame.WhiteMove ? Side.white : Side.black);
                // A fresh parser, so no state from an earlier replay carries over.
                PositionParser positionParser = new PositionParser();
                positionParser.InitPositionInfo(initialPositionOrSetup, ref positionParser.LastPosition, ref positionParser.ParentPosition, ref positionParser.posStack, onMove);
                GamePosition CurrentPosition = new GamePosition
                {
                    Position = initialPositionOrSetup,
                    onMove = onMove,
                    move = ""
                };

                // The shared PiecesCount is refilled for this replay, so it must not be in use by
                // a running scan.
                for (int piece = 1; piece <= 12; piece++)
                    PiecesCount[piece - 1] = (byte)initialPositionOrSetup.Where(p => p == piece).Count();
                var removedPos = new Stack<byte[]>();
                bool HasError = false;
                bool noCapOrPawn = false;
                // This refers to the same array as PiecesCount, not a copy.
                byte[] searchedPositionPiecesCount = PiecesCount;
                int from = 1000;
                int to = 1000;
                // Every token up to newply is applied, including tokens inside variations; the
                // parser works out what each bracket means.
                for (int ply = 0; ply < newply; ply++)
                {
                    var move = CurrentGame.SplitMoves[ply];
                    CurrentPosition = positionParser.GetCurrentPosition(move, ref HasError, ref PiecesCount, searchedPositionPiecesCount, ref from, ref to, ref removedPos, noCapOrPawn);
                }

                // At ply 0 no move is applied, so both stay 1000, which OnPaint treats as no
                // highlight.
                MoveSource = from;
                MoveDest = to;

                if (updatePosition)
                {
                    // Find Position later searches for a clone of this position.
                    CurrentGame.GamePosition = (byte[])CurrentPosition.Position.Clone();
                    await UpdateBoardPosition(CurrentPosition.Position, CurrentPosition.onMove == (byte)Side.white);
                    // CurrentPly changes only after the board has been updated.
                    CurrentPly = newply;

                    this.Invoke(new Action(() =>
                    {
                        if (Links != null)
                        {
                            // The label painted ObmeToBlue is the previous current move; it goes
                            // back to teal before the new one is marked.
                            LinkLabel prevlinkLabel = Links.Where(l => l.BackColor == ObmeToBlue).FirstOrDefault();
                            if (prevlinkLabel != null) prevlinkLabel.BackColor = Color.Teal;
                            if (newply > 0)
                            {
                                // The ply's label is the (newply - 1)th label with an integer Tag,
                                // counting from 0.
                                LinkLabel linkLabel = Links.Where(l => int.TryParse(l.Tag.ToString(), out int pl))
                                        .ElementAt(newply - 1);

                                //If navigating backwards where Moves only shown up to LastShownPly, auto-show more has to happen here for new ply on screen controls to show up
                                while (Links.IndexOf(linkLabel) >= LastShownPly) ShowNextBatchOfMoves(true);

                                if (linkLabel != null)
                                {
                                    // Update the highlight to the current ply
                                    linkLabel.BackColor = ObmeToBlue;
                                    // The panel scrolls so that the current move label is in view.
                                    pnlNotation.ScrollControlIntoView(linkLabel);
                                }
                            }
                        }
                    }));
                }
                // The parser's array is returned and is also the array that Position points to.
                return CurrentPosition.Position;
            }
            // An out-of-range ply gets a copy, so callers cannot change the start position through
            // it.
            return (byte[])initialPositionOrSetup.Clone();
        }
        #endregion

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // From here on, OnResize lays the form out again.
            isInitialised = true;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (!isInitialised) return;

            SetFormLayout();
            Invalidate();
        }

        /// <summary>
        /// Board size comes first because every other step uses boardSize. The notation panel comes
        /// before the file label, which copies its width, and the grid comes before its buttons.
        /// </summary>
        private void SetFormLayout()
        {
            CalculateBoardSize();
            ResizeMoveNavigationPanel();
            ResizeNotationPanel();
            ResizeFileLabel();
            ResizeGrid();
            RepositionInfoLabel();
            RepositionCoordinateLabel();
            RepositionGridButtons();
        }

        /// <summary>
        /// The board is the smaller of the client width minus 500 and the client height minus 400.
        /// For a client of 1600 by 1000, that is min(1100, 600) = 600, and squareSize = 75.
        /// </summary>
        private void CalculateBoardSize()
        {
            int widthAllowance = this.ClientSize.Width - 500; // Allocate horizontal space for notation panel
            int heightAllowance = this.ClientSize.Height - 400; // Allocate vertical space for buttons
            boardSize = Math.Min(widthAllowance, heightAllowance);
            squareSize = boardSize / 8;
        }

        private void ResizeMoveNavigationPanel()
        {
            pnlMoveNavigation.Width = 250; // Fixed width of 250 pixels
            pnlMoveNavigation.AutoSize = true;
            // Dynamically calculate the panel position
            int panelX = BoardX + (boardSize - pnlMoveNavigation.Width) / 2; // Centered horizontally
            // With boardSize 600, the panel's top-left corner is at y = 48 + 600 + 4 = 652, and
            // its x is centred under the board.
            int panelY = BoardY + boardSize + 4; // Below the board with some padding

            // Update the panel location based on the new form size
            pnlMoveNavigation.Location = new Point(panelX, panelY);
        }

        private void ResizeNotationPanel()
        {
            // With client width 1600 and board 600, the panel is 923 pixels wide from x = 652,
            // leaving 25 pixels on the right.
            pnlNotation.Width = this.ClientSize.Width - boardSize - 77;
            pnlNotation.Height = boardSize; //align notation panel with board panel
            pnlNotation.WrapContents = true;
            // The panel starts 20 pixels right of the board, level with its top.
            pnlNotation.Location = new Point(boardSize + BoardX + 20, BoardY);
        }

        private void ResizeFileLabel()
        {
            // Dynamically calculate the panel position
            lblCurrentFile.Width = pnlNotation.Width;
            lblCurrentFile.Height = 31;
            lblCurrentFile.Location = new Point(pnlNotation.Left, BoardY + boardSize + 10);
        }


        private void ResizeGrid()
        {
            ResizeDataGridColumns();

            // Dynamically calculate the panel position
            dgvGames.Width = this.ClientSize.Width - 60; // Adjust width
            // Together with the next line, this puts the grid's top at boardSize + 90 whatever the
            // navigation panel's height, which is 42 pixels below the board's lower edge.
            dgvGames.Height = this.ClientSize.Height - boardSize - pnlMoveNavigation.Height - 50; // Adjust height
            dgvGames.Location = new Point(BoardX, this.ClientSize.Height - dgvGames.Height - pnlMoveNavigation.Height + 40); // Position below the move navigation panel
        }

        private void RepositionInfoLabel()
        {
            // Dynamically calculate the panel position
            lblInfo.Width = this.ClientSize.Width - pnlNotation.Width - 50;
            // The info label sits 50 pixels above the bottom of the client area.
            lblInfo.Location = new Point(BoardX, this.ClientSize.Height - 50);
        }

        private void RepositionCoordinateLabel()
        {
            // Reposition the label below the board
            int panelX = -8; // Slight offset to the left
            int panelY = 5; // Slight offset below the board
            // The label sits about half a square in from the board's left edge and 5 pixels below
            // the board, under the bottom-left square. That square is a1, or h8 when flipped.
            lblCoordinate.Location = new Point(BoardX + (squareSize/2) + panelX, BoardY + boardSize + panelY);

            // Ensure the label updates based on the current board orientation
            lblCoordinate.Text = (Flipped == 0) ? "a1" : "h8";
        }

        private void RepositionGridButtons()
        {
            // Reposition Stop button
            btnStop.Width = 100;
            btnStop.Height = 30;
            // Buttons are placed from the grid's right edge: Stop at -450, Clear at -340, Bottom
            // at -230 and Top at -100. With the widths used, this leaves 10-pixel gaps.
            btnStop.Location = new Point(dgvGames.Right - 450, dgvGames.Bottom + 5);

            btnClearFilter.Width = 100;
            btnClearFilter.Height = 30;
            btnClearFilter.Location = new Point(dgvGames.Right - 340, dgvGames.Bottom + 5);

            btnMoveToBottom.Width = 120;
            btnMoveToBottom.Height = 30;
            btnMoveToBottom.Location = new Point(dgvGames.Right - 230, dgvGames.Bottom + 5);

            btnMoveToTop.Width = 100;
            btnMoveToTop.Height = 30;
            btnMoveToTop.Location = new Point(dgvGames.Right - 100, dgvGames.Bottom + 5);
        }

        #region Position Board
        private async Task UpdateBoardPosition(byte[] position, bool WhiteToMove)
        {
            // Position now refers to the given array, which the next paint draws.
            Position = position;
            //Redraw board
            await RefreshBoard();
        }

        /// <summary>
        /// Replays every token of the game, variations included.
        /// </summary>
        public async Task GoToEnd()
        {
            await GotoPosition(CurrentGame.StartingPosition, CurrentGame.SplitMoves.Length, true);
        }
        #endregion

        #region Game Loading Methods

        /// <summary>
        /// Reads the match plies from the bound row, which may belong to a searched copy rather
        /// than Games. A position match is preferred, then an endgame match, then 0. With 0,
        /// GetGameData falls back to the match columns stored in Games.
        /// </summary>
        private async Task LoadGameFromRow(DataGridViewRow row)
        {
            // Access the entire row's data using DataRowView
            if (row.DataBoundItem is DataRowView dataRowView)
            {
                DataRow dataRow = dataRowView.Row;

                // Retrieve GameNumber from the dgv
                int gameNumber = Convert.ToInt32(dataRow["GameNumber"]);
                // Check if the game contains a position match ply - if so go to ply in LoadGame, otherwise matched endgame ply, otherwise 0
                int matchPosPly = int.Parse(dataRow["PositionMatchPly"].ToString());
                // Both columns hold -1 when there is no match, so only values above 0 are passed
                // on.
                int matchEndgamePly = int.Parse(dataRow["EndgameMatchPly"].ToString());
                await LoadGame(gameNumber, true, matchPosPly>0 ? matchPosPly : matchEndgamePly>0 ? matchEndgamePly : 0);
            }
        }

        private void dgvGames_MouseDown(object sender, MouseEventArgs e) //disabled
        {
            var hitTestInfo = dgvGames.HitTest(e.X, e.Y);
            int rowIndex = hitTestInfo.RowIndex;
        }
        #endregion

        /// <summary>
        /// Shows an error when no game is loaded and returns whether one is.
        /// </summary>
        private bool CheckLoadedGame()
        {
            if (!LoadedGame)
                MessageBox.Show("Please load a game first.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return LoadedGame;
        }

        /// <summary>
        /// Each navigation handler returns at once while busy and shows an error when no game is
        /// loaded.
        /// </summary>
        private async Task picGotoStart_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (CheckLoadedGame())
                await GotoPosition(CurrentGame.StartingPosition, 0);
        }

        private async Task picMoveBack_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (CheckLoadedGame())
            {
                await MoveBack();
            }
        }

        private async Task picMoveBackNested_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (CheckLoadedGame())
                await MoveBackNested();
        }

        private async Task picMoveNextNested_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (CheckLoadedGame())
                await MoveNextNested();
        }

        private async Task picMoveNext_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (CheckLoadedGame())
            {
                await MoveNext();
            }
        }

        public async Task picGotoEnd_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (CheckLoadedGame())
                await GoToEnd();
        }

        /// <summary>
        /// Rotating needs no loaded game; it toggles Flipped between 0 and 1 and repaints.
        /// </summary>
        public async Task picFlipBoard_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            Flipped = (byte)(1-Flipped);
            await RefreshBoard();
        }

        /// <summary>
        /// For a file that exists, the filter is reset and then the games are loaded. For a missing
        /// file, the path is removed from the in-memory recent list and CurrentPGNFile is cleared.
        /// </summary>
        private async Task OpenPGNFile()
        {
            if (isBusy) return;
            if (File.Exists(CurrentPGNFile))
            {
                // While FilteredView is still null, as on first open, this call does nothing.
                await btnClearFilter_Click(new object(), new EventArgs());
                await BindGamesList();
            }
            else
            {
                //Remove file name from library
                MessageBox.Show("File does not exist. Please try another file.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (Properties.Settings.Default.RecentFiles != null && Properties.Settings.Default.RecentFiles.Count > 0)
                {
                    // The menu items are not rebuilt here, so the removed path still appears until
                    // UpdateRecentFilesMenu runs again.
                    Properties.Settings.Default.RecentFiles.Remove(CurrentPGNFile);
                    CurrentPGNFile = string.Empty;
                }
            }
            lblCurrentFile.Text = CurrentPGNFile;
        }
        /// <summary>
        /// Only .pgn files are offered; cancelling changes nothing.
        /// </summary>
        private async Task menuGameForm_File_OpenPGN_Click() // Handler for "Open" menu item
        {
            if (isBusy) return;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "PGN files (*.pgn)|*.pgn";

                // Show the dialog and check if the user selected a file
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    CurrentPGNFile = ofd.FileName;
                    await OpenPGNFile();
                }
            }
        }

        /// <summary>
        /// Clears all filter fields and searches every game for the position now on the board. The
        /// search depth is set from CurrentPly: at ply 20 without pruning it replays up to ply 31.
        /// SearchedPosition is true only for this run, so no endgame search joins it.
        /// </summary>
        private async Task menuPosition_FindPosition_Click()
        {
            if (isBusy) return;
            if (Games.Rows.Count > 0)
            {
                try
                {
                    // Disable menus for the duration of the action
                    this.EnableDisableControls(true);

                    // clear any defined filter fields
                    FilterGamesForm.PreviousWhite = "";
                    FilterGamesForm.PreviousBlack = "";
                    FilterGamesForm.PreviousIgnoreColours = false;
                    FilterGamesForm.PreviousEvent = "";
                    FilterGamesForm.PreviousSite = "";
                    FilterGamesForm.PreviousAnnotator = "";
                    FilterGamesForm.PreviousEloWMin = "";
                    FilterGamesForm.PreviousEloWMax = "";
                    FilterGamesForm.PreviousEloBMin = "";
                    FilterGamesForm.PreviousEloBMax = "";
                    FilterGamesForm.PreviousYear = "";
                    FilterGamesForm.PreviousComplexityMin = 0;
                    FilterGamesForm.PreviousComplexityMax = 4000;
                    FilterGamesForm.PreviousCommentsMin = 0;
                    FilterGamesForm.PreviousCommentsMax = 500;
                    FilterGamesForm.PreviousECO = "";
                    FilterGamesForm.PreviousWhiteWin = true;
                    FilterGamesForm.PreviousBlackWin = true;
                    FilterGamesForm.PreviousDraw = true;
                    FilterGamesForm.PreviousIncomplete = true;

                    //do search
                    FilterGamesForm.PreviousSearchedPosition = (byte[])CurrentGame.GamePosition.Clone();
                    // The endgame index is ignored while this is true.
                    SearchedPosition = true;
                    // A shallow search, from 6 to 12 plies past the current ply.
                    FromSetupPosition = false;
                    await UpdateList();
                    // Cleared after the search, so later filters may use the endgame index again.
                    SearchedPosition = false;
                }

                finally
                {
                    this.EnableDisableControls(false);
                }
            }
            else
            {
                MessageBox.Show("Please load a game first.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void menuPosition_AddToRepertoire_Click(object sender, EventArgs e)
        {
            AddPositionToRepertoire();
        }

        private void menuRepertoire_openSpider_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            // The other form is modal, so this form waits until it closes.
            SpiderForm = new frmMain();
            SpiderForm.ShowDialog();
        }

        /// <summary>
        /// Passes the board's position and the open repertoire file to the manage dialog, which is
        /// modal.
        /// </summary>
        private void menuRepertoire_ManageRepertoireFile_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (RepertoireFileName != null)
            {
                ManageRepertoireForm = new ManageRepertoire(Position, RepertoireFileName);
                ManageRepertoireForm.ShowDialog();
            }
            else
            {
                MessageBox.Show("Please open a Repertoire file first.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Called three ways: from the menu with no name, which shows a file dialog; from Create
        /// with a new path; and from Open and Manage with Manage true, which opens the manage
        /// dialog instead of the confirmation message.
        /// </summary>
        private void menuRepertoire_OpenRepertoireFile_Click(object sender, EventArgs e, string fileName = "", bool Manage = false)
        {
            if (isBusy) return;
            if (fileName == "")
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = "Text files (*.txt)|*.txt";

                    // Show the dialog and check if the user selected a file
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        //set flag on to add new positions into this file
                        RepertoireFileName = ofd.FileName;
                        if (!Manage)
                        {
                            MessageBox.Show($"You can now edit the positions in the selected file.",
                                        "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            menuRepertoire_ManageRepertoireFile_Click(sender, e);
                        }
                    }
                }
            }
            else
            {
                RepertoireFileName = fileName;
                MessageBox.Show($"You can now edit the positions in the selected file.",
                                    "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Adds the board's position to the open repertoire file through a temporary
        /// ManageRepertoire instance.
        /// </summary>
        private void AddPositionToRepertoire()
        {
            if (isBusy) return;
            if (RepertoireFileName != null)
            {
                ManageRepertoire manageRep = new ManageRepertoire();// Create a temporary instance
                manageRep.AddGamePositionToRepertoire(Position, RepertoireFileName);
            }
            else
            {
                MessageBox.Show("Please open a Repertoire file first.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void menuHelp_Help_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            // The help file path is relative.
            Help.ShowHelp(this, @"Help\ChessSpider!.pdf");
        }

        private void menuHelp_About_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            MessageBox.Show("ChessSpider! 4.0 - ©2025- chess-site.example.\r\n\r\nThank you for using this program!\r\n\r\nYou might also like https://www.chess-site.example.",
                "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Loads the game in the next grid row. The last row, or no current row, shows a message
        /// instead.
        /// </summary>
        private async Task menuGame_LoadNextGame_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            int currentIndex = dgvGames.CurrentCell?.RowIndex ?? -1;

            if (currentIndex >= 0 && currentIndex < dgvGames.Rows.Count - 1)
            {
                int newInd = currentIndex + 1;
                dgvGames.CurrentCell = dgvGames.Rows[newInd].Cells[0];
                // CurrentGame.GameNumber is updated before the load; it is read from the first
                // cell, which holds the game number.
                CurrentGame.GameNumber = int.Parse(dgvGames.CurrentCell.Value.ToString()); //contains the actual game number
                var selectedRow = dgvGames.Rows[newInd];
                await LoadGameFromRow(selectedRow);
            }
            else
            {
                MessageBox.Show("No more games here!", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Loads the game in the previous grid row. The first row shows a message instead.
        /// </summary>
        private async Task menuGame_LoadPreviousGame_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            int currentIndex = dgvGames.CurrentCell?.RowIndex ?? -1;

            if (currentIndex >= 1)
            {
                int newInd = currentIndex - 1;
                dgvGames.CurrentCell = dgvGames.Rows[newInd].Cells[0];
                CurrentGame.GameNumber = int.Parse(dgvGames.CurrentCell.Value.ToString()); //contains the actual game number
                var selectedRow = dgvGames.Rows[newInd];
                await LoadGameFromRow(selectedRow);
            }
            else
            {
                MessageBox.Show("No more games here!", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// File.Create makes an empty file, truncating any existing file with the chosen name;
        /// Dispose closes it at once. The new file then becomes the open repertoire file.
        /// </summary>
        private void menuRepertoire_CreateRepertoireFile_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            // Create a Save File Dialog
            using (var saveFileDialog = new SaveFileDialog())
            {
                // Set dialog properties
                saveFileDialog.Title = "Create New Repertoire";
                saveFileDialog.Filter = "Text Files (*.txt)|*.txt"; // Filter for .txt files
                saveFileDialog.DefaultExt = "txt";               // Default file extension
                saveFileDialog.AddExtension = true;              // Automatically add .txt if not provided

                // Show the dialog and get the user's selection
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Get the chosen file path
                    string filePath = saveFileDialog.FileName;

                    // Create the file (empty)
                    File.Create(filePath).Dispose();
                    menuRepertoire_OpenRepertoireFile_Click(sender, e, filePath);
                }
            }
        }

        private void menuRepertoire_OpenManageRepertoireFile_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            menuRepertoire_OpenRepertoireFile_Click(sender, e, "", true);
        }

        /// <summary>
        /// File.Exists returns false for a null path, so no open repertoire file gives the same
        /// message as a missing one.
        /// </summary>
        private void menuRepertoire_CopyRepertoireFile_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            // Ensure the source file exists
            if (!File.Exists(RepertoireFileName))
            {
                MessageBox.Show($"No Repertoire file is currently loaded", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Create a Save File Dialog
            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = "Select Destination File";
                saveFileDialog.Filter = "Text files (*.txt)|*.txt";
                saveFileDialog.FileName = Path.GetFileName(RepertoireFileName); // Default to the source file name

                // Show the dialog and get the user's selection
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Get the selected destination file path
                    string destinationFile = saveFileDialog.FileName;

                    try
                    {
                        // Perform the file copy operation
                        File.Copy(RepertoireFileName, destinationFile, true); // Overwrite if file exists
                        MessageBox.Show($"Repertoire File copied successfully to: {destinationFile}",
                                        "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show($"An error occurred while copying the file:\n{ex.Message}",
                                        "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// The filter dialog is modal. OK reruns the list with the deeper search setting, 999
        /// plies.
        /// </summary>
        private async void menuGames_FilterGames_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            FilterForm = new FilterGamesForm(this);
            if (FilterForm.ShowDialog() == DialogResult.OK)
            {
                FromSetupPosition = true;
                await UpdateList();
            }
        }

        /// <summary>
        /// Resets every stored filter field, including the endgame index, which ClearSearchFields
        /// does not reset, and reloads the list. It does nothing while FilteredView is null.
        /// </summary>
        private async Task btnClearFilter_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (FilteredView != null)
            {
                FilteredView = null;
                FilteredView = new DataView(Games);
                FilteredView.Sort = "GameNumber";
                FilteredView.RowStateFilter = DataViewRowState.CurrentRows;
                // UpdateList rebuilds FilteredView right after this, so this RowFilter does not
                // stay in effect.
                FilteredView.RowFilter = defaultSearchString;

                // Clear filter history
                FilterGamesForm.PreviousWhite = "";
                FilterGamesForm.PreviousBlack = "";
                FilterGamesForm.PreviousIgnoreColours = false;
                FilterGamesForm.PreviousEvent = "";
                FilterGamesForm.PreviousSite = "";
                FilterGamesForm.PreviousAnnotator = "";
                FilterGamesForm.PreviousEloWMin = "";
                FilterGamesForm.PreviousEloWMax = "";
                FilterGamesForm.PreviousEloBMin = "";
                FilterGamesForm.PreviousEloBMax = "";
                FilterGamesForm.PreviousYear = "";
                FilterGamesForm.PreviousComplexityMin = 0;
                FilterGamesForm.PreviousComplexityMax = 4000;
                FilterGamesForm.PreviousCommentsMin = 0;
                FilterGamesForm.PreviousCommentsMax = 500;
                FilterGamesForm.PreviousECO = "";
                FilterGamesForm.PreviousWhiteWin = true;
                FilterGamesForm.PreviousBlackWin = true;
                FilterGamesForm.PreviousDraw = true;
                FilterGamesForm.PreviousIncomplete = true;
                // A clone of the initial position means no position search.
                FilterGamesForm.PreviousSearchedPosition = (byte[])PositionParser.initialPosition.Clone();
                FilterGamesForm.PreviousEndgameSearchedIndex = -1;

                btnClearFilter.Visible = false;

                // Clear selection
                dgvGames.ClearSelection();

                //recall default game
                await UpdateList();
                UpdateInfoLabel();
            }
        }

        /// <summary>
        /// Saves the settings and sets the flag before Application.Exit, so FormClosing neither
        /// asks again nor saves twice.
        /// </summary>
        private void menuGame_Exit_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (ConfirmExit() == DialogResult.Yes)
            {
                SaveUserSettings();
                AskedExitQuestion = true;
                Application.Exit();
            }
        }

        /// <summary>
        /// Jumps to the last grid row and loads its game; an empty grid is ignored.
        /// </summary>
        private async Task btnMoveToBottom_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (dgvGames.RowCount > 0)
            {
                int newInd = dgvGames.Rows.Count - 1;
                dgvGames.CurrentCell = dgvGames.Rows[newInd].Cells[0];
                CurrentGame.GameNumber = int.Parse(dgvGames.CurrentCell.Value.ToString()); //contains the actual game number
                var selectedRow = dgvGames.Rows[newInd];
                await LoadGameFromRow(selectedRow);
            }
        }

        /// <summary>
        /// Jumps to the first grid row and loads its game.
        /// </summary>
        private async Task btnMoveToTop_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (dgvGames.RowCount > 0)
            {
                int newInd = 0;
                dgvGames.CurrentCell = dgvGames.Rows[newInd].Cells[0];
                CurrentGame.GameNumber = int.Parse(dgvGames.CurrentCell.Value.ToString()); //contains the actual game number
                var selectedRow = dgvGames.Rows[newInd];
                await LoadGameFromRow(selectedRow);
            }
        }

        /// <summary>
        /// Random.Next(1, rowCount + 1) gives 1 to rowCount, so with 3 rows it picks row index 0, 1
        /// or 2. The game is loaded at ply 0, so GetGameData uses the match plies stored in Games.
        /// </summary>
        private async void menuGame_LoadRandomGames_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (dgvGames.RowCount > 0)
            {
                int rowCount = dgvGames.RowCount;
                // Initialize the Random object
                Random rnd = new Random();

                // Generate a random number between 1 and rowCount
                int random = rnd.Next(1, rowCount + 1);
                int.TryParse(dgvGames.Rows[random - 1].Cells[0].Value.ToString(), out int gameNumber);
                SelectRow(random - 1);
                await LoadGame(gameNumber, true);
            }
        }

        /// <summary>
        /// Out-of-range indexes are ignored. Only the visible cells of the row are selected.
        /// </summary>
        private void SelectRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= dgvGames.Rows.Count)
                return;

            dgvGames.CurrentCell = dgvGames.Rows[rowIndex].Cells[0];
            dgvGames.ClearSelection(); // Deselect all rows first

            // Loop through all cells in the row and select them
            foreach (DataGridViewCell cell in dgvGames.Rows[rowIndex].Cells)
            {
                // Hidden columns stay unselected.
                cell.Selected = cell.Visible; // Only select visible cells
            }
        }

        /// <summary>
        /// Shares the Find Position path.
        /// </summary>
        private async void picSearchPosition_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            await menuPosition_FindPosition_Click();
        }

        /// <summary>
        /// The menu wrappers check isBusy and then call a picture handler, which checks it again.
        /// </summary>
        private async void menuMoves_Start_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            await picGotoStart_Click(sender, e);
        }

        private async void menuMoves_Back1Move_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            await picMoveBack_Click(sender, e);
        }

        private async void menuBackNested_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            await picMoveBackNested_Click(sender, e);
        }

        private async void menuMoves_NextVariation_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            await picMoveNextNested_Click(sender, e);
        }

        private async void menu_Moves_Next1Move_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            await picMoveNext_Click(sender, e);
        }

        private async void goToEndToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            await picGotoEnd_Click(sender, e);
        }

        /// <summary>
        /// Opens Explorer on the repertoire file's folder with the file selected.
        /// </summary>
        private void menuRepertoire_OpenRepertoireLocation_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (RepertoireFileName != null)
            {
                // Open the directory containing the repertoire file and select the file
                System.Diagnostics.Process.Start("explorer.exe", $"/select,\"{RepertoireFileName}\"");
            }
            else
            {
                MessageBox.Show("Please open a Repertoire file first.", "Manage Repertoire", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes every game in the current view as PGN: the tag headers in a fixed order, then a
        /// blank line, the notation and two line breaks. FEN and Annotator headers are left out
        /// only when their values are DBNull.
        /// </summary>
        private void menuGame_ExportGames_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = "Select Destination File";
                saveFileDialog.Filter = "PGN files (*.pgn)|*.pgn";

                // Show dialog and get user's selection
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Get the selected destination file path
                    string destinationFile = saveFileDialog.FileName;

                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // Open the file for writing with a StreamWriter
                        using (StreamWriter writer = new StreamWriter(destinationFile))
                        {
                            // Iterating FilteredView exports only the games the current filter or
                            // search shows.
                            for (int row = 0; row < FilteredView.Count; row++)
                            {
                                var paramLine = FilteredView[row];
                                //write headers
                                var strResult = new StringBuilder();
                                strResult.Append("[White \"").Append(paramLine["White"]).Append("\"]").Append("\r\n");
                                strResult.Append("[WhiteElo \"").Append(paramLine["WhiteElo"]).Append("\"]").Append("\r\n");
                                strResult.Append("[Black \"").Append(paramLine["Black"]).Append("\"]").Append("\r\n");
                                strResult.Append("[BlackElo \"").Append(paramLine["BlackElo"]).Append("\"]").Append("\r\n");
                                strResult.Append("[Event \"").Append(paramLine["Event"]).Append("\"]").Append("\r\n");
                                strResult.Append("[Site \"").Append(paramLine["Site"]).Append("\"]").Append("\r\n");
                                strResult.Append("[Round \"").Append(paramLine["Round"]).Append("\"]").Append("\r\n");
                                strResult.Append("[Date \"").Append(paramLine["Date"]).Append("\"]").Append("\r\n");
                                strResult.Append("[Result \"").Append(paramLine["Result"]).Append("\"]").Append("\r\n");
                                strResult.Append("[ECO \"").Append(paramLine["ECO"]).Append("\"]").Append("\r\n");
                                strResult.Append("[PlyCount \"").Append(paramLine["PlyCount"]).Append("\"]").Append("\r\n");
                                if (paramLine["FEN"] != DBNull.Value) strResult.Append("[FEN \"").Append(paramLine["FEN"]).Append("\"]").Append("\r\n");
                                if (paramLine["Annotator"] != DBNull.Value) strResult.Append("[Annotator \"").Append(paramLine["Annotator"]).Append("\"]").Append("\r\n");
                                // Every " [" in the header text becomes a line break before "[",
                                // wherever it occurs.
                                writer.Write(strResult.ToString().Replace(" [", "\r\n["));
                                writer.WriteLine();

                                // Write moves
                                writer.Write(paramLine["Notation"]);
                                writer.WriteLine();
                                writer.WriteLine();
                            }

                            // Close the StreamWriter
                            writer.Close();
                        }

                        MessageBox.Show(
                            $"Successfully exported {FilteredView.Count} games.",
                            "Information",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information
                        );
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(
                            $"An error occurred while exporting the file:\n{ex.Message}",
                            "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                        );
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
        }


        /// <summary>
        /// Resets the stored filter fields to their defaults, but not the endgame index. The
        /// initial position is stored as the shared array itself, not a copy.
        /// </summary>
        private void ClearSearchFields()
        {
            FilterGamesForm.PreviousWhite = "";
            FilterGamesForm.PreviousBlack = "";
            FilterGamesForm.PreviousIgnoreColours = false;
            FilterGamesForm.PreviousEvent = "";
            FilterGamesForm.PreviousSite = "";
            FilterGamesForm.PreviousAnnotator = "";
            FilterGamesForm.PreviousEloWMin = "";
            FilterGamesForm.PreviousEloWMax = "";
            FilterGamesForm.PreviousEloBMin = "";
            FilterGamesForm.PreviousEloBMax = "";
            FilterGamesForm.PreviousYear = "";
            FilterGamesForm.PreviousComplexityMin = 0;
            FilterGamesForm.PreviousComplexityMax = 4000;
            FilterGamesForm.PreviousCommentsMin = 0;
            FilterGamesForm.PreviousCommentsMax = 500;
            FilterGamesForm.PreviousECO = "";
            FilterGamesForm.PreviousWhiteWin = true;
            FilterGamesForm.PreviousBlackWin = true;
            FilterGamesForm.PreviousDraw = true;
            FilterGamesForm.PreviousIncomplete = true;
            FilterGamesForm.PreviousSearchedPosition = PositionParser.initialPosition;
        }

        /// <summary>
        /// Lists games whose ECO contains the current game's code, cut to three characters; all
        /// other fields are reset first.
        /// </summary>
        private async Task menuGame_GetCurrentECO_Click(object sender, EventArgs e)
        {
            if (isBusy) return;
            if (Games.Rows.Count > 0 && !string.IsNullOrEmpty(CurrentGame.ECO))
            {
                ClearSearchFields();
                  
                FilterGamesForm.PreviousECO = CurrentGame.ECO;
                await UpdateList();
            }
            else
            {
                MessageBox.Show("Please load a game first.", "Load Game", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Nothing happens when the current game has no White name.
        /// </summary>
        private async Task menuGame_GetCurrentWhite_Click(object sender, EventArgs e) //"Get Current White"
        {
            if (isBusy) return;
            if (Games.Rows.Count > 0 && !string.IsNullOrEmpty(CurrentGame.White))
            {
                await SearchWhite(CurrentGame.White);
            }
        }

        /// <summary>
        /// IgnoreColours lets the name match as a prefix on either colour.
        /// </summary>
        private async Task SearchWhite(string WhitePlayer)
        {
            ClearSearchFields();

            FilterGamesForm.PreviousWhite = WhitePlayer;
            FilterGamesForm.PreviousIgnoreColours = true;

            await UpdateList();
        }

        /// <summary>
        /// As with White, the name matches either colour.
        /// </summary>
        private async Task SearchBlack(string BlackPlayer)
        {
            ClearSearchFields();

            FilterGamesForm.PreviousBlack = BlackPlayer;
            FilterGamesForm.PreviousIgnoreColours = true;

            await UpdateList();
        }

        /// <summary>
        /// Event is matched as a prefix.
        /// </summary>
        private async Task SearchEvent(string Event)
        {
            ClearSearchFields();

            FilterGamesForm.PreviousEvent = Event;

            await UpdateList();
        }

        /// <summary>
        /// Site is matched as a prefix.
        /// </summary>
        private async Task SearchSite(string Site)
        {
            ClearSearchFields();

            FilterGamesForm.PreviousSite = Site;

            await UpdateList();
        }

        /// <summary>
        /// ECO is matched anywhere in the column, on its first three characters.
        /// </summary>
        private async Task SearchECO(string ECO)
        {
            ClearSearchFields();

            FilterGamesForm.PreviousECO = ECO;

            await UpdateList();
        }

        /// <summary>
        /// Nothing happens when the current game has no Black name.
        /// </summary>
        private async Task menuGame_GetCurrentBlack_Click(object sender, EventArgs e) //"Get Current Black"
        {
            if (isBusy) return;
            if (Games.Rows.Count > 0 && !string.IsNullOrEmpty(CurrentGame.Black))
            {
                await SearchBlack(CurrentGame.Black);
            }
        }

        /// <summary>
        /// Nothing happens when the current game has no event.
        /// </summary>
        private async Task menuGame_GetCurrentEvent_Click(object sender, EventArgs e) //"Get Current Event"
        {
            if (isBusy) return;
            if (Games.Rows.Count > 0 && !string.IsNullOrEmpty(CurrentGame.Event))
            {
                await SearchEvent(CurrentGame.Event);
            }
        }

        /// <summary>
        /// Nothing happens when the current game has no site.
        /// </summary>
        private async Task menuGame_GetCurrentSite_Click(object sender, EventArgs e) //"Get Current Site"
        {
            if (isBusy) return;
            if (Games.Rows.Count > 0 && !string.IsNullOrEmpty(CurrentGame.Site))
            {
                await SearchSite(CurrentGame.Site);
            }
        }

        /// <summary>
        /// Not blocked by isBusy, because it is meant to be clicked while busy. The scans see the
        /// flag at their next multiple of BatchSize.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            StopLoading = true;
        }
    }
}
