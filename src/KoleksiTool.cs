/*
 * Tests whether every element of the first sequence also appears in the second; the second
 * overload also returns the missing elements.
 */
using System.Linq;
using System.Collections.Generic;

namespace Garnelia.Common {

    public static class KoleksiTool {

        public static bool SemuaMemberIEnum1_AdaDiIEnum2<T>(IEnumerable<T> IEnum1, IEnumerable<T> IEnum2) {
            bool kondisi;

            // Except uses default equality and yields distinct values, so duplicates count once;
            // an empty first sequence gives true.
            IEnumerable<T> memberIEnum1YangTidakAdaDiIEnum2 = IEnum1.Except(IEnum2);
            kondisi = !memberIEnum1YangTidakAdaDiIEnum2.Any();

            return kondisi;
        }

        public static bool SemuaMemberIEnum1_AdaDiIEnum2<T>(IEnumerable<T> IEnum1, IEnumerable<T> IEnum2, out IEnumerable<T> memberIEnum1YangTidakAdaDiIEnum2) {
            bool kondisi;

            // The returned sequence is lazy and is evaluated again against both inputs each time
            // it is enumerated.
            memberIEnum1YangTidakAdaDiIEnum2 = IEnum1.Except(IEnum2);
            kondisi = !memberIEnum1YangTidakAdaDiIEnum2.Any();

            return kondisi;
        }
    } // class KoleksiTool

} // namespace Garnelia.Common
