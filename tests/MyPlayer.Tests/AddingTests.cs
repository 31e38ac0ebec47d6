/*
 * Checks the ways songs reach the playlist: arguments passed to ProcessParameters, files dropped
 * on the list, and locations pasted with Ctrl+V. Each test uses its own Player, whose Wav writes a
 * file of the given seconds under p.Dir and returns the full path. Assertions compare the list's
 * items in order.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

public class AddingTests
{
    [Fact]
    public void FolderArgumentIsReadRecursivelyTakingOnlyAudio()
    {
        using (Player p = new Player())
        {
            string music = Path.Combine(p.Dir, "music");
            string[] kept = { "a.mp3", "b.OGG", "c.wav", "d.wma", Path.Combine("sub", "e.flac") };
            foreach (string name in kept)
                p.Wav(Path.Combine("music", name), 1);
            p.Wav(Path.Combine("music", "cover.jpg"), 1);
            p.Wav(Path.Combine("music", "sub", "notes.txt"), 1);
            // The folder holds five audio files, one of them in a subfolder and one with an
            // uppercase extension, plus a .jpg and a .txt that must be skipped.
            p.Form.ProcessParameters(null, new string[] { music });
            p.Form.ProcessParameters(null, new string[] { "http://radio.example/live" });
            p.Form.ProcessParameters(null, new string[] { "http://radio.example/list.m3u" });
            // Five files plus the live URL make six, so the .m3u URL adds no item.
            Assert.Equal(6, p.List.Items.Count);
            foreach (string name in kept)
                Assert.Contains(Path.Combine(music, name), p.Items(p.List));
            Assert.Contains("http://radio.example/live", p.Items(p.List));
        }
    }

    [Fact]
    public void PlaylistArgumentTakesRelativeAndAbsoluteEntries()
    {
        using (Player p = new Player())
        {
            string absolute = p.Wav("other.wav", 1);
            string relative = p.Wav(Path.Combine("lists", "songs", "rel.wav"), 1);
            string list = Path.Combine(p.Dir, "lists", "mix.m3u");
            // A header line, a relative path, a blank line and an absolute path. The expected
            // result shows that the relative entry resolves against the playlist's folder and that
            // the header and blank lines add nothing.
            File.WriteAllText(list, "#EXTM3U\n" + Path.Combine("songs", "rel.wav") + "\n\n" + absolute + "\n");
            p.Form.ProcessParameters(null, new string[] { list });
            Assert.Equal(new string[] { relative, absolute }, p.Items(p.List));
        }
    }

    [Fact]
    public void DroppedFilesAreInsertedWhereTheyFall()
    {
        using (Player p = new Player())
        {
            string first = p.Wav("first.wav", 1);
            p.Form.ProcessParameters(null, new string[] { first });
            string[] dropped = { p.Wav("x.wav", 1), p.Wav("y.mp3", 1) };
            DataObject data = new DataObject(DataFormats.FileDrop, dropped);
            // DragEventArgs carries screen coordinates, so a point on the first item's row is
            // converted; dropping there inserts before item 0.
            System.Drawing.Point at = p.List.PointToScreen(new System.Drawing.Point(5, p.List.GetItemRectangle(0).Y + 2));
            p.Call("lbPlaylist_DragDrop", p.List, new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.All, DragDropEffects.Copy));
            Assert.Equal(new string[] { dropped[0], dropped[1], first }, p.Items(p.List));
            string later = p.Wav("z.wav", 1);
            data = new DataObject(DataFormats.FileDrop, new string[] { p.Wav("notes.txt", 1), later });
            p.Call("lbPlaylist_DragDrop", p.List, new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.All, DragDropEffects.Copy));
            // Only z.wav lands, and it lands at index 0, so a skipped file does not shift the
            // insertion point.
            Assert.Equal(later, p.List.Items[0]);
        }
    }

    [Fact]
    public void PastedLocationsAreAddedAfterTheSelection()
    {
        using (Player p = new Player())
        {
            string[] songs = { p.Wav("1.wav", 1), p.Wav("2.wav", 1), p.Wav("3.wav", 1), p.Wav("4.wav", 1) };
            p.Form.ProcessParameters(null, new string[] { songs[0] });
            p.Form.ProcessParameters(null, new string[] { songs[1] });
            p.Select(0);
            // With item 0 selected, the song and the URL are pasted in their clipboard order right
            // after it, and readme.txt is left out.
            Clipboard.SetText(songs[2] + "\r\nhttp://radio.example/x\r\n" + Path.Combine(p.Dir, "readme.txt"));
            p.Key(Keys.Control | Keys.V);
            Assert.Equal(new string[] { songs[0], songs[2], "http://radio.example/x", songs[1] }, p.Items(p.List));
            p.Select(3);
            Clipboard.SetText(Path.Combine(p.Dir, "readme.txt") + "\r\n" + songs[3]);
            p.Key(Keys.Control | Keys.V);
            // With the last item (index 3) selected, the pasted song goes to the end at index 4.
            Assert.Equal(songs[3], p.List.Items[4]);
        }
    }
}
