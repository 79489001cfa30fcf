using System;

namespace Garnelia.Common
{
    /// <summary>
    /// Kembali Saat satu/banyak kembali
    /// </summary>
    public class Kembali
    {
        /// <summary>
        /// Berhasil atau tidak
        /// </summary>
        public bool Sukses { get; set; }
        /// <summary>
        /// Hasil yang dikembalikan, bertipe object
        /// </summary>
        public object Hasil { get; set; }
        /// <summary>
        /// Problem yang terjadi, cuman level Laporan saja, kalo level Exception, akan throw
        /// </summary>
        public string PesanError { get; set; }
    }
}
