// Stand-in for the DevExpress editors that Refleksi matches by type name (DevExpress is served by
// no registry here). Each is a plain WinForms control, so Controls.Find finds it by Name, with
// only the property that Refleksi reads and writes.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class TextEdit : Control
    {
        public object EditValue { get; set; }
    }

    public class ComboBoxEdit : TextEdit { }

    public class MemoEdit : TextEdit { }

    public class DateEdit : TextEdit { }

    public class CheckEdit : CheckBox { }

    public class PictureEdit : PictureBox { }

    public class SimpleButton : Button { }
}
