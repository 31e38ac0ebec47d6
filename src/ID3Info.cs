/*
 * Reads an ID3 version 1 tag from the last 128 bytes of an audio file and wraps its title, artist,
 * album and year in an ID3Info whose fields are set only by the constructor. ExtractID3 opens the
 * file, checks the three-byte "TAG" marker, then reads the fixed-width fields in order, decoding
 * each as ASCII; the getters and ToString only expose what it stored.
 */
using System;
using System.Text;
using System.IO;

namespace MyPlayer
{
    class ID3Info
    {
        private string title = "";
        private string artist = "";
        private string album = "";
        private string year = "";
        
        /// <summary>
        /// Stores the values as given; ExtractID3 passes empty strings for any field it could not
        /// read.
        /// </summary>
        public ID3Info(string title, string artist, string album, string year)
        {
            this.title = title;
            this.artist = artist;
            this.album = album;
            this.year = year;
        }
        
        /// <summary>
        /// Opens the file read-only and returns a tag whose unread fields are empty; a file without
        /// the marker gives four empty fields. Errors from opening the file reach the caller.
        /// </summary>
        public static ID3Info ExtractID3(string path)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            // A file shorter than 128 bytes makes this seek throw, because it would land before
            // the start of the stream; the file is closed before the error is passed on.
            try
            {
                fs.Seek(-128, SeekOrigin.End);
            }
            catch (Exception)
            {
                fs.Close();
                throw;
            }
            // One 30-byte buffer is reused for every field; the year read fills only its first 4
            // bytes, so only those are decoded.
            byte[] tag = new Byte[30];
            // The tag begins 128 bytes before the end: for a 1000-byte file the marker sits at
            // bytes 872-874, title 875-904, artist 905-934, album 935-964 and year 965-968.
            int length = fs.Read(tag, 0, 3);
            if (length != 3 || !Encoding.ASCII.GetString(tag, 0, 3).Equals("TAG"))
            {
                fs.Close();
                return new ID3Info("", "", "", "");
            }
            // A short read ends parsing early; fields read so far are kept and the rest stay
            // empty.
            length = fs.Read(tag, 0, 30);
            if (length != 30)
            {
                fs.Close();
                return new ID3Info("", "", "", "");
            }
            // Trim removes only NUL padding at both ends; spaces used as padding remain.
            String title = Encoding.ASCII.GetString(tag).Trim(new char[] { '\0' });
            length = fs.Read(tag, 0, 30);
            if (length != 30)
            {
                fs.Close();
                return new ID3Info(title, "", "", "");
            }
            String artist = Encoding.ASCII.GetString(tag).Trim(new char[] { '\0' });
            length = fs.Read(tag, 0, 30);
            if (length != 30)
            {
                fs.Close();
                return new ID3Info(title, artist, "", "");
            }
            String album = Encoding.ASCII.GetString(tag).Trim(new char[] { '\0' });
            length = fs.Read(tag, 0, 4);
            if (length != 4)
            {
                fs.Close();
                return new ID3Info(title, artist, album, "");
            }
            string year = Encoding.ASCII.GetString(tag, 0, 4).Trim(new char[] { '\0' });
            fs.Close();
            return new ID3Info(title, artist, album, year);
        }

        #region Properties
        public string Title { get { return title; } }

        public string Artist { get { return artist; } }

        public string Album { get { return album; } }

        public string Year { get { return year; } }
        #endregion

        /// <summary>
        /// Joins the four fields on separate lines using '\n' breaks.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Song: {0}\nArtist: {1}\nAlbum: {2}\nYear: {3}", title, artist, album, year);
        }
    }
}
