/*
 * Provides flat, text-only controls whose foreground color tracks the mouse: MyFlatControl
 * switches ForeColor among a normal, a hover and a pressed color as the mouse enters, leaves,
 * presses and releases. MyControlButton sizes itself to its label and paints that text in the
 * current ForeColor. Changing the hover or pressed color takes effect on the next mouse event,
 * while NormalColor also applies at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyPlayer
{
    public class MyFlatControl : UserControl
    {
        protected Color mouseOverForeColor;
        protected Color mouseDownForeColor;
        protected Color foreColor;
        protected Color controlBackColor;

        public Color MouseOverForeColor
        {
            get { return mouseOverForeColor; }
            set { this.mouseOverForeColor = value; }
        }

        public Color MouseDownForeColor
        {
            get { return mouseDownForeColor; }
            set { this.mouseDownForeColor = value; }
        }

        public Color NormalColor
        {
            get { return foreColor; }
            set { this.ForeColor = foreColor = value; }
        }

        public Color ControlBackColor
        {
            get { return controlBackColor; }
            set { controlBackColor = value; }
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            this.ForeColor = this.mouseDownForeColor;
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            this.ForeColor = this.mouseOverForeColor;
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            this.ForeColor = this.foreColor;
        }

        /// <summary>
        /// Releasing inside the bounds returns to the hover color; dragging out before releasing
        /// restores the normal color.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs mevent)
        {
            if (this.ClientRectangle.Contains(mevent.Location))
            {
                this.ForeColor = this.mouseOverForeColor;
            }
            else
            {
                this.ForeColor = this.foreColor;
            }
        }
    }

    public class MyControlButton : MyFlatControl
    {
        private string text;

        public MyControlButton()
            : base() { }

        /// <summary>
        /// Setting the label measures the text with the current Font and resizes to fit plus 3 px
        /// width and 5 px height: a 40.7 x 15.2 measurement gives 43 x 20, since the casts
        /// truncate.
        /// </summary>
        public string Label
        {
            get { return text; }
            set
            {
                this.text = value;
                Graphics g = this.CreateGraphics();
                SizeF sz = g.MeasureString(text, this.Font);
                this.Size = new Size((int)sz.Width + 3, (int)sz.Height + 5);
                g.Dispose();
                this.Invalidate();
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Brush fontBrush = new SolidBrush(this.ForeColor);
            // Text is drawn from the top-left corner, so the padding added in Label ends up to the
            // right and below.
            e.Graphics.DrawString(text, this.Font, fontBrush, 0, 0);
            fontBrush.Dispose();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            // Reassigning the label to itself reruns the measuring and resizing, so a changed Font
            // is refitted on the next layout pass.
            Label = Label;
        }
    }//class
}
