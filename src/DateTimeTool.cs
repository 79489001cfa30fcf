using System;
using System.Globalization;

namespace Garnelia.Common {

	/// <summary>
    /// Dokumentasi soal tanggal di .NET :
    /// http://msdn.microsoft.com/en-us/library/system.datetime.aspx
    /// 
    /// ===
    /// Saat membuat result.AddXYZ() , maka semua nilai dari result yg berelasi {y/m/d} akan di-update sesuai penguatan XYZ. 
    /// 
    /// Misalnya DateTime tglTest = AmbilTglAkhir_LastMonth(); menghasilkan nilai {2014-04-30 00:00:00.000}
    /// Lalu tglTest.AddDays(1) akan menghasilkan nilai {2014-05-01 00:00:00.000}
    /// Lalu tglTest.AddMonths(4) akan menghasilkan nilai {2014-09-01 00:00:00.000}
    /// 
    /// DateTime tglTest = new DateTime(2014, 8, 30); menghasilkan nilai {T8/30/2014 12:00:00 AM}
    /// Lalu tglTest.AddDays(1) akan menghasilkan nilai {T8/31/2014 12:00:00 AM}
    /// Lalu tglTest.AddMonths(2) akan menghasilkan nilai {T10/31/2014 12:00:00 AM}
    /// Lalu tglTest.AddDays(1) akan menghasilkan nilai {T11/1/2014 12:00:00 AM}
    /// ===
    /// </summary>
    public static class DateTimeTool {

	    /// <summary>
	    /// Counts calendar-month steps and ignores the day, so 2014-01-31 and 2014-02-01 give 1.
	    /// Because of Math.Abs, the order of the arguments does not matter.
	    /// </summary>
	    public static int SelisihBulan(DateTime date1, DateTime date2) {

		    return Math.Abs((date1.Year - date2.Year) * 12 + date1.Month - date2.Month);
	    }

    /// ===
    /// Code berikut di-copas dari http://stackoverflow.com/questions/6382828/comparing-dates-in-c-sharp-by-year-and-month
    /// ===
    public static bool DateCompare_YearMonthOnly_1stLargerThan2nd(this DateTime date1, DateTime date2)
    {
        /// parameter date1 jadi date1.DateCompare_YearMonthOnly_1stLargerThan2nd(date2)
        date1 = new DateTime(date1.Year, date1.Month, 1);
        // Both dates are moved to day 1, so only year and month take part in the comparison. Two
        // dates in the same month give false.
        date2 = new DateTime(date2.Year, date2.Month, 1);

        return date1.Date > date2.Date;
    }

        #region Fungsi Ambil Tgl

        /// <summary>
        /// AddMonths(-1) from the 1st of the month also crosses years: in January 2015 this returns
        /// 2014-12-01.
        /// </summary>
        public static DateTime AmbilTglAwal_LastMonth() {
            DateTime TodayNow     = DateTime.Today;
            DateTime TglAwalBulan = new DateTime(TodayNow.Year, TodayNow.Month, 1);

            return TglAwalBulan.AddMonths(-1);
        } // AmbilTglAwal_LastMonth

        /// <summary>
        /// The day before the 1st of this month is always the last day of the previous month,
        /// whether that month has 28, 29, 30 or 31 days. The time part is 00:00.
        /// </summary>
        public static DateTime AmbilTglAkhir_LastMonth() {
            DateTime TodayNow     = DateTime.Today;
            DateTime TglAwalBulan = new DateTime(TodayNow.Year, TodayNow.Month, 1);

            return TglAwalBulan.AddDays(-1);
        } // AmbilTglAkhir_LastMonth

        /// <summary>
        /// misalnya hari ini 2014-07-08. 
        /// parameter tglTarget terisi 8.
        /// Maka hasilnya 2014-06-08
        /// </summary>
        /// <param name="tglTarget"></param>
        public static DateTime AmbilTglX_LastMonth(int tglTarget) {
            DateTime TglAwal_LastMonth = DateTimeTool.AmbilTglAwal_LastMonth();

            /// waspadai skenario ini :
            /// ===
            /// Misalnya DateTime tglTest = AmbilTglAkhir_LastMonth(); menghasilkan {2014-04-30 12:00:00 AM}
            /// Lalu tglTest = tglTest.AddDays(1) akan menghasilkan {2014-05-01 12:00:00 AM}
            /// Lalu tglTest = tglTest.AddMonths(4) akan menghasilkan {2014-09-01 12:00:00 AM}
            /// ===
            DateTime TglTargetX_dariHasilBulanLalu = TglAwal_LastMonth.AddDays(tglTarget - 1);

            // The value is not clamped to the month. A tglTarget past the end of last month rolls
            // into this month, so 31 after a 30-day June gives July 1. A tglTarget of 0 gives the
            // last day of the month before last month.
            return TglTargetX_dariHasilBulanLalu;
        } // AmbilTglX_LastMonth

