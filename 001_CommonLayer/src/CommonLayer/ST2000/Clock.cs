/*
 * Drives a device over the serial port _SPortList, which every method uses. The constructor sets
 * 9600 baud and 10-second timeouts, and SerialAdd names the port and sets even parity and 1-second
 * timeouts. Command methods write bytes or text, then either sleep a fixed time and take whatever
 * has arrived, or block on Read until enough characters are in. The ConcatToBytes overloads build
 * byte arrays from strings. All waits sleep the calling thread.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Threading;

namespace ST2000
{
    /// <summary>
    /// کلاس انجام نمودن عملیات کنترل دستگاه از طریق کامپیوتر
    /// </summary>
    public class Clock
    {
        /// <summary>
        /// آدرس کام پورت به دستگاه که می بایست قبل از عملیات روی دستگاه جستجو شود.
        /// </summary>
        public SerialPort _SPort = new SerialPort();
        public SerialPort _SPortList = new SerialPort();

        public Clock(string ComName)
        {

        }
        public Clock()
        {

            _SPortList.BaudRate = 9600;
            _SPortList.ReadTimeout = 10000;
            _SPortList.WriteTimeout = 10000;
        }

        /// <summary>
        /// پروپرتی حاوی فراخوانی آدرس کام پورت
        /// </summary>
        public string ComName
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// A command of "26" sends the whole 10-byte array, with 26 in its first byte and zeros
        /// after it; any other command goes out as its ASCII bytes. The loop reads until two
        /// characters are in (for example, a first Read of 1, then up to 2 more at offset 1), and
        /// only those two are returned.
        /// </summary>
        protected string ExeCommand(string Command, int Index)
        {

            byte[] someData = new byte[10];
            char[] buff = new char[5];
            if (Command == "26") someData[0] = Convert.ToByte("26");
            else
                someData = Encoding.ASCII.GetBytes(Command);


            _SPortList.Write(someData, 0, someData.Length);
            System.Windows.Forms.Application.DoEvents();

            Thread.Sleep(100);


            int count = _SPortList.Read(buff, 0, 3);
            while (count < 2)
                count += _SPortList.Read(buff, count, 3 - count);

            return (buff[0].ToString() + buff[1].ToString());
        }
        /// <summary>
        /// Ten reads one second apart, each of at most 2 bytes at the running offset, can fill the
        /// 20-byte buffer but never overrun it. Unfilled bytes stay 0, and a Read that gets nothing
        /// before ReadTimeout throws TimeoutException.
        /// </summary>
        protected byte[] ReadCommand(string Command)
        {

            byte[] someData = new byte[20];
            _SPortList.Write(Command);
            System.Windows.Forms.Application.DoEvents();
            int count = 0;
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(1000);
                count += _SPortList.Read(someData, count, 2);
            }
           
            return (someData);
        }

        public string ExecuteRec()
        {
            string date1 = "";
            Thread.Sleep(100);
           
               

            date1 = _SPortList.ReadExisting();

            Thread.Sleep(100);
            return (date1);
        }
        public string ExecuteRec(string com11)
        {
            byte[] someData = new byte[3];
            string date1 = "";
            _SPortList.Write(someData, 0, 1);
            Thread.Sleep(200);
            
            Thread.Sleep(100);
               
                 
                date1 =_SPortList.ReadExisting();

            Thread.Sleep(100);
            return (date1);
        }
        /// <summary>
        /// Sends one byte and reads one byte back, sleeping 5 s before the read and 9 s after, so
        /// each call blocks for at least 14 s.
        /// </summary>
        public byte ExecuteCommandf(byte command,CommonLayer.LengthCom len)
        {
           
            byte[] someData = new byte[3];

            byte[] someDataR = new byte[25];
            someData[0] =0;
            someData[1] = 0;
            someData[1] = 0;
            someDataR[0] = 0;
            someDataR[1] = 0;
            someDataR[1] = 0;
           

            someData[0] = command;

                _SPortList.Write(someData, 0, 1);
               
                Thread.Sleep(5000);
                _SPortList.Read(someDataR, 0, 1);
                Thread.Sleep(9000);
                return (someDataR[0]);
        }
        /// <summary>
        /// The reply is whatever has arrived after 100 ms, so a slower device yields an empty or
        /// partial string, and the rest waits in the buffer.
        /// </summary>
        public string ExecuteCommandf(byte command,int Index)
        {

            byte[] someData = new byte[3];

            someData[0] = 0;
            someData[1] = 0;


            someData[0] = command;

            _SPortList.Write(someData, 0, 1);
            Thread.Sleep(100);           
            return (_SPortList.ReadExisting());


        }

        /// <summary>
        /// Writes without reading, so any reply stays buffered for a later read.
        /// </summary>
        public void ExecuteCommandf(string str, int Index)
        {
            
            _SPortList.Write(str);
            Thread.Sleep(100);
        }

        /// <summary>
        /// Reads exactly two characters: each Read asks for at most 2 - count, so the loop stops
        /// once both are in.
        /// </summary>
        protected string ExeCommand(byte[] someData, int Index)
        {

            char[] buff = new char[4];
             
            Thread.Sleep(100);

            _SPortList.Write(someData, 0, someData.Length);
            System.Windows.Forms.Application.DoEvents();      // از کار ایستادن برنامه جلوگیری می کند
            Thread.Sleep(100);

            int count = _SPortList.Read(buff, 0, 2);
            while (count < 2)
                count += _SPortList.Read(buff, count, 2 - count);
            System.Windows.Forms.Application.DoEvents();      // از کار ایستادن برنامه جلوگیری می کند
            return (buff[0].ToString() + buff[1].ToString());
        }

        /// <summary>
        /// With Number set, each character becomes its digit value: '7' is byte 55, its text "55"
        /// parses to 55, and minus 48 gives 7. A space (32) goes negative, and Convert.ToByte
        /// throws OverflowException.
        /// </summary>
        protected byte[] ConcatToBytes(byte[] BuF, string B1, bool Number)
        {
            byte[] B1B = Encoding.ASCII.GetBytes(B1);
            byte[] buff = new byte[B1B.Length + BuF.Length];
            int i = 0;
            for (int j = 0; j < BuF.Length; j++)
            {
                buff[i] = BuF[j];
                i++;
            }
            for (int j = 0; j < B1B.Length; j++)
            {
                if (Number)
                    buff[i] = Convert.ToByte(int.Parse(B1B[j].ToString()) - 48);
                else
                    buff[i] = B1B[j];
                i++;
            }
            return buff;
        }
        /// <summary>
        /// Parses the first two characters of B1 as decimal numbers, so "47" appends bytes 4 and 7.
        /// A non-digit throws FormatException, and a B1 shorter than two characters throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        protected byte[] ConcatToBytes(byte[] BuF, string B1, bool Number,bool ckechsum)
        {
            byte[] B1B = new byte[2];
            B1B[0] = Convert.ToByte( B1.Substring (0,1));
            B1B[1] = Convert.ToByte(B1.Substring(1, 1));
            byte[] buff = new byte[B1B.Length + BuF.Length];
            int i = 0;
            for (int j = 0; j < BuF.Length; j++)
            {
                buff[i] = BuF[j];
                i++;
            }
            for (int j = 0; j < B1B.Length; j++)
            {
                if (Number)
                    buff[i] = Convert.ToByte(int.Parse(B1B[j].ToString()));
                else
                    buff[i] = B1B[j];
                i++;
            }
            return buff;
        }
       
        /// <summary>
        /// Each character's code becomes a byte, so "12" gives 49 and 50; codes above 255 throw
        /// OverflowException.
        /// </summary>
        protected byte[] ConcatToBytes(string Number)
        {

            byte[] buff = new byte[Number.Length];
            int i = 0;
          
                for (int j = 0; j < Number.Length; j++)
                {
                    buff[i] = Convert.ToByte(Number[j]);
                    i++;
                
            }
            return buff;
        }


        /// <summary>
        /// SerialPort rejects a PortName change while the port is open, so this must run while it
        /// is closed.
        /// </summary>
        public void SerialAdd(string COM)
        {
            _SPortList.PortName = COM;
            _SPortList.BaudRate = 9600;
            _SPortList.ReadTimeout=1000;
            _SPortList.WriteTimeout = 1000;
            _SPortList.Parity = Parity.Even;
        }



   
    }



}
