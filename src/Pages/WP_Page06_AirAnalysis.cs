/*
 * Runs one analysis on the identifier under the wait window, keeps the parsed line in the shared
 * state, and returns it for the status label.
 */
using FieldDiagnostic.Pages.UI;
using System;

namespace FieldDiagnostic.Pages
{
    /// <summary>
    /// Analyses a sample of air, which the identifier must report as all air.
    /// </summary>
    class WP_Page06_AirAnalysis : AnalyzerPage
    {
        public WP_Page06_AirAnalysis(WizardController wizard)
            : base (wizard, 6, "Analysing the air: ")
        {
        }

        protected override String Work()
        {
            BusyForm.ShowBusy(_parent_form, "Analysing the air, please wait...");
            try
            {
                MainForm.State.ResultsAirAnal.Raw = MainForm.State.Device.CmdDoAnalysis();
            }
            finally
            {
                // Done in finally, so the wait window closes even when the analysis or the parsing
                // of its line throws.
                BusyForm.Dismiss();
            }

            return "Air analysis result: " + MainForm.State.ResultsAirAnal.Raw;
        }
    }
}
