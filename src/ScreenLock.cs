using System.Windows.Forms;
using System.Drawing;
using System;

namespace Garnelia.Common {

    /// <summary>
    /// Locks a form by docking a translucent message panel over the whole client area and keeping
    /// it in front with focus.
    /// </summary>
    public class ScreenLock {

        private readonly PanelTransparentWithMessage panelTransparentWithMessage;
        private readonly Timer timerBukaKunci;
        private readonly Form formTobeLocked;
        private bool InProgressPaintEvent;

        public ScreenLock(Form formTobeLocked, Color? panelColor = null, Int32 opacity = 50) {
            this.formTobeLocked             = formTobeLocked;
            this.formTobeLocked.Paint += new PaintEventHandler(formTobeLocked_Paint_Event);

            /// cara pake Nullable type
            /// msdn.microsoft.com/en-us/library/ms950850.aspx#nonull_amane_topic16
            Color usedColor = panelColor ?? Color.Gray;
            panelTransparentWithMessage     = new PanelTransparentWithMessage(usedColor, opacity);
            this.panelTransparentWithMessage.Visible = false; /// karena saat forum sedang tidak di-Lock, maka jangan sampai Panel tsb terlihat.
            this.panelTransparentWithMessage.Dock    = DockStyle.Fill;
            this.panelTransparentWithMessage.LostFocus += new System.EventHandler(this.panelTransparentWithMessage_LostFocus_Event);

            timerBukaKunci                  = new Timer();
            timerBukaKunci.Enabled          = false;
            // With autoClose, this tick unlocks the form about 100 ms after Kunci.
            timerBukaKunci.Interval         = 100; /// dlm satuan ms
            timerBukaKunci.Tick += new System.EventHandler(this.timerBukaKunci_Tick_Event);
        }

        private void formTobeLocked_Paint_Event(object sender, PaintEventArgs e) {
            /// jika kode berikut ada di frmX_Paint seperti berikut :
            /// ===
            /// if(_PanelTransparentWithMessage.Visibility==true) _PanelTransparentWithMessage.BringToFront()
            /// ===
            /// maka terjadi recursive call !!! sehingga StackOverflow terjadi
            /// OLEH KARENA ITU HARUS DI-EXIT-SUB SAAT Hal.PanelTransparentWithMessage.Visibility==true.

            if(true == InProgressPaintEvent) return;
            // Refresh repaints at once and raises Paint again inside this handler. The flag is
            // still set then, so the nested call returns at once.
            InProgressPaintEvent = true;

            panelTransparentWithMessage.BringToFront();
            panelTransparentWithMessage.Focus();
            formTobeLocked.Refresh();

            InProgressPaintEvent = false;
        }

        /// <summary>
        /// Taking the focus back keeps keyboard input away from the form's own controls while the
        /// panel is shown.
        /// </summary>
        private void panelTransparentWithMessage_LostFocus_Event(object sender, System.EventArgs e) {
            panelTransparentWithMessage.BringToFront();
            panelTransparentWithMessage.Focus();
            formTobeLocked.Refresh();
        } // panelTransparentWithMessage_LostFocus_Event

        public void Kunci(string pesan, bool autoClose = true) {
            panelTransparentWithMessage.Pesan = pesan;

            formTobeLocked.Controls.Add(panelTransparentWithMessage);  /// agar wajib pengisi line kode itu di formMain : InitializeComponent();
            // The panel is added before BringToFront because z-order applies only within the
            // parent's collection.
            panelTransparentWithMessage.BringToFront();
            panelTransparentWithMessage.Visible = true;
            panelTransparentWithMessage.Focus(); /// agar forum becoming-inactive-situation tidak terjadi di moment proses backup berjalan
            // DoEvents lets the overlay paint before the caller goes on with long work on the UI
            // thread.
            Application.DoEvents();

            if(autoClose) {
                /// membuka kunci secara otomatis akan dilakukan oleh timerBukaKunci
                timerBukaKunci.Enabled = true;
            }
        }

        private void timerBukaKunci_Tick_Event(object sender, System.EventArgs e) {
            BukaKunci();
        } // timerBukaKunci_Tick_Event

        public void BukaKunci() {
            // The timer is stopped first so it does not tick again. This method can also be called
            // directly when Kunci was given autoClose false.
            timerBukaKunci.Enabled              = false;
            formTobeLocked.Controls.Remove(panelTransparentWithMessage);
            panelTransparentWithMessage.Visible = false;
        }

    }

    public static class PublicScreenLock {

	    /// <summary>
	    /// Stays null until the application assigns it.
	    /// </summary>
	    public static ScreenLock ScreenLockFormMain { get; set; }
	
    }
}
