/*
 * Checks repertoire files as the main window makes, fills and copies them, and as the
 * ManageRepertoire dialog adds, removes, saves and cancels their positions. Results are read back
 * with RepertoireLineParser, the same parser the program uses.
 */
namespace ChessSpider.Tests;

/// <summary>
/// Repertoire files made and filled from the main window, and managed in their dialog.
/// </summary>
public class RepertoireTests
{
    [Fact]
    public void ACreatedRepertoireFileGetsTheBoardsPositionsOnce()
    {
        using var form = Ui.Start();
        Ui.Answer("OK");
        Ui.Click(form, "menuPosition_AddToRepertoire");
        // Adding to the repertoire without an open repertoire file is refused with this message.
        Assert.Equal(["Please open a Repertoire file first."], Ui.Messages);

        string file = Path.Combine(Path.GetDirectoryName(Ui.WriteFile("x.txt", "")), "mine.txt");
        Ui.Answer(file, "OK");
        // The first answer names the new file; the second closes the confirmation.
        Ui.Click(form, "menuRepertoire_CreateRepertoireFile");
        Assert.True(File.Exists(file));
        Ui.Call(form, "GotoPosition", form.CurrentGame.StartingPosition, 2, true);
        Ui.Click(form, "menuPosition_AddToRepertoire");
        // The ply 2 position is added twice but stored once; the ply 3 position adds a second
        // line.
        Ui.Click(form, "menuPosition_AddToRepertoire");
        Ui.Call(form, "GotoPosition", form.CurrentGame.StartingPosition, 3, true);
        Ui.Click(form, "menuPosition_AddToRepertoire");
        new RepertoireLineParser().GetWhitePositions(file, out var positions);
        // Plies 2 and 3 of the first fallback game are the positions after e4 e5 and after e4 e5
        // f4.
        Assert.Equal([Ui.After("e4 e5"), Ui.After("e4 e5 f4")], positions);

        string copy = file.Replace("mine", "copy");
        Ui.Answer(copy, "OK");
        Ui.Click(form, "menuRepertoire_CopyRepertoireFile");
        // The copy has exactly the same contents as the source.
        Assert.Equal(File.ReadAllText(file), File.ReadAllText(copy));
    }

    [Fact]
    public void TheManageDialogAddsRemovesSavesAndCancels()
    {
        string file = Ui.WriteFile("rep.txt", "1. e4 e5\n1. d4\n");
        // The dialog starts from the two positions in the file, with the board position after c4
        // ready to add.
        var dialog = new ManageRepertoire(Ui.After("c4"), file);
        dialog.Show();
        var info = Ui.Get<Label>(dialog, "lblInfo");
        Ui.Pump(() => info.Text == "2 positions.");

        Ui.Get<Button>(dialog, "btnAddToRepertoire").PerformClick();
        Ui.Get<TextBox>(dialog, "txtFEN").Text = "8/8/8/8/8/8/8/K6k w - - 0 1";
        Ui.Get<Button>(dialog, "btnAddFENToRepertoire").PerformClick();
        // Adding the board position and then a full FEN makes four positions.
        Assert.Equal("4 positions.", info.Text);
        Ui.Answer("OK");
        Ui.Get<TextBox>(dialog, "txtFEN").Text = "8/8/8/8/8/8/8/K6k9";
        Ui.Get<Button>(dialog, "btnAddFENToRepertoire").PerformClick();
        // A placement ending in "k9" is refused, and the count stays at four.
        Assert.Equal(["Invalid FEN position."], Ui.Messages);

        var board = Ui.Get<FlowLayoutPanel>(dialog, "pnlRepertoirePositions").Controls[0];
        // Clicking the first board removes it (the e4 e5 position), leaving three.
        typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(board, [EventArgs.Empty]);
        Assert.Equal("3 positions.", info.Text);
        // Yes confirms the save; OK closes the success message, which is the second message.
        Ui.Answer("Yes", "OK");
        Ui.Get<Button>(dialog, "btnSave").PerformClick();
        Assert.Equal("Successfully saved positions to your Repertoire file.", Ui.Messages[1]);
        // The file now holds the remaining three positions in dialog order; the FEN one is
        // compared by its placement only.
        Assert.Equal([Ui.After("d4"), Ui.After("c4"), FEN.GetPositionFromFEN("8/8/8/8/8/8/8/K6k")], RepertoireLineParser.ParseGamePositions([.. File.ReadAllLines(file)]));

        Ui.Answer("Yes");
        Ui.Get<Button>(dialog, "btnCancel").PerformClick();
        Ui.Pump(() => dialog.IsDisposed);
        // Cancel asks before dropping unsaved changes, and once confirmed the dialog is disposed.
        Assert.Equal(["Are you sure? Unsaved changes will be lost."], Ui.Messages);
    }
}
