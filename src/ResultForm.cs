/*
 * Shows a dialog that reports the output folder and lets the user open either PGN file in the game
 * form, or reveal the white file in Explorer. The three-argument constructor stores the paths and
 * attaches the click handlers, and the Load handler fills in the label.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ChessSpider
{
    public partial class ResultForm : Form
    {
        private string outputPath;
        private string? PGNWhiteOutput;
        private string? PGNBlackOutput;

        public ResultForm()
        {
            InitializeComponent();
        }

        public ResultForm(string outputPath, string PGNWhiteOutput, string? PGNBlackOutput) : this()
        {
            this.outputPath = outputPath;
            this.PGNWhiteOutput = PGNWhiteOutput;
            this.PGNBlackOutput = PGNBlackOutput;
            // Only this constructor attaches the click handlers, so a form built with the
            // parameterless one has buttons that do nothing.
            btnOpenWhite.Click += async (s, e) => await btnOpenWhite_Click(s, e);
            btnOpenBlack.Click += async (s, e) => await btnOpenBlack_Click(s, e);
            btnViewFolder.Click += async (s, e) => await btnViewFolder_Click(s, e);
        }

        private void ResultForm_Load(object sender, EventArgs e)
        {
            lblMessage.Text = "Output folder is: " + outputPath;
        }

        private async Task btnOpenWhite_Click(object sender, EventArgs e)
        {
            GameForm gameForm = Program.GmForm as GameForm;
            // The file finishes loading before this dialog and SpiderForm are closed.
            await gameForm.SetCurrentFile(PGNWhiteOutput);
            this.Close();
            gameForm.SpiderForm.Close();
        }

        private async Task btnOpenBlack_Click(object sender, EventArgs e)
        {
            GameForm gameForm = Program.GmForm as GameForm;
            await gameForm.SetCurrentFile(PGNBlackOutput);
            this.Close();
            gameForm.SpiderForm.Close();
        }

        private async Task btnViewFolder_Click(object sender, EventArgs e)
        {
            // Explorer's /select switch opens the containing folder with the white file
            // highlighted; the quotes keep paths with spaces intact.
            System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + PGNWhiteOutput + "\"");
        }

    }
}
