/*
 * Tests ClockCommand against the device script, which each test starts on a pseudo-terminal in its
 * own temporary folder, fed with the three Records as GuardRecord text. The constructor waits for
 * the port to appear and opens the serial port. Dispose closes the port, stops the process and
 * removes the folder. The tests walk the record pointer, parse cards, set the device name and
 * time, and reach protected commands through DerivedClock.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace CommonLayer.Tests
{
    /// <summary>
    /// The ST2000 clock device through ClockCommand, against its stand-in stubs/st2000/device.py,
    /// which each test starts on a pseudo-terminal with its own records (the test host loads the serialpty shim).
    /// </summary>
    public class ClockTests : IDisposable
    {
        /// <summary>
        /// GetStatus counts the records still to read: 3 at the start, then one fewer after each
        /// GetIncPointer, and 0 after all three.
        /// </summary>
        static readonly GuardRecord[] Records =
        {
            new GuardRecord("", "", "10450001", new DateTime(2026, 12, 10, 8, 5, 0), '1', "GATE"),
            new GuardRecord("", "", "10450002", new DateTime(2026, 12, 10, 9, 40, 0), '2', "GATE"),
            new GuardRecord("", "", "10450003", new DateTime(2026, 12, 11, 23, 55, 0), '3', "GATE"),
        };

        /// <summary>
        /// A unique folder per instance, so no two tests share a port or records file.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "st2000-" + Guid.NewGuid().ToString("N"));
        readonly Process device;
        readonly DerivedClock clock = new DerivedClock();

        /// <summary>ClockCommand with Clock's protected commands at hand, as a class derived from Clock has them.</summary>
        class DerivedClock : ClockCommand
        {
            public string Send(byte[] command) { return ExeCommand(command, 0); }
            public byte[] Read(string command) { return ReadCommand(command); }
            /// <summary>
            /// With these flags the digits are appended as byte values: {9} and "42" give {9, 4,
            /// 2}.
            /// </summary>
            public byte[] WithChecksum(byte[] bytes, string digits) { return ConcatToBytes(bytes, digits, true, true); }
        }

        public ClockTests()
        {
            Directory.CreateDirectory(folder);
            string records = Path.Combine(folder, "records.txt"), port = Path.Combine(folder, "ttyST2000");
            // The file holds the records back to back, each as its GetString text.
            File.WriteAllText(records, string.Concat(Records.Select(r => r.GetString())));
            // The paths are quoted so that a temp path with spaces stays one argument each.
            device = Process.Start(new ProcessStartInfo("python3", "\"" + DevicePy() + "\" \"" + port + "\" \"" + records + "\"") { UseShellExecute = false });
            // Polls up to 100 times, 50 ms apart, about 5 s. If the port never appears, opening it
            // fails and the catch below cleans up.
            for (int i = 0; i < 100 && !File.Exists(port); i++) Thread.Sleep(50);
            try
            {
                clock.SerialAdd(port);
                clock._SPortList.Open();
            }
            catch
            {
                Dispose(); // xunit disposes no test whose constructor failed
                throw;
            }
        }

        public void Dispose()
        {
            clock._SPortList.Close();
            device.Kill();
            // Waits for the exit before deleting, so the process is gone before its port and
            // records files are removed.
            device.WaitForExit();
            Directory.Delete(folder, true);
        }

        static string DevicePy()
        {
            // Walks up from the test binaries to the first folder that holds
            // stubs/st2000/device.py.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "stubs", "st2000", "device.py");
                if (File.Exists(path)) return path;
            }
            throw new FileNotFoundException("stubs/st2000/device.py");
        }

        static DateTime ReadClock(string text)
        {
            // Device time text such as "08301210 26" reads as 10 Dec 2026 08:30.
            return DateTime.ParseExact(text, "HHmmMMdd yy", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ReadsTheDevice()
        {
            Assert.Equal(3, clock.GetStatus());
            // GetRecord returns the current record without advancing. TrimEnd drops the trailing
            // line break before the texts are compared.
            Assert.Equal(Records[0].GetString().TrimEnd(), clock.GetRecord().TrimEnd());
            clock.GetIncPointer();
            Assert.Equal(2, clock.GetStatus());
            Assert.Equal(Records[1].GetString().TrimEnd(), clock.GetRecord().TrimEnd());
            Assert.Equal("ST2000", clock.GetDeviceName());
            // The window allows for the minutes that pass between the device's reading and the
            // test's check.
            Assert.InRange(ReadClock(clock.GetDateTime()), DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void RecordsParseToTheirCards()
        {
            foreach (GuardRecord record in Records)
            {
                Assert.Equal(record.CardId, GuardRecord.Parse(clock.GetRecord()).CardId);
                clock.GetIncPointer();
            }
            Assert.Equal(0, clock.GetStatus());
        }

        [Fact]
        public void SetsNameAndDateTime()
        {
            // The name is set in two calls: the command first, then GetString with the value,
            // which GetDeviceName then reads back.
            clock.GetDeviceName2();
            clock.GetString("POST-7");
            Assert.Equal("POST-7", clock.GetDeviceName());

            DateTime when = new DateTime(2025, 3, 21, 6, 30, 0);
            clock.GetCommandSetDateTime();
            // Seconds are zero, so the parsed reply equals the time exactly.
            clock.GetString(when.ToString("HHmmMMdd yy", CultureInfo.InvariantCulture));
            Assert.Equal(when, ReadClock(clock.GetDateTime()));

            // SetDateTime takes the host's current time.
            clock.SetDateTime();
            Assert.InRange(ReadClock(clock.GetDateTime()), DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void DerivedCommandsKeepTheReply()
        {
            Assert.Equal("OK", clock.Send(new byte[] { 23 }));
            // Read returns the raw reply bytes; here they are the first 20 characters of the first
            // record.
            Assert.Equal(Records[0].GetString().Substring(0, 20), System.Text.Encoding.ASCII.GetString(clock.Read("\u0003")));
            Assert.Equal(new byte[] { 9, 4, 2 }, clock.WithChecksum(new byte[] { 9 }, "42"));
        }
    }
}
