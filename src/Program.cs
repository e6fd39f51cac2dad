using System;
using System.Windows.Forms;

namespace ChessSpider
{
    internal static class Program
    {
        /// <summary>
        /// The main window, which ResultForm loads the Spider's output files into.
        /// </summary>
        public static Form GmForm { get; private set; }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            GmForm = new GameForm();
            Application.Run(GmForm);
        }
    }
}
