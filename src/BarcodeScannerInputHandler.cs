using System.Windows.Forms;
using System.Diagnostics;
using System;
using System.Timers;

namespace Garnelia.Common {
    /// <summary>
    /// Barcode Scaner input akan diterima sebagai Keyboard Input dari pihak manusia karyawan.
    /// 
    /// Salah satu cara pengecekan nya adalah dengan sequence inputan karakter secara cepat.
    /// 
    /// Class ini akan menjalankan fungsi fungsi tsb.
    /// 
    /// cara pakai nya ada diberdeda : 
    /// http://stackoverflow.com/questions/6281831/using-this-keypress
    /// </summary>
    public class BarcodeScannerInputHandler {

        public delegate void BarcodeDetectedPointer(string barcode);
        public event BarcodeDetectedPointer BarcodeDetected;

        public delegate void IndikasiBarcodePointer( );
        public event IndikasiBarcodePointer IndikasiBarcode;

        public delegate void IndikasiBukanBarcodePointer( );
        public event IndikasiBukanBarcodePointer IndikasiBukanBarcode;

        /// <summary>
        /// 50 ms serves both as the largest gap between keys that counts as scanner speed and as
        /// the timer interval.
        /// </summary>
        private const Int32 KECEPATAN_MANUSIA_ASAL2AN_NGETIK_TERCEPAT = 50;
        private const Int32 MINIMUM_BARCODE_CHAR_YANG_VALID = 5;

        private readonly Stopwatch _stopwatchKeystroke = new Stopwatch();
        private String _sequenceInputBarcode = String.Empty;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so IndikasiBukanBarcode can
        /// arrive off the UI thread and handlers must marshal to update controls.
        /// </summary>
        private readonly System.Timers.Timer _timerIndikasiBukanBarcode;
        private bool _baruMulaiLagiCekBarcodeInputLagi = true; /// karena sejak masa startnya aplikasi maka valuenya akan di-RESET

        /// ===
        /// dari | http://stackoverflow.com/questions/6281831/using-this-keypress                  ===
        ///                                                                                                    !!!
        /// Karena ada persoalan mis-sequence {19.5cm} --> {1 9 . 5 c m} , maka akan dipasangi "gap no input". see detail in commend                    !!!
        /// ===
        /// dari | http://stackoverflow.com/questions/6281831/using-this-keypress                  ===

        public BarcodeScannerInputHandler() {
            _stopwatchKeystroke.Start();

            _timerIndikasiBukanBarcode = new System.Timers.Timer();
            _timerIndikasiBukanBarcode.Interval = KECEPATAN_MANUSIA_ASAL2AN_NGETIK_TERCEPAT; /// manusia gak ada yg bisa lebih cepat dari mesin  :~)
            _timerIndikasiBukanBarcode.Elapsed += new ElapsedEventHandler(timerIndikasiBukanBarcode_Elapsed_Event);
        }

