/*
 * Extends the serial-port Clock with one method per device command. Each sends a fixed one-byte
 * code through ExecuteCommandf(byte, int), which waits 100 ms and returns whatever text has
 * arrived, then stores that reply in a field and returns it. The public fields keep the last reply
 * so other code can read it after the call. GetString instead sends raw text and reads nothing
 * back.
 */
using System;
using ST2000;
using System.Windows.Forms;

namespace CommonLayer
{
    public class ClockCommand:Clock

    {
        public string _GetDateTime ;       
        public string _GetCommandSetDateTime;      
        string _SetDateTime;       
        public string _GetRecord;       
        int _GetStatus;       
        public string _GetDeviceName;       
        string _GetIncPointer;       
        string _SetDevice;       
        public string _GetVersion;
  
        public string GetDateTime()
        {
            _GetDateTime = ExecuteCommandf((byte)05, 0);
            return _GetDateTime;
        }
       
        public string GetCommandSetDateTime()
        {
             _GetCommandSetDateTime = ExecuteCommandf((byte)07, 0);
            return _GetCommandSetDateTime; 
        
        }

        public string GetVersion()
        {
            _GetVersion = ExecuteCommandf((byte)25, 0);
            return _GetVersion ;
        }

        public string SetDateTime()
        {
            _SetDateTime = ExecuteCommandf((byte)20, 0);
            return _SetDateTime;
        }
       
        public string GetRecord()
        {
            _GetRecord = ExecuteCommandf((byte)03, 0);
            return _GetRecord; 
        }

        public int GetStatus()
        {
            // ExecuteCommandf returns an empty string when no reply arrives within 100 ms.
            // Convert.ToInt32 throws FormatException on that, as it does on any non-numeric reply;
            // a reply of "12" gives 12.
            _GetStatus = Convert.ToInt32(ExecuteCommandf((byte)01, 0));
            return _GetStatus;
        }
        
        public string GetDeviceName()
        {    
            _GetDeviceName=ExecuteCommandf((byte)22, 0);
            return _GetDeviceName;
        }
        
        public string GetIncPointer()
        {
            _GetIncPointer = ExecuteCommandf((byte)09, 0);
            return _GetIncPointer;
        }
        public string GetDeviceName2()
        {
            _SetDevice = ExecuteCommandf((byte)23, 0);
            return _SetDevice;
        }
        public void GetString(string str1)
        {
        ExecuteCommandf(str1, 0);
    
        }

        mainSettings objmainSettings = new mainSettings();


    }

}
