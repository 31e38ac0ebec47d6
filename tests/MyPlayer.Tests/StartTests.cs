/*
 * Checks start-up and what carries over: a folder argument, the playlist, the window width and the
 * options surviving a restart, the Settings file round trip and its defaults, and how MyTrackBar
 * turns a press into a value.
 */
using System.IO;
using System.Windows.Forms;
using MyPlayer;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartWithFolderArgumentListsItsSongsAndRestoresThemNextTime()
    {
        using (Player p = new Player())
        {
            string song = p.Wav("music/First_Song.wav", 1);
            // The folder argument adds the WAV inside that folder, so the title shows one item.
            p.Restart(Path.GetDirectoryName(song));
            Assert.Equal(new string[] { song }, p.Items(p.List));
            Assert.Equal("MyPlayer - #1 +30%, 1", p.Form.Text);

            p.Form.Width = 600;
            p.Restart();
            Assert.Equal(new string[] { song }, p.Items(p.List));
            Assert.Equal(600, p.Form.Width);
            Assert.True(File.Exists(Path.Combine(p.StateDir, "playlist_1.m3u")));
        }
    }

    [Fact]
    public void OptionsSurviveCloseAndNewWindow()
    {
        using (Player p = Player.WithSongs(1, "a"))
        {
            // One click each turns list numbers off and tray minimizing on, and S and Subtract
            // change the title to show a star after #1 and volume 25 instead of 30; all of these
            // must come back after the restart.
            p.Click("showNumbersInPlaylistToolStripMenuItem");
            p.Click("minimizeToTrayToolStripMenuItem");
            p.Key(Keys.S);
            p.Key(Keys.Subtract);
            p.Restart();
            Assert.False(p.Form.settings.ShowNumbersInPlaylist);
            Assert.False(p.Get<ToolStripMenuItem>("showNumbersInPlaylistToolStripMenuItem").Checked);
            Assert.True(p.Get<ToolStripMenuItem>("minimizeToTrayToolStripMenuItem").Checked);
            Assert.Equal("MyPlayer - #1* +25%, 1", p.Form.Text);
        }
    }
}

public class SettingsTests
{
    [Fact]
    public void SavedSettingsLoadBackAndABrokenFileGivesTheDefaults()
    {
        string file = Path.GetTempFileName();
        Settings s = new Settings();
        s.Volume = 77;
        s.Theme = "dark";
        s.ControlsPosition = 1;
        s.CurrentSongFile = "/tmp/now.txt";
        Settings.Save(s, file);
        Settings loaded = Settings.Load(file);
        Assert.Equal(77, loaded.Volume);
        Assert.Equal("dark", loaded.Theme);
        Assert.Equal(1, loaded.ControlsPosition);
        Assert.Equal("/tmp/now.txt", loaded.CurrentSongFile);

        // With unfinished XML, Load returns the defaults: volume 30, playlist "1" and controls
        // position 2.
        File.WriteAllText(file, "<Settings><Volume>abc");
        Settings fallback = Settings.Load(file);
        Assert.Equal(30, fallback.Volume);
        Assert.Equal("1", fallback.CurrentPlaylist);
        Assert.Equal(2, fallback.ControlsPosition);
        File.Delete(file);
    }
}

public class MyTrackBarTests
{
    private class Bar : MyTrackBar
    {
        public void Press(int x)
        {
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0));
        }
    }

    [Fact]
    public void PressRaisesTheValueUnderThePointerAndCodeRaisesNothing()
    {
        Bar bar = new Bar();
        // Padding 5 on a width of 110 leaves a 100 px track, so x 55 is 50 px in, which gives
        // value 50 of MaxValue 100.
        bar.Padding = new Padding(5);
        bar.Size = new System.Drawing.Size(110, 16);
        bar.MaxValue = 100;
        int raised = -1;
        bar.ValueChanged += delegate(int v) { raised = v; };

        bar.Press(55);
        Assert.Equal(50, raised);
        Assert.Equal(50, bar.Value);

        raised = -1;
        // Setting Value in code clamps it to 0..MaxValue, and to 0 when MaxValue is 0; raised
        // stays -1, so these changes raise no ValueChanged.
        bar.Value = 150;
        Assert.Equal(100, bar.Value);
        bar.Value = -3;
        Assert.Equal(0, bar.Value);
        bar.MaxValue = 0;
        bar.Value = 10;
        Assert.Equal(0, bar.Value);
        Assert.Equal(-1, raised);
    }
}
