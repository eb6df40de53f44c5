using FieldDiagnostic.Diags;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace FieldDiagnostic.Device
{
    /// <summary>
    /// Low-level class that represents a physical device object. It provides a common
    /// set of functions appropriate to all types of devices. Some more complicated methods
    /// may be overridden by derived child classes.
    /// </summary>
    public class AnalyzerDevice
    {
        #region Constants & Enumerations
        /// <summary>
        /// Single-character codes written to the port without a terminator; the device answers with
        /// a leading echo byte defined in Response.
        /// </summary>
        private static class Command
        {
            public const string SYSTEM_CHECK = "N";

            public const string CALIBRATE_R1234YF = "C";
            public const string CALIBRATE_R134A = "W";

            public const string GET_DEVICE_NAME = "D";
            public const string GET_SOFTWARE_REV = "G";
            public const string GET_SERIAL_NUMBER = "B";
            public const string GET_FIRMWARE_BUILD = "!";

            public const string LAST_FIVE_RESULTS = "L";
            public const string RESET_FILTER_COUNT = "R";

            /// <summary>
            /// Unencrypted version of LAST_FIVE_RESULTS
            /// </summary>
            public const string LAST_FIVE_RESULTS_UNENCRYPTED = "V";

            public const string GAS_ANALYSIS = "A";
            /// <summary>
            /// Unencrypted version of GAS_ANALYSIS
            /// </summary>
            public const string GAS_ANALYSIS_UNENCRYPTED = "U";

            public const string VERBOSE = "X";

            /// <summary>
            /// Expected ReadLine lengths include the leading echo character, so the returned values
            /// are one shorter: 4 chars for name and revision, 7 for the serial number.
            /// </summary>
            public const int GET_DEVICE_NAME_LEN = 5;
            public const int GET_SOFTWARE_REV_LEN = 5;
            public const int GET_SERIAL_NUMBER_LEN = 8;
        }
        /// <summary>
        /// Several values are ASCII letters written as decimals, e.g. 97 is 'a' and 117 is 'u',
        /// matching the echo byte of each command.
        /// </summary>
        public static class Response
        {
            public const byte ERROR = 0x00;
            public const byte ACK = 0x06;
            public const byte NAK = 0x15;
            public const byte Q_REQCALIBRATION = 81;
            public const byte T_TANKPURGEMODE = 84;
            public const byte F_REPLACEFEILTER = 70;
            public const byte O_AIRFILTERWARNING = 79;
            public const byte o_AIRSENSORWARNSUPR = 111;
            public const byte a_ANALYZEOK = 97;
            public const byte c_CALIBRATEOK = 99;
            public const byte r_FILTERCOUNTRESETOK = 114;
            public const byte l_LASTFIVERESULTS = 108;
            public const byte v_LASTFIVERESULTS_UN = 118;
            /// <summary>
            /// Same value as a_ANALYZEOK; comparing a byte against either constant gives the same
            /// result.
            /// </summary>
            public const byte a_GAS_ANALYSIS = 97;
            public const byte u_GAS_ANALYSIS_UN = 117;
            public const byte d_DEVICENAME = 0x64;
            public const byte g_SOFTWARE_REV = 0x67;
            public const byte b_SERIAL_NUMBER = 0x62;
            public const byte x_VERBOSEENABLED = 0x78;
            /// <summary>
            /// TIMEDOUT and UNKNOWN are local markers returned by this class, chosen outside the
            /// ACK/NAK range used on the wire.
            /// </summary>
            public const byte TIMEDOUT = 0xFE;
            public const byte UNKNOWN = 0xFF;
            
        }

        public enum Type
        {
            SAE,
            VDA
        }
        #endregion

        #region Constants
        // telecommunication constants for device communication
        const int SERIAL_BAUD = 115200;
        const Parity SERIAL_PARITY = Parity.None;
        const int SERIAL_BITS = 8;
        const StopBits SERIAL_STOPBITS = StopBits.One;
        const string NEWLINE = "\r";
        const int RESPONSE_TIMEOUT_MS = 2000;
        const int MAX_LAST_RESULTS = 5;
        #endregion

        #region Filds & Properties

        // communications
        protected readonly string _com_port_name;
        /// <summary>
        /// Null for a device built with "DEBUG", because the constructor returns before assigning
        /// the port name.
        /// </summary>
        public string PortName
        {
            get { return _com_port_name; }
        }
        protected SerialPort _serial;

        // device details
        protected string _device_name = "";
        /// <summary>
        /// An empty string means "not yet gathered", so a device that truly reports an empty name
        /// would also throw here.
        /// </summary>
        public string DeviceName
        {
            get
            {
                if (_device_name.Equals("")) throw new Exception("GatherDeviceDetails has not yet been called.");
                else return _device_name;
            }
            internal set { _device_name = value; }
        }

        public Type DeviceType { get; protected set; }

        protected string _software_revision = "";
        public string SoftwareRevision
        {
            get
            {
                if (_software_revision.Equals("")) throw new Exception("GatherDeviceDetails has not yet been called.");
                else return _software_revision;
            }
            internal set { _software_revision = value; }
        }

        protected string _serial_number = "";
        public string SerialNumber
        {
            get
            {
                if (_serial_number.Equals("")) throw new Exception("GatherDeviceDetails has not yet been called.");
                else return _serial_number;
            }
            internal set { _serial_number = value; }
        }

        protected string _firmware_build = "";
        public string FirmwareBuild
        {
            get
            {
                if (_firmware_build.Equals("")) throw new Exception("GatherDeviceDetails has not yet been called.");
                else return _firmware_build;
            }
            internal set { _firmware_build = value; }
        }
        
        protected List<string> _last_results;
        /// <summary>
        /// Null, not empty, is the "not gathered" marker; GatherDeviceDetails in this class never
        /// assigns it, so only a derived class that sets it avoids the throw.
        /// </summary>
        public List<string> LastResults
        {
            get
            {
                if (_last_results == null) throw new Exception("GatherDeviceDetails has not yet been called.");
                else return _last_results;
            }
            internal set { _last_results = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Passing "DEBUG" leaves the port null, so every base command that touches _serial would
        /// throw; derived test devices must override them. A null com_port throws before this
        /// check.
        /// </summary>
        public AnalyzerDevice(string com_port)
        {
            if (com_port.Equals("DEBUG")) return;

            _com_port_name = com_port;

            _serial = new SerialPort(
                _com_port_name, SERIAL_BAUD, SERIAL_PARITY, SERIAL_BITS, SERIAL_STOPBITS)
            {
                ReadTimeout = RESPONSE_TIMEOUT_MS,
                WriteTimeout = RESPONSE_TIMEOUT_MS,
                NewLine = NEWLINE
            };
            // Opening here means construction throws if the port is missing or in use, and the
            // port stays open until Done is called.
            _serial.Open();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Shutdown the serial port used to communicate with this device.
        /// </summary>
        public virtual void Done()
        {
            // Close errors are swallowed so shutdown always completes; after this call every
            // command method will fail on the null port.
            if (_serial != null && _serial.IsOpen == true)
            {
                try { _serial.Close(); }
                catch { }
            }
            _serial = null;
        }

        /// <summary>
        /// NOTE: Deprecated. This function is used only for communication testing with a device
        ///       on the assembly line or when first received. It sends a special character
        ///       down the line and marks its success based on the expectation of a very specific response.
        /// </summary>
        public virtual int CmdSystemCheck()
        {
            // Stale bytes would otherwise be read as the reply, since only one byte is taken.
            _serial.DiscardInBuffer(); // clear the input buffer of old garbage

            try
            {
                _serial.Write(Command.SYSTEM_CHECK);
                return _serial.ReadByte();
            }
            catch (TimeoutException)
            {
                return Response.TIMEDOUT;
            }
            catch (Exception)
            {
                return Response.ERROR;
            }
        }

        /// <summary>
        ///  Reset the filter counter. Call after filter replacement.
        ///   NOTE: This method should only be used in context of communication with filters after the device
        ///         is already considered eligible (maintenance needed, below threshold) since it's important
        ///         to limit the number of times that this operation occurs on the device.
        /// </summary>
        public virtual int CmdResetFilterCounter()
        {
            // Returns the device's reply byte, as CmdSystemCheck does, or ERROR / TIMEDOUT.
            int response = Response.ERROR;

            try
            {
                // Stale bytes are discarded first, and the reply read, so it is not left for the
                // next command.
                _serial.DiscardInBuffer();
                _serial.Write(Command.RESET_FILTER_COUNT);
                response = _serial.ReadByte();
            }
            catch (TimeoutException)
            {
                response = Response.TIMEDOUT;
            }
            catch (Exception)
            {
                response = Response.ERROR;
            }

            return response;
        }

        /// <summary>
        /// Device-specific details are loaded from the device at this time. You should
        /// call this method before accessing the associated properties.
        /// Called after a successful system check to retrieve all the leftover information.
        /// </summary>
        public virtual void GatherDeviceDetails()
        {
            _serial.DiscardInBuffer(); // clear the input buffer of old garbage

            // 1. Fetch device name
            _device_name = CmdGetStringResponse(Command.GET_DEVICE_NAME, (char)Response.d_DEVICENAME, Command.GET_DEVICE_NAME_LEN);
            // These two names mark a VDA unit; any other name, including an unexpected one, is
            // treated as SAE.
            if (_device_name.Equals("0490")
                || _device_name.Equals("0510"))
            {
                DeviceType = Type.VDA;
            }
            else
            {
                DeviceType = Type.SAE;
            }

            // 2. Fetch software revision
            _software_revision = CmdGetStringResponse(Command.GET_SOFTWARE_REV, (char)Response.g_SOFTWARE_REV, Command.GET_SOFTWARE_REV_LEN);

            // 3. Fetch serial number
            _serial_number = CmdGetStringResponse(Command.GET_SERIAL_NUMBER, (char)Response.b_SERIAL_NUMBER, Command.GET_SERIAL_NUMBER_LEN);

            // 4. Fetch latest firmware build
            _firmware_build = CmdGetFirmwareBuild();
        }

        /// <summary>
        /// Specifically retrieve the firmware build string. Call after device is known
        /// to be in a readable state.
        /// </summary>
        private string CmdGetFirmwareBuild()
        {
            try
            {
                _serial.Write(Command.GET_FIRMWARE_BUILD);
                // Unlike the other queries, the build line is not length-checked or stripped of an
                // echo character, only trimmed.
                return _serial.ReadLine().Trim();
            }
            catch (TimeoutException)
            {
                throw new Exception("Timed out fetching firmware build");
            }
        }
        /// <summary>
        /// Returns the reply minus its first character. Example: expected 'b' and length 8,
        /// "b1234567" gives "1234567". Throws on wrong length, wrong echo or timeout.
        /// </summary>
        private string CmdGetStringResponse(string command_code, char expected_response, int expected_length)
        {
            string serial_str;
            try
            {
                _serial.DiscardInBuffer();
                _serial.Write(command_code);
                serial_str = _serial.ReadLine();

                // The length check runs first, so an empty line never reaches the index at [0].
                if (serial_str.Length != expected_length)
                {
                    throw new Exception("Received inappropriate response for ["
                        + command_code + "]; expected "
                        + expected_length.ToString() + " chars, received "
                        + serial_str.Length.ToString() + " (\"" + serial_str + "\")");
                }
                else if (serial_str[0] != expected_response)
                {
                    throw new Exception("Received unknown response to query: " + serial_str);
                }
                else
                {
                    serial_str = serial_str.Substring(1);
                }
            }
            catch (TimeoutException)
            {
                throw new Exception("Timed out waiting for response to query");
            }

            return serial_str;
        }

        /// <summary>
        /// Attempt to retrieve up to the last five results from
        /// the device. Timeout covered by returning the results read so far.
        /// </summary>
        /// <returns></returns>
        public virtual List<string> CmdGetLastResults()
        {
            var results = new List<string>(0);

            // Raised because five lines can take longer than the usual 2 s; the finally block
            // restores it even on error.
            _serial.ReadTimeout = 5000; // give this command lots of time to respond
            _serial.Write(Command.LAST_FIVE_RESULTS_UNENCRYPTED);

            try
            {
                var response = _serial.ReadChar();
                if (response != Response.v_LASTFIVERESULTS_UN)
                {
                    throw new Exception("Unexpected response to previous results query");
                }

                // Reads exactly five CR-terminated entries; blank ones are skipped, so fewer than
                // five may come back.
                for (var i = 0; i < MAX_LAST_RESULTS; i++)
                {
                    var result = _serial.ReadTo(NEWLINE);
                    if (result.Trim().Length > 0)
                    {
                        results.Add(result);
                    }
                }
            }
            catch (TimeoutException)
            {
                // A timeout keeps whatever entries were already read rather than failing the whole
                // query.
                return results;
            }
            finally
            {
                _serial.ReadTimeout = RESPONSE_TIMEOUT_MS;
            }

            return results;
        }

        /// <summary>
        /// Sends a command to the device to initiate calibration and return when the analyzer has either
        /// finished it or timed out. This device calibration is VERY lengthy. Throws if an error
        /// occurs. Be prepared for these exceptions:
        /// 
        /// Device response timeout
        /// Device returned something other than ACK
        /// Did not get expected response. Aborting.
        /// </summary>
        public virtual void CmdDoCalibration()
        {
            _serial.DiscardInBuffer();

            try
            {
                // Any gas name other than exactly "R1234yf" (case-sensitive) calibrates for R134a.
                if (MainForm.State.GasType == "R1234yf")
                {
                    _serial.Write(Command.CALIBRATE_R1234YF);
                }
                else
                {
                    _serial.Write(Command.CALIBRATE_R134A);
                }
                // Polls for the echo up to the response timeout; a device that stays silent then
                // fails the read below with a TimeoutException.
                var deadline = DateTime.Now.AddMilliseconds(RESPONSE_TIMEOUT_MS);
                while (_serial.BytesToRead < 1 && DateTime.Now < deadline)
                {
                    Thread.Sleep(150);
                }
                var response = _serial.ReadChar();

                if (response != Response.c_CALIBRATEOK)
                {
                    throw new Exception("Did not get expected response. Aborting. (Received '"
                        + response.ToString() + "')");
                }

                // Set only after the echo arrives, so the long wait covers the calibration itself,
                // not the initial reply.
                _serial.ReadTimeout = 42000; // increase timeout to 42s for calibration

                try
                {
                    response = _serial.ReadChar();
                    if (response != Response.ACK)
                    {
                        throw new Exception("Returned something other than ACK: "
                            + Convert.ToByte(response));
                    }
                }
                catch (TimeoutException)
                {
                    throw new Exception("Device response timeout");
                }
            }
            finally
            {
                _serial.ReadTimeout = RESPONSE_TIMEOUT_MS;
            }
        }

        /// <summary>
        /// Sends a command to the device to initiate purge-cycle analysis and returns when there's
        /// been a successful result, a failed result, or the analyzer has timed out. Returns the
        /// raw response string from the device (which can then be parsed for the result & purity.
        /// 
        /// Throws an exception if an error occurred before the result was established.
        /// </summary>
        /// <returns></returns>
        public virtual string CmdDoAnalysis()
        {
            var results = "";

            try
            {
                _serial.DiscardInBuffer();
                _serial.Write(Command.GAS_ANALYSIS_UNENCRYPTED);
                // Same bounded wait as calibration.
                var deadline = DateTime.Now.AddMilliseconds(RESPONSE_TIMEOUT_MS);
                while (_serial.BytesToRead < 1 && DateTime.Now < deadline)
                {
                    Thread.Sleep(150);
                }
                var response = _serial.ReadChar(); // "u"

                if (response != Response.u_GAS_ANALYSIS_UN)
                {
                    throw new Exception("Did not get expected response to analysis request: (Received ASCII '"
                        + response.ToString() + "')");
                }

                // The purge and analysis cycle can run up to 90 s before the result line arrives.
                _serial.ReadTimeout = 90000; // increase timeout to 90s for purge/analysis

                try
                {
                    results = _serial.ReadLine();
                    Results r = default(Results);
                    try
                    {
                        // Assigning Raw is where the line is parsed; the Results value is
                        // discarded and only validates the raw string, which is returned.
                        r.Raw = results;
                    }
                    catch (ResultParsingException ex)
                    {
                        throw new Exception("There was a problem understanding the analysis response. "
                            + ex.Message);
                    }
                }
                catch (TimeoutException)
                {
                    throw new Exception("Timed out waiting for ACK.");
                }
            }
            finally
            {
                // Sent on every exit path, including after exceptions, to return the analyzer to
                // idle; if the port itself failed, this write can throw and replace the original
                // exception.
                _serial.Write(Command.SYSTEM_CHECK); // reset to idle state
                _serial.ReadTimeout = RESPONSE_TIMEOUT_MS;
            }

            return results;
        }
        #endregion

        #region System.Object
        public override string ToString()
        {
            // Throws if details have not been gathered, because each property getter throws on its
            // unset value.
            return "[ Name: " + DeviceName
                       + " SRev: " + SoftwareRevision
                       + " SerNo: " + SerialNumber
                       + " ] on " + PortName;
        }
        #endregion
    }
}
