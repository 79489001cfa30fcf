/*
 * Builds SQL text by filling a composite-format template: slots {0} and {1} get the from and to
 * dates as yyyy-MM-dd, and slots {2} to {9} get the optional extra strings.
 */
using System;

namespace Garnelia.Common {

    public static class SqlTool {

        public static string CreateQueryDengan2RangeTanggal(
                string incompleteQueryDgn2PlaceHolderUntukRangeTanggal,
                DateTime fromDate, 
                DateTime toDate,
                string placeholder_3 = null,
                string placeholder_4 = null,
                string placeholder_5 = null,
                string placeholder_6 = null,
                string placeholder_7 = null,
                string placeholder_8 = null,
                string placeholder_9 = null,
                string placeholder_10 = null
        ) {

            /// format {yyyy-MM-dd}  
            string tanggalAwal = fromDate.ToString("yyyy-MM-dd");

            /// format {yyyy-MM-dd}  
            string tanggalAkhir = toDate.ToString("yyyy-MM-dd");

            // Values are inserted as plain text with no quoting, so the template must supply any
            // quotes and double any literal braces. Null arguments format as empty text, and a
            // slot above {9} throws FormatException.
            string hasilQuery = String.Format(incompleteQueryDgn2PlaceHolderUntukRangeTanggal,
                tanggalAwal, 
                tanggalAkhir,
                placeholder_3,
                placeholder_4,
                placeholder_5,
                placeholder_6,
                placeholder_7,
                placeholder_8,
                placeholder_9,
                placeholder_10);

            return hasilQuery;
            
        } /// CreateQueryDengan2RangeTanggal

    } // class SqlTool 

} // namespace Garnelia.Common
