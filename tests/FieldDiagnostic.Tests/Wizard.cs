using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FieldDiagnostic.Tests
{
    /// <summary>
    /// Drives MainForm as Program starts it, the way a technician would: clicks, typing, and
    /// answering the dialogs it opens. Closing it closes the window.
    /// </summary>
    class Wizard : IDisposable
    {
        public readonly MainForm Form = new MainForm();

        public Wizard()
        {
            Form.Show();
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        public string Page { get { return Get<Label>("lblPage").Text; } }

        public bool NextEnabled { get { return Get<Button>("btnNext").Enabled; } }

        public void Next() { Get<Button>("btnNext").PerformClick(); }

        public void Prev() { Get<Button>("btnPrev").PerformClick(); }

        public string Status(int page) { return Get<Label>("lbl" + page + "_Status").Text; }

        public void PressEnter(string name)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Get<TextBox>(name), new object[] { new KeyEventArgs(Keys.Return) });
        }

        /// <summary>
        /// Fills page 2 with every box ticked, so leaving it asks nothing.
        /// </summary>
        public void FillInspection(string notes = "")
        {
            Get<TextBox>("tb2_Technician").Text = "Ann Smith";
            Get<TextBox>("tb2_SerialNo").Text = "SN-42";
            Get<TextBox>("tb2_Notes").Text = notes;
            foreach(var box in new[] { "cb2_PoweredUp", "cb2_InspectFilter", "cb2_InspectLine", "cb2_ReplacedBrass" })
                Get<CheckBox>(box).Checked = true;
            WaitFor(() => NextEnabled);
        }

        /// <summary>
        /// From page 1 to the flow meter reading on page 5, waiting on each analyzer page.
        /// </summary>
        public void WalkToPage5(bool r134a = false, string notes = "")
        {
            Get<RadioButton>("rb1_R134a").Checked = r134a;
            Next();
            FillInspection(notes);
            for(int page = 3; page <= 5; ++page)
            {
                Next();
                Assert.Equal("Page " + page + "/7", Page);
                if(page < 5)
                    WaitFor(() => NextEnabled);
            }
        }

        /// <summary>
        /// From page 1 to page 7 with the flow reading 2.5.
        /// </summary>
        public void WalkToReport(bool r134a = false, string notes = "")
        {
            WalkToPage5(r134a, notes);
            Get<TextBox>("tb5_FlowMeter").Text = "2.5";
            WaitFor(() => NextEnabled);
            Next();
            WaitFor(() => NextEnabled);
            Next();
            Assert.Equal("Page 7/7", Page);
        }

        /// <summary>
        /// Presses Save and saves under the offered name in a new folder; returns the file's path.
        /// </summary>
        public string SaveReport()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            Answer(dialog =>
            {
                var name = dialog.Controls.OfType<ComboBox>().Single(box => box.Text.StartsWith("results"));
                name.Text = Path.Combine(dir, name.Text);
                dialog.Controls.OfType<Button>().Single(button => button.Text == "Save").PerformClick();
            });
            Get<Button>("btn7_Save").PerformClick();
            return Directory.GetFiles(dir).Single();
        }

        /// <summary>
        /// Pumps the window's messages until the condition holds, so page workers can reach it.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(30);
            while(!condition())
            {
                if(DateTime.Now > until)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Pumps the window's messages for a while.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            WaitFor(() => DateTime.Now > until);
        }

        /// <summary>
        /// Has the next modal dialog answered from inside its own loop.
        /// </summary>
        public static void Answer(Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if(dialog == null)
                    return;
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }
}
