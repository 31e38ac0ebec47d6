using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class DragOutTests
{
    /// <summary>
    /// A right-button drag out of a list holding the same items as the playlist. Its window is
    /// not made, so DoDragDrop returns at once instead of waiting for a button that a test
    /// cannot release; what the handler hands to other programs stays in the drag data.
    /// </summary>
    [Fact]
    public void RightDragGivesAFileListOrAnInternetShortcut()
    {
        using (Player p = new Player())
        {
            string song = p.Wav("a.wav", 1);
            MyPlayer.MyListbox list = new MyPlayer.MyListbox();
            list.SelectionMode = SelectionMode.MultiExtended;
            list.Size = new System.Drawing.Size(200, 200);
            list.Items.Add(song);
            list.Items.Add("http://radio.example/live");
            DataObject data = p.Get<DataObject>("dragOutObj");

            p.Call("lbPlaylist_MouseMove", list, new MouseEventArgs(MouseButtons.Right, 0, 5, 2, 0));
            Assert.Equal(new string[] { song }, ((System.Collections.IEnumerable)data.GetData(DataFormats.FileDrop)).Cast<string>());

            list.Items.RemoveAt(0);
            p.Call("lbPlaylist_MouseMove", list, new MouseEventArgs(MouseButtons.Right, 0, 5, 2, 0));
            string shortcut = new StreamReader((MemoryStream)data.GetData("FileContents")).ReadToEnd();
            Assert.Equal("[InternetShortcut]" + Environment.NewLine + "URL=http://radio.example/live" + Environment.NewLine, shortcut);
        }
    }
}
