/*
 * Lets the tests drive forms from outside. Get and Call reach private fields, properties and
 * methods by reflection, either on an instance or, given a Type, on static members. Answer and
 * Pick run an action that opens a modal window and close that window from a timer. TempDir, Slide
 * and Vector build the folders and slide files the forms read. Parallel runs are turned off
 * because all tests share the same registry settings and static program state, and the timers scan
 * every open form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shared by the tests: reflection into the forms, message boxes, temp folders.</summary>
static class Ui
{
    /// <summary>
    /// Covers both visibilities and both instance and static members, so one lookup finds any
    /// member by name.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static T Get<T>(object obj, string name)
    {
        // Passing a Type means a static member, so the target becomes null.
        Type t = obj as Type ?? obj.GetType();
        object target = obj is Type ? null : obj;
        // Fields are tried first, then a property of the same name.
        FieldInfo f = t.GetField(name, Any);
        return (T)(f != null ? f.GetValue(target) : t.GetProperty(name, Any).GetValue(target));
    }

    public static object Call(object obj, string name, params object[] args)
    {
        Type t = obj as Type ?? obj.GetType();
        try
        {
            return t.GetMethod(name, Any).Invoke(obj is Type ? null : obj, args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the inner exception with its stack trace kept, so Assert.Throws sees
            // ArgumentException or FileNotFoundException and not TargetInvocationException.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }

    /// <summary>Runs act; each message box it opens is answered with result. Gives the last text.</summary>
    public static string Answer(DialogResult result, Action act)
    {
        string text = null;
        // A Windows Forms timer ticks on the UI thread, which the modal box keeps pumping while
        // act is blocked, so the tick can find the box and close it.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
            {
                // Only the program's own MessageBoxForm is recognised, by type name; its
                // msgbox_text is read before setting DialogResult closes it.
                if (f.GetType().Name != "MessageBoxForm") continue;
                text = Get<string>(f, "msgbox_text");
                f.DialogResult = result;
                break;
            }
        };
        timer.Start();
        // The timer is disposed even when act throws, so a later box is never answered by a
        // leftover timer.
        try { act(); } finally { timer.Dispose(); }
        return text;
    }

    /// <summary>Runs act; the Asp_FileFrm it opens gets the named file chosen (null: cancelled).</summary>
    public static void Pick(string file, Action act)
    {
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
            {
                // Hidden file forms are skipped, so only the dialog actually on screen is
                // answered.
                if (!(f is FenleRa.Asp_FileFrm) || !f.Visible) continue;
                ListBox list = Get<ListBox>(f, "FileLst");
                list.SelectedItem = file;
                // A null file cancels; otherwise the dialog closes with OK and the named item
                // selected.
                f.DialogResult = file == null ? DialogResult.Cancel : DialogResult.OK;
                break;
            }
        };
        timer.Start();
        try { act(); } finally { timer.Dispose(); }
    }

    public static string TempDir()
    {
        // Eight characters of a new GUID give a fresh, empty folder under the system temp path.
        string d = Path.Combine(Path.GetTempPath(), "t" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(d);
        return d;
    }

    /// <summary>A slide: 640x480 header, low byte first, then the records as given.</summary>
    public static byte[] Slide(params byte[][] records)
    {
        MemoryStream m = new MemoryStream();
        BinaryWriter w = new BinaryWriter(m);
        // Fixed header bytes come first; BinaryWriter writes each number low byte first.
        w.Write(System.Text.Encoding.ASCII.GetBytes("AutoCAD Slide\r\n\x1a\0"));
        w.Write(new byte[] { 0x56, 2 });
        w.Write((ushort)640); w.Write((ushort)480); w.Write(4096); w.Write((ushort)0); w.Write((ushort)0x1234);
        // Records are copied as given, then the fixed end bytes.
        foreach (byte[] r in records) w.Write(r);
        w.Write(new byte[] { 0, 252 });
        return m.ToArray();
    }

    public static byte[] Vector(short x1, short y1, short x2, short y2)
    {
        // Four coordinates of two bytes each, in BitConverter's byte order, which matches
        // BinaryWriter's on little-endian machines.
        byte[] b = new byte[8];
        BitConverter.GetBytes(x1).CopyTo(b, 0); BitConverter.GetBytes(y1).CopyTo(b, 2);
        BitConverter.GetBytes(x2).CopyTo(b, 4); BitConverter.GetBytes(y2).CopyTo(b, 6);
        return b;
    }
}
