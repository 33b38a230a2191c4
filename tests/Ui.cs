using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The forms share one UI thread and the test host's folder, where each program keeps its file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the programs as a user would: their classes are internal, so each is created from its
// assembly, and controls are found on the form in the order the program adds them.
static class Ui
{
    public static Form Open(string program)
    {
        var form = (Form)Activator.CreateInstance(Assembly.Load(program).GetType(program), true);
        form.Show();
        return form;
    }

    // Opens a program while its file exists but can't be read, as when another program holds it.
    public static Form OpenWhileLocked(string program, string file)
    {
        using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None))
            return Open(program);
    }

    public static T Get<T>(Form form, int n) where T : Control
    {
        return form.Controls.OfType<T>().ElementAt(n);
    }

    public static Button Button(Form form, string text)
    {
        return form.Controls.OfType<Button>().Single(b => b.Text == text);
    }

    // Reaches a private tick or key handler, where no control leads there.
    public static object Call(Form form, string method, params object[] args)
    {
        return form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
    }

    public static T Field<T>(Form form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    // The file that a program keeps beside Application.ExecutablePath, removed before and after.
    public static string Beside(string file)
    {
        string path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), file);
        if (Directory.Exists(path)) Directory.Delete(path);
        File.Delete(path);
        return path;
    }

    // Runs the message loop, so the programs' own timers tick, until done or three seconds pass.
    public static bool PumpUntil(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(3);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return done();
    }
}
