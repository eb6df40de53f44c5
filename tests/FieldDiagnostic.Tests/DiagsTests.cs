/*
 * Checks that Results splits analyzer lines into named fields and rejects shapes it does not know.
 * It also checks HasErrors on the shared MainForm.State, with a device of each type, under a
 * culture that uses a comma decimal separator.
 */
using FieldDiagnostic.Device;
using FieldDiagnostic.Device.Test;
using FieldDiagnostic.Diags;
using System.Globalization;
using System.Threading;
using Xunit;

namespace FieldDiagnostic.Tests
{
    public class DiagsTests
    {
        [Fact]
        public void Results_ParsesVdaAndSaeLines_AndRefusesOtherShapes()
        {
            var results = default(Results);

            // A line with two fields is read as the VDA shape, and its first field is the result
            // code.
            results.Raw = "00005 00048";
            Assert.Equal("00005", results.ResultCode);

            // A line with seven fields is the SAE shape: the first two fields are the R134a and
            // R1234yf readings, and the sixth is the result code.
            results.Raw = "098.9 001.1 000.0 000.0 000.0 00000 00047";
            Assert.Equal("098.9", results.R134a);
            Assert.Equal("001.1", results.R1234yf);
            Assert.Equal("00000", results.ResultCode);

            // A line with three fields fits neither shape, and the failed set must leave Raw
            // holding the previous SAE line.
            Assert.Throws<ResultParsingException>(() => results.Raw = "00000 00047 00001");
            Assert.Equal("098.9 001.1 000.0 000.0 000.0 00000 00047", results.Raw);
        }

        /// <summary>
        /// Only sets DeviceType, so HasErrors can take its VDA or SAE path without hardware.
        /// </summary>
        class TestDevice : AnalyzerDeviceTEST
        {
            public TestDevice(AnalyzerDevice.Type type) : base("TEST")
            {
                DeviceType = type;
            }
        }

        /// <summary>
        /// The rows expect errors when the chosen gas reads below 100.0 or shows dashes in the gas
        /// line, or when the air line's code is anything but 00005.
        /// </summary>
        [Theory]
        [InlineData(AnalyzerDevice.Type.VDA, "R1234yf", "00000 00047", "00005 00048", false)]
        [InlineData(AnalyzerDevice.Type.VDA, "R1234yf", "00000 00047", "00000 00048", true)]
        [InlineData(AnalyzerDevice.Type.SAE, "R1234yf", "000.0 100.0 0 0 000.0 00000 1", "000.0 000.0 0 0 100.0 00005 1", false)]
        [InlineData(AnalyzerDevice.Type.SAE, "R1234yf", "000.0 100.0 0 0 000.0 00000 1", "000.0 000.0 0 0 100.0 00000 1", true)]
        [InlineData(AnalyzerDevice.Type.SAE, "R134a", "098.9 001.1 0 0 000.0 00000 1", "000.0 000.0 0 0 100.0 00005 1", true)]
        [InlineData(AnalyzerDevice.Type.SAE, "R1234yf", "000.0 ----- 0 0 000.0 00000 1", "000.0 000.0 0 0 100.0 00005 1", true)]
        public void HasErrors_ComparesTheAnalysesWithPerfection(AnalyzerDevice.Type type, string gas, string gas_line, string air_line, bool errors)
        {
            // MainForm.State is static, so each row replaces it whole.
            MainForm.State = new AppState { GasType = gas, Device = new TestDevice(type) };
            MainForm.State.ResultsGasAnal.Raw = gas_line;
            MainForm.State.ResultsAirAnal.Raw = air_line;

            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE"); // a comma decimal separator
            try
            {
                Assert.Equal(errors, MainForm.State.HasErrors());
            }
            finally
            {
                // The culture is restored because the thread is shared with later tests.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
