using System;
using Un4seen.Bass;

namespace MyPlayer
{
    /// <summary>
    /// Plays local files and web streams through the BASS audio library. Length and Seek are in
    /// whole seconds; a live stream has no length and gives 0.
    /// </summary>
    class BASSPlayer : IPlayer
    {
        /// <summary>
        /// Shared by every instance, so the device is set up once per process; if BASS_Init fails
        /// it stays false and the next constructor tries again.
        /// </summary>
        private static bool initialized = false;

        /// <summary>
        /// 0 means no open stream; both create calls return 0 on failure.
        /// </summary>
        private int stream = 0;
        private int volume = 100;
        private string location = "";

        public BASSPlayer()
        {
            if (!initialized)
                initialized = Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, IntPtr.Zero);
        }

        public bool Open(string filename)
        {
            Close();
            location = filename;
            if (filename.StartsWith("http://", true, System.Globalization.CultureInfo.CurrentCulture))
                stream = Bass.BASS_StreamCreateURL(filename, 0, BASSFlag.BASS_DEFAULT, null, IntPtr.Zero);
            else
                stream = Bass.BASS_StreamCreateFile(filename, 0, 0, BASSFlag.BASS_DEFAULT);
            // Assigns through the property, not the field, so the kept volume is actually sent to
            // the new stream.
            Volume = volume;
            // On failure the result is false, but location still holds the name that was asked
            // for.
            return stream != 0;
        }

        public void Close()
        {
            if (stream != 0)
                Bass.BASS_StreamFree(stream);
            stream = 0;
        }

        public void Play()
        {
            Bass.BASS_ChannelPlay(stream, false);
        }

        public void Pause()
        {
            Bass.BASS_ChannelPause(stream);
        }

        public long Length
        {
            get
            {
                long bytes = Bass.BASS_ChannelGetLength(stream);
                // A live stream reports a length of -1, which becomes 0 here. A 2 s file at 176400
                // bytes per second, 352800 bytes, gives 2.
                return bytes > 0 ? (long)Bass.BASS_ChannelBytes2Seconds(stream, bytes) : 0;
            }
        }

        public long Seek
        {
            get
            {
                long bytes = SeekBytes;
                // The cast truncates, so 1.9 s reads as 1.
                return bytes > 0 ? (long)Bass.BASS_ChannelBytes2Seconds(stream, bytes) : 0;
            }
            // Seconds are turned into bytes at the stream's rate; a position past the end is
            // refused by BASS_ChannelSetPosition and the position stays where it was.
            set { SeekBytes = Bass.BASS_ChannelSeconds2Bytes(stream, value); }
        }

        public long SeekBytes
        {
            get { return Bass.BASS_ChannelGetPosition(stream); }
            set { Bass.BASS_ChannelSetPosition(stream, value); }
        }

        /// <summary>
        /// 0..100; kept across Open, so a new song plays at the same volume.
        /// </summary>
        public int Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                // The library takes volume in 0..1, so 30 becomes 0.3.
                Bass.BASS_ChannelSetAttribute(stream, BASSAttribute.BASS_ATTRIB_VOL, volume / 100F);
            }
        }

        /// <summary>
        /// The station's name from the stream's ICY tags, or "" when it has none.
        /// </summary>
        public string RadioName
        {
            get
            {
                string[] tags = Bass.BASS_ChannelGetTagsICY(stream);
                if (tags != null)
                {
                    foreach (string tag in tags)
                    {
                        if (tag.StartsWith("icy-name:", StringComparison.OrdinalIgnoreCase))
                            return tag.Substring(9).Trim();
                    }
                }
                return "";
            }
        }

        public string Location
        {
            get { return location; }
        }
    }
}
