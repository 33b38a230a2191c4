/*
 * Checks the roll-call form, which keeps a name list in a text box, saves it to names.txt, shows a
 * head count and draws one name into a result label. Each test works on the path from Ui.Beside,
 * and Dispose calls Ui.Beside again after every test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class RollCallTests : IDisposable
{
    readonly string file = Ui.Beside("names.txt");

    public void Dispose() { Ui.Beside("names.txt"); }

    [Fact]
    public void EachEditIsSavedCountedAndLoadedAtTheNextStart()
    {
        // Two names separated by \n count as two people.
        File.WriteAllText(file, "张三\n李四");
        using (Form rollCall = Ui.Open("RollCall"))
        {
            Assert.Equal("共 2 人（名单会自动保存）", Ui.Get<Label>(rollCall, 1).Text);
            Ui.Get<TextBox>(rollCall, 0).Text = "张三\n李四\n王五";
            // Assigning Text is enough to save: the file matches the box straight after the
            // assignment, with no button or tick.
            Assert.Equal("张三\n李四\n王五", File.ReadAllText(file));
            Assert.Equal("共 3 人（名单会自动保存）", Ui.Get<Label>(rollCall, 1).Text);
        }
        // A second form opened afterwards reads the saved file back into the box.
        using (Form rollCall = Ui.Open("RollCall"))
            Assert.Equal("张三\n李四\n王五", Ui.Get<TextBox>(rollCall, 0).Text);
    }

    [Fact]
    public void PickShowsAListedNameOrAsksForAList()
    {
        using (Form rollCall = Ui.Open("RollCall"))
        {
            Label result = Ui.Get<Label>(rollCall, 2);
            Ui.Get<TextBox>(rollCall, 0).Text = "张三\n李四";
            Ui.Button(rollCall, "抽一个").PerformClick();
            // The draw is random, so only membership in the list is asserted.
            Assert.Contains(result.Text, new[] { "张三", "李四" });

            Ui.Get<TextBox>(rollCall, 0).Text = "";
            Ui.Button(rollCall, "抽一个").PerformClick();
            // An empty list gives a prompt instead of a name.
            Assert.Equal("先填名单", result.Text);
        }
    }

    [Fact]
    public void TheListDropsBlankLinesTrimsNamesAndKeepsDuplicates()
    {
        using (Form rollCall = Ui.Open("RollCall"))
        {
            // Blank lines are dropped and " 张三 " is trimmed, but the repeat is kept: two entries,
            // both 张三, so the draw is certain.
            Ui.Get<TextBox>(rollCall, 0).Text = "\r\n 张三 \r\n\r\n张三\r\n";
            Assert.Equal("共 2 人（名单会自动保存）", Ui.Get<Label>(rollCall, 1).Text);
            Ui.Button(rollCall, "抽一个").PerformClick();
            Assert.Equal("张三", Ui.Get<Label>(rollCall, 2).Text);
        }
    }

    [Fact]
    public void AnUnreadableListIsShownLockedAndKeptOnDisk()
    {
        File.WriteAllText(file, "张三");
        // If the file cannot be read at start, the result label reports it and the box is
        // read-only, and the list on disk is left unchanged.
        Form rollCall = Ui.OpenWhileLocked("RollCall", file);
        Assert.Equal("名单读取失败", Ui.Get<Label>(rollCall, 2).Text);
        Assert.True(Ui.Get<TextBox>(rollCall, 0).ReadOnly);
        rollCall.Close();

        Assert.Equal("张三", File.ReadAllText(file));
    }
}
