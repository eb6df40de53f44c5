/*
 * Drives MainForm through Wizard, one window per test, each closed by its using block. The tests
 * cover navigation, the fields that enable Next, the question asked for an incomplete checklist,
 * the technician name kept in Settings, and the page 5 flow reading, where StandIn answers on the
 * port.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace FieldDiagnostic.Tests
{
    public class WizardTests
    {
        [Fact]
        public void Start_OpensOnPage1WithPrevLocked()
        {
            using(var w = new Wizard())
            {
                Assert.Equal("Page 1/7", w.Page);
                Assert.False(w.Get<Button>("btnPrev").Enabled);
                Assert.True(w.Get<RadioButton>("rb1_R1234yf").Checked);

                new WizardController(w.Form).Exit(); // a controller whose page is not registered still exits
            }
        }

        [Fact]
        public void Page1_ChosenGasIsStoredOnNext()
        {
            using(var w = new Wizard())
            {
                w.Get<RadioButton>("rb1_R134a").Checked = true;
                w.Next();

                Assert.Equal("Page 2/7", w.Page);
                // The radio button's choice reaches MainForm.State only when Next is pressed.
                Assert.Equal("R134a", MainForm.State.GasType);
            }
        }

        [Fact]
        public void Page2_NextNeedsTechnicianAndSerial_AndAnIncompleteChecklistAsks()
        {
            using(var w = new Wizard())
            {
                w.Next();
                w.Get<TextBox>("tb2_Technician").Text = "";
                w.Get<TextBox>("tb2_SerialNo").Text = "SN-42";
                // Next's state follows the text on a later pass of the form's loop, so each change
                // is awaited while messages are pumped instead of being asserted at once; a lone
                // space counts as empty.
                Wizard.WaitFor(() => !w.NextEnabled);
                w.Get<TextBox>("tb2_Technician").Text = "Ann Smith";
                Wizard.WaitFor(() => w.NextEnabled);
                w.Get<TextBox>("tb2_SerialNo").Text = " ";
                Wizard.WaitFor(() => !w.NextEnabled);
                w.Get<TextBox>("tb2_SerialNo").Text = "SN-42";
                Wizard.WaitFor(() => w.NextEnabled);

                string asked = null;
                // This is set up before Next because the modal question blocks Next until it is
                // answered; the unticked checklist raises the question, and No keeps the wizard on
                // page 2.
                Wizard.Answer(dialog => { asked = dialog.Text; dialog.DialogResult = DialogResult.No; });
                w.Next();

                Assert.Equal("Are you sure?", asked);
                Assert.Equal("Page 2/7", w.Page);
            }
        }

        [Fact]
        public void Page2_TechnicianNameIsBackAtTheNextStart()
        {
            // A fresh name, so a value saved by an earlier run cannot pass the check.
            var name = "Tech " + Guid.NewGuid().ToString("N");
            using(var w = new Wizard())
            {
                w.Next();
                w.FillInspection();
                w.Get<TextBox>("tb2_Technician").Text = name;
                w.Next();
                Assert.Equal("Page 3/7", w.Page);
                // Page 3 must finish before the window closes.
                Wizard.WaitFor(() => w.NextEnabled);
            }

            Properties.Settings.Default.Reload(); // read back what was saved, as a new run does
            using(var w = new Wizard())
            {
                w.Next();
                Assert.Equal(name, w.Get<TextBox>("tb2_Technician").Text);
            }
        }

        [Fact]
        public void Page5_NeedsANumber_AndOneEnterStoresItAndAdvancesOnePage()
        {
            using(new StandIn("00000 00047", "00005 00048"))
            using(var w = new Wizard())
            {
                w.WalkToPage5();
                w.Get<TextBox>("tb5_FlowMeter").Text = "abc";
                // This pumps for a fixed time because Next is already disabled, so waiting for it
                // to turn off would prove nothing.
                Wizard.Pump(300);
                Assert.False(w.NextEnabled);

                for(int visit = 1; visit <= 2; ++visit)
                {
                    w.Get<TextBox>("tb5_FlowMeter").Text = visit + ".5"; // Enter at once, before the loop looks
                    // PressEnter calls the protected OnKeyDown by reflection; one Enter must move
                    // exactly one page, to 6, and store the typed value, 1.5 and then 2.5.
                    w.PressEnter("tb5_FlowMeter");

                    Assert.Equal("Page 6/7", w.Page);
                    Assert.Equal(visit + 0.5f, MainForm.State.FlowMeterReading);
                    Wizard.WaitFor(() => w.NextEnabled);
                    // Back on page 5, the second visit checks that a new reading replaces the
                    // first.
                    w.Prev();
                }
            }
        }
    }
}
