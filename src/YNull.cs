/*
 * Ties a string that is either "Y" or null to a checkbox-like object's Checked property through
 * reflection. Setting Nilai writes Checked. User toggles come back through the CheckedChanged
 * handler, which rewrites _nilai. The _suspendCheckedChangedEvent flag keeps a programmatic write
 * from echoing back into _nilai.
 */
using System.Windows.Forms;
using System;
using System.Reflection;

namespace Garnelia.Common
{
    public class YNull
    {
        private bool _suspendCheckedChangedEvent;
        private readonly object _checkEditDependent;
        private readonly PropertyInfo _propertyInfoChecked;
        
        private string _nilai;
        public string Nilai
        {
            get { return _nilai; }
            set
            {
                // If writing Checked raises CheckedChanged, the handler sees this flag and returns
                // early, so the value below is the one kept.
                _suspendCheckedChangedEvent = true;
                switch (value)
                {
                    case "Y":
                        _propertyInfoChecked.SetValue(_checkEditDependent, true, null);
                        break;
                    case null:
                        _propertyInfoChecked.SetValue(_checkEditDependent, false, null);
                        break;
                    default:
                        // Any value other than "Y" or null throws and is not stored. The flag is
                        // cleared first, so later user clicks still reach _nilai.
                        _suspendCheckedChangedEvent = false;
                        throw new ApplicationException("LOGIC ERROR: YNull only has values of 'Y' and null only!");
                }
                // Stored only after Checked has been written, so a failed SetValue leaves the old
                // _nilai.
                _nilai = value;
                _suspendCheckedChangedEvent = false;
            }
        }

        public YNull(object checkEditDependent)
        {
            _checkEditDependent = checkEditDependent;
            // The dependent object must expose a public instance Checked property and a
            // CheckedChanged event.
            _propertyInfoChecked = checkEditDependent.GetType().GetProperty("Checked",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            Refleksi.SubscribeToEventHandler(checkEditDependent, "CheckedChanged", new Action<object, EventArgs>(checkEditDependent_CheckedChanged_Event));
        }

        private void checkEditDependent_CheckedChanged_Event(object sender, EventArgs e)
        {
            if (_suspendCheckedChangedEvent) { return; }

            // Reads Checked back from the control rather than from sender or the event args.
            var checkEditChecked = (bool)_propertyInfoChecked.GetValue(_checkEditDependent, null); //-> Checked
            // For example, a user unticking the box gives Checked false and sets _nilai to null,
            // and ticking it gives "Y".
            if (checkEditChecked == false) { _nilai = null; return; }
            if (checkEditChecked == true) { _nilai = "Y"; }
        }
    }
}
