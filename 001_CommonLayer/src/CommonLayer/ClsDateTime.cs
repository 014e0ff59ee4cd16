/*
 * Converts a DateTime to its Persian-calendar date text, for display or storage.
 */
using System;
using System.Globalization;

namespace CommonLayer
{
    public class ClsDateTime
    {
        /// <summary>
        /// The Persian-calendar date as yyyy/MM/dd.
        /// </summary>
        public static string GetFarsiDate(DateTime date)
        {
            PersianCalendar calendar = new PersianCalendar();
            // Zero padding keeps the positions fixed: year 1402, month 7, day 5 gives 1402/07/05.
            return calendar.GetYear(date).ToString("0000") + "/" + calendar.GetMonth(date).ToString("00") + "/" + calendar.GetDayOfMonth(date).ToString("00");
        }
    }
}
