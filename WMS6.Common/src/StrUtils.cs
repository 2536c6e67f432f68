using System;

namespace WMS6.Common
{
    /// <summary>
    /// String and date helpers.
    /// </summary>
    public class StrUtils
    {
        /// <summary>
        /// The date without its time of day.
        /// </summary>
        public static DateTime FormatDate(DateTime date)
        {
            return date.Date;
        }
    }
}
