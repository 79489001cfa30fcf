/*
 * Holds one user's data in public fields; when filled through DataRowToClass, each field name
 * needs a matching column.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;

namespace Garnelia.Common
{
    public class TableUser
    {
        public Int64? UserID;
        public string NamaUser;
        public Int64? PrivilegeID;
        public string Password;
        public string Aktif;
        public DateTime? RegistrationDate;
        public Bitmap Foto;
    }
}
