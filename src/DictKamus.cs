/*
 * Sorts a dictionary's entries by their int values, smallest first, and copies them into a new
 * dictionary.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garnelia.Common {
    public class DictKamus<T> {

        public static Dictionary<T, int> UrutkanDictSecaraAscendingByValueInt(Dictionary<T, int> dict)
        {
            IOrderedEnumerable<KeyValuePair<T, int>> entriDictUrut = dict.OrderBy(entry => entry.Value);

            // The input dictionary is left unchanged.
            var hasilUrut =  entriDictUrut.ToDictionary(pair => pair.Key, pair => pair.Value);

            return hasilUrut;
        }
    } // DictKamus
} // namespace Garnelia.Common
