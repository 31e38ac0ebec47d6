/*
 * Checks keyboard editing of the playlist: Delete, Alt+Up/Down, Ctrl+A and Ctrl+C, Q to queue,
 * Return to play, and F2 renaming with Enter or Escape. Player.WithSongs makes songs named by the
 * given strings as p.Dir/name.wav. p.Get reads the form's private members by name, such as
 * SongQueue, History, player and tbRename, and p.Call invokes handlers directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class EditTests
{
    [Fact]
    public void DeleteRemovesTheSelectionFromListAndQueue()
    {
        using (Player p = Player.WithSongs(20, "a", "b", "c"))
        {
            string[] s = p.Items(p.List);
            p.Select(1);
            // Q queues the selected song, so the assert on SongQueue shows that deletion also
            // removes it from the queue.
            p.Key(Keys.Q);
            p.Key(Keys.Delete);
            Assert.Equal(new string[] { s[0], s[2] }, p.Items(p.List));
            Assert.Empty(p.Get<List<string>>("SongQueue"));
            // The selection moves to the item that took the deleted one's place.
            Assert.Equal(1, p.List.SelectedIndex);
        }
    }

    [Fact]
    public void AltUpAndDownMoveTheSelectedItems()
    {
        using (Player p = Player.WithSongs(20, "a", "b", "c"))
        {
            string[] s = p.Items(p.List);
            p.Select(2);
            p.Key(Keys.Alt | Keys.Up);
            Assert.Equal(new string[] { s[0], s[2], s[1] }, p.Items(p.List));
            Assert.Equal(1, p.List.SelectedIndex);
            p.Key(Keys.Alt | Keys.Up);
            p.Key(Keys.Alt | Keys.Up);
            // From index 1 the first press reaches the top, and the second press there changes
            // nothing.
            Assert.Equal(new string[] { s[2], s[0], s[1] }, p.Items(p.List));
            p.Key(Keys.Alt | Keys.Down);
            Assert.Equal(new string[] { s[0], s[2], s[1] }, p.Items(p.List));
        }
    }

    [Fact]
    public void CtrlASelectsAllAndCtrlCCopiesTheirLocations()
    {
        using (Player p = Player.WithSongs(20, "a", "b"))
        {
            p.Key(Keys.Control | Keys.A);
            Assert.Equal(2, p.List.SelectedIndices.Count);
            p.Key(Keys.Control | Keys.C);
            // Locations are joined with CRLF in list order.
            Assert.Equal(string.Join("\r\n", p.Items(p.List)), Clipboard.GetText());
        }
    }

    [Fact]
    public void F2RenamesThePlayingFileOnDiskAndEverywhereAndItKeepsItsPlace()
    {
        using (Player p = Player.WithSongs(20, "old_name", "other"))
        {
            string old = (string)p.List.Items[0];
            string renamed = Path.Combine(p.Dir, "old name.wav");
            p.Key(Keys.Q);
            // Q queues item 0 and Return plays it, making it current and recording it in History.
            p.Key(Keys.Return);
            MyPlayer.BASSPlayer player = p.Get<MyPlayer.BASSPlayer>("player");
            player.Seek = 7;
            TextBox tb = p.Get<TextBox>("tbRename");
            p.Key(Keys.F2);
            p.Call("tbRename_KeyPress", tb, new KeyPressEventArgs('\r'));
            // Confirming an unchanged name leaves playback at 7 s.
            Assert.Equal(7, player.Seek);

            p.Key(Keys.F2);
            Assert.True(tb.Visible);
            // The box shows the file name without its folder or extension.
            Assert.Equal("old_name", tb.Text);
            p.Call("tbRename_KeyDown", tb, new KeyEventArgs(Keys.Control | Keys.Space));
            // Ctrl+Space in the box turns "old_name" into "old name".
            Assert.Equal("old name", tb.Text);
            p.Call("tbRename_KeyPress", tb, new KeyPressEventArgs('\r'));

            Assert.False(tb.Visible);
            Assert.True(File.Exists(renamed));
            Assert.False(File.Exists(old));
            Assert.Equal(renamed, p.List.Items[0]);
            Assert.Equal(renamed, p.Current);
            Assert.Equal(new string[] { renamed }, p.Get<List<string>>("SongQueue").ToArray());
            Assert.Equal(new string[] { renamed }, p.Get<List<string>>("History").ToArray());
            // The rename moves the file on disk and updates the list, the current song, the queue
            // and the history, while playback keeps its 7 s position.
            Assert.Equal(7, player.Seek);
        }
    }

    [Fact]
    public void EscapeLeavesTheNameAsItIs()
    {
        using (Player p = Player.WithSongs(20, "keep"))
        {
            string song = (string)p.List.Items[0];
            p.Key(Keys.F2);
            TextBox tb = p.Get<TextBox>("tbRename");
            tb.Text = "changed";
            // Character 27 is Escape; the typed text is dropped and the file is left alone.
            p.Call("tbRename_KeyPress", tb, new KeyPressEventArgs((char)27));
            Assert.False(tb.Visible);
            Assert.True(File.Exists(song));
            Assert.Equal(song, p.List.Items[0]);
        }
    }
}
