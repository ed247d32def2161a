using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.RaaS.RevitAddin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the add-in's windows as a user would, from inside the modal loops that show them.
/// </summary>
static class Ui
{
    /// <summary>Runs act on the first visible form that matches, once the UI loop shows it.</summary>
    internal static void WhenShown<T>(Action<T> act, Func<T, bool> match = null) where T : Form
    {
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (match == null || match(f)));
            if (form == null)
                return;
            timer.Dispose();
            act(form);
        };
        timer.Start();
    }

    /// <summary>Reads the text of the next message box, then closes it.</summary>
    internal static void WhenMessageBox(Action<string> read)
    {
        WhenShown<Form>(box =>
        {
            read(Field<string>(box, "msgbox_text"));
            box.Close();
        }, box => box.GetType().Name == "MessageBoxForm");
    }

    internal static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    internal static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    /// <summary>Opens the views list of the dialog, lets pick change the checks, then closes it.</summary>
    internal static void PickViews(OnlineRenderDialog dialog, Action<CheckedListBox> pick)
    {
        CheckListPopupComboBox combo = Find<CheckListPopupComboBox>(dialog, "ViewsList");
        ToolStripDropDown dropDown = Field<ToolStripDropDown>(combo, "_dropDown");
        dropDown.Show(combo, 0, combo.Height);
        pick(Field<CheckedListBox>(combo, "_list"));
        dropDown.Close();
    }

    /// <summary>A model file with these lines, in the example host's format.</summary>
    internal static string Model(params string[] lines)
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, lines);
        return path;
    }

    internal static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
