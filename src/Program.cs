using System;
using System.Windows.Forms;

namespace MyPlayer
{
    static class Program
    {
        /// <summary>
        /// Starts the player; the arguments (a file, folder, playlist or URL) reach
        /// ProcessParameters when the window loads.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            MainForm form = new MainForm();
            form.Args = args;
            Application.Run(form);
        }
    }
}
