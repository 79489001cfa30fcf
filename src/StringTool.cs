using System;
using System.Collections.Generic;
using System.Linq;

namespace Garnelia.Common {

    public static class StringTool {

        
        /// <summary>
        /// \s removes tabs and line breaks as well as spaces, so "A b\n" equals "ab". A null
        /// argument throws.
        /// </summary>
        public static bool IsSamaString_IgnoreCase_IgnoreWhiteSpaces(string str1, string str2) {
            bool hasil;

            // Filter String
            /// raw code {str.Replace(" ","")} adalah dari http://stackoverflow.com/questions/6219454/efficient-way-to-remove-all-whitespace-from-string
            /// via http://stackoverflow.com/questions/3410810/remove-white-space-from-string
            string str1TanpaWhiteSpace = System.Text.RegularExpressions.Regex.Replace(str1, @"\s", string.Empty);   // /// menghapus semua spasi (blank space) dari table String  :~)
            string str2TanpaWhiteSpace = System.Text.RegularExpressions.Regex.Replace(str2, @"\s", string.Empty);   // /// menghapus semua spasi (blank space) dari table String  :~)
                                                                                                                        // Filter String

            /// String case Insensitive
            /// via http://stackoverflow.com/questions/2429816/is-stringequals-method-using-case-sensitive-comparison
            bool statusBanding = string.Equals(str1TanpaWhiteSpace, str2TanpaWhiteSpace, System.StringComparison.OrdinalIgnoreCase);

            hasil = statusBanding;

            return hasil;
        }
	        

        /// <summary>
        /// Raw code ini di-copas dari
        /// http://stackoverflow.com/questions/11660900/c-sharp-removing-rows-from-string-containing-given-words
        /// </summary>
        public static string HapusBarisBilaBerisiKata_IgnoreCase(string wholeString, string kata) {
            // Splits only on Environment.NewLine, so lines separated by a lone "\n" stay together.
            // An empty kata matches every line and removes all of them.
            List<string> lines = wholeString.Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToList();

            // Going backwards keeps RemoveAt from shifting lines that have not been checked yet.
            for (int i = lines.Count - 1; i >= 0; i--) {
                if (lines[i].Contains(kata, StringComparison.OrdinalIgnoreCase))
                {
                    lines.RemoveAt(i);
                }
            }
            var result = string.Join(Environment.NewLine, lines);

            return result;
        }
    	
    	
    	public static bool Berisi(this string[] array, string value){
            // Array.IndexOf uses default equality, so this is a case-sensitive exact match, and a
            // null value matches a null element.
            int cariIndeks = Array.IndexOf(array, value);
            if (cariIndeks > -1){
                return true;
            }
    		else return false;
    	} // Berisi
		
		public static string TrimPrefix(this string text, int prefixLength)
		{
			// A prefixLength larger than the text throws ArgumentOutOfRangeException.
			return text.Substring(prefixLength, text.Length-prefixLength);
		}
    	
		public static string TrimSuffix(this string text, int suffixLength)
		{
			return text.Remove(text.Length - suffixLength);
		}
		
		public static string Hapus(this string text, string textDihapus)
		{
			// An empty textDihapus makes string.Replace throw ArgumentException.
			return text.Replace(textDihapus, string.Empty);
		}
    	
