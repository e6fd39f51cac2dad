/*
 * Shows the boards of a repertoire file as clickable thumbnails and lets the user add or remove
 * positions. The constructor stores the current position and the file name, then the Load handler
 * reads the file, parses its lines into positions and builds the panel through
 * UpdateRepertoirePositions. Every add, remove or flip edits the in-memory RepertoirePositions
 * list and rebuilds the whole panel, reusing images cached in dictImages. Nothing is written to
 * disk until Save, which overwrites the file with the list.
 */
namespace ChessSpider;

public partial class ManageRepertoire : Form
{
    private readonly ToolTip toolTip = new();
    /// <summary>
    /// Rendered board images keyed by the position array. A byte[] key matches only the same array
    /// instance, not an equal copy.
    /// </summary>
    private Dictionary<byte[], Image> dictImages = [];
    private bool Flipped { get; set; } = false;
    private byte[] CurrentPosition { get; set; }
    private List<byte[]> RepertoirePositions { get; set; }
    /// <summary>
    /// Static, so every instance shares the file name and each constructor call replaces it.
    /// </summary>
    public static string RepertoireFileName { get; set; }
    private List<string> RepertoireLines { get; set; }

    /// <summary>
    /// Builds no controls because InitializeComponent is not called, so the control fields stay
    /// null.
    /// </summary>
    public ManageRepertoire()
    {
    }

    public ManageRepertoire(byte[] currentPosition, string repFile, bool flipped = false)
    {
        InitializeComponent();
        CurrentPosition = currentPosition;
        RepertoireFileName = repFile;
        Flipped = flipped;
        // picImage updates
        picCurrentPosition.Image = this.CurrentPosition.GetImage(false);
        // Set the AutoPopDelay for the ToolTip
        toolTip.AutoPopDelay = 3000;
        // Set the InitialDelay for the ToolTip
        toolTip.InitialDelay = 500;
        // Set the ReshowDelay for the ToolTip
        toolTip.ReshowDelay = 500;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        // Removing the handler before adding it keeps a single subscription, so the close prompt
        // appears once.
        this.FormClosing -= Form_FormClosing;
        this.FormClosing += Form_FormClosing;
        // Closing asks in Form_FormClosing before unsaved changes are lost.
        this.btnCancel.Click += (s, e) => this.Close();
    }

    /// <summary>
    /// Rebuilds RepertoireLines on each call and skips empty lines. For example, "1. e4 e5 2. Nf3+"
    /// loses its move numbers and then its '+' to become "e4 e5 Nf3".
    /// </summary>
    private void ReadRepertoireLines(string RepertoireLinesFile)
    {
        using var sr = new StreamReader(RepertoireLinesFile);
        RepertoireLines = [];
        while (!sr.EndOfStream)
        {
            string item = sr.ReadLine();
            if (!string.IsNullOrEmpty(item))
            {
                string pattern = @"([0-9]+\.\s?)";
                item = System.Text.RegularExpressions.Regex.Replace(item, pattern, "");
                item = item.Replace("+", "");
                RepertoireLines.Add(item);
            }
        }
    }

    /// <summary>
    /// Also replaces the RepertoirePositions property, so any call resets the list the form is
    /// editing.
    /// </summary>
    public List<byte[]> GetRepertoirePositions(string RepertoireLinesFile)
    {
        this.ReadRepertoireLines(RepertoireLinesFile);
        RepertoirePositions = RepertoireLineParser.ParseGamePositions(RepertoireLines);
        return RepertoirePositions;
    }

    /// <summary>
    /// Rebuilds every thumbnail from positions. A cached image is reused unless justFlipped is set,
    /// which forces a redraw in the new orientation.
    /// </summary>
    private void UpdateRepertoirePositions(List<byte[]> positions, bool justFlipped = false)
    {
        pnlRepertoirePositions.Controls.Clear();
        pnlRepertoirePositions.AutoScroll = true;
        pnlRepertoirePositions.AutoSize = false;
        for (int i = 0; i < positions.Count; i++)
        {
            string name = $"Position {i}";

            Image image;
            if (dictImages.ContainsKey(positions[i]) && !justFlipped)
            {
                image = dictImages[positions[i]];
            }
            else
            {
                image = positions[i].GetImage(this.Flipped);
                // Overwrites the cached image, disposing the old one, so later refreshes without a
                // flip show the new orientation.
                if (dictImages.TryGetValue(positions[i], out Image old)) old.Dispose();
                dictImages[positions[i]] = image;
            }

            var img = new PictureBox
            {
                Image = image,
                Name = name,
                Text = name,
                Width = 230,
                Height = 230,
                Padding = new Padding(26),
                Tag = i,
                Cursor = Cursors.Hand
            };

            toolTip.SetToolTip(img, "Click to remove from your repertoire");
            img.Click += (object s, EventArgs e) =>
            {
                var pic = (PictureBox)s;
                int indx = int.Parse(pic.Tag.ToString());
                // Removing by index shifts the later entries, so the full rebuild that follows
                // gives every thumbnail a fresh Tag.
                positions.RemoveAt(indx);
                this.picFlipBoards.Visible = (positions != null && positions.Count > 0);
                // Refresh the position board
                this.pnlRepertoirePositions.SuspendLayout();
                this.UpdateRepertoirePositions(positions);
                this.pnlRepertoirePositions.ResumeLayout();
            };
            pnlRepertoirePositions.Controls.Add(img);
        }
        this.picFlipBoards.Visible = positions.Count > 0;
        this.lblInfo.Text = positions.Count.GetPositionsCount() + ".";
        this.pnlRepertoirePositions.ResumeLayout();
    }

