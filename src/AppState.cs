using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

using FieldDiagnostic.Diags;
using FieldDiagnostic.Device;

namespace FieldDiagnostic
{
    public partial class AppState
    {
        public bool WasSaved {get;private set;}

        public String TechName { get; set; }
        public String SerNo { get; set; }
        public String Notes { get; set; }
        public String GasType { get; set; }// R1234yf or R134a

        public bool PrelimPoweredUp { get; set; }
        public bool PrelimInspectFilter { get; set; }
        public bool PrelimInspectLine { get; set; }
        public bool PrelimReplacedBrass { get; set; }

        public float FlowMeterReading { get; set; }

        public Results ResultsGasAnal;
        public Results ResultsAirAnal;

        public AnalyzerDevice Device {get;set;}

        const String RESULTCODE_VDA_ALL_AIR = "00005";
        const String RESULTCODE_VDA_ALL_GAS = "00000";
        const String RESULTCODE_VDA_ALL_ERR = "99999";


        // Whether or not detecting the identifier failed
        public bool IdentifierDetectionFailed { get; set; }
        // If detection failed, this field will contain details about why
        public String IdentifierDetectionFailureMessage { get; set; }

        public AppState()
        {
            // locals
            ResultsGasAnal = new Results();
            ResultsAirAnal = new Results();

            Reset();
        }

        private void Reset()
        {
            WasSaved = false;

            // set all to blank/whatever, start over w/ clean sheet
            TechName = "";
            SerNo = "";
            Notes = "";
            GasType = "R1234yf";




            PrelimPoweredUp = false;
            PrelimInspectFilter = false;
            PrelimInspectLine = false;
            PrelimReplacedBrass = false;


            ResultsAirAnal.Clear();
            ResultsGasAnal.Clear();

            Device = null;


            IdentifierDetectionFailed = false;
            IdentifierDetectionFailureMessage = null;
        }

        /// <summary>
        /// Serializes the current results object out as a simple text file.
        /// </summary>
        public void Save()
        {
            // append the serial if necessary
            String serno = "";
            // A connected device's EEPROM serial wins over the serial the technician typed; either
            // one is left out of the file name when it is empty.
            if(Device != null)
            {
                if(Device.SerialNumber.Length > 0)
                    serno = "_" + Device.SerialNumber;
            }
            else
            {
                if(SerNo.Length > 0)
                    serno = "_" + SerNo;
            }

            // other stuff to decorate the default filename
            var timestamp = DateTime.Now.ToString("yyyy-MM-ddTHHmmss");

            // show the saveas dialog
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Text files (*.txt)|*.txt|All files(*.*)|*.*";
            // The file name is results, the serial, then the timestamp, for example
            // results_12345_2024-01-31T154500.txt; colons are left out of the time because Windows
            // file names cannot hold them.
            dlg.FileName = "results" + serno + "_" + timestamp + ".txt";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The report writer is chosen from the shared MainForm.State, not this instance,
                // so the two must be the same object for the right branch to run.
                if(MainForm.State.IdentifierDetectionFailed)
                    SaveNotFoundStateAsTextTo(dlg.FileName);
                else
                    SaveResultsAsTextTo(dlg.FileName);

                // WasSaved only becomes true when the dialog returns OK; cancelling leaves it as
                // it was.
                WasSaved = true;
            }

            dlg.Dispose();
        }

        const String HR = "---------------------------------------------";
        /// <summary>
        /// Device is read without a null check, so this writer needs a connected device; the
        /// not-found writer is the one for runs without one.
        /// </summary>
        private void SaveResultsAsTextTo(String path)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(HR);
            sb.AppendLine(GasType + " ID SAE Field Diagnostics Report ");
            sb.AppendLine(HR);
            sb.AppendLine("TESTING DATE:           " + DateTime.Now.ToLocalTime().ToString());
            sb.AppendLine(HR);
            sb.AppendLine("TECHNICIAN:             " + MainForm.State.TechName);
            sb.AppendLine("REPORTED SERIAL:        " + MainForm.State.SerNo);
            sb.AppendLine();
            sb.AppendLine("LED LIT?                " + MainForm.State.PrelimPoweredUp.ToString());
            sb.AppendLine("FILTER CLEAN?           " + MainForm.State.PrelimInspectFilter.ToString());
            sb.AppendLine("SAMPLE LINE CLEAN?      " + MainForm.State.PrelimInspectLine.ToString());
            sb.AppendLine("FITTINGS & FILTER RPL?  " + MainForm.State.PrelimReplacedBrass.ToString());
            sb.AppendLine(HR);
            if (MainForm.State.Notes.Length > 0)
            {
                // Newlines, CRLF pairs included, are flattened so the notes stay on one report line.
                sb.AppendLine("TECHNICIAN NOTES:       " + MainForm.State.Notes.Replace("\r\n", " ").Replace("\n", " "));

                sb.AppendLine(HR);
            }
            sb.AppendLine("COM PORT:               " + MainForm.State.Device.PortName);
            sb.AppendLine("DEVICE TYPE:            " + MainForm.State.Device.DeviceType.ToString());
            sb.AppendLine("EEPROM SERIAL NUMBER:   " + MainForm.State.Device.SerialNumber);
            sb.AppendLine("SOFTWARE VERSION:       " + MainForm.State.Device.SoftwareRevision);
            sb.AppendLine("FIRMWARE BUILD:         " + MainForm.State.Device.FirmwareBuild);

