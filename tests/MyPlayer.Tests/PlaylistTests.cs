/*
 * Checks how playlists are written, kept per number and loaded from an M3U file, looking at both
 * the window's list and the files left in the test folder.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

public class PlaylistTests
{
    [Fact]
    public void SavedPlaylistHoldsItsHeaderAndItems()
    {
        using (Player p = new Player())
        {
            string song = p.Wav("a.wav", 1);
            p.Form.ProcessParameters(null, new string[] { song });
            string file = Path.Combine(p.Dir, "saved.m3u");
            p.Call("SavePlaylist", file);
            // A saved list holds a header line and then the full path of each song.
            Assert.Equal(new string[] { "# Playlist file", song }, File.ReadAllLines(file));
        }
    }

    [Fact]
    public void CtrlNumberSwitchesBetweenKeptPlaylists()
    {
        using (Player p = new Player())
        {
            string first = p.Wav("first.wav", 1);
            p.Form.ProcessParameters(null, new string[] { first });
            // Ctrl+2 saves list 1 to playlist_1.m3u in the state folder and shows the empty list
            // 2; the menu item checked for list 2 goes by the name toolStripMenuItem3.
            p.Key(Keys.Control | Keys.D2);
            Assert.Empty(p.List.Items);
            Assert.Equal("2", p.Form.settings.CurrentPlaylist);
            Assert.Equal("MyPlayer - #2 +30%, 0", p.Form.Text);
            Assert.Contains(first, File.ReadAllLines(Path.Combine(p.StateDir, "playlist_1.m3u")));
            Assert.True(p.Get<ToolStripMenuItem>("toolStripMenuItem3").Checked);

            string second = p.Wav("second.wav", 1);
            p.Form.ProcessParameters(null, new string[] { second });
            p.Click("toolStripMenuItem2");
            Assert.Equal(new string[] { first }, p.Items(p.List));
            p.Key(Keys.Control | Keys.D2);
            Assert.Equal(new string[] { second }, p.Items(p.List));
        }
    }

    [Fact]
    public void ClearItemsOnPlaylistLoadReplacesTheListAndStops()
    {
        using (Player p = new Player())
        {
            string old = p.Wav("old.wav", 20);
            string list = Path.Combine(p.Dir, "new.m3u");
            File.WriteAllText(list, "new.wav\n");
            p.Wav("new.wav", 1);
            p.Form.ProcessParameters(null, new string[] { old });
            // Without the clear option a loaded M3U adds to the list, so the old song stays next
            // to new.wav, whose relative entry is resolved against the M3U's folder.
            p.Form.ProcessParameters(null, new string[] { list });
            Assert.Equal(2, p.List.Items.Count);

            p.Key(Keys.Return);
            p.Click("clearItemsOnPlaylistLoadToolStripMenuItem");
            // With the option on, loading replaces the list and stops the song that was playing.
            p.Form.ProcessParameters(null, new string[] { list });
            Assert.Equal(new string[] { Path.Combine(p.Dir, "new.wav") }, p.Items(p.List));
            Assert.Equal("", p.Current);
        }
    }
}
