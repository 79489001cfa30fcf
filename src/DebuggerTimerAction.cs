/*
 * Runs a callback on a Windows Forms timer, either once or on every tick. The constructor can skip
 * all setup when no debugger is attached. The timer and the action are set only in the
 * constructor, and the tick handler reads both.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Garnelia.Common
{
    public class DebuggerTimerAction
    {
        private readonly Timer _winformTimer;
        
        private readonly Action _actionCode;
        private readonly bool _repeatTick;

        /// <param name="runOnlyWhenDebuggerIsAttached">Isi true jika timer yang diumpankan ini berjalan secara UI & Logika</param>
        public DebuggerTimerAction(Action actionCode, int intervalMiliSecond, bool repeatTick, bool runOnlyWhenDebuggerIsAttached)
        {
            _repeatTick = repeatTick;

            // If debug-only mode is on and no debugger is attached, the timer and action stay
            // null, so nothing ever runs. Interval must be at least 1, or the Timer rejects it.
            if (runOnlyWhenDebuggerIsAttached)
            {
                if (Debugger.IsAttached)
                {
                    _actionCode = actionCode;
                    _winformTimer = new Timer();
                    _winformTimer.Interval = intervalMiliSecond;
                    _winformTimer.Tick += WinformTimer_Tick_Event;

                    _winformTimer.Enabled = true;
                }
            }
            else
            {
                _actionCode = actionCode;
                _winformTimer = new Timer();
                _winformTimer.Interval = intervalMiliSecond;
                _winformTimer.Tick += WinformTimer_Tick_Event;

                _winformTimer.Enabled = true;

            }
            
        }

        private void WinformTimer_Tick_Event(object sender, EventArgs e)
        {
            // Disabling happens before the action runs, so a one-shot timer stays stopped even if
            // the action throws or takes longer than the interval.
            _winformTimer.Enabled = _repeatTick;
            _actionCode.Invoke();
        }

    }
}
