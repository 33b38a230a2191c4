/*
 * Exercises the pomodoro form's buttons, checking the clock and tip labels and the form's "timer"
 * field. Ticks arrive either by pumping messages until the clock label changes or by invoking
 * Timer_Tick directly, and the direct calls let a test run a full 25 minutes at once. Running out
 * of time opens a modal message box, which a second timer closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class PomodoroTests
{
    [Fact]
    public void StartCountsDownPauseStopsAndContinueGoesOn()
    {
        using (Form pomodoro = Ui.Open("Pomodoro"))
        {
            Label clock = Ui.Get<Label>(pomodoro, 0), tip = Ui.Get<Label>(pomodoro, 1);
            Ui.Button(pomodoro, "开始").PerformClick();
            Assert.Equal("专注中，别开小差", tip.Text);
            // The clock starts at 25:00, so 24:59 means exactly one real tick has run.
            Assert.True(Ui.PumpUntil(() => clock.Text == "24:59"));

            Ui.Button(pomodoro, "暂停").PerformClick();
            Assert.Equal("已暂停", tip.Text);
            // Pausing disables the timer itself, so no further ticks arrive until continue.
            Assert.False(Ui.Field<Timer>(pomodoro, "timer").Enabled);

            Ui.Button(pomodoro, "继续").PerformClick();
            Assert.True(Ui.PumpUntil(() => clock.Text == "24:58"));
            // Stopped, so that no tick reaches the closed form.
            Ui.Button(pomodoro, "暂停").PerformClick();
        }
    }

    [Fact]
    public void ResetGoesBackTo25Minutes()
    {
        using (Form pomodoro = Ui.Open("Pomodoro"))
        {
            Ui.Button(pomodoro, "开始").PerformClick();
            // Calling the tick handler directly avoids waiting a real second.
            Ui.Call(pomodoro, "Timer_Tick", null, EventArgs.Empty);
            Assert.Equal("24:59", Ui.Get<Label>(pomodoro, 0).Text);

            Ui.Button(pomodoro, "重置").PerformClick();

            Assert.Equal("25:00", Ui.Get<Label>(pomodoro, 0).Text);
            // Reset also turns the first button's caption back to 开始.
            Assert.Equal("开始", Ui.Get<Button>(pomodoro, 0).Text);
            Assert.False(Ui.Field<Timer>(pomodoro, "timer").Enabled);
        }
    }

    [Fact]
    public void TimeUpShowsTheMessageAndTheNextStartBeginsAgain()
    {
        using (Form pomodoro = Ui.Open("Pomodoro"))
        {
            Label clock = Ui.Get<Label>(pomodoro, 0);
            Ui.Button(pomodoro, "开始").PerformClick();
            // The message box is modal: this timer ticks in its loop and closes it.
            string caption = null;
            // closer is a Windows Forms timer, so its ticks run on this thread while the message
            // box's modal loop pumps messages.
            var closer = new Timer { Interval = 100 };
            closer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                    if (open.Modal) { caption = open.Text; open.Close(); return; }
            };
            closer.Start();
            // 25 * 60 = 1500 ticks, one per second of 25 minutes, take the clock from 25:00 to
            // 00:00 and trigger the message.
            for (int i = 0; i < 25 * 60; i++) Ui.Call(pomodoro, "Timer_Tick", null, EventArgs.Empty);
            closer.Stop();

            // caption stays null if no modal form was ever seen, so this also proves the message
            // box appeared.
            Assert.Equal("番茄钟", caption);
            Assert.Equal("00:00", clock.Text);
            Assert.Equal(Color.FromArgb(255, 120, 120), clock.ForeColor);
            Assert.Equal("时间到，休息 5 分钟吧", Ui.Get<Label>(pomodoro, 1).Text);

            // After time is up, start begins a fresh 25:00 session instead of staying at 00:00.
            Ui.Button(pomodoro, "开始").PerformClick();
            Assert.Equal("25:00", clock.Text);
            Ui.Button(pomodoro, "暂停").PerformClick();
        }
    }
}
