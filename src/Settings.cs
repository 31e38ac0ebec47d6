/*
 * Holds the player's options as a plain class that XmlSerializer reads and writes through the
 * static Load and Save, which take the file path. Every option is a private field with a default
 * behind a public get/set pair, which is the shape XmlSerializer reads and writes. Load falls back
 * to a new instance on any error, while Save lets errors through. No value is range-checked, so
 * whatever the file holds comes back as stored.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace MyPlayer
{
    /// <summary>
    /// The player's options, kept in state/config.xml. XmlSerializer maps each public property to
    /// an element of the same name.
    /// </summary>
    [XmlRoot("Settings")]
    public class Settings
    {
        /// <summary>
        /// Every field holds a default, so a file that leaves out an element keeps that default.
        /// ControlsPosition is 0 off, 1 top, 2 bottom.
        /// </summary>
        private int windowWidth = 544;
        private int windowHeight = 360;
        private float fontSize = 10F;
        /// <summary>
        /// Default volume 30, on a 0..100 scale if the same scale as BASSPlayer.Volume is used.
        /// </summary>
        private int volume = 30;
        private bool shuffle = false;
        private string theme = "default";
        /// <summary>
        /// A string, not a number; no check is made that it names an existing playlist.
        /// </summary>
        private string currentPlaylist = "1";
        /// <summary>
        /// Empty means no song has been recorded.
        /// </summary>
        private string currentSongFile = "";
        private string artFolder = "";
        private int controlsPosition = 2;
        private bool downloadArt = false;
        private bool minimizeToTray = false;
        private bool notifyOnTrackChange = false;
        private bool showNumbersInPlaylist = true;
        private bool showTimesInPlaylist = true;
        private bool scrollNameOnTrackChange = false;
        private bool allowSeekInPlaylist = true;
        private bool clearItemsOnPlaylistLoad = false;
        private bool checkForUpdates = false;

        /// <summary>
        /// Any failure, such as a missing file or malformed XML, returns the defaults instead of
        /// throwing.
        /// </summary>
        public static Settings Load(string file)
        {
            try
            {
                XmlSerializer s = new XmlSerializer(typeof(Settings));
                // The using closes the reader even when Deserialize throws, before the catch
                // builds the defaults.
                using (TextReader r = new StreamReader(file))
                    return (Settings)s.Deserialize(r);
            }
            catch (Exception)
            {
                // The whole file is discarded, so one malformed element loses every stored option,
                // not only that one.
                return new Settings();
            }
        }

        public static void Save(Settings settings, string file)
        {
            XmlSerializer s = new XmlSerializer(typeof(Settings));
            // StreamWriter creates the file or empties an existing one before writing; an
            // unwritable path throws to the caller.
            TextWriter w = new StreamWriter(file);
            s.Serialize(w, settings);
            w.Close();
        }

        public int WindowWidth
        {
            get { return this.windowWidth; }
            set { this.windowWidth = value; }
        }

        public int WindowHeight
        {
            get { return this.windowHeight; }
            set { this.windowHeight = value; }
        }

        public float FontSize
        {
            get { return this.fontSize; }
            set { this.fontSize = value; }
        }

        /// <summary>
        /// Any int is accepted and saved; nothing here limits it to 0..100.
        /// </summary>
        public int Volume
        {
            get { return this.volume; }
            set { this.volume = value; }
        }

        public bool Shuffle
        {
            get { return this.shuffle; }
            set { this.shuffle = value; }
        }

        /// <summary>
        /// Stored as a free string, "default" unless the file says otherwise.
        /// </summary>
        public string Theme
        {
            get { return this.theme; }
            set { this.theme = value; }
        }

        public string CurrentPlaylist
        {
            get { return this.currentPlaylist; }
            set { this.currentPlaylist = value; }
        }

        public string CurrentSongFile
        {
            get { return this.currentSongFile; }
            set { this.currentSongFile = value; }
        }

        /// <summary>
        /// Empty by default; the path is not checked to exist.
        /// </summary>
        public string ArtFolder
        {
            get { return this.artFolder; }
            set { this.artFolder = value; }
        }

        /// <summary>
        /// Values outside 0..2 are kept and saved unchanged.
        /// </summary>
        public int ControlsPosition
        {
            get { return this.controlsPosition; }
            set { this.controlsPosition = value; }
        }

        public bool DownloadArt
        {
            get { return this.downloadArt; }
            set { this.downloadArt = value; }
        }

        public bool MinimizeToTray
        {
            get { return this.minimizeToTray; }
            set { this.minimizeToTray = value; }
        }

        public bool NotifyOnTrackChange
        {
            get { return this.notifyOnTrackChange; }
            set { this.notifyOnTrackChange = value; }
        }

        public bool ShowNumbersInPlaylist
        {
            get { return this.showNumbersInPlaylist; }
            set { this.showNumbersInPlaylist = value; }
        }

        public bool ShowTimesInPlaylist
        {
            get { return this.showTimesInPlaylist; }
            set { this.showTimesInPlaylist = value; }
        }

        public bool ScrollNameOnTrackChange
        {
            get { return this.scrollNameOnTrackChange; }
            set { this.scrollNameOnTrackChange = value; }
        }

        public bool AllowSeekInPlaylist
        {
            get { return this.allowSeekInPlaylist; }
            set { this.allowSeekInPlaylist = value; }
        }

        public bool ClearItemsOnPlaylistLoad
        {
            get { return this.clearItemsOnPlaylistLoad; }
            set { this.clearItemsOnPlaylistLoad = value; }
        }

        /// <summary>
        /// Off by default; it is only stored and read back here.
        /// </summary>
        public bool CheckForUpdates
        {
            get { return this.checkForUpdates; }
            set { this.checkForUpdates = value; }
        }
    }
}
