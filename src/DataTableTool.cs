/*
 * Extension helpers that filter, sort, look up, de-duplicate and total DataTable contents, plus
 * reflection-based converters that turn rows into objects. The filter methods build
 * DataTable.Select expressions by string concatenation. Int64 values are appended as digits, and
 * string values first pass through EscapeNilaiFilter and are wrapped in single quotes. Methods
 * that return tables hand back new DataTable instances rather than altering the source. The nested
 * DataTableToList classes copy the source and drop columns with no like-named property. They then
 * build one object per row by matching the remaining column names to public properties, ignoring
 * case, and converting each cell's text with Convert.ChangeType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Garnelia.Common
{
    public static class DataTableTool
    {
        /// <summary>
        /// Builds an equality filter such as "ID" and 42 → "ID=42" and defers to the
        /// filter-expression overload, so no match gives an empty table that still has the source
        /// schema.
        /// </summary>
        public static DataTable SelectToleranSourceRowEmpty(this DataTable datatableSource, string kolomID, Int64 nilaiID)
        {
            return SelectToleranSourceRowEmpty(datatableSource, kolomID + "=" + nilaiID);
        }

        public static DataTable SelectToleranSourceRowEmpty(
            this DataTable datatableSource,
            string kolomID,
            Int64 nilaiID,
            string joinOpr,
            string kolomID2,
            Int64 nilaiID2)
        {
            // joinOpr is inserted verbatim between the two comparisons, e.g. "A", 1, "AND", "B", 2
            // → "A=1 AND B=2"; OR or any other operator Select accepts is spliced in the same way.
            return SelectToleranSourceRowEmpty(datatableSource, kolomID + "=" + nilaiID + " " + joinOpr + " " + kolomID2 + "=" + nilaiID2);
        }

        /// <summary>
        /// Returns a new table holding copies of the matching rows, or an empty schema-only clone
        /// when nothing matches.
        /// </summary>
        public static DataTable SelectToleranSourceRowEmpty(
            this DataTable datatableSource,
            string filterExpression)
        {
            DataRow[] rowsHasil = datatableSource.Select(filterExpression);
            // CopyToDataTable throws InvalidOperationException on an empty sequence, which is why
            // the zero-match case is routed to Clone instead.
            if (rowsHasil.Length != 0)
            {
                return rowsHasil.CopyToDataTable();
            }
            else
            {
                // Clone copies the columns and constraints but no rows, so callers can still read
                // the columns and iterate zero rows.
                return datatableSource.Clone();
            }
        }

        /// <summary>
        /// The source is copied first, so setting Sort on DefaultView leaves the caller's table
        /// untouched; ToTable then writes the rows in sorted order into another new table, e.g.
        /// "Nama", "DESC" → Sort "Nama DESC".
        /// </summary>
        public static DataTable SortByKolom(this DataTable datatable, string kolom, string sortDirection)
        {
            if (datatable == null) return null;
            DataTable CopyDataTable = datatable.Copy();
            CopyDataTable.DefaultView.Sort = kolom + " " + sortDirection;
            return CopyDataTable.DefaultView.ToTable();
        }

        /// <summary>
        /// Returns the namaKolomDicari cell of the single row whose ID column equals nilaiID. null
        /// means no row matched or the table has no columns; a matched row with an empty cell
        /// yields DBNull.Value, not null.
        /// </summary>
        public static object LookupBy1KolomID(this DataTable datatable,
            string namaKolomID, Int64 nilaiID, string namaKolomDicari)
        {
            // A table without columns short-circuits to null before Select, which would otherwise
            // have to resolve a column that such a table cannot have.
            if (datatable.Columns.Count != 0)
            {
                DataRow[] rowsFound = datatable.Select(namaKolomID + " = " + nilaiID);
                // More than one match is treated as a data error and throws ApplicationException
                // naming the table, so callers never silently receive an arbitrary row.
                switch (rowsFound.Count())
                {
                    case 0:
                        return null;
                    case 1:
                        return rowsFound[0][namaKolomDicari];
                    default:
                        throw new ApplicationException("LOGIC ERROR: Table " + datatable.TableName + " Multiple return value found! (Ambiguous match found.) Return value has to be single row of DataRow.");
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Same contract as LookupBy1KolomID, but the row must match both ID columns, with a filter
        /// such as "A = 1 AND B = 2".
        /// </summary>
        public static object LookupBy2KolomID(this DataTable datatable,
            string namaKolomID1, Int64 nilaiID1,
            string namaKolomID2, Int64 nilaiID2,
            string namaKolomDicari)
        {
            if (datatable.Columns.Count != 0)
            {
                DataRow[] rowsFound = datatable.Select(namaKolomID1 + " = " + nilaiID1 + " AND " + namaKolomID2 + " = " + nilaiID2);
                switch (rowsFound.Count())
                {
                    case 0:
                        return null;
                    case 1:
                        return rowsFound[0][namaKolomDicari];
                    default:
                        throw new ApplicationException("LOGIC ERROR: Table " + datatable.TableName + " Multiple return value found! (Ambiguous match found.) Return value has to be single row of DataRow.");
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Reports whether at least one row matches both IDs. Unlike the lookups, several matches
        /// simply return true instead of throwing, and a table with no columns returns false.
        /// </summary>
        public static bool CekAdaExistingBy2KolomID(this DataTable datatable,
            string namaKolomID1, Int64 nilaiID1,
            string namaKolomID2, Int64 nilaiID2)
        {
            if (datatable.Columns.Count != 0)
            {
                DataRow[] rowsFound = datatable.Select(namaKolomID1 + " = " + nilaiID1 + " AND " + namaKolomID2 + " = " + nilaiID2);
                if (rowsFound.Length != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// String-key lookup: the value is escaped and quoted, e.g. "O'Hara" → Kode = 'O''Hara'.
        /// Returns null on no match or no columns, the cell on one match, and throws on duplicates,
        /// because kolomUQ is expected to be unique.
        /// </summary>
        public static object LookupBy1KolomUQ(this DataTable datatable,
            string kolomUQ, string nilaiKolomUQ,
            string namaKolomDicari)
        {
            if (datatable.Columns.Count != 0)
            {
                DataRow[] rowsFound = datatable.Select(kolomUQ + " = '" + EscapeNilaiFilter(nilaiKolomUQ) + "'");
                switch (rowsFound.Count())
                {
                    case 0:
                        return null;
                    case 1:
                        return rowsFound[0][namaKolomDicari];
                    default:
                        throw new ApplicationException("LOGIC ERROR: Table " + datatable.TableName + " Multiple return value found! (Ambiguous match found.) Return value has to be single row of DataRow.");
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Existence check for a column expected to be unique: false on zero matches or no columns,
        /// true on exactly one, and ApplicationException on two or more.
        /// </summary>
        public static bool DoesExistBy1KolomUQ(this DataTable datatable,
            string kolomUQ, string nilaiKolomUQ)
        {
            if (datatable.Columns.Count != 0)
            {
                DataRow[] rowsFound = datatable.Select(kolomUQ + " = '" + EscapeNilaiFilter(nilaiKolomUQ) + "'");
                switch (rowsFound.Count())
                {
                    case 0:
                        return false;
                    case 1:
                        return true;
                    default:
                        throw new ApplicationException("LOGIC ERROR: Table " + datatable.TableName + " Multiple return value found! (Ambiguous match found.) Return value has to be single row of DataRow.");
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Existence check that tolerates duplicates: any match count above zero gives true.
        /// </summary>
        public static bool DoesExistBy1KolomNonUQ(this DataTable datatable,
            string kolomNonUQ, string nilaiKolomNonUQ)
        {
            if (datatable.Columns.Count != 0)
            {
                DataRow[] rowsFound = datatable.Select(kolomNonUQ + " = '" + EscapeNilaiFilter(nilaiKolomNonUQ) + "'");
                if (rowsFound.Count() != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Menggandakan tanda kutip tunggal supaya nilai aman dipakai di dalam filter expression DataTable.Select()
        /// </summary>
        private static string EscapeNilaiFilter(string nilai)
        {
            // A null value comes back as null; concatenated into the callers' quoted filters it
            // yields kolom = '', so the search is for an empty string.
            return nilai == null ? null : nilai.Replace("'", "''");
        }

        /// <summary>
        /// Menghapus row duplikat berdasarkan nilai kolom ID (Int64), hanya row pertama dari setiap nilai yang diambil.
        /// Hasilnya DataTable baru, atau null kalau tidak ada row.
        /// </summary>
        public static DataTable HapusDuplikatID(this DataTable datatable, string kolom)
        {
            // Null input also yields null, so callers must null-check rather than expect an empty
            // table as SelectToleranSourceRowEmpty gives.
            if (datatable == null) return null; 

            DataTable datatableBaru = null;
            // GroupBy keeps keys in order of first appearance and rows within a group in source
            // order, so First picks the earliest row per ID, e.g. IDs 7,3,7,5 → rows for 7,3,5.
            // Field<Int64> throws InvalidCastException on a DBNull cell or a column not typed
            // Int64.
            IEnumerable<DataRow> enuDataRow =
                        datatable.AsEnumerable()
                        .GroupBy(r => r.Field<Int64>(kolom))
                        .Select(g => g.First());
            // The query is lazy: Any runs it just far enough to find one row, and CopyToDataTable
            // runs it again from the start. Checking Any first avoids CopyToDataTable's exception
            // on an empty sequence.
            if (enuDataRow.Any())
            {
                datatableBaru = enuDataRow.CopyToDataTable();
            }
            return datatableBaru;
        }

        /// <summary>
        /// Adds every cell of the column, and an empty table gives 0. The unboxing cast requires
        /// each cell to hold a decimal, so DBNull or another numeric type throws
        /// InvalidCastException.
        /// </summary>
        public static decimal SumKolomDecimal(this DataTable datatable, string namaKolom)
        {
            decimal jumlah = 0m;
            foreach (DataRow row in datatable.Rows)
            {
                jumlah = jumlah + (decimal)row[namaKolom];
            }
            return jumlah;
        }

        /// <summary>
        /// Zero and negative cells are skipped, e.g. cells 5, -2, 0, 3 give 8 here, -2 from the
        /// negative variant and 6 from SumKolomDecimal.
        /// </summary>
        public static decimal SumKolomDecimal_HanyaCellPositif(this DataTable datatable, string namaKolom)
        {
            decimal jumlah = 0m;
            decimal cell;
            foreach (DataRow row in datatable.Rows)
            {
                cell = (decimal)row[namaKolom];
                if (cell > 0) jumlah = jumlah + cell;
            }
            return jumlah;
        }

        /// <summary>
        /// Mirrors the positive variant: only cells below zero are added, so the result is zero or
        /// negative.
        /// </summary>
        public static decimal SumKolomDecimal_HanyaCellNegatif(this DataTable datatable, string namaKolom)
        {
            decimal jumlah = 0m;
            decimal cell;
            foreach (DataRow row in datatable.Rows)
            {
                cell = (decimal)row[namaKolom];
                if (cell < 0) jumlah = jumlah + cell;
            }
            return jumlah;
        }

        /// <summary>
        /// Cells must hold Int64 values, and the unboxing cast throws otherwise, including on
        /// DBNull. The running total stays in Int64 and is widened to decimal only at return, so it
        /// is bounded by Int64's range.
        /// </summary>
        public static decimal SumKolomLong(this DataTable datatable, string namaKolom)
        {
            Int64 jumlah = 0;
            foreach (DataRow row in datatable.Rows)
            {
                jumlah = jumlah + (Int64)row[namaKolom];
            }
            return (decimal)jumlah;
        }

        /// <summary>
        /// Two row-to-object converters: PakaiActivator works from a runtime Type and returns an
        /// untyped IList, while PakaiGeneric works from a type argument and returns List&lt;T&gt;.
        /// </summary>
        public static class DataTableToList
        {
            public static class PakaiActivator
            {
                /// <summary>
                /// Converter DataTable to object Class type dengan Activator
                /// Kolom yang tidak ada Property-nya di Class akan dibuang dulu.
                /// </summary>
                /// <param name="datatableSrc">DataTable sumber</param>
                /// <param name="typeClass">Type Class tujuan</param>
                /// <returns>List berisi object Class</returns>
                public static System.Collections.IList ConvertColumn(DataTable datatableSrc, Type typeClass)
                {
                    // Null source returns null. Activator.CreateInstance needs a parameterless
                    // constructor on typeClass, and the instance is used here only to read its
                    // properties.
                    if (datatableSrc == null) return null;
                    object instance = Activator.CreateInstance(typeClass);
                    // Working on a copy keeps the caller's table intact while unmatched columns
                    // are removed.
                    DataTable datatableCopy = datatableSrc.Copy();
                    // Iterating from the last column down means removing column i doesn't shift
                    // the columns not yet visited. Matching ignores case and includes static and
                    // non-public properties, while GetObjectClass later assigns only public ones.
                    for (int i = datatableCopy.Columns.Count - 1; i >= 0; i--)
                    {
                        bool isMatch = false;
                        foreach (var item in instance.GetType()
                                                .GetProperties(System.Reflection.BindingFlags.Instance
                                                |System.Reflection.BindingFlags.Static
                                                |System.Reflection.BindingFlags.Public
                                                |System.Reflection.BindingFlags.NonPublic))
                        {
                            if (string.Equals(datatableCopy.Columns[i].ColumnName, item.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                isMatch = true;
                                break;
                            }
                        }
                        if (!isMatch) 
                        {
                            datatableCopy.Columns.Remove(datatableCopy.Columns[i].ColumnName);
                        }
                    }
                    // The list built is a List<object> holding typeClass instances, returned
                    // through the non-generic IList; BuatListBerisiType gives a list typed to
                    // typeClass itself.
                    object result = ConvertDatatableToListType(datatableCopy, typeClass); 
                    return (System.Collections.IList)result;
                }

                private static object ConvertDatatableToListType(DataTable datatable, Type typeClassReportData)
                {
                    object typedGeneric;
                    try
                    {
                        // Column names are gathered once, so each row conversion searches this
                        // list instead of the table schema.
                        List<String> columnsNames = new List<String>();
                        foreach (DataColumn DataColumn in datatable.Columns)
                            columnsNames.Add(DataColumn.ColumnName);
                        // ConvertAll produces one object per row in row order, and an empty table
                        // gives an empty list. The catch only rethrows, so a conversion exception
                        // reaches the caller with its original stack.
                        typedGeneric = datatable.AsEnumerable().ToList().ConvertAll<object>(row => GetObjectClass(row, columnsNames, typeClassReportData));
                        return typedGeneric;
                    }
                    catch
                    {
                        throw;
                    }
                }

                private static object GetObjectClass(DataRow row, List<string> columnsName, Type typeClass)
                {
                    object obj = Activator.CreateInstance(typeClass);
                    try
                    {
                        string columnName;
                        string value;
                        // Only public properties are considered, and each looks for a column whose
                        // name matches it after lowercasing both.
                        PropertyInfo[] Props = typeClass.GetProperties();

                        foreach (PropertyInfo objProperty in Props)
                        {
                            columnName = columnsName.Find(name => name.ToLower() == objProperty.Name.ToLower());
                            if (!string.IsNullOrEmpty(columnName))
                            {
                                value = row[columnName].ToString();
                                // A DBNull cell stringifies to an empty string, so empty or null
                                // cells leave the property at its default value.
                                if (!string.IsNullOrEmpty(value))
                                {
                                    // Nullable<X> properties are converted to X after removing "$"
                                    // and ",", e.g. "$1,234.50" → "1234.50", which gives 1234.50
                                    // for decimal? under a culture using '.' as the decimal
                                    // separator, since ChangeType parses with the current culture.
                                    if (Nullable.GetUnderlyingType(objProperty.PropertyType) != null)
                                    {
                                        value = row[columnName].ToString().Replace("$", "").Replace(",", "");
                                        objProperty.SetValue(obj, System.Convert.ChangeType(value, Type.GetType(Nullable.GetUnderlyingType(objProperty.PropertyType).ToString())), null);
                                    }
                                    else
                                    {
                                        // Non-nullable properties only lose "%", e.g. "15%" → "15"
                                        // → 15 for an int property; text ChangeType cannot parse
                                        // throws, and the catch below passes that on.
                                        value = row[columnName].ToString().Replace("%", "");
                                        objProperty.SetValue(obj, System.Convert.ChangeType(value, Type.GetType(objProperty.PropertyType.ToString())), null);
                                    }
                                }
                            }
                        }
                        return obj;
                    }
                    catch
                    {
                        throw;
                    }
                }

                /// <summary>
                /// Untyped, supaya bisa dipakai sembarang
                /// </summary>
                /// <param name="type">new objectClass().GetType()</param>
                /// <returns></returns>
                public static System.Collections.IList BuatListBerisiType(Type type)
                {
                    // MakeGenericType builds the closed type, e.g. typeof(int) → List<int>. The
                    // empty list is returned as IList, so callers can Add items without knowing
                    // the type at compile time.
                    var listType = typeof(List<>).MakeGenericType(type);
                    return (System.Collections.IList)Activator.CreateInstance(listType);
                }
            }

            public static class PakaiGeneric
            {
                /// <summary>
                /// Converter DataTable to object Class type dengan Generic
                /// </summary>
                /// <param name="datatableSrc">DataTable sumber</param>
                /// <param name="srcClassData">instance contoh dari Class tujuan</param>
                /// <returns></returns>
                public static List<T> ConvertKolom<T>(DataTable datatableSrc, object srcClassData) where T : new()
                {
                    if (datatableSrc == null) return null;
                    // srcClassData serves only to supply the target type. jmlPropertyDiList counts
                    // the properties these flags find: public or not, instance or static.
                    int jmlPropertyDiList = (srcClassData.GetType()
                                                .GetProperties(System.Reflection.BindingFlags.Instance
                                                |System.Reflection.BindingFlags.Static
                                                |System.Reflection.BindingFlags.Public
                                                |System.Reflection.BindingFlags.NonPublic)).Count();
                    var jmlMatch = 0;
                    DataTable datatableCopy = datatableSrc.Copy();
                    // Same backward column pruning as ConvertColumn, but each kept column also
                    // increments jmlMatch.
                    for (int i = datatableCopy.Columns.Count - 1; i >= 0; i--)
                    {
                        bool isMatch = false;
                        foreach (var item in srcClassData.GetType()
                                                .GetProperties(System.Reflection.BindingFlags.Instance
                                                |System.Reflection.BindingFlags.Static
                                                |System.Reflection.BindingFlags.Public
                                                |System.Reflection.BindingFlags.NonPublic))
                        {
                            if (string.Equals(datatableCopy.Columns[i].ColumnName, item.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                isMatch = true;
                                jmlMatch++;
                                break;
                            }
                        }
                        if (!isMatch) 
                        {
                            datatableCopy.Columns.Remove(datatableCopy.Columns[i].ColumnName);
                        }
                    }
                    // Only with a debugger attached does having more properties than matched
                    // columns throw ApplicationException. For example, 4 properties and 3 matching
                    // columns throws there; without a debugger conversion continues and the
                    // unmatched property keeps its default.
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        if (jmlPropertyDiList > jmlMatch) throw new ApplicationException("LOGIC ERROR: jmlPropertyDiList > jmlMatch : ini artinya ada Property kelebihan di List yang tidak terpakai, bisa terjadi unexpected behavior");

                    }
                    return Convert<T>(datatableCopy);
                }

                private static List<T> Convert<T>(DataTable datatable) where T : new()
                {
                    List<T> result;
                    try
                    {
                        List<String> columnsNames = new List<String>();
                        foreach (DataColumn DataColumn in datatable.Columns)
                            columnsNames.Add(DataColumn.ColumnName);
                        // One T per row in row order, and the catch only rethrows unchanged.
                        result = datatable.AsEnumerable().ToList().ConvertAll<T>(row => GetObject<T>(row, columnsNames));
                        return result;
                    }
                    catch
                    {
                        throw;
                    }
                }
                private static T GetObject<T>(DataRow row, List<string> columnsName) where T : new()
                {
                    // new T() comes from the constraint instead of Activator; property matching
                    // and conversion otherwise follow GetObjectClass.
                    T obj = new T();
                    try
                    {
                        string columnName;
                        string value;
                        PropertyInfo[] Props = typeof(T).GetProperties();

                        foreach (PropertyInfo objProperty in Props)
                        {
                            columnName = columnsName.Find(name => name.ToLower() == objProperty.Name.ToLower());
                            if (!string.IsNullOrEmpty(columnName))
                            {
                                value = row[columnName].ToString();
                                if (!string.IsNullOrEmpty(value))
                                {
                                    if (Nullable.GetUnderlyingType(objProperty.PropertyType) != null)
                                    {
                                        value = row[columnName].ToString().Replace("$", "").Replace(",", ""); //harus ada ini agar nilai money/decimal seperti $123.45 bisa di-convert ke Decimal
                                        objProperty.SetValue(obj, System.Convert.ChangeType(value, Type.GetType(Nullable.GetUnderlyingType(objProperty.PropertyType).ToString())), null);
                                    }
                                    else
                                    {
                                        // Only "%" is stripped here, e.g. "20%" → "20" → 20 for an
                                        // int property.
                                        value = row[columnName].ToString().Replace("%", "");
                                        objProperty.SetValue(obj, System.Convert.ChangeType(value, Type.GetType(objProperty.PropertyType.ToString())), null);
                                    }
                                }
                            }
                        }
                        return obj;
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
        }
    }
}
