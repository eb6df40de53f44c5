using FieldDiagnostic.Pages;
using System;
using System.Windows.Forms;

namespace FieldDiagnostic
{
    /// <summary>
    /// The wizard window. Each tab holds one page; the WizardController moves between them and the
    /// page objects hold the logic.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Everything gathered during this run, read by the pages and written to the report.
        /// </summary>
        public static AppState State;

        WizardController _wizard;

        public MainForm()
        {
            InitializeComponent();

            State = new AppState();

            _wizard = new WizardController(this);
            _wizard.RegisterPage(0, new WP_Page01_GasType(_wizard));
            _wizard.RegisterPage(1, new WP_Page02_InspectionInfo(_wizard));
            _wizard.RegisterPage(2, new WP_Page03_DetectIdentifier(_wizard));
            _wizard.RegisterPage(3, new WP_Page04_GasAnalysis(_wizard));
            _wizard.RegisterPage(4, new WP_Page05_FlowMeterReading(_wizard));
            _wizard.RegisterPage(5, new WP_Page06_AirAnalysis(_wizard));
            _wizard.RegisterPage(6, new WP_Page07_SaveReport(_wizard));

            // pages are only switched by the controller, never by clicking a tab
            tabControl1.Selecting += (obj, e) => e.Cancel = e.TabPageIndex != _wizard.CurrentPage;

            _wizard.Reset();
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            _wizard.Prev();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            _wizard.Next();
        }

        private void btn7_Save_Click(object sender, EventArgs e)
        {
            State.Save();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _wizard.Exit();
        }
    }
}
