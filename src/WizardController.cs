using FieldDiagnostic.Pages.UI;
using System;
using System.Windows.Forms;

namespace FieldDiagnostic
{
    /// <summary>
    /// This object exposes membership operations that control the wizard form. The individual wizard pages 
    /// must sit in tabs on the wizard. They don't hold any merit on their own, just work around this object.
    /// </summary>
    class WizardController
    {
        TabControl _tab_control;
        Form _parent_form;
        Label _pagelabel;
        ProgressBar _progbar;
        Button _btn_prev, _btn_next;

        IWizardPage[] _pages;

        // HOW IT WORKS 
        // Use SetPage(new) to orchestrate all page activities, including locking and unlocking navigation buttons, 
        // Stop()ing old tasks, OnPageEnter()-ing new ones, and so on.
        // DO NOT call *.SelectTab() yourself - we must let the orchestrator handle page switching to ensure 
        // that all our required steps are run, and in the right sequence.

        public int CurrentPage { get; private set; }

        int PageCount
        {
            get
            {
                return _tab_control.TabCount;
            }
        }

        // ctor
        public WizardController(Form form)
        {
            _parent_form = form;

            // default
            CurrentPage = 0;

            _tab_control = form.Controls["tabControl1"] as TabControl;

            // the progress bar
            _progbar = form.Controls["progBarPage"] as ProgressBar;
            if(_progbar == null)
                throw new Exception("Progbar was null; this shouldn't happen.");

            // Progress values run from 0 to PageCount-1, so the last page fills the bar.
            _progbar.Maximum = PageCount - 1;
            _progbar.Value = CurrentPage;

            // the page XX of YY label
            _pagelabel = form.Controls["lblPage"] as Label;
            
            // the nav buttons
            _btn_prev = form.Controls["btnPrev"] as Button;
            _btn_next = form.Controls["btnNext"] as Button;

            // array of wizard pages
            _pages = new IWizardPage[PageCount];
            for (int i = 0; i < PageCount; ++i)
                _pages[i] = null;

            // Initialize
            Reset();
        }

        /// <summary>
        /// Order matters: OnPageChange, then the exit check, then updating the index and controls,
        /// then OnPageEnter. A refused exit leaves everything unchanged.
        /// </summary>
        public void SetPage(int index, bool skip_onexit=false)
        {
            if(_pages[CurrentPage] == null || _pages[index] == null) 
                return; // good luck

            // ask the current page to clean up, telling us if it's okay to leave
            _pages[CurrentPage].OnPageChange();

            // If the user forced us to advance, skip this section.
            if( skip_onexit == false 
                &&  _pages[CurrentPage].OnPageExit() == false) 
            { // call that page's close method, which asks if page is done/ready to leave
                return; // page said No so we keep the current page that we are on set
            }
            
            // page's OnPageExit() was was valid, so proceed with open the requested page
            CurrentPage = index;
                
            // update dumb progress bar
            ThreadExtensions.SynchronizedInvoke(_progbar, ()  => {_progbar.Value = index; });

            // update dumb page label
            ThreadExtensions.SynchronizedInvoke(_pagelabel, () => {_pagelabel.Text = "Page " + (index+1) + "/" + PageCount;});

            // select the gui page
            ThreadExtensions.SynchronizedInvoke(_tab_control, () => {_tab_control.SelectTab(index);});

            // tell the new page to startup, too
            if(_pages[index] != null)
                _pages[index].OnPageEnter();

        }

        public void Next()
        {
            if(CurrentPage < PageCount-1)
                SetPage(CurrentPage+1);
        }

        /// <summary>
        /// Force next to occur, regardless if the current page will give us permission to leave or not.
        /// </summary>
        public void NextForce()
        {
            if(CurrentPage < PageCount - 1)
                SetPage(CurrentPage+1, true);
        }

        public void Prev()
        {
            // Going back always skips the exit check, so an incomplete page never blocks
            // returning.
            if(CurrentPage > 0)
                SetPage(CurrentPage-1, true);
        }

        public void Reset()
        {
            SetPage(0, false);
        }

        /// <summary>
        /// Allow the user to advance to the next wizard page
        /// </summary>
        public void UnlockNext()
        {
            ThreadExtensions.SynchronizedInvoke(_btn_next, () => {_btn_next.Enabled = true;});
        }

        /// <summary>
        /// Allow the user to go back to the previous wizard page
        /// </summary>
        public void UnlockPrev()
        {
            ThreadExtensions.SynchronizedInvoke(_btn_prev, () => {_btn_prev.Enabled = true;});
        }

        /// <summary>
        /// Prevent the user from advancing to the next wizard page
        /// </summary>
        public void LockNext()
        {
            ThreadExtensions.SynchronizedInvoke(_btn_next, () => {_btn_next.Enabled = false;});
        }

        /// <summary>
        /// Prevent the user from going back to the previous wizard page
        /// </summary>
        public void LockPrev()
        {
            ThreadExtensions.SynchronizedInvoke(_btn_prev, () => {_btn_prev.Enabled = false;});
        }

        /// <summary>
        /// Associate the wizard controller's index with a page object, which contains all the page-specific 
        /// logic.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="page"></param>
        public void RegisterPage(int index, IWizardPage page)
        {
            _pages[index] = page;

            page.SetParentForm(_parent_form);
        }

        /// <summary>
        /// The device is released and any busy dialog dismissed before the page is stopped, so
        /// those run even when the current page is not registered.
        /// </summary>
        public void Exit(bool skip_onexit = false)
        {
            if(MainForm.State.Device != null)
                MainForm.State.Device.Done();

            BusyForm.Dismiss();

            // stop/kill/halt
            _pages[CurrentPage]?.Stop();
            
            // call zhi finalize
            if(!skip_onexit)
                _pages[CurrentPage]?.OnExit();
        }
    }//cls
}
