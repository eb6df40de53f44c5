using FieldDiagnostic.Device;
using FieldDiagnostic.Pages.UI;
using System;
using System.Windows.Forms;

namespace FieldDiagnostic.Pages
{
    /// <summary>
    /// This is the inspection form, where the device is only a light source and nothing else.
    /// </summary>
    class WP_Page02_InspectionInfo : IWizardPage
    {
        private Control.ControlCollection _page2_controls;
        private CheckBox _cb2_powered_up, _cb2_replaced_brass, _cb2_inspect_filter, _cb2_inspect_line;
        TextBox _tb2_technician, _tb2_serial_no, _tb2_notes;

        public WP_Page02_InspectionInfo(WizardController wizard) : base (wizard)
       {
       } // ctor

        /// <summary>
        /// Watch for the technician name and serial number to be filled in
        /// TB-INPUT - Technician name, serial number - unlock next button once both are filled
        /// </summary>
        private void MainLoop()
        {
            // This polls every 100 ms on a worker thread; Next stays locked until both the
            // technician and the serial fields contain non-blank text.
            while(Running)
            { // count the filled required entries
                int entries = 0;

                if(_tb2_technician.Text.Trim().Length > 0)  // operator name is required
                    ++entries;

                if(_tb2_serial_no.Text.Trim().Length > 0)   // serial number is required
                    ++entries;

                if(entries == 2)
                    _wizard.UnlockNext();
                else
                    _wizard.LockNext();

                System.Threading.Thread.Sleep(100);
            }
        }

        public override void OnPageEnter()
        {
            _page2_controls = _parent_form.Controls["tabControl1"].Controls["tabPage2"].Controls["pan2"].Controls;

            // references to controls
            _cb2_powered_up = _page2_controls["cb2_PoweredUp"] as CheckBox;

            // References to filter inspection checkboxes
            _cb2_inspect_filter = _page2_controls["cb2_InspectFilter"] as CheckBox;
            _cb2_inspect_line = _page2_controls["cb2_InspectLine"] as CheckBox;
            _cb2_replaced_brass = _page2_controls["cb2_ReplacedBrass"] as CheckBox;

            // pop the stored technician name in the box if possible
            _tb2_technician = _page2_controls["tb2_Technician"] as TextBox;
            // The last saved operator name is filled in again each time the page is entered,
            // replacing any edit made earlier.
            _tb2_technician.Text = Properties.Settings.Default.Operator;

            _tb2_serial_no = _page2_controls["tb2_SerialNo"] as TextBox;

            _tb2_notes = _page2_controls["tb2_Notes"] as TextBox;

            // Update button states
            _wizard.UnlockPrev();
            _wizard.LockNext();

            // start watching the required inputs
            Run(MainLoop);
        }

        public override bool OnPageExit()
        {
            int checks=0;

            if(_cb2_powered_up.Checked)
                ++checks;
            if(_cb2_inspect_filter.Checked)
                ++checks;
            if(_cb2_inspect_line.Checked)
                ++checks;
            if(_cb2_replaced_brass.Checked)
                ++checks;

            // Fewer than four ticked boxes only prompts for confirmation; answering No keeps the
            // user on this page.
            if(checks < 4 && MessageBox.Show("Physical issues checklist is incomplete. Proceed anyway? ", 
                                             "Are you sure?", 
                                             MessageBoxButtons.YesNo, 
                                             MessageBoxIcon.Exclamation) == DialogResult.No)
            { // page has not changed
                return false;
            }
            

            // technician name
            MainForm.State.TechName = _tb2_technician.Text.Trim();

            // save last operator ID as default
            Properties.Settings.Default.Operator = MainForm.State.TechName;
            Properties.Settings.Default.Save();

            MainForm.State.SerNo = _tb2_serial_no.Text.Trim();
            MainForm.State.Notes = _tb2_notes.Text.Trim();


            // Log state flags.
            MainForm.State.PrelimPoweredUp = _cb2_powered_up.Checked;
            MainForm.State.PrelimInspectFilter = _cb2_inspect_filter.Checked;
            MainForm.State.PrelimInspectLine = _cb2_inspect_line.Checked;
            MainForm.State.PrelimReplacedBrass = _cb2_replaced_brass.Checked;

            return base.OnPageExit(); // continue to go to next page
        }
    } // cls
}
