/*
 * Runs an action once, after a delay, on the UI thread through a WinForms timer.
 */
using System.Windows.Forms;
using System;

namespace Garnelia.Common {
    /// <summary>
    /// Hanya Satu Kali Jalan. Not Running Continously    
    /// cara makai : 
    /// TimerRunAction TimerRunAction = new TimerRunAction(KoneksiFirebird_ConnectOpen, 1000);
    /// </summary>
    public class TimerRunAction {
        private readonly Timer _winformTimer;
        private readonly Action _actionCode;

        /// <summary>
        /// The timer starts in the constructor, and Tick fires only on a thread that runs a message
        /// loop.
        /// </summary>
        public TimerRunAction(Action actionCode, Int32 intervalMiliSecond) {
            _actionCode = actionCode;
            
            _winformTimer = new Timer();
            _winformTimer.Interval = intervalMiliSecond;
            _winformTimer.Tick += new EventHandler(WinformTimer_Tick_Event);
            _winformTimer.Enabled = true;
        }

        private void WinformTimer_Tick_Event(object sender, EventArgs e) {
            // The timer is disabled before the action runs so it fires only once; if the action
            // throws, the timer stays off.
            _winformTimer.Enabled = false;
            _actionCode();
        }

    }
}
