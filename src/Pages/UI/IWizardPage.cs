using System;
using System.Threading;
using System.Windows.Forms;

namespace FieldDiagnostic.Pages.UI
{
    /// <summary>
    /// Base of every wizard page. The WizardController calls OnPageChange, then OnPageExit, when the
    /// page is left, and OnPageEnter when it is shown. A page does its watching or device work in
    /// a loop started with Run, which goes on while Running is true.
    /// </summary>
    abstract class IWizardPage
    {
        protected WizardController _wizard;
        protected Form _parent_form;

        private Thread _thread;

        /// <summary>
        /// True from Run until Stop; the page's loop ends when it reads false.
        /// </summary>
        public bool Running { get; private set; }

        public IWizardPage(WizardController wizard)
        {
            _wizard = wizard;
        }

        public void SetParentForm(Form form)
        {
            _parent_form = form;
        }

        public abstract void OnPageEnter();

        /// <summary>
        /// Asked when Next leaves the page; false keeps the wizard on it.
        /// </summary>
        public virtual bool OnPageExit()
        {
            return true;
        }

        /// <summary>
        /// Called whenever the page is left, by Next or by Prev, so its loop stops.
        /// </summary>
        public virtual void OnPageChange()
        {
            Stop();
        }

        /// <summary>
        /// Called when the wizard closes on this page.
        /// </summary>
        public virtual void OnExit()
        {
        }

        /// <summary>
        /// Starts the page's loop on a background thread. A loop left from an earlier visit is let
        /// finish first, pumping messages meanwhile since it may be waiting on the UI thread.
        /// </summary>
        protected void Run(Action loop)
        {
            Stop();
            while(_thread != null && !_thread.Join(10))
                Application.DoEvents();

            Running = true;
            _thread = new Thread(() => loop()) { IsBackground = true };
            _thread.Start();
        }

        public void Stop()
        {
            Running = false;
        }
    }
}
