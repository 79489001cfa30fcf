/*
 * Tests the reflection helpers in Refleksi: reading static fields, field lists and properties,
 * writing and reading fields by name on a plain object and on a form whose editors sit inside a
 * panel, and attaching an action to an event given by name. Isian's fields cover the type
 * conversions the setter must make, and FormIsian holds one editor of each kind that is set and
 * read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garnelia.Common;
using Xunit;

namespace Garnelia.Common.Tests
{
    public class Isian
    {
        /// <summary>
        /// KeyID and YNull wrap their value: setting DBNull reads back as null, and KeyID also
        /// reads 0 as null.
        /// </summary>
        public KeyID ID = new KeyID();
        public YNull Aktif = new YNull(new CheckBox());
        public string Nama;
        public int? Umur;
        public long? Nomor;
        public decimal? Nilai;
        public DateTime? Tanggal;
        public Bitmap Foto;
        /// <summary>
        /// Being readonly, this field is left unchanged by the setter, without an exception.
        /// </summary>
        public readonly string Tetap = "asli";
        /// <summary>
        /// A double field has no supported conversion, so both setting and reading it throw
        /// ApplicationException.
        /// </summary>
        public double Angka;
    }

    public class FormIsian : Form
    {
        private TextEdit Nama = new TextEdit { Name = "Nama" };
        private ComboBoxEdit Jenis = new ComboBoxEdit { Name = "Jenis" };
        private MemoEdit Catatan = new MemoEdit { Name = "Catatan" };
        private DateEdit Tanggal = new DateEdit { Name = "Tanggal" };
        private CheckEdit Aktif = new CheckEdit { Name = "Aktif" };
        private PictureEdit Foto = new PictureEdit { Name = "Foto" };
        private SimpleButton Simpan = new SimpleButton { Name = "Simpan" };

        public FormIsian()
        {
            var panel = new Panel();
            // The editors sit in a Panel rather than directly on the form, so finding them by name
            // means searching nested controls.
            panel.Controls.AddRange(new Control[] { Nama, Jenis, Catatan, Tanggal, Aktif, Foto, Simpan });
            Controls.Add(panel);
        }
    }

    public class RefleksiTests
    {
        /// <summary>
        /// Order matches the values array in FillAndReadFields_OnAFormWithEditors.
        /// </summary>
        private static readonly string[] NamaEditor = { "Nama", "Jenis", "Catatan", "Tanggal", "Aktif", "Foto", "Simpan" };

        [Fact]
        public void ReadMembers_StaticFieldsFieldInfosAndProperties()
        {
            // Kolom's static field holds its own name; the count pins Kolom at 20 static fields,
            // and TableUser has none.
            Assert.Equal("MemberID", Refleksi.GetStaticFieldInClass(typeof(Kolom), "MemberID"));
            var semua = Refleksi.GetAllStaticFieldInClass(typeof(Kolom));
            Assert.Equal(20, semua.Count);
            Assert.Contains("NIK", semua);
            Assert.Empty(Refleksi.GetAllStaticFieldInClass(typeof(TableUser)));

            // TableUser exposes seven fields, among them Foto.
            Assert.Equal(7, Refleksi.CollectAllFieldInfo(new TableUser()).Count);
            Assert.Contains("Foto", Refleksi.CollectAllFieldInfoName(new TableUser()));

            var k = new Kembali();
            k.RefleksiPropertySetValue("PesanError", "gagal");
            Assert.Equal("gagal", k.RefleksiPropertyGetValue("PesanError"));
        }

        [Fact]
        public void FillAndReadFields_OnAClass()
        {
            var isian = new Isian();
            var foto = new Bitmap(2, 2);
            var tanggal = new DateTime(2021, 3, 4);
            // Each entry is field name, value given and value expected back, converted to the
            // field's type: 42 becomes "42", "30" becomes 30, 9 becomes 9L, and "2.5" becomes
            // 2.5m.
            object[][] nilai =
            {
                new object[] { "ID", 12L, 12L }, new object[] { "Aktif", "Y", "Y" }, new object[] { "Nama", 42, "42" },
                new object[] { "Umur", "30", 30 }, new object[] { "Nomor", 9, 9L }, new object[] { "Nilai", "2.5", 2.5m },
                new object[] { "Tanggal", tanggal, tanggal }, new object[] { "Foto", foto, foto },
            };
            foreach (var n in nilai)
            {
                Refleksi.SetValueFieldInfoBasedOnTargetType(isian, (string)n[0], n[1]);
                Assert.Equal(n[2], Refleksi.GetValueFieldInfo(isian, (string)n[0], true));
            }
            foreach (var n in nilai)
            {
                // DBNull clears every field, wrapped ones included, to null.
                Refleksi.SetValueFieldInfoBasedOnTargetType(isian, (string)n[0], DBNull.Value);
                Assert.Null(Refleksi.GetValueFieldInfo(isian, (string)n[0], true));
            }

            // A key of 0 reads back as null, like DBNull.
            Refleksi.SetValueFieldInfoBasedOnTargetType(isian, "ID", 0);
            Assert.Null(Refleksi.GetValueFieldInfo(isian, "ID", true));
            Refleksi.SetValueFieldInfoBasedOnTargetType(isian, "Tetap", "baru");
            Assert.Equal("asli", isian.Tetap);
            // A missing field gives null when the last argument is false and throws
            // ApplicationException when it is true.
            Assert.Null(Refleksi.GetValueFieldInfo(isian, "TidakAda", false));
            Assert.Throws<ApplicationException>(() => Refleksi.GetValueFieldInfo(isian, "TidakAda", true));
            Assert.Throws<ApplicationException>(() => Refleksi.SetValueFieldInfoBasedOnTargetType(isian, "Angka", 1.5));
            Assert.Throws<ApplicationException>(() => Refleksi.GetValueFieldInfo(isian, "Angka", true));
        }

        [Fact]
        public void FillAndReadFields_OnAFormWithEditors()
        {
            var form = new FormIsian();
            var foto = new Bitmap(3, 2);
            var tanggal = new DateTime(2021, 3, 4);
            // One value per editor: text for the three text editors, a DateTime for the date
            // editor, a bool for the check editor, image bytes for the picture editor, and a value
            // the button ignores.
            object[] nilai = { "Ana", "Pria", "catatan", tanggal, true, CommonTool.ImageKeByteArray(foto), "abaikan" };
            for (int i = 0; i < NamaEditor.Length; i++)
            {
                Refleksi.SetValueFieldInfoBasedOnTargetType(form, NamaEditor[i], nilai[i]);
            }
            Assert.Equal("Ana", Refleksi.GetValueFieldInfo(form, "Nama", true));
            Assert.Equal("Pria", Refleksi.GetValueFieldInfo(form, "Jenis", true));
            Assert.Equal("catatan", Refleksi.GetValueFieldInfo(form, "Catatan", true));
            Assert.Equal(tanggal, Refleksi.GetValueFieldInfo(form, "Tanggal", true));
            Assert.Equal(true, Refleksi.GetValueFieldInfo(form, "Aktif", true));
            // Bytes set into the picture editor come back as an Image of the same size.
            Assert.Equal(new Size(3, 2), ((Image)Refleksi.GetValueFieldInfo(form, "Foto", true)).Size);
            Assert.Null(Refleksi.GetValueFieldInfo(form, "Simpan", true));

            // An empty string reads back as null from a text editor.
            Refleksi.SetValueFieldInfoBasedOnTargetType(form, "Nama", "");
            Assert.Null(Refleksi.GetValueFieldInfo(form, "Nama", true));

            foreach (var nama in NamaEditor)
            {
                // Null clears every editor; the check editor then reads false rather than null.
                Refleksi.SetValueFieldInfoBasedOnTargetType(form, nama, null);
            }
            Assert.Null(Refleksi.GetValueFieldInfo(form, "Jenis", true));
            Assert.Null(Refleksi.GetValueFieldInfo(form, "Tanggal", true));
            Assert.Equal(false, Refleksi.GetValueFieldInfo(form, "Aktif", true));
            Assert.Null(Refleksi.GetValueFieldInfo(form, "Foto", true));
        }

        [Fact]
        public void AttachToAnEventByName_BothOverloadsRunTheAction()
        {
            var button = new Button();
            int jumlah = 0;
            object pengirim = null;
            // The event name matches ignoring case; both the parameterless action and the
            // sender-and-args action run once per click, the latter receiving the button as
            // sender.
            Refleksi.SubscribeToEventHandler(button, "click", () => jumlah++);
            Refleksi.SubscribeToEventHandler(button, "Click", (s, e) => pengirim = s);
            button.PerformClick();
            Assert.Equal(1, jumlah);
            Assert.Same(button, pengirim);
        }
    }
}
