using FieldDiagnostic.Pages.UI;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FieldDiagnostic.Pages
{
    class WP_Page05_FlowMeterReading : IWizardPage
    {
        private Control.ControlCollection _page5_controls;
        private float? _flowmeter_value;
        private TextBox _textbox_flow;
        private bool _enter_handled;

        public WP_Page05_FlowMeterReading(WizardController wizard) : base (wizard)
        {
        }

        private void MainLoop()
        {
            // The Enter handler is added on the first visit only, so one Enter advances one page.
            if(!_enter_handled)
            _textbox_flow.KeyDown += new KeyEventHandler((obj, key) => // look for enter key events on the flowmeter box
            { 
                if(key.KeyCode != Keys.Return) // only care about enter key
                    return;

                // Enter goes through Next, so OnPageExit stores the flow reading, read from the text as
                // typed since the loop may not have seen the last key yet.
                _flowmeter_value = ValidateEntry(_textbox_flow.Text.Trim());
                if(_flowmeter_value != null) // enter only advances if we have a value
                {
                    _wizard.Next();
                }
            });
            _enter_handled = true;

            ThreadExtensions.SynchronizedInvoke(_textbox_flow, () => _textbox_flow.Focus()); // focus the text box for immediate typing

            while(Running)
            {
                _flowmeter_value = ValidateEntry(_textbox_flow.Text.Trim());

                if(_flowmeter_value == null)
                    _wizard.LockNext();
                else
                    _wizard.UnlockNext();

                System.Threading.Thread.Sleep(100);
            }
        }

        private float? ValidateEntry(String val)
        {
            if(val.Trim().Length == 0) // nothing entered
                return null;

            try
            {   // numeric
                // Convert.ToSingle uses the current culture, so the decimal separator follows the
                // machine's locale.
                return Convert.ToSingle(val);
            }
            catch
            {
                return null; // non-numeric
            }
        }

        public override void OnPageEnter()
        {
            _page5_controls = _parent_form.Controls["tabControl1"].Controls["tabPage5"].Controls["pan5"].Controls;

            // references to controls
            _textbox_flow = (TextBox) _page5_controls["tb5_FlowMeter"];

            // show a prompt in the text box until the user starts typing
            ThreadExtensions.SynchronizedInvoke(_textbox_flow, () => SendMessage(_textbox_flow.Handle, 0x1501, 1, "Enter a valid numeric value to proceed."));

            // Update button states
            _wizard.UnlockPrev();
            _wizard.LockNext();      

            Run(MainLoop); // generic
        }

        public override bool OnPageExit()
        {
            // Leaving with no valid value is refused, which keeps the cast below from failing.
            if(_flowmeter_value == null)
            { // this check is probably redundant
                return false;
            }

            // stop looking at the value
            Stop();

            // store the value
            MainForm.State.FlowMeterReading = (float) _flowmeter_value; // cast 

            return base.OnPageExit();
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, [MarshalAs(UnmanagedType.LPWStr)]string lParam);
    } // end cls

}
