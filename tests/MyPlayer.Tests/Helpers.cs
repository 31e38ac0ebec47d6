using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MyPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Creates the real MainForm on a folder of its own (state/ and a copy of the shipped themes), and
/// reaches its private parts the way the UI does: keys, menu items' Click handlers, fields.
/// </summary>
public class Player : IDisposable
{
    public readonly string Dir;
    public MainForm Form;

    public Player(params string[] args)
    {
        Dir = Path.Combine(Path.GetTempPath(), "myplayer-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(Dir, "themes"));
        foreach (string theme in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "themes")))
            File.Copy(theme, Path.Combine(Dir, "themes", Path.GetFileName(theme)));
        Start(args);
    }

    public string StateDir { get { return Path.Combine(Dir, "state"); } }

    /// <summary>Creates a MainForm on this folder and shows it, as Program.Main does.</summary>
    public void Start(params string[] args)
    {
        MainForm.STATE_PATH = StateDir + Path.DirectorySeparatorChar;
        Theme.THEMES_PATH = Path.Combine(Dir, "themes") + Path.DirectorySeparatorChar;
        Form = new MainForm();
        Form.Args = args;
        Form.Show();
        Pump(50);
    }

    /// <summary>Closes the window as the user does, which saves the playlist and settings.</summary>
    public void Restart(params string[] args)
    {
        Form.Close();
        Start(args);
    }

    public void Dispose()
    {
        if (!Form.IsDisposed)
            Form.Close();
        try { Directory.Delete(Dir, true); } catch (Exception) { }
    }

    public T Get<T>(string name)
    {
        return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
    }

    public void Set(string name, object value)
    {
        typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(Form, value);
    }

    public object Call(string name, params object[] args)
    {
        return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args);
    }

    public void Key(Keys keys)
    {
        Call("keyDownHandler", Form, new KeyEventArgs(keys));
    }

    public void Click(string menuItem)
    {
        Get<ToolStripMenuItem>(menuItem).PerformClick();
    }

    public ListBox List { get { return Get<ListBox>("lbPlaylist"); } }
    public ListBox Search { get { return Get<ListBox>("lbSearch"); } }
    public string Current { get { return Get<string>("CurrentSong"); } }

    public string[] Items(ListBox lb)
    {
        string[] items = new string[lb.Items.Count];
        lb.Items.CopyTo(items, 0);
        return items;
    }

    public void Select(int index)
    {
        List.SelectedIndex = -1;
        List.SelectedIndex = index;
    }

    /// <summary>Runs the window's messages (timers, web answers) for the given time.</summary>
    public static void Pump(int milliseconds)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        do
        {
            Application.DoEvents();
            Thread.Sleep(10);
        } while (DateTime.Now < end);
    }

    /// <summary>Runs the window's messages until the condition holds, at most 10 s.</summary>
    public static bool PumpUntil(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return done();
    }

    /// <summary>Writes a silent 8 kHz mono 16-bit WAV file of the given length.</summary>
    public string Wav(string name, int seconds)
    {
        string path = Path.Combine(Dir, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        int data = 8000 * 2 * seconds;
        BinaryWriter w = new BinaryWriter(File.Create(path));
        w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVEfmt ".ToCharArray());
        w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000);
        w.Write((short)2); w.Write((short)16); w.Write("data".ToCharArray()); w.Write(data);
        w.Write(new byte[data]);
        w.Close();
        return path;
    }
}
