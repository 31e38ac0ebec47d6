// Stand-in for Bass.Net (namespace Un4seen.Bass) and the native BASS audio library, which no
// registry serves. Only the members that MyPlayer's BASSPlayer calls are here. Streams are opened
// and measured for real (TagLibSharp reads a file's format and duration; a URL is opened with
// HttpWebRequest), but the sound device is a plain stand-in: no sound is made, and a playing
// channel's position advances with the clock at the stream's PCM byte rate.
using System;
using System.Collections.Generic;
using System.Net;

namespace Un4seen.Bass
{
    public enum BASSInit
    {
        BASS_DEVICE_DEFAULT = 0
    }

    public enum BASSFlag
    {
        BASS_DEFAULT = 0
    }

    public enum BASSAttribute
    {
        BASS_ATTRIB_VOL = 2
    }

    public delegate void DOWNLOADPROC(IntPtr buffer, int length, IntPtr user);

    public static class Bass
    {
        // PCM byte rate of a stream whose format is not known (a web stream): 44100 Hz, stereo, 16 bit.
        private const int DEFAULT_BYTE_RATE = 44100 * 2 * 2;

        private class Channel
        {
            public long Length = -1;      // bytes; -1 for a live stream
            public int ByteRate = DEFAULT_BYTE_RATE;
            public long Position;         // bytes, as of PlayingSince when playing
            public DateTime PlayingSince;
            public bool Playing;
            public string[] TagsICY;
            public HttpWebResponse Response;

            public long CurrentPosition()
            {
                if (!Playing)
                    return Position;
                long pos = Position + (long)((DateTime.UtcNow - PlayingSince).TotalSeconds * ByteRate);
                return Length >= 0 && pos > Length ? Length : pos;
            }
        }

        private static Dictionary<int, Channel> channels = new Dictionary<int, Channel>();
        private static int nextHandle = 1;

        private static Channel get(int handle)
        {
            Channel c;
            channels.TryGetValue(handle, out c);
            return c;
        }

        private static int add(Channel c)
        {
            channels[nextHandle] = c;
            return nextHandle++;
        }

        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
        {
            return true;
        }

        /// <summary>
        /// Returns 0 when the file cannot be read as audio.
        /// </summary>
        public static int BASS_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
        {
            try
            {
                TagLib.File f = TagLib.File.Create(file);
                Channel c = new Channel();
                c.ByteRate = f.Properties.AudioSampleRate * f.Properties.AudioChannels * 2;
                c.Length = (long)(f.Properties.Duration.TotalSeconds * c.ByteRate);
                f.Dispose();
                if (c.ByteRate <= 0 || c.Length <= 0)
                    return 0;
                return add(c);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Opens the URL and keeps the answer open until the stream is freed; its icy-* headers
        /// are the stream's ICY tags. Returns 0 on an error status or no answer.
        /// </summary>
        public static int BASS_StreamCreateURL(string url, int offset, BASSFlag flags, DOWNLOADPROC proc, IntPtr user)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 10000;
                Channel c = new Channel();
                c.Response = (HttpWebResponse)request.GetResponse();
                List<string> tags = new List<string>();
                foreach (string key in c.Response.Headers.AllKeys)
                {
                    if (key.StartsWith("icy-", StringComparison.OrdinalIgnoreCase))
                        tags.Add(key.ToLowerInvariant() + ":" + c.Response.Headers[key]);
                }
                c.TagsICY = tags.ToArray();
                return add(c);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static bool BASS_StreamFree(int handle)
        {
            Channel c = get(handle);
            if (c == null)
                return false;
            if (c.Response != null)
                c.Response.Close();
            channels.Remove(handle);
            return true;
        }

        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            Channel c = get(handle);
            if (c == null)
                return false;
            c.Position = restart ? 0 : c.CurrentPosition();
            c.PlayingSince = DateTime.UtcNow;
            c.Playing = true;
            return true;
        }

        public static bool BASS_ChannelPause(int handle)
        {
            Channel c = get(handle);
            if (c == null || !c.Playing)
                return false;
            c.Position = c.CurrentPosition();
            c.Playing = false;
            return true;
        }

        public static long BASS_ChannelGetLength(int handle)
        {
            Channel c = get(handle);
            return c == null ? -1 : c.Length;
        }

        public static long BASS_ChannelGetPosition(int handle)
        {
            Channel c = get(handle);
            return c == null ? -1 : c.CurrentPosition();
        }

        /// <summary>
        /// A position outside 0..length is refused.
        /// </summary>
        public static bool BASS_ChannelSetPosition(int handle, long pos)
        {
            Channel c = get(handle);
            if (c == null || pos < 0 || (c.Length >= 0 && pos > c.Length))
                return false;
            c.Position = pos;
            c.PlayingSince = DateTime.UtcNow;
            return true;
        }

        public static double BASS_ChannelBytes2Seconds(int handle, long pos)
        {
            Channel c = get(handle);
            return c == null || pos < 0 ? -1 : (double)pos / c.ByteRate;
        }

        public static long BASS_ChannelSeconds2Bytes(int handle, double pos)
        {
            Channel c = get(handle);
            return c == null || pos < 0 ? -1 : (long)(pos * c.ByteRate);
        }

        /// <summary>
        /// The device makes no sound, so a volume in 0..1 is only taken, not kept.
        /// </summary>
        public static bool BASS_ChannelSetAttribute(int handle, BASSAttribute attrib, float value)
        {
            return get(handle) != null && value >= 0 && value <= 1;
        }

        public static string[] BASS_ChannelGetTagsICY(int handle)
        {
            Channel c = get(handle);
            return c == null ? null : c.TagsICY;
        }
    }
}
