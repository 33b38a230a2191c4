/*
 * A flashcard window where the user edits a word list in a text box, one entry per line, with a
 * pipe separating the word from its meaning. Every text change parses the list into cards, resets
 * to the first card, writes the text to words.txt beside the executable, and redraws. The show
 * button or Space reveals the current meaning. The next button or Enter jumps to a random card.
 * The constructor calls Load only after every control exists, because filling the text box
 * triggers parsing and rendering.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

class WordCards : Form {
    TextBox list = new TextBox();
    Label word = new Label(), meaning = new Label();
    Button btnShow = new Button(), btnNext = new Button();
    Label progress = new Label();
    /// <summary>
    /// Each card is a two-element array: the word at index 0 and the meaning at index 1, which may
    /// be empty.
    /// </summary>
    List<string[]> cards = new List<string[]>();
    /// <summary>
    /// Index of the current card in cards; it is only used while cards is non-empty.
    /// </summary>
    int idx;
    Random rnd = new Random();
    const string Sample = "apple|苹果\r\nlibrary|图书馆\r\nweather|天气\r\npractice|练习\r\nimportant|重要的\r\nbecause|因为\r\ntogether|一起\r\ndifferent|不同的";

    string FilePath {
        get {
            string dir = Path.GetDirectoryName(Application.ExecutablePath);
            return Path.Combine(dir, "words.txt");
        }
    }

    public WordCards() {
        Text = "单词卡";
        ClientSize = new Size(560, 620);
        StartPosition = FormStartPosition.CenterScreen;
        BackColor = Color.FromArgb(20, 32, 52);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        Font = new Font("Microsoft YaHei UI", 12);

        Label heading = new Label();
        heading.Text = "词表（每行：单词|释义）";
        heading.Bounds = new Rectangle(20, 12, 400, 22);
        heading.ForeColor = Color.FromArgb(150, 170, 195);
        heading.Font = new Font("Microsoft YaHei UI", 9);
        Controls.Add(heading);

        list.Bounds = new Rectangle(20, 38, 520, 130);
        list.Multiline = true;
        list.ScrollBars = ScrollBars.Vertical;
        list.BackColor = Color.FromArgb(12, 20, 34);
        list.ForeColor = Color.FromArgb(200, 215, 235);
        list.BorderStyle = BorderStyle.FixedSingle;
        list.Font = new Font("Microsoft YaHei UI", 10);
        // Every keystroke in the list parses it again, saves it and jumps back to the first card.
        list.TextChanged += delegate { Reload(); };
        Controls.Add(list);

        progress.Bounds = new Rectangle(20, 174, 520, 22);
        progress.ForeColor = Color.FromArgb(120, 140, 165);
        progress.Font = new Font("Microsoft YaHei UI", 9);
        Controls.Add(progress);

        word.Bounds = new Rectangle(20, 200, 520, 100);
        word.TextAlign = ContentAlignment.MiddleCenter;
        word.Font = new Font("Consolas", 40, FontStyle.Bold);
        word.ForeColor = Color.FromArgb(120, 220, 205);
        word.Text = "—";
        Controls.Add(word);

        meaning.Bounds = new Rectangle(20, 302, 520, 70);
        meaning.TextAlign = ContentAlignment.MiddleCenter;
        meaning.Font = new Font("Microsoft YaHei UI", 20);
        meaning.ForeColor = Color.FromArgb(220, 232, 248);
        Controls.Add(meaning);

        btnShow.Text = "看释义";
        btnShow.Bounds = new Rectangle(70, 396, 180, 54);
        btnShow.BackColor = Color.FromArgb(60, 90, 160);
        btnShow.ForeColor = Color.White;
        btnShow.FlatStyle = FlatStyle.Flat;
        btnShow.FlatAppearance.BorderSize = 0;
        btnShow.Click += BtnShow_Click;
        Controls.Add(btnShow);

        btnNext.Text = "下一个";
        btnNext.Bounds = new Rectangle(310, 396, 180, 54);
        btnNext.BackColor = Color.FromArgb(18, 165, 160);
        btnNext.ForeColor = Color.White;
        btnNext.FlatStyle = FlatStyle.Flat;
        btnNext.FlatAppearance.BorderSize = 0;
        btnNext.Click += BtnNext_Click;
        Controls.Add(btnNext);

        Label tip = new Label();
        tip.Bounds = new Rectangle(20, 470, 520, 60);
        tip.TextAlign = ContentAlignment.MiddleCenter;
        tip.ForeColor = Color.FromArgb(110, 130, 155);
        tip.Font = new Font("Microsoft YaHei UI", 9);
        tip.Text = "词表会自动保存到同目录 words.txt，可以随时改。\r\n空格键 = 看释义，回车 = 下一个";
        Controls.Add(tip);

        // Lets the form see keys before the focused control does, so the shortcuts work while a
        // button has focus.
        KeyPreview = true;
        KeyDown += WordCards_KeyDown;
        Load();
    }

    void Load() {
        // A missing or unreadable file falls back to the sample list. The reload writes it to disk
        // for a missing file; an unreadable one locks the list, so it is not saved over.
        try { list.Text = File.Exists(FilePath) ? File.ReadAllText(FilePath) : Sample; }
        catch { list.ReadOnly = true; list.Text = Sample; }
        // Setting the text raises TextChanged only if the text differs from what the box holds, so
        // an empty file would otherwise never be parsed or rendered.
        Reload();
    }

    void Save() {
        if (list.ReadOnly) return;
        // Write failures are ignored, and the cards in memory keep working unsaved.
        try { File.WriteAllText(FilePath, list.Text); }
        catch { }
    }

    void Reload() {
        cards.Clear();
        // Removing carriage returns before splitting on newlines handles both CRLF and LF line
        // endings.
        string[] lines = list.Text.Replace("\r", "").Split('\n');
        foreach (string l in lines) {
            string t = l.Trim();
            if (t.Length == 0) continue;
            // Only the first pipe splits the line, so "a|b|c" gives the word "a" and the meaning
            // "b|c". A line with no pipe gets an empty meaning.
            int i = t.IndexOf('|');
            if (i < 0) cards.Add(new string[] { t, "" });
            else cards.Add(new string[] { t.Substring(0, i).Trim(), t.Substring(i + 1).Trim() });
        }
        // The list may have shrunk, so the index is reset to keep it in range.
        idx = 0;
        Save();
        Render();
    }

    void Render() {
        if (cards.Count == 0) { word.Text = "—"; meaning.Text = ""; progress.Text = "词表是空的"; return; }
        progress.Text = "第 " + (idx + 1) + " / " + cards.Count + " 个";
        word.Text = cards[idx][0];
        meaning.Text = "";
    }

    void BtnShow_Click(object sender, EventArgs e) {
        if (cards.Count == 0) return;
        meaning.Text = cards[idx][1];
    }

    void BtnNext_Click(object sender, EventArgs e) {
        if (cards.Count == 0) return;
        // The pick may repeat the current card; with a single card it is always 0.
        idx = rnd.Next(cards.Count);
        Render();
    }

    void WordCards_KeyDown(object sender, KeyEventArgs e) {
        // Keys typed into the list reach it unchanged, so Space and Enter still edit the text
        // there.
        if (list.Focused) return;
        // Suppressing the key stops it from also reaching the focused control, such as a button
        // that would click again.
        if (e.KeyCode == Keys.Space) { BtnShow_Click(sender, e); e.SuppressKeyPress = true; }
        else if (e.KeyCode == Keys.Return) { BtnNext_Click(sender, e); e.SuppressKeyPress = true; }
    }

    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread.
    /// </summary>
    [STAThread]
    static void Main() {
        Application.Run(new WordCards());
    }
}
