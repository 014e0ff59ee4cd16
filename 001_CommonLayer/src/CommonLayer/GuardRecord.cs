/*
 * Holds one card-read record (device address, card id, timestamp, sequence character and device
 * name) and turns it into a single text line that starts with three control characters, or reads
 * the card id back from such a line. GetString and ToString build the same line, and both call
 * GetRecordDateTime, whose calendar depends on DateTimeFormat, so that property has to be set
 * before formatting. Parse fills only CardId, and TryParse wraps it and turns any exception into
 * false.
 */
using System;


namespace CommonLayer
{
    public class GuardRecord
    {
        private bool isValidRecord;

        public string RawData { get; set; }
        public string DeviceAddress { get; set; }
        public string CardId { get; set; }
        public DateTime DateTime { get; set; }
        public char Sequnce { get; set; }
        public string DeviceName { get; set; }
        public bool IsValidRecord { get { return this.isValidRecord; } set { this.isValidRecord = value; } }

        /// <summary>
        /// A value of 1 selects the Gregorian day, month and two-digit year in GetRecordDateTime.
        /// The default of 0 on a new object, and every other value, takes the branch that uses
        /// ClsDateTime.GetFarsiDate.
        /// </summary>
        public int DateTimeFormat { get; set; }

        public GuardRecord()
        {}

        public GuardRecord(string rawData, string deviceAddress, string cardId, DateTime dateTime, char sequnce, string deviceName)
        {
            this.RawData = rawData;
            this.DeviceAddress = deviceAddress;
            this.CardId = cardId;
            this.DateTime = dateTime;
            this.Sequnce = sequnce;
            this.DeviceName = deviceName;
        }

        public string GetString()
        {
            // TimeOfDay prints as hh:mm:ss, so removing the colons and keeping four characters
            // leaves hhmm. For 14:05:30 this gives 140530 and then 1405.
            string time = DateTime.TimeOfDay.ToString().Replace(":", "").Substring(0, 4);

            string day, month, year;
            GetRecordDateTime(out day, out month, out year);

            string dateTimeString = time + month + day + " " + year;
            string startOfHeading = Convert.ToChar(1).ToString();
            // The line runs in this order: three U+0001 characters, DeviceAddress, CardId, the
            // letter X, hhmm followed by month and day, a space, the two-digit year, Sequnce,
            // DeviceName, a comma, Sequnce again, and a newline. A null string property adds
            // nothing to the line.
            return startOfHeading + startOfHeading + startOfHeading + DeviceAddress + CardId + "X" + dateTimeString
                             + Sequnce.ToString() + DeviceName + "," + Sequnce.ToString() + System.Environment.NewLine;
        }

        public override string ToString()
        {
            string time = DateTime.TimeOfDay.ToString().Replace(":", "").Substring(0, 4);

            string day, month, year;
            GetRecordDateTime(out day, out month, out year);

            string dateTimeString = time + month + day + " " + year;
            string startOfHeading = Convert.ToChar(1).ToString();
            return startOfHeading + startOfHeading + startOfHeading + DeviceAddress + CardId + "X" + dateTimeString
                             + Sequnce.ToString() + DeviceName + "," + Sequnce.ToString() + System.Environment.NewLine;
        }

        public static GuardRecord Parse(string rawData)
        {
            if (string.IsNullOrEmpty(rawData)) throw new ArgumentException("rawData");

            GuardRecord guardRecord = new GuardRecord();
            // Takes the eight characters that start at index 3, after the first three. Input
            // shorter than 11 characters makes Substring throw ArgumentOutOfRangeException, and no
            // other property is filled.
            guardRecord.CardId = rawData.Substring(3, 8);
            return guardRecord;

        }

        public static bool TryParse(string rawData, out GuardRecord guardRecord)
        {
            guardRecord = null;
            try
            {
                guardRecord = Parse(rawData);
                return true;
            }
            catch (Exception)
            {
                // Any failure, including the ArgumentException for null or empty input, returns
                // false and leaves guardRecord null.
                return false;
            }
        }

        private void GetRecordDateTime(out string day, out string month, out string year)
        {
            switch (DateTimeFormat)
            {
                case 1:
                    day = DateTime.Day.ToString().PadLeft(2, '0');
                    month = DateTime.Month.ToString().PadLeft(2, '0');
                    // Takes characters 2 and 3 of the year text, which are the last two digits of
                    // a four-digit year.
                    year = DateTime.Year.ToString().Substring(2, 2).PadLeft(2, '0');
                    break;
                case 2:
                default:
                    // Reads fixed positions of the returned string: characters 2-3 as the year,
                    // 5-6 as the month and 8-9 as the day. That string therefore needs at least 10
                    // characters, or Substring throws.
                    string farsiDate = ClsDateTime.GetFarsiDate(DateTime);
                    month = farsiDate.Substring(5, 2);
                    day = farsiDate.Substring(8, 2);
                    year = farsiDate.Substring(2, 2);
                    break;
            }
        }
    }
}
