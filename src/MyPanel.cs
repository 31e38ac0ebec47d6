/*
 * Paints the background in two passes, so the Padding strip shows as a border in OuterColor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MyPlayer
{
    /// <summary>
    /// Panel whose Padding strip is painted in OuterColor and the rest in BackColor.
    /// </summary>
    public class MyPanel : Panel
    {
        private Color outerColor;

        public Color OuterColor
        {
            get { return outerColor; }
            set
            {
                this.outerColor = value;
                this.Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Brush outerBrush = new SolidBrush(this.outerColor);
            // The whole client area is filled first and the inner display rectangle second; if the
            // order were swapped, the border would cover the inside.
            e.Graphics.FillRectangle(outerBrush, this.ClientRectangle);
            outerBrush.Dispose();
            Brush backBrush = new SolidBrush(this.BackColor);
            e.Graphics.FillRectangle(backBrush, this.DisplayRectangle);
            backBrush.Dispose();
        }
    }
}
