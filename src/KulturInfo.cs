/*
 * Supplies CultureInfo objects for id-ID and en-US. Every getter builds a new instance on each
 * read, so a caller may change the returned culture without affecting later reads.
 */
using System.Globalization;

namespace Garnelia.Common
{
    public class KulturInfo
    {
        private static CultureInfo _kulturInfoIndoCustom;
        /// <summary>
        /// Indonesia culture tanpa CurrencySymbol
        /// </summary>
        public static CultureInfo KulturInfoIndoCustom
        {
            get
            {
                // The static field is overwritten on each read and keeps only the last instance
                // handed out. A culture built with new is writable, which lets CurrencySymbol be
                // cleared so currency formatting prints numbers with no symbol.
                _kulturInfoIndoCustom = new CultureInfo("id-ID");
                _kulturInfoIndoCustom.NumberFormat.CurrencySymbol = string.Empty;
                return _kulturInfoIndoCustom;
            }
        }

        public static CultureInfo KulturInfo_enUS
        {
            get
            {
                return new CultureInfo("en-US");
            }
        }
        public static CultureInfo KulturInfo_idID
        {
            get
            {
                return new CultureInfo("id-ID");
            }
        }
    }
}
