/*
 * Measures elapsed time from construction until StopDanShowElapsedTime, then prints it with the
 * label in milliseconds.
 */
using System;
using System.Diagnostics;

namespace Garnelia.Common
{
    public class UkurWaktu
    {
        private readonly string _informasi;
        private readonly Stopwatch _stopwatch = new Stopwatch();

        public UkurWaktu(string info = "")
        {
            _informasi = info;
            _stopwatch.Reset();
            _stopwatch.Start();
        }

        public void StopDanShowElapsedTime()
        {
            _stopwatch.Stop();
            // If this is called twice, the second Stop does nothing and the same total is printed
            // again.
            Console.WriteLine("Elapsed Time -> " + _informasi + " : " + _stopwatch.ElapsedMilliseconds);
        }
    }
}