            // The "updated to latest" line appears only when errors were found, since errors are
            // what call for a firmware update.
            if(HasErrors()) 
            {
                sb.AppendLine("UPDATED TO LATEST?      True");
            }
            sb.AppendLine(HR);
            
            // VDA devices report a result code and one more field, while other devices report a
            // wider row; an x means that column is not checked.
            if(Device.DeviceType == AnalyzerDevice.Type.VDA)
                sb.AppendLine("GAS ANALYSIS EXPECTING: 00000 xxxxx");
            else
            {
                // The 100.0 column moves with the gas type: the second column for R1234yf and the
                // first for R134a.
                if(MainForm.State.GasType == "R1234yf")
                    sb.AppendLine("GAS ANALYSIS EXPECTING: xxxxx 100.0 xxxxx xxxxx 000.0 00000 xxxxx");
                else
                    sb.AppendLine("GAS ANALYSIS EXPECTING: 100.0 xxxxx xxxxx xxxxx 000.0 00000 xxxxx");
                    
            }
            sb.AppendLine("GAS ANALYSIS RESULT:    " + MainForm.State.ResultsGasAnal.Raw);
            
            sb.AppendLine("FLOW METER READING:     " + MainForm.State.FlowMeterReading.ToString());

            sb.AppendLine(HR);

            if(Device.DeviceType == AnalyzerDevice.Type.VDA)
            {
                sb.AppendLine("AIR ANALYSIS EXPECTING: 00005 xxxxx");
            }
            else
            {
                if(MainForm.State.GasType == "R1234yf")
                    sb.AppendLine("AIR ANALYSIS EXPECTING: xxxxx 000.0 xxxxx xxxxx 100.0 00005 xxxxx");
                else
                    sb.AppendLine("AIR ANALYSIS EXPECTING: 000.0 xxxxx xxxxx xxxxx 100.0 00005 xxxxx");
            }
            sb.AppendLine("AIR ANALYSIS RESULT:    " + MainForm.State.ResultsAirAnal.Raw);
            sb.AppendLine(HR);

            // notes and final results
            sb.AppendLine();
            sb.AppendLine(HasErrors() ? "Errors detected." : "No errors found.");

            File.WriteAllText(path, sb.ToString());

