/*
 * A single-window note editor that keeps one text file beside the executable. Edits only set a
 * dirty flag. A UI-thread timer writes the text when that flag is set, checking every 1.2 seconds,
 * and closing the form forces one last write. The strip above the text box shows the file path,
 * the last save time or any read or write error.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

class StickyNote : Form
{
    TextBox box = new TextBox();
    Label state = new Label();
    Timer saveTimer = new Timer();
    /// <summary>
    /// Set by any text change and cleared only by a successful Save. Both run on the UI thread,
    /// because the WinForms timer ticks there.
    /// </summary>
    bool dirty;

    /// <summary>
    /// Rebuilt on every access, so the note is always note.txt in the executable's directory.
    /// </summary>
    string FilePath
    {
        get
        {
            string dir = Path.GetDirectoryName(Application.ExecutablePath);
            return Path.Combine(dir, "note.txt");
        }
    }

    /// <summary>
    /// WinForms requires a single-threaded apartment on the UI thread.
    /// </summary>
    [STAThread]
    static void Main()
    {
        Application.Run(new StickyNote());
    }

    public StickyNote()
    {
        Text = "便签本";
        ClientSize = new Size(560, 600);
        StartPosition = FormStartPosition.CenterScreen;
        BackColor = Color.FromArgb(20, 32, 52);
        Font = new Font("Microsoft YaHei UI", 12);

        state.Bounds = new Rectangle(0, 0, 560, 26);
        state.TextAlign = ContentAlignment.MiddleLeft;
        state.Padding = new Padding(12, 0, 0, 0);
        state.ForeColor = Color.FromArgb(120, 140, 165);
        state.BackColor = Color.FromArgb(14, 24, 40);
        state.Font = new Font("Microsoft YaHei UI", 9);
        state.Text = "自动保存";
        Controls.Add(state);

        box.Multiline = true;
        box.ScrollBars = ScrollBars.Vertical;
        // Starts just below the 26-pixel status strip and fills the rest of the 600-pixel client
        // height.
        box.Bounds = new Rectangle(0, 26, 560, 574);
        box.BorderStyle = BorderStyle.None;
        box.BackColor = Color.FromArgb(12, 20, 34);
        box.ForeColor = Color.FromArgb(225, 235, 248);
        box.Font = new Font("Microsoft YaHei UI", 14);
        box.TextChanged += Box_TextChanged;
        Controls.Add(box);

        saveTimer.Interval = 1200;
        saveTimer.Tick += (s, e) => Save();
        saveTimer.Start();
        // Setting box.Text inside Load raises TextChanged, so the loaded text is marked dirty and
        // rewritten on the first tick.
        Load();
    }

    void Load()
    {
        try
        {
            // A missing file leaves the box empty, and the first save creates it.
            if (File.Exists(FilePath))
                box.Text = File.ReadAllText(FilePath);
        }
        catch (Exception ex)
        {
            // An unread note must not be saved over, so the box is locked.
            box.ReadOnly = true;
            state.Text = "读取失败：" + ex.Message;
            return;
        }
        state.Text = "自动保存 · " + FilePath;
    }

    void Box_TextChanged(object sender, EventArgs e)
    {
        dirty = true;
    }

    void Save()
    {
        if (!dirty) return;
        try
        {
            File.WriteAllText(FilePath, box.Text);
            // Cleared only once written, so a failed save is retried at the next tick or on close.
            dirty = false;
            state.Text = "已保存 " + DateTime.Now.ToString("HH:mm:ss") + " · " + FilePath;
        }
        catch (Exception ex)
        {
            state.Text = "保存失败：" + ex.Message;
        }
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // Runs before the base call so that edits made since the last tick still reach disk.
        Save();
        base.OnFormClosing(e);
    }
}
