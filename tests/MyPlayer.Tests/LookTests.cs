/*
 * Drives the real window through keys, menu clicks and private fields to check its look: the list
 * font size, the theme menu, the controls bar's position and visibility, and the song picture box.
 * Each test starts on a fresh folder from Player, and the tests that restart rely on closing to
 * save settings that the next window reads back.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MyPlayer;
using Xunit;

public class LookTests
{
    [Fact]
    public void CtrlPlusMinusAndZeroChangeTheListFont()
    {
        using (Player p = Player.WithSongs(1, "a"))
        {
            // The font starts at 10 and Ctrl+Add and Ctrl+Oemplus each add one point, so two
            // presses give 12; Ctrl+Subtract then takes one off, and Ctrl+D0 goes back to 10.
            p.Key(Keys.Control | Keys.Add);
            p.Key(Keys.Control | Keys.Oemplus);
            Assert.Equal(12, p.List.Font.Size);
            p.Key(Keys.Control | Keys.Subtract);
            Assert.Equal(11, p.List.Font.Size);
            p.Key(Keys.Control | Keys.D0);
            Assert.Equal(10, p.List.Font.Size);
            // The menu item raises the size the same way the keys do.
            p.Click("increaseFontSizeToolStripMenuItem");
            Assert.Equal(11, p.List.Font.Size);
        }
    }

    [Fact]
    public void ThemeChosenInTheMenuIsAppliedAndSaved()
    {
        using (Player p = new Player())
        {
            File.WriteAllText(Path.Combine(p.Dir, "themes", "dark.xml"), "<Theme><BackgroundColor>202020</BackgroundColor></Theme>");
            // The restart makes the new window build its theme menu from the folder that now holds
            // dark.xml.
            p.Restart();
            ToolStripMenuItem themes = p.Get<ToolStripMenuItem>("themesToolStripMenuItem");
            Assert.Equal(2, themes.DropDownItems.Count);
            // The order of the entries is not asserted, so the test picks the entry by its text.
            themes.DropDownItems[themes.DropDownItems[0].Text == "dark" ? 0 : 1].PerformClick();
            // BackgroundColor 202020 is read as hex, so the list gets red, green and blue of 0x20
            // each.
            Assert.Equal(Color.FromArgb(0x20, 0x20, 0x20).ToArgb(), p.List.BackColor.ToArgb());
            Assert.Equal("dark", Settings.Load(Path.Combine(p.StateDir, "config.xml")).Theme);
        }
    }

    [Fact]
    public void F11HidesAndShowsTheControlsBar()
    {
        using (Player p = Player.WithSongs(1, "a"))
        {
            MyPanel bar = p.Get<MyPanel>("pControls");
            p.Key(Keys.F11);
            Assert.False(bar.Visible);
            Assert.True(p.Get<ToolStripMenuItem>("offToolStripMenuItem").Checked);
            p.Key(Keys.F11);
            Assert.True(bar.Visible);
            Assert.Equal(DockStyle.Bottom, bar.Dock);
        }
    }

    [Fact]
    public void ControlsBarMenuMovesHidesAndKeepsTheBar()
    {
        using (Player p = new Player())
        {
            MyPanel bar = p.Get<MyPanel>("pControls");
            p.Click("topToolStripMenuItem");
            Assert.Equal(DockStyle.Top, bar.Dock);
            Assert.True(p.Get<ToolStripMenuItem>("topToolStripMenuItem").Checked);
            Assert.False(p.Get<ToolStripMenuItem>("bottomToolStripMenuItem").Checked);
            p.Click("bottomToolStripMenuItem");
            Assert.Equal(DockStyle.Bottom, bar.Dock);
            Assert.True(p.Get<ToolStripMenuItem>("bottomToolStripMenuItem").Checked);
            p.Click("offToolStripMenuItem");
            Assert.False(bar.Visible);
            // Choosing a position while the bar is off brings the bar back, and closing saves that
            // position for the next window.
            p.Click("topToolStripMenuItem");
            p.Restart();
            bar = p.Get<MyPanel>("pControls");
            Assert.True(bar.Visible);
            Assert.Equal(DockStyle.Top, bar.Dock);
        }
    }

    [Fact]
    public void DownloadSongPicturesShowsAndHidesThePictureBoxAtOnce()
    {
        using (Player p = new Player())
        {
            PictureBox art = p.Get<PictureBox>("pbArt");
            Assert.False(art.Visible);
            p.Click("downloadSongPicturesToolStripMenuItem");
            Assert.True(p.Form.settings.DownloadArt);
            Assert.True(art.Visible);
            p.Click("downloadSongPicturesToolStripMenuItem");
            Assert.False(art.Visible);
        }
    }
}