    	public static string AmbilSebagianIsiString(
            this string text, 
            char chr, 
            int charKeStart, 
            int charKeEnd, 
            bool ambilTermasukChar = true
        ) {
    		
    		/// Maksud charKeStart 
    		/// ===
    		/// Kalau :
    		///   1) charKeStart = 1, 
    		/// 		maka hasilnya dari pertama kali ketemu si char
    		///   2) charKeStart = 2, 
    		/// 		maka hasilnya dari kedua kali ketemu si char
    		/// 
    		/// oke?  :~)
    		/// ===

    	    List<int> idx = new List<int>();
    		// idx[0] stands for the start of the string, and idx[n] is the position of the n-th
    		// occurrence of chr.
    		idx.Add(0);
    		
    	    // grab the index of each chr in the string
    		int currIdx = text.IndexOf(chr);
    	    while (currIdx > -1){
    	        idx.Add(currIdx);
    			// Stops once idx[charKeEnd] exists, so no more of the string is searched than
    			// needed.
    			if (idx.Count > charKeEnd) {
    				break;
    			}
    			
    			currIdx = text.IndexOf(chr, currIdx + 1); /// try cari si char di setelah ada si char yg sudah positif terjadi.
    		} // while
    		
    		int hasilMulai, hasilAkhir;
    		// For "a,b,c,d" with ',', start 1 and end 3, idx is [0,1,3,5]. Including the char
    		// gives ",b,c,"; excluding it gives "b,c". Fewer occurrences than charKeEnd make the
    		// idx lookup throw.
    		if (ambilTermasukChar) {
    			hasilMulai = idx[charKeStart];
    			hasilAkhir = idx[charKeEnd];
    		} /// if-1
    		else {
    			hasilMulai = idx[charKeStart] + 1;
    			hasilAkhir = idx[charKeEnd] - 1;
    		} /// if-1-else

    		 int panjangAkhir = hasilAkhir - hasilMulai;
    	    return text.Substring(hasilMulai, panjangAkhir + 1);
    	} // AmbilSebagianIsiString
    	
    	
    	/// <summary>
    	/// Lets callers pass a StringComparison, for example OrdinalIgnoreCase, when checking for a
    	/// substring. An empty stringPart always gives true.
    	/// </summary>
    	public static bool Contains(this string sourceString, string stringPart, StringComparison stringComparison)
    	{
    	    return sourceString.IndexOf(stringPart, stringComparison) >= 0;
    	}
    	
    	public static bool Berisi(this string source, string stringPart, StringComparison stringComparison)
    	{
    	    return source.IndexOf(stringPart, stringComparison) >= 0;
    	}
    	
    	
    	
    	public static string[] Pisah(this String source, string separator)
    	{
    	    return source.Split(new String[] { separator }, StringSplitOptions.None);
    	}
    	
    	
    	
    	/// <summary>
    	/// code berikut adaptasi dari alamat url berikut :
    	/// http://stackoverflow.com/questions/1423168/how-to-parse-a-string-into-a-nullable-int
    	/// </summary>
    	public static bool IsStringAsNumber(this string source, System.Globalization.CultureInfo cultureInfo, out Decimal result)
    	{
    		// NumberStyles.Any accepts group separators, currency symbols, parentheses and
    		// exponents as the culture defines them. With an Indonesian culture, "1.000,5" parses
    		// to 1000.5.
    		return Decimal.TryParse(source, System.Globalization.NumberStyles.Any, cultureInfo, out result);
    	}
    	
    	
    	
    	/// <summary>
    	/// code berikut adaptasi dari alamat url berikut :
    	/// http://stackoverflow.com/questions/1423168/how-to-parse-a-string-into-a-nullable-int
    	/// </summary>
    	public static bool IsStringAsNumber(this string source, System.Globalization.CultureInfo cultureInfo)
    	{
    		Decimal result;
    		return Decimal.TryParse(source, System.Globalization.NumberStyles.Any, cultureInfo, out result);
    	}
    	
    	
    	
    	public static Kembali IsStringAsDateTime(this string source, System.Globalization.CultureInfo cultureInfo)
    	{
    		DateTime result;
    		
    		// When parsing fails, Hasil holds DateTime.MinValue and Sukses is false.
    		return 
                new Kembali { 
                    Sukses = DateTime.TryParse(source, cultureInfo, System.Globalization.DateTimeStyles.None, out result),  
                    Hasil  = result
                };
    	}
    	
    	
    	/// jika TailLength bernilai 8, maka 8 karakter dari belakang akan diambil
    	/// begitu pula sebaliknya.
    	/// ===
    	public static string GetLastAtauSeadanya(this string source, int tailLength) {
    		// Returns the whole string when it is not longer than tailLength. Nine characters from
    		// "data2008_2012" give "2008_2012".
    		if(source.Length <= tailLength) return source;
    		else return source.Substring(source.Length - tailLength);
    	} // GetLastAtauSeadanya 
    	
    	
    	/// https://stackoverflow.com/questions/11916090/how-to-get-the-first-5-characters-of-a-string/11916113
    	/// jika TailLength bernilai 8, maka 8 karakter dari Depan akan diambil
    	/// begitu pula sebaliknya.
    	/// ===
    	public static string GetFirstAtauSeadanya(this string source, int tailLength) {
    		// Returns the whole string when it is not longer than tailLength, so short input never
    		// throws.
    		if(source.Length <= tailLength) return source;
    		else return source.Substring(0, tailLength);
    	} // GetFirstAtauSeadanya 
    } // StringTool
}
