/*
 * Checks two calls out of the program: Ctrl+F starting a program named explorer.exe on the song,
 * and a file-type menu item that writes a registry key and removes it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class ShellTests
{
    [Fact]
    public void CtrlFAsksExplorerToSelectTheFile()
    {
        using (Player p = new Player())
        {
            string song = p.Wav("a.wav", 1);
            p.Form.ProcessParameters(null, new string[] { song });
            string bin = Path.Combine(p.Dir, "bin"), got = Path.Combine(p.Dir, "got.txt");
            Directory.CreateDirectory(bin);
            // A shell script under that name writes its arguments to got.txt, and bin is put first
            // on PATH so that this script is the one found.
            File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\necho \"$*\" > '" + got + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "explorer.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            try
            {
                p.Key(Keys.Control | Keys.F);
                Assert.True(Player.PumpUntil(() => File.Exists(got) && new FileInfo(got).Length > 0));
            }
            finally
            {
                // PATH is put back even when the wait fails, since every test in this process
                // shares it.
                Environment.SetEnvironmentVariable("PATH", path);
            }
            Assert.Equal("/select," + song, File.ReadAllText(got).Trim());
        }
    }

    [Fact]
    public void FileAssociationIsWrittenReadBackAndRemoved()
    {
        using (Player p = new Player())
        {
            p.Click("wmaToolStripMenuItem");
            p.Restart();
            Assert.True(p.Get<ToolStripMenuItem>("wmaToolStripMenuItem").Checked);
            // Checking the item sets the default value of .wma to pp.wma, and the next window
            // reads the checked state back.
            Assert.Equal("pp.wma", Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(".wma").GetValue(""));
            p.Click("wmaToolStripMenuItem");
            p.Restart();
            Assert.False(p.Get<ToolStripMenuItem>("wmaToolStripMenuItem").Checked);
            Assert.Null(Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(".wma"));
        }
    }
}
