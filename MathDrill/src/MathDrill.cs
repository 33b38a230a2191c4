/*
 * A single window runs a mental-arithmetic drill. NewQuestion stores an operation code and two
 * operands in shared fields and shows them. Answer_KeyDown checks the typed answer against those
 * same fields when Enter is pressed. The right and wrong counters last for the whole session, and
 * UpdateScore shows them with a whole-number percentage. A correct answer loads a new question at
 * once, a wrong one keeps the same question, and the button skips to a new one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

// 口算练习：加减乘法刷题。按回车提交，答对自动换题。
class MathDrill : Form
{
    Label question = new Label(), score = new Label(), feedback = new Label();
    TextBox answer = new TextBox();
    Button btnNext = new Button();
    Random rnd = new Random();
    /// <summary>
    /// op is 0 for addition, 1 for subtraction and 2 for multiplication; a, b and op must stay
    /// together until the answer is checked.
    /// </summary>
    int a, b, op, right, wrong;

    [STAThread]
    static void Main() { Application.Run(new MathDrill()); }

    public MathDrill()
    {
        Text = "口算练习";
        ClientSize = new Size(480, 400);
        StartPosition = FormStartPosition.CenterScreen;
        BackColor = Color.FromArgb(20, 32, 52);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        Font = new Font("Microsoft YaHei UI", 12);

        score.Bounds = new Rectangle(0, 16, 480, 26);
        score.TextAlign = ContentAlignment.MiddleCenter;
        score.ForeColor = Color.FromArgb(120, 140, 165);
        score.Font = new Font("Microsoft YaHei UI", 10);
        Controls.Add(score);

        question.Bounds = new Rectangle(0, 52, 480, 110);
        question.TextAlign = ContentAlignment.MiddleCenter;
        question.Font = new Font("Consolas", 44, FontStyle.Bold);
        question.ForeColor = Color.FromArgb(120, 220, 205);
        Controls.Add(question);

        answer.Bounds = new Rectangle(150, 176, 180, 56);
        answer.Font = new Font("Consolas", 28, FontStyle.Bold);
        answer.TextAlign = HorizontalAlignment.Center;
        answer.BackColor = Color.FromArgb(12, 20, 34);
        answer.ForeColor = Color.White;
        answer.BorderStyle = BorderStyle.FixedSingle;
        answer.KeyDown += Answer_KeyDown;
        Controls.Add(answer);

        feedback.Bounds = new Rectangle(0, 244, 480, 40);
        feedback.TextAlign = ContentAlignment.MiddleCenter;
        feedback.Font = new Font("Microsoft YaHei UI", 16, FontStyle.Bold);
        Controls.Add(feedback);

        btnNext.Text = "下一题";
        btnNext.Bounds = new Rectangle(160, 300, 160, 48);
        btnNext.BackColor = Color.FromArgb(18, 165, 160);
        btnNext.ForeColor = Color.White;
        btnNext.FlatStyle = FlatStyle.Flat;
        btnNext.FlatAppearance.BorderSize = 0;
        btnNext.Click += BtnNext_Click;
        Controls.Add(btnNext);

        NewQuestion();
    }

    void NewQuestion()
    {
        op = rnd.Next(3); // 0 加, 1 减, 2 乘
        // The upper bound of Random.Next is exclusive, so addition uses operands from 10 to 89,
        // subtraction uses a from 20 to 98 and b from 1 to a-1 so the result is at least 1, and
        // multiplication uses operands from 2 to 8.
        if (op == 0) { a = rnd.Next(10, 90); b = rnd.Next(10, 90); }
        else if (op == 1) { a = rnd.Next(20, 99); b = rnd.Next(1, a); }
        else { a = rnd.Next(2, 9); b = rnd.Next(2, 9); }
        string sym = op == 0 ? "+" : op == 1 ? "-" : "×";
        question.Text = a + " " + sym + " " + b + " = ?";
        answer.Text = "";
        feedback.Text = "";
        answer.Focus();
        UpdateScore();
    }

    void UpdateScore()
    {
        int n = right + wrong;
        // Integer division rounds down, so 2 right out of 3 shows 66%; the percentage is left out
        // until an answer is counted.
        score.Text = "答对 " + right + " 题 · 答错 " + wrong + " 题" +
            (n > 0 ? " · 正确率 " + (right * 100 / n) + "%" : "");
    }

    void Answer_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Return) return;
        // This stops the Enter keystroke from going on to the text box.
        e.SuppressKeyPress = true;
        int user;
        if (!int.TryParse(answer.Text.Trim(), out user))
        {
            feedback.Text = "输入一个数字";
            feedback.ForeColor = Color.FromArgb(255, 190, 90);
            return;
        }
        // The expected result comes from the same fields used to build the question text.
        int ans = op == 0 ? a + b : op == 1 ? a - b : a * b;
        if (user == ans)
        {
            right++;
            // A failure to play the sound is ignored so it can't stop scoring.
            try { System.Media.SystemSounds.Asterisk.Play(); } catch { }
            // NewQuestion clears the feedback, so the success message must be set after it.
            NewQuestion();
            feedback.Text = "对了！";
            feedback.ForeColor = Color.FromArgb(120, 220, 160);
        }
        else
        {
            wrong++;
            feedback.Text = "不对，再想想（正确答案 " + ans + "）";
            feedback.ForeColor = Color.FromArgb(255, 120, 120);
            UpdateScore();
            // Each retry on the same question adds another wrong answer; selecting the text lets
            // the next typing replace it.
            answer.SelectAll();
        }
    }

    void BtnNext_Click(object sender, EventArgs e)
    {
        // Skipping counts as a wrong answer.
        wrong++;
        UpdateScore();
        NewQuestion();
    }
}
