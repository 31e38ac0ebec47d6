/*
 * Implements the player's main window: a themed, owner-drawn playlist list box driving an IPlayer,
 * plus a search panel, a play queue, a back/forward history, nine numbered playlists kept as .m3u
 * files in the state folder, cover-art lookup over the web and a self-update check. The
 * constructor reads settings and the theme into brush, pen and color fields, creates the player
 * and web clients, and loads the current numbered playlist; MainForm_Load then handles
 * command-line arguments and starts the update check. Most ways of starting a song go through
 * Play, then AddToHistory and ShowCurrentSong, and the 500 ms tmPlay timer advances to the next
 * song, refreshes the title bar and repaints the playing row. Handlers share CurrentSong,
 * CurrentSongIndex, SongQueue, History and the Working flag, and an empty CurrentSong means
 * nothing is loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Net;
using System.Diagnostics;
using System.IO.Compression;

namespace MyPlayer
{
    /// <summary>
    /// Items in both list boxes are plain path or URL strings, and the current song, queued songs
    /// and the stop-after song are matched to rows by string equality; IndexOf and Remove act on
    /// the first equal row, so duplicate entries share one identity.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Folder of the executable including its trailing separator, cut after the last separator
        /// of the full path; e.g. C:\Apps\Player\app.exe gives C:\Apps\Player\. The other paths
        /// here are appended to it without adding a separator.
        /// </summary>
        public static string EXE_PATH = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
        public static string STATE_PATH = EXE_PATH + "state" + Path.DirectorySeparatorChar;
        /// <summary>
        /// Read by Settings.Load in LoadSettings and written by SaveSettings; the state folder it
        /// lives in is created by the constructor before the first load.
        /// </summary>
        private string SETTINGS_FILE = STATE_PATH + "config.xml";
        /// <summary>
        /// Used as a template: getPlaylistFile replaces its "_.m3u" tail with "_&lt;n&gt;.m3u", so
        /// playlist 3 is stored as playlist_3.m3u in the state folder.
        /// </summary>
        private string PLAYLIST_FILE = STATE_PATH + "playlist_.m3u";
        /// <summary>
        /// Gzip archive downloaded by wcUpdater; its mere presence on disk is what
        /// actForAvailableUpdate treats as a pending update, and that method deletes it after every
        /// extraction attempt.
        /// </summary>
        private static string UPDATE_PATH = EXE_PATH + "update.gz";
        /// <summary>
        /// Open command written for associated extensions and compared character for character by
        /// isAssociatedWith; both the executable and the %1 placeholder are quoted so paths with
        /// spaces stay whole. Changing this string makes existing associations read as not ours.
        /// </summary>
        private string FILE_ASSOC_OPEN_CMD = "\"" + Application.ExecutablePath + "\" \"%1\"";

        /// <summary>
        /// The '|' in the query is a placeholder that searchLyrics replaces with the URL-encoded
        /// cleaned song name.
        /// </summary>
        private const string LYRICS_URL = @"http://www.google.com/search?q=| lyrics&btnI=I%27m+Feeling+Lucky";
        /// <summary>
        /// Prefix of an image search query; ShowArt appends the URL-encoded cleaned song name and
        /// wc_DownloadStringCompleted scrapes the first .jpg result link out of the returned HTML.
        /// </summary>
        private const string ART_SEARCH_URL = @"http://images.google.com/images?imgsz=medium&hl=en&q=filetype:jpg+";
        public const string WEB_URL = "http://player.example";
        /// <summary>
        /// Plain text version string compared against this assembly's version in
        /// wcUpdater_DownloadStringCompleted.
        /// </summary>
        private const string VERSION_URL = @"http://player.example/version.txt";
        private const string UPDATE_URL = @"http://player.example/update.gz";

        /// <summary>
        /// Width in pixels of the last playlist row drawn, recorded by lbPlaylist_DrawItem and used
        /// by seekInPlaylist to turn a click X into a seek position; starting at 1 keeps that
        /// division defined before the first paint.
        /// </summary>
        private int listWidth = 1;
        /// <summary>
        /// tbSearch_TextChanged stops scanning once the result count exceeds this value, so at most
        /// 101 matches are listed.
        /// </summary>
        private const int MAX_SEARCH_RESULTS = 100;
        /// <summary>
        /// Gap in pixels between tbSearch and the edges of pSearch; pSearch's own background color
        /// shows through it as the search box border.
        /// </summary>
        private const int SEARCH_BOX_PADDING = 3;

        public Settings settings;
        /// <summary>
        /// Playlist row to select when leaving the search panel; set when search opens, by
        /// FindSongIndex after playing a result, and to -1 on a playlist switch.
        /// </summary>
        private int selectedIndexBeforeJump;
        /// <summary>
        /// Path or URL of the loaded song, or "" when stopped; code throughout tests against ""
        /// rather than null.
        /// </summary>
        private string CurrentSong;
        /// <summary>
        /// Song after which tmPlay_Tick stops instead of advancing; toggled by toggleStop and
        /// marked with a line along the bottom of its row.
        /// </summary>
        private string StopAfterSong;
        /// <summary>
        /// Row of CurrentSong in lbPlaylist, or -1; it is recomputed with IndexOf after drops,
        /// removals and playlist switches because those shift rows, and NextSong uses it as its
        /// sequential cursor.
        /// </summary>
        private int CurrentSongIndex;
        /// <summary>
        /// Songs played, oldest first, with CurrHistory pointing at the current one; PrevSong and
        /// NextSong walk this list before picking new songs, so going back and then forward replays
        /// the same sequence.
        /// </summary>
        private List<string> History;
        /// <summary>
        /// Songs waiting to play, front first; NextSong takes index 0 before looking at history or
        /// shuffle, and each queued row shows its 1-based place in this list.
        /// </summary>
        private List<string> SongQueue;
        /// <summary>
        /// Display names of web streams keyed by URL, filled from the player's radio name so a
        /// stream keeps its name after it stops being current.
        /// </summary>
        private Dictionary<string, string> SongNamesCache;
        /// <summary>
        /// Index into History of the song now playing; -1 before anything has been played.
        /// </summary>
        private int CurrHistory;
        /// <summary>
        /// Kept within 0..100 by SetVolume and written to settings by SaveSettings.
        /// </summary>
        private int Volume;
        private bool Shuffle;
        private bool Paused;

        /// <summary>
        /// One data object is reused for every drag out of the list, which lets
        /// lbPlaylist_DragEnter recognise and refuse drags that started in this window by reference
        /// comparison.
        /// </summary>
        private DataObject dragOutObj = new System.Windows.Forms.DataObject();

        /*
         * Lock for operations like deleting, dragging etc. - avoiding invalid operations and null-pointer exc.
         */
        private bool Working;

        /// <summary>
        /// Colors are read from the theme only in LoadSettings, which turns each into one of the
        /// fields below; changing theme therefore needs LoadSettings followed by InitScheme.
        /// </summary>
        public Theme theme;
        private Color bgColor;
        private Color searchBoxBgColor;
        private Color searchBoxTextColor;
        private Color searchBorderColor;
        private Color renameBoxBgColor;
        private Color renameBoxTextColor;
        /// <summary>
        /// rowColor1 and rowColor2 alternate by even and odd row index; the playing color and then
        /// the focused color override them.
        /// </summary>
        private Brush rowColor1;
        private Brush rowColor2;
        private Brush rowFocusedColor;
        private Brush rowPlayingColor;
        private Brush rowPlayingProgressColor;
        /// <summary>
        /// Outline pen drawn around every row; rowLastColor draws the stop-after marker line.
        /// </summary>
        private Pen rowBorderColor;
        private Pen rowLastColor;
        private Brush queueBgColor;
        /// <summary>
        /// Each text element has normal, focused and playing brushes, chosen per row in
        /// lbPlaylist_DrawItem with the same priority as the row background.
        /// </summary>
        private Brush textColor;
        private Brush numTextColor;
        private Brush webTextColor;
        private Brush timeTextColor;
        private Brush queueTextColor;
        private Brush textFocusedColor;
        private Brush textPlayingColor;
        private Brush numTextFocusedColor;
        private Brush numTextPlayingColor;
        private Brush webTextFocusedColor;
        private Brush webTextPlayingColor;
        /// <summary>
        /// Shared by both list boxes and both text boxes; InitScheme derives the item height from
        /// it and Zoom replaces it.
        /// </summary>
        private Font playlistFont;

        /// <summary>
        /// Colors of the custom controls bar, applied to its buttons and track bars in InitScheme.
        /// </summary>
        private Color controlsBoxBgColor;
        private Color controlsColor;
        private Color controlsBgColor;
        private Color controlsHoverColor;
        private Color controlsClickColor;

        /// <summary>
        /// Command-line arguments handed to ProcessParameters once in MainForm_Load and then set to
        /// null.
        /// </summary>
        public string[] Args;
        /// <summary>
        /// Single playback engine; radio name, stream location and byte-based seeking are reached
        /// by casting it to BASSPlayer.
        /// </summary>
        private IPlayer player;

        /// <summary>
        /// Art lookup runs in two steps: wcQuery fetches the search page, then wcDownloader fetches
        /// the chosen image bytes; ShowArt starts a lookup only when both are idle.
        /// </summary>
        private WebClient wcQuery;
        private WebClient wcDownloader;

        /// <summary>
        /// downloadingArt is the song whose lookup is in flight, downloadedArt the song whose
        /// lookup last finished, downloadArt the latest song that asked for art; ShowArt skips a
        /// lookup when downloadArt equals downloadedArt, and pbArt_MouseDoubleClick opens the saved
        /// file only when downloadedArt is the current song.
        /// </summary>
        private string downloadedArt;
        private string downloadingArt;
        private string downloadArt;

        /// <summary>
        /// Used for two requests in turn, first the version string and then the update archive;
        /// checkForUpdates does not start while it is busy.
        /// </summary>
        private WebClient wcUpdater;

        /// <summary>
        /// Width of the number column measured by the last row drawn; renameItem places tbRename
        /// just to its right.
        /// </summary>
        private int listNumWidth = 0;
        /// <summary>
        /// Unpaused timer ticks since the current song started; ShowStatus uses it to rotate the
        /// song name in the title bar.
        /// </summary>
        private int tickerCount = 0;

        /// <summary>
        /// Result of the last player.Open; tmPlay_Tick treats false like the end of a song, so an
        /// entry that cannot be opened is skipped on the next tick.
        /// </summary>
        private bool openOk = false;

        /// <summary>
        /// Called by fileAssocToolStripMenuItem_Click right after association registry keys are
        /// written or deleted.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        private static extern void SHChangeNotify(int wEventId, int uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Managed layout of the shell's execute-info structure passed to ShellExecuteEx; the
        /// fields are marshalled in declaration order, so they must stay in this order, and
        /// shellExecCmd sets Size from Marshal.SizeOf before each call.
        /// </summary>
        [Serializable]
        public struct ShellExecuteInfo
        {
            public int Size;
            public uint Mask;
            public IntPtr hwnd;
            public String Verb;
            public String File;
            public String Parameters;
            public String Directory;
            public uint Show;
            public IntPtr InstApp;
            public IntPtr IDList;
            public String Class;
            public IntPtr hkeyClass;
            public uint HotKey;
            public IntPtr Icon;
            public IntPtr Monitor;
        }

        /// <summary>
        /// Runs a shell verb on a file; in this form it is called only from shellExecCmd, with the
        /// properties verb.
        /// </summary>
        [DllImport("shell32.dll", SetLastError = true)]
        public static extern bool ShellExecuteEx(ref ShellExecuteInfo lpExecInfo);

        /// <summary>
        /// Set when the user accepts a ready update; Application_ApplicationExit then starts the
        /// extracted executable as the application shuts down.
        /// </summary>
        public bool shouldRunUpdate = false;

        /// <summary>
        /// Order matters: controls must exist before anything touches them, the state folder must
        /// exist before LoadSettings reads from it, and LoadSettings must build the colors and
        /// playlistFont before InitScheme applies them.
        /// </summary>
        public MainForm() 
        {
            InitializeComponent();
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
            if (!Directory.Exists(STATE_PATH))
                Directory.CreateDirectory(STATE_PATH);
            // Stays hidden until renameItem positions it over a row.
            tbRename.Visible = false;
            LoadSettings();
            InitScheme();

            player = new BASSPlayer();
            wcQuery = new WebClient();
            wcDownloader = new WebClient();
            wcUpdater = new WebClient();
            // Each web client gets its completion handlers here, before any request can be started
            // by ShowArt or checkForUpdates.
            wcQuery.DownloadStringCompleted += wc_DownloadStringCompleted;
            wcDownloader.DownloadDataCompleted += wc_DownloadDataCompleted;
            wcUpdater.DownloadStringCompleted += wcUpdater_DownloadStringCompleted;
            wcUpdater.DownloadFileCompleted += wcUpdater_DownloadFileCompleted;

            Working = false;
            CurrentSong = "";
            StopAfterSong = "";
            Paused = false;

            // Loads the numbered playlist saved in settings as a plain load; a missing file just
            // leaves the list empty.
            LoadPlaylist(getPlaylistFile(settings.CurrentPlaylist), false);
            checkPlaylistNumInMenu();
            // Setting -1 first clears any selection so that only row 0 ends up selected.
            lbPlaylist.SelectedIndex = -1;
            if (lbPlaylist.Items.Count > 0)
                lbPlaylist.SelectedIndex = 0;

            // These lists are created after the first LoadPlaylist call, which is why LoadPlaylist
            // checks SongQueue and History for null before clearing them.
            History = new List<string>();
            SongQueue = new List<string>();
            SongNamesCache = new Dictionary<string, string>();
            CurrHistory = -1;

            ShowStatus();
        }

        /// <summary>
        /// Starts the extracted update executable while the process exits, but only when
        /// actForAvailableUpdate recorded that the user chose to restart.
        /// </summary>
        void Application_ApplicationExit(object sender, EventArgs e)
        {
            if (shouldRunUpdate)
                Process.Start(EXE_PATH + "MyPlayer.new.exe");
        }

        /// <summary>
        /// Returns true whenever an update archive is on disk, whether or not extraction works, so
        /// checkForUpdates skips the network check; returns false only when no archive exists. On
        /// success it writes the new executable next to the current one and offers to restart now.
        /// </summary>
        private bool actForAvailableUpdate()
        {
            if (File.Exists(UPDATE_PATH))
            {
                GZipStream decompressionStream = null;
                FileStream fs = null;
                try
                {
                    // Streams the gzip archive through a 100 KB buffer into the new executable
                    // until Read returns 0, which marks the end of the decompressed data.
                    decompressionStream = new GZipStream(new FileStream(UPDATE_PATH, FileMode.Open),CompressionMode.Decompress);
                    fs = new FileStream(EXE_PATH+"MyPlayer.new.exe", FileMode.Create);
                    byte[] bytes = new byte[100*1024];
                    int len = 0;
                    while((len = decompressionStream.Read(bytes, 0, bytes.Length)) != 0)
                        fs.Write(bytes, 0, len);
                    fs.Close();
                    decompressionStream.Close();
                }
                catch (Exception)
                {
                    MessageBox.Show(this, "Update was downloaded but could not be extracted.\r\nYou need to download and install the new version manually.", "MyPlayer Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Still true: an archive was present, so the caller must not start another
                    // version check.
                    return true;
                }
                finally
                {
                    // On the failure path the streams are closed here, and the archive is deleted
                    // in every case so a broken or already extracted file is not processed again.
                    if( decompressionStream != null )
                        decompressionStream.Close();
                    if (fs != null)
                        fs.Close();
                    File.Delete(UPDATE_PATH);
                }


                // Choosing No keeps the current session running; the extracted executable stays on
                // disk.
                if (MessageBox.Show(this, "Update is ready to be installed. Do you want to restart MyPlayer and install the new update?\r\nIf you click No the update will be installed next time you start MyPlayer.", "MyPlayer update ready", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    shouldRunUpdate = true;
                    // Application.Exit raises ApplicationExit, where shouldRunUpdate causes the
                    // new executable to be started.
                    Application.Exit();
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Second stage of the update flow. A finished download is handed to actForAvailableUpdate
        /// for extraction and the restart prompt; on an error the partial archive is removed, a
        /// failed delete is ignored, and automatic checks are switched off in settings and the menu
        /// so the failure does not repeat.
        /// </summary>
        void wcUpdater_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null) // no error
            {
                actForAvailableUpdate();
            }
            else // error
            {
                // delete half-downloaded update
                if (File.Exists(UPDATE_PATH))
                {
                    try
                    {
                        File.Delete(UPDATE_PATH);
                    }
                    catch (Exception)
                    {
                    }
                }

                MessageBox.Show(this, "MyPlayer update failed. You have to download the new version manually.\r\nAuto update will be switched off.", "MyPlayer error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                settings.CheckForUpdates = checkForUpdatesToolStripMenuItem.Checked = false;
            }
        }
        
        /// <summary>
        /// First stage of the update flow: compares the server's version text with this assembly's
        /// version and offers a download only when the server's is higher; e.g. server 1.2.0
        /// against running 1.1.5 gives CompareTo below 0 and a prompt. An empty or failed response
        /// does nothing.
        /// </summary>
        void wcUpdater_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error == null && e.Result != null && e.Result != "")
            {
                Version upVer = new Version(e.Result),
                        thisVer = Assembly.GetExecutingAssembly().GetName().Version;
                if (thisVer.CompareTo(upVer) < 0)
                {
                    if (MessageBox.Show(this, "An update is available for MyPlayer. Do you want to download it now?\r\nIf you click Yes the update will be downloaded in the background and you will be notified when finished.", "New version " + upVer.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Reuses wcUpdater; its DownloadFileCompleted handler continues the flow
                        // once the archive is saved to UPDATE_PATH.
                        wcUpdater.DownloadFileAsync(new Uri(UPDATE_URL), UPDATE_PATH);
                    }
                }
            }
        }

        /// <summary>
        /// Short-circuit order matters: nothing runs when checks are off or a request is in
        /// progress, and an archive already on disk is handled before any request is made.
        /// </summary>
        private void checkForUpdates()
        {
            if( settings.CheckForUpdates && !wcUpdater.IsBusy && !actForAvailableUpdate() )
                wcUpdater.DownloadStringAsync(new Uri(VERSION_URL));
        }

        /// <summary>
        /// Restores and shows the window before reading its size, so a minimized or tray-hidden
        /// window stores its normal dimensions.
        /// </summary>
        public void SaveSettings()
        {
            WindowState = FormWindowState.Normal;
            ShowInTaskbar = true;
            Show();
            settings.WindowHeight = this.Height;
            settings.WindowWidth = this.Width;
            settings.FontSize = playlistFont.Size;
            settings.Volume = Volume;
            settings.Shuffle = Shuffle;
            // Font size, volume and shuffle are copied in just before saving because those values
            // live in fields, not in settings, while the program runs.
            Settings.Save(this.settings, SETTINGS_FILE);
        }

        /// <summary>
        /// Reloads settings and theme from disk and rebuilds every brush, pen and color field, then
        /// applies window size, art visibility, menu check marks, controls bar position, the theme
        /// menu and association marks. New brush and font objects are made on every call;
        /// InitScheme must follow to push them into the controls.
        /// </summary>
        public void LoadSettings()
        {
            settings = Settings.Load(SETTINGS_FILE);
            theme = Theme.Load(settings.Theme);
            Width = settings.WindowWidth;
            Height = settings.WindowHeight;
            bgColor = Theme.String2Color(theme.BackgroundColor);
            rowColor1 = new SolidBrush(Theme.String2Color(theme.RowColor));
            rowColor2 = new SolidBrush(Theme.String2Color(theme.RowAltColor));
            rowPlayingColor = new SolidBrush(Theme.String2Color(theme.RowPlayingColor));
            rowPlayingProgressColor = new SolidBrush(Theme.String2Color(theme.RowPlayingProgressColor));
            rowLastColor = new Pen(Theme.String2Color(theme.RowLastBorderColor));
            rowFocusedColor = new SolidBrush(Theme.String2Color(theme.RowFocusedColor));
            timeTextColor = new SolidBrush(Theme.String2Color(theme.TimeTextColor));
            textColor = new SolidBrush(Theme.String2Color(theme.TextColor));
            textFocusedColor = new SolidBrush(Theme.String2Color(theme.TextColorFocused));
            textPlayingColor = new SolidBrush(Theme.String2Color(theme.TextColorPlaying));
            numTextColor = new SolidBrush(Theme.String2Color(theme.NumTextColor));
            numTextFocusedColor = new SolidBrush(Theme.String2Color(theme.NumTextFocusedColor));
            numTextPlayingColor = new SolidBrush(Theme.String2Color(theme.NumTextPlayingColor));
            webTextColor = new SolidBrush(Theme.String2Color(theme.WebTextColor));
            webTextFocusedColor = new SolidBrush(Theme.String2Color(theme.WebTextFocusedColor));
            webTextPlayingColor = new SolidBrush(Theme.String2Color(theme.WebTextPlayingColor));
            queueBgColor = new SolidBrush(Theme.String2Color(theme.QueueBgColor));
            queueTextColor = new SolidBrush(Theme.String2Color(theme.QueueTextColor));
            rowBorderColor = new Pen(Theme.String2Color(theme.RowBorderColor));
            searchBoxTextColor = Theme.String2Color(theme.SerachBoxTextColor);
            searchBoxBgColor = Theme.String2Color(theme.SerachBoxBgColor);
            searchBorderColor = Theme.String2Color(theme.SerachBoxBorderColor);
            renameBoxTextColor = Theme.String2Color(theme.RenameBoxTextColor);
            renameBoxBgColor = Theme.String2Color(theme.RenameBoxBgColor);
            controlsBoxBgColor = Theme.String2Color(theme.ControlsBoxBgColor);
            controlsColor = Theme.String2Color(theme.ControlsColor);
            controlsBgColor = Theme.String2Color(theme.ControlsBgColor);
            controlsHoverColor = Theme.String2Color(theme.ControlsHoverColor);
            controlsClickColor = Theme.String2Color(theme.ControlsClickColor);
            pbArt.Visible = settings.DownloadArt;
            Volume = settings.Volume;
            Shuffle = settings.Shuffle;
            // The font family comes from the theme and the size from settings, so a zoom level
            // survives a theme change.
            playlistFont = new Font(theme.FontName, settings.FontSize);
            tiIcon.Visible = settings.MinimizeToTray;
            minimizeToTrayToolStripMenuItem.Checked = settings.MinimizeToTray;
            notifyOnTrackChangeToolStripMenuItem.Checked = settings.NotifyOnTrackChange;
            showNumbersInPlaylistToolStripMenuItem.Checked = settings.ShowNumbersInPlaylist;
            showTimesInPlaylistToolStripMenuItem.Checked = settings.ShowTimesInPlaylist;
            scrollNameOnTrackChangeToolStripMenuItem.Checked = settings.ScrollNameOnTrackChange;
            allowTrackSeekInPlaylistToolStripMenuItem.Checked = settings.AllowSeekInPlaylist;
            clearItemsOnPlaylistLoadToolStripMenuItem.Checked = settings.ClearItemsOnPlaylistLoad;
            checkForUpdatesToolStripMenuItem.Checked = settings.CheckForUpdates;
            downloadSongPicturesToolStripMenuItem.Checked = settings.DownloadArt;
            // Runs after the check marks so the controls bar, theme list and association marks all
            // reflect the settings just loaded.
            syncControlsAndMenu();
            loadThemes();
            getAssociations();
        }

        /// <summary>
        /// Maps ControlsPosition 0, 1 and 2 to off, top and bottom: one menu item checked, the
        /// panel shown or hidden and docked, and 4 px of padding on the side facing the playlist.
        /// Any other value leaves the controls untouched but still refits the art box, whose top
        /// depends on the bar.
        /// </summary>
        private void syncControlsAndMenu() {
            if (settings.ControlsPosition == 0) // off
            {
                offToolStripMenuItem.Checked = true;
                topToolStripMenuItem.Checked = false;
                bottomToolStripMenuItem.Checked = false;
                pControls.Visible = false;
            }
            else if (settings.ControlsPosition == 1) // top
            {
                offToolStripMenuItem.Checked = false;
                topToolStripMenuItem.Checked = true;
                bottomToolStripMenuItem.Checked = false;
                pControls.Visible = true;
                pControls.Dock = DockStyle.Top;
                pControls.Padding = new Padding(0, 0, 0, 4);
            }
            else if (settings.ControlsPosition == 2) // bottom
            {
                offToolStripMenuItem.Checked = false;
                topToolStripMenuItem.Checked = false;
                bottomToolStripMenuItem.Checked = true;
                pControls.Visible = true;
                pControls.Dock = DockStyle.Bottom;
                pControls.Padding = new Padding(0, 4, 0, 0);
            }
            fitArtBox();
        }

        /// <summary>
        /// Lists each *.xml file in the themes folder as a menu item named without its last four
        /// characters, e.g. dark.xml becomes dark, and checks the one equal to the current theme
        /// name.
        /// </summary>
        private void loadThemes()
        {
            themesToolStripMenuItem.DropDownItems.Clear();
            DirectoryInfo themesDir = new DirectoryInfo(Theme.THEMES_PATH);
            FileInfo[] themes = themesDir.GetFiles("*.xml");

            foreach (FileInfo ti in themes)
            {
                ToolStripMenuItem tsmi = new ToolStripMenuItem(ti.Name.Substring(0, ti.Name.Length - 4));
                tsmi.Click += new EventHandler(tsmi_Click);
                tsmi.Checked = tsmi.Text.Equals(settings.Theme);
                themesToolStripMenuItem.DropDownItems.Add(tsmi);
            }
        }

        /// <summary>
        /// Saving first stores the current window size, font size, volume and shuffle, so
        /// LoadSettings, which rereads the settings file, restores them along with the chosen
        /// theme.
        /// </summary>
        private void tsmi_Click(object sender, EventArgs e)
        {
            settings.Theme = ((ToolStripMenuItem)sender).Text;
            SaveSettings();
            LoadSettings();
            InitScheme();
        }

        /// <summary>
        /// Each item's text is the extension looked up, e.g. mp3, so the check marks show the
        /// registry state rather than a stored preference.
        /// </summary>
        private void getAssociations()
        {
            foreach (ToolStripMenuItem tsmi in fileAssociationsToolStripMenuItem.DropDownItems)
                tsmi.Checked = isAssociatedWith(tsmi.Text);
        }

        /// <summary>
        /// Pushes the current theme fields and playlistFont into the controls. Item height is font
        /// height plus 1, and the search panel is the text box height plus padding on both sides
        /// plus 1, e.g. 20 + 3*2 + 1 = 27 px.
        /// </summary>
        public void InitScheme()
        {
            lbSearch.BorderStyle = tbSearch.BorderStyle = pSearch.BorderStyle = tbRename.BorderStyle = System.Windows.Forms.BorderStyle.None;
            lbPlaylist.Font = lbSearch.Font = tbSearch.Font = tbRename.Font = playlistFont;
            lbPlaylist.ItemHeight = lbSearch.ItemHeight = playlistFont.Height + 1;
            lbPlaylist.BackColor = lbSearch.BackColor = this.BackColor = bgColor;            
            tbRename.BackColor = renameBoxBgColor;
            tbRename.ForeColor = renameBoxTextColor;
            tbSearch.BackColor = searchBoxBgColor;
            tbSearch.ForeColor = searchBoxTextColor;
            pSearch.BackColor = searchBorderColor;
            pSearch.Height = tbSearch.Height + SEARCH_BOX_PADDING * 2 + 1;
            tbSearch.Location = new Point(SEARCH_BOX_PADDING, SEARCH_BOX_PADDING);
            // controls bar
            bcPrev.NormalColor = bcPlay.NormalColor = bcStop.NormalColor = bcNext.NormalColor = controlsColor;
            trbVolume.MouseDownForeColor = trbTrack.MouseDownForeColor = bcPrev.MouseDownForeColor = bcPlay.MouseDownForeColor = bcStop.MouseDownForeColor = bcNext.MouseDownForeColor = controlsClickColor;
            trbVolume.MouseOverForeColor = trbTrack.MouseOverForeColor = bcPrev.MouseOverForeColor = bcPlay.MouseOverForeColor = bcStop.MouseOverForeColor = bcNext.MouseOverForeColor = controlsHoverColor;
            bcPrev.BackColor = bcPlay.BackColor = bcStop.BackColor = bcNext.BackColor = trbVolume.BackColor = trbTrack.BackColor = controlsBoxBgColor;
            trbVolume.NormalColor = trbTrack.NormalColor = controlsColor;
            trbVolume.ControlBackColor = trbTrack.ControlBackColor = controlsBgColor;
            pArt.BackColor = pControls.BackColor = controlsBoxBgColor;
            pControls.OuterColor = bgColor;
            // Without an image the art box shows the controls background color as a placeholder.
            if (pbArt.Image == null)
                pbArt.BackColor = controlsBgColor;
            // Refresh repaints all rows at once so the new colors and font apply immediately.
            lbPlaylist.Refresh();
        }

        /// <summary>
        /// Pins the art panel to the right edge, left of the scrollbar, and below the controls bar
        /// when that is docked on top. Its height follows the image's aspect ratio at the box width
        /// plus vertical padding: a 300x200 image in a 94 px box with 3 px padding gives 200/300*94
        /// + 6 = 68 after truncation. With no image the height is 0.
        /// </summary>
        private void fitArtBox()
        {
            // Visibility is only forced on here, and only while search is hidden; an empty art box
            // is effectively hidden by its zero height.
            if(!pSearch.Visible)
                pArt.Visible = true;
            pArt.Left = this.ClientSize.Width - pArt.Width - SystemInformation.VerticalScrollBarWidth;
            if (pControls.Visible && pControls.Dock == DockStyle.Top)
                pArt.Top = pControls.Height;
            else pArt.Top = 0;
            if (pbArt.Image != null)
                pArt.Height = (int)((float)pbArt.Image.Height / pbArt.Image.Width * pbArt.Width + pArt.Padding.Top + pArt.Padding.Bottom);
            else pArt.Height = 0;
        }

        /// <summary>
        /// Adds a delta and clamps to 0..100, e.g. 98 + 5 gives 100. Passing 0 just reapplies the
        /// current volume to the player, which Play relies on after opening a new song.
        /// </summary>
        private void SetVolume(int change)
        {
            Volume += change;
            if (Volume > 100)
                Volume = 100;
            else if (Volume < 0)
                Volume = 0;
            player.Volume = Volume;
            ShowStatus();
        }

        /// <summary>
        /// Toggles pause for a loaded song and does nothing when CurrentSong is empty; the play
        /// button label and tray menu item are switched so they always offer the opposite action.
        /// </summary>
        private void Pause()
        {
            if (CurrentSong != "")
            {
                if (Paused)
                {
                    Paused = false;
                    player.Play();
                    bcPlay.Label = ";";
                    playToolStripMenuItem.Image = MyPlayer.Properties.Resources.pause;
                    playToolStripMenuItem.Text = "Pause";
                }
                else
                {
                    Paused = true;
                    bcPlay.Label = "4";
                    playToolStripMenuItem.Image = MyPlayer.Properties.Resources.play;
                    playToolStripMenuItem.Text = "Play";
                    player.Pause();
                }
                ShowStatus();
            }
        }

        /// <summary>
        /// Disables the timer first so no tick advances songs during the stop. The player is closed
        /// only if a song is loaded, and the play controls are reset and both lists repainted in
        /// every case so the playing highlight goes away.
        /// </summary>
        private void Stop()
        {
            tmPlay.Enabled = false;
            Paused = false;
            if (CurrentSong != "")
            {
                player.Close();
                CurrentSong = "";
                // Writes the now-empty song name so the now-playing file is emptied as well.
                WriteCurrentSong();
                ShowStatus();
            }
            bcPlay.Label = "4";
            playToolStripMenuItem.Image = MyPlayer.Properties.Resources.play;
            playToolStripMenuItem.Text = "Play";
            lbPlaylist.Invalidate();
            lbSearch.Invalidate();
        }

        /// <summary>
        /// Picks the next song by priority: the queue front, then a forward step through History if
        /// the user had gone back, then a random row with shuffle on, else the row after the
        /// current song, wrapping to 0 at the end. Queue, shuffle and sequential picks are appended
        /// to History; a history step only moves CurrHistory. An empty playlist just stops.
        /// </summary>
        private void NextSong()
        {
            if (lbPlaylist.Items.Count == 0)
            {
                Stop();
                return;
            }
            Working = true;
            Paused = false;
            string currentPlay = "";
            if (SongQueue.Count > 0)
            {
                currentPlay = SongQueue[0];
                SongQueue.RemoveAt(0);
            }
            else
            {
                if (CurrHistory < History.Count - 1)
                {
                    // Replaying forward history leaves History untouched, so back and forward keep
                    // the same order.
                    Play(History[++CurrHistory]);
                    ShowCurrentSong(false);
                    Working = false;
                    return;
                }
                if (Shuffle)
                {
                    // A new Random is created for each pick and no row is excluded, so shuffle can
                    // repeat a row.
                    currentPlay = lbPlaylist.Items[new Random().Next(lbPlaylist.Items.Count)].ToString();
                }
                else
                {
                    // With no song loaded the step starts one before the selection so playback
                    // begins at the selected row; with nothing selected SelectedIndex - 1 is -2,
                    // corrected to -1, so the increment lands on row 0. A current song not found
                    // in the list gives -1, which also leads to row 0.
                    if (CurrentSong != "")
                        CurrentSongIndex = lbPlaylist.Items.IndexOf(CurrentSong);
                    else
                        CurrentSongIndex = lbPlaylist.SelectedIndex - 1;
                    if (CurrentSongIndex == -2)
                        CurrentSongIndex = -1;
                    // E.g. ten rows with index 9: the increment gives 10, which wraps to row 0.
                    if (++CurrentSongIndex >= lbPlaylist.Items.Count)
                    {
                        CurrentSongIndex = 0;
                        currentPlay = lbPlaylist.Items[CurrentSongIndex].ToString();
                    }
                    else
                        currentPlay = lbPlaylist.Items[CurrentSongIndex].ToString();
                }
            }

            Play(currentPlay);
            AddToHistory(currentPlay);
            ShowCurrentSong(false);
            Working = false;
        }

        /// <summary>
        /// Needs a selected row. While the timer runs a song is loaded, playing or paused, so the
        /// action toggles pause instead of restarting; otherwise the selected row starts.
        /// </summary>
        private void PlayPauseSong()
        {
            if (lbPlaylist.SelectedIndex == -1)
            {
                return;
            }
            if (tmPlay.Enabled)
            {
                Pause();
                return;
            }
            Play(lbPlaylist.Items[lbPlaylist.SelectedIndex].ToString());
            AddToHistory(CurrentSong);
            ShowCurrentSong(false);
        }

        /// <summary>
        /// Steps back through History when possible, leaving it unchanged; at the start of history
        /// it plays the row above the selection, or the last row when the first row or nothing is
        /// selected, and records that in History.
        /// </summary>
        private void PrevSong()
        {
            Working = true;
            if (CurrHistory > 0)
            {
                Play(History[--CurrHistory]);
                ShowCurrentSong(false);
            }
            else if (lbPlaylist.SelectedIndex > 0)
            {
                string song = lbPlaylist.Items[lbPlaylist.SelectedIndex - 1].ToString();
                Play(song);
                AddToHistory(song);
                ShowCurrentSong(false);
            }
            else if (lbPlaylist.Items.Count > 0)
            {
                string song = lbPlaylist.Items[lbPlaylist.Items.Count - 1].ToString();
                Play(song);
                AddToHistory(song);
                ShowCurrentSong(false);
            }
            Working = false;
        }

        /// <summary>
        /// Keeps browser-style history: if the user had stepped back, entries after CurrHistory are
        /// dropped before the new song is added. E.g. History [A,B,C] with CurrHistory 0 and new
        /// song D gives [A,D] with CurrHistory 1.
        /// </summary>
        private void AddToHistory(string song)
        {
            // Clamps an index left over after LoadPlaylist cleared History without resetting
            // CurrHistory; an emptied list gives -1.
            if (CurrHistory > History.Count - 1)
                CurrHistory = History.Count - 1;
            if (CurrHistory != -1 && CurrHistory < History.Count - 1)
                History.RemoveRange(CurrHistory + 1, History.Count - CurrHistory - 1);
            // After the clamp and trim this condition holds in every case, so each call appends
            // the song.
            if (CurrHistory == -1 || CurrHistory == History.Count - 1)
            {
                History.Add(song);
                CurrHistory = History.Count - 1;
            }
        }

        /// <summary>
        /// When a now-playing file is configured, overwrites it with the current song's display
        /// name, or an empty line when stopped; write errors are swallowed so playback never
        /// depends on this file.
        /// </summary>
        private void WriteCurrentSong()
        {
            if (settings.CurrentSongFile.Trim() == "")
                return;
            try
            {
                StreamWriter w = File.CreateText(settings.CurrentSongFile);
                w.WriteLine(GetSongName(CurrentSong));
                w.Close();
            }
            catch (Exception)
            {
                // may exist and be readonly or something..
            }
        }

        /// <summary>
        /// Common start routine: stops the old song, records and opens the new one, reapplies
        /// volume and starts the timer. It does not touch History or the selection; callers add
        /// AddToHistory and ShowCurrentSong as they need. A failed Open is only recorded in openOk,
        /// and the next tick skips the song.
        /// </summary>
        private void Play(String song)
        {
            Stop();
            CurrentSong = song;
            WriteCurrentSong();
            openOk = player.Open(CurrentSong);
            SetVolume(0);
            player.Play();
            tmPlay.Enabled = true;
            bcPlay.Label = ";";
            // Restarts the title scroll from the beginning of the new name.
            tickerCount = 0;
            playToolStripMenuItem.Text = "Pause";
            playToolStripMenuItem.Image = MyPlayer.Properties.Resources.pause;
            // IndexOf gives the first matching row, or -1 when the song is not in the current
            // list.
            CurrentSongIndex = lbPlaylist.Items.IndexOf(CurrentSong);
            // Shows the tray icon even with tray mode off so the balloon can appear;
            // tiIcon_BalloonTipClosed hides it again afterwards.
            if (settings.NotifyOnTrackChange)
            {
                tiIcon.Visible = true;
                tiIcon.BalloonTipText = GetSongName(CurrentSong);
                tiIcon.ShowBalloonTip(1000);
            }
            ShowArt();
            ShowStatus();
        }

        /// <summary>
        /// Treats its argument as seconds and prints two-digit minutes and seconds, e.g. 125 gives
        /// 02:05; minutes are not folded into hours, so 3725 gives 62:05.
        /// </summary>
        private string GetTime(long s)
        {
            return string.Format("{0:00}:{1:00}", s / 60, s % 60);
        }

        private bool isWebSong(string filename)
        {
            return filename.StartsWith("http://", true, System.Globalization.CultureInfo.CurrentCulture);
        }

        private bool isPlaylistFile(string filename)
        {
            return filename.EndsWith(".m3u", true, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Turns a path or URL into a display name: the last path segment without its extension.
        /// Web entries use a cached or live stream name when available, otherwise they are
        /// URL-decoded and split on '/'. E.g. C:\Music\Artist - Song.mp3 gives "Artist - Song" and
        /// a URL ending in My%20Track.ogg gives "My Track".
        /// </summary>
        private string GetSongName(string filename)
        {
            if (filename.Equals(""))
                return "";
            string ret = filename;
            bool web = isWebSong(filename);
            if (web) {
                if (SongNamesCache.ContainsKey(filename) && SongNamesCache[filename] != "")
                    return SongNamesCache[filename];
                // A zero length on the current web song is taken as a live stream; its station
                // name is cached under the player's location so later draws reuse it.
                if (filename == CurrentSong && player.Length == 0)
                {
                    String rname = ((BASSPlayer)player).RadioName;
                    if (rname != "")
                    {
                        SongNamesCache[((BASSPlayer)player).Location] = rname;
                        return rname;
                    }
                }
                ret = HttpUtility.UrlDecode(ret);
            }
            ret = ret.Substring(ret.LastIndexOf(web ? '/' : Path.DirectorySeparatorChar) + 1);
            int pos;
            if ((pos = ret.LastIndexOf('.')) != -1)
            {
                ret = ret.Substring(0, pos);
            }
            return ret;
        }

        /// <summary>
        /// Search-friendly name: no cache or URL decoding, the extension is dropped only if the dot
        /// is not the first character, and underscores and dashes become spaces. E.g.
        /// Artist_-_Song.mp3 gives "Artist   Song" with three spaces.
        /// </summary>
        private string GetClearSongName(string song)
        {
            string ret = song;
            ret = ret.Substring(ret.LastIndexOf(isWebSong(ret)? '/' : Path.DirectorySeparatorChar) + 1);
            int pos = ret.LastIndexOf(".");
            if (pos > 0)
                ret = ret.Substring(0, pos);
            ret = ret.Replace('_', ' ');
            ret = ret.Replace('-', ' ');
            return ret;
        }

        /// <summary>
        /// Builds the title bar from the playlist number, '*' for shuffle, Q plus the queue length,
        /// the song name, position and length, volume and item count, e.g. "#2*Q3 Song  -
        /// 01:05/03:20 +50%, 120"; it also syncs both track bars.
        /// </summary>
        private void ShowStatus() 
        {
            String playlistStr = String.Empty;
            if (Shuffle || SongQueue.Count > 0)
            {
                if (Shuffle)
                    playlistStr += "*";
                if (SongQueue.Count > 0)
                    playlistStr += "Q" + SongQueue.Count;
            }
            this.trbVolume.Value = Volume;
            if (CurrentSong != "")
            {
                String playname = GetSongName(CurrentSong) + " ";
                // After three ticks the name is rotated left by tickerCount - 3 characters until
                // it has gone round once; e.g. "Song " at tick 5 becomes "ng So", and from tick 8
                // on it is shown unrotated.
                if (settings.ScrollNameOnTrackChange && tickerCount > 3 && tickerCount < playname.Length + 3) {
                    playname = playname.Substring(tickerCount - 3) + playname.Substring(0, tickerCount - 3);
                }
                this.Text = String.Format("#{0}{1} {2} - {3} +{4}%, {5}", settings.CurrentPlaylist, playlistStr, playname, GetTime(player.Seek) + (player.Length > 0 ? "/" + GetTime(player.Length) : ""), Volume, lbPlaylist.Items.Count);
                // Track bar range and position are the player's length and position truncated to
                // int.
                trbTrack.MaxValue = (int)player.Length;
                trbTrack.Value = (int)player.Seek;
            }
            else
            {
                this.Text = String.Format("MyPlayer - #{0}{1} +{2}%, {3}", settings.CurrentPlaylist, playlistStr, Volume, lbPlaylist.Items.Count);
                // A stopped player leaves the seek bar at zero range, which trbTrack_ValueChanged
                // treats as not seekable.
                trbTrack.MaxValue = trbTrack.Value = 0;
            }
            // DoEvents processes pending window messages, so other handlers can run in the middle
            // of callers such as AddDir or lbPlaylist_DragDrop.
            Application.DoEvents();
        }

        /// <summary>
        /// Selects the playing row. With jumpToLast, a second jump while already on that row
        /// returns to the row selected before the first jump, so F5 toggles between the two. It
        /// does nothing while the rename box is open so that box stays over its row.
        /// </summary>
        private void ShowCurrentSong(bool jumpToLast)
        {
            if (tbRename.Visible)
                return;
            if (jumpToLast && lbPlaylist.SelectedIndex == CurrentSongIndex && LastSelectedIndex != -1)
            {
                lbPlaylist.SelectedIndex = -1;
                lbPlaylist.SelectedIndex = LastSelectedIndex;
                return;
            }
            LastSelectedIndex = lbPlaylist.SelectedIndex;
            lbPlaylist.SelectedIndex = -1;
            lbPlaylist.SelectedIndex = CurrentSongIndex;
        }

        private void AddFile(string path, int index)
        {
            if (!path.EndsWith(".mp3", true, System.Globalization.CultureInfo.CurrentCulture)
                && !path.EndsWith(".ogg", true, System.Globalization.CultureInfo.CurrentCulture)
                && !path.EndsWith(".wav", true, System.Globalization.CultureInfo.CurrentCulture)
                && !path.EndsWith(".wma", true, System.Globalization.CultureInfo.CurrentCulture)
                && !path.EndsWith(".flac", true, System.Globalization.CultureInfo.CurrentCulture)
                && (!isWebSong(path)
                || (isWebSong(path) && path.EndsWith(".m3u",true,System.Globalization.CultureInfo.CurrentCulture)))
                )
                return;
            if (index == -1)
            {
                lbPlaylist.Items.Add(path);
                lbPlaylist.SelectedIndex = lbPlaylist.Items.Count - 1;
                return;
            }
            lbPlaylist.Items.Insert(index, path);
            lbPlaylist.SelectedIndex = index;
        }

        /// <summary>
        /// Adds a folder recursively, its files first and then each subfolder. Every item goes to
        /// the same index, so with an index other than -1 each insert pushes the previous one down
        /// and the folder's files land in reverse order at that position.
        /// </summary>
        private void AddDir(string path, int index)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            foreach (FileInfo fi in di.GetFiles())
            {
                AddFile(fi.FullName, index);
            }
            foreach (DirectoryInfo d in di.GetDirectories())
            {
                AddDir(d.FullName, index);
            }
            ShowStatus();
        }

        private void AddPath(string path, int index)
        {
            FileInfo fi = new FileInfo(path);
            // Chooses by the Directory attribute of the path, which FileInfo reads for folders as
            // well as files.
            if ((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
            {
                AddDir(path, index);
            }
            else
            {
                AddFile(path, index);
            }
        }

        /// <summary>
        /// Two modes. In the playlist it deletes every selected row, dropping each from the queue,
        /// then selects the row now at the first removed index or the last row. In the search panel
        /// it removes only the selected result and the first matching playlist entry.
        /// CurrentSongIndex is recomputed at the end because rows have shifted.
        /// </summary>
        private void removeFromPlaylist() {
            Working = true;
            // remove single item or multi-selected from playlist when outside of search panel
            if (!pSearch.Visible)
            {
                int index = lbPlaylist.SelectedIndex;
                lbPlaylist.BeginUpdate();
                // Always removes the lowest selected row; SelectedIndices shrinks with each
                // removal, so the loop ends when nothing is selected.
                while (lbPlaylist.SelectedIndices.Count != 0)
                {
                    int i = lbPlaylist.SelectedIndices[0];
                    SongQueue.Remove(lbPlaylist.Items[i].ToString());
                    lbPlaylist.Items.RemoveAt(i);
                }
                // E.g. rows 2 and 3 removed from six: index was 2 and four rows remain, so row 2,
                // formerly row 4, is selected.
                if (lbPlaylist.Items.Count > index)
                {
                    lbPlaylist.SelectedIndex = index;
                }
                else
                {
                    lbPlaylist.SelectedIndex = lbPlaylist.Items.Count - 1;
                }
                ShowStatus();
                lbPlaylist.EndUpdate();
            }
            // remove selected in search panel from playlist
            else if (lbSearch.SelectedIndex != -1)
            {
                string toRemove = lbSearch.Items[lbSearch.SelectedIndex].ToString();
                lbSearch.Items.RemoveAt(lbSearch.SelectedIndex);
                SongQueue.Remove(toRemove);
                // Items.Remove drops the first equal item, so with duplicates the earliest copy
                // goes.
                lbPlaylist.Items.Remove(toRemove);
            }
            if (CurrentSong != "")
                CurrentSongIndex = lbPlaylist.Items.IndexOf(CurrentSong);
            Working = false;
        }

        /// <summary>
        /// Hides the search UI, shows the art panel and playlist again, restores the pre-search
        /// selection and refocuses the playlist; it does nothing when search is already hidden.
        /// </summary>
        private void BackToPlaylist()
        {
            if (pSearch.Visible)
            {
                pSearch.Visible = false;
                lbSearch.Visible = false;
                lbPlaylist.Visible = true;
                pArt.Visible = true;
                lbPlaylist.SelectedIndex = -1;
                lbPlaylist.SelectedIndex = selectedIndexBeforeJump;
                lbPlaylist.Invalidate();
                ShowArt();
                lbPlaylist.Focus();
            }
        }

        /// <summary>
        /// Returns a square of the smaller of the two dimensions at the origin, e.g. 20x14 gives
        /// 14x14.
        /// </summary>
        private Rectangle queueMarkerSize(SizeF size)
        {
            int width = (int)size.Width;
            if (size.Height < width)
                width = (int)size.Height;
            return new Rectangle(0, 0, width, width);
        }

        /// <summary>
        /// Selection saved by ShowCurrentSong before jumping to the playing row so the next jump
        /// can return there; -1 when nothing was saved.
        /// </summary>
        private int LastSelectedIndex = -1;
        /// <summary>
        /// Owner-draws one row of either list into an off-screen bitmap, then copies it to the
        /// row's position: background by state, seek progress, row number, queue badge, stop-after
        /// line, '@' marker for web entries, name, times and border. Rows whose bottom lies above
        /// the art panel's bottom are drawn narrower by the panel width so the art stays visible.
        /// </summary>
        private void lbPlaylist_DrawItem(object sender, DrawItemEventArgs e) 
        {
            // A zero-sized bitmap cannot be created, and index -1 arrives when an empty list is
            // painted.
            if (e.Bounds.Width == 0 || e.Bounds.Height == 0)
                return;
            if (e.Index == -1)
                return;
            Graphics drawer = null;

            Rectangle rect = e.Bounds;
            if (!pSearch.Visible && pArt.Visible && (rect.Y + lbPlaylist.Top + rect.Height) < pArt.Height)
            {
                rect.Width -= pArt.Width;
            }

            Bitmap buf = new Bitmap(rect.Width, rect.Height);
            drawer = Graphics.FromImage(buf);
            drawer.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            ListBox lb = (ListBox)sender;
            bool isCurrent = lb.Items[e.Index].ToString().Equals(CurrentSong);
            bool isFocused = (e.State & DrawItemState.Selected) == DrawItemState.Selected || (e.State & DrawItemState.Focus) == DrawItemState.Focus;
            bool isStopped = lb.Items[e.Index].ToString().Equals(StopAfterSong);
            Brush rowColor;
            // Priority: playing row, then selected or focused row, then alternating stripes by
            // even and odd index.
            if (isCurrent)
                rowColor = rowPlayingColor;
            else if (isFocused)
                rowColor = rowFocusedColor;
            else
                rowColor = e.Index % 2 == 0 ? rowColor1 : rowColor2;

            Rectangle rowRect = new Rectangle(0, 0, buf.Width, buf.Height);
            drawer.FillRectangle(rowColor, rowRect);
            listWidth = rect.Width;

            // draw seek progress
            int seek = 0;
            if (settings.AllowSeekInPlaylist)
            {
                if (isCurrent)
                {
                    // Fills the played fraction of the row, e.g. 60 of 240 on a 400 px row gives
                    // 100 px.
                    seek = (int)(buf.Width * ((float)player.Seek / player.Length));
                    drawer.FillRectangle(rowPlayingProgressColor, 0, 0, seek, buf.Height);
                }
            }

            string itemName = GetSongName(lb.Items[e.Index].ToString());                                                
            int queueIndex = SongQueue.IndexOf(lb.Items[e.Index].ToString());
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Far;

            // Uses the total item count instead of this row's number, so the measured width fits
            // the widest number and every name starts at the same x.
            string numString = (!lbSearch.Visible && settings.ShowNumbersInPlaylist) ? (lb.Items.Count).ToString() + "." : "";

            // measure num width in pixels to start drawing title from that point
            SizeF size = drawer.MeasureString(SongQueue.Count.ToString()+ "." + numString, playlistFont);
            this.listNumWidth = (int)size.Width;

            Brush numTextBrush = numTextColor, webTextBrush = webTextColor, nameTextBrush = textColor;
            if (isCurrent)
            {
                numTextBrush = numTextPlayingColor;
                webTextBrush = webTextPlayingColor;
                nameTextBrush = textPlayingColor;
            }
            else if (isFocused)
            {
                numTextBrush = numTextFocusedColor;
                webTextBrush = webTextFocusedColor;
                nameTextBrush = textFocusedColor;
            }

            if (!lbSearch.Visible && settings.ShowNumbersInPlaylist)
                drawer.DrawString((e.Index + 1).ToString() + ".", playlistFont, numTextBrush, new RectangleF(rowRect.Location, size), format);
            // Queued rows get a filled badge sized to the digits of the queue length and showing
            // their 1-based place in the queue over the start of the number column.
            if (queueIndex != -1)
            {
                SizeF qsize = drawer.MeasureString(SongQueue.Count.ToString(), playlistFont);
                drawer.FillRectangle(queueBgColor, new RectangleF(rowRect.Location, qsize));
                drawer.DrawString((queueIndex+1).ToString(), playlistFont, queueTextColor, new RectangleF(rowRect.Location, qsize), format);
            }
            // The stop-after row is marked by a line along its bottom edge.
            if (isStopped)
                drawer.DrawRectangle(rowLastColor, 0, buf.Height - 1, buf.Width, 1);

            SizeF webSize = default(SizeF);
            if (isWebSong(lb.Items[e.Index].ToString()))
            {
                string webTag = "@";
                RectangleF webRect = rowRect;
                webRect.X += size.Width;
                webRect.Width = webSize.Width;
                webSize = drawer.MeasureString(webTag, playlistFont);
                drawer.DrawString(webTag, playlistFont, webTextBrush, webRect);
            }

            // draw times - sice we have seek & length
            string timesInSong = "";
            if (settings.ShowTimesInPlaylist)
            {
                if (isCurrent)
                    timesInSong = GetTime(player.Seek) + (player.Length > 0 ? " / " + GetTime(player.Length) : "");
            }            
            // Space for the time text plus a 10 px gap is reserved only on the playing row when
            // times are shown.
            int timesWidth = (settings.ShowTimesInPlaylist && isCurrent) ? (int)drawer.MeasureString(timesInSong, playlistFont).Width + 10 : 0;

            RectangleF nameRect = rowRect;
            nameRect.X += size.Width + webSize.Width;
            // The name gets what remains after the number column, web marker, times and a 5 px
            // margin; e.g. a 400 px row with 40 px numbers, no marker and 80 px times leaves 400 -
            // 125 = 275 px.
            nameRect.Width -= timesWidth + size.Width + webSize.Width + 5;
            drawer.DrawString(itemName, playlistFont, nameTextBrush, nameRect);

            // draw the minutes at the end
            if (settings.ShowTimesInPlaylist)
            {
                if (isCurrent)
                {
                    // Times are placed at the right end of the row in the space reserved above.
                    nameRect.X = rowRect.Width - timesWidth;
                    nameRect.Width = timesWidth;
                    drawer.DrawString(timesInSong, playlistFont, timeTextColor, nameRect);
                }
            }

            // draw border for items
            drawer.DrawRectangle(rowBorderColor, rowRect);

            // The bitmap goes to x 0 at the row's top; it and its Graphics are disposed here
            // because one pair is created for each row drawn.
            e.Graphics.DrawImage(buf, 0, rect.Top);
            drawer.Dispose();
            buf.Dispose();
        }

        /// <summary>
        /// Also wired to the Shown event. Minimizing with tray mode on removes the window from the
        /// taskbar and hides it; any other resize refits the search box, repaints the visible list,
        /// cancels an open rename whose position would be stale and refits the art panel.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e) {
            if (WindowState == FormWindowState.Minimized && settings.MinimizeToTray)
            {
                ShowInTaskbar = false;
                Hide();
            }
            else
            {
                this.ShowInTaskbar = true;
                this.tbSearch.Width = pSearch.Width - SEARCH_BOX_PADDING*2;
                if (pSearch.Visible)
                    lbSearch.Invalidate();
                if (lbPlaylist.Visible)
                    lbPlaylist.Invalidate();
                if (tbRename.Visible)
                {
                    tbRename.Visible = false;
                    if (lbSearch.Visible)
                        lbSearch.Focus();
                    else lbPlaylist.Focus();
                }
                fitArtBox();
            }
        }

        /// <summary>
        /// Handles middle-button seeking and right-button drag out. A right drag first selects the
        /// row under the cursor if it is not already selected. A single web entry is offered as an
        /// internet shortcut file through descriptor, contents and URL formats; otherwise the
        /// selected local files that exist are offered as a file drop list, and web entries are
        /// left out.
        /// </summary>
        private void lbPlaylist_MouseMove(object sender, MouseEventArgs e) 
        {
            seekInPlaylist(sender, e);
            ListBox lb = (ListBox)sender;
            if (e.Button == MouseButtons.Right && e.Delta == 0)
            {
                int index = lb.IndexFromPoint(e.Location);
                if (index != -1)
                {
                    if (!lb.GetSelected(index))
                    {
                        lb.SelectedIndex = -1;
                        lb.SelectedIndex = index;
                    }
                    // Set up drag data that mimics drag out used in WindowsExplorer
                    StringCollection toExport = new StringCollection();

                    if (lb.SelectedIndices.Count == 1 && isWebSong(lb.Items[index].ToString()))
                    {
                        string primary = lb.Items[index].ToString();
                        // The display name is ASCII-encoded, so characters outside ASCII become
                        // '?' in the shortcut's file name.
                        byte[] name = Encoding.ASCII.GetBytes(GetSongName(primary) + ".url");
                        byte[] nameAndZeroes = new byte[336];
                        name.CopyTo(nameAndZeroes, 76);
                        nameAndZeroes[0] = 1; nameAndZeroes[4] = 64; nameAndZeroes[5] = 128; nameAndZeroes[72] = 120;
                        MemoryStream groupDescriptor = new MemoryStream(nameAndZeroes);

                        string str = primary;
                        byte[] encoded = System.Text.Encoding.ASCII.GetBytes(str);
                        MemoryStream dragStream = new MemoryStream(encoded);
                        // Body of the shortcut file: an [InternetShortcut] section holding the URL
                        // line.
                        str = "[InternetShortcut]" + System.Environment.NewLine + "URL=" + str + System.Environment.NewLine;
                        encoded = System.Text.Encoding.ASCII.GetBytes(str);
                        MemoryStream contents = new MemoryStream(encoded);

                        dragOutObj.SetData("FileGroupDescriptor", groupDescriptor);
                        dragOutObj.SetData("FileContents", contents);
                        dragOutObj.SetData("UniformResourceLocator", dragStream);
                        // Web entries are dragged as a link, local files below as a copy.
                        lb.DoDragDrop(dragOutObj, DragDropEffects.Link);
                    }
                    else
                    {
                        foreach (int toAdd in lb.SelectedIndices)
                        {
                            string s = lb.Items[toAdd].ToString();
                            if (!isWebSong(s))
                            {
                                try
                                {
                                    // Files that are missing or whose check throws are left out;
                                    // when none remain no drag starts.
                                    if (File.Exists(s))
                                        toExport.Add(s);
                                }
                                catch (Exception) { }
                            }
                        }

                        if (toExport.Count > 0)
                        {
                            dragOutObj.SetFileDropList(toExport);
                            lb.DoDragDrop(dragOutObj, DragDropEffects.Copy);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clicks in the search results hand focus back to the search box so typing keeps
        /// filtering.
        /// </summary>
        private void lbPlaylist_MouseDown(object sender, MouseEventArgs e)
        {
            seekInPlaylist(sender, e);
            if (((ListBox)sender).Equals(lbSearch))
            {
                tbSearch.Focus();
            }
        }

        /// <summary>
        /// Returns without setting an effect for drags that started in this window, recognised by
        /// reference to dragOutObj, and while Working. External links, file drops and URLs are
        /// accepted; URL is checked last, so its Link effect wins when several formats are present.
        /// </summary>
        private void lbPlaylist_DragEnter(object sender, DragEventArgs e)
        {
            if (Working || e.Data == dragOutObj)
                return;

            /*
             * Most operations have side-effects since we dragn&drop within same app (playlist),
             * so allow only for external drags (SymbolicLink, FileDrop, URL)
             */
            if (e.Data.GetDataPresent(DataFormats.SymbolicLink, false))
            {
                e.Effect = DragDropEffects.All;
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
            if (e.Data.GetDataPresent("UniformResourceLocator", true))
            {
                e.Effect = DragDropEffects.Link;
            }
        }

        /// <summary>
        /// Inserts dropped items at the row under the cursor, or appends when no row is found there
        /// or the list is empty. A URL drop adds one entry, a single dropped .m3u is loaded as a
        /// playlist, and other drops add each path in turn.
        /// </summary>
        private void lbPlaylist_DragDrop(object sender, DragEventArgs e)
        {
            Working = true;
            ShowStatus();

            Point pointIn = lbPlaylist.PointToClient(new Point(e.X, e.Y));
            int index = lbPlaylist.IndexFromPoint(pointIn.X, pointIn.Y);
            if (lbPlaylist.Items.Count == 0)
                index = -1;

            lbPlaylist.SelectedIndex = -1; // for SelectedIndex to work on first added item
            lbPlaylist.BeginUpdate();
            if (e.Data.GetDataPresent("UniformResourceLocator", true))
            {
                MemoryStream ms = (MemoryStream)e.Data.GetData("UniformResourceLocator", true);                
                // The URL arrives as ASCII bytes in a memory stream and is added like a typed
                // path.
                string path = Encoding.ASCII.GetString(ms.ToArray());
                AddFile(path, index);
            }
            else
            {
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (filenames != null && filenames.Length == 1 && isPlaylistFile(filenames[0]))
                {
                    LoadPlaylist(filenames[0], false);
                }
                else if (filenames != null) {
                    foreach (string filename in filenames)
                    {
                        // The insert point moves down only when AddPath actually added something,
                        // which keeps drop order; e.g. a.mp3, notes.txt and b.mp3 dropped on row 4
                        // put a at 4 and b at 5.
                        int count = lbPlaylist.Items.Count;
                        AddPath(filename, index);
                        if (index != -1 && lbPlaylist.Items.Count > count)
                            index++;
                    }
                }
            }
            // Rows have shifted, so the playing song's row is looked up again.
            if (CurrentSong != "")
                CurrentSongIndex = lbPlaylist.Items.IndexOf(CurrentSong);
            lbPlaylist.EndUpdate();
            ShowStatus();
            lbPlaylist.Invalidate();
            Working = false;
        }

        /// <summary>
        /// Saves the first playlist row equal to CurrentSong as the row BackToPlaylist will select;
        /// with no match the previous value stays.
        /// </summary>
        private void FindSongIndex()
        {
            for (int a = 0; a < lbPlaylist.Items.Count; a++)
            {
                if (lbPlaylist.Items[a].ToString().Equals(CurrentSong))
                {
                    selectedIndexBeforeJump = a; break;
                }
            }
        }

        // z = 0 - reset, 1 - zoom in, -1 - zoom out
        private void Zoom(int z)
        {
            // Reset gives 10 pt; a step to 0 or below keeps the current size.
            float size = ((z == 0) ? 10 : playlistFont.Size + z);
            if (size <= 0)
                size = playlistFont.Size;
            Font ft = new Font(playlistFont.FontFamily, size, playlistFont.Style);
            // ListBox rejects item heights over 255, and InitScheme sets ItemHeight to font height
            // plus 1, so taller fonts are refused.
            if (ft.Height < 255) {
                playlistFont = ft;
            }
            InitScheme();
        }

        /// <summary>
        /// Swaps the song with the one ahead of it; returns false when it is first or not queued,
        /// which tells callers whether to mirror the move in the search list.
        /// </summary>
        private bool MoveSongUpInQueue(string song)
        {
            int index = SongQueue.IndexOf(song);
            if (index > 0)
            {
                string other = SongQueue[index - 1];
                SongQueue[index - 1] = SongQueue[index];
                SongQueue[index] = other;
                lbPlaylist.Refresh();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Swaps the song with the one behind it; returns false when it is last or not queued.
        /// </summary>
        private bool MoveSongDownInQueue(string song)
        {
            int index = SongQueue.IndexOf(song);
            if (index != -1 && index < SongQueue.Count - 1)
            {
                string other = SongQueue[index + 1];
                SongQueue[index + 1] = SongQueue[index];
                SongQueue[index] = other;
                lbPlaylist.Refresh();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds an unqueued song to the back of the queue or removes a queued one, so enqueueing
        /// the same selection twice undoes it.
        /// </summary>
        private void toggleQSong(string song) {
            if (SongQueue.IndexOf(song) == -1)
                SongQueue.Add(song);
            else SongQueue.Remove(song);
            ShowStatus();
        }

        /// <summary>
        /// Toggles each selected row of the visible list in selection index order, so new queue
        /// entries follow list order.
        /// </summary>
        private void enqueueSongs()
        {
            ListBox lb = lbPlaylist;
            if (pSearch.Visible)
                lb = lbSearch;
            foreach (int enqueueIndex in lb.SelectedIndices)
            {
                toggleQSong(lb.Items[enqueueIndex].ToString());
            }
            lb.Refresh();
        }

        /// <summary>
        /// Returns the selected item of the visible list, or "" when nothing is selected; in the
        /// playlist only the primary selected index counts.
        /// </summary>
        private string getCurrentItem()
        {
            string item = "";
            if (pSearch.Visible && lbSearch.SelectedIndex != -1)
            {
                item = lbSearch.Items[lbSearch.SelectedIndex].ToString();
            }
            else if (!pSearch.Visible && lbPlaylist.SelectedIndex != -1)
            {
                item = lbPlaylist.Items[lbPlaylist.SelectedIndex].ToString();
            }
            return item;
        }

        /// <summary>
        /// Asks Explorer to open the containing folder with the file selected; web entries and an
        /// empty selection do nothing.
        /// </summary>
        private void showFileInExplorer()
        {
            string item = getCurrentItem();
            if (item != "" && !isWebSong(item))
                System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + item + "\"");
        }

        /// <summary>
        /// Local files only; opens the shell properties dialog through shellExecCmd.
        /// </summary>
        private void showFileProperties()
        {
            string item = getCurrentItem();
            if (item != "" && !isWebSong(item))
                shellExecCmd(item, "properties");
        }

        /// <summary>
        /// In the playlist every selected row is copied, one per line with CRLF and the last line
        /// break trimmed; in search only the selected result. Clipboard errors are swallowed.
        /// </summary>
        private void copySelected()
        {
            string item = getCurrentItem();
            try {
                if (!pSearch.Visible && lbPlaylist.SelectedIndex != -1)
                {
                    item = "";
                    foreach (int index in lbPlaylist.SelectedIndices)
                        item += lbPlaylist.Items[index] + "\r\n";
                }
                if(item != "")
                    Clipboard.SetText(item.TrimEnd('\r', '\n'));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Splits clipboard text on CR and LF, so each CRLF pair yields an empty piece that is
        /// skipped. Accepted lines go after the last selected row in paste order, or are appended
        /// when nothing is selected.
        /// </summary>
        private void pasteItems()
        {
            string text = Clipboard.GetText();
            if (text != null)
            {
                int lastSelected = getLastSelectedInPlaylist();
                string[] lines = text.Split('\r', '\n');
                lbPlaylist.BeginUpdate();
                foreach (string line in lines)
                {
                    if (line != "")
                    {
                        int count = lbPlaylist.Items.Count;
                        AddFile(line, lastSelected != -1 ? lastSelected + 1 : -1);
                        if (lastSelected != -1 && lbPlaylist.Items.Count > count)
                            lastSelected++;
                    }
                }
                lbPlaylist.EndUpdate();
            }
        }

        /// <summary>
        /// Marks the selected item as the stop point, or clears it if it already is; there is one
        /// stop point at a time, and with nothing selected it becomes "".
        /// </summary>
        private void toggleStop()
        {
            String item = getCurrentItem();
            lbSearch.Invalidate();
            lbPlaylist.Invalidate();
            if (StopAfterSong == item)
                StopAfterSong = "";
            else StopAfterSong = item;
        }

        /// <summary>
        /// Opens the default browser on a lyrics search for the selected item's cleaned name.
        /// </summary>
        private void searchLyrics()
        {
            string item = getCurrentItem();
            if(item != "")
                System.Diagnostics.Process.Start(LYRICS_URL.Replace("|", HttpUtility.UrlEncode(GetClearSongName(item))));
        }

        /// <summary>
        /// Saves to a user-chosen file; the numbered playlist file is written separately on switch
        /// and close.
        /// </summary>
        private void savePlaylist()
        {
            if (dlgSavePlaylist.ShowDialog() == DialogResult.OK)
                SavePlaylist(dlgSavePlaylist.FileName);
        }

        /// <summary>
        /// Places tbRename over the selected row of the visible list, after the number column and
        /// narrowed beside the art panel, and fills it with the display name; web entries cannot be
        /// renamed. The box top is (index - TopIndex) * ItemHeight + list top + 1, e.g. row 12 with
        /// row 10 at the top and 18 px rows gives 36 + top + 1.
        /// </summary>
        private void renameItem()
        {
            ListBox lb = pSearch.Visible ? lbSearch : lbPlaylist;
            if (lb.SelectedIndex != -1)
            {
                int index = lb.SelectedIndex;
                String name = lb.Items[index].ToString();
                if (!isWebSong(name))
                {
                    lb.SelectedIndex = -1;
                    lb.SelectedIndex = index;
                    tbRename.Top = ((index - lb.TopIndex) * lb.ItemHeight) + lb.Top + 1;
                    tbRename.Left = listNumWidth;
                    tbRename.Width = lb.ClientRectangle.Width - listNumWidth;
                    if (pArt.Visible && tbRename.Top + tbRename.Height < pArt.Top + pArt.Height)
                    {
                        tbRename.Width -= pArt.Width;
                    }
                    tbRename.Text = "";
                    tbRename.Visible = true;
                    tbRename.Focus();
                    // The text is set after focusing; the rename itself is carried out by
                    // tbRename_KeyPress on Enter.
                    tbRename.Text = GetSongName(name);
                }
            }
        }

        /// <summary>
        /// Key router for the form, which has KeyPreview on, and for the search box. Ctrl
        /// combinations are tried first and most of them return; other keys fall through to F1 and
        /// F2 and then to the playlist or search key map, depending on which panel shows. Nothing
        /// runs while Working or while the rename box is open.
        /// </summary>
        private void keyDownHandler(object sender, KeyEventArgs e)
        {
            if (Working || tbRename.Visible)
                return;

            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.F:
                        showFileInExplorer();
                        e.Handled = true; e.SuppressKeyPress = true;
                        return;
                    case Keys.I:
                        showFileProperties();
                        e.Handled = true; e.SuppressKeyPress = true;
                        return;
                    case Keys.C:
                        copySelected();
                        e.Handled = true; e.SuppressKeyPress = true;
                        return;
                    case Keys.End:
                    case Keys.MediaStop:
                        toggleStop();
                        e.Handled = true; e.SuppressKeyPress = true;
                        return;
                    case Keys.V:
                        pasteItems();
                        e.Handled = true; e.SuppressKeyPress = true;
                        return;
                    case Keys.L:
                    case Keys.T:
                        searchLyrics();
                        e.Handled = true; e.SuppressKeyPress = true;
                        return;
                    case Keys.S:
                        savePlaylist();
                        e.Handled = true; e.SuppressKeyPress = true;
                        return;
                    case Keys.A:
                        // Select all is limited to lists under 5000 rows and selects row by row
                        // inside BeginUpdate.
                        if (!pSearch.Visible && lbPlaylist.Items.Count < 5000)
                        {
                            lbPlaylist.BeginUpdate();
                            for (int x = 0; x < lbPlaylist.Items.Count; x++)
                                lbPlaylist.SetSelected(x, true);
                            lbPlaylist.EndUpdate();
                        }
                        e.Handled = true; e.SuppressKeyPress = true;
                        return;
                    // playlists 1 to 9
                    case Keys.D1:
                    case Keys.D2:
                    case Keys.D3:
                    case Keys.D4:
                    case Keys.D5:
                    case Keys.D6:
                    case Keys.D7:
                    case Keys.D8:
                    case Keys.D9:
                        // Key names D1 to D9 lose their leading D, giving the playlist numbers "1"
                        // to "9".
                        switchToPlaylist(e.KeyCode.ToString().Substring(1));
                        break;
                }
            }
            switch (e.KeyCode)
            {
				case Keys.F2:
                    renameItem();
                    break;
				case Keys.F1:
					new AboutBox().ShowDialog();
					break;
            }
            if (!pSearch.Visible)
            {
                // Playlist keys need a selected row; with none they are all ignored.
                int index = lbPlaylist.SelectedIndex;
                if (index == -1) 
                    return;
                switch (e.KeyCode)
                {
                    case Keys.Return:
                    case Keys.X:
                        // Ctrl+Enter enqueues; plain Enter or X plays the selected row and records
                        // it in history.
                        if (e.Control)
                            enqueueSongs();
                        else
                        {
                            Play(lbPlaylist.Items[lbPlaylist.SelectedIndex].ToString());
                            AddToHistory(CurrentSong);
                            ShowCurrentSong(false);
                        }
                        break;
                    case Keys.Q:
                        enqueueSongs();
                        break;
                    case Keys.C:
                        if(!e.Control)
                            Pause();
                        e.SuppressKeyPress = true; e.Handled = true;
                        break;
                    case Keys.V:
                    case Keys.MediaStop:
                        bcStop_MouseClick(this, null);
                        e.SuppressKeyPress = true; e.Handled = true;
                        break;
                    case Keys.MediaPlayPause:
                        PlayPauseSong();
                        break;
                    case Keys.P:
                        Pause();
                        e.SuppressKeyPress = true; e.Handled = true;
                        break;
                    case Keys.B:
                    case Keys.MediaNextTrack:
                        bcNext_MouseClick(this, null);
                        e.Handled = true;
                        break;
                    case Keys.Z:
                    case Keys.MediaPreviousTrack:
                        bcPrev_MouseClick(this, null);
                        e.Handled = true;
                        break;
                    // Seeks forward 10 player units, or 1 with Shift, only while a song plays
                    // unpaused; Left mirrors this backwards.
                    case Keys.Right:
                        if ((CurrentSong != "") && !Paused)
                        {
                            Paused = false;
                            player.Seek += e.Shift ? 1 : 10;
                            e.Handled = true;
                        }
                        break;
                    case Keys.Left:
                        if ((CurrentSong != "") && !Paused)
                        {
                            Paused = false;
                            player.Seek -= e.Shift ? 1 : 10;
                            e.Handled = true;
                        }
                        break;
                    case Keys.Up:
                        // Alt+Up moves every selected row up one by swapping with the row above,
                        // in ascending order so a block moves together; e.g. rows 3 and 4 become
                        // rows 2 and 3. CurrentSongIndex follows only when the playing row itself
                        // moves.
                        if (e.Alt && lbPlaylist.SelectedIndex > 0)
                        {
                            int[] selectedIndices = new int[lbPlaylist.SelectedIndices.Count];
                            lbPlaylist.SelectedIndices.CopyTo(selectedIndices, 0);
                            for (int x = 0; x < selectedIndices.Length; x++)
                            {
                                object tmp = lbPlaylist.Items[selectedIndices[x]];
                                lbPlaylist.Items[selectedIndices[x]] = lbPlaylist.Items[selectedIndices[x] - 1];
                                lbPlaylist.Items[selectedIndices[x] - 1] = tmp;
                                if (CurrentSong != "" && CurrentSongIndex == selectedIndices[x])
                                    CurrentSongIndex--;
                            }
                            // Clearing and then setting each moved index one at a time re-selects
                            // all moved rows, since in this multi-select list setting
                            // SelectedIndex adds to the selection.
                            lbPlaylist.SelectedIndex = -1;
                            for (int x = 0; x < selectedIndices.Length; x++)
                                lbPlaylist.SelectedIndex = selectedIndices[x] - 1;
                            e.Handled = true;
                        }
                        else if (e.Control && lbPlaylist.SelectedIndex > 0)
                        {
                            // Ctrl+Up moves the selected song earlier in the queue; rows in the
                            // list do not move.
                            MoveSongUpInQueue(lbPlaylist.SelectedItem.ToString());
                            lbPlaylist.Refresh();
                            e.Handled = true;
                        }
                        break;
                    case Keys.Down:
                        // Mirror of Alt+Up, processed from the lowest selected row upward and
                        // allowed only when that row is not the last one.
                        if (e.Alt && lbPlaylist.SelectedIndices[lbPlaylist.SelectedIndices.Count - 1] < lbPlaylist.Items.Count - 1)
                        {
                            int[] selectedIndices = new int[lbPlaylist.SelectedIndices.Count];
                            lbPlaylist.SelectedIndices.CopyTo(selectedIndices, 0);
                            for (int x = selectedIndices.Length - 1; x >= 0; x--)
                            {
                                object tmp = lbPlaylist.Items[selectedIndices[x]];
                                lbPlaylist.Items[selectedIndices[x]] = lbPlaylist.Items[selectedIndices[x] + 1];
                                lbPlaylist.Items[selectedIndices[x] + 1] = tmp;
                                if (CurrentSong != "" && CurrentSongIndex == selectedIndices[x])
                                    CurrentSongIndex++;
                            }
                            lbPlaylist.SelectedIndex = -1;
                            for (int x = 0; x < selectedIndices.Length; x++)
                                lbPlaylist.SelectedIndex = selectedIndices[x] + 1;
                            e.Handled = true;
                        }
                        else if (e.Control && lbPlaylist.SelectedIndex != -1)
                        {
                            // Ctrl+Down moves the selected song later in the queue.
                            MoveSongDownInQueue(lbPlaylist.SelectedItem.ToString());
                            lbPlaylist.Refresh();
                            e.Handled = true;
                        }
                        break;
                    case Keys.Multiply:
                    case Keys.S:
                        // Toggled from the keyboard, shuffle shows in the title bar as '*'.
                        Shuffle = !Shuffle;
                        ShowStatus();
                        e.Handled = true;
                        break;
                    // Shows or hides the controls bar, storing 1 or 2 from its current dock when
                    // shown and 0 when hidden, then lets syncControlsAndMenu apply it.
                    case Keys.F11:
                        pControls.Visible = !pControls.Visible;
                        if (pControls.Visible)
                            settings.ControlsPosition = pControls.Dock == DockStyle.Top ? 1 : 2;
                        else
                            settings.ControlsPosition = 0;
                        syncControlsAndMenu();
                        this.lbPlaylist.Focus();
                        break;
                    case Keys.Delete:
                        removeFromPlaylist();
                        break;
                    case Keys.Add:
                    case Keys.Oemplus:
                        // Ctrl zooms the font; otherwise volume changes by 5, or by 1 with Shift.
                        if (e.Control)
                            Zoom(1);
                        else
                            SetVolume(e.Shift ? 1 : 5);
                        break;
                    case Keys.Subtract:
                    case Keys.OemMinus:
                        if (e.Control)
                            Zoom(-1);
                        else
                            SetVolume(e.Shift ? -1 : -5);
                        break;
                    case Keys.F5:
                        ShowCurrentSong(true);
                        break;
                    case Keys.Space:
                    case Keys.J:
                        // Opens search: remembers the selection, swaps the lists, hides the art,
                        // clears the query and shows the queue as the first results.
                        selectedIndexBeforeJump = lbPlaylist.SelectedIndex;
                        pSearch.Visible = true;
                        lbPlaylist.Visible = false;
                        lbSearch.Visible = true;
                        pArt.Visible = false;
                        tbSearch.Text = "";
                        ShowQueueInSearchPanel();
                        tbSearch.Width = pSearch.Width - SEARCH_BOX_PADDING * 2;
                        tbSearch.Focus();
                        break;
                    case Keys.D0:
                        if (e.Control)
                            Zoom(0);
                        break;
                }
            }
            else
            {
                // Keys while searching; typing itself goes to tbSearch, and only navigation and
                // commands are handled here.
                int index = lbSearch.SelectedIndex;
                switch (e.KeyCode)
                {
                    case Keys.Return:
                        if (index == -1) return;
                        if (e.Control)
                        {
                            // Enqueueing changes the queue, so when the empty query is showing the
                            // queue the results are rebuilt; the selection is then clamped to the
                            // possibly shorter list.
                            enqueueSongs();
                            if (tbSearch.Text.Trim() == "")
                                ShowQueueInSearchPanel();
                            else lbSearch.Refresh();
                            if (index > lbSearch.Items.Count - 1)
                                lbSearch.SelectedIndex = lbSearch.Items.Count-1;
                            else lbSearch.SelectedIndex = index;
                        }
                        else
                        {
                            // Plays the result, maps it back to its playlist row through
                            // FindSongIndex so BackToPlaylist selects it, and takes that row as
                            // the current index.
                            Play(lbSearch.Items[index].ToString());
                            AddToHistory(CurrentSong);
                            FindSongIndex();
                            BackToPlaylist();
                            CurrentSongIndex = lbPlaylist.SelectedIndex;
                            ShowCurrentSong(false);
                        }
                        e.SuppressKeyPress = true; e.Handled = true;
                        break;
                    case Keys.Escape:
                        BackToPlaylist();
                        e.SuppressKeyPress = true; e.Handled = true;
                        break;
                    case Keys.Down:
                        // With an empty query the results are the queue itself, so a successful
                        // queue move also swaps the two result rows and the selection follows;
                        // with a query, Ctrl+Down leaves the selection in place.
                        if (e.Control && lbSearch.SelectedIndex != -1 && lbSearch.SelectedIndex < lbSearch.Items.Count - 1)
                        {
                            if (MoveSongDownInQueue(lbSearch.SelectedItem.ToString()))
                                if (tbSearch.Text.Trim() == "" && index < lbSearch.Items.Count - 1)
                                {
                                    String tmp = lbSearch.SelectedItem.ToString();
                                    lbSearch.Items[index] = lbSearch.Items[index + 1];
                                    lbSearch.Items[index + 1] = tmp;
                                }
                            lbSearch.Refresh();
                        }
                        if (!e.Control || tbSearch.Text.Trim() == "")
                        {
                            if (index < lbSearch.Items.Count - 1)
                            {
                                lbSearch.SelectedIndex = -1; lbSearch.SelectedIndex = index + 1;
                            }
                            else
                                lbSearch.SelectedIndex = lbSearch.Items.Count - 1;
                        }
                        e.Handled = true;
                        break;
                    case Keys.Up:
                        // Mirror of Ctrl+Down for moving a queued song earlier.
                        if (e.Control && lbSearch.SelectedIndex != -1 && lbSearch.SelectedIndex > 0)
                        {
                            if (MoveSongUpInQueue(lbSearch.SelectedItem.ToString()))
                                if (tbSearch.Text.Trim() == "" && index > 0)
                                {
                                    String tmp = lbSearch.SelectedItem.ToString();
                                    lbSearch.Items[index] = lbSearch.Items[index - 1];
                                    lbSearch.Items[index - 1] = tmp;
                                }
                            lbSearch.Refresh();
                        }
                        if (!e.Control || tbSearch.Text.Trim() == "")
                        {
                            if (index > 0)
                            {
                                lbSearch.SelectedIndex = -1; lbSearch.SelectedIndex = index - 1;
                            }
                            else
                                if (lbSearch.Items.Count > 0)
                                    lbSearch.SelectedIndex = 0;
                        }
                        e.Handled = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Lists the queue in order as the results, but only while the results list is visible.
        /// </summary>
        private void ShowQueueInSearchPanel()
        {
            if (lbSearch.Visible)
            {
                this.lbSearch.Items.Clear();
                foreach (String song in SongQueue)
                    lbSearch.Items.Add(song);
            }
        }

        /// <summary>
        /// Splits the query on spaces and lists playlist entries whose full path or URL contains
        /// every non-empty term, ignoring case and term order; e.g. "beat live" matches
        /// C:\Music\Beat\Live set.mp3. An all-blank query shows the queue instead, and the first
        /// result is selected.
        /// </summary>
        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            string[] searchIn = tbSearch.Text.Split(' ');
            int index = searchIn.Length;
            for (int x = 0; x < searchIn.Length; x++)
            {
                searchIn[x] = searchIn[x].Trim();
                if (searchIn[x] == "")
                    index--;
            }
            lbSearch.Items.Clear();
            if (index == 0)
            {
                ShowQueueInSearchPanel();
                return;
            }
            for (int a = 0; a < lbPlaylist.Items.Count; a++)
            {
                int found = 0;
                // search ignoring case
                for (int x = 0; x < searchIn.Length; x++)
                {
                    if (searchIn[x].Length > 0 && lbPlaylist.Items[a].ToString().IndexOf(searchIn[x], StringComparison.CurrentCultureIgnoreCase) != -1)
                    {
                        found++;
                    }
                }
                if (found == index)
                    lbSearch.Items.Add(lbPlaylist.Items[a]);
                // The check runs after adding, so up to MAX_SEARCH_RESULTS + 1 items appear.
                if (lbSearch.Items.Count > MAX_SEARCH_RESULTS)
                    break;
            }
            if (lbSearch.Items.Count > 0)
                lbSearch.SelectedIndex = 0;
        }

        /// <summary>
        /// Plays the selected item of whichever list was double-clicked; from search it also
        /// returns to the playlist with that song selected.
        /// </summary>
        private void lbPlaylist_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListBox lb = (ListBox)sender;
            if (lb.SelectedIndex != -1)
            {
                Play(lb.Items[lb.SelectedIndex].ToString());
                AddToHistory(CurrentSong);
                if (pSearch.Visible)
                {
                    FindSongIndex();
                    BackToPlaylist();
                }
                ShowCurrentSong(false);
            }
        }

        /// <summary>
        /// Runs every 500 ms while a song is loaded. An unopened song, or one whose position equals
        /// a non-zero length, advances unless it is the stop-after song. While paused the title
        /// alternates between empty and the status on each tick; otherwise the status refreshes and
        /// the scroll counter rises. Finally only the playing row is repainted.
        /// </summary>
        private void tmPlay_Tick(object sender, EventArgs e) 
        {
            // && binds tighter than ||, so this reads as !openOk || (Seek == Length && Length >
            // 0); a zero-length stream never ends here.
            if (!openOk || player.Seek == player.Length && player.Length > 0)
            {
                if (CurrentSong == StopAfterSong)
                {
                    Stop();
                    return;
                }
                NextSong();
            }
            if (Paused)
            {
                if (this.Text == "")
                    ShowStatus();
                else
                    this.Text = "";
            }
            else
            {
                ShowStatus();
                tickerCount++;
            }
            if (CurrentSongIndex != -1 && lbPlaylist.Items.Count > CurrentSongIndex)
            {
                if (pSearch.Visible)
                {
                    int index = lbSearch.Items.IndexOf(CurrentSong);
                    if (index != -1)
                        lbSearch.Invalidate(lbSearch.GetItemRectangle(index));
                }
                else lbPlaylist.Invalidate(lbPlaylist.GetItemRectangle(CurrentSongIndex));
            }
        }

        /// <summary>
        /// Writes a '#' header line and then each item's full path or URL, one per line;
        /// LoadPlaylist skips the '#' line when reading it back. An error shows a message box.
        /// </summary>
        private void SavePlaylist(String filename)
        {
            Working = true;
            StreamWriter w = null;
            try
            {
                w = new StreamWriter(new FileStream(filename, FileMode.Create, FileAccess.Write));
                w.WriteLine("# Playlist file");
                foreach (String t in lbPlaylist.Items)
                {
                    w.WriteLine(t);
                }
                w.Close();
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Error saving playlist!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);                
            }
            finally
            {
                if (w != null)
                    w.Close();
            }
            Working = false;
        }

        private string getPathFromPlaylist(String plPath, String songPath)
        {
            if (songPath.IndexOf(':') == 1 || songPath.StartsWith("\\") || songPath.StartsWith("/") || isWebSong(songPath))
                return songPath;
            return plPath + Path.DirectorySeparatorChar + songPath;
        }

        private string getPlaylistFile(String playlist)
        {
            // E.g. "3" gives playlist_3.m3u in the state folder.
            return PLAYLIST_FILE.Replace("_.m3u", "_" + playlist + ".m3u");
        }

        /// <summary>
        /// Saves the current list to its numbered file before changing the number, loads the target
        /// with switching rules (always cleared, missing file means empty), leaves search and looks
        /// up the playing song, which keeps playing even if the new list does not contain it.
        /// </summary>
        private void switchToPlaylist(String playlist)
        {
            if (settings.CurrentPlaylist != playlist)
            {
                SavePlaylist(getPlaylistFile(settings.CurrentPlaylist));
                settings.CurrentPlaylist = playlist;
                LoadPlaylist(getPlaylistFile(playlist), true);
                // When search was open, BackToPlaylist now clears the selection instead of
                // selecting a row from the old list.
                selectedIndexBeforeJump = -1;
                BackToPlaylist();
                if (CurrentSong != "")
                    CurrentSongIndex = lbPlaylist.Items.IndexOf(CurrentSong);
                checkPlaylistNumInMenu();
                ShowStatus();
            }
        }

        private void checkPlaylistNumInMenu()
        {
            // The nine playlist menu items have texts "1" to "9", matching the playlist number
            // strings.
            foreach (ToolStripMenuItem tsmi in playlistToolStripMenuItem.DropDownItems)
                tsmi.Checked = tsmi.Text == settings.CurrentPlaylist;
        }
        
        /// <summary>
        /// Reads an m3u line by line, skipping blank and '#' lines, resolving relative paths and
        /// adding accepted entries through AddFile. When switching, or with clear-on-load set, the
        /// list is emptied first; a plain load with clearing also stops playback and then clears
        /// queue and history. Otherwise entries are appended. A missing file returns early and
        /// empties the list only when switching.
        /// </summary>
        private void LoadPlaylist(String filename, bool switching)
        {
            FileInfo fi = new FileInfo(filename);
            if (!fi.Exists)
            {
                if (switching)
                {
                    lbPlaylist.BeginUpdate();
                    lbPlaylist.Items.Clear();
                    lbPlaylist.EndUpdate();
                }
                return;
            }
            String plPath = fi.DirectoryName;
            
            lbPlaylist.BeginUpdate();
            StreamReader r = null;
            try
            {
                r = new StreamReader(new FileStream(filename, FileMode.Open, FileAccess.Read));
                if (settings.ClearItemsOnPlaylistLoad || switching)
                {
                    if (!switching) Stop();
                    lbPlaylist.BeginUpdate();
                    lbPlaylist.Items.Clear();
                }
                String line = "";
                while ((line = r.ReadLine()) != null)
                {
                    if (line.Trim() != "" && !line.Trim().StartsWith("#"))
                        AddFile(getPathFromPlaylist(plPath, line), -1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "The playlist " + filename + " could not be loaded.\r\n" + ex.Message, "MyPlayer error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                // After a clearing load the first row is selected; otherwise an existing selection
                // stays and row 0 is chosen only if none exists.
                if(settings.ClearItemsOnPlaylistLoad || switching)
                    lbPlaylist.SelectedIndex = -1;
                if (lbPlaylist.Items.Count > 0 && lbPlaylist.SelectedIndex == -1)
                    lbPlaylist.SelectedIndex = 0;
                lbPlaylist.EndUpdate();
                if(r != null)
                    r.Close(); 
            }
            if (settings.ClearItemsOnPlaylistLoad && !switching)
            {
                if(SongQueue!=null)
                    SongQueue.Clear();
                if (History != null)
                    History.Clear();
            }
            lbPlaylist.EndUpdate();
        }

        /// <summary>
        /// Every close stops playback and saves the current numbered playlist and the settings.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            Stop();
            SavePlaylist(getPlaylistFile(settings.CurrentPlaylist));
            SaveSettings();
        }

        public delegate void ProcessParametersDelegate(object sender, string[] args);

        /// <summary>
        /// Joins all arguments with spaces into one path, rebuilding a path split at its spaces. A
        /// .m3u loads as a playlist, an existing folder is inserted after the playing song
        /// (appended when stopped, at the top when that song is not listed), and anything else goes
        /// after the last selected row. Errors are swallowed.
        /// </summary>
        public void ProcessParameters(Object sender, string[] args)
        {
            if (args != null && args.Length > 0)
            {
                string sArgs = "";
                for (int x = 0; x < args.Length; x++)
                {
                    sArgs += args[x] + " ";
                }
                String aStr = sArgs.Trim();
                if (isPlaylistFile(aStr))
                {
                    LoadPlaylist(aStr, false);
                }
                else
                {
                    try
                    {
                        if (!isWebSong(aStr) && new DirectoryInfo(aStr).Exists)
                        {
                            AddDir(aStr, (CurrentSong == "") ? -1 : lbPlaylist.Items.IndexOf(CurrentSong) + 1);
                        }
                        else
                        {
                            int s = getLastSelectedInPlaylist();
                            AddFile(aStr, s == -1 ? -1 : s + 1);
                        }
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Highest selected playlist index, or -1 with no selection.
        /// </summary>
        private int getLastSelectedInPlaylist()
        {
            int last = -1;
            foreach(int selected in lbPlaylist.SelectedIndices)
                if (selected > last)
                    last = selected;
            return last;
        }

        /// <summary>
        /// Runs once the form loads; startup arguments are processed once and cleared, then the
        /// update check starts.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            if (Args != null)
            {
                ProcessParameters(null, Args);
                Args = null;
            }
            checkForUpdates();
        }

        /// <summary>
        /// Enter renames the file on disk to the typed name in the same folder, keeping the
        /// extension. A playing file has its byte position saved and the player closed before the
        /// move, then is reopened at that position. Every reference in History, the queue, the
        /// playlist and visible search results is rewritten to the new path. Escape cancels.
        /// </summary>
        private void tbRename_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                string item = "";
                if (pSearch.Visible)
                    item = lbSearch.Items[lbSearch.SelectedIndex].ToString();
                else
                    item = lbPlaylist.Items[lbPlaylist.SelectedIndex].ToString();
                long seek = 0;
                try
                {
                    FileInfo fi = new FileInfo(item);
                    // E.g. C:\M\a_b.mp3 renamed to "a b" gives C:\M\a b.mp3; an unchanged name
                    // skips all work.
                    string newName = fi.Directory + Path.DirectorySeparatorChar.ToString() + tbRename.Text + fi.Extension;
                    if (newName != item)
                    {
                        if (CurrentSong == item)
                        {
                            seek = ((BASSPlayer)player).SeekBytes;
                            player.Close();
                        }
                        fi.MoveTo(newName);
                        for (int x = 0; x < History.Count; x++)
                        {
                            if (History[x].Equals(item))
                                History[x] = newName;
                        }
                        for (int x = 0; x < SongQueue.Count; x++)
                        {
                            if (SongQueue[x].Equals(item))
                                SongQueue[x] = newName;
                        }
                        for (int x = 0; x < lbPlaylist.Items.Count; x++)
                        {
                            if (lbPlaylist.Items[x].ToString().Equals(item))
                                lbPlaylist.Items[x] = newName;
                        }
                        if (pSearch.Visible)
                        {
                            for (int x = 0; x < lbSearch.Items.Count; x++)
                            {
                                if (lbSearch.Items[x].ToString().Equals(item))
                                    lbSearch.Items[x] = newName;
                            }
                        }
                        if (CurrentSong == item)
                        {
                            CurrentSong = newName;
                            player.Open(CurrentSong);
                            SetVolume(0);
                            player.Play();
                            ((BASSPlayer)player).SeekBytes = seek;
                        }
                    }
                }
                catch (Exception)
                {
                    // the move failed, so the closed song plays on under its old name
                    if (CurrentSong == item)
                    {
                        player.Open(CurrentSong);
                        SetVolume(0);
                        player.Play();
                        ((BASSPlayer)player).SeekBytes = seek;
                    }
                }
                tbRename.Visible = false;
                if (lbSearch.Visible)
                    lbSearch.Focus();
                else lbPlaylist.Focus();
                e.Handled = true;
            }
            // Escape hides the box without renaming and returns focus to the search box or the
            // playlist.
            if (e.KeyChar == 27)
            {
                tbRename.Visible = false;
                if (lbSearch.Visible)
                    tbSearch.Focus();
                else lbPlaylist.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Losing focus cancels the rename without applying it.
        /// </summary>
        private void tbRename_Leave(object sender, EventArgs e)
        {
            tbRename.Visible = false;
        }

        /// <summary>
        /// Middle-click on the playing row seeks in proportion to the click's X across the last
        /// drawn row width; e.g. X 100 on a 400 px row of a 240-long track seeks to 60.
        /// </summary>
        private void seekInPlaylist(object sender, MouseEventArgs e)
        {
            if (settings.AllowSeekInPlaylist && e.Button == MouseButtons.Middle)
            {
                ListBox lb = (ListBox)sender;
                int index = lb.IndexFromPoint(e.X, e.Y);
                if (index != -1 && CurrentSong == lb.Items[index].ToString())
                {
                    player.Seek = (long)((float)e.X / listWidth * player.Length);
                    lb.Invalidate(lb.GetItemRectangle(index));
                }
            }
        }

        /// <summary>
        /// Ctrl+Space swaps separators: any underscore present turns all of them into spaces,
        /// otherwise all spaces become underscores.
        /// </summary>
        private void tbRename_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.Space)
            {
                if(tbRename.Text.IndexOf('_') != -1)
                    tbRename.Text = tbRename.Text.Replace("_", " ");
                else tbRename.Text = tbRename.Text.Replace(" ", "_");
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Runs a shell verb on a file through ShellExecuteEx with Size filled in first; exceptions
        /// are swallowed and the call's result is not checked.
        /// </summary>
        private void shellExecCmd(string file, string cmd) {
            try
            {
                MainForm.ShellExecuteInfo info = new MainForm.ShellExecuteInfo();
                info.Size = Marshal.SizeOf(info);
                info.Verb = cmd;
                info.File = file;
                info.Mask = 0xC;
                ShellExecuteEx(ref info);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reports an extension as ours only if the whole chain matches: .ext defaults to "pp.ext",
        /// its Shell default verb is open, the open command equals FILE_ASSOC_OPEN_CMD exactly, and
        /// the per-user FileExts key holds no Application value. Any missing key, mismatch or
        /// exception gives false.
        /// </summary>
        private bool isAssociatedWith(String ext)
        {
            try
            {
                string toKey = "pp." + ext;
                RegistryKey rk = Registry.ClassesRoot.OpenSubKey("." + ext);
                if (rk == null)
                    return false;
                string value = rk.GetValue("").ToString();
                rk.Close();
                
                if (value != toKey)
                    return false;

                rk = Registry.ClassesRoot.OpenSubKey(toKey + "\\Shell");
                if (rk == null)
                    return false;
                value = rk.GetValue("").ToString();
                rk.Close();
                
                if (value != "open")
                    return false;

                rk = Registry.ClassesRoot.OpenSubKey(toKey + "\\Shell\\open\\Command");
                if (rk == null)
                    return false;
                value = rk.GetValue("").ToString();
                rk.Close();

                if (value != FILE_ASSOC_OPEN_CMD)
                    return false;
                rk = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\." + ext);
                if (rk != null)
                {
                    object val = rk.GetValue("Application");
                    rk.Close();
                    if (val != null)
                        return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// With associate set, writes the .ext mapping, description, icon, default open verb and
        /// command under the classes root, then deletes the per-user Application value that
        /// isAssociatedWith treats as a competing choice. Otherwise it deletes both class key
        /// trees.
        /// </summary>
        private bool associateWith(string ext, string name, bool associate) {
            string toKey = "pp." + ext;
            // whether or not install/uninstall
            if (associate)
            {
                try
                {
                   RegistryKey key1 = Registry.ClassesRoot.CreateSubKey("." + ext); key1.SetValue("", toKey); key1.Close();
                   key1 = Registry.ClassesRoot.CreateSubKey(toKey); key1.SetValue("", name); key1.Close();
                   key1 = Registry.ClassesRoot.CreateSubKey(toKey + "\\DefaultIcon"); key1.SetValue("", EXE_PATH + "files.ico"); key1.Close();
                   key1 = Registry.ClassesRoot.CreateSubKey(toKey + "\\Shell"); key1.SetValue("", "open"); key1.Close();
                   key1 = Registry.ClassesRoot.CreateSubKey(toKey + "\\Shell\\open"); key1.SetValue("", "&Open"); key1.Close();
                   key1 = Registry.ClassesRoot.CreateSubKey(toKey + "\\Shell\\open\\Command"); key1.SetValue("", FILE_ASSOC_OPEN_CMD); key1.Close();
                   key1 = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\." + ext, true);
                    if (key1 != null)
                    {
                        if (key1.GetValue("Application") != null)
                            key1.DeleteValue("Application");
                        key1.Close();
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    Registry.ClassesRoot.DeleteSubKeyTree("." + ext);
                    Registry.ClassesRoot.DeleteSubKeyTree(toKey);
                }
                catch (Exception)
                {
                    return false;
                }
                return false;
            }
        }

        private void bcPrev_MouseClick(object sender, MouseEventArgs e)
        {
            PrevSong();
        }

        private void bcPlay_MouseClick(object sender, MouseEventArgs e)
        {
            PlayPauseSong();
        }

        private void bcStop_MouseClick(object sender, MouseEventArgs e)
        {
            Stop();
        }

        private void bcNext_MouseClick(object sender, MouseEventArgs e)
        {
            NextSong();
        }

        /// <summary>
        /// Sets the volume absolutely by zeroing and adding, so SetVolume's clamp and status
        /// refresh still run.
        /// </summary>
        private void trbVolume_ValueChanged(int value)
        {
            Volume = 0;
            SetVolume(value);
        }

        /// <summary>
        /// Seeks only when the bar has a range; ShowStatus leaves MaxValue 0 when stopped or when
        /// the length is 0.
        /// </summary>
        private void trbTrack_ValueChanged(int value)
        {
            if(trbTrack.MaxValue > 0)
                player.Seek = value;
        }

        /// <summary>
        /// Shows art from the art folder when a file named after the song exists; otherwise starts
        /// a web lookup unless one is running or this song's lookup has already finished, clearing
        /// the old image first. Nothing happens when art download is off.
        /// </summary>
        private void ShowArt()
        {
            if (!settings.DownloadArt)
                return;
            if (File.Exists(GetArtFile(CurrentSong)))
            {
                if (pbArt.Image != null)
                    pbArt.Image.Dispose();
                pbArt.Image = Image.FromFile(GetArtFile(CurrentSong));
                if(!pSearch.Visible)
                    pArt.Visible = true;
                fitArtBox();
                pbArt.BackColor = controlsBoxBgColor;
                // All three markers now name this song, so no lookup starts for it and
                // double-click can open its file.
                downloadArt = downloadedArt = downloadingArt = CurrentSong;
            }
            else
            {
                downloadArt = CurrentSong;
                if (downloadArt != downloadedArt)
                {
                    if (!wcQuery.IsBusy && !wcDownloader.IsBusy)
                    {
                        downloadingArt = CurrentSong;
                        if (pbArt.Image != null)
                        {
                            pbArt.Image.Dispose(); pbArt.Image = null;
                            pbArt.BackColor = controlsBgColor;
                            fitArtBox();
                        }
                        wcQuery.DownloadStringAsync(new Uri(ART_SEARCH_URL + HttpUtility.UrlEncode(GetClearSongName(CurrentSong))));
                    }
                }
            }
        }

        /// <summary>
        /// Takes the first imgres link whose imgurl ends in .jpg and downloads it; group 1 is the
        /// image URL up to and including .jpg. With no match the lookup is marked finished so the
        /// same song is not searched again.
        /// </summary>
        private void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error == null && e.Result != null && e.Result != "")
            {
                Regex r = new Regex("imgres\\?imgurl=((.*?)\\.jpg)&", RegexOptions.IgnoreCase);
                Match m = r.Match(e.Result);
                if (m.Length > 0 && m.Groups.Count > 0)
                {
                    wcDownloader.DownloadDataAsync(new Uri(m.Groups[1].Value));
                }
                else downloadedArt = downloadingArt;
            }
        }

        /// <summary>
        /// Decodes the bytes into the art image and, when the art folder exists, saves it under the
        /// name for the song the lookup started for, which can differ from the one now playing.
        /// Decode and save errors are ignored, and the lookup is marked finished in every case.
        /// </summary>
        private void wc_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null && e.Result != null && e.Result.Length > 0)
            {
                MemoryStream ms = new MemoryStream(e.Result);
                try
                {
                    pbArt.Image = new Bitmap(ms);
                    fitArtBox();
                    pbArt.BackColor = controlsBoxBgColor;
                    if (settings.ArtFolder != "" && Directory.Exists(settings.ArtFolder))
                    {
                        try
                        {
                            pbArt.Image.Save(GetArtFile(downloadingArt));
                        }
                        catch (Exception)
                        {
                            // can't save
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            downloadedArt = downloadingArt;
        }

        /// <summary>
        /// Art folder plus the song's display name plus .jpg, inserting a separator only when the
        /// folder lacks one; e.g. D:\Art and Song.mp3 give D:\Art\Song.jpg.
        /// </summary>
        public String GetArtFile(String songFile)
        {
            if (!settings.ArtFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                return settings.ArtFolder + Path.DirectorySeparatorChar + GetSongName(songFile) + ".jpg";
            return settings.ArtFolder + GetSongName(songFile) + ".jpg";
        }

        /// <summary>
        /// Repaints the playlist and applies the art setting to the picture box.
        /// </summary>
        public void Repaint()
        {
            lbPlaylist.Invalidate();
            pbArt.Visible = settings.DownloadArt;
        }

        /// <summary>
        /// Opens the saved art file for the current song with its default program, only when that
        /// song's lookup has finished and the file exists.
        /// </summary>
        private void pbArt_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (pbArt.Image != null && downloadedArt == CurrentSong)
            {
                string artFile = GetArtFile(CurrentSong);
                if (File.Exists(artFile))
                    Process.Start(artFile);
            }
        }

        private void lbPlaylist_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Returns focus to the search box after the context menu closes so typing keeps filtering.
        /// </summary>
        private void cmMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (pSearch.Visible)
            {
                tbSearch.Focus();
                lbSearch.Invalidate();
            }
        }

        private void enqueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            enqueueSongs();
        }

        private void toggleEndToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toggleStop();
        }

        private void showFileInExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showFileInExplorer();
        }

        private void filePropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showFileProperties();
        }

        private void renameFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            renameItem();
        }

        private void searchLyricsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            searchLyrics();
        }

        private void copyFileLocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            copySelected();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pasteItems();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            savePlaylist();
        }

        private void shuffleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Shuffle = !Shuffle;
            shuffleToolStripMenuItem.Checked = Shuffle;
            ShowStatus();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AboutBox().ShowDialog();
        }

        private void increaseFontSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Zoom(1);
        }

        private void decreaseFontSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Zoom(-1);
        }

        private void resetFontSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Zoom(0);
        }

        private void playPauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlayPauseSong();
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Stop();
        }

        private void nextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NextSong();
        }

        private void previousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrevSong();
        }

        private void jumpToCurrentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowCurrentSong(true);
        }

        /// <summary>
        /// Right-click selects the row under the cursor only if it is not already selected, keeping
        /// a multi-selection intact, then opens the context menu at the cursor.
        /// </summary>
        private void lbPlaylist_MouseUp(object sender, MouseEventArgs e)
        {
            ListBox lb = (ListBox)sender;
            if (e.Button == MouseButtons.Right)
            {
                int index = lb.IndexFromPoint(e.Location);
                if (index != -1 && !lb.GetSelected(index))
                {
                    lb.SelectedIndex = -1;
                    lb.SelectedIndex = index;
                }
                cmMenu.Show(lb, e.Location);
            }
        }

        /// <summary>
        /// Toggles between restored and hidden-to-tray. Setting TopMost on and then off brings the
        /// restored window to the front without leaving it always on top.
        /// </summary>
        private void tiIcon_DoubleClick(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
                this.ShowInTaskbar = true;
                this.Show();
                TopMost = true;
                TopMost = false;
            }
            else
            {
                WindowState = FormWindowState.Minimized;
                this.ShowInTaskbar = false;
                this.Hide();
            }
        }

        private void minimizeToTrayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // One assignment chain flips the setting, the icon's visibility and the check mark
            // together.
            minimizeToTrayToolStripMenuItem.Checked = settings.MinimizeToTray = tiIcon.Visible = !settings.MinimizeToTray;
        }

        private void notifyOnTrackChangeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            notifyOnTrackChangeToolStripMenuItem.Checked = settings.NotifyOnTrackChange = !settings.NotifyOnTrackChange;
        }

        private void showNumbersInPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showNumbersInPlaylistToolStripMenuItem.Checked = settings.ShowNumbersInPlaylist = !settings.ShowNumbersInPlaylist;
            this.lbPlaylist.Refresh();
        }

        private void showTimesInPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showTimesInPlaylistToolStripMenuItem.Checked = settings.ShowTimesInPlaylist = !settings.ShowTimesInPlaylist;
            this.lbPlaylist.Refresh();
        }

        private void scrollNameOnTrackChangeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            scrollNameOnTrackChangeToolStripMenuItem.Checked = settings.ScrollNameOnTrackChange = !settings.ScrollNameOnTrackChange;
        }

        private void allowTrackSeekInPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            allowTrackSeekInPlaylistToolStripMenuItem.Checked = settings.AllowSeekInPlaylist = !settings.AllowSeekInPlaylist;
            lbPlaylist.Refresh();
        }

        private void clearItemsOnPlaylistLoadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clearItemsOnPlaylistLoadToolStripMenuItem.Checked = settings.ClearItemsOnPlaylistLoad = !settings.ClearItemsOnPlaylistLoad;
        }

        /// <summary>
        /// Turning the option on starts a check at once; turned off, checkForUpdates returns
        /// without doing anything.
        /// </summary>
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkForUpdatesToolStripMenuItem.Checked = settings.CheckForUpdates = !settings.CheckForUpdates;
            checkForUpdates();
        }

        /// <summary>
        /// The click first flips the check mark to state the wanted result; the registry is changed
        /// only if that differs from its actual state, and the mark is then reread from the
        /// registry so it shows what really happened. The item's Text is the extension and its Tag
        /// the description.
        /// </summary>
        private void fileAssocToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            tsmi.Checked = !tsmi.Checked;
            if (isAssociatedWith(tsmi.Text) != tsmi.Checked)
            {
                associateWith(tsmi.Text, tsmi.Tag.ToString(), tsmi.Checked);
                SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);
                tsmi.Checked = isAssociatedWith(tsmi.Text);
            }
        }

        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Also wired to balloon clicks; hides the icon that was shown only for the notification
        /// when tray mode is off.
        /// </summary>
        private void tiIcon_BalloonTipClosed(object sender, EventArgs e)
        {
            if(!settings.MinimizeToTray)
                tiIcon.Visible = false;
        }

        private void removeFromPlaylistStripMenuItem_Click(object sender, EventArgs e)
        {
            removeFromPlaylist();
        }

        private void switchPlaylistMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            switchToPlaylist(tsmi.Text);
        }

        private void topToolStripMenuItem_Click(object sender, EventArgs e)
        {
            settings.ControlsPosition = 1;
            syncControlsAndMenu();
        }

        private void bottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            settings.ControlsPosition = 2;
            syncControlsAndMenu();
        }

        private void offToolStripMenuItem_Click(object sender, EventArgs e)
        {
            settings.ControlsPosition = 0;
            syncControlsAndMenu();
        }

        /// <summary>
        /// The new setting is taken from the menu's own check state, then Repaint applies it.
        /// </summary>
        private void downloadSongPicturesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            downloadSongPicturesToolStripMenuItem.Checked = settings.DownloadArt = !downloadSongPicturesToolStripMenuItem.Checked;
            Repaint();
        }

        /// <summary>
        /// Starts the folder dialog at the current art folder when one is set; cancelling keeps the
        /// old folder.
        /// </summary>
        private void savePicturesInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (settings.ArtFolder != "")
                fbArt.SelectedPath = settings.ArtFolder;
            if (fbArt.ShowDialog() == DialogResult.OK)
                settings.ArtFolder = fbArt.SelectedPath;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control, menu and event wiring. Both list boxes share the playlist mouse
        /// and draw handlers, tbSearch and the form both route keys to keyDownHandler, the Shown
        /// event reuses MainForm_Resize, and tmPlay ticks every 500 ms. The numbered playlist items
        /// carry the texts 1 to 9, and the association items carry the extension as Text and its
        /// description as Tag.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.pSearch = new Panel();
            this.tbSearch = new TextBox();
            this.panel2 = new Panel();
            this.tbRename = new TextBox();
            this.lbPlaylist = new MyListbox();
            this.lbSearch = new MyListbox();
            this.tmPlay = new Timer(this.components);
            this.dlgSavePlaylist = new SaveFileDialog();
            this.cmMenu = new ContextMenuStrip(this.components);
            this.enqueueToolStripMenuItem = new ToolStripMenuItem();
            this.toggleEndToolStripMenuItem = new ToolStripMenuItem();
            this.searchLyricsToolStripMenuItem = new ToolStripMenuItem();
            this.renameFileToolStripMenuItem = new ToolStripMenuItem();
            this.showFileInExplorerToolStripMenuItem = new ToolStripMenuItem();
            this.filePropertiesToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.copyFileLocationToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.removeFromPlaylistStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.shuffleToolStripMenuItem = new ToolStripMenuItem();
            this.jumpToCurrentToolStripMenuItem = new ToolStripMenuItem();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.playlistToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripMenuItem();
            this.toolStripMenuItem6 = new ToolStripMenuItem();
            this.toolStripMenuItem7 = new ToolStripMenuItem();
            this.toolStripMenuItem8 = new ToolStripMenuItem();
            this.toolStripMenuItem9 = new ToolStripMenuItem();
            this.toolStripMenuItem10 = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.fontToolStripMenuItem = new ToolStripMenuItem();
            this.increaseFontSizeToolStripMenuItem = new ToolStripMenuItem();
            this.decreaseFontSizeToolStripMenuItem = new ToolStripMenuItem();
            this.resetFontSizeToolStripMenuItem = new ToolStripMenuItem();
            this.themesToolStripMenuItem = new ToolStripMenuItem();
            this.settingsToolStripMenuItem = new ToolStripMenuItem();
            this.controlsBoxToolStripMenuItem = new ToolStripMenuItem();
            this.topToolStripMenuItem = new ToolStripMenuItem();
            this.bottomToolStripMenuItem = new ToolStripMenuItem();
            this.offToolStripMenuItem = new ToolStripMenuItem();
            this.fileAssociationsToolStripMenuItem = new ToolStripMenuItem();
            this.mp3ToolStripMenuItem = new ToolStripMenuItem();
            this.oggToolStripMenuItem = new ToolStripMenuItem();
            this.wmaToolStripMenuItem = new ToolStripMenuItem();
            this.wavToolStripMenuItem = new ToolStripMenuItem();
            this.flacToolStripMenuItem = new ToolStripMenuItem();
            this.m3uToolStripMenuItem = new ToolStripMenuItem();
            this.minimizeToTrayToolStripMenuItem = new ToolStripMenuItem();
            this.notifyOnTrackChangeToolStripMenuItem = new ToolStripMenuItem();
            this.showNumbersInPlaylistToolStripMenuItem = new ToolStripMenuItem();
            this.showTimesInPlaylistToolStripMenuItem = new ToolStripMenuItem();
            this.scrollNameOnTrackChangeToolStripMenuItem = new ToolStripMenuItem();
            this.allowTrackSeekInPlaylistToolStripMenuItem = new ToolStripMenuItem();
            this.clearItemsOnPlaylistLoadToolStripMenuItem = new ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.tiIcon = new NotifyIcon(this.components);
            this.cmTrayMenu = new ContextMenuStrip(this.components);
            this.playToolStripMenuItem = new ToolStripMenuItem();
            this.nextToolStripMenuItem1 = new ToolStripMenuItem();
            this.previousToolStripMenuItem1 = new ToolStripMenuItem();
            this.stopToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.quitToolStripMenuItem = new ToolStripMenuItem();
            this.pArt = new Panel();
            this.pbArt = new PictureBox();
            this.pControls = new MyPanel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.trbVolume = new MyTrackBar();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.bcPrev = new MyControlButton();
            this.bcPlay = new MyControlButton();
            this.bcStop = new MyControlButton();
            this.bcNext = new MyControlButton();
            this.trbTrack = new MyTrackBar();
            this.songArtToolStripMenuItem = new ToolStripMenuItem();
            this.downloadSongPicturesToolStripMenuItem = new ToolStripMenuItem();
            this.savePicturesInToolStripMenuItem = new ToolStripMenuItem();
            this.fbArt = new FolderBrowserDialog();
            this.pSearch.SuspendLayout();
            this.panel2.SuspendLayout();
            this.cmMenu.SuspendLayout();
            this.cmTrayMenu.SuspendLayout();
            this.pArt.SuspendLayout();
            ((ISupportInitialize)(this.pbArt)).BeginInit();
            this.pControls.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pSearch
            // 
            this.pSearch.Controls.Add(this.tbSearch);
            this.pSearch.Dock = DockStyle.Top;
            this.pSearch.Location = new Point(0, 0);
            this.pSearch.Name = "pSearch";
            this.pSearch.Padding = new Padding(3);
            this.pSearch.Size = new Size(528, 29);
            this.pSearch.TabIndex = 1;
            this.pSearch.Visible = false;
            // 
            // tbSearch
            // 
            this.tbSearch.Location = new Point(12, 3);
            this.tbSearch.Margin = new Padding(3, 3, 3, 0);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new Size(100, 20);
            this.tbSearch.TabIndex = 0;
            this.tbSearch.TextChanged += new EventHandler(this.tbSearch_TextChanged);
            this.tbSearch.KeyDown += new KeyEventHandler(this.keyDownHandler);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbRename);
            this.panel2.Controls.Add(this.lbPlaylist);
            this.panel2.Controls.Add(this.lbSearch);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 29);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(528, 265);
            this.panel2.TabIndex = 2;
            // 
            // tbRename
            // 
            this.tbRename.Location = new Point(12, 26);
            this.tbRename.Name = "tbRename";
            this.tbRename.Size = new Size(100, 20);
            this.tbRename.TabIndex = 2;
            this.tbRename.KeyDown += new KeyEventHandler(this.tbRename_KeyDown);
            this.tbRename.Leave += new EventHandler(this.tbRename_Leave);
            this.tbRename.KeyPress += new KeyPressEventHandler(this.tbRename_KeyPress);
            // 
            // lbPlaylist
            // 
            this.lbPlaylist.AllowDrop = true;
            this.lbPlaylist.BackColor = SystemColors.Window;
            this.lbPlaylist.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbPlaylist.Dock = DockStyle.Fill;
            this.lbPlaylist.DrawMode = DrawMode.OwnerDrawFixed;
            this.lbPlaylist.Font = new Font("Lucida Sans Unicode", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbPlaylist.IntegralHeight = false;
            this.lbPlaylist.Location = new Point(0, 0);
            this.lbPlaylist.Name = "lbPlaylist";
            this.lbPlaylist.ScrollAlwaysVisible = true;
            this.lbPlaylist.SelectionMode = SelectionMode.MultiExtended;
            this.lbPlaylist.Size = new Size(528, 265);
            this.lbPlaylist.TabIndex = 0;
            this.lbPlaylist.MouseUp += new MouseEventHandler(this.lbPlaylist_MouseUp);
            this.lbPlaylist.MouseDoubleClick += new MouseEventHandler(this.lbPlaylist_MouseDoubleClick);
            this.lbPlaylist.DrawItem += new DrawItemEventHandler(this.lbPlaylist_DrawItem);
            this.lbPlaylist.DragDrop += new DragEventHandler(this.lbPlaylist_DragDrop);
            this.lbPlaylist.MouseMove += new MouseEventHandler(this.lbPlaylist_MouseMove);
            this.lbPlaylist.MouseDown += new MouseEventHandler(this.lbPlaylist_MouseDown);
            this.lbPlaylist.DragEnter += new DragEventHandler(this.lbPlaylist_DragEnter);
            // 
            // lbSearch
            // 
            this.lbSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbSearch.Dock = DockStyle.Fill;
            this.lbSearch.DrawMode = DrawMode.OwnerDrawFixed;
            this.lbSearch.IntegralHeight = false;
            this.lbSearch.Location = new Point(0, 0);
            this.lbSearch.Name = "lbSearch";
            this.lbSearch.Size = new Size(528, 265);
            this.lbSearch.TabIndex = 1;
            this.lbSearch.Visible = false;
            this.lbSearch.MouseUp += new MouseEventHandler(this.lbPlaylist_MouseUp);
            this.lbSearch.MouseDoubleClick += new MouseEventHandler(this.lbPlaylist_MouseDoubleClick);
            this.lbSearch.DrawItem += new DrawItemEventHandler(this.lbPlaylist_DrawItem);
            this.lbSearch.MouseMove += new MouseEventHandler(this.lbPlaylist_MouseMove);
            this.lbSearch.MouseDown += new MouseEventHandler(this.lbPlaylist_MouseDown);
            // 
            // tmPlay
            // 
            this.tmPlay.Interval = 500;
            this.tmPlay.Tick += new EventHandler(this.tmPlay_Tick);
            // 
            // dlgSavePlaylist
            // 
            this.dlgSavePlaylist.DefaultExt = "m3u";
            this.dlgSavePlaylist.FileName = "playlist.m3u";
            this.dlgSavePlaylist.Filter = "Play lists|*.m3u";
            this.dlgSavePlaylist.Title = "Save play list";
            // 
            // cmMenu
            // 
            this.cmMenu.Items.AddRange(new ToolStripItem[] {
                this.enqueueToolStripMenuItem,
                this.toggleEndToolStripMenuItem,
                this.searchLyricsToolStripMenuItem,
                this.renameFileToolStripMenuItem,
                this.showFileInExplorerToolStripMenuItem,
                this.filePropertiesToolStripMenuItem,
                this.toolStripSeparator1,
                this.copyFileLocationToolStripMenuItem,
                this.pasteToolStripMenuItem,
                this.removeFromPlaylistStripMenuItem,
                this.toolStripSeparator2,
                this.shuffleToolStripMenuItem,
                this.jumpToCurrentToolStripMenuItem,
                this.saveToolStripMenuItem,
                this.playlistToolStripMenuItem,
                this.toolStripSeparator3,
                this.fontToolStripMenuItem,
                this.themesToolStripMenuItem,
                this.settingsToolStripMenuItem,
                this.toolStripSeparator4,
                this.aboutToolStripMenuItem});
            this.cmMenu.Name = "contextMenuStrip1";
            this.cmMenu.RenderMode = ToolStripRenderMode.System;
            this.cmMenu.Size = new Size(257, 424);
            this.cmMenu.Closed += new ToolStripDropDownClosedEventHandler(this.cmMenu_Closed);
            // 
            // enqueueToolStripMenuItem
            // 
            this.enqueueToolStripMenuItem.Image = MyPlayer.Properties.Resources.queue;
            this.enqueueToolStripMenuItem.Name = "enqueueToolStripMenuItem";
            this.enqueueToolStripMenuItem.ShortcutKeyDisplayString = "Q, Ctrl+Enter";
            this.enqueueToolStripMenuItem.Size = new Size(256, 22);
            this.enqueueToolStripMenuItem.Text = "Enqueue/Dequeue";
            this.enqueueToolStripMenuItem.Click += new EventHandler(this.enqueueToolStripMenuItem_Click);
            // 
            // toggleEndToolStripMenuItem
            // 
            this.toggleEndToolStripMenuItem.Image = MyPlayer.Properties.Resources.end;
            this.toggleEndToolStripMenuItem.Name = "toggleEndToolStripMenuItem";
            this.toggleEndToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+End";
            this.toggleEndToolStripMenuItem.Size = new Size(256, 22);
            this.toggleEndToolStripMenuItem.Text = "Toggle end";
            this.toggleEndToolStripMenuItem.Click += new EventHandler(this.toggleEndToolStripMenuItem_Click);
            // 
            // searchLyricsToolStripMenuItem
            // 
            this.searchLyricsToolStripMenuItem.Image = MyPlayer.Properties.Resources.searchlyrics;
            this.searchLyricsToolStripMenuItem.Name = "searchLyricsToolStripMenuItem";
            this.searchLyricsToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+L, Ctrl+T";
            this.searchLyricsToolStripMenuItem.Size = new Size(256, 22);
            this.searchLyricsToolStripMenuItem.Text = "Search lyrics";
            this.searchLyricsToolStripMenuItem.Click += new EventHandler(this.searchLyricsToolStripMenuItem_Click);
            // 
            // renameFileToolStripMenuItem
            // 
            this.renameFileToolStripMenuItem.Image = MyPlayer.Properties.Resources.rename;
            this.renameFileToolStripMenuItem.Name = "renameFileToolStripMenuItem";
            this.renameFileToolStripMenuItem.ShortcutKeyDisplayString = "F2";
            this.renameFileToolStripMenuItem.Size = new Size(256, 22);
            this.renameFileToolStripMenuItem.Text = "Rename file";
            this.renameFileToolStripMenuItem.Click += new EventHandler(this.renameFileToolStripMenuItem_Click);
            // 
            // showFileInExplorerToolStripMenuItem
            // 
            this.showFileInExplorerToolStripMenuItem.Image = MyPlayer.Properties.Resources.explorer;
            this.showFileInExplorerToolStripMenuItem.Name = "showFileInExplorerToolStripMenuItem";
            this.showFileInExplorerToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+F";
            this.showFileInExplorerToolStripMenuItem.Size = new Size(256, 22);
            this.showFileInExplorerToolStripMenuItem.Text = "Show file in explorer";
            this.showFileInExplorerToolStripMenuItem.Click += new EventHandler(this.showFileInExplorerToolStripMenuItem_Click);
            // 
            // filePropertiesToolStripMenuItem
            // 
            this.filePropertiesToolStripMenuItem.Image = MyPlayer.Properties.Resources.props;
            this.filePropertiesToolStripMenuItem.Name = "filePropertiesToolStripMenuItem";
            this.filePropertiesToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+I";
            this.filePropertiesToolStripMenuItem.Size = new Size(256, 22);
            this.filePropertiesToolStripMenuItem.Text = "File properties";
            this.filePropertiesToolStripMenuItem.Click += new EventHandler(this.filePropertiesToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(253, 6);
            // 
            // copyFileLocationToolStripMenuItem
            // 
            this.copyFileLocationToolStripMenuItem.Image = MyPlayer.Properties.Resources.copy;
            this.copyFileLocationToolStripMenuItem.Name = "copyFileLocationToolStripMenuItem";
            this.copyFileLocationToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
            this.copyFileLocationToolStripMenuItem.Size = new Size(256, 22);
            this.copyFileLocationToolStripMenuItem.Text = "Copy item location";
            this.copyFileLocationToolStripMenuItem.Click += new EventHandler(this.copyFileLocationToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = MyPlayer.Properties.Resources.paste;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+V";
            this.pasteToolStripMenuItem.Size = new Size(256, 22);
            this.pasteToolStripMenuItem.Text = "Paste item locations";
            this.pasteToolStripMenuItem.Click += new EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // removeFromPlaylistStripMenuItem
            // 
            this.removeFromPlaylistStripMenuItem.Image = MyPlayer.Properties.Resources.delete;
            this.removeFromPlaylistStripMenuItem.Name = "removeFromPlaylistStripMenuItem";
            this.removeFromPlaylistStripMenuItem.ShortcutKeyDisplayString = "Del";
            this.removeFromPlaylistStripMenuItem.Size = new Size(256, 22);
            this.removeFromPlaylistStripMenuItem.Text = "Remove selected from playlist";
            this.removeFromPlaylistStripMenuItem.Click += new EventHandler(this.removeFromPlaylistStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(253, 6);
            // 
            // shuffleToolStripMenuItem
            // 
            this.shuffleToolStripMenuItem.Image = MyPlayer.Properties.Resources.shuffle;
            this.shuffleToolStripMenuItem.Name = "shuffleToolStripMenuItem";
            this.shuffleToolStripMenuItem.ShortcutKeyDisplayString = "S, *";
            this.shuffleToolStripMenuItem.Size = new Size(256, 22);
            this.shuffleToolStripMenuItem.Text = "Shuffle";
            this.shuffleToolStripMenuItem.Click += new EventHandler(this.shuffleToolStripMenuItem_Click);
            // 
            // jumpToCurrentToolStripMenuItem
            // 
            this.jumpToCurrentToolStripMenuItem.Image = MyPlayer.Properties.Resources.jump;
            this.jumpToCurrentToolStripMenuItem.Name = "jumpToCurrentToolStripMenuItem";
            this.jumpToCurrentToolStripMenuItem.ShortcutKeyDisplayString = "F5";
            this.jumpToCurrentToolStripMenuItem.Size = new Size(256, 22);
            this.jumpToCurrentToolStripMenuItem.Text = "Jump to current";
            this.jumpToCurrentToolStripMenuItem.Click += new EventHandler(this.jumpToCurrentToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = MyPlayer.Properties.Resources.save;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+S";
            this.saveToolStripMenuItem.Size = new Size(256, 22);
            this.saveToolStripMenuItem.Text = "Save playlist";
            this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // playlistToolStripMenuItem
            // 
            this.playlistToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem2,
                this.toolStripMenuItem3,
                this.toolStripMenuItem4,
                this.toolStripMenuItem5,
                this.toolStripMenuItem6,
                this.toolStripMenuItem7,
                this.toolStripMenuItem8,
                this.toolStripMenuItem9,
                this.toolStripMenuItem10});
            this.playlistToolStripMenuItem.Image = MyPlayer.Properties.Resources.list;
            this.playlistToolStripMenuItem.Name = "playlistToolStripMenuItem";
            this.playlistToolStripMenuItem.Size = new Size(256, 22);
            this.playlistToolStripMenuItem.Text = "Playlist";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(80, 22);
            this.toolStripMenuItem2.Text = "1";
            this.toolStripMenuItem2.Click += new EventHandler(this.switchPlaylistMenu_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(80, 22);
            this.toolStripMenuItem3.Text = "2";
            this.toolStripMenuItem3.Click += new EventHandler(this.switchPlaylistMenu_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new Size(80, 22);
            this.toolStripMenuItem4.Text = "3";
            this.toolStripMenuItem4.Click += new EventHandler(this.switchPlaylistMenu_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new Size(80, 22);
            this.toolStripMenuItem5.Text = "4";
            this.toolStripMenuItem5.Click += new EventHandler(this.switchPlaylistMenu_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new Size(80, 22);
            this.toolStripMenuItem6.Text = "5";
            this.toolStripMenuItem6.Click += new EventHandler(this.switchPlaylistMenu_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new Size(80, 22);
            this.toolStripMenuItem7.Text = "6";
            this.toolStripMenuItem7.Click += new EventHandler(this.switchPlaylistMenu_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new Size(80, 22);
            this.toolStripMenuItem8.Text = "7";
            this.toolStripMenuItem8.Click += new EventHandler(this.switchPlaylistMenu_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new Size(80, 22);
            this.toolStripMenuItem9.Text = "8";
            this.toolStripMenuItem9.Click += new EventHandler(this.switchPlaylistMenu_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new Size(80, 22);
            this.toolStripMenuItem10.Text = "9";
            this.toolStripMenuItem10.Click += new EventHandler(this.switchPlaylistMenu_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(253, 6);
            // 
            // fontToolStripMenuItem
            // 
            this.fontToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.increaseFontSizeToolStripMenuItem,
                this.decreaseFontSizeToolStripMenuItem,
                this.resetFontSizeToolStripMenuItem});
            this.fontToolStripMenuItem.Image = MyPlayer.Properties.Resources.font;
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.Size = new Size(256, 22);
            this.fontToolStripMenuItem.Text = "Font size";
            // 
            // increaseFontSizeToolStripMenuItem
            // 
            this.increaseFontSizeToolStripMenuItem.Image = MyPlayer.Properties.Resources.zoom_in;
            this.increaseFontSizeToolStripMenuItem.Name = "increaseFontSizeToolStripMenuItem";
            this.increaseFontSizeToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl++";
            this.increaseFontSizeToolStripMenuItem.Size = new Size(207, 22);
            this.increaseFontSizeToolStripMenuItem.Text = "Increase font size";
            this.increaseFontSizeToolStripMenuItem.Click += new EventHandler(this.increaseFontSizeToolStripMenuItem_Click);
            // 
            // decreaseFontSizeToolStripMenuItem
            // 
            this.decreaseFontSizeToolStripMenuItem.Image = MyPlayer.Properties.Resources.zoom_out;
            this.decreaseFontSizeToolStripMenuItem.Name = "decreaseFontSizeToolStripMenuItem";
            this.decreaseFontSizeToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+-";
            this.decreaseFontSizeToolStripMenuItem.Size = new Size(207, 22);
            this.decreaseFontSizeToolStripMenuItem.Text = "Decrease font size";
            this.decreaseFontSizeToolStripMenuItem.Click += new EventHandler(this.decreaseFontSizeToolStripMenuItem_Click);
            // 
            // resetFontSizeToolStripMenuItem
            // 
            this.resetFontSizeToolStripMenuItem.Image = MyPlayer.Properties.Resources.fontreset;
            this.resetFontSizeToolStripMenuItem.Name = "resetFontSizeToolStripMenuItem";
            this.resetFontSizeToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+0";
            this.resetFontSizeToolStripMenuItem.Size = new Size(207, 22);
            this.resetFontSizeToolStripMenuItem.Text = "Reset font size";
            this.resetFontSizeToolStripMenuItem.Click += new EventHandler(this.resetFontSizeToolStripMenuItem_Click);
            // 
            // themesToolStripMenuItem
            // 
            this.themesToolStripMenuItem.Image = MyPlayer.Properties.Resources.themes;
            this.themesToolStripMenuItem.Name = "themesToolStripMenuItem";
            this.themesToolStripMenuItem.Size = new Size(256, 22);
            this.themesToolStripMenuItem.Text = "Themes";
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.controlsBoxToolStripMenuItem,
                this.fileAssociationsToolStripMenuItem,
                this.songArtToolStripMenuItem,
                this.minimizeToTrayToolStripMenuItem,
                this.notifyOnTrackChangeToolStripMenuItem,
                this.showNumbersInPlaylistToolStripMenuItem,
                this.showTimesInPlaylistToolStripMenuItem,
                this.scrollNameOnTrackChangeToolStripMenuItem,
                this.allowTrackSeekInPlaylistToolStripMenuItem,
                this.clearItemsOnPlaylistLoadToolStripMenuItem,
                this.checkForUpdatesToolStripMenuItem});
            this.settingsToolStripMenuItem.Image = MyPlayer.Properties.Resources.settings;
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new Size(256, 22);
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // controlsBoxToolStripMenuItem
            // 
            this.controlsBoxToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.topToolStripMenuItem,
                this.bottomToolStripMenuItem,
                this.offToolStripMenuItem});
            this.controlsBoxToolStripMenuItem.Name = "controlsBoxToolStripMenuItem";
            this.controlsBoxToolStripMenuItem.Size = new Size(224, 22);
            this.controlsBoxToolStripMenuItem.Text = "Controls bar";
            // 
            // topToolStripMenuItem
            // 
            this.topToolStripMenuItem.Name = "topToolStripMenuItem";
            this.topToolStripMenuItem.Size = new Size(152, 22);
            this.topToolStripMenuItem.Text = "Top";
            this.topToolStripMenuItem.Click += new EventHandler(this.topToolStripMenuItem_Click);
            // 
            // bottomToolStripMenuItem
            // 
            this.bottomToolStripMenuItem.Name = "bottomToolStripMenuItem";
            this.bottomToolStripMenuItem.Size = new Size(152, 22);
            this.bottomToolStripMenuItem.Text = "Bottom";
            this.bottomToolStripMenuItem.Click += new EventHandler(this.bottomToolStripMenuItem_Click);
            // 
            // offToolStripMenuItem
            // 
            this.offToolStripMenuItem.Name = "offToolStripMenuItem";
            this.offToolStripMenuItem.Size = new Size(152, 22);
            this.offToolStripMenuItem.Text = "Off";
            this.offToolStripMenuItem.Click += new EventHandler(this.offToolStripMenuItem_Click);
            // 
            // fileAssociationsToolStripMenuItem
            // 
            this.fileAssociationsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mp3ToolStripMenuItem,
                this.oggToolStripMenuItem,
                this.wmaToolStripMenuItem,
                this.wavToolStripMenuItem,
                this.flacToolStripMenuItem,
                this.m3uToolStripMenuItem});
            this.fileAssociationsToolStripMenuItem.Name = "fileAssociationsToolStripMenuItem";
            this.fileAssociationsToolStripMenuItem.Size = new Size(224, 22);
            this.fileAssociationsToolStripMenuItem.Text = "File associations";
            // 
            // mp3ToolStripMenuItem
            // 
            this.mp3ToolStripMenuItem.Name = "mp3ToolStripMenuItem";
            this.mp3ToolStripMenuItem.Size = new Size(152, 22);
            this.mp3ToolStripMenuItem.Tag = "MP3 Audio file";
            this.mp3ToolStripMenuItem.Text = "mp3";
            this.mp3ToolStripMenuItem.Click += new EventHandler(this.fileAssocToolStripMenuItem_Click);
            // 
            // oggToolStripMenuItem
            // 
            this.oggToolStripMenuItem.Name = "oggToolStripMenuItem";
            this.oggToolStripMenuItem.Size = new Size(152, 22);
            this.oggToolStripMenuItem.Tag = "OGG Audio file";
            this.oggToolStripMenuItem.Text = "ogg";
            this.oggToolStripMenuItem.Click += new EventHandler(this.fileAssocToolStripMenuItem_Click);
            // 
            // wmaToolStripMenuItem
            // 
            this.wmaToolStripMenuItem.Name = "wmaToolStripMenuItem";
            this.wmaToolStripMenuItem.Size = new Size(152, 22);
            this.wmaToolStripMenuItem.Tag = "WMA Audio file";
            this.wmaToolStripMenuItem.Text = "wma";
            this.wmaToolStripMenuItem.Click += new EventHandler(this.fileAssocToolStripMenuItem_Click);
            // 
            // wavToolStripMenuItem
            // 
            this.wavToolStripMenuItem.Name = "wavToolStripMenuItem";
            this.wavToolStripMenuItem.Size = new Size(152, 22);
            this.wavToolStripMenuItem.Tag = "WAV Audio file";
            this.wavToolStripMenuItem.Text = "wav";
            this.wavToolStripMenuItem.Click += new EventHandler(this.fileAssocToolStripMenuItem_Click);
            // 
            // flacToolStripMenuItem
            // 
            this.flacToolStripMenuItem.Name = "flacToolStripMenuItem";
            this.flacToolStripMenuItem.Size = new Size(152, 22);
            this.flacToolStripMenuItem.Tag = "FLAC Audio file";
            this.flacToolStripMenuItem.Text = "flac";
            this.flacToolStripMenuItem.Click += new EventHandler(this.fileAssocToolStripMenuItem_Click);
            // 
            // m3uToolStripMenuItem
            // 
            this.m3uToolStripMenuItem.Name = "m3uToolStripMenuItem";
            this.m3uToolStripMenuItem.Size = new Size(152, 22);
            this.m3uToolStripMenuItem.Tag = "Audio playlist file";
            this.m3uToolStripMenuItem.Text = "m3u";
            this.m3uToolStripMenuItem.Click += new EventHandler(this.fileAssocToolStripMenuItem_Click);
            // 
            // minimizeToTrayToolStripMenuItem
            // 
            this.minimizeToTrayToolStripMenuItem.Name = "minimizeToTrayToolStripMenuItem";
            this.minimizeToTrayToolStripMenuItem.Size = new Size(224, 22);
            this.minimizeToTrayToolStripMenuItem.Text = "Minimize to tray";
            this.minimizeToTrayToolStripMenuItem.Click += new EventHandler(this.minimizeToTrayToolStripMenuItem_Click);
            // 
            // notifyOnTrackChangeToolStripMenuItem
            // 
            this.notifyOnTrackChangeToolStripMenuItem.Name = "notifyOnTrackChangeToolStripMenuItem";
            this.notifyOnTrackChangeToolStripMenuItem.Size = new Size(224, 22);
            this.notifyOnTrackChangeToolStripMenuItem.Text = "Notify on track change";
            this.notifyOnTrackChangeToolStripMenuItem.Click += new EventHandler(this.notifyOnTrackChangeToolStripMenuItem_Click);
            // 
            // showNumbersInPlaylistToolStripMenuItem
            // 
            this.showNumbersInPlaylistToolStripMenuItem.Name = "showNumbersInPlaylistToolStripMenuItem";
            this.showNumbersInPlaylistToolStripMenuItem.Size = new Size(224, 22);
            this.showNumbersInPlaylistToolStripMenuItem.Text = "Show numbers in playlist";
            this.showNumbersInPlaylistToolStripMenuItem.Click += new EventHandler(this.showNumbersInPlaylistToolStripMenuItem_Click);
            // 
            // showTimesInPlaylistToolStripMenuItem
            // 
            this.showTimesInPlaylistToolStripMenuItem.Name = "showTimesInPlaylistToolStripMenuItem";
            this.showTimesInPlaylistToolStripMenuItem.Size = new Size(224, 22);
            this.showTimesInPlaylistToolStripMenuItem.Text = "Show times in playlist";
            this.showTimesInPlaylistToolStripMenuItem.Click += new EventHandler(this.showTimesInPlaylistToolStripMenuItem_Click);
            // 
            // scrollNameOnTrackChangeToolStripMenuItem
            // 
            this.scrollNameOnTrackChangeToolStripMenuItem.Name = "scrollNameOnTrackChangeToolStripMenuItem";
            this.scrollNameOnTrackChangeToolStripMenuItem.Size = new Size(224, 22);
            this.scrollNameOnTrackChangeToolStripMenuItem.Text = "Scroll name on track change";
            this.scrollNameOnTrackChangeToolStripMenuItem.Click += new EventHandler(this.scrollNameOnTrackChangeToolStripMenuItem_Click);
            // 
            // allowTrackSeekInPlaylistToolStripMenuItem
            // 
            this.allowTrackSeekInPlaylistToolStripMenuItem.Name = "allowTrackSeekInPlaylistToolStripMenuItem";
            this.allowTrackSeekInPlaylistToolStripMenuItem.Size = new Size(224, 22);
            this.allowTrackSeekInPlaylistToolStripMenuItem.Text = "Allow track seek in playlist";
            this.allowTrackSeekInPlaylistToolStripMenuItem.Click += new EventHandler(this.allowTrackSeekInPlaylistToolStripMenuItem_Click);
            // 
            // clearItemsOnPlaylistLoadToolStripMenuItem
            // 
            this.clearItemsOnPlaylistLoadToolStripMenuItem.Name = "clearItemsOnPlaylistLoadToolStripMenuItem";
            this.clearItemsOnPlaylistLoadToolStripMenuItem.Size = new Size(224, 22);
            this.clearItemsOnPlaylistLoadToolStripMenuItem.Text = "Clear items on playlist load";
            this.clearItemsOnPlaylistLoadToolStripMenuItem.Click += new EventHandler(this.clearItemsOnPlaylistLoadToolStripMenuItem_Click);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new Size(224, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for updates";
            this.checkForUpdatesToolStripMenuItem.Click += new EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(253, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = MyPlayer.Properties.Resources.about;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.ShortcutKeyDisplayString = "F1";
            this.aboutToolStripMenuItem.Size = new Size(256, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // tiIcon
            // 
            this.tiIcon.ContextMenuStrip = this.cmTrayMenu;
            this.tiIcon.Icon = ((Icon)(resources.GetObject("tiIcon.Icon")));
            this.tiIcon.Text = "MyPlayer";
            this.tiIcon.BalloonTipClosed += new EventHandler(this.tiIcon_BalloonTipClosed);
            this.tiIcon.BalloonTipClicked += new EventHandler(this.tiIcon_BalloonTipClosed);
            this.tiIcon.DoubleClick += new EventHandler(this.tiIcon_DoubleClick);
            // 
            // cmTrayMenu
            // 
            this.cmTrayMenu.Items.AddRange(new ToolStripItem[] {
                this.playToolStripMenuItem,
                this.nextToolStripMenuItem1,
                this.previousToolStripMenuItem1,
                this.stopToolStripMenuItem1,
                this.toolStripSeparator6,
                this.quitToolStripMenuItem});
            this.cmTrayMenu.Name = "cmTrayMenu";
            this.cmTrayMenu.RenderMode = ToolStripRenderMode.System;
            this.cmTrayMenu.Size = new Size(120, 120);
            // 
            // playToolStripMenuItem
            // 
            this.playToolStripMenuItem.Image = MyPlayer.Properties.Resources.play;
            this.playToolStripMenuItem.Name = "playToolStripMenuItem";
            this.playToolStripMenuItem.Size = new Size(119, 22);
            this.playToolStripMenuItem.Text = "Play";
            this.playToolStripMenuItem.Click += new EventHandler(this.playPauseToolStripMenuItem_Click);
            // 
            // nextToolStripMenuItem1
            // 
            this.nextToolStripMenuItem1.Image = ((Image)(resources.GetObject("nextToolStripMenuItem1.Image")));
            this.nextToolStripMenuItem1.Name = "nextToolStripMenuItem1";
            this.nextToolStripMenuItem1.Size = new Size(119, 22);
            this.nextToolStripMenuItem1.Text = "Next";
            this.nextToolStripMenuItem1.Click += new EventHandler(this.nextToolStripMenuItem_Click);
            // 
            // previousToolStripMenuItem1
            // 
            this.previousToolStripMenuItem1.Image = ((Image)(resources.GetObject("previousToolStripMenuItem1.Image")));
            this.previousToolStripMenuItem1.Name = "previousToolStripMenuItem1";
            this.previousToolStripMenuItem1.Size = new Size(119, 22);
            this.previousToolStripMenuItem1.Text = "Previous";
            this.previousToolStripMenuItem1.Click += new EventHandler(this.previousToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem1
            // 
            this.stopToolStripMenuItem1.Image = MyPlayer.Properties.Resources.stop;
            this.stopToolStripMenuItem1.Name = "stopToolStripMenuItem1";
            this.stopToolStripMenuItem1.Size = new Size(119, 22);
            this.stopToolStripMenuItem1.Text = "Stop";
            this.stopToolStripMenuItem1.Click += new EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(116, 6);
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Image = MyPlayer.Properties.Resources.quit;
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Size = new Size(119, 22);
            this.quitToolStripMenuItem.Text = "Quit";
            this.quitToolStripMenuItem.Click += new EventHandler(this.quitToolStripMenuItem_Click);
            // 
            // pArt
            // 
            this.pArt.Controls.Add(this.pbArt);
            this.pArt.Location = new Point(393, 49);
            this.pArt.Name = "pArt";
            this.pArt.Padding = new Padding(3);
            this.pArt.Size = new Size(100, 100);
            this.pArt.TabIndex = 4;
            this.pArt.Visible = false;
            // 
            // pbArt
            // 
            this.pbArt.BackColor = SystemColors.ActiveCaption;
            this.pbArt.Cursor = Cursors.Hand;
            this.pbArt.Dock = DockStyle.Fill;
            this.pbArt.Location = new Point(3, 3);
            this.pbArt.Margin = new Padding(3, 3, 3, 7);
            this.pbArt.Name = "pbArt";
            this.pbArt.Size = new Size(94, 94);
            this.pbArt.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbArt.TabIndex = 0;
            this.pbArt.TabStop = false;
            this.pbArt.MouseDoubleClick += new MouseEventHandler(this.pbArt_MouseDoubleClick);
            // 
            // pControls
            // 
            this.pControls.Controls.Add(this.tableLayoutPanel1);
            this.pControls.Dock = DockStyle.Bottom;
            this.pControls.Location = new Point(0, 294);
            this.pControls.Name = "pControls";
            this.pControls.OuterColor = Color.Maroon;
            this.pControls.Padding = new Padding(0, 4, 0, 0);
            this.pControls.Size = new Size(528, 28);
            this.pControls.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.Controls.Add(this.trbVolume, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.trbTrack, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(2);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(528, 24);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // trbVolume
            // 
            this.trbVolume.BackColor = Color.White;
            this.trbVolume.ControlBackColor = Color.Empty;
            this.trbVolume.Dock = DockStyle.Fill;
            this.trbVolume.Location = new Point(445, 4);
            this.trbVolume.Margin = new Padding(2);
            this.trbVolume.MaxValue = 100;
            this.trbVolume.MouseDownForeColor = Color.Empty;
            this.trbVolume.MouseOverForeColor = Color.Empty;
            this.trbVolume.Name = "trbVolume";
            this.trbVolume.NormalColor = Color.Empty;
            this.trbVolume.Padding = new Padding(5);
            this.trbVolume.Size = new Size(79, 16);
            this.trbVolume.TabIndex = 8;
            this.trbVolume.Value = 30;
            this.trbVolume.ValueChanged += new MyTrackBar.ValueChangedFunc(this.trbVolume_ValueChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.BackColor = Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.bcPrev);
            this.flowLayoutPanel1.Controls.Add(this.bcPlay);
            this.flowLayoutPanel1.Controls.Add(this.bcStop);
            this.flowLayoutPanel1.Controls.Add(this.bcNext);
            this.flowLayoutPanel1.Location = new Point(7, 2);
            this.flowLayoutPanel1.Margin = new Padding(5, 0, 5, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(96, 20);
            this.flowLayoutPanel1.TabIndex = 2;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // bcPrev
            // 
            this.bcPrev.BackColor = SystemColors.Control;
            this.bcPrev.ControlBackColor = Color.Empty;
            this.bcPrev.Font = new Font("Webdings", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            this.bcPrev.Label = "9";
            this.bcPrev.Location = new Point(0, 0);
            this.bcPrev.Margin = new Padding(0);
            this.bcPrev.MouseDownForeColor = Color.Empty;
            this.bcPrev.MouseOverForeColor = SystemColors.ControlText;
            this.bcPrev.Name = "bcPrev";
            this.bcPrev.NormalColor = Color.Empty;
            this.bcPrev.Size = new Size(24, 22);
            this.bcPrev.TabIndex = 1;
            this.bcPrev.TabStop = false;
            this.bcPrev.MouseClick += new MouseEventHandler(this.bcPrev_MouseClick);
            // 
            // bcPlay
            // 
            this.bcPlay.BackColor = SystemColors.Control;
            this.bcPlay.ControlBackColor = Color.Empty;
            this.bcPlay.Font = new Font("Webdings", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            this.bcPlay.Label = "4";
            this.bcPlay.Location = new Point(24, 0);
            this.bcPlay.Margin = new Padding(0);
            this.bcPlay.MouseDownForeColor = Color.Empty;
            this.bcPlay.MouseOverForeColor = SystemColors.ControlText;
            this.bcPlay.Name = "bcPlay";
            this.bcPlay.NormalColor = Color.Empty;
            this.bcPlay.Size = new Size(24, 22);
            this.bcPlay.TabIndex = 1;
            this.bcPlay.TabStop = false;
            this.bcPlay.MouseClick += new MouseEventHandler(this.bcPlay_MouseClick);
            // 
            // bcStop
            // 
            this.bcStop.BackColor = SystemColors.Control;
            this.bcStop.ControlBackColor = Color.Empty;
            this.bcStop.Font = new Font("Webdings", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            this.bcStop.Label = "<";
            this.bcStop.Location = new Point(48, 0);
            this.bcStop.Margin = new Padding(0);
            this.bcStop.MouseDownForeColor = Color.Empty;
            this.bcStop.MouseOverForeColor = SystemColors.ControlText;
            this.bcStop.Name = "bcStop";
            this.bcStop.NormalColor = Color.Empty;
            this.bcStop.Size = new Size(24, 22);
            this.bcStop.TabIndex = 1;
            this.bcStop.TabStop = false;
            this.bcStop.MouseClick += new MouseEventHandler(this.bcStop_MouseClick);
            // 
            // bcNext
            // 
            this.bcNext.BackColor = SystemColors.Control;
            this.bcNext.ControlBackColor = Color.Empty;
            this.bcNext.Font = new Font("Webdings", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            this.bcNext.Label = ":";
            this.bcNext.Location = new Point(72, 0);
            this.bcNext.Margin = new Padding(0);
            this.bcNext.MouseDownForeColor = Color.Empty;
            this.bcNext.MouseOverForeColor = SystemColors.ControlText;
            this.bcNext.Name = "bcNext";
            this.bcNext.NormalColor = Color.Empty;
            this.bcNext.Size = new Size(24, 22);
            this.bcNext.TabIndex = 1;
            this.bcNext.TabStop = false;
            this.bcNext.MouseClick += new MouseEventHandler(this.bcNext_MouseClick);
            // 
            // trbTrack
            // 
            this.trbTrack.BackColor = Color.White;
            this.trbTrack.ControlBackColor = Color.Empty;
            this.trbTrack.Dock = DockStyle.Fill;
            this.trbTrack.Location = new Point(114, 4);
            this.trbTrack.Margin = new Padding(2);
            this.trbTrack.MaxValue = 0;
            this.trbTrack.MouseDownForeColor = Color.Empty;
            this.trbTrack.MouseOverForeColor = Color.Empty;
            this.trbTrack.Name = "trbTrack";
            this.trbTrack.NormalColor = Color.Empty;
            this.trbTrack.Padding = new Padding(5);
            this.trbTrack.Size = new Size(327, 16);
            this.trbTrack.TabIndex = 3;
            this.trbTrack.Value = 0;
            this.trbTrack.ValueChanged += new MyTrackBar.ValueChangedFunc(this.trbTrack_ValueChanged);
            // 
            // songArtToolStripMenuItem
            // 
            this.songArtToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.downloadSongPicturesToolStripMenuItem,
                this.savePicturesInToolStripMenuItem});
            this.songArtToolStripMenuItem.Name = "songArtToolStripMenuItem";
            this.songArtToolStripMenuItem.Size = new Size(224, 22);
            this.songArtToolStripMenuItem.Text = "Song art";
            // 
            // downloadSongPicturesToolStripMenuItem
            // 
            this.downloadSongPicturesToolStripMenuItem.Name = "downloadSongPicturesToolStripMenuItem";
            this.downloadSongPicturesToolStripMenuItem.Size = new Size(202, 22);
            this.downloadSongPicturesToolStripMenuItem.Text = "Download song pictures";
            this.downloadSongPicturesToolStripMenuItem.Click += new EventHandler(this.downloadSongPicturesToolStripMenuItem_Click);
            // 
            // savePicturesInToolStripMenuItem
            // 
            this.savePicturesInToolStripMenuItem.Name = "savePicturesInToolStripMenuItem";
            this.savePicturesInToolStripMenuItem.Size = new Size(202, 22);
            this.savePicturesInToolStripMenuItem.Text = "Save pictures in...";
            this.savePicturesInToolStripMenuItem.Click += new EventHandler(this.savePicturesInToolStripMenuItem_Click);
            // 
            // fbArt
            // 
            this.fbArt.Description = "Choose folder where downloaded song pictures will be stored";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(528, 322);
            this.Controls.Add(this.pArt);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pSearch);
            this.Controls.Add(this.pControls);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "Player";
            this.Load += new EventHandler(this.MainForm_Load);
            this.Shown += new EventHandler(this.MainForm_Resize);
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new EventHandler(this.MainForm_Resize);
            this.KeyDown += new KeyEventHandler(this.keyDownHandler);
            this.pSearch.ResumeLayout(false);
            this.pSearch.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.cmMenu.ResumeLayout(false);
            this.cmTrayMenu.ResumeLayout(false);
            this.pArt.ResumeLayout(false);
            ((ISupportInitialize)(this.pbArt)).EndInit();
            this.pControls.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private Panel pSearch;
        private Panel panel2;
        private TextBox tbSearch;
        /// <summary>
        /// Enabled by Play and disabled by Stop, so its Enabled state marks whether a song is
        /// loaded.
        /// </summary>
        private Timer tmPlay;
        /// <summary>
        /// The playlist allows drops and multi-extended selection; the search list sets neither,
        /// keeping the default single selection.
        /// </summary>
        private MyListbox lbPlaylist;
        private MyListbox lbSearch;
        private TextBox tbRename;
        private SaveFileDialog dlgSavePlaylist;
        private Panel pArt;
        private PictureBox pbArt;
        private FlowLayoutPanel flowLayoutPanel1;
        private MyControlButton bcPrev;
        private MyControlButton bcPlay;
        private MyControlButton bcStop;
        private MyControlButton bcNext;
        private ContextMenuStrip cmMenu;
        private ToolStripMenuItem enqueueToolStripMenuItem;
        private ToolStripMenuItem toggleEndToolStripMenuItem;
        private ToolStripMenuItem showFileInExplorerToolStripMenuItem;
        private ToolStripMenuItem filePropertiesToolStripMenuItem;
        private ToolStripMenuItem renameFileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem copyFileLocationToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem shuffleToolStripMenuItem;
        private ToolStripMenuItem playlistToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem searchLyricsToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem jumpToCurrentToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem fontToolStripMenuItem;
        private ToolStripMenuItem increaseFontSizeToolStripMenuItem;
        private ToolStripMenuItem decreaseFontSizeToolStripMenuItem;
        private ToolStripMenuItem resetFontSizeToolStripMenuItem;
        private ToolStripMenuItem themesToolStripMenuItem;
        private ToolStripMenuItem fileAssociationsToolStripMenuItem;
        private ToolStripMenuItem mp3ToolStripMenuItem;
        private ToolStripMenuItem oggToolStripMenuItem;
        private ToolStripMenuItem wmaToolStripMenuItem;
        private ToolStripMenuItem wavToolStripMenuItem;
        private ToolStripMenuItem flacToolStripMenuItem;
        private ToolStripMenuItem m3uToolStripMenuItem;
        private ToolStripMenuItem showNumbersInPlaylistToolStripMenuItem;
        private ToolStripMenuItem showTimesInPlaylistToolStripMenuItem;
        private ToolStripMenuItem scrollNameOnTrackChangeToolStripMenuItem;
        private ToolStripMenuItem allowTrackSeekInPlaylistToolStripMenuItem;
        private ToolStripMenuItem clearItemsOnPlaylistLoadToolStripMenuItem;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private NotifyIcon tiIcon;
        private ToolStripMenuItem minimizeToTrayToolStripMenuItem;
        private ToolStripMenuItem notifyOnTrackChangeToolStripMenuItem;
        private ContextMenuStrip cmTrayMenu;
        private ToolStripMenuItem playToolStripMenuItem;
        private ToolStripMenuItem stopToolStripMenuItem1;
        private ToolStripMenuItem nextToolStripMenuItem1;
        private ToolStripMenuItem previousToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem quitToolStripMenuItem;
        private ToolStripMenuItem removeFromPlaylistStripMenuItem;
        private MyTrackBar trbVolume;
        private MyTrackBar trbTrack;
        private MyPanel pControls;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStripMenuItem controlsBoxToolStripMenuItem;
        private ToolStripMenuItem topToolStripMenuItem;
        private ToolStripMenuItem bottomToolStripMenuItem;
        private ToolStripMenuItem offToolStripMenuItem;
        private ToolStripMenuItem songArtToolStripMenuItem;
        private ToolStripMenuItem downloadSongPicturesToolStripMenuItem;
        private ToolStripMenuItem savePicturesInToolStripMenuItem;
        private FolderBrowserDialog fbArt;
    }
}
