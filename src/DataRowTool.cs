/*
 * Extension methods for DataRow: reading a column when the row itself may be null, building an
 * object from a row by matching field names to column names, and writing a placeholder value
 * chosen by column type. DataRowToClass hands each non-DBNull value to
 * Refleksi.SetValueFieldInfoBasedOnTargetType for assignment.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

namespace Garnelia.Common
{
    public static class DataRowTool
    {
        public static object GetKolomValueToleranSourceNull(this DataRow datarow, string namaKolom)
        {
            if (datarow != null)
            {
                // Only a null row is tolerated; a column name the row lacks still throws.
                return datarow[namaKolom];
            }
            else
            {
                return null;
            }
        }

        public static object DataRowToClass(this System.Data.DataRow dataRowSrc, Type typeClass)
        {
            // The type needs a public parameterless constructor.
            object objectTarget = Activator.CreateInstance(typeClass);
            // Static and non-public fields are included too, so each of them needs a same-named
            // column or the indexer throws.
            FieldInfo[] fis = objectTarget.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);

            for (int i = 0; i < fis.Length; i++)
            {
                FieldInfo fi = fis[i];
                string namaKolom = fi.Name;
                object nilaiSrc = dataRowSrc[namaKolom];
                // DBNull columns are skipped, leaving the field at its default.
                if (nilaiSrc != System.DBNull.Value)
                {
                    Refleksi.SetValueFieldInfoBasedOnTargetType(objectTarget, namaKolom, nilaiSrc);
                }
            }
            return objectTarget;
        }

        public static void SetDummyContent(this System.Data.DataRow datarow, System.Data.DataColumn Kolom)
        {
            string fieldtype = Kolom.DataType.ToString();
            switch (fieldtype)
            {
                case "System.String":
                    datarow[Kolom.ColumnName] = "Dummy Value";
                    break;
                case "System.Int64":
                case "System.Decimal":
                case "System.Nullable`1[System.Int64]":
                    datarow[Kolom.ColumnName] = 0;
                    break;

                // Any other column type, such as DateTime, throws.
                default:
                    throw new ApplicationException("LOGIC ERROR: Type not found! All type has to be found.");
            }
        }
    }
}