    private void ManageRepertoireForm_Load(object sender, EventArgs e)
    {
        this.lblCurrentRepertoireFile.Text = RepertoireFileName;
        // Fills RepertoirePositions as a side effect; the return value is not needed here.
        this.GetRepertoirePositions(RepertoireFileName);
        if (this.RepertoirePositions != null)
        {
            // Clearing the cache keeps images from a previous load out of this one.
            if (this.dictImages != null)
                this.dictImages.Clear();
            else
                this.dictImages = [];
            // Refresh the position board
            this.pnlRepertoirePositions.SuspendLayout();
            this.UpdateRepertoirePositions(this.RepertoirePositions);
            this.pnlRepertoirePositions.ResumeLayout();
        }
        else
        {
            // Close also raises FormClosing, so the user is still asked to confirm.
            this.Close();
        }

        this.picFlipBoards.Visible = (this.RepertoirePositions != null && this.RepertoirePositions.Count > 0);
    }

    /// <summary>
    /// Reads the file, appends position only if no stored array has the same bytes, then saves the
    /// whole list back. The file is saved even when nothing was added.
    /// </summary>
    public void AddGamePositionToRepertoire(byte[] position, string RepertoireFileName)
    {
        List<byte[]> currentPositions = this.GetRepertoirePositions(RepertoireFileName);
        if (!currentPositions.Any(arr => arr.SequenceEqual(position)))
        {
            currentPositions.Add(position);
        }

        Repertoire repertoire = new Repertoire();
        var success = repertoire.SaveRepertoirePositions(RepertoireFileName, currentPositions);
        if (success)
            Console.Beep(1000, 200);
    }

    private void btnAddToRepertoire_Click(object sender, EventArgs e)
    {
        // Skips the add when an equal position is already listed, so the current position appears
        // at most once.
        if (!RepertoirePositions.Any((p) => PositionParser.ArePositionsEqual(CurrentPosition, p)))
        {
            // Add the position to the current repertoire
            this.RepertoirePositions.Add(CurrentPosition);
            // Refresh the position board
            this.pnlRepertoirePositions.SuspendLayout();
            UpdateRepertoirePositions(this.RepertoirePositions);
            ScrollToBottomOfPanel();
            this.pnlRepertoirePositions.ResumeLayout();
        }
    }

    /// <summary>
    /// Asks on every close, including after a successful save; answering No keeps the form open.
    /// </summary>
    private void Form_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (MessageBox.Show("Are you sure? Unsaved changes will be lost.", "ChessSpider!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            e.Cancel = true;
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
        if (MessageBox.Show("Are you sure? The previous file will be overwritten.", "ChessSpider!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
            var rep = new Repertoire();
            // Writes the in-memory list, with removals and additions, to the shared static file
            // name.
            var success = rep.SaveRepertoirePositions(ManageRepertoire.RepertoireFileName, this.RepertoirePositions);
            if (success)
                MessageBox.Show("Successfully saved positions to your Repertoire file.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("An error occurred when saving to your Repertoire file.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void btnAddFENToRepertoire_Click(object sender, EventArgs e)
    {
        var fen = txtFEN.Text;
        // A null result marks the text as not a valid FEN.
        var validPosition = FEN.GetPositionFromFEN(fen);
        if (validPosition != null)
        {
            // Add the position to the current repertoire
            this.RepertoirePositions.Add(validPosition);
            // Refresh the position board
            this.pnlRepertoirePositions.SuspendLayout();
            UpdateRepertoirePositions(this.RepertoirePositions);
            ScrollToBottomOfPanel();
            this.pnlRepertoirePositions.ResumeLayout();
        }
        else
            MessageBox.Show("Invalid FEN position.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// Scrolls only once there are more than four thumbnails. With the designer layout, Bottom is
    /// 61 + 579 = 640, so the minimum scroll height becomes 650 before jumping to the maximum.
    /// </summary>
    private void ScrollToBottomOfPanel()
    {
        if (this.RepertoirePositions.Count > 4)
        {
            // Determine how far to scroll
            var panelBottom = this.pnlRepertoirePositions.Bottom + 10;
            // Set AutoScrollMinSize property to enable scrolling
            this.pnlRepertoirePositions.AutoScrollMinSize = new Size(this.pnlRepertoirePositions.AutoScrollMinSize.Width, panelBottom);
            // Scroll to the bottom of the panel
            this.pnlRepertoirePositions.VerticalScroll.Value = this.pnlRepertoirePositions.VerticalScroll.Maximum;
            this.pnlRepertoirePositions.PerformLayout();
        }
    }

    private void picFlipBoards_Click(object sender, EventArgs e)
    {
        this.picFlipBoards.UseWaitCursor = true;
        this.Flipped = !this.Flipped;
        // Refresh the position board
        this.pnlRepertoirePositions.SuspendLayout();
        // Passing true redraws and replaces every cached image, because cached images still show
        // the old orientation.
        this.UpdateRepertoirePositions(this.RepertoirePositions, true);
        this.pnlRepertoirePositions.ResumeLayout();
        this.picFlipBoards.UseWaitCursor = false;
    }
}
