/*
 * A chess game search dialog, built across three tabs: header fields (players, event, site,
 * ratings, year, result), a position set up on a small board, and a list of endgame types. The
 * constructor runs the designer setup first, then fills the numeric boxes and the ECO drop-down,
 * and subscribes the load, board-painting and piece-palette handlers. It then corrects the control
 * sizes that the form's scaling distorts. Filter values are held in properties: most of them
 * belong to one dialog, while the complexity and comment bounds and every Previous property are
 * static, so they are shared by all instances and outlive each dialog.
 */
using System.Windows.Forms;

namespace ChessSpider
{
    public partial class FilterGamesForm : Form
    {
        private bool Flipped;
        /// <summary>
        /// Edge of one setup-board square in pixels, so the eight-square board is 8 * 25 = 200
        /// pixels wide and high.
        /// </summary>
        private const int SquareSize = 25;
        /// <summary>
        /// Holds the GameForm passed to the constructor. It is assigned before any control is
        /// created.
        /// </summary>
        private GameForm GMForm;
        /// <summary>
        /// The pieces drawn on the setup board, at most one per square.
        /// </summary>
        private readonly List<ChessPiece> chessPieces = new List<ChessPiece>();
        private int offset;
        private string imgPath;
        private System.ComponentModel.IContainer components;
        private TabControl tabFilterTypes;
        private TabPage TabHeaderFilter;
        private TabPage tabPosition;
        private TextBox txtWhite;
        private Label lblWhite;
        private TextBox txtBlack;
        private Label lblBlack;
        private TextBox txtEvent;
        private Label lblEvent;
        private TextBox txtSite;
        private Label lblSite;
        private TextBox txtEloBMin;
        private Label lblEloB;
        private TextBox txtEloWMin;
        private Label lblEloW;
        private TextBox txtYear;
        private Label lblYear;
        private Label lblResult;
        private Button btnSearch;
        private Button btnCancel;
        private CheckBox chkWhiteWin;
        private CheckBox chkDraw;
        private CheckBox chkBlackWin;
        private CheckBox chkIncomplete;
        private TextBox txtEloWMax;
        private TextBox txtEloBMax;
        private CheckBox chkIgnoreColours;
        private CustomPictureBox picSetupPosition;
        private PictureBox picWN;
        private PictureBox picWB;
        private PictureBox picWQ;
        private PictureBox picWK;
        private PictureBox picWP;
        private PictureBox picBR;
        private PictureBox picBN;
        private PictureBox picBB;
        private PictureBox picBQ;
        private PictureBox picBK;
        private PictureBox picBP;
        private PictureBox picWR;
        private Button btnApplyFEN;
        private TextBox txtFEN;
        private Label lblFEN;
        private PictureBox picEmptySquare;
        private PictureBox picFlipBoard;
        private Button btnClearPosition;
        private Button btnStart;
        private Button btnReset;
        private TabPage tabEndgame;
        private RadioButton rtQ3minpc;
        private RadioButton rbtBNK;
        private RadioButton rbtQ2minpc;
        private RadioButton rbtQPQ;
        private RadioButton rbtQminpc;
        private RadioButton rbtKPK;
        private RadioButton rbtQRR;
        private RadioButton rbtQR;
        private RadioButton rbtQPs;
        private RadioButton rbtRPPR;
        private RadioButton rbtRPR;
        private RadioButton rbtBBsc;
        private RadioButton rbtRBR;
        private RadioButton rbtQQ;
        private RadioButton rbtRBRBoc;
        private RadioButton rbtKPsKPs;
        private RadioButton rbtRNRN;
        private RadioButton rbtBN;
        private RadioButton rbtRBRBsc;
        private RadioButton rbtRRRR;
        private RadioButton rbtRBRN;
        private RadioButton rbtRR;
        private RadioButton rbtQRminpc;
        private RadioButton rbtRPs;
        private RadioButton rbtR2minpcs;
        private RadioButton rbtQminPQ;
        private RadioButton rbtNPs;
        private RadioButton rbtRN;
        private RadioButton rbtBPs;
        private RadioButton rbtBBoc;
        private RadioButton rbtRNR;
        private RadioButton rbtRB;
        private RadioButton rbtNN;
        private Label lblECOCombo;
        private ComboBox cboECO;
        private Label lblECOInfo;
        private TextBox txtCommentsMax;
        private TextBox txtComplexityMax;
        private TextBox txtCommentsMin;
        private Label lblComments;
        private TextBox txtComplexityMin;
        private Label lblComplexity;
        private Label lblEndgameType;
        private Label lblSetupPosition;
        private TextBox txtAnnotator;
        private Label lblAnnotator;
        private Button btnGamePosition;

