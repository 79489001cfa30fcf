/*
 * Runs WinForms helpers on the test thread, using Pompa to let timers, posted callbacks and
 * painting run while waiting: YNull's two-way link to a CheckBox, AsyncWorker in repeat and stop
 * modes, timed actions, barcode detection from keystrokes, and ScreenLock's overlay panel.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Garnelia.Common;
using Xunit;

namespace Garnelia.Common.Tests
{
    public class WinFormsTests
    {
        // Pumps the message loop until the condition holds or the time runs out.
        private static void Pompa(Func<bool> sampai, int milidetik)
        {
            var sw = Stopwatch.StartNew();
            while (!sampai() && sw.ElapsedMilliseconds < milidetik)
            {
                Application.DoEvents();
                // The short sleep keeps the loop from spinning while messages are still handled
                // often.
                Thread.Sleep(5);
            }
        }

        [Fact]
        public void YNullCheckBox_FollowsBothWaysAndSurvivesABadValue()
        {
            var kotak = new CheckBox();
            var ynull = new YNull(kotak);
            // "Y" checks the box and null unchecks it; any other value such as "N" throws, and the
            // box still drives Nilai afterwards.
            ynull.Nilai = "Y";
            Assert.True(kotak.Checked);
            ynull.Nilai = null;
            Assert.False(kotak.Checked);

            Assert.Throws<ApplicationException>(() => ynull.Nilai = "N");
            kotak.Checked = true;
            Assert.Equal("Y", ynull.Nilai);
            kotak.Checked = false;
            Assert.Null(ynull.Nilai);
        }

        [Fact]
        public void BackgroundWork_OffTheUIThreadRepeatingUntilStopped()
        {
            int threadUI = Thread.CurrentThread.ManagedThreadId, threadAksi = threadUI;
            int jalan = 0, selesai = 0;
            // The action records its thread so the test can show it ran off the test thread.
            var worker = new AsyncWorker(() => { threadAksi = Thread.CurrentThread.ManagedThreadId; Interlocked.Increment(ref jalan); });
            worker.AsyncWorkerComplete += pengirim => Interlocked.Increment(ref selesai);

            // Repeats every 10 ms; at least three completions are awaited while pumping.
            worker.RunAsync(true, 10);
            Pompa(() => selesai >= 3, 5000);
            Assert.True(selesai >= 3);
            Assert.NotEqual(threadUI, threadAksi);

            // RunAsync(false) stops repeating; after a settling pause, the run count must not grow
            // over a further 300 ms.
            worker.RunAsync(false);
            Pompa(() => false, 300);
            int setelahBerhenti = jalan;
            Pompa(() => false, 300);
            Assert.Equal(setelahBerhenti, jalan);

            // A failing action is neither reported as complete nor run again. Its error is thrown
            // on the UI thread, where Mono's message loop drops it.
            int gagal = 0, gagalSelesai = 0;
            var gagalWorker = new AsyncWorker(() => { Interlocked.Increment(ref gagal); throw new InvalidOperationException("rusak"); });
            gagalWorker.AsyncWorkerComplete += pengirim => Interlocked.Increment(ref gagalSelesai);
            // A WinForms synchronization context is installed for this part only and the previous
            // one restored in finally.
            var konteks = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                gagalWorker.RunAsync(true, 10);
                Pompa(() => false, 500);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(konteks);
            }
            Assert.Equal(0, gagalSelesai);
            Assert.Equal(1, gagal);
        }

        [Fact]
        public void TimedActions_OneShotRepeatAndDebuggerOnly()
        {
            int sekali = 0, ulang = 0, debugger = 0;
            // Expected: the TimerRunAction fires once, the repeating DebuggerTimerAction with
            // false last argument fires again and again, the non-repeating one adds 10 once, and
            // the one with true last argument never runs here.
            var timerSekali = new TimerRunAction(() => sekali++, 20);
            var timerUlang = new DebuggerTimerAction(() => ulang++, 20, true, false);
            var timerSekaliLagi = new DebuggerTimerAction(() => debugger += 10, 20, false, false);
            var timerDebugger = new DebuggerTimerAction(() => debugger++, 20, true, true);

            Pompa(() => ulang >= 3, 3000);
            Pompa(() => false, 200);
            Assert.Equal(1, sekali);
            Assert.True(ulang >= 3);
            Assert.Equal(10, debugger);
            // Keeps all four timers reachable until this point so garbage collection cannot stop
            // them early.
            GC.KeepAlive(new object[] { timerSekali, timerUlang, timerSekaliLagi, timerDebugger });
        }

        [Fact]
        public void BarcodeFromKeystrokes_FastLettersShortRunsAndBreaks()
        {
            var handler = new BarcodeScannerInputHandler();
            var barcode = new System.Collections.Generic.List<string>();
            int bukanBarcode = 0;
            handler.BarcodeDetected += b => barcode.Add(b);
            handler.IndikasiBukanBarcode += () => Interlocked.Increment(ref bukanBarcode);
            var pesan = new Message();
            // Keys are sent back to back with no delay, so they count as fast typing.
            Action<Keys[]> ketik = keys => { foreach (var k in keys) handler.KirimDanCekSequenceKeystrokeApakahSebagaiBarcodeInput(ref pesan, k); };

            // Six letters followed by Return are reported as one barcode.
            ketik(new[] { Keys.A, Keys.B, Keys.C, Keys.D, Keys.E, Keys.F, Keys.Return });
            Assert.Equal(new[] { "ABCDEF" }, barcode);

            // Four letters are too short: no barcode is added and no non-barcode signal is raised.
            ketik(new[] { Keys.A, Keys.B, Keys.C, Keys.D, Keys.Return });
            Assert.Single(barcode);
            Assert.Equal(0, bukanBarcode);

            // A period breaks the run: no barcode is added and IndikasiBukanBarcode fires at least
            // once.
            ketik(new[] { Keys.A, Keys.B, Keys.C, Keys.OemPeriod, Keys.D, Keys.E, Keys.F, Keys.G, Keys.Return });
            Assert.Single(barcode);
            Assert.True(bukanBarcode >= 1);
        }

        [Fact]
        public void LockAForm_PanelInFrontUntilUnlocked()
        {
            var form = new Form();
            var isian = new TextBox();
            form.Controls.Add(isian);
            form.Show();
            try
            {
                // Kunci adds a PanelTransparentWithMessage that fills the form at child index 0,
                // in front of existing controls; with false as the second argument it is still
                // there after pumping.
                var kunci = new ScreenLock(form);
                kunci.Kunci("Sedang backup", false);
                var panel = form.Controls.OfType<PanelTransparentWithMessage>().Single();
                Assert.Equal(DockStyle.Fill, panel.Dock);
                Assert.True(panel.Visible);
                Assert.Equal(0, form.Controls.GetChildIndex(panel));
                Pompa(() => false, 200);
                Assert.Contains(panel, form.Controls.Cast<Control>());

                // Paint subscribers draw on the same Graphics after the panel has painted its tint.
                Exception galatLukis = null;
                bool dilukis = false;
                panel.Paint += (s, e) => { try { e.Graphics.FillRectangle(System.Drawing.Brushes.White, 0, 0, 1, 1); } catch (Exception ex) { galatLukis = ex; } dilukis = true; };
                panel.Invalidate();
                Pompa(() => dilukis, 2000);
                Assert.True(dilukis);
                Assert.Null(galatLukis);

                // BukaKunci removes the panel, leaving only the original controls.
                kunci.BukaKunci();
                Assert.Equal(new Control[] { isian }, form.Controls.Cast<Control>());

                // Without the second argument the panel removes itself within a few seconds of
                // pumping.
                kunci.Kunci("Sebentar");
                Assert.Equal(2, form.Controls.Count);
                Pompa(() => form.Controls.Count == 1, 3000);
                Assert.Equal(new Control[] { isian }, form.Controls.Cast<Control>());
            }
            finally
            {
                form.Close();
            }
        }
    }
}
