using System;

namespace Garnelia.Common
{
    /// <summary>
    /// Debugging Tool Untuk mengukur Class object instance
    /// </summary>
    public static class DebuggerMemoryObject
    {
        private static Int64 size;      //long --> Int64
        private static Int64 startBytes;//long --> Int64
        private static Int64 stopBytes; //long --> Int64
        /// <summary>
        /// Mulai ukur
        /// </summary>
        public static void MulaiUkur()
        {
            startBytes = GC.GetTotalMemory(true);
        }
        /// <summary>
        /// Akhir ukur: hitung selisih memory sejak MulaiUkur(), lalu tulis ke Console dalam Byte, KB, MB dan GB (hanya kalau Debugger attached)
        /// </summary>
        /// <param name="obj">bisa ketikkan tuple()</param>
        public static void AkhirUkur(Object obj)
        {
            // Keeps obj reachable until here so the forced collection below cannot reclaim it
            // before the measurement.
            GC.KeepAlive(obj); //supaya object tidak dibersihkan GC sebelum memory diukur
            // Passing true forces a full collection first, so the reading excludes garbage that is
            // already collectable.
            stopBytes = GC.GetTotalMemory(true);
            // The difference can be negative if other memory was freed between the two calls.
            size = stopBytes - startBytes;
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // 1 KB is 1024 bytes here, e.g. 2048 bytes shows as 2.00 KB.
                Double size_in_Kb = Convert.ToDouble(size) / 1024;
                Double size_in_Mb = size_in_Kb / 1024;
                Double size_in_Gb = size_in_Mb / 1024;
                Console.WriteLine("Memory size of " + obj.ToString() + ": " + size + " Byte = "
                    + size_in_Kb.ToString("0.00") + " KB = "
                    + size_in_Mb.ToString("0.00") + " MB = "
                    + size_in_Gb.ToString("0.0000") + " GB");
            }
        }
    }
}
