/*
 * Translucent panel that shows one message label centred inside it. The label gets 20 pixels of
 * padding in each dimension around its text. It is centred again whenever the panel lays out or
 * the label's size changes. A flag stops the resizing from re-entering itself through the label's
 * SizeChanged event.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace Garnelia.Common {

    public class PanelTransparentWithMessage : PanelTransparent {

        private readonly Label labelPesan;
        private bool InProgressSetLokasiDanUkuran = false;

        /// <summary>
        /// Write-only; setting the text resizes the label, which triggers centring again through
        /// SizeChanged.
        /// </summary>
        public string Pesan { 
            set {
                labelPesan.Text = value;
            }
        }

        public PanelTransparentWithMessage(Color panelTransparentColor, int opacity) : base(panelTransparentColor, opacity) {
            labelPesan             = new Label();
            labelPesan.AutoSize    = true;
            labelPesan.BackColor   = Color.CadetBlue;
            labelPesan.Font        = new Font("Microsoft Sans Serif", 11.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            labelPesan.ForeColor   = Color.WhiteSmoke;
            this.Controls.Add(labelPesan);

            Layout              += new LayoutEventHandler(PanelTransparentWithMessage_Layout_Event);
            labelPesan.SizeChanged += new EventHandler(labelPesan_SizeChanged_Event);
        }

        #region Atur Lokasi dan Ukuran

        void PanelTransparentWithMessage_Layout_Event(object sender, LayoutEventArgs e) {
            SetLokasiDanUkuran();
        }

	

        void labelPesan_SizeChanged_Event(object sender, EventArgs e) {
            SetLokasiDanUkuran();
        }

        private void SetLokasiDanUkuran() {
            if(InProgressSetLokasiDanUkuran) return;
            InProgressSetLokasiDanUkuran = true;

            // Turning AutoSize on briefly measures the natural size of the text; it is then turned
            // off so the padded size stays.
            labelPesan.AutoSize         = true;
            Int32 widthLabelNormal = labelPesan.Width;
            Int32 heightLabelNormal = labelPesan.Height;

            labelPesan.AutoSize         = false;  
            labelPesan.TextAlign       = System.Drawing.ContentAlignment.MiddleCenter;

            labelPesan.Width = widthLabelNormal + 20;
            labelPesan.Height = heightLabelNormal + 20;

            // The parent is this panel. With a panel 400 wide and a label 120 wide, Left = (400 -
            // 120) / 2 = 140; a label larger than the panel gets a negative offset.
            labelPesan.Left = (labelPesan.Parent.Width - labelPesan.Width) / 2;
            labelPesan.Top = (labelPesan.Parent.Height - labelPesan.Height) / 2;

            InProgressSetLokasiDanUkuran = false;
        }

        #endregion

    }

}
