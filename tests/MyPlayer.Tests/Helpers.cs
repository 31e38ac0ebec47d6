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

    /// <summary>A player whose list holds a WAV file of the given length for each name, the first selected.</summary>
    public static Player WithSongs(int seconds, params string[] names)
    {
        Player p = new Player();
        foreach (string name in names)
            p.Form.ProcessParameters(null, new string[] { p.Wav(name + ".wav", seconds) });
        p.Select(0);
        return p;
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

/// <summary>
/// A listener on 127.0.0.1 that answers each request (an absolute URL when used as the proxy)
/// with what the test gives for it, null meaning 404, and keeps the URLs asked for.
/// </summary>
public class WebServer : IDisposable
{
    private System.Net.Sockets.TcpListener listener;
    public readonly System.Collections.Generic.List<string> Requests = new System.Collections.Generic.List<string>();

    public WebServer(Func<string, byte[]> answer)
    {
        listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        Thread serve = new Thread(delegate()
        {
            try
            {
                while (true)
                {
                    System.Net.Sockets.TcpClient client = listener.AcceptTcpClient();
                    StreamReader r = new StreamReader(client.GetStream());
                    string url = r.ReadLine().Split(' ')[1];
                    while (r.ReadLine() != "") { }
                    lock (Requests)
                        Requests.Add(url);
                    byte[] body = answer(url);
                    byte[] response = body ?? Http("404 Not Found", "", new byte[0]);
                    client.GetStream().Write(response, 0, response.Length);
                    client.Close();
                }
            }
            catch (Exception) { }
        });
        serve.IsBackground = true;
        serve.Start();
    }

    public string Url { get { return "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port; } }

    public static byte[] Http(string status, string headers, byte[] body)
    {
        byte[] head = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 " + status + "\r\n" + headers + "Content-Length: " + body.Length + "\r\n\r\n");
        byte[] all = new byte[head.Length + body.Length];
        head.CopyTo(all, 0);
        body.CopyTo(all, head.Length);
        return all;
    }

    /// <summary>Sends the program's web requests here, as the http_proxy setting does.</summary>
    public void UseAsProxy()
    {
        System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy(Url);
    }

    public void Dispose()
    {
        System.Net.WebRequest.DefaultWebProxy = null;
        listener.Stop();
    }
}

/// <summary>Clicks, in each modal dialog that opens, the button named for its title, keeping the titles.</summary>
public class DialogAnswerer : IDisposable
{
    private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
    public readonly System.Collections.Generic.List<string> Seen = new System.Collections.Generic.List<string>();

    public DialogAnswerer(Func<string, string> button)
    {
        timer.Interval = 100;
        timer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms)
            {
                if (!f.Modal)
                    continue;
                foreach (Control c in f.Controls)
                {
                    if (c is Button && c.Text.Replace("&", "") == button(f.Text))
                    {
                        Seen.Add(f.Text);
                        ((Button)c).PerformClick();
                        return;
                    }
                }
            }
        };
        timer.Start();
    }

    public void Dispose()
    {
        timer.Stop();
    }
}
