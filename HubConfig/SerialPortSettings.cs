/*
 * Holds one set of serial port parameters as text plus a multiplex flag, and compares two sets by
 * value.
 */
namespace HubConfig
{
    internal class SerialPortSettings
    {
        /// <summary>
        /// Values are stored as strings, so equality compares their text ordinally: "9600" and "
        /// 9600" differ.
        /// </summary>
        public string mBaudRate;
        public string mParity;
        public string mStopBits;
        public string mDataBits;
        public bool bMultiplex;

        // Method to initialize the Port values.
        public SerialPortSettings(string BaudRate, string Parity, string StopBits, string DataBits, bool bMplex = true)
        {
            this.mBaudRate = BaudRate;
            this.mParity = Parity;
            this.mStopBits = StopBits;
            this.mDataBits = DataBits;
            this.bMultiplex = bMplex;
        }

        public override bool Equals(object obj)
        {
            // A null argument or any other runtime type, including a subclass, returns false
            // before the cast below could throw.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            SerialPortSettings p = (SerialPortSettings)obj;
            return (this.mBaudRate == p.mBaudRate) && 
                    (this.mParity == p.mParity) && 
                    (this.mStopBits == p.mStopBits) && 
                    (this.mDataBits == p.mDataBits) &&
                    (this.bMultiplex == p.bMultiplex);
        }


    }
}
