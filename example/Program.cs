/*
 * Builds an in-memory member table of three rows, prints one member's name found by its ID and the
 * grouped total of all savings, then writes the table as comma-separated text to the path given as
 * the first argument.
 */
using System;
using System.Data;
using Garnelia.Common;

namespace Contoh
{
    /// <summary>
    /// Contoh pemakaian Garnelia.Common: lookup anggota, total simpanan, export CSV.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            DataTable anggota = new DataTable("Anggota");
            anggota.Columns.Add(Kolom.MemberID, typeof(Int64));
            anggota.Columns.Add(Kolom.NamaAnggota, typeof(string));
            anggota.Columns.Add(Kolom.NilaiSimpanan, typeof(decimal));
            anggota.Rows.Add(1L, "Ana", 1250000m);
            anggota.Rows.Add(2L, "Budi", 750000.5m);
            anggota.Rows.Add(3L, "O'Brien", 2000000m);

            Console.WriteLine("Anggota 2: " + anggota.LookupBy1KolomID(Kolom.MemberID, 2, Kolom.NamaAnggota));
            Console.WriteLine("Total simpanan: " + anggota.SumKolomDecimal(Kolom.NilaiSimpanan).FormatKe3DigitUangIndoTanpaDecimalPlace());

            // Running with no arguments throws IndexOutOfRangeException here, after both console
            // lines have been printed.
            anggota.ExportKeCommaSeperatedCSV(args[0]);
            Console.WriteLine("CSV ditulis ke " + args[0]);
        }
    }
}
