/*
 * Shows a random name picker whose roster is kept in a text box and copied to names.txt next to
 * the executable. The constructor builds the controls and attaches the change handler before
 * loading the file, so a successful load also writes the text straight back. Each pick reads the
 * text box again through List, so edits take effect at once.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal class RollCall : Form {
    /// <summary>
    /// Resolved next to the running executable, not the working directory.
    /// </summary>
    private string FilePath {
        get {
            string dir = Path.GetDirectoryName(Application.ExecutablePath);
            return Path.Combine(dir, "names.txt");
        }
    }

    private TextBox names = new TextBox();
    private Label result = new Label();
    private Button btnPick = new Button();
    private Label count = new Label();
    private Random rnd = new Random();

    public RollCall() {
        Text = "随机点名";
        ClientSize = new Size(520, 560);
        StartPosition = FormStartPosition.CenterScreen;
        BackColor = Color.FromArgb(20, 32, 52);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        Font = new Font("Microsoft YaHei UI", 12f);

        Label heading = new Label();
        heading.Text = "名单（一行一个名字）";
        heading.Bounds = new Rectangle(22, 16, 300, 24);
        heading.ForeColor = Color.FromArgb(150, 170, 195);
        heading.Font = new Font("Microsoft YaHei UI", 10f);
        Controls.Add(heading);

        names.Bounds = new Rectangle(22, 44, 476, 180);
        names.Multiline = true;
        names.ScrollBars = ScrollBars.Vertical;
        names.BackColor = Color.FromArgb(12, 20, 34);
        names.ForeColor = Color.FromArgb(220, 232, 248);
        names.BorderStyle = BorderStyle.FixedSingle;
        names.Font = new Font("Microsoft YaHei UI", 12f);
        // Saves on every keystroke, so the file follows the box; SaveNames ignores write errors.
        names.TextChanged += delegate { SaveNames(); UpdateCount(); };
        Controls.Add(names);

        count.Bounds = new Rectangle(22, 230, 476, 22);
        count.ForeColor = Color.FromArgb(120, 140, 165);
        count.Font = new Font("Microsoft YaHei UI", 9f);
        Controls.Add(count);

        result.Bounds = new Rectangle(22, 262, 476, 140);
        result.TextAlign = ContentAlignment.MiddleCenter;
        result.Font = new Font("Microsoft YaHei UI", 46f, FontStyle.Bold);
        result.ForeColor = Color.FromArgb(120, 220, 205);
        result.BackColor = Color.FromArgb(12, 20, 34);
        result.Text = "—";
        Controls.Add(result);

        btnPick.Text = "抽一个";
        btnPick.Bounds = new Rectangle(150, 424, 220, 60);
        btnPick.Font = new Font("Microsoft YaHei UI", 16f, FontStyle.Bold);
        btnPick.BackColor = Color.FromArgb(18, 165, 160);
        btnPick.ForeColor = Color.White;
        btnPick.FlatStyle = FlatStyle.Flat;
        btnPick.FlatAppearance.BorderSize = 0;
        btnPick.Click += BtnPick_Click;
        Controls.Add(btnPick);

        // When the file is missing, no text is set and no change event fires, so this UpdateCount
        // call still fills in the count.
        LoadNames();
        UpdateCount();
    }

    private void LoadNames() {
        try {
            if (File.Exists(FilePath)) {
                names.Text = File.ReadAllText(FilePath);
            }
        } catch {
            // An unread roster must not be saved over, so the list is locked.
            names.ReadOnly = true;
            result.Text = "名单读取失败";
        }
    }

    private void SaveNames() {
        try {
            File.WriteAllText(FilePath, names.Text);
        } catch {
        }
    }

    private void UpdateCount() {
        count.Text = "共 " + List().Length + " 人（名单会自动保存）";
    }

    /// <summary>
    /// Drops carriage returns, splits on line feeds, trims each line and skips blank ones:
    /// "Amy\r\n\r\n Bob \r\n" gives ["Amy", "Bob"]. Duplicates stay, so a name listed twice is
    /// twice as likely to be drawn.
    /// </summary>
    private string[] List() {
        string[] raw = names.Text.Replace("\r", "").Split('\n');
        var list = new System.Collections.Generic.List<string>();
        for (int i = 0; i < raw.Length; i++) {
            string n = raw[i].Trim();
            if (n.Length > 0) list.Add(n);
        }
        return list.ToArray();
    }

    private void BtnPick_Click(object sender, EventArgs e) {
        string[] list = List();
        if (list.Length == 0) {
            result.Text = "先填名单";
            return;
        }
        // Flashes 12 random names 55 ms apart, about 0.66 s in total. Sleep blocks the UI thread,
        // so Refresh forces each repaint that the stalled message loop would skip.
        for (int i = 0; i < 12; i++) {
            result.Text = list[rnd.Next(list.Length)];
            result.Refresh();
            System.Threading.Thread.Sleep(55);
        }
        // Drawn separately from the last flashed name, so the shown name may change once more.
        result.Text = list[rnd.Next(list.Length)];
        try {
            System.Media.SystemSounds.Asterisk.Play();
        } catch {
        }
    }

    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread.
    /// </summary>
    [STAThread]
    private static void Main() {
        Application.Run(new RollCall());
    }
}
