using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The main window is one static, MainProgram.myFontFactory, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program as a person would: the main window, its menus and the dialogs they open.
/// A modal dialog that opens during an action is answered from a timer, as a person would: a
/// file dialog with a file name and its Open or Save button, a message box closed once its text
/// is kept.
/// </summary>
static class App
{
    public static FontFactory.FontFactory Window { get { return MainProgram.myFontFactory; } }

    //  A new main window, shown, with no font open
    public static FontFactory.FontFactory Start()
    {
        if (Window != null) { Window.Close(); }
        MainProgram.myFontFactory = new FontFactory.FontFactory();
        Window.Show();
        return Window;
    }

    //  A fresh folder for the files of one test
    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "fontfactory-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    //  A copy of a test font in a fresh folder
    public static string CopyOf(string name, string text = null)
    {
        string path = Path.Combine(NewFolder(), name);
        string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Test.fnt");
        File.WriteAllText(path, text ?? File.ReadAllText(source));
        return path;
    }

    //  Start, then File > Open on a copy of Test.fnt
    public static FontFactory.FontFactory OpenTestFont()
    {
        Start();
        Answer(CopyOf("Test.fnt"), () => Window.fileOpenItem.PerformClick());
        return Window;
    }

    //  Runs the action, answering the file dialog with fileName; returns the messages shown
    public static List<string> Answer(string fileName, Action action)
    {
        List<string> messages = new List<string>();
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                string kind = form.GetType().Name;
                if (kind == "MessageBoxForm")
                {
                    messages.Add((string)Field<object>(form, "msgbox_text"));
                    form.Close();
                }
                if (kind == "DialogForm" && fileName != null)
                {
                    FileDialog dialog = Field<FileDialog>(form, "owner");
                    Field<ComboBox>(dialog, "fileNameComboBox").Text = fileName;
                    Field<Button>(dialog, "openSaveButton").PerformClick();
                }
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return messages;
    }

    //  The messages shown while the action runs
    public static List<string> Messages(Action action)
    {
        return Answer(null, action);
    }

    //  A private field of a form or control, as the tests reach a dialog's controls
    public static T Field<T>(object owner, string name)
    {
        for (Type type = owner.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (field != null) { return (T)field.GetValue(owner); }
        }
        throw new ArgumentException(name);
    }

    //  Clicks a menu item by name, as a click on it would
    public static void Click(ToolStripMenuItem menu, string item)
    {
        menu.DropDownItems[item].PerformClick();
    }

    //  The last form of type T opened
    public static T Opened<T>() where T : Form
    {
        return Application.OpenForms.OfType<T>().Last();
    }

    public static Stroke[] Strokes(int character)
    {
        return Window.theFont.Characters[character].Strokes;
    }

    public static string Points(Stroke[] strokes)
    {
        return string.Join(" ", strokes.Select(s => s.Type.ToString()[0] + "" + s.endX + "," + s.endY));
    }
}
