/*
 * Drives the whole wizard, and AnalyzerDevice directly, against a StandIn answering on
 * StandIn.Port, checking the page status labels, the page 7 verdict and the saved report text. In
 * the walk tests the StandIn's last two lines become the gas and the air results, in that order.
 * Tests that build an AnalyzerDevice without a Wizard set MainForm.State themselves, since only
 * the MainForm constructor sets it. The open-port test reads /proc and calls libc, so it needs a
 * system that has both.
 */
using FieldDiagnostic.Device;
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace FieldDiagnostic.Tests
{
    public class AnalyzerTests
    {
        [Fact]
        public void VdaWalk_ShowsTheDeviceAndBothAnalyses_AndSavesTheFullReport()
        {
            // The last two arguments are the gas and air analysis lines, as the status 4 and 6
            // checks confirm.
            using(new StandIn("--name", "0490", "--serial", "7654321", "--build", "B-77", "00000 00047", "00005 00048"))
            using(var w = new Wizard())
            {
                // The notes hold a CRLF, and the report must show them on one line with the break
                // turned into a space.
                w.WalkToReport(notes: "first line\r\nsecond line");

                // Software version 0147 is not among the arguments, so this relies on the
                // StandIn's default for it.
                Assert.Equal("Identifier found.\n\nName: 0490\nType: VDA\nSerial number: 7654321"
                    + "\nSoftware version: 0147\nFirmware build: B-77\nPort: " + StandIn.Port, w.Status(3));
                Assert.Equal("Gas analysis result: 00000 00047", w.Status(4));
                Assert.Equal("Air analysis result: 00005 00048", w.Status(6));
                Assert.Equal("No errors found.", w.Get<Label>("lbl7_Result").Text);
                Assert.False(w.NextEnabled);

                var path = w.SaveReport();
                var report = File.ReadAllText(path);

                // The file name takes the serial number read from the device, 7654321, followed by
                // a timestamp of the pattern's form.
                Assert.Matches(@"^results_7654321_\d{4}-\d\d-\d\dT\d{6}\.txt$", Path.GetFileName(path));
                foreach(var line in new[] {
                    "TECHNICIAN:             Ann Smith", "REPORTED SERIAL:        SN-42",
                    "LED LIT?                True", "FITTINGS & FILTER RPL?  True",
                    "TECHNICIAN NOTES:       first line second line", "COM PORT:               " + StandIn.Port,
                    "DEVICE TYPE:            VDA", "EEPROM SERIAL NUMBER:   7654321",
                    "SOFTWARE VERSION:       0147", "FIRMWARE BUILD:         B-77",
                    "GAS ANALYSIS EXPECTING: 00000 xxxxx", "GAS ANALYSIS RESULT:    00000 00047",
                    "FLOW METER READING:     2.5", "AIR ANALYSIS RESULT:    00005 00048", "No errors found." })
                    Assert.Contains(line + Environment.NewLine, report);
                // A VDA report has no UPDATED TO LATEST? row, unlike the SAE report checked below.
                Assert.DoesNotContain("UPDATED TO LATEST?", report);
            }
        }

        [Fact]
        public void SaeR134aWalk_ReportsTheR134aRowsAndAPurityBelow99AsAnError()
        {
            // Seven fields per line make this an SAE device. The first field, 098.9, is the R134a
            // purity, and being below 99 it turns the verdict into Errors detected.
            using(new StandIn("--name", "0700", "098.9 001.1 000.0 000.0 000.0 00000 00047",
                              "000.0 000.0 000.0 000.0 100.0 00005 00048"))
            using(var w = new Wizard())
            {
                w.WalkToReport(r134a: true);

                Assert.Contains("Type: SAE", w.Status(3));
                Assert.Equal("Gas analysis result: 098.9 001.1 000.0 000.0 000.0 00000 00047", w.Status(4));
                Assert.Equal("Errors detected.", w.Get<Label>("lbl7_Result").Text);

                var report = File.ReadAllText(w.SaveReport());

                Assert.StartsWith(new string('-', 45) + Environment.NewLine + "R134a ID SAE", report);
                Assert.Contains("UPDATED TO LATEST?      True", report);
                // The expecting rows follow the seven-field SAE layout: R134a at 100.0 in the
                // first field for the gas, and air at 100.0 in the fifth field for the air
                // analysis.
                Assert.Contains("GAS ANALYSIS EXPECTING: 100.0 xxxxx xxxxx xxxxx 000.0 00000 xxxxx", report);
                Assert.Contains("AIR ANALYSIS EXPECTING: 000.0 xxxxx xxxxx xxxxx 100.0 00005 xxxxx", report);
                Assert.Contains("Errors detected.", report);
            }
        }

        [Fact]
        public void NoAnalyzer_Page3NamesThePortsTried_AndTheNotFoundReportIsSaved()
        {
            // No StandIn is opened, so every port the system lists fails. With no ports at all the
            // message ends in none and the StartsWith check still holds.
            using(var w = new Wizard())
            {
                w.WalkToReport();

                var message = MainForm.State.IdentifierDetectionFailureMessage;
                Assert.StartsWith("Detecting the identifier: no identifier answered. Ports tried:", message);
                foreach(var port in SerialPort.GetPortNames())
                    Assert.Contains(port + ": ", message);
                Assert.Equal(message, w.Status(3));
                // Page 4 shows the same text because AnalyzerPage skips Work once detection has
                // failed.
                Assert.Equal(message, w.Status(4));
                Assert.Equal(message, w.Get<Label>("lbl7_Result").Text);

                var path = w.SaveReport();
                var report = File.ReadAllText(path);

                // With no device serial, the file name uses the serial number typed on the
                // inspection page.
                Assert.Matches(@"^results_SN-42_", Path.GetFileName(path));
                Assert.Contains("TECHNICIAN:             Ann Smith", report);
                Assert.Contains("*** DID NOT FIND AN IDENTIFIER ***" + Environment.NewLine + Environment.NewLine + message, report);
                Assert.DoesNotContain("COM PORT:", report);
            }
        }

        [Fact]
        public void FailedCalibration_IsShown_AndNoAnalysisFollows()
        {
            // Calibration gets a reply other than ACK; the failure text carries the page 4 prefix
            // and that reply.
            using(new StandIn("--fail-calibration", "00000 00047"))
            using(var w = new Wizard())
            {
                w.WalkToReport();

                var message = MainForm.State.IdentifierDetectionFailureMessage;
                Assert.Equal("Calibrating and analysing the gas: Returned something other than ACK: 21", message);
                Assert.Equal(message, w.Status(4));
                Assert.Equal(message, w.Status(6));
                // The air page skipped Work, so its result was never set.
                Assert.Equal("", MainForm.State.ResultsAirAnal.Raw);
            }
        }

        [DllImport("libc")]
        static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>
        /// readlink adds no terminator, so its returned count bounds the bytes decoded from the
        /// 256-byte buffer.
        /// </summary>
        static string LinkTarget(string path)
        {
            var buffer = new byte[256];
            return Encoding.ASCII.GetString(buffer, 0, readlink(path, buffer, buffer.Length));
        }

        /// <summary>
        /// Counts this process's file descriptors whose target is the same as StandIn.Port's, that
        /// is, how many times the port is open here.
        /// </summary>
        static int OpenPorts()
        {
            var pty = LinkTarget(StandIn.Port);
            return Directory.GetFiles("/proc/self/fd").Count(fd => LinkTarget(fd) == pty);
        }

        [Fact]
        public void LeavingAPageStopsItsLoop_AndEnteringPage3AgainOrClosing_LeavesNoPortOpen()
        {
            using(new StandIn("00000 00047"))
            {
                using(var w = new Wizard())
                {
                    w.WalkToPage5(); // whose loop keeps Next locked with no reading
                    // Back on page 4 the analysis runs again. Next can only end up unlocked if
                    // page 5's loop has stopped and no longer locks it.
                    w.Prev();
                    Wizard.WaitFor(() => w.NextEnabled);
                    // Gives a page 5 loop still running time to lock Next again before the check.
                    Wizard.Pump(300);
                    Assert.True(w.NextEnabled);

                    w.Prev();
                    Wizard.WaitFor(() => w.NextEnabled);
                    // Page 3 ran again, releasing the earlier device before reopening the port, so
                    // exactly one descriptor is open.
                    Assert.Equal("Page 3/7", w.Page);
                    Assert.Equal(1, OpenPorts());
                }
                // Once the Wizard is disposed, no descriptor for the port remains.
                Assert.Equal(0, OpenPorts());
            }
        }

        [Fact]
        public void OtherCommands_AnswerThroughTheStandIn()
        {
            MainForm.State = new AppState();
            using(new StandIn("00000 00047"))
            {
                var device = new AnalyzerDevice(StandIn.Port);
                try
                {
                    Assert.Equal(AnalyzerDevice.Response.ACK, device.CmdSystemCheck());
                    device.CmdDoAnalysis();
                    System.Threading.Thread.Sleep(200); // the analysis ends by sending N; its ACK is discarded next
                    Assert.Equal(AnalyzerDevice.Response.ACK, device.CmdSystemCheck());
                    Assert.Equal(AnalyzerDevice.Response.r_FILTERCOUNTRESETOK, device.CmdResetFilterCounter());
                    // Returns the line handed to the StandIn, which shows that no left-over reset
                    // reply is read in its place.
                    Assert.Equal(new[] { "00000 00047" }, device.CmdGetLastResults()); // no reset reply left over
                }
                finally
                {
                    device.Done();
                }
            }
        }

        [Fact]
        public async Task SilentAnalyzer_CalibrationAndAnalysisFailInsteadOfWaitingForever()
        {
            MainForm.State = new AppState();
            using(var standIn = new StandIn("00000 00047"))
            {
                var device = new AnalyzerDevice(StandIn.Port);
                try
                {
                    // From here on the StandIn stops answering.
                    standIn.Freeze();
                    foreach(var command in new Action[] { () => device.CmdDoCalibration(), () => device.CmdDoAnalysis() })
                    {
                        // Each command runs on its own task, so a hang shows up as the 10-second
                        // delay winning WhenAny instead of as a stuck test.
                        var run = Task.Run(() => Assert.ThrowsAny<Exception>(command));
                        Assert.Same(run, await Task.WhenAny(run, Task.Delay(10000)));
                        await run;
                    }
                }
                finally
                {
                    device.Done();
                }
            }
        }

        [Fact]
        public void Device_RefusesAWrongLengthReply_AndAResultLineOfAnotherShape()
        {
            MainForm.State = new AppState();
            using(new StandIn("--name", "04900", "00000 00047 00001"))
            {
                var device = new AnalyzerDevice(StandIn.Port);
                try
                {
                    var ex = Assert.Throws<Exception>(() => device.GatherDeviceDetails());
                    // The reply carries one extra character before the name, so the five-character
                    // name 04900 arrives as six.
                    Assert.Contains("expected 5 chars, received 6 (\"d04900\")", ex.Message);

                    ex = Assert.Throws<Exception>(() => device.CmdDoAnalysis());
                    // Three fields match neither the VDA nor the SAE shape. The device reports
                    // this as a plain Exception with this text.
                    Assert.StartsWith("There was a problem understanding the analysis response.", ex.Message);
                }
                finally
                {
                    device.Done();
                }
            }
        }
    }
}
