using FieldDiagnostic.Pages.UI;
using System;
using System.Windows.Forms;

namespace FieldDiagnostic.Pages
{
    /// <summary>
    /// The refrigerant the identifier is built for, which picks the calibration command, the
    /// report's expected rows and the purity check.
    /// </summary>
    class WP_Page01_GasType : IWizardPage
    {
        public WP_Page01_GasType(WizardController wizard) : base (wizard)
        {
        }

        public override void OnPageEnter()
        {
            // Update button states
            _wizard.LockPrev();
            _wizard.UnlockNext();
        }

        public override bool OnPageExit()
        {
            var page1_controls = _parent_form.Controls["tabControl1"].Controls["tabPage1"].Controls["pan1"].Controls;

            if((page1_controls["rb1_R134a"] as RadioButton).Checked)
                MainForm.State.GasType = "R134a";
            else
                MainForm.State.GasType = "R1234yf";

            return base.OnPageExit();
        }
    }
}
