using System.Diagnostics;
using System.Reflection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChessSpider.Tests;

/// <summary>
/// Drives the forms as a user would: pumps their messages, reaches their controls and handlers, and
/// answers the modal windows that a job opens.
/// </summary>
static class Ui
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    /// <summary>
    /// The texts of the message boxes answered since the last Answer call.
    /// </summary>
    public static List<string> Messages { get; } = [];

    public static void Pump(Func<bool> done, int timeoutMs = 60000)
    {
        var watch = Stopwatch.StartNew();
        while (!done())
        {
            if (watch.ElapsedMilliseconds > timeoutMs) throw new TimeoutException();
            Application.DoEvents();
            Thread.Sleep(5);
        }
    }

    public static T Get<T>(object owner, string name)
    {
        var type = owner.GetType();
        var field = type.GetField(name, Any);
        if (field != null) return (T)field.GetValue(owner);
        var property = type.GetProperty(name, Any);
        return property == null ? default : (T)property.GetValue(owner);
    }

    /// <summary>
    /// Calls a handler or method of the form and waits for the task it returns.
    /// </summary>
    public static void Call(object owner, string method, params object[] args)
    {
        if (owner.GetType().GetMethod(method, Any).Invoke(owner, args) is Task task)
        {
            Pump(() => task.IsCompleted);
            task.GetAwaiter().GetResult();
        }
    }

    public static void Click(object owner, string menuItem) => Get<ToolStripMenuItem>(owner, menuItem).PerformClick();

    /// <summary>
    /// Answers the next modal windows in turn: a file dialog gets the answer as its file name, a
    /// message box has the button of that text pressed.
    /// </summary>
    public static void Answer(params string[] answers)
    {
        var queue = new Queue<string>(answers);
        Messages.Clear();
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.GetType().Namespace == "System.Windows.Forms");
            if (dialog == null || queue.Count == 0) return;
            string answer = queue.Dequeue();
            var controls = dialog.Controls.Cast<Control>().ToList();
            var buttons = controls.OfType<Button>();
            Button button;
            if (Get<string>(dialog, "msgbox_text") is string text)
            {
                Messages.Add(text);
                button = buttons.First(b => b.Text.Replace("&", "") == answer);
            }
            else
            {
                controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = answer;
                button = buttons.First(b => b.Text != "Cancel");
            }
            button.PerformClick();
            if (queue.Count == 0) timer.Dispose();
        };
        timer.Start();
    }

    /// <summary>
    /// Starts the main window as Program.Main does in a new process, with no saved settings
    /// unless keepSettings, and waits until its games are listed and the saved game is restored,
    /// after which the file's name is shown.
    /// </summary>
    public static GameForm Start(bool keepSettings = false)
    {
        if (!keepSettings)
        {
            Properties.Settings.Default.RecentFiles = null;
            Properties.Settings.Default.LastGameNumber = 0;
            Properties.Settings.Default.LastPlyNumber = 0;
            Properties.Settings.Default.Save();
        }
        foreach (var remembered in typeof(FilterGamesForm).GetProperties(BindingFlags.Public | BindingFlags.Static))
        {
            remembered.SetValue(null, null);
        }
        var form = new GameForm();
        form.Show();
        Pump(() => form.Visible && form.CurrentGame != null && !Get<bool>(form, "isBusy") && Get<Label>(form, "lblCurrentFile").Text != "");
        return form;
    }

    public static int Rows(GameForm form) => Get<DataGridView>(form, "dgvGames").Rows.Count;

    /// <summary>
    /// Writes a file with the given text to a new temporary folder.
    /// </summary>
    public static string WriteFile(string name, string text)
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, name);
        File.WriteAllText(file, text);
        return file;
    }

    /// <summary>
    /// The position after the moves, played from the initial position.
    /// </summary>
    public static byte[] After(string moves) => RepertoireLineParser.ParseGamePositions([moves])[0];
}
