/*
 * Drives the math drill form through its answer box and checks the feedback and score labels it
 * updates. RightAnswer works out the expected result from the question label, and Enter fills the
 * answer box and invokes the Return-key handler. Together they let each test answer right or wrong
 * without knowing the random question in advance.
 */
using System.Windows.Forms;
using Xunit;

public class MathDrillTests
{
    // Reads "a + b = ?" off the question label.
    static int RightAnswer(Form drill)
    {
        // The question is split on spaces: tokens 0 and 2 are the operands and token 1 the
        // operator, and any operator other than + or - is taken as multiplication, so "7 - 3 = ?"
        // gives 4.
        string[] q = Ui.Get<Label>(drill, 1).Text.Split(' ');
        int a = int.Parse(q[0]), b = int.Parse(q[2]);
        return q[1] == "+" ? a + b : q[1] == "-" ? a - b : a * b;
    }

    static void Enter(Form drill, string text)
    {
        TextBox answer = Ui.Get<TextBox>(drill, 0);
        answer.Text = text;
        Ui.Call(drill, "Answer_KeyDown", answer, new KeyEventArgs(Keys.Return));
    }

    [Fact]
    public void EnterChecksTheAnswer()
    {
        using (Form drill = Ui.Open("MathDrill"))
        {
            Label score = Ui.Get<Label>(drill, 0), feedback = Ui.Get<Label>(drill, 2);
            // Non-numeric input only shows a prompt and leaves both counts at zero, so it is never
            // scored.
            Enter(drill, "x");
            Assert.Equal("输入一个数字", feedback.Text);
            Assert.Equal("答对 0 题 · 答错 0 题", score.Text);

            int ans = RightAnswer(drill);
            // ans + 1 is always wrong, so this counts one miss, and the feedback also reveals the
            // right answer.
            Enter(drill, (ans + 1).ToString());
            Assert.Equal("不对，再想想（正确答案 " + ans + "）", feedback.Text);
            Assert.Equal("答对 0 题 · 答错 1 题 · 正确率 0%", score.Text);

            Enter(drill, ans.ToString());
            Assert.Equal("对了！", feedback.Text);
            Assert.Equal("答对 1 题 · 答错 1 题 · 正确率 50%", score.Text);
            // A correct answer clears the answer box for the next question.
            Assert.Equal("", Ui.Get<TextBox>(drill, 0).Text);
        }
    }

    [Fact]
    public void NextCountsAsWrongAndTheRateIsTruncated()
    {
        using (Form drill = Ui.Open("MathDrill"))
        {
            // Two right answers, then "x" which is not scored, then the next button, which counts
            // as the wrong one: 2 of 3 is 66.67%, so 66% shows the rate is truncated, not rounded.
            Enter(drill, RightAnswer(drill).ToString());
            Enter(drill, RightAnswer(drill).ToString());
            Enter(drill, "x");
            Ui.Button(drill, "下一题").PerformClick();

            Assert.Equal("答对 2 题 · 答错 1 题 · 正确率 66%", Ui.Get<Label>(drill, 0).Text);
            Assert.Equal("", Ui.Get<Label>(drill, 2).Text);
        }
    }
}
