using System.ComponentModel;
using System.Threading;
using System;

namespace Garnelia.Common {
    /// <summary>
    /// 
    /// cara pake : 
    ///     AsyncWorker AcakWorker = new AsyncWorker(run_AuditInventoryBarang);
    ///     AcakWorker.RunAsync(); 
    /// </summary>
    public class AsyncWorker { 
        /// <summary>
        /// One worker runs the action and the other only sleeps between runs, so the wait never
        /// blocks the UI thread.
        /// </summary>
        private readonly BackgroundWorker   _backgroundWorkerRunVoid;
        private readonly BackgroundWorker   _backgroundWorkerRepeateInterval;
        
        public delegate void AsyncWorkerCompletePointer(object sender);
        public event AsyncWorkerCompletePointer AsyncWorkerComplete;

        private bool _runRepeate;
        private int _repeateInterval;

        private readonly Action _methodTanpaUICodeToBeRun;

        public AsyncWorker(Action methodTanpaUICodeToBeRun) {

            _methodTanpaUICodeToBeRun = methodTanpaUICodeToBeRun;


            _backgroundWorkerRunVoid                    = new BackgroundWorker();
            _backgroundWorkerRunVoid.DoWork             += new DoWorkEventHandler(backgroundWorkerRunVoid_DoWork_Event);
            _backgroundWorkerRunVoid.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerRunVoid_RunWorkerCompleted_Event);

            _backgroundWorkerRepeateInterval = new BackgroundWorker();
            _backgroundWorkerRepeateInterval.DoWork += new DoWorkEventHandler(backgroundWorkerRepeateInterval_DoWork_Event);
            _backgroundWorkerRepeateInterval.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerRepeateInterval_RunWorkerCompleted_Event);
        }

        public void RunAsync(bool runRepeate = false, int repeateInterval = 0) {
            _runRepeate = runRepeate;
            _repeateInterval = repeateInterval;
            // A call while a run is in progress starts nothing, but it still overwrites the repeat
            // settings. RunAsync(false) therefore stops the cycle after the current run.
            if(!_backgroundWorkerRunVoid.IsBusy) _backgroundWorkerRunVoid.RunWorkerAsync();
        }

        private void backgroundWorkerRunVoid_DoWork_Event(object sender, DoWorkEventArgs e) {

            // This runs on a thread-pool thread, so the action must not touch controls. An
            // exception ends up in e.Error and is thrown again when the run completes.
            _methodTanpaUICodeToBeRun.Invoke();
        }

        private void backgroundWorkerRunVoid_RunWorkerCompleted_Event(object sender, RunWorkerCompletedEventArgs e) {
            // A failed run is neither reported as complete nor repeated; its error is thrown on
            // the thread that started the worker.
            if(e.Error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.Error).Throw();
            /// cara raise event : http://msdn.microsoft.com/en-us/library/w369ty8x.aspx
            if(AsyncWorkerComplete != null) AsyncWorkerComplete(this);

            // The cycle continues until _runRepeate is cleared by a later RunAsync(false).
            if(_runRepeate) {
                if(!_backgroundWorkerRepeateInterval.IsBusy) _backgroundWorkerRepeateInterval.RunWorkerAsync();
            }
        }

        private void backgroundWorkerRepeateInterval_DoWork_Event(object sender, DoWorkEventArgs e) {
            // The interval is in milliseconds; 0 restarts the action right away.
            Thread.Sleep(_repeateInterval);
        }

        private void backgroundWorkerRepeateInterval_RunWorkerCompleted_Event(object sender, RunWorkerCompletedEventArgs e) {
            if(!_backgroundWorkerRunVoid.IsBusy) _backgroundWorkerRunVoid.RunWorkerAsync();
        }
    }
}