        /// <summary>
        /// Joins what the designer leaves unjoined: the load, the setup board's painting, the
        /// piece palette and the endgame labels.
        /// </summary>
        public FilterGamesForm(GameForm gameForm)
        {
            GMForm = gameForm;
            // This must run first, because InitNumericTextBoxes, PopulateECOCodeDropDown and every
            // subscription and resize below use controls that only exist after this call.
            InitializeComponent();
            InitNumericTextBoxes();
            PopulateECOCodeDropDown();
            // Load is subscribed here, so its handler runs when the form is first shown, which is
            // after all the setup in this constructor.
            Load += FilterGames_Load;
            picSetupPosition.Paint += picSetupPosition_Paint;
            // Each piece box in the palette gets its own click handler, so the clicked box decides
            // the piece without inspecting the sender.
            picWN.Click += picWN_Click;
            picWB.Click += picWB_Click;
            picWQ.Click += picWQ_Click;
            picWK.Click += picWK_Click;
            picWP.Click += picWP_Click;
            picBR.Click += picBR_Click;
            picBN.Click += picBN_Click;
            picBB.Click += picBB_Click;
            picBQ.Click += picBQ_Click;
            picBK.Click += picBK_Click;
            picBP.Click += picBP_Click;
            // OfType keeps only radio buttons placed directly on the endgame tab. Each one's text
            // is rewritten through ReplaceChessPiecesForEndgame, and controls of other types or
            // nested in containers are skipped.
            foreach (RadioButton endgame in tabEndgame.Controls.OfType<RadioButton>())
            {
                endgame.Text = ReplaceChessPiecesForEndgame(endgame.Text);
            }
            // The form's scaling leaves these buttons 21 pixels high, where Mono draws no text.
            foreach (Button button in new[] { btnSearch, btnCancel, btnReset, btnStart, btnClearPosition, btnGamePosition, btnApplyFEN })
            {
                button.Height = 23;
            }
            // It also squeezes the setup board, whose eight ranks are drawn on 25-pixel squares, so
            // the board is set back to 200 pixels and the buttons under it move down with it.
            picSetupPosition.Size = new Size(8 * SquareSize, 8 * SquareSize);
            // The board is resized first because these positions are read from its Bottom, which
            // would otherwise still reflect the scaled size.
            foreach (Button button in new[] { btnClearPosition, btnStart, btnGamePosition })
            {
                // Leaves a 6-pixel gap under the board. For example, a board whose Top is 12 ends
                // at 212, so each button's Top becomes 218.
                button.Top = picSetupPosition.Bottom + 6;
            }
        }

        // Properties to store filter values.
        public string White { get; set; }
        /// <summary>
        /// These are instance auto-properties, so a new dialog starts with null strings, false,
        /// null nullable flags and 0 for integers until something assigns them.
        /// </summary>
        public string Black { get; set; }
        public bool IgnoreColours { get; set; }
        public string Event { get; set; }
        public string Ste { get; set; }
        public string Annotator { get; set; }
        public string EloWMin { get; set; }
        public string EloWMax { get; set; }
        public string EloBMin { get; set; }
        public string EloBMax { get; set; }
        public string Year { get; set; }
        /// <summary>
        /// Unlike their neighbours, the complexity and comment bounds are static: every
        /// FilterGamesForm reads and writes the same four values, and they persist after a dialog
        /// closes.
        /// </summary>
        public static int ComplexityMin { get; set; }
        public static int ComplexityMax { get; set; }
        public static int CommentsMin { get; set; }
        public static int CommentsMax { get; set; }
        public string ResultFilter { get; set; }
        public string ECO { get; set; }
        /// <summary>
        /// These nullable flags have three states, so null is a distinct value from false and must
        /// be checked separately.
        /// </summary>
        public bool? WhiteWin { get; set; }
        public bool? BlackWin { get; set; }
        public bool? Draw { get; set; }
        public bool? Incomplete { get; set; }
        public byte[] SearchedPosition { get; set; }
        public int SearchedEndgameIndex { get; set; }

        // Static properties to remember previous filter settings.
        public static string PreviousWhite { get; set; }
        /// <summary>
        /// Being static, these keep their values for the life of the process, across separate
        /// dialog instances. Until something assigns them they hold null, false or 0.
        /// </summary>
        public static string PreviousBlack { get; set; }
        public static bool PreviousIgnoreColours { get; set; }
        public static string PreviousEvent { get; set; }
        public static string PreviousSite { get; set; }
        public static string PreviousAnnotator { get; set; }
        public static string PreviousEloWMin { get; set; }
        public static string PreviousEloWMax { get; set; }
        public static string PreviousEloBMin { get; set; }
        public static string PreviousEloBMax { get; set; }
        public static string PreviousYear { get; set; }
        public static int PreviousComplexityMin { get; set; }
        public static int PreviousComplexityMax { get; set; }
        public static int PreviousCommentsMin { get; set; }
        public static int PreviousCommentsMax { get; set; }
        public static string PreviousECO { get; set; }
        public static bool? PreviousWhiteWin { get; set; }
        public static bool? PreviousBlackWin { get; set; }
        public static bool? PreviousDraw { get; set; }
        public static bool? PreviousIncomplete { get; set; }
        public static byte[] PreviousSearchedPosition { get; set; }
        public static int PreviousEndgameSearchedIndex { get; set; }
        /// <summary>
        /// This is private yet static, so the chosen piece is shared by all instances and keeps its
        /// value between openings of the dialog. It starts at 0.
        /// </summary>
        private static byte SelectedPiece { get; set; }
    }
}
