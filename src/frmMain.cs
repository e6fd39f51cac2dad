/*
 * Loads the White and Black repertoire files through RepertoireLineParser into the WhitePositions
 * and BlackPositions byte-array lists, and shows each position as a 200x200 image in a checkable
 * ListView. It runs PositionCrawler over either a PGN file the user picks or the path returned by
 * Scraper, then opens ResultForm with the crawler's static outputs. Before each run,
 * ExcludeUncheckedPositions rebuilds both lists from the parser's full static collections and
 * drops unchecked items. That step assumes ListView item i matches collection element i. The last
 * repertoire files chosen are saved in application settings, and SetDefaults reloads them when the
 * form starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;
using System.Drawing;

namespace ChessSpider
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Null until a repertoire loads, because the parser's out parameter overwrites it; it is
        /// later replaced by the filtered copy built in ExcludeUncheckedPositions.
        /// </summary>
        private List<byte[]>? WhitePositions;
        private List<byte[]>? BlackPositions;

        private string? PGNFileInput { get; set; }
        private string? WhiteRepertoireLinesFile { get; set; }
        private string? BlackRepertoireLinesFile { get; set; }
        /// <summary>
        /// Read from the app config on every access and used both as the tooltip text and as the
        /// target opened by imgTWICHelp_Click; it is null when the "ziplisturl" key is absent.
        /// </summary>
        private string? TWICUrl { get { return ConfigurationManager.AppSettings["ziplisturl"]; } }
        /// <summary>
        /// Also the fallback that txtMinElo_TextChanged writes back whenever the box holds text
        /// that does not parse as an int.
        /// </summary>
        private string defaultMinElo = "2400";

        public frmMain()
        {
            // InitializeComponent must run first because every later step touches controls it
            // creates; SetListBoxProperties comes before SetDefaults so checkboxes exist when
            // restored positions are added and checked.
            InitializeComponent();
            PGNFileInput = "";
            WhiteRepertoireLinesFile = "";
            BlackRepertoireLinesFile = "";
            SetListBoxProperties();
            // Assigning Text raises TextChanged, but "2400" parses, so the handler leaves it
            // alone.
            txtMinElo.Text = defaultMinElo;
            toolTipTWIC.SetToolTip(imgTWICHelp, TWICUrl);
            // This click handler is attached here rather than in the designer; the next line
            // overrides the designer's HelpButton = true and hides the title-bar help button.
            btnLatestGames.Click += btnLatestGames_Click;
            this.HelpButton = false;
            SetDefaults();
        }

        /// <summary>
        /// Restores the last remembered repertoire files. The path is stored even when the file no
        /// longer exists; positions are parsed and drawn only if the file exists and the parser
        /// returns a non-null list.
        /// </summary>
        private void SetDefaults()
        {
            string WhiteRepertory = ChessSpider.Properties.Settings.Default.LastWhiteFile ?? string.Empty;
            string BlackRepertory = ChessSpider.Properties.Settings.Default.LastBlackFile ?? string.Empty;

            if (!string.IsNullOrEmpty(WhiteRepertory))
            {
                WhiteRepertoireLinesFile = WhiteRepertory;
                if (File.Exists(WhiteRepertoireLinesFile))
                {
                    RepertoireLineParser whiteRLP = new RepertoireLineParser();
                    // The out argument replaces WhitePositions outright, so a null result leaves
                    // nothing to display and UpdateWhitePositions is skipped.
                    whiteRLP.GetWhitePositions(WhiteRepertoireLinesFile, out WhitePositions);
                    if (WhitePositions != null)
                    {
                        this.UpdateWhitePositions();
                    }
                }
            }
            if (!string.IsNullOrEmpty(BlackRepertory))
            {
                BlackRepertoireLinesFile = BlackRepertory;
                if (File.Exists(BlackRepertoireLinesFile))
                {
                    RepertoireLineParser blackRLP = new RepertoireLineParser();
                    blackRLP.GetBlackPositions(BlackRepertoireLinesFile, out BlackPositions);
                    if (BlackPositions != null)
                    {
                        this.UpdateBlackPositions();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the design properties for the ListView objects displaying the LineRepertoir chess positions.<br />
        /// They contain images of 200x200 pixels, and the width of the ListView is the image width + scroll bar.<br />
        /// The height of the ListView is 3 rows of images, with the possibility to scroll downwards to see other rows.
        /// </summary>
        private void SetListBoxProperties()
        {
            // MultiSelect is off, so SelectedItems[0] in the click handlers is always the single
            // item just clicked.
            lvWhitePositions.CheckBoxes = true;
            lvWhitePositions.MultiSelect = false;

            lvBlackPositions.CheckBoxes = true;
            lvBlackPositions.MultiSelect = false;

            // OneClick activation selects an item on the first click, which the MouseClick
            // handlers then use to toggle its checkbox.
            lvWhitePositions.Activation = ItemActivation.OneClick;
            lvBlackPositions.Activation = ItemActivation.OneClick;

            // Add event handlers for mouse movement to produce 'hand' cursor if hovering on items
            lvWhitePositions.MouseClick += new MouseEventHandler(lvWhitePositions_MouseClick);
            lvWhitePositions.MouseMove += new MouseEventHandler(lvWhitePositions_MouseMove);
            lvBlackPositions.MouseClick += new MouseEventHandler(lvBlackPositions_MouseClick);
            lvBlackPositions.MouseMove += new MouseEventHandler(lvBlackPositions_MouseMove);

            // Label font for item names
            lvWhitePositions.Font = new Font("Segoe UI", 10);
            lvBlackPositions.Font = new Font("Segoe UI", 10);
        }

        /// <summary>
        /// After clicking the button to select a file containing White position Repertoire lines.
        /// </summary>
        private void btnSelectWhitePositions_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Text files (*.txt)|*.txt";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    WhiteRepertoireLinesFile = openFileDialog.FileName;
                    RepertoireLineParser whiteRLP = new RepertoireLineParser();
                    // WhiteRepertoireLinesFile already holds the new path here, but the settings
                    // are saved only when parsing yields a list, so a failed parse keeps the
                    // previously remembered file.
                    whiteRLP.GetWhitePositions(WhiteRepertoireLinesFile, out WhitePositions);
                    if (WhitePositions != null)
                    {
                        ChessSpider.Properties.Settings.Default.LastWhiteFile = WhiteRepertoireLinesFile;
                        ChessSpider.Properties.Settings.Default.Save();
                        UpdateWhitePositions();
                    }
                }
            }
        }

        /// <summary>
        /// After clicking the button to select a file containing Black position Repertoire lines.
        /// </summary>
        private void btnSelectBlackPositions_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Text files (*.txt)|*.txt";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    BlackRepertoireLinesFile = openFileDialog.FileName;
                    RepertoireLineParser blackRLP = new RepertoireLineParser();
                    // The Black counterpart of the White load; GetBlackPositions fills
                    // BlackPositions through its out parameter.
                    blackRLP.GetBlackPositions(BlackRepertoireLinesFile, out BlackPositions);
                    if (BlackPositions != null)
                    {
                        ChessSpider.Properties.Settings.Default.LastBlackFile = BlackRepertoireLinesFile;
                        ChessSpider.Properties.Settings.Default.Save();
                        UpdateBlackPositions();
                    }
                }
            }
        }

        /// <summary>
        /// The button where PGN list-file can be selected.
        /// </summary>
        private void btnOpenPGNFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "PGN files (*.pgn)|*.pgn";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // PGNFileInput keeps the full path for the crawler, while SafeFileName shows
                    // only the file name in the status label.
                    PGNFileInput = openFileDialog.FileName;
                    lblInfo.Text = openFileDialog.SafeFileName;
                }
            }
        }

        /// <summary>
        /// After clicking the button to download the latest TWIC PGN file.
        /// </summary>
        private void btnLatestGames_Click(object? sender, EventArgs e)
        {
            // Needs both repertoire paths but no chosen PGN file, since Scraper supplies the PGN
            // path.
            if (!string.IsNullOrEmpty(WhiteRepertoireLinesFile) && !string.IsNullOrEmpty(BlackRepertoireLinesFile))
            {
                this.EnableInputFields(false);
                lblInfo.Text = "Processing...";
                Application.UseWaitCursor = true;
                // DoEvents lets the label, disabled controls and wait cursor repaint before the
                // scrape and crawl block the UI thread.
                Application.DoEvents();
                Scraper scraper = new Scraper();
                string TWIC = scraper.Run();
                // Scraper.Run reports failure as a string starting with "ERROR", checked
                // case-insensitively; otherwise the string is used as the PGN path. On failure the
                // UI state is restored and nothing is crawled.
                if (TWIC.ToUpper().StartsWith("ERROR"))
                {
                    MessageBox.Show(TWIC, "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.EnableInputFields(true);
                    Application.UseWaitCursor = false;
                    lblInfo.Text = "";
                    return;
                }

                // Runs after the scrape so the user's latest checkbox choices decide which
                // positions are searched.
                this.ExcludeUncheckedPositions();

                // The radio buttons map to EloCriteria in order: One if rbtOne is checked, else
                // Both if rbtBoth is checked, else Average.
                EloCriteria criteria = rbtOne.Checked ? EloCriteria.One : rbtBoth.Checked ? EloCriteria.Both : EloCriteria.Average;
                // The KeyPress and TextChanged handlers keep this text numeric, and MaxLength
                // limits it to four digits. PositionCrawler also gets lblInfo, so it can write to
                // the status label.
                PositionCrawler positionCrawler = new PositionCrawler(TWIC, Int32.Parse(txtMinElo.Text), lblInfo, criteria);
                positionCrawler.Run(WhitePositions, BlackPositions);

                this.EnableInputFields(true);
                Application.UseWaitCursor = false;
                // PGNWhiteOutput and PGNBlackOutput are read from the PositionCrawler type after
                // Run. The result form gets the folder that contains the downloaded PGN.
                using var resultForm = new ResultForm(Path.GetDirectoryName(TWIC), PositionCrawler.PGNWhiteOutput, PositionCrawler.PGNBlackOutput);
                resultForm.ShowDialog();
            }
            else
            {
                MessageBox.Show("White/Black positions and PGN file should be selected.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// After clicking the button to download games from the selected position repertoire lines and the PGN file containing TWIC events.
        /// </summary>
        private void btnGetRepertoireGames_Click(object sender, EventArgs e)
        {
            // Requires all three inputs: the chosen PGN file and both repertoire files.
            if (!string.IsNullOrEmpty(PGNFileInput) && !string.IsNullOrEmpty(WhiteRepertoireLinesFile) && !string.IsNullOrEmpty(BlackRepertoireLinesFile))
            {
                this.EnableInputFields(false);

                this.ExcludeUncheckedPositions();

                EloCriteria criteria = rbtOne.Checked ? EloCriteria.One : rbtBoth.Checked ? EloCriteria.Both : EloCriteria.Average;
                PositionCrawler positionCrawler = new PositionCrawler(PGNFileInput, Int32.Parse(txtMinElo.Text), lblInfo, criteria);
                positionCrawler.Run(WhitePositions, BlackPositions);

                this.EnableInputFields(true);
                Application.UseWaitCursor = false;
                using var resultForm = new ResultForm(Path.GetDirectoryName(PGNFileInput), PositionCrawler.PGNWhiteOutput, PositionCrawler.PGNBlackOutput);
                resultForm.ShowDialog();
                resultForm.BringToFront();
            }
            else
            {
                MessageBox.Show("White/Black positions and PGN file should be selected.", "ChessSpider!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts again from the parser's full static lists, so exclusions from an earlier run are
        /// not carried over. It walks backwards so RemoveAt does not shift indices still to be
        /// visited. For example, with five items where items 1 and 3 are unchecked: i=4 keeps, i=3
        /// removes, leaving [0,1,2,4]; i=2 keeps; i=1 removes, leaving [0,2,4].
        /// </summary>
        private void ExcludeUncheckedPositions()
        {
            // White
            WhitePositions = RepertoireLineParser.AllWhitePositions.ToList();
            // The Count > 0 guard stops the loop once every position has been removed.
            for (int i = lvWhitePositions.Items.Count - 1; ((i >= 0) && (WhitePositions.Count > 0)); i--)
            {
                if (!lvWhitePositions.Items[i].Checked)
                {
                    WhitePositions.RemoveAt(i);
                }
            }

            // Black
            BlackPositions = RepertoireLineParser.AllBlackPositions.ToList();
            for (int i = lvBlackPositions.Items.Count - 1; ((i >= 0) && (BlackPositions.Count > 0)); i--)
            {
                if (!lvBlackPositions.Items[i].Checked)
                {
                    BlackPositions.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Input elements are enabled/disabled when required.
        /// </summary>
        /// <param name="enabled">Enables the controls if true.</param>
        private void EnableInputFields(bool enabled)
        {
            // Covers every button, the Elo box and the radio buttons, but not the two ListViews,
            // which stay clickable during a run.
            txtMinElo.Enabled = enabled;
            rbtOne.Enabled = enabled;
            rbtBoth.Enabled = enabled;
            rbtAverage.Enabled = enabled;
            btnSelectWhitePositions.Enabled = enabled;
            btnSelectBlackPositions.Enabled = enabled;
            btnLatestGames.Enabled = enabled;
            btnOpenPGNFile.Enabled = enabled;
            btnGetRepertoireGames.Enabled = enabled;
        }

        /// <summary>
        /// After selecting new White chess position lines.
        /// </summary>
        private void UpdateWhitePositions()
        {
            // Disables input and sets the wait cursor before the image loop, which renders one
            // image per position and can take noticeable time.
            this.EnableInputFields(false);
            Application.UseWaitCursor = true;
            Application.DoEvents();

            // Clear removes the old items before the batch; BeginUpdate holds off redraws until
            // EndUpdate.
            this.lvWhitePositions.Clear();
            this.lvWhitePositions.BeginUpdate();

            ImageList imgs = new ImageList();
            imgs.ImageSize = new Size(200, 200);
            // Image index i is added together with item i, so each item shows its own position;
            // the label is "Position n", with n counted from 1.
            for (int i = 0; i < WhitePositions!.Count; i++)
            {
                // The second argument is false here and true for Black; it is the only difference
                // between the two rendering loops.
                imgs.Images.Add(Helpers.GetImage(WhitePositions[i], false));

                ListViewItem item = new ListViewItem($"Position {(i + 1)}", i);
                item.ForeColor = Color.White;
                this.lvWhitePositions.Items.Add(item);
                // Checked is set after the item is added, so every freshly loaded position starts
                // selected for the crawl.
                item.Checked = true;
            }

            // The previous ImageList is disposed before the new one replaces it, releasing the
            // images from an earlier load.
            this.lvWhitePositions.LargeImageList?.Dispose();
            this.lvWhitePositions.LargeImageList = imgs;
            this.lvWhitePositions.View = View.LargeIcon;
            this.lvWhitePositions.Visible = true;
            this.lvWhitePositions.EndUpdate();
            lvWhitePositions.Show();
            lvWhitePositions.BringToFront();
            this.EnableInputFields(true);
            Application.UseWaitCursor = false;

            // Shows whatever Helpers.GetPositionsCount returns for the number of parsed White
            // repertoire lines.
            this.lblInfo.Text = $"White: {(Helpers.GetPositionsCount(RepertoireLineParser.WhiteRepertoireLines.Count()))}.";
        }

        /// <summary>
        /// After selecting new Black chess position lines.
        /// </summary>
        private void UpdateBlackPositions()
        {
            this.EnableInputFields(false);
            Application.UseWaitCursor = true;
            Application.DoEvents();

            this.lvBlackPositions.Clear();
            this.lvBlackPositions.BeginUpdate();

            ImageList imgs = new ImageList();
            imgs.ImageSize = new Size(200, 200);
            for (int i = 0; i < BlackPositions!.Count; i++)
            {
                imgs.Images.Add(Helpers.GetImage(BlackPositions[i], true));

                ListViewItem item = new ListViewItem($"Position {(i + 1)}", i);
                item.ForeColor = Color.White;
                this.lvBlackPositions.Items.Add(item);
                item.Checked = true;
            }

            this.lvBlackPositions.LargeImageList?.Dispose();
            this.lvBlackPositions.LargeImageList = imgs;
            this.lvBlackPositions.View = View.LargeIcon;
            this.lvBlackPositions.Visible = true;
            this.lvBlackPositions.EndUpdate();
            lvBlackPositions.Show();
            lvBlackPositions.BringToFront();
            this.EnableInputFields(true);
            Application.UseWaitCursor = false;

            // Same as the White status, using the Black repertoire line count.
            this.lblInfo.Text = $"Black: {(Helpers.GetPositionsCount(RepertoireLineParser.BlackRepertoireLines.Count()))}.";
        }

        /// <summary>
        /// Keep only numbers in the input field
        /// </summary>
        private void txtMinElo_KeyPress(object? sender, KeyPressEventArgs e)
        {
            // Control characters pass through so Backspace and clipboard shortcuts still work;
            // every other non-digit key is discarded.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Resets the minimum Elo to the default value if the input is not a number
        /// </summary>
        private void txtMinElo_TextChanged(object sender, EventArgs e)
        {
            int minElo;
            // Clearing the box makes the text empty, which fails TryParse and snaps back to
            // "2400". Writing Text raises TextChanged again, and that time the value parses.
            if (!int.TryParse(txtMinElo.Text, out minElo))
            {
                txtMinElo.Text = defaultMinElo;
            }
        }

        /// <summary>
        /// Sets the Form help file to the selected help file
        /// </summary>
        private void frmMain_HelpButtonClicked(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "Help\\ChessSpider!.pdf");
        }

        /// <summary>
        /// Opens the help-link for TWIC
        /// </summary>
        private void imgTWICHelp_Click(object sender, EventArgs e)
        {
            ProcessStartInfo ps = new ProcessStartInfo
            {
                FileName = TWICUrl,
                UseShellExecute = true
            };
            // UseShellExecute = true lets the shell open the configured URL with its default
            // handler instead of treating it as an executable.
            Process.Start(ps);
        }

        private void lvWhitePositions_MouseMove(object? sender, MouseEventArgs e)
        {
            // Point Y > 2 + (ListView item count x image height) does not produce 'hand' cursor if hovering on empty space below
            if (e.Y > 2 + (lvWhitePositions.Items.Count * 200))
            {
                lvWhitePositions.Cursor = Cursors.Default;
            }
            else
            {
                lvWhitePositions.Cursor = Cursors.Hand;
            }
        }

        private void lvBlackPositions_MouseMove(object? sender, MouseEventArgs e)
        {
            // Point Y > 2 + (ListView item count x image height) does not produce 'hand' cursor if hovering on empty space below
            if (e.Y > 2 + (lvBlackPositions.Items.Count * 200))
            {
                lvBlackPositions.Cursor = Cursors.Default;
            }
            else
            {
                lvBlackPositions.Cursor = Cursors.Hand;
            }
        }

        private int GetWhiteCheckedPositionCount()
        {
            // Counts live checkbox states, which can differ from the filtered position lists until
            // the next run rebuilds them.
            if (lvWhitePositions != null) { return lvWhitePositions.CheckedItems.Count; }
            return 0;
        }
        private int GetBlackCheckedPositionCount()
        {
            if (lvBlackPositions != null) { return lvBlackPositions.CheckedItems.Count; }
            return 0;
        }

        private void lvWhitePositions_MouseClick(object sender, EventArgs e)
        {
            // Nothing happens if the click did not select an item. Otherwise the checkbox is
            // flipped and the label shows the checked counts for both lists, not just this one.
            if (lvWhitePositions.SelectedItems.Count > 0)
            {
                ListViewItem white = lvWhitePositions.SelectedItems[0];
                white.Checked = !white.Checked;
                lblInfo.Text = $"White: {GetWhiteCheckedPositionCount()}; Black: {GetBlackCheckedPositionCount()} position(s) selected.";
            }
        }

        private void lvBlackPositions_MouseClick(object sender, EventArgs e)
        {
            // Mirrors the White click handler, so either list updates the combined "White; Black"
            // count.
            if (lvBlackPositions.SelectedItems.Count > 0)
            {
                ListViewItem black = lvBlackPositions.SelectedItems[0];
                black.Checked = !black.Checked;
                lblInfo.Text = $"White: {GetWhiteCheckedPositionCount()}; Black: {GetBlackCheckedPositionCount()} position(s) selected.";
            }
        }
    }
}
