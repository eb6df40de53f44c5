/*
 * Calibrates the identifier for the gas chosen on page 1, then stores its analysis line in
 * MainForm.State.ResultsGasAnal through the parsing Raw setter. Any throw reaches AnalyzerPage,
 * which records it as the detection failure.
 */
using FieldDiagnostic.Pages.UI;
using System;

namespace FieldDiagnostic.Pages
{
    /// <summary>
    /// Calibrates the identifier for the chosen gas, then analyses a gas sample.
    /// </summary>
    class WP_Page04_GasAnalysis : AnalyzerPage
    {
        public WP_Page04_GasAnalysis(WizardController wizard)
            : base (wizard, 4, "Calibrating and analysing the gas: ")
        {
        }

        protected override String Work()
        {
            BusyForm.ShowBusy(_parent_form, "Calibrating and analysing the " + MainForm.State.GasType + ", please wait...");
            try
            {
                MainForm.State.Device.CmdDoCalibration();
                MainForm.State.ResultsGasAnal.Raw = MainForm.State.Device.CmdDoAnalysis();
            }
            finally
            {
                // Runs on failure too, so the busy window closes before the error is shown.
                BusyForm.Dismiss();
            }

            return "Gas analysis result: " + MainForm.State.ResultsGasAnal.Raw;
        }
    }
}
