/*
 * Holds a color theme as XML-serializable hex strings, one property per color plus an author and a
 * font name, and loads it from a themes folder under MainForm.EXE_PATH. Load deserializes name.xml
 * through XmlSerializer, which creates a Theme with the field defaults below and then sets only
 * the elements present in the file; any failure yields a default Theme instead. Color2String and
 * String2Color convert between Color values and the stored RGB hex text, dropping alpha on the way
 * out and forcing full opacity on the way back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace MyPlayer
{
    /// <summary>
    /// XmlRoot fixes the root element name; each public read-write property becomes a child element
    /// named exactly as the property.
    /// </summary>
    [XmlRoot("Theme")]
    public class Theme
    {
        /// <summary>
        /// Author and font name are plain strings; like every default here, they survive when a
        /// file omits the element.
        /// </summary>
        private string author = "Jordan Sample";
        private string fontName = "Lucida Sans Unicode";
        /// <summary>
        /// Each color default is precomputed with Color2String: White gives FFFFFF and AliceBlue
        /// gives F0F8FF, while Black gives just 0 because the hex format does not pad.
        /// </summary>
        private string bgColor = Color2String(Color.White);
        private string rowColor = Color2String(Color.AliceBlue);
        private string rowAltColor = Color2String(Color.White);
        private string rowLastColor = Color2String(Color.Black);

        /// <summary>
        /// LightPink stores as FFB6C1 and LightCoral as F08080.
        /// </summary>
        private string rowPlayingColor = Color2String(Color.LightPink);
        private string rowPlayingProgressColor = Color2String(Color.LightCoral);
        private string rowFocusedColor = Color2String(Color.Gainsboro);
        private string textColor = Color2String(Color.Black);
        private string textFocusedColor = Color2String(Color.Black);
        private string textPlayingColor = Color2String(Color.Black);
        private string timeColor = Color2String(Color.Black);

        /// <summary>
        /// Gray stores as 808080.
        /// </summary>
        private string numTextColor = Color2String(Color.Gray);
        private string numTextFocusedColor = Color2String(Color.Gray);
        private string numTextPlayingColor = Color2String(Color.Gray);

        private string webTextColor = Color2String(Color.Black);
        private string webTextFocusedColor = Color2String(Color.Black);
        private string webTextPlayingColor = Color2String(Color.Black);

        /// <summary>
        /// Both queue colors default to the same value, 90EE90.
        /// </summary>
        private string queueTextColor = Color2String(Color.LightGreen);
        private string queueBgColor = Color2String(Color.LightGreen);

        /// <summary>
        /// WhiteSmoke stores as F5F5F5.
        /// </summary>
        private string rowBorderColor = Color2String(Color.WhiteSmoke);

        private string searchBoxTextColor = Color2String(Color.Black);
        private string searchBoxBgColor = Color2String(Color.White);
        /// <summary>
        /// LightGray stores as D3D3D3.
        /// </summary>
        private string searchBorderColor = Color2String(Color.LightGray);

        private string renameBoxTextColor = Color2String(Color.Black);
        private string renameBoxBgColor = Color2String(Color.White);

        /// <summary>
        /// Gainsboro stores as DCDCDC and Silver as C0C0C0.
        /// </summary>
        private string controlsBoxBgColor = Color2String(Color.Gainsboro);
        private string controlsBoxTextColor = Color2String(Color.Black);
        private string controlsColor = Color2String(Color.Black);
        private string controlsBgColor = Color2String(Color.White);
        private string controlsHoverColor = Color2String(Color.Gray);
        private string controlsClickColor = Color2String(Color.Silver);

        /// <summary>
        /// Built once, when Theme's static fields initialize, from MainForm.EXE_PATH plus the
        /// platform directory separator; later changes to EXE_PATH are not picked up, though the
        /// field itself can be reassigned.
        /// </summary>
        public static string THEMES_PATH = MainForm.EXE_PATH + "themes" + Path.DirectorySeparatorChar;

        /// <summary>
        /// Masks away the alpha byte and formats the rest as uppercase hex without leading zeros:
        /// Color.Navy (0xFF000080) yields 80, and a half-transparent red loses its transparency.
        /// </summary>
        public static string Color2String(Color color)
        {
            return (color.ToArgb() & 0x00FFFFFF).ToString("X");
        }

        /// <summary>
        /// Parses hex and ORs in 0xFF000000 so the result is opaque, overriding any alpha written
        /// in the text: "80" becomes 0xFF000080, navy. Empty, null, non-hex or longer-than-32-bit
        /// input returns Black.
        /// </summary>
        public static Color String2Color(string color)
        {
            try
            {
                UInt32 argb = UInt32.Parse(color, System.Globalization.NumberStyles.HexNumber);
                return Color.FromArgb((Int32)(argb | 0xFF000000));
            }
            catch (Exception)
            {
                return Color.Black;
            }
        }

        /// <summary>
        /// The name is joined without checks, so Load("dark") reads THEMES_PATH + "dark.xml". A
        /// missing file or malformed XML returns a fresh default Theme, so the result does not show
        /// whether loading failed.
        /// </summary>
        public static Theme Load(string name)
        {
            string file = THEMES_PATH + name + ".xml";
            try
            {
                XmlSerializer s = new XmlSerializer(typeof(Theme));
                // The using block closes the reader even when Deserialize throws.
                using (TextReader r = new StreamReader(file))
                    return (Theme)s.Deserialize(r);
            }
            catch (Exception)
            {
                return new Theme();
            }
        }

        public string Author
        {
            get { return this.author; }
            set { this.author = value; }
        }

        public string FontName
        {
            get { return this.fontName; }
            set { this.fontName = value; }
        }

        /// <summary>
        /// Setters store any string; a bad value surfaces only if converted with String2Color,
        /// which turns it into Black.
        /// </summary>
        public string BackgroundColor
        {
            get { return this.bgColor; }
            set { this.bgColor = value; }
        }

        public string RowColor
        {
            get { return this.rowColor; }
            set { this.rowColor = value; }
        }

        public string RowAltColor
        {
            get { return this.rowAltColor; }
            set { this.rowAltColor = value; }
        }

        public string RowFocusedColor
        {
            get { return this.rowFocusedColor; }
            set { this.rowFocusedColor = value; }
        }

        public string RowPlayingColor
        {
            get { return this.rowPlayingColor; }
            set { this.rowPlayingColor = value; }
        }

        public string RowPlayingProgressColor
        {
            get { return this.rowPlayingProgressColor; }
            set { this.rowPlayingProgressColor = value; }
        }

        public string TextColor
        {
            get { return this.textColor; }
            set { this.textColor = value; }
        }

        /// <summary>
        /// Property and field names differ here and in TimeTextColor and RowLastBorderColor; the
        /// XML uses the property name.
        /// </summary>
        public string TextColorFocused
        {
            get { return this.textFocusedColor; }
            set { this.textFocusedColor = value; }
        }

        public string TextColorPlaying
        {
            get { return this.textPlayingColor; }
            set { this.textPlayingColor = value; }
        }

        public string NumTextColor
        {
            get { return this.numTextColor; }
            set { this.numTextColor = value; }
        }

        public string NumTextFocusedColor
        {
            get { return this.numTextFocusedColor; }
            set { this.numTextFocusedColor = value; }
        }

        public string NumTextPlayingColor
        {
            get { return this.numTextPlayingColor; }
            set { this.numTextPlayingColor = value; }
        }

        /// <summary>
        /// Backed by timeColor, so a file's TimeTextColor element sets it.
        /// </summary>
        public string TimeTextColor
        {
            get { return this.timeColor; }
            set { this.timeColor = value; }
        }

        public string WebTextColor
        {
            get { return this.webTextColor; }
            set { this.webTextColor = value; }
        }

        public string WebTextFocusedColor
        {
            get { return this.webTextFocusedColor; }
            set { this.webTextFocusedColor = value; }
        }

        public string WebTextPlayingColor
        {
            get { return this.webTextPlayingColor; }
            set { this.webTextPlayingColor = value; }
        }

        /// <summary>
        /// The RowLastBorderColor element fills rowLastColor, whose default is Black, stored as 0.
        /// </summary>
        public string RowLastBorderColor
        {
            get { return this.rowLastColor; }
            set { this.rowLastColor = value; }
        }

        public string QueueTextColor
        {
            get { return this.queueTextColor; }
            set { this.queueTextColor = value; }
        }

        public string QueueBgColor
        {
            get { return this.queueBgColor; }
            set { this.queueBgColor = value; }
        }

        public string RowBorderColor
        {
            get { return this.rowBorderColor; }
            set { this.rowBorderColor = value; }
        }

        public string RenameBoxTextColor
        {
            get { return this.renameBoxTextColor; }
            set { this.renameBoxTextColor = value; }
        }

        public string RenameBoxBgColor
        {
            get { return this.renameBoxBgColor; }
            set { this.renameBoxBgColor = value; }
        }

        /// <summary>
        /// These three element names keep the Serach spelling; renaming a property would make
        /// existing files' values be ignored and the default used.
        /// </summary>
        public string SerachBoxTextColor
        {
            get { return this.searchBoxTextColor; }
            set { this.searchBoxTextColor = value; }
        }

        public string SerachBoxBgColor
        {
            get { return this.searchBoxBgColor; }
            set { this.searchBoxBgColor = value; }
        }

        public string SerachBoxBorderColor
        {
            get { return this.searchBorderColor; }
            set { this.searchBorderColor = value; }
        }

        /// <summary>
        /// ControlsBoxBgColor and ControlsBgColor are separate settings with different defaults,
        /// DCDCDC and FFFFFF.
        /// </summary>
        public string ControlsBoxBgColor
        {
            get { return this.controlsBoxBgColor; }
            set { this.controlsBoxBgColor = value; }
        }

        public string ControlsBoxTextColor
        {
            get { return this.controlsBoxTextColor; }
            set { this.controlsBoxTextColor = value; }
        }

        public string ControlsColor
        {
            get { return this.controlsColor; }
            set { this.controlsColor = value; }
        }

        public string ControlsBgColor
        {
            get { return this.controlsBgColor; }
            set { this.controlsBgColor = value; }
        }

        public string ControlsHoverColor
        {
            get { return this.controlsHoverColor; }
            set { this.controlsHoverColor = value; }
        }

        /// <summary>
        /// A new setting needs both a public getter and setter like these, or XmlSerializer will
        /// not read it from theme files.
        /// </summary>
        public string ControlsClickColor
        {
            get { return this.controlsClickColor; }
            set { this.controlsClickColor = value; }
        }

    }
}