            WasSaved = true;
        }

        /// <summary>
        /// This writes the same header and checklist as the full report but no device details,
        /// because no identifier answered.
        /// </summary>
        private void SaveNotFoundStateAsTextTo(String path)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(HR);
            sb.AppendLine(GasType + " ID SAE Field Diagnostics Report ");
            sb.AppendLine(HR);
            sb.AppendLine("TESTING DATE:           " + DateTime.Now.ToLocalTime().ToString());
            sb.AppendLine(HR);
            sb.AppendLine("TECHNICIAN:             " + MainForm.State.TechName);
            sb.AppendLine("REPORTED SERIAL:        " + MainForm.State.SerNo);
            sb.AppendLine();
            sb.AppendLine("LED LIT?                " + MainForm.State.PrelimPoweredUp.ToString());
            sb.AppendLine("FILTER CLEAN?           " + MainForm.State.PrelimInspectFilter.ToString());
            sb.AppendLine("SAMPLE LINE CLEAN?      " + MainForm.State.PrelimInspectLine.ToString());
            sb.AppendLine("FITTINGS & FILTER RPL?  " + MainForm.State.PrelimReplacedBrass.ToString());
            sb.AppendLine(HR);
            if (MainForm.State.Notes.Length > 0)
            {
                sb.AppendLine("TECHNICIAN NOTES:       " + MainForm.State.Notes.Replace("\r\n", " ").Replace("\n", " "));

                sb.AppendLine(HR);
            }
            sb.AppendLine("*** DID NOT FIND AN IDENTIFIER ***");
            sb.AppendLine();
            sb.AppendLine(MainForm.State.IdentifierDetectionFailureMessage);
            sb.AppendLine();

            File.WriteAllText(path, sb.ToString());

            WasSaved = true;
        }

        public override string ToString()
        {
            return "Port: " + Device?.PortName + 
                "\nName : " + Device?.DeviceName + 
                "\nDSrNo: " + Device?.SerialNumber +
                "\nRevis: " + Device?.SoftwareRevision +
                "\nBuild: " + Device?.FirmwareBuild +
                "\nTechN: " + TechName +
                "\nSerNo: " + SerNo +
                "\nNotes: " + Notes +
                "\nInspF: " + PrelimInspectFilter.ToString() +
                "\nInspL: " + PrelimInspectLine.ToString() +
                "\nPowUp: " + PrelimPoweredUp.ToString() +
                "\nReBra: " + PrelimReplacedBrass.ToString() +
                "\nFlowM: " + FlowMeterReading.ToString() +
                "\nGAnal: " + ResultsGasAnal.ToString() +
                "\nAanal: " + ResultsAirAnal.ToString();                                           
        }

        // Did the analyzer report any errors? Use this to determine if auto-updating to the
        // latest device firmware is a good idea. This compares the analysis results against
        // absolute perfection.
        public bool HasErrors()
        {
            // Any device type other than VDA or SAE falls through the switch and counts as
            // error-free.
            bool error = false;

            switch(Device.DeviceType)
            {
                case AnalyzerDevice.Type.VDA:
                    // A VDA passes only with an air code of 00005 and a gas code of 00000.
                    if(ResultsAirAnal.ResultCode != RESULTCODE_VDA_ALL_AIR || 
                           ResultsGasAnal.ResultCode != RESULTCODE_VDA_ALL_GAS)
                        error = true;

                    break;

                case AnalyzerDevice.Type.SAE:
                    // SAE reuses the VDA all-air code, so air analysis must still report 00005.
                    if(ResultsAirAnal.ResultCode != RESULTCODE_VDA_ALL_AIR) //00005
                        error = true;

                    // For SAE, the purity of the selected gas must be at least 99.0 percent; for
                    // example, 98.9 is an error.
                    try
                    {
                        if(MainForm.State.GasType == "R1234yf")
                        {
                            if(Double.Parse(ResultsGasAnal.R1234yf, 
                                            System.Globalization.NumberStyles.Float,
                                            System.Globalization.CultureInfo.InvariantCulture) < 99.0)
                                error = true;
                        }
                        else if(MainForm.State.GasType == "R134a") // R134a
                        {
                            if(Double.Parse(ResultsGasAnal.R134a, 
                                            System.Globalization.NumberStyles.Float,
                                            System.Globalization.CultureInfo.InvariantCulture) < 99.0)
                                error = true;
                        }
                    }
                    catch(Exception)
                    {
                        // probably a parse error, consider as an error-result for display
                        error = true;
                    }

                    break;
            }

            return error;
        }

        /// <summary>
        /// Something has gone wrong with getting the identifier to read anything. Mark this report
        /// as failed, and provided a useful error message, which will be placed in the save-report.
        /// This allows me to provide supplemental information / error descriptions depending
        /// on where the failure occurred. 
        /// </summary>
        /// <param name="supplemental_error_msg"></param>
        internal void SetDetectionFailed(string supplemental_error_msg)
        {
            IdentifierDetectionFailed = true;
            IdentifierDetectionFailureMessage = supplemental_error_msg;
        }
    }




    public static class ThreadExtensions
    {
        /// <summary>
        /// Safe way of interacting with controls
        /// </summary>
        public static void SynchronizedInvoke(this System.ComponentModel.ISynchronizeInvoke sync, 
                                              Action action)
        {
            // On the UI thread the action runs directly, which also covers controls whose handle
            // does not exist yet.
            if(!sync.InvokeRequired) // check to see if we need to sync, because sync operations can ocasionally crash
            {
                action();
                return;
            }

            try
            {
                // Invoke blocks the worker thread until the UI thread has run the action, and any
                // exception from it, such as a disposed control, is swallowed.
                sync.Invoke(action, new object[]{}); // from the workerthread, send a message back to the mainthread to run the action
            }
            catch
            {
                // probably disposed object
            }
        }

    }

} // nsp
