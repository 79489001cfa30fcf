namespace Garnelia.Common {

    /// <summary>
    /// n0 rounds to a whole number and adds the group separators of
    /// KulturInfo.KulturInfoIndoCustom, so the decimal part never appears.
    /// </summary>
    public static class Tampilan {
        /// <summary>
        /// Sbg.Info : 
        ///  1) gk perlu diloop per 3 angka dlm extension method ini. 
        ///     Artinya meskipun sbg target diolah ada "1.000.000,25". Ternyata hasil disini sesuai. :~)
        /// Sbg.Ref !!! : ref msdn tentang num format http://msdn.microsoft.com/en-us/library/0c899ak8(VS.80).aspx
        /// </summary>
        /// <param name="value"></param>
        public static string FormatKe3DigitUangIndoTanpaDecimalPlace(this decimal value) {
            /// ===
            /// Manfaat {= literal string} Bag Strategi Readability
            ///     Menulis {xxx} itu jd spt meletakkan isi kode di literal string sj. 
            ///     Jd scra logika tersisa penggunaan parameter kedua di method Format.
            /// ===
            return string.Format(KulturInfo.KulturInfoIndoCustom, "{0:n0}", value);
        }
        
    }

}
