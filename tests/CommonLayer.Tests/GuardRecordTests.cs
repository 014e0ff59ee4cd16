/*
 * Tests GuardRecord's text form in both date settings, and parsing the card back from that text,
 * including empty and null input.
 */
using System;
using Xunit;

namespace CommonLayer.Tests
{
    public class GuardRecordTests
    {
        /// <summary>
        /// Every record text begins with these three characters.
        /// </summary>
        private static readonly string Start = new string((char)1, 3);

        [Fact]
        public void RecordTextCarriesTheDateInTheChosenCalendar()
        {
            GuardRecord record = new GuardRecord("", "", "00001234", new DateTime(2026, 12, 10, 8, 30, 0), 'A', "DEV1");
            // Setting 1 writes the Gregorian time and date, "0830 1210 26". Setting 2 writes the
            // same day as 1405/09/19, "0919 05".
            record.DateTimeFormat = 1;
            Assert.Equal(Start + "00001234X08301210 26ADEV1,A" + Environment.NewLine, record.GetString());
            record.DateTimeFormat = 2;
            Assert.Equal(Start + "00001234X08300919 05ADEV1,A" + Environment.NewLine, record.ToString());
            Assert.Equal("1405/09/19", ClsDateTime.GetFarsiDate(new DateTime(2026, 12, 10)));
        }

        [Fact]
        public void ParseReadsTheCardAndRefusesAnEmptyRecord()
        {
            GuardRecord record = new GuardRecord("", "", "00001234", new DateTime(2026, 12, 10, 8, 30, 0), 'A', "DEV1");
            Assert.Equal("00001234", GuardRecord.Parse(record.GetString()).CardId);

            // Parse throws on empty text; TryParse gives false and a null record for null.
            Assert.Throws<ArgumentException>(() => GuardRecord.Parse(""));
            GuardRecord parsed;
            Assert.False(GuardRecord.TryParse(null, out parsed));
            Assert.Null(parsed);
            Assert.True(GuardRecord.TryParse(record.GetString(), out parsed));
        }
    }
}
