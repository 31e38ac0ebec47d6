/*
 * Checks playback through keys and handlers: starting, pausing, stopping, seeking, volume, what
 * plays next, the end mark and the now-playing file. The window title serves as the main readout.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class PlayingTests
{
    [Fact]
    public void EnterPlaysTheSelectionAndTheTitleShowsIt()
    {
        using (Player p = Player.WithSongs(20, "song1", "song2"))
        {
            p.Key(Keys.Return);
            Assert.Equal(p.List.Items[0], p.Current);
            // The title is built from playlist #1, the song name without path or extension, the
            // position over the 20 s length, the default volume +30% and the 2 items in the list.
            Assert.Equal("#1 song1  - 00:00/00:20 +30%, 2", p.Form.Text);
            p.Key(Keys.P);
            Assert.True(p.Get<bool>("Paused"));
            p.Key(Keys.C);
            Assert.False(p.Get<bool>("Paused"));
            p.Key(Keys.V);
            Assert.Equal("", p.Current);
            Assert.Equal("MyPlayer - #1 +30%, 2", p.Form.Text);
        }
    }

    [Fact]
    public void RightAndLeftSeekAndPlusMinusChangeTheVolume()
    {
        using (Player p = Player.WithSongs(30, "song1"))
        {
            p.Key(Keys.Return);
            p.Key(Keys.Right);
            p.Key(Keys.Right | Keys.Shift);
            MyPlayer.IPlayer player = p.Get<MyPlayer.IPlayer>("player");
            // Right and Shift+Right together move 11 s from the start, and Left then takes 10 s
            // back, which leaves 1.
            Assert.Equal(11, player.Seek);
            p.Key(Keys.Left);
            Assert.Equal(1, player.Seek);

            MyPlayer.MyTrackBar bar = p.Get<MyPlayer.MyTrackBar>("trbTrack");
            // This is the x of the track's middle inside its padding, which maps to about 15 s of
            // a 30 s song; the range allows for rounding.
            int middle = bar.Padding.Left + (bar.Width - bar.Padding.Horizontal) / 2;
            typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, middle, 5, 0) });
            Assert.InRange(player.Seek, 14, 15);

            p.List.Refresh();
            int row = p.List.GetItemRectangle(0).Y + 2;
            // A middle click a third of the way across a row seeks to about 10 s of 30.
            p.Call("lbPlaylist_MouseDown", p.List, new MouseEventArgs(MouseButtons.Middle, 1, p.Get<int>("listWidth") / 3, row, 0));
            Assert.InRange(player.Seek, 9, 10);
            p.Key(Keys.Add);
            p.Key(Keys.Subtract | Keys.Shift);
            // Add and then Shift+Subtract leave the volume 4 points up, from 30 to 34; 20 more Add
            // presses stop at 100.
            Assert.EndsWith("+34%, 1", p.Form.Text);
            for (int i = 0; i < 20; i++)
                p.Key(Keys.Add);
            Assert.EndsWith("+100%, 1", p.Form.Text);
            p.Key(Keys.Multiply);
            Assert.StartsWith("#1* song1", p.Form.Text);
        }
    }

    [Fact]
    public void SongThatEndsStartsTheNextAndTheLastWraps()
    {
        using (Player p = Player.WithSongs(1, "song1", "song2"))
        {
            p.Select(1);
            p.Key(Keys.Return);
            // The last of two 1 s songs plays out and the first one starts, so the list wraps
            // around.
            Assert.True(Player.PumpUntil(() => p.Current == (string)p.List.Items[0]));
        }
    }

    [Fact]
    public void NextFollowsQueueThenHistoryThenListAndPreviousWalksHistory()
    {
        using (Player p = Player.WithSongs(20, "song1", "song2", "song3", "song4"))
        {
            string[] s = p.Items(p.List);
            // Trace: B takes the queued song3, B goes on in list order to song4, Z walks history
            // back to song3 and then song1, B goes forward through history to song3, and two more
            // B go to song4 and wrap to song1.
            p.Select(2);
            p.Key(Keys.Q);
            p.Select(0);
            p.Key(Keys.Return);
            p.Key(Keys.B);
            Assert.Equal(s[2], p.Current);
            p.Key(Keys.B);
            Assert.Equal(s[3], p.Current);
            p.Key(Keys.Z);
            Assert.Equal(s[2], p.Current);
            p.Key(Keys.Z);
            Assert.Equal(s[0], p.Current);
            p.Key(Keys.B);
            Assert.Equal(s[2], p.Current);
            p.Key(Keys.B);
            p.Key(Keys.B);
            Assert.Equal(s[0], p.Current);
        }
    }

    [Fact]
    public void ToggleEndStopsAfterTheMarkedSong()
    {
        using (Player p = Player.WithSongs(1, "song1", "song2"))
        {
            p.Key(Keys.Control | Keys.End);
            p.Key(Keys.Return);
            Assert.True(Player.PumpUntil(() => p.Current == ""));
            // Ctrl+End marks the selected first song; once it ends nothing else plays and the play
            // timer is off.
            Assert.False(p.Get<Timer>("tmPlay").Enabled);
        }
    }

    [Fact]
    public void NowPlayingFileGetsTheSongNameAndStopEmptiesIt()
    {
        using (Player p = Player.WithSongs(20, "song1"))
        {
            string now = Path.Combine(p.Dir, "now.txt");
            p.Form.settings.CurrentSongFile = now;
            p.Key(Keys.Return);
            Assert.Equal("song1", File.ReadAllText(now).Trim());
            p.Key(Keys.V);
            Assert.Equal("", File.ReadAllText(now).Trim());
        }
    }
}
