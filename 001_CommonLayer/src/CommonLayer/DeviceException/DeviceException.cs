/*
 * Declares four device exception types with no message. Only InvalidCardNumberException carries
 * data: the rejected card number, kept in a public field the catcher can read.
 */
using System;

namespace CommonLayer.DeviceException
{
    public class DeviceConnectionFailedException : Exception
    {
        #region Constructors

        public DeviceConnectionFailedException()
        {
        }

        #endregion
    }

    public class DeviceReadDateTimeException : Exception
    {
        #region Constructors

        public DeviceReadDateTimeException()
        {
        }

        #endregion
    }

    public class InvalidCardNumberException : Exception
    {
        public string CardNumber;

        #region Constructors

        public InvalidCardNumberException(string cardNumber)
        {
            CardNumber = cardNumber;
        }

        #endregion
    }

    public class SettingDateTimeFailedException : Exception
    {
        #region Constructors

        public SettingDateTimeFailedException()
        {
        }

        #endregion
    }
}
