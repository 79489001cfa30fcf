/*
 * Holds shared column-name string constants, so callers refer to a column by symbol instead of
 * repeating the literal. Each value is spelled exactly like its identifier, which keeps lookups
 * consistent wherever these names are used.
 */
namespace Garnelia.Common
{
    public static class Kolom
    {
        public const string UserID = "UserID";
        public const string EntryTime = "EntryTime";
        public const string Aktif = "Aktif";
        public const string SiswaID = "SiswaID";
        public const string ProfilPemasukanID = "ProfilPemasukanID";
        public const string ItemPemasukanID = "ItemPemasukanID";
        public const string ItemJadwalID = "ItemJadwalID";

        /// <summary>
        /// Columns that record a refund (who, when, why) and a retur time.
        /// </summary>
        public const string RefundUserID = "RefundUserID";
        public const string RefundTime = "RefundTime";
        public const string RefundAlasan = "RefundAlasan";
        public const string ReturTime = "ReturTime";

        /// <summary>
        /// Columns that describe a simpanan entry and its value, frequency, schedule and whether it
        /// can be returned.
        /// </summary>
        public const string SimpananID = "SimpananID";
        public const string NamaSimpanan = "NamaSimpanan";
        public const string NilaiSimpanan = "NilaiSimpanan";
        public const string FrekuensiSimpanan = "FrekuensiSimpanan";
        public const string BisaKembali = "BisaKembali";
        public const string JadwalSimpanan = "JadwalSimpanan";

        /// <summary>
        /// Columns that identify a member.
        /// </summary>
        public const string MemberID = "MemberID";
        public const string NamaAnggota = "NamaAnggota";
        public const string NIK = "NIK";
    }
}
