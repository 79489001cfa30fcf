/*
 * Adds a ToDate extension that wraps any DateTime in a new Date.
 */
using System;

namespace Garnelia.Common
{
    public static class DateTimeExtensions
    {
        public static Date ToDate(this DateTime dt)
        {
            return new Date(dt);
        }
    }      
}
