/*
 * Checks the sticky note form, which loads note.txt into a text box, saves edits on a timer tick
 * and again on close, and reports each save or failure in a status label.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class StickyNoteTests : IDisposable
{
    readonly string file = Ui.Beside("note.txt");

    public void Dispose() { Ui.Beside("note.txt"); }

    [Fact]
    public void TypingIsSavedWithinATick()
    {
        using (Form note = Ui.Open("StickyNote"))
        {
            Label state = Ui.Get<Label>(note, 0);
            Ui.Get<TextBox>(note, 0).Text = "买牛奶";

            // Saving waits for a tick, so the test pumps messages until the file appears.
            Assert.True(Ui.PumpUntil(() => File.Exists(file)));
            Assert.Equal("买牛奶", File.ReadAllText(file));
            // The status shows the save time as hh:mm:ss and ends with the file path.
            Assert.Matches(@"^已保存 \d\d:\d\d:\d\d · ", state.Text);
            Assert.EndsWith(file, state.Text);
        }
    }

    [Fact]
    public void NoteIsLoadedAtStartAndAPendingEditIsSavedOnClose()
    {
        File.WriteAllText(file, "第一行");
        Form note = Ui.Open("StickyNote");
        TextBox box = Ui.Get<TextBox>(note, 0);
        Assert.Equal("第一行", box.Text);

        box.Text = "第二行";
        note.Close();

        Assert.Equal("第二行", File.ReadAllText(file));
    }

    [Fact]
    public void AFailedSaveIsRetriedOnClose()
    {
        // A directory with the note's file name makes every write fail, so the status turns to a
        // failure.
        Directory.CreateDirectory(file);
        Form note = Ui.Open("StickyNote");
        Label state = Ui.Get<Label>(note, 0);
        Ui.Get<TextBox>(note, 0).Text = "hello";
        Assert.True(Ui.PumpUntil(() => state.Text.StartsWith("保存失败：")));

        // Removing the directory lets the save on close succeed, which shows the failed edit was
        // still pending.
        Directory.Delete(file);
        note.Close();

        Assert.Equal("hello", File.ReadAllText(file));
    }

    [Fact]
    public void AnUnreadableNoteIsShownLockedAndKeptOnDisk()
    {
        File.WriteAllText(file, "旧笔记");
        Form note = Ui.OpenWhileLocked("StickyNote", file);
        // After a failed read the box is read-only, and closing leaves the old note untouched.
        Assert.StartsWith("读取失败：", Ui.Get<Label>(note, 0).Text);
        Assert.True(Ui.Get<TextBox>(note, 0).ReadOnly);
        note.Close();

        Assert.Equal("旧笔记", File.ReadAllText(file));
    }
}
