using FieldDiagnostic.Device;
using FieldDiagnostic.Pages.UI;
using System;
using System.IO.Ports;

namespace FieldDiagnostic.Pages
{
    /// <summary>
    /// Finds the identifier: the first serial port whose device answers the detail queries becomes
    /// MainForm.State.Device.
    /// </summary>
    class WP_Page03_DetectIdentifier : AnalyzerPage
    {
        public WP_Page03_DetectIdentifier(WizardController wizard)
            : base (wizard, 3, "Detecting the identifier: ")
        {
        }

        /// <summary>
        /// Tries each port in turn; a port that fails is closed and its error kept for the report.
        /// </summary>
        protected override String Work()
        {
            // let go of the identifier found on an earlier visit before trying the ports again
            if(MainForm.State.Device != null)
            {
                MainForm.State.Device.Done();
                MainForm.State.Device = null;
            }

            ShowStatus("Looking for the identifier...");

            String tried = "";
            foreach(String port in SerialPort.GetPortNames())
            {
                AnalyzerDevice device = null;
                try
                {
                    device = new AnalyzerDevice(port);
                    device.GatherDeviceDetails();

                    MainForm.State.Device = device;
                    return "Identifier found." +
                        "\n\nName: " + device.DeviceName +
                        "\nType: " + device.DeviceType.ToString() +
                        "\nSerial number: " + device.SerialNumber +
                        "\nSoftware version: " + device.SoftwareRevision +
                        "\nFirmware build: " + device.FirmwareBuild +
                        "\nPort: " + device.PortName;
                }
                catch(Exception ex)
                {
                    if(device != null)
                        device.Done();

                    tried += "\n" + port + ": " + ex.Message;
                }
            }

            throw new Exception("no identifier answered. Ports tried:" + (tried.Length > 0 ? tried : " none"));
        }
    }
}
