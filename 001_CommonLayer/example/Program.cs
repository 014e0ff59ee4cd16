using System;
using System.Collections.Generic;
using System.Data;
using CommonLayer;

/// <summary>
/// The library's example: reads the patrol records from an ST2000 clock device, imports them into the
/// database (DumpTemp, the guard rules, then Information) and prints the main report for their dates.
/// Usage: Example.exe PORT SERVER DATABASE USER PASSWORD
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 5)
        {
            Console.Error.WriteLine("Usage: Example.exe PORT SERVER DATABASE USER PASSWORD");
            return 2;
        }
        new Connection().SetConnection(args[1], args[2], args[3], args[4]);

        ClockCommand clock = new ClockCommand();
        clock.SerialAdd(args[0]);
        clock._SPortList.Open();
        string device = clock.GetDeviceName();
        Information information = new Information();
        var dates = new SortedSet<string>(StringComparer.Ordinal);
        int count = 0;
        for (; clock.GetStatus() > 0; count++)
        {
            // The record text as GuardRecord writes it: card at 3, then X, HHmm MMdd, space, yy (Persian date).
            string text = clock.GetRecord();
            string date = "14" + text.Substring(21, 2) + "/" + text.Substring(16, 2) + "/" + text.Substring(18, 2);
            string time = text.Substring(12, 2) + ":" + text.Substring(14, 2);
            information.InsertToDumpTemp(int.Parse(GuardRecord.Parse(text).CardId), date, time, device, 0, "");
            dates.Add(date);
            clock.GetIncPointer();
        }
        clock._SPortList.Close();

        information.DumpTempRule();
        Console.WriteLine("{0} records read from {1} ({2}); already stored: {3}", count, device, string.Join(", ", dates), information.InsertToInformation());
        if (dates.Count == 0) return 0;

        rptmain report = new rptmain();
        report.UpdateFalg1(0, 0, 0); // no filter: every guard, device and location
        foreach (DataRow row in report.Display(dates.Min, dates.Max, "", "", "00:00", "23:59", 1).Rows)
            Console.WriteLine("{0} {1}  {2}  {3,-12} {4,-16} {5}", row["DDate"], row["TTime"], row["CartID"], row["LocationName"], row["Name1"], row["DeviceName"]);
        return 0;
    }
}
