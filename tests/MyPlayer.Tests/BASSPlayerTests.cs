/*
 * Runs BASSPlayer against generated WAV files and a local HTTP server. The timing checks depend on
 * a playing channel's position advancing with the clock and holding still while paused. The server
 * thread on a loopback port answers one request with ICY headers and a block of zero bytes.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MyPlayer;
using Xunit;

public class BASSPlayerTests
{
    [Fact]
    public void FileHasLengthSeeksPausesAndReachesItsEnd()
    {
        using (Player p = new Player())
        {
            BASSPlayer player = new BASSPlayer();
            Assert.True(player.Open(p.Wav("two.wav", 2)));
            Assert.Equal(2, player.Length);
            player.Play();
            player.Seek = 1;
            // Reading back 1 works because the getter truncates to whole seconds, which hides the
            // few milliseconds that have passed.
            Assert.Equal(1, player.Seek);
            player.Pause();
            long held = player.SeekBytes;
            Thread.Sleep(300);
            Assert.Equal(held, player.SeekBytes);
            player.Seek = 5;
            // 5 s is past the 2 s length, so the seek is refused and the held position stays.
            Assert.Equal(held, player.SeekBytes);
            player.Play();
            Thread.Sleep(1200);
            // 1.2 s of play from 1 s would pass the end, and the position is clamped there, so
            // Seek equals Length, 2.
            Assert.Equal(player.Length, player.Seek);
            player.Close();
        }
    }

    [Fact]
    public void FileThatIsNoAudioDoesNotOpen()
    {
        // The .mp3 name and random part make the check depend on content, not extension, with no
        // clash between runs.
        string file = Path.Combine(Path.GetTempPath(), "notes-" + Path.GetRandomFileName() + ".mp3");
        File.WriteAllText(file, "these are no sounds");
        Assert.False(new BASSPlayer().Open(file));
        File.Delete(file);
    }

    [Fact]
    public void StreamGivesTheStationNameAndNoLength()
    {
        // Port 0 lets the system pick a free port, which is read back when building the URL.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Thread station = new Thread(delegate()
        {
            TcpClient client = listener.AcceptTcpClient();
            NetworkStream s = client.GetStream();
            byte[] buffer = new byte[4096];
            s.Read(buffer, 0, buffer.Length);
            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: audio/mpeg\r\nicy-name: Loop Radio\r\n\r\n");
            s.Write(answer, 0, answer.Length);
            s.Write(new byte[8192], 0, 8192);
            // Keeps the connection open while the test reads the tags; Close on the player
            // releases its side.
            Thread.Sleep(1000);
            client.Close();
        });
        station.Start();
        BASSPlayer player = new BASSPlayer();
        string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/stream";
        Assert.True(player.Open(url));
        Assert.Equal("Loop Radio", player.RadioName);
        Assert.Equal(url, player.Location);
        // A live stream has no length and reads 0.
        Assert.Equal(0, player.Length);
        player.Close();
        station.Join();
        listener.Stop();
    }
}
