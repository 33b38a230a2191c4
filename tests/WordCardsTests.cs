/*
 * Checks the word card form, where each line of the list box is "word|meaning" and every edit is
 * saved to words.txt. Labels show the progress, the current word and its meaning. Without a file,
 * the form writes an eight-card sample. Buttons and the WordCards_KeyDown handler reveal the
 * meaning or move to another card.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class WordCardsTests : IDisposable
{
    readonly string file = Ui.Beside("words.txt");

    public void Dispose() { Ui.Beside("words.txt"); }

    [Fact]
    public void FirstStartWritesTheSampleAndEditsAreSaved()
    {
        using (Form cards = Ui.Open("WordCards"))
        {
            Label progress = Ui.Get<Label>(cards, 1);
            // No file exists yet, so the eight-card sample is shown and also written to disk,
            // starting with apple.
            Assert.Equal("第 1 / 8 个", progress.Text);
            Assert.Equal("apple", Ui.Get<Label>(cards, 2).Text);
            Assert.StartsWith("apple|苹果\r\nlibrary|图书馆", File.ReadAllText(file));

            Ui.Get<TextBox>(cards, 0).Text = "cat|猫\r\ndog|狗";
            // Each edit is written as typed, and progress restarts at the first of the new count.
            Assert.Equal("cat|猫\r\ndog|狗", File.ReadAllText(file));
            Assert.Equal("第 1 / 2 个", progress.Text);

            Ui.Get<TextBox>(cards, 0).Text = "";
            // An empty list replaces the progress with a message.
            Assert.Equal("词表是空的", progress.Text);
        }
    }

    [Fact]
    public void ShowMeaningByButtonOrSpace()
    {
        File.WriteAllText(file, "cat|猫");
        using (Form cards = Ui.Open("WordCards"))
        {
            Label meaning = Ui.Get<Label>(cards, 3);
            Ui.Button(cards, "看释义").PerformClick();
            Assert.Equal("猫", meaning.Text);

            Ui.Button(cards, "下一个").PerformClick();
            // Moving on hides the meaning again, even when the only card comes back.
            Assert.Equal("", meaning.Text);
            // With a button focused, Space still reveals the meaning rather than only pressing the
            // button.
            Ui.Button(cards, "下一个").Focus();
            Ui.Call(cards, "WordCards_KeyDown", cards, new KeyEventArgs(Keys.Space));
            Assert.Equal("猫", meaning.Text);
        }
    }

    [Fact]
    public void NextShowsACardOfTheListByButtonOrEnter()
    {
        File.WriteAllText(file, "cat|猫\r\ndog|狗");
        using (Form cards = Ui.Open("WordCards"))
        {
            Label word = Ui.Get<Label>(cards, 2), meaning = Ui.Get<Label>(cards, 3);
            Ui.Button(cards, "看释义").PerformClick();
            Ui.Button(cards, "下一个").PerformClick();
            Assert.Contains(word.Text, new[] { "cat", "dog" });
            Assert.Equal("", meaning.Text);

            // With the meaning shown and the reveal button focused, Enter must move on and clear
            // the meaning instead of revealing again.
            Ui.Button(cards, "看释义").Focus();
            Ui.Button(cards, "看释义").PerformClick();
            Ui.Call(cards, "WordCards_KeyDown", cards, new KeyEventArgs(Keys.Return));
            Assert.Contains(word.Text, new[] { "cat", "dog" });
            Assert.Equal("", meaning.Text);
        }
    }

    [Fact]
    public void OnlyTheFirstBarSplitsAndALineWithoutOneHasNoMeaning()
    {
        using (Form cards = Ui.Open("WordCards"))
        {
            // Only the first bar splits and both sides are trimmed, so "a | b|c" gives the word
            // "a" and the meaning "b|c".
            Ui.Get<TextBox>(cards, 0).Text = "a | b|c\r\n";
            Ui.Button(cards, "看释义").PerformClick();
            Assert.Equal("a", Ui.Get<Label>(cards, 2).Text);
            Assert.Equal("b|c", Ui.Get<Label>(cards, 3).Text);

            // A line without a bar is all word, with an empty meaning.
            Ui.Get<TextBox>(cards, 0).Text = "plain";
            Ui.Button(cards, "看释义").PerformClick();
            Assert.Equal("plain", Ui.Get<Label>(cards, 2).Text);
            Assert.Equal("", Ui.Get<Label>(cards, 3).Text);
        }
    }

    [Fact]
    public void AnUnreadableListShowsTheSampleLockedAndKeepsTheFile()
    {
        File.WriteAllText(file, "cat|猫");
        Form cards = Ui.OpenWhileLocked("WordCards", file);
        // On a read failure the sample's eight cards are shown in a read-only box, and even
        // setting Text from code does not overwrite the file.
        Assert.Equal("第 1 / 8 个", Ui.Get<Label>(cards, 1).Text);
        Assert.True(Ui.Get<TextBox>(cards, 0).ReadOnly);
        Ui.Get<TextBox>(cards, 0).Text = "dog|狗";
        cards.Close();

        Assert.Equal("cat|猫", File.ReadAllText(file));
    }
}
