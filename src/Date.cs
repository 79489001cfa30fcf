using System;

namespace Garnelia.Common
{
    /// <summary>
    /// Calendar date only: the time of day of the DateTime it is made from is dropped.
    /// </summary>
    public class Date
    {
        public DateTime Tanggal { get; }

        public Date(DateTime dt)
        {
            Tanggal = dt.Date;
        }
    }
}
