// The player's hand on the editor's file dialogs (the real Windows Forms dialogs, under X): the
// `dialog PATH` command types PATH into the next dialog's file name box and accepts it, `dialog
// cancel` cancels it. A Windows Forms timer does it from inside the dialog's own message loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public static class Dialogs
{
    private static Timer _timer;
    private static string _answer;

    public static void Answer(string answer)
    {
        _answer = answer;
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
        if (dialog == null) return;
        _timer.Stop();
        Console.WriteLine("Dialog \"" + dialog.Text + "\": " + _answer);
        if (_answer == "cancel")
        {
            ((Button)dialog.CancelButton).PerformClick();
            return;
        }
        var fileName = All(dialog).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle != ComboBoxStyle.DropDownList);
        fileName.Text = _answer;
        ((Button)dialog.AcceptButton).PerformClick();
    }
}
