using System;
using System.Drawing;
using System.Windows.Forms;

class Pomodoro : Form
{
    /// <summary>
    /// Ticks arrive on the UI thread, so handlers may touch controls directly.
    /// </summary>
    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
    int left = 25 * 60;
    bool running;
    Label lbl = new Label();
    Button btnStart = new Button();
    Button btnReset = new Button();
    Label tip = new Label();
    public Pomodoro()
    {
        Text = "番茄钟 · 25 分钟专注";
        ClientSize = new Size(430, 280);
        StartPosition = FormStartPosition.CenterScreen;
        BackColor = Color.FromArgb(20, 32, 52);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        Font = new Font("Microsoft YaHei UI", 12f);
        lbl.Bounds = new Rectangle(0, 34, 430, 110);
        lbl.TextAlign = ContentAlignment.MiddleCenter;
        lbl.Font = new Font("Consolas", 56f, FontStyle.Bold);
        lbl.ForeColor = Color.FromArgb(120, 220, 205);
        lbl.Text = "25:00";
        Controls.Add(lbl);
        tip.Bounds = new Rectangle(0, 140, 430, 24);
        tip.TextAlign = ContentAlignment.MiddleCenter;
        tip.ForeColor = Color.FromArgb(150, 170, 195);
        tip.Font = new Font("Microsoft YaHei UI", 10f);
        tip.Text = "点开始，专注 25 分钟";
        Controls.Add(tip);
        btnStart.Text = "开始";
        btnStart.Bounds = new Rectangle(96, 182, 112, 48);
        btnStart.Click += new EventHandler(BtnStart_Click);
        Controls.Add(btnStart);
        btnReset.Text = "重置";
        btnReset.Bounds = new Rectangle(222, 182, 112, 48);
        btnReset.Click += new EventHandler(BtnReset_Click);
        Controls.Add(btnReset);
        timer.Interval = 1000;
        timer.Tick += new EventHandler(Timer_Tick);
    }
    [STAThread] static void Main() { Application.Run(new Pomodoro()); }
    void BtnStart_Click(object sender, EventArgs e)
    {
        // Toggle first: after time ran out running is false, so the next click makes it true and
        // the check below restarts a full 1500-second session.
        running = !running;
        if (running && left <= 0)
        {
            left = 25 * 60;
            lbl.ForeColor = Color.FromArgb(120, 220, 205);
            Show();
        }
        btnStart.Text = running ? "暂停" : "继续";
        tip.Text = running ? "专注中，别开小差" : "已暂停";
        if (!running) timer.Stop(); else timer.Start();
    }
    void BtnReset_Click(object sender, EventArgs e)
    {
        timer.Stop();
        running = false;
        left = 25 * 60;
        btnStart.Text = "开始";
        tip.Text = "点开始，专注 25 分钟";
        lbl.ForeColor = Color.FromArgb(120, 220, 205);
        Show();
    }
    void Timer_Tick(object sender, EventArgs e)
    {
        left--;
        if (left <= 0)
        {
            // Stop before the modal MessageBox, whose message loop would otherwise keep delivering
            // ticks.
            timer.Stop();
            running = false;
            // Clamp so the display reads 00:00 rather than a negative value.
            left = 0;
            btnStart.Text = "开始";
            lbl.ForeColor = Color.FromArgb(255, 120, 120);
            Show();
            tip.Text = "时间到，休息 5 分钟吧";
            // A failed sound is ignored so the message still appears.
            try { System.Media.SystemSounds.Exclamation.Play(); } catch {}
            MessageBox.Show("25 分钟到了，起来活动一下吧！", "番茄钟", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        Show();
    }
    /// <summary>
    /// Hides Control.Show(), so every unqualified Show() call in this class redraws the label and
    /// never shows the form. Example: left = 1499 gives "24:59".
    /// </summary>
    void Show()
    {
        lbl.Text = string.Format("{0:00}:{1:00}", left / 60, left % 60);
    }
}
