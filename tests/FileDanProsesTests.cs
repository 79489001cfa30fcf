/*
 * Covers delimited file export with spreadsheet column letters, image byte conversion, the admin
 * check, running shell commands judged by their stderr, the single-instance guard, and time and
 * memory measuring. Each test instance gets its own temporary folder, created in the constructor
 * and removed with all its contents by Dispose, so files written by one test never meet another's.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Garnelia.Common;
using Xunit;

namespace Garnelia.Common.Tests
{
    public class FileDanProsesTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "garnelia-" + Guid.NewGuid().ToString("N"));

        public FileDanProsesTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void Export_ColumnNamesAndDelimitedFiles()
        {
            // Indices are zero-based: 0 is A, 25 is Z, 26 rolls over to AA, and 701 = 26 * 26 + 25
            // is ZZ.
            Assert.Equal("A", MSExcelTool.ColumnNameFromIndex(0));
            Assert.Equal("Z", MSExcelTool.ColumnNameFromIndex(25));
            Assert.Equal("AA", MSExcelTool.ColumnNameFromIndex(26));
            Assert.Equal("ZZ", MSExcelTool.ColumnNameFromIndex(701));

            var dt = new DataTable();
            dt.Columns.Add("Nama", typeof(string));
            dt.Columns.Add("Nilai", typeof(int));
            dt.Rows.Add("Ana", 5);
            // A DBNull cell is written as an empty field, so its line begins with the delimiter.
            dt.Rows.Add(DBNull.Value, 7);

            string txt = Path.Combine(_folder, "anggota.txt"), csv = Path.Combine(_folder, "anggota.csv");
            dt.ExportKeTabDelimitedTXT(txt);
            dt.ExportKeCommaSeperatedCSV(csv);
            Assert.Equal(new[] { "Nama\tNilai", "Ana\t5", "\t7" }, File.ReadAllLines(txt));
            Assert.Equal(new[] { "Nama,Nilai", "Ana,5", ",7" }, File.ReadAllLines(csv));
        }

        [Fact]
        public void ImagesAndAdmin_PngRoundTripBadBytesAndRole()
        {
            var gambar = new Bitmap(3, 2);
            gambar.SetPixel(1, 1, Color.Red);
            // Bytes made from the bitmap must rebuild the same size and the exact ARGB of the red
            // pixel.
            var kembali = (Bitmap)CommonTool.ByteArrayToImage(CommonTool.ImageKeByteArray(gambar));
            Assert.Equal(new Size(3, 2), kembali.Size);
            Assert.Equal(Color.Red.ToArgb(), kembali.GetPixel(1, 1).ToArgb());
            // Bytes that are not an image, and null, give null rather than an exception.
            Assert.Null(CommonTool.ByteArrayToImage(new byte[] { 1, 2, 3 }));
            Assert.Null(CommonTool.ByteArrayToImage(null));

            // Expects running as the root user to count as admin.
            Assert.Equal(Environment.UserName == "root", CommonTool.IsRunAsAdmin());
        }

        [Fact]
        public void RunCommands_InOrderAndJudgedByStderr()
        {
            var wrapper = new ProcessWrapper();
            string berkas = Path.Combine(_folder, "urut.txt");
            // Commands run in list order: the first creates the file and the second appends to it.
            var hasil = wrapper.RunWaitExternalExeViaCMD(new List<string> { "echo satu > " + berkas, "echo dua >> " + berkas });
            Assert.True(hasil.Sukses);
            Assert.Equal(string.Empty, hasil.PesanError);
            Assert.Equal(new[] { "satu", "dua" }, File.ReadAllLines(berkas));

            // Success is judged from stderr text: an ERROR line with a code fails the call, while
            // a WARNING line still succeeds, and either text is returned in PesanError.
            var ditolak = wrapper.RunWaitExternalExeViaCMD("echo 'ERROR(3): Access is denied' >&2");
            Assert.False(ditolak.Sukses);
            Assert.Contains("Access is denied", ditolak.PesanError);

            var peringatan = wrapper.RunWaitExternalExeViaCMD("echo 'WARNING: disk hampir penuh' >&2");
            Assert.True(peringatan.Sukses);
            Assert.Contains("disk hampir penuh", peringatan.PesanError);

            // More stderr than a pipe holds while stdout is still open must not hang the call.
            var banyak = System.Threading.Tasks.Task.Run(() => wrapper.RunWaitExternalExeViaCMD("echo ok; head -c 200000 /dev/zero | tr '\\0' e >&2"));
            // Waiting on a separate task with a timeout turns a hang into a failed assertion
            // instead of a stuck run.
            Assert.True(banyak.Wait(20000));
            // All 200000 characters written to stderr reach PesanError, with nothing trimmed or
            // added.
            Assert.Equal(200000, banyak.Result.PesanError.Length);
        }

        [Fact]
        public void OneInstanceOnly_SecondCallSeesTheFirst()
        {
            string nama = "GarneliaTes" + Guid.NewGuid().ToString("N");
            // The first call with a fresh name reports no running instance; the second, in the
            // same process, sees the first.
            Assert.False(Mutek.SudahAdaInstanceProgramIniRunning(false, false, nama));
            Assert.True(Mutek.SudahAdaInstanceProgramIniRunning(false, false, nama));
        }

        [Fact]
        public void Measuring_ElapsedTimeAndMemorySize()
        {
            var lama = Console.Out;
            var tulisan = new StringWriter();
            // Console.Out is swapped to capture the elapsed-time line, then restored in finally
            // even if the call throws.
            Console.SetOut(tulisan);
            try
            {
                new UkurWaktu("info").StopDanShowElapsedTime();
            }
            finally
            {
                Console.SetOut(lama);
            }
            // Expects exactly one line: the label, then a whole-number elapsed value.
            Assert.Matches(new Regex(@"^Elapsed Time -> info : \d+\r?\n$"), tulisan.ToString());

            DebuggerMemoryObject.MulaiUkur();
            var besar = new byte[8 * 1024 * 1024];
            DebuggerMemoryObject.AkhirUkur(besar);
            // The static field size, read through reflection, must exceed half the array length
            // after measuring around the allocation.
            Assert.True((long)Refleksi.GetStaticFieldInClass(typeof(DebuggerMemoryObject), "size") > besar.Length / 2);
        }
    }
}
