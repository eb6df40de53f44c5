using System;
using System.Windows.Forms;

namespace FieldDiagnostic.Pages.UI
{
    /// <summary>
    /// Base of the pages that talk to the analyzer. On entering, Prev and Next are locked and Work
    /// runs on the page's worker; what it returns, or the failure, is shown in the page's status
    /// label, then Prev and Next unlock. A failure goes to SetDetectionFailed with where it
    /// happened, and once detection has failed Work is skipped, so no analyzer call follows and the
    /// technician goes on to save the report.
    /// </summary>
    abstract class AnalyzerPage : IWizardPage
    {
        private readonly int _page_no;
        private readonly String _failed_at;
        private Label _lbl_status;

        protected AnalyzerPage(WizardController wizard, int page_no, String failed_at) : base (wizard)
        {
            _page_no = page_no;
            _failed_at = failed_at;
        }

        /// <summary>
        /// The page's device work; returns the text to show, throws when the analyzer fails.
        /// </summary>
        protected abstract String Work();

        protected void ShowStatus(String text)
        {
            ThreadExtensions.SynchronizedInvoke(_lbl_status, () => _lbl_status.Text = text);
        }

        private void MainLoop()
        {
            if(!MainForm.State.IdentifierDetectionFailed)
            {
                try
                {
                    ShowStatus(Work());
                }
                catch(Exception ex)
                {
                    MainForm.State.SetDetectionFailed(_failed_at + ex.Message);
                }
            }

            if(MainForm.State.IdentifierDetectionFailed)
                ShowStatus(MainForm.State.IdentifierDetectionFailureMessage);

            _wizard.UnlockPrev();
            _wizard.UnlockNext();
        }

        public override void OnPageEnter()
        {
            var n = _page_no.ToString();
            _lbl_status = _parent_form.Controls["tabControl1"].Controls["tabPage" + n].Controls["pan" + n].Controls["lbl" + n + "_Status"] as Label;

            // Update button states
            _wizard.LockPrev();
            _wizard.LockNext();

            Run(MainLoop);
        }
    }
}
