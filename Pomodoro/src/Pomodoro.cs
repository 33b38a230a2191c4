/*
 * A WinForms window that counts a 25-minute session down one second at a time. The constructor
 * lays out the clock, the hint label and two buttons, and wires their clicks and the one-second
 * timer tick. Main runs the form. Start toggles between running and paused, Reset restores the
 * full count, and each tick decrements the shared field left and redraws through UpdateClock.
 * Reaching zero stops the timer, turns the clock red, plays a sound and shows a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

class Pomodoro : Form
{
    Timer timer = new Timer();
    /// <summary>
    /// Seconds remaining: 25 * 60 = 1500, shown as 25:00.
    /// </summary>
    int left = 25 * 60;
    bool running;
    Label clock = new Label();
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
        clock.Bounds = new Rectangle(0, 34, 430, 110);
        clock.TextAlign = ContentAlignment.MiddleCenter;
        clock.Font = new Font("Consolas", 56f, FontStyle.Bold);
        clock.ForeColor = Color.FromArgb(120, 220, 205);
        clock.Text = "25:00";
        Controls.Add(clock);
        tip.Bounds = new Rectangle(0, 140, 430, 24);
        tip.TextAlign = ContentAlignment.MiddleCenter;
        tip.ForeColor = Color.FromArgb(150, 170, 195);
        tip.Font = new Font("Microsoft YaHei UI", 10f);
        tip.Text = "点开始，专注 25 分钟";
        Controls.Add(tip);
        btnStart.Text = "开始";
        btnStart.Bounds = new Rectangle(96, 182, 112, 48);
        btnStart.Click += BtnStart_Click;
        Controls.Add(btnStart);
        btnReset.Text = "重置";
        btnReset.Bounds = new Rectangle(222, 182, 112, 48);
        btnReset.Click += BtnReset_Click;
        Controls.Add(btnReset);
        timer.Interval = 1000;
        timer.Tick += Timer_Tick;
    }
    [STAThread] static void Main() { Application.Run(new Pomodoro()); }
    void BtnStart_Click(object sender, EventArgs e)
    {
        running = !running;
        // After a finished session left stays 0, so pressing start refills 1500 seconds and
        // restores the normal color. A paused count above zero resumes where it stopped.
        if (running && left <= 0)
        {
            left = 25 * 60;
            clock.ForeColor = Color.FromArgb(120, 220, 205);
            UpdateClock();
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
        clock.ForeColor = Color.FromArgb(120, 220, 205);
        UpdateClock();
    }
    void Timer_Tick(object sender, EventArgs e)
    {
        left--;
        if (left <= 0)
        {
            // Stopped first so no further tick fires while the modal message box is open.
            timer.Stop();
            running = false;
            // Clamped so the display reads 00:00 and the start handler sees a finished session.
            left = 0;
            btnStart.Text = "开始";
            clock.ForeColor = Color.FromArgb(255, 120, 120);
            UpdateClock();
            tip.Text = "时间到，休息 5 分钟吧";
            // A failure to play the sound is swallowed, so the message box still appears.
            try { System.Media.SystemSounds.Exclamation.Play(); } catch {}
            MessageBox.Show("25 分钟到了，起来活动一下吧！", "番茄钟", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        UpdateClock();
    }
    /// <summary>
    /// Redraws the clock from the seconds left. Example: left = 1499 gives "24:59".
    /// </summary>
    void UpdateClock()
    {
        clock.Text = string.Format("{0:00}:{1:00}", left / 60, left % 60);
    }
}
