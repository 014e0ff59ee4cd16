using System;

namespace CommonLayer
{
    /// <summary>
    /// Implementations hold a port named by PortName (COM1 to COM9). Dispose releases it.
    /// </summary>
    public interface IGuardDevice : IDisposable
    {
        /// <summary>
        /// نام دستگاه: از قبیل COM1,COM2,...,COM9 را دریافت میکند
        /// </summary>
        string PortName { get; }

        bool Connected { get; }

        /// <summary>
        /// این متد برای اتصال عمل میکند
        /// </summary>
        bool Connect();

        /// <summary>
        /// این متد برای قطع ارتباط عمل میکند
        /// </summary>
        bool Disconnect();

        /// <summary>
        /// تست نحوه ارتباط با دستگاه را انجام میدهد
        /// </summary>
        bool TestConnection();

        /// <summary>
        /// The meaning of the returned code is left to each implementation.
        /// </summary>
        int GetStatus();

        /// <summary>
        /// فرمت تاریخ و ساعت دستگاه را دریافت میکند
        /// </summary>
        void GetDateTime(out DateTime deviceDateTime);

        /// <summary>
        /// فرمت تاریخ و ساعت دستگاه 
        /// </summary>
        bool SetDateTime(DateTime deviceDateTime);

        /// <summary>
        /// فرمت رکورد را انتقال میدهد
        /// </summary>
        GuardRecord GetRecord();

        bool NextRecord();

        /// <summary>
        /// نام دستگاه را دریافت میکند
        /// </summary>
        string GetDeviceName();

        bool SetDeviceName(string deviceName);

        /// <summary>
        /// شماره سریال دستگاه را هم از می آرد
        /// </summary>
        string GetSerialNumber();

        /// <summary>
        /// تعداد کلیک های دستگاه را میگیرد
        /// </summary>
        string GetNumberOfClick();
    }
}
