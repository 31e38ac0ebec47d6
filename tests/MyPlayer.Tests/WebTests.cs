/*
 * Checks network features against a local WebServer set as the default proxy: the update check, a
 * radio station's name taken from its response headers, and song pictures that are fetched once
 * and then read from the art folder. DialogAnswerer answers the modal questions these features
 * raise.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using MyPlayer;
using Xunit;

public class WebTests
{
    [Fact]
    public void UpdateCheckOffersDownloadsAndUnpacksTheNewVersion()
    {
        using (Player p = new Player())
        {
            byte[] newExe = System.Text.Encoding.ASCII.GetBytes("the new player");
            MemoryStream gz = new MemoryStream();
            GZipStream zip = new GZipStream(gz, CompressionMode.Compress);
            zip.Write(newExe, 0, newExe.Length);
            zip.Close();
            using (WebServer server = new WebServer(delegate(string url)
            {
                if (url == "http://player.example/version.txt")
                    return WebServer.Http("200 OK", "", System.Text.Encoding.ASCII.GetBytes("9.0.1"));
                if (url == "http://player.example/update.gz")
                    return WebServer.Http("200 OK", "", gz.ToArray());
                return null;
            }))
            using (DialogAnswerer dialogs = new DialogAnswerer(text => text.Contains("update ready") ? "No" : "Yes"))
            {
                server.UseAsProxy();
                string exePath = MainForm.EXE_PATH;
                // UPDATE_PATH is private and static, so it is set by reflection; it and EXE_PATH
                // are restored in finally, since later tests share these statics.
                FieldInfo updatePath = typeof(MainForm).GetField("UPDATE_PATH", BindingFlags.Static | BindingFlags.NonPublic);
                object savedUpdatePath = updatePath.GetValue(null);
                MainForm.EXE_PATH = p.Dir + Path.DirectorySeparatorChar;
                updatePath.SetValue(null, Path.Combine(p.Dir, "update.gz"));
                try
                {
                    p.Click("checkForUpdatesToolStripMenuItem");
                    Assert.True(Player.PumpUntil(() => dialogs.Seen.Count == 2));
                }
                finally
                {
                    MainForm.EXE_PATH = exePath;
                    updatePath.SetValue(null, savedUpdatePath);
                }
                Assert.StartsWith("New version 9.0.1", dialogs.Seen[0]);
                // The downloaded gzip is unpacked next to EXE_PATH as MyPlayer.new.exe and then
                // deleted, and the declined question leaves shouldRunUpdate false.
                Assert.Equal(newExe, File.ReadAllBytes(Path.Combine(p.Dir, "MyPlayer.new.exe")));
                Assert.False(File.Exists(Path.Combine(p.Dir, "update.gz")));
                Assert.False(p.Form.shouldRunUpdate);
            }
        }
    }

    [Fact]
    public void StationNameReplacesTheUrlInListAndTitle()
    {
        using (Player p = new Player())
        using (WebServer server = new WebServer(url => WebServer.Http("200 OK", "icy-name: Test FM\r\n", new byte[4096])))
        {
            server.UseAsProxy();
            string station = "http://radio.example/live";
            p.Form.ProcessParameters(null, new string[] { station });
            p.Key(Keys.Return);
            // The icy-name header replaces the station address in the title, and no length follows
            // 00:00.
            Assert.Equal("#1 Test FM  - 00:00 +30%, 1", p.Form.Text);
            Assert.Equal("Test FM", p.Call("GetSongName", station));
        }
    }

    [Fact]
    public void SongPictureIsDownloadedShownSavedAndThenShownFromTheFolder()
    {
        using (Player p = new Player())
        {
            MemoryStream jpg = new MemoryStream();
            new Bitmap(40, 20).Save(jpg, ImageFormat.Jpeg);
            using (WebServer server = new WebServer(delegate(string url)
            {
                // The underscore in the song's name becomes a word break in the search query, and
                // the answer page points to the image through imgurl.
                if (url.Contains("q=filetype:jpg+Tone+One"))
                    return WebServer.Http("200 OK", "", System.Text.Encoding.ASCII.GetBytes("<a href=\"/imgres?imgurl=http://img.example/tone.jpg&w=1\">"));
                if (url == "http://img.example/tone.jpg")
                    return WebServer.Http("200 OK", "", jpg.ToArray());
                return null;
            }))
            {
                server.UseAsProxy();
                string art = Path.Combine(p.Dir, "art");
                Directory.CreateDirectory(art);
                p.Form.settings.ArtFolder = art;
                p.Click("downloadSongPicturesToolStripMenuItem");
                p.Form.ProcessParameters(null, new string[] { p.Wav("Tone_One.wav", 20) });
                p.Form.ProcessParameters(null, new string[] { p.Wav("Other.wav", 20) });
                p.Select(0);
                p.Key(Keys.Return);
                PictureBox box = p.Get<PictureBox>("pbArt");
                // Waits until the picture is both shown and saved under the song's name in the art
                // folder.
                Assert.True(Player.PumpUntil(() => box.Image != null && File.Exists(Path.Combine(art, "Tone_One.jpg"))));
                Assert.Equal(40, box.Image.Width);

                p.Key(Keys.B);
                // Three requests are expected: the first song's search and its image, then Other's
                // search, which gets a 404; the result of this wait is not asserted.
                Player.PumpUntil(() => server.Requests.Count == 3);
                int asked = server.Requests.Count;
                p.Key(Keys.Z);
                Assert.NotNull(box.Image);
                // Going back to Tone_One shows the saved picture without any new request.
                Assert.Equal(asked, server.Requests.Count);
            }
        }
    }
}