        /// <summary>
        /// misalnya hari ini 2014-07-08. 
        /// parameter tglTarget terisi 8.
        /// Maka hasilnya 2014-07-08
        /// </summary>
        /// <param name="tglTarget"></param>
        public static DateTime AmbilTglX_ThisMonth(int tglTarget) {
            DateTime todayNow      = DateTime.Today;
            // Unlike AmbilTglX_LastMonth, this does not roll over. The DateTime constructor throws
            // ArgumentOutOfRangeException when tglTarget is below 1 or past the end of the current
            // month.
            DateTime TglTargetX = new DateTime(todayNow.Year, todayNow.Month, tglTarget);
            
            return TglTargetX;
        } // AmbilTglX_ThisMonth

        #endregion Fungsi Ambil Tgl

        
        /// <summary>
        /// Reads a year range from the last 9 characters of the name without its extension. For
        /// "data2008_2012.cnn", "2008_2012" gives DariTahun 2008 and SampaiTahun 2012. The
        /// separator character in the middle is not checked.
        /// </summary>
        public static DurasiTahun AmbilDurasiTahunIfValidFormat(string pathFile) {

            string tanpaExt = System.IO.Path.ChangeExtension(pathFile, null);

            /// ===
            /// penjelasan kemungkinan posisi tahun bisa di akhir file
            /// 2008_2012.cnn
            /// ===
            string SembilanKarakterTerakhir = StringTool.GetLastAtauSeadanya(tanpaExt, 9);
            // If the name has fewer than 9 characters, the whole string is used, and it then fails
            // the four-digit check unless it is exactly 4 digits.
            string TahunDarimulaiFile       = StringTool.GetFirstAtauSeadanya(SembilanKarakterTerakhir, 4); 

            string EmpatKarakterTerakhir    = StringTool.GetLastAtauSeadanya(tanpaExt, 4); 
            /// ===
            /// penjelasan kemungkinan posisi tahun bisa di akhir file
            /// 2008_2012.cnn
            /// ===


            var TahunValidator = new System.Text.RegularExpressions.Regex(@"^\d{4}$");

            var m1 = TahunValidator.Match(TahunDarimulaiFile);
            // Returns null rather than throwing when either end is not exactly four digits.
            if(m1.Success == false) return null;

            var m2 = TahunValidator.Match(EmpatKarakterTerakhir);
            if(m2.Success == false) return null;

            return new 
                DurasiTahun 
                { 
                    DariTahun   = Convert.ToInt32(TahunDarimulaiFile), 
                    SampaiTahun = Convert.ToInt32(EmpatKarakterTerakhir)
                };
        }


        /// ===
        /// Code berikut di-adaptasi dari  http://stackoverflow.com/questions/13846968/regex-for-any-year
        /// ===
        public static bool IsValidYear4Digit(string tahun) {
            // Accepts only a four-digit year from 1900 to 2099.
            if (System.Text.RegularExpressions.Regex.IsMatch(tahun, @"^(19|20)[0-9][0-9]$")) {
                    return true;
            } 
            else return false;
        }
    		
	    
        public static DateTime Tomorrow(this DateTime date) {
		    Int32 plus1Hari = 1;
		    return date.AddDays(plus1Hari);
	    }

        public static Int32 GetWeekOfMonth(this DateTime time) {
            DateTime first = new DateTime(time.Year, time.Month, 1);

            // Subtracting the week-of-year of the 1st and adding 1 gives values from 1 to 6. Weeks
            // start on Sunday, so for a month beginning on a Saturday, Sunday the 2nd is week 2.
            // Both dates are in the same year, so there is no wrap at New Year.
            return GetWeekOfYear(time) - GetWeekOfYear(first) + 1;
	    }

        #region getWeekOfMonth_with_Helper

        private static int GetWeekOfYear(this DateTime time) {
            // FirstDay makes the week that contains the 1st count as week 1 even when it has only
            // one day.
            return GreCal.GetWeekOfYear(time, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
        }

        /// <summary>
        /// Use GregorianCalendar explicitly because Week Of Month is 
        /// easily calculatable in the Gregorian world.
        /// </summary>
        private static readonly System.Globalization.GregorianCalendar GreCal = new System.Globalization.GregorianCalendar();

        #endregion getWeekOfMonth_with_Helper
	
    }

}
