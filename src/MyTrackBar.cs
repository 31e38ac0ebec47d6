/*
 * Draws a flat fill bar and turns pointer presses and left-button drags into values. barRectangle
 * gives the area inside Padding, and both painting and pointer mapping use it, so the drawn fill
 * and the value picked by a click agree.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyPlayer
{
    /// <summary>
    /// Flat bar showing Value as a share of MaxValue in ForeColor over ControlBackColor, inside the
    /// control's Padding. A press or drag sets Value from the pointer and raises ValueChanged;
    /// setting Value from code raises nothing.
    /// </summary>
    public class MyTrackBar : MyFlatControl
    {
        public delegate void ValueChangedFunc(int value);
        public event ValueChangedFunc ValueChanged;

        private int maxValue;
        private int value;

        public int MaxValue
        {
            get { return maxValue; }
            set
            {
                this.maxValue = value;
                // Setting Value again clamps the current value to the new maximum: a value of 80
                // becomes 50 when MaxValue is set to 50.
                Value = this.value;
            }
        }

        /// <summary>
        /// Clamped to 0..MaxValue, so MaxValue 0 draws an empty bar.
        /// </summary>
        public int Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(0, Math.Min(value, maxValue));
                this.Invalidate();
            }
        }

        private Rectangle barRectangle()
        {
            Rectangle bar = this.ClientRectangle;
            bar.X += this.Padding.Left;
            bar.Y += this.Padding.Top;
            bar.Width -= this.Padding.Horizontal;
            bar.Height -= this.Padding.Vertical;
            return bar;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bar = barRectangle();
            Brush backBrush = new SolidBrush(this.controlBackColor);
            e.Graphics.FillRectangle(backBrush, bar);
            backBrush.Dispose();
            if (maxValue > 0)
            {
                // The long cast keeps width times value from overflowing. Width 200, value 30 and
                // max 120 fill 50 pixels.
                bar.Width = (int)((long)bar.Width * value / maxValue);
                Brush foreBrush = new SolidBrush(this.ForeColor);
                e.Graphics.FillRectangle(foreBrush, bar);
                foreBrush.Dispose();
            }
        }

        private void setFromPointer(int x)
        {
            Rectangle bar = barRectangle();
            // When Padding leaves no width, the division below would be by zero, so the press is
            // ignored.
            if (bar.Width <= 0)
                return;
            // With bar.X 4, width 200 and max 100, x 104 gives 50. A point left of the bar gives a
            // negative value and a point right of it exceeds the max; Value clamps both, and
            // ValueChanged receives the clamped value.
            Value = (int)((long)(x - bar.X) * maxValue / bar.Width);
            if (ValueChanged != null)
                ValueChanged(this.value);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            setFromPointer(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A move counts only while the left button is held, so hovering changes nothing; a
            // press reacts to any button.
            if (e.Button == MouseButtons.Left)
                setFromPointer(e.X);
        }
    }
}
