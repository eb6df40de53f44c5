using FieldDiagnostic.Pages.UI;
using System;
using System.Windows.Forms;

namespace FieldDiagnostic.Pages
{
    /// <summary>
    /// The last page: the verdict, and the Save button that writes the report.
    /// </summary>
    class WP_Page07_SaveReport : IWizardPage
    {
        public WP_Page07_SaveReport(WizardController wizard) : base (wizard)
        {
        }

        public override void OnPageEnter()
        {
            var lbl7_result = _parent_form.Controls["tabControl1"].Controls["tabPage7"].Controls["pan7"].Controls["lbl7_Result"] as Label;

            // the failure message when no identifier answered, else whether the analyses were perfect
            if(MainForm.State.IdentifierDetectionFailed)
                lbl7_result.Text = MainForm.State.IdentifierDetectionFailureMessage;
            else
                lbl7_result.Text = MainForm.State.HasErrors() ? "Errors detected." : "No errors found.";

            // Update button states
            _wizard.UnlockPrev();
            _wizard.LockNext();
        }
    }
}
