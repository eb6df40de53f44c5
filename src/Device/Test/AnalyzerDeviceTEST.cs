/*
 * Stands in for a serial analyzer so the GUI can run without hardware. Passing "DEBUG" to the base
 * constructor skips opening a port, and the overridden methods never touch one: details get fixed
 * VDA values plus random serial and firmware strings, and commands return ACK, five canned results
 * or nothing.
 */
using System;
using System.Collections.Generic;

namespace FieldDiagnostic.Device.Test
{
    /// <summary>
    /// Special test version of an <see cref="FieldDiagnostic.Device.AnalyzerDevice"/>.
    /// A synthetic device used for debugging GUI functionality.
    /// </summary>
    public abstract class AnalyzerDeviceTEST : AnalyzerDevice
    {
        public AnalyzerDeviceTEST(string com_port)
            : base("DEBUG")
        {
            // Dispatches to the override below, so no port is needed here.
            GatherDeviceDetails();
        }

        public override void Done() { }
        public override int CmdSystemCheck()
        {
            // test pattern: ACK
            return Response.ACK;
        }
        public override int CmdResetFilterCounter()
        {
            // test pattern: ACK
            return Response.ACK;
        }
        public override void GatherDeviceDetails()
        {
            DeviceName = "0490";
            DeviceType = Type.VDA;
            SoftwareRevision = "0147";
            
            Random rnd = new Random();
            // The upper bound of Next is exclusive, giving seven digits from 1000000 to 9999998.
            SerialNumber = rnd.Next(1000000, 9999999).ToString();
            FirmwareBuild = rnd.Next(1000, 9999).ToString() + "-"
                              + rnd.Next(1000, 9999).ToString() + "-" + rnd.Next(1000, 9999).ToString();
            LastResults = CmdGetLastResults();
        }
        public override List<string> CmdGetLastResults()
        {
            var results = new List<string>(5);
            for (int i = 0; i < 5; i++)
            {
                // Even indexes get "00000" and odd ones "00005": i=0 gives "00000 00047", and i=1
                // gives "00005 00048".
                var result_code = (i % 2 == 0) ? "00000" : "00005";
                results.Add(result_code + " 000" + (47 + i).ToString());
            }
            return results;
        }
        public override void CmdDoCalibration()
        {
            // generates no error
        }
        public override string CmdDoAnalysis()
        {
            return null;
        }
        public override string ToString()
        {
            return "TEST VDA OBJECT";
        }
    }
}
