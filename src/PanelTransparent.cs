/*
 * Panel that paints its background colour at a chosen opacity over whatever lies behind it. It
 * asks Windows for an extra extended window style and turns off the normal background erase.
 * Opacity is a percentage that is turned into an alpha value on each paint.
 */
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System;

namespace Garnelia.Common {

    public class PanelTransparent : Panel {
	
        private int opacity;
        private int alpha;
        private bool drag = false;
  
        #region ctor

        public PanelTransparent(Color panelTransparentColor, int opacity) {
            BackColor = panelTransparentColor;
            this.opacity = opacity;

            // Opaque stops the control from painting its own background, so only the translucent
            // fill in OnPaint covers what is behind it.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Opaque, true);
        }

        #endregion ctor

        #region override

        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                // Adds an extended style flag to the creation parameters; these are read only when
                // the window handle is created.
                cp.ExStyle = cp.ExStyle | 32;
                return cp;
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            Graphics g = e.Graphics;

            Rectangle Rec = new Rectangle(0, 0, Width - 1, Height - 1);


            Color clr = Parent.BackColor;
            Brush brush = null;
            // Opacity is a percentage: 50 gives 50 * 255 / 100 = 127 with integer division; values
            // above 100 give alpha over 255, which Color.FromArgb rejects.
            alpha = opacity * 255 / 100;


            if (drag) {
                Color Color2 = new Color();
                if (BackColor != Color.Transparent) {
                    int Red = (BackColor.R * alpha / 255) + (clr.R * (255 - alpha) / 255);
                    int Green = (BackColor.G * alpha / 255) + (clr.G * (255 - alpha) / 255);
                    int Blue = (BackColor.B * alpha / 255) + (clr.B * (255 - alpha) / 255);
                    Color2 = Color.FromArgb(Red, Green, Blue);
                }
                else {
                    Color2 = clr;
                }

                alpha = 255;
                brush = new SolidBrush(Color.FromArgb(alpha, Color2));
            }
            else {
                brush = new SolidBrush(Color.FromArgb(alpha, BackColor));
            }
            // With a transparent BackColor nothing is filled, so the area stays fully see-through.
            if ((BackColor != Color.Transparent) | drag) {
                g.FillRectangle(brush, Rec);
            }
            brush.Dispose();

            base.OnPaint(e);
        }

        protected override void OnBackColorChanged(System.EventArgs e) {
            if ((Parent != null)) {
                // Invalidating the parent's area under the panel, including child controls, makes
                // the parent repaint behind it so the new colour blends over fresh content.
                Parent.Invalidate(this.Bounds, true);
            }
            base.OnBackColorChanged(e);
        }

        protected override void OnParentBackColorChanged(System.EventArgs e) {
            // Repaints itself whenever the parent's background colour changes.
            this.Invalidate();
            base.OnParentBackColorChanged(e);
        }

        #endregion override

    }

}