        public void KirimDanCekSequenceKeystrokeApakahSebagaiBarcodeInput(ref Message msg, Keys keyData) {
            ///  via this url stackoverflow http://stackoverflow.com/questions/6281831/using-this-keypress


            /// !!! MANDATORY
            /// agar seseorang manusia output ini {19.5cm} tidak dianggap sebagai Barcode_Scanner_Input, 
            /// maka tambahkan if blok dibawah ini. no commend.
            _timerIndikasiBukanBarcode.Stop();

            // keyData carries modifier bits, so a shifted key and the numeric keypad digits fall
            // outside these ranges. Only plain digits and letters build up the sequence.
            if((keyData >= Keys.D0 && keyData <= Keys.D9) || (keyData >= Keys.A && keyData <= Keys.Z)) {
                var keysConverter = new KeysConverter();
                String karakterBarcode = keysConverter.ConvertToString(keyData);

                /// ===
                /// FAQ (Frequently Asked Question)
                /// Kenapa tidak cek di if blok ini?
                ///  if(_timerIndikasiBukanBarcode.Enabled == false) _timerIndikasiBukanBarcode.Start();
                /// Karena apabila seseorang manusia memencet Keyboard code {1 9 . 5 c m} maka code output di textbox nya {195cm} (satu sembilan titik lima sentimet)
                /// ===

                if(_stopwatchKeystroke.ElapsedMilliseconds > KECEPATAN_MANUSIA_ASAL2AN_NGETIK_TERCEPAT) {
                    // A slow first key after a reset starts a new sequence. If the next key does
                    // not come within 50 ms, the timer raises IndikasiBukanBarcode.
                    if(true == _baruMulaiLagiCekBarcodeInputLagi) {
                        _baruMulaiLagiCekBarcodeInputLagi = false;
                        _sequenceInputBarcode += karakterBarcode;

                        SafelyRaiseIndikasiBarcodeEvent();
                        _timerIndikasiBukanBarcode.Start(); /// urutan krn ini dijalankan setelah :  SafelyRaiseIndikasiBarcodeEvent();
                    } else {
                        /// kehabisan waktu nunggu kedatangan input keystroke barcode by Barcode Scanner Device
                        _sequenceInputBarcode = string.Empty;

                        // A slow key in the middle of a sequence clears the buffer and is dropped
                        // itself. Until Enter resets the flag, no new sequence can start on a slow
                        // key.
                        SafelyRaiseIndikasiBukanBarcodeEvent();
                    }
                } else {
                    // A fast key only appends. The timer was stopped at the top and is not
                    // restarted, so it fires only for a lone first key.
                    _sequenceInputBarcode += karakterBarcode;

                    SafelyRaiseIndikasiBarcodeEvent();
                    /// timer sbgnya tidak di-start dulu disini (tidak berlaku disini)
                    /// timer sbgnya hanya di-start di blok method paling awal saja
                    /// manfaat nya untuk mengatasi skenario yg sudah dipaparkan di blok code diatas.
                } // if-else 

            } else {
                /// Code berikut diadaptasi dari http://stackoverflow.com/questions/9524457/keypress-returns-both-a-digit-and-enter
                if(keyData == Keys.Return) {
                    // Fewer than 5 collected characters are thrown away without any event.
                    if(string.Empty != _sequenceInputBarcode) {
                        if(MINIMUM_BARCODE_CHAR_YANG_VALID <= _sequenceInputBarcode.Length) {

                            if(BarcodeDetected != null) {
                                BarcodeDetected(_sequenceInputBarcode);
                            }
                        } // if-2
                    } // if-1
                    _sequenceInputBarcode = string.Empty;
                    // Enter always rearms the start of a new sequence, whether or not a barcode
                    // was raised.
                    _baruMulaiLagiCekBarcodeInputLagi = true;
                }
                else {
                    // Any other key, such as "." in "19.5cm", breaks the sequence.
                    _sequenceInputBarcode = string.Empty;

                    SafelyRaiseIndikasiBukanBarcodeEvent();
                }

            }

            // The gap is always measured from the previous key, whatever branch ran.
            _stopwatchKeystroke.Restart();
        }

        private void timerIndikasiBukanBarcode_Elapsed_Event(object sender, ElapsedEventArgs e) {
            // AutoReset is on by default, so without Stop the timer would fire every 50 ms.
            _timerIndikasiBukanBarcode.Stop();
            SafelyRaiseIndikasiBukanBarcodeEvent();
        }

        private void SafelyRaiseIndikasiBarcodeEvent() {
            if(IndikasiBarcode != null) {
                IndikasiBarcode();
            }
        }

        private void SafelyRaiseIndikasiBukanBarcodeEvent() {
            if(IndikasiBukanBarcode != null) {
                IndikasiBukanBarcode();
            }
        }

    } // class BarcodeScannerInputHandler

} // namespace Garnelia.Common
