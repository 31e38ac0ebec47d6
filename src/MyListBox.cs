/*
 * A ListBox that intercepts window message 20 and, instead of passing it on, fills only the area
 * below the last item with BackColor; every other message goes to the base control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MyPlayer
{
    public class MyListbox : ListBox
    {
        public MyListbox() : base()
        {
        }

        protected override void WndProc(ref Message m)
        {                                               
            if (m.Msg == 20)
            {
                // With Count 10, TopIndex 4 and ItemHeight 15, itemY is 90; an empty list gives 0,
                // so the whole client area is filled.
                int itemY = this.Items.Count == 0 ? 0 : (this.Items.Count - this.TopIndex) * this.ItemHeight;
        
                if (this.ClientRectangle.Height > itemY)
                {                    
                    Rectangle rect = new Rectangle(this.ClientRectangle.X, itemY, this.ClientRectangle.Width, this.ClientRectangle.Height - itemY);
                    Graphics g = this.CreateGraphics();
                    Brush backBrush = new SolidBrush(this.BackColor);
                    g.FillRectangle(backBrush, rect);
                    backBrush.Dispose();
                    g.Dispose();
                }
            }
            else
            {
                // pass message on to base class WndProc
                base.WndProc(ref m);
            }
        }
    }
}
