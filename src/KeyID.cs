/*
 * Pairs a nullable Int64 ID with a RejectNullSaatDBSave setting, which is RejectOnUpdate when the
 * constructor gets no argument.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Garnelia.Common
{
    public class KeyID
    {
        public Int64? ID { get; set; }
        public RejectNullSaatDBSave RejectNullSaatDBSave { get; set; }

        public KeyID(RejectNullSaatDBSave rejectNullSaatDBSave = RejectNullSaatDBSave.RejectOnUpdate)
        {
            this.RejectNullSaatDBSave = rejectNullSaatDBSave;
        }
    }
}
