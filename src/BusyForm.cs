using System;
using System.Drawing;
using System.Windows.Forms;

namespace FieldDiagnostic
{
    /// <summary>
    /// A small "please wait" window shown over the wizard while the analyzer works. Pages call
    /// ShowBusy and Dismiss from their worker threads; both run on the UI thread.
    /// </summary>
    public class BusyForm : Form
    {
        static BusyForm _busy;

        BusyForm(String message)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 80);
            Text = "Please wait";
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }

        public static void ShowBusy(Form owner, String message)
        {
            ThreadExtensions.SynchronizedInvoke(owner, () =>
            {
                Dismiss();
                _busy = new BusyForm(message);
                _busy.Show(owner);
            });
        }

        public static void Dismiss()
        {
            var busy = _busy;
            _busy = null;

            if(busy != null)
                ThreadExtensions.SynchronizedInvoke(busy, () => busy.Close());
        }
    }
}
