// The player's hand on the editor's file dialogs (the real Windows Forms dialogs, under X): the
// `dialog PATH` command goes to the personal folder, types PATH into the next dialog's file name
// box and accepts it (and the prompt to overwrite the file, when one follows), `dialog cancel`
// cancels it. A Windows Forms timer does it from inside the dialog's own message loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

public static class Dialogs
{
    private static Timer _timer;
    private static string _answer;
    private static Form _accepted;
    private static Form _moved;

    public static void Answer(string answer)
    {
        _answer = answer;
        _accepted = null;
        _moved = null;
        if (_timer == null)
        {
            _timer = new Timer { Interval = 200 };
            _timer.Tick += OnTick;
        }
        _timer.Start();
    }

    private static IEnumerable<Control> All(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child;
            foreach (var inner in All(child)) yield return inner;
        }
    }

    private static void OnTick(object sender, EventArgs e)
    {
        var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
        if (_accepted != null)
        {
            // The accepted dialog has closed, or a prompt (to overwrite the file) stands over it.
            if (_accepted.Visible && dialog == _accepted) return;
            _timer.Stop();
            if (_accepted.Visible) ((Button)dialog.AcceptButton).PerformClick();
            _accepted = null;
            return;
        }
        if (dialog == null) return;
        if (_answer != "cancel" && dialog != _moved)
        {
            // The dialog opens in the folder used last, which may be gone, and there it takes no
            // name: first it goes to the personal folder with its places button, as a user would.
            _moved = dialog;
            var personal = All(dialog).First(c => c.GetType().Name == "PopupButton" && c.Text == "Personal");
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(personal, new object[] { EventArgs.Empty });
            return;
        }
        _timer.Stop();
        Console.WriteLine("Dialog \"" + dialog.Text + "\": " + _answer);
        if (_answer == "cancel")
        {
            ((Button)dialog.CancelButton).PerformClick();
            return;
        }
        var fileName = All(dialog).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle != ComboBoxStyle.DropDownList);
        fileName.Text = _answer;
        _accepted = dialog;
        _timer.Start();
        // Clicked after this tick, so that the timer ticks again in an overwrite prompt's loop.
        dialog.BeginInvoke((Action)((Button)dialog.AcceptButton).PerformClick);
    }
}
