/*
 * Exercises the DataTable extensions of Garnelia.Common against small hand-built tables: picking
 * rows by one or two ID columns, sorting, single-value lookups with uniqueness checks, dropping
 * duplicate IDs, column sums, and mapping rows onto objects by column name. Each test builds its
 * own tables, so adding rows in one test cannot change another. The assembly attribute runs all
 * test classes one after another, so tests that redirect Console.Out or pump the WinForms message
 * loop never overlap.
 */
using System;
using System.Data;
using System.Linq;
using Garnelia.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garnelia.Common.Tests
{
    /// <summary>
    /// Target of the row-to-object mappers; its property names match TabelTeks columns ignoring
    /// case, and the nullable types let a missing value stay null.
    /// </summary>
    public class Anggota
    {
        public long? MemberID { get; set; }
        public string NamaAnggota { get; set; }
        public decimal? NilaiSimpanan { get; set; }
    }

    public class DataTableTests
    {
        // Rows (1,1,a), (1,2,b), (2,2,c).
        private static DataTable TabelDuaID()
        {
            var dt = new DataTable("Dua");
            dt.Columns.Add("ID1", typeof(long));
            dt.Columns.Add("ID2", typeof(long));
            dt.Columns.Add("Nama", typeof(string));
            dt.Rows.Add(1L, 1L, "a");
            dt.Rows.Add(1L, 2L, "b");
            dt.Rows.Add(2L, 2L, "c");
            return dt;
        }

        private static DataTable TabelAnggota()
        {
            var dt = new DataTable("Anggota");
            dt.Columns.Add(Kolom.MemberID, typeof(long));
            dt.Columns.Add(Kolom.NamaAnggota, typeof(string));
            dt.Columns.Add(Kolom.NilaiSimpanan, typeof(decimal));
            // Savings are positive, negative and zero, so each sum variant has something to
            // include and something to leave out.
            dt.Rows.Add(1L, "Ana", 5m);
            dt.Rows.Add(2L, "O'Brien", -3m);
            dt.Rows.Add(3L, "Budi", 0m);
            return dt;
        }

        private static string[] Nama(DataTable dt)
        {
            return dt.AsEnumerable().Select(r => r.Field<string>("Nama")).ToArray();
        }

        [Fact]
        public void PickRows_ByIDs_JoinedOrFiltered()
        {
            var dt = TabelDuaID();
            // One column and value match on equality; with a joiner the second condition combines
            // by AND or OR; a single string argument is applied as a filter expression.
            Assert.Equal(new[] { "a", "b" }, Nama(dt.SelectToleranSourceRowEmpty("ID1", 1)));
            Assert.Equal(new[] { "b" }, Nama(dt.SelectToleranSourceRowEmpty("ID1", 1, "AND", "ID2", 2)));
            Assert.Equal(new[] { "a", "b", "c" }, Nama(dt.SelectToleranSourceRowEmpty("ID1", 1, "OR", "ID2", 2)));
            Assert.Equal(new[] { "c" }, Nama(dt.SelectToleranSourceRowEmpty("Nama = 'c'")));

            // A filter that matches nothing still returns a table with all three source columns
            // rather than null.
            var kosong = dt.SelectToleranSourceRowEmpty("ID1", 2, "AND", "ID2", 1);
            Assert.Equal(0, kosong.Rows.Count);
            Assert.Equal(3, kosong.Columns.Count);
        }

        [Fact]
        public void SortRows_DescendingOnACopy()
        {
            var dt = TabelDuaID();
            // Sorting returns a new table, leaving the source in its a, b, c order; a null table
            // gives null instead of throwing.
            Assert.Equal(new[] { "c", "b", "a" }, Nama(dt.SortByKolom("Nama", "DESC")));
            Assert.Equal(new[] { "a", "b", "c" }, Nama(dt));
            Assert.Null(((DataTable)null).SortByKolom("Nama", "DESC"));
        }

        [Fact]
        public void LookUpAndCheck_FoundMissingQuotedAndAmbiguous()
        {
            var dt = TabelAnggota();
            Assert.Equal("O'Brien", dt.LookupBy1KolomID(Kolom.MemberID, 2, Kolom.NamaAnggota));
            // An unknown ID, and a table with no columns at all, give null rather than an
            // exception.
            Assert.Null(dt.LookupBy1KolomID(Kolom.MemberID, 9, Kolom.NamaAnggota));
            // A key value containing an apostrophe must still match in both the UQ lookup and the
            // UQ existence check.
            Assert.Equal(2L, dt.LookupBy1KolomUQ(Kolom.NamaAnggota, "O'Brien", Kolom.MemberID));
            Assert.Null(dt.LookupBy1KolomUQ(Kolom.NamaAnggota, "Tono", Kolom.MemberID));
            Assert.True(dt.DoesExistBy1KolomUQ(Kolom.NamaAnggota, "O'Brien"));
            Assert.False(dt.DoesExistBy1KolomUQ(Kolom.NamaAnggota, "Tono"));
            Assert.Null(new DataTable().LookupBy1KolomID(Kolom.MemberID, 1, Kolom.NamaAnggota));

            var duaID = TabelDuaID();
            Assert.Equal("b", duaID.LookupBy2KolomID("ID1", 1, "ID2", 2, "Nama"));
            Assert.Null(duaID.LookupBy2KolomID("ID1", 2, "ID2", 1, "Nama"));
            Assert.True(duaID.CekAdaExistingBy2KolomID("ID1", 2, "ID2", 2));
            Assert.False(duaID.CekAdaExistingBy2KolomID("ID1", 2, "ID2", 1));
            // ID1 = 1 matches two rows, so a single-column ID lookup that hits more than one row
            // throws ApplicationException.
            Assert.Throws<ApplicationException>(() => duaID.LookupBy1KolomID("ID1", 1, "Nama"));

            // A second row with an existing name makes that name non-unique: the NonUQ check still
            // answers true, while both UQ calls throw.
            dt.Rows.Add(4L, "Ana", 1m);
            Assert.True(dt.DoesExistBy1KolomNonUQ(Kolom.NamaAnggota, "Ana"));
            Assert.False(dt.DoesExistBy1KolomNonUQ(Kolom.NamaAnggota, "Tono"));
            Assert.Throws<ApplicationException>(() => dt.LookupBy1KolomUQ(Kolom.NamaAnggota, "Ana", Kolom.MemberID));
            Assert.Throws<ApplicationException>(() => dt.DoesExistBy1KolomUQ(Kolom.NamaAnggota, "Ana"));
        }

        [Fact]
        public void DropDuplicateIDs_FirstRowOfEachKept()
        {
            // Only the first row per ID1 value stays: a for 1 and c for 2, while b is dropped. A
            // clone has the columns but no rows and gives null.
            Assert.Equal(new[] { "a", "c" }, Nama(TabelDuaID().HapusDuplikatID("ID1")));
            Assert.Null(TabelDuaID().Clone().HapusDuplikatID("ID1"));
        }

        [Fact]
        public void SumAColumn_AllPositiveNegativeAndLong()
        {
            var dt = TabelAnggota();
            // Worked sums: all cells 5 + (-3) + 0 = 2, positives only 5, negatives only -3, and
            // IDs 1 + 2 + 3 = 6.
            Assert.Equal(2m, dt.SumKolomDecimal(Kolom.NilaiSimpanan));
            Assert.Equal(5m, dt.SumKolomDecimal_HanyaCellPositif(Kolom.NilaiSimpanan));
            Assert.Equal(-3m, dt.SumKolomDecimal_HanyaCellNegatif(Kolom.NilaiSimpanan));
            Assert.Equal(6m, dt.SumKolomLong(Kolom.MemberID));
        }

        private static DataTable TabelTeks()
        {
            var dt = new DataTable();
            dt.Columns.Add("memberid", typeof(string));
            dt.Columns.Add("NamaAnggota", typeof(string));
            dt.Columns.Add("NilaiSimpanan", typeof(string));
            dt.Columns.Add("Lebih", typeof(string));
            // Every cell is text, so the mappers must convert "7" to long and "$1,234.50" to
            // decimal, and must tolerate the extra column with no matching member.
            dt.Rows.Add("7", "Ana", "$1,234.50", "x");
            return dt;
        }

        [Fact]
        public void TableToObjects_ByColumnNameIgnoringCase()
        {
            // The Activator path returns an untyped list whose items are cast; the generic path
            // yields typed items directly.
            var list = DataTableTool.DataTableToList.PakaiActivator.ConvertColumn(TabelTeks(), typeof(Anggota));
            var a = (Anggota)list[0];
            Assert.Equal(7L, a.MemberID);
            Assert.Equal("Ana", a.NamaAnggota);
            Assert.Equal(1234.50m, a.NilaiSimpanan);

            var g = DataTableTool.DataTableToList.PakaiGeneric.ConvertKolom<Anggota>(TabelTeks(), new Anggota()).Single();
            Assert.Equal(7L, g.MemberID);
            Assert.Equal(1234.50m, g.NilaiSimpanan);

            // An empty List<Anggota> is built from the Type alone; a null table maps to null.
            var kosong = DataTableTool.DataTableToList.PakaiActivator.BuatListBerisiType(typeof(Anggota));
            Assert.IsType<System.Collections.Generic.List<Anggota>>(kosong);
            Assert.Empty(kosong);
            Assert.Null(DataTableTool.DataTableToList.PakaiActivator.ConvertColumn(null, typeof(Anggota)));

            var salah = TabelTeks();
            // Text that cannot be read as a number makes both paths throw FormatException instead
            // of leaving the member null.
            salah.Rows[0]["NilaiSimpanan"] = "abc";
            Assert.Throws<FormatException>(() => DataTableTool.DataTableToList.PakaiActivator.ConvertColumn(salah, typeof(Anggota)));
            Assert.Throws<FormatException>(() => DataTableTool.DataTableToList.PakaiGeneric.ConvertKolom<Anggota>(salah, new Anggota()));
        }

        [Fact]
        public void RowToObject_TableUserWithDBNullKeptNull()
        {
            var dt = new DataTable();
            dt.Columns.Add("UserID", typeof(long));
            dt.Columns.Add("NamaUser", typeof(string));
            dt.Columns.Add("PrivilegeID", typeof(long));
            dt.Columns.Add("Password", typeof(string));
            dt.Columns.Add("Aktif", typeof(string));
            dt.Columns.Add("RegistrationDate", typeof(DateTime));
            dt.Columns.Add("Foto", typeof(object));
            // PrivilegeID and Foto are DBNull so the test can check that DataRowToClass leaves
            // those TableUser members null.
            var row = dt.Rows.Add(5L, "ana", DBNull.Value, "rahasia", "Y", new DateTime(2020, 1, 2), DBNull.Value);

            var user = (TableUser)row.DataRowToClass(typeof(TableUser));
            Assert.Equal(5L, user.UserID);
            Assert.Equal("ana", user.NamaUser);
            Assert.Null(user.PrivilegeID);
            Assert.Equal(new DateTime(2020, 1, 2), user.RegistrationDate);
            Assert.Null(user.Foto);

            Assert.Equal("ana", row.GetKolomValueToleranSourceNull("NamaUser"));
            Assert.Null(((DataRow)null).GetKolomValueToleranSourceNull("NamaUser"));

            // SetDummyContent writes a text placeholder into a string column and 0 into a long
            // column, but throws for a DateTime column.
            row.SetDummyContent(dt.Columns["NamaUser"]);
            row.SetDummyContent(dt.Columns["UserID"]);
            Assert.Equal("Dummy Value", row["NamaUser"]);
            Assert.Equal(0L, row["UserID"]);
            Assert.Throws<ApplicationException>(() => row.SetDummyContent(dt.Columns["RegistrationDate"]));
        }
    }
}
