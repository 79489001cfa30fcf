/*
 * Checks string helpers, culture-aware number and date parsing, date arithmetic measured from
 * today, year ranges read from file names, SQL text built around a date range, Indonesian money
 * formatting and collection helpers. The Indonesian culture groups thousands with a dot and uses a
 * comma for decimals, which the parsing cases rely on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Garnelia.Common;
using Xunit;

namespace Garnelia.Common.Tests
{
    public class TeksDanTanggalTests
    {
        private static readonly CultureInfo Indo = new CultureInfo("id-ID");

        [Fact]
        public void StringHelpers_OnOwnText()
        {
            // Case and all whitespace, a newline included, are ignored when comparing.
            Assert.True(StringTool.IsSamaString_IgnoreCase_IgnoreWhiteSpaces("A b\n", "ab"));
            Assert.False(StringTool.IsSamaString_IgnoreCase_IgnoreWhiteSpaces("ab", "abc"));
            string nl = Environment.NewLine;
            // Each line containing the word in any case is removed, and the rest are joined again
            // with Environment.NewLine.
            Assert.Equal("satu" + nl + "empat", StringTool.HapusBarisBilaBerisiKata_IgnoreCase("satu" + nl + "DUA tiga" + nl + "empat", "dua"));
            Assert.True(new[] { "a", "b" }.Berisi("b"));
            // The array overload compares exactly, while the string overloads take a
            // StringComparison.
            Assert.False(new[] { "a", "b" }.Berisi("B"));
            Assert.True("Halo Dunia".Berisi("dunia", StringComparison.OrdinalIgnoreCase));
            Assert.True("Halo Dunia".Contains("DUNIA", StringComparison.OrdinalIgnoreCase));
            Assert.False("Halo Dunia".Contains("DUNIA", StringComparison.Ordinal));
            // TrimPrefix drops the first n characters and TrimSuffix the last n.
            Assert.Equal("fix", "prefix".TrimPrefix(3));
            Assert.Equal("pre", "prefix".TrimSuffix(3));
            // Every occurrence is removed, not only the first.
            Assert.Equal("Hao", "Hallo".Hapus("l"));
            // Delimiters count from 1: the text runs from the first to the third comma, both
            // included unless the last argument is false.
            Assert.Equal(",b,c,", "a,b,c,d".AmbilSebagianIsiString(',', 1, 3));
            Assert.Equal("b,c", "a,b,c,d".AmbilSebagianIsiString(',', 1, 3, false));
            // Empty parts between adjacent separators are kept.
            Assert.Equal(new[] { "a", "b", "", "c" }, "a;b;;c".Pisah(";"));
            // Returns the last or first n characters, or the whole string when it is shorter than
            // n.
            Assert.Equal("2008_2012", "data2008_2012".GetLastAtauSeadanya(9));
            Assert.Equal("ab", "ab".GetLastAtauSeadanya(9));
            Assert.Equal("data", "data2008_2012".GetFirstAtauSeadanya(4));
            Assert.Equal("ab", "ab".GetFirstAtauSeadanya(4));
        }

        [Fact]
        public void StringHelpers_NumbersAndDatesInACulture()
        {
            // Read in Indonesian culture, "1.000,5" is one thousand and a half; the out overload
            // also returns the parsed value.
            Assert.True("1.000,5".IsStringAsNumber(Indo, out decimal hasil));
            Assert.Equal(1000.5m, hasil);
            Assert.True("1.000,5".IsStringAsNumber(Indo));
            Assert.False("satu".IsStringAsNumber(Indo));

            // Text is read day first; on failure Sukses is false and Hasil is DateTime.MinValue.
            var tanggal = "30/08/2014".IsStringAsDateTime(Indo);
            Assert.True(tanggal.Sukses);
            Assert.Equal(new DateTime(2014, 8, 30), tanggal.Hasil);
            var salah = "bukan tanggal".IsStringAsDateTime(Indo);
            Assert.False(salah.Sukses);
            Assert.Equal(DateTime.MinValue, salah.Hasil);
        }

        [Fact]
        public void DateHelpers_AgainstTodayAndFixedDates()
        {
            // Expectations are derived from today, so they hold in whichever month the tests run.
            DateTime awalBulanIni = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // Only calendar months count: the last day of one month to the first of the next is 1,
            // and swapped arguments a year and a month apart give 13.
            Assert.Equal(1, DateTimeTool.SelisihBulan(new DateTime(2014, 1, 31), new DateTime(2014, 2, 1)));
            Assert.Equal(13, DateTimeTool.SelisihBulan(new DateTime(2015, 2, 1), new DateTime(2014, 1, 31)));
            // Year and month alone decide, so a later day in the same month is not larger.
            Assert.True(new DateTime(2014, 2, 1).DateCompare_YearMonthOnly_1stLargerThan2nd(new DateTime(2014, 1, 31)));
            Assert.False(new DateTime(2014, 1, 31).DateCompare_YearMonthOnly_1stLargerThan2nd(new DateTime(2014, 1, 1)));

            DateTime awalBulanLalu = DateTimeTool.AmbilTglAwal_LastMonth();
            Assert.Equal(1, awalBulanLalu.Day);
            Assert.Equal(awalBulanIni, awalBulanLalu.AddMonths(1));
            Assert.Equal(awalBulanIni, DateTimeTool.AmbilTglAkhir_LastMonth().AddDays(1));
            // Day X falls X - 1 days after the first of the month; 0 throws
            // ArgumentOutOfRangeException.
            Assert.Equal(awalBulanLalu.AddDays(7), DateTimeTool.AmbilTglX_LastMonth(8));
            Assert.Equal(awalBulanIni.AddDays(7), DateTimeTool.AmbilTglX_ThisMonth(8));
            Assert.Throws<ArgumentOutOfRangeException>(() => DateTimeTool.AmbilTglX_ThisMonth(0));

            // Tomorrow rolls over the end of the month.
            Assert.Equal(new DateTime(2014, 9, 1), new DateTime(2014, 8, 31).Tomorrow());
            // November 2014 begins on a Saturday.
            Assert.Equal(1, new DateTime(2014, 11, 1).GetWeekOfMonth());
            // Weeks start on Sunday: the first is a Saturday in week 1, the second is a Sunday in
            // week 2, and the 30th lands in week 6.
            Assert.Equal(2, new DateTime(2014, 11, 2).GetWeekOfMonth());
            Assert.Equal(6, new DateTime(2014, 11, 30).GetWeekOfMonth());

            // ToDate keeps the calendar day and drops the time.
            Assert.Equal(new DateTime(2020, 5, 6), new DateTime(2020, 5, 6, 13, 45, 10).ToDate().Tanggal);
        }

        [Fact]
        public void DateHelpers_YearRangeFromAFileName()
        {
            // Two four-digit years joined by an underscore before the extension are read; with
            // none, or a non-digit in either year, the result is null.
            var durasi = DateTimeTool.AmbilDurasiTahunIfValidFormat("laporan2008_2012.cnn");
            Assert.Equal(2008, durasi.DariTahun);
            Assert.Equal(2012, durasi.SampaiTahun);
            Assert.Null(DateTimeTool.AmbilDurasiTahunIfValidFormat("laporan.cnn"));
            Assert.Null(DateTimeTool.AmbilDurasiTahunIfValidFormat("laporan2008_20x2.cnn"));
        }

        [Fact]
        public void DateHelpers_IsValidYear4Digit()
        {
            // Exactly four digits of a recent enough year are accepted; a fifth digit, trailing
            // letters, or 1899 are rejected.
            Assert.True(DateTimeTool.IsValidYear4Digit("1999"));
            Assert.True(DateTimeTool.IsValidYear4Digit("2014"));
            Assert.False(DateTimeTool.IsValidYear4Digit("20201"));
            Assert.False(DateTimeTool.IsValidYear4Digit("2014abc"));
            Assert.False(DateTimeTool.IsValidYear4Digit("1899"));
        }

        [Fact]
        public void SqlWithADateRange_DatesAndOptionalTexts()
        {
            // {0} and {1} take the dates as yyyy-MM-dd with the time dropped, {2} onward take the
            // optional texts, a null text becomes empty, and placeholder_10 fills {9}.
            string sql = SqlTool.CreateQueryDengan2RangeTanggal(
                "SELECT * FROM t WHERE tgl BETWEEN '{0}' AND '{1}' AND k = '{2}'{3} -- {9}",
                new DateTime(2014, 1, 2, 23, 59, 0), new DateTime(2014, 3, 4), "A", null,
                placeholder_10: "akhir");
            Assert.Equal("SELECT * FROM t WHERE tgl BETWEEN '2014-01-02' AND '2014-03-04' AND k = 'A' -- akhir", sql);
        }

        [Fact]
        public void MoneyText_GroupedWithoutDecimalsOrSymbol()
        {
            // Rounds to whole units and groups thousands with dots: 1234567.6 becomes 1.234.568.
            Assert.Equal("1.234.568", 1234567.6m.FormatKe3DigitUangIndoTanpaDecimalPlace());
            Assert.Equal(string.Empty, KulturInfo.KulturInfoIndoCustom.NumberFormat.CurrencySymbol);
        }

        [Fact]
        public void Collections_MissingMembersAndOrderedDictionary()
        {
            // Duplicates and order don't matter; the out overload returns the members missing from
            // the second, in the order they appear in the first.
            Assert.True(KoleksiTool.SemuaMemberIEnum1_AdaDiIEnum2(new[] { 1, 2, 2 }, new[] { 3, 2, 1 }));
            Assert.False(KoleksiTool.SemuaMemberIEnum1_AdaDiIEnum2(new[] { 1, 4, 5 }, new[] { 1, 2 }, out IEnumerable<int> hilang));
            Assert.Equal(new[] { 4, 5 }, hilang);

            // Ascending by value gives c (1), b (2), a (3).
            var urut = DictKamus<string>.UrutkanDictSecaraAscendingByValueInt(new Dictionary<string, int> { { "b", 2 }, { "a", 3 }, { "c", 1 } });
            Assert.Equal(new[] { "c", "b", "a" }, urut.Keys.ToArray());
        }
    }
}
