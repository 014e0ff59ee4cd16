/*
 * Exposes a company name, a COM port and an EosCoding switch as properties backed by one
 * CommonSettings instance, created with the object. Each getter reads the current value from that
 * instance. Each setter writes the value there and calls Save at once, so two assignments mean two
 * Save calls.
 */
namespace CommonLayer
{
    public class mainSettings
    {
        /// <summary>
        /// These two fields only mirror the last value read or written. The getters overwrite them
        /// from _objCommonSettings before returning, so what a caller gets always comes from the
        /// settings instance.
        /// </summary>
        private string _companyName;
        private string _comPort;
         private readonly CommonSettings _objCommonSettings = new CommonSettings();

        public string CompanyName
        {
            get
            {
                _companyName = _objCommonSettings.CompanyName;
                return _companyName;
            }
            set
            {
                _companyName = value;
                _objCommonSettings.CompanyName = value;
                _objCommonSettings.Save();
            }
        }
        public string ComPort
        {
            get
            {
                _comPort = _objCommonSettings.ComPort;
                _objCommonSettings.ComPort = _comPort;
                _objCommonSettings.Save();
                return _comPort;
            }
            set
            {
                _comPort = value;
                _objCommonSettings.ComPort = value;
                _objCommonSettings.Save();
            }
        }

        /// <summary>
        /// Has no mirror field and reads and writes _objCommonSettings directly.
        /// </summary>
        public bool EosCoding
        {
            get
            {
                return _objCommonSettings.EosCoding;
            }
            set
            {
                _objCommonSettings.EosCoding = value;
                _objCommonSettings.Save();
            }
        }
    }
}
