/*
 * Checks the song queue and the search panel through keys, reading the queue field, the title and
 * the search list.
 */
using System.Windows.Forms;
using Xunit;

public class QueueSearchTests
{
    [Fact]
    public void QueueTogglesReordersAndShowsInTitleAndEmptySearch()
    {
        using (Player p = Player.WithSongs(20, "a", "b", "c"))
        {
            string[] s = p.Items(p.List);
            p.Select(1);
            p.Key(Keys.Q);
            p.Select(2);
            p.Key(Keys.Control | Keys.Return);
            // Q on b and Ctrl+Return on c both queue a song, so the title shows Q2; Ctrl+Up then
            // leaves c ahead of b.
            Assert.Equal("MyPlayer - #1Q2 +30%, 3", p.Form.Text);
            p.Key(Keys.Control | Keys.Up);
            Assert.Equal(new string[] { s[2], s[1] }, p.Get<System.Collections.Generic.List<string>>("SongQueue").ToArray());

            p.Key(Keys.Space);
            // Space with an empty search fills the search list with the queue, in queue order.
            Assert.Equal(new string[] { s[2], s[1] }, p.Items(p.Search));
            p.Key(Keys.Escape);
            p.Select(2);
            p.Key(Keys.Q);
            // Q on a song that is already queued takes it out again.
            Assert.Equal("MyPlayer - #1Q1 +30%, 3", p.Form.Text);
        }
    }

    [Fact]
    public void SearchNeedsAllWordsIgnoringCaseAndEnterPlaysTheHit()
    {
        using (Player p = Player.WithSongs(20, "Blue_Moon", "Blue_Sky", "Red_Moon"))
        {
            string[] s = p.Items(p.List);
            p.Key(Keys.J);
            Assert.True(p.Get<Panel>("pSearch").Visible);
            p.Get<TextBox>("tbSearch").Text = "moon BLUE";
            // Every word must appear, in any case and any order, so only Blue_Moon matches.
            Assert.Equal(new string[] { s[0] }, p.Items(p.Search));
            p.Get<TextBox>("tbSearch").Text = "moon";
            Assert.Equal(new string[] { s[0], s[2] }, p.Items(p.Search));
            p.Key(Keys.Down);
            p.Key(Keys.Return);
            Assert.Equal(s[2], p.Current);
            Assert.True(p.List.Visible);
            // Return on the second hit plays Red_Moon and returns to the list with that row
            // selected.
            Assert.Equal(2, p.List.SelectedIndex);

            p.Key(Keys.Space);
            p.Get<TextBox>("tbSearch").Text = "sky";
            p.Key(Keys.Escape);
            Assert.False(p.Get<Panel>("pSearch").Visible);
            Assert.Equal(2, p.List.SelectedIndex);
        }
    }
}
