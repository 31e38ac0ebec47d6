/*
 * Checks the tray icon and tray menu, the About box, Theme's colour text and file loading, and
 * ID3Info's reading of a tag from the last 128 bytes of a file. The window tests go through
 * Player, while the Theme and ID3Info tests call static methods on temporary files.
 */
using System;
using System.Windows.Forms;
using MyPlayer;
using Xunit;

public class TrayAboutTests
{
    [Fact]
    public void MinimizeToTrayShowsTheIconAndTrayDoubleClickHidesTheWindow()
    {
        using (Player p = new Player())
        {
            p.Click("minimizeToTrayToolStripMenuItem");
            Assert.True(p.Get<NotifyIcon>("tiIcon").Visible);
            // Double-clicking the tray icon hides the window and takes it off the taskbar.
            p.Call("tiIcon_DoubleClick", p.Form, EventArgs.Empty);
            Assert.False(p.Form.Visible);
            Assert.False(p.Form.ShowInTaskbar);
        }
    }

    [Fact]
    public void TrayMenuPlaysSkipsStopsAndQuits()
    {
        using (Player p = Player.WithSongs(20, "a", "b"))
        {
            string a = (string)p.List.Items[0], b = (string)p.List.Items[1];
            p.Click("playToolStripMenuItem");
            Assert.Equal(a, p.Current);
            // While a song plays, the tray's play item reads Pause.
            Assert.Equal("Pause", p.Get<ToolStripMenuItem>("playToolStripMenuItem").Text);
            p.Click("nextToolStripMenuItem1");
            Assert.Equal(b, p.Current);
            p.Click("previousToolStripMenuItem1");
            Assert.Equal(a, p.Current);
            p.Click("stopToolStripMenuItem1");
            Assert.Equal("", p.Current);
            // Quit disposes the form, so Player.Dispose does not close it again.
            p.Click("quitToolStripMenuItem");
            Assert.True(p.Form.IsDisposed);
        }
    }

    [Fact]
    public void F1OpensTheAboutBox()
    {
        using (Player p = new Player())
        {
            string shown = null;
            // The About box is modal, so p.Key does not return until the box closes; this timer
            // runs inside the dialog's message loop, notes the box's title and closes it.
            Timer closer = new Timer();
            closer.Interval = 200;
            closer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is AboutBox)
                    {
                        shown = f.Text;
                        f.Close();
                        return;
                    }
                }
            };
            closer.Start();
            p.Key(Keys.F1);
            closer.Stop();
            Assert.Equal("About MyPlayer", shown);
        }
    }
}

public class ThemeTests
{
    [Fact]
    public void ColoursConvertBothWaysAndBadTextIsBlack()
    {
        Assert.Equal("F0F8FF", Theme.Color2String(System.Drawing.Color.AliceBlue));
        // Colours are written as hex digits without leading zeros, so black becomes 0.
        Assert.Equal("0", Theme.Color2String(System.Drawing.Color.Black));
        Assert.Equal(unchecked((int)0xFFF0F8FF), Theme.String2Color("F0F8FF").ToArgb());
        // The leading 00 alpha in the text is replaced by FF.
        Assert.Equal(unchecked((int)0xFF123456), Theme.String2Color("00123456").ToArgb());
        Assert.Equal(System.Drawing.Color.Black.ToArgb(), Theme.String2Color("not a colour").ToArgb());
        // Text that is not hex gives black, and so do nine digits, which are more than 32 bits can
        // hold.
        Assert.Equal(System.Drawing.Color.Black.ToArgb(), Theme.String2Color("123456789").ToArgb());
    }

    [Fact]
    public void LoadFallsBackToTheDefaultsOnAMissingOrBrokenFile()
    {
        // THEMES_PATH is static, so the test saves it first and puts it back at the end.
        string saved = Theme.THEMES_PATH;
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(dir);
        Theme.THEMES_PATH = dir + System.IO.Path.DirectorySeparatorChar;
        System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "broken.xml"), "<Theme><FontName>Arial");
        System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "part.xml"), "<Theme><FontName>Arial</FontName></Theme>");
        Assert.Equal("Lucida Sans Unicode", Theme.Load("missing").FontName);
        Assert.Equal("Lucida Sans Unicode", Theme.Load("broken").FontName);
        Theme part = Theme.Load("part");
        Assert.Equal("Arial", part.FontName);
        // A file that sets only FontName keeps the default for every other field, such as
        // RowColor.
        Assert.Equal("F0F8FF", part.RowColor);
        Theme.THEMES_PATH = saved;
        System.IO.Directory.Delete(dir, true);
    }
}

public class ID3InfoTests
{
    private static string file(byte[] bytes)
    {
        string path = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllBytes(path, bytes);
        return path;
    }

    [Fact]
    public void FullTagIsReadAndNulPaddingTrimmed()
    {
        byte[] bytes = new byte[300];
        byte[] tag = System.Text.Encoding.ASCII.GetBytes("TAGTitle");
        // The tag is the last 128 bytes, and 300 - 128 = 172; it starts with TAG, with the title
        // at +3, the artist at +33, the album at +63 and the year at +93.
        tag.CopyTo(bytes, 172);
        System.Text.Encoding.ASCII.GetBytes("Artist").CopyTo(bytes, 172 + 33);
        System.Text.Encoding.ASCII.GetBytes("Album ").CopyTo(bytes, 172 + 63);
        System.Text.Encoding.ASCII.GetBytes("1999").CopyTo(bytes, 172 + 93);
        ID3Info info = ID3Info.ExtractID3(file(bytes));
        Assert.Equal("Title", info.Title);
        Assert.Equal("Artist", info.Artist);
        // Nul padding is trimmed, but the trailing space of the album is kept.
        Assert.Equal("Album ", info.Album);
        Assert.Equal("1999", info.Year);
    }

    [Fact]
    public void NoMarkerGivesEmptyFieldsAndAShortFileThrows()
    {
        ID3Info info = ID3Info.ExtractID3(file(new byte[200]));
        Assert.Equal("", info.Title);
        Assert.Equal("", info.Year);
        // A 100-byte file is shorter than the 128-byte tag, so reading it throws.
        Assert.ThrowsAny<System.IO.IOException>(() => ID3Info.ExtractID3(file(new byte[100])));
    }
}
