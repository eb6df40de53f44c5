namespace FieldDiagnostic
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pan1 = new System.Windows.Forms.Panel();
            this.lbl1_Gas = new System.Windows.Forms.Label();
            this.rb1_R1234yf = new System.Windows.Forms.RadioButton();
            this.rb1_R134a = new System.Windows.Forms.RadioButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.pan2 = new System.Windows.Forms.Panel();
            this.lbl2_Technician = new System.Windows.Forms.Label();
            this.tb2_Technician = new System.Windows.Forms.TextBox();
            this.lbl2_SerialNo = new System.Windows.Forms.Label();
            this.tb2_SerialNo = new System.Windows.Forms.TextBox();
            this.cb2_PoweredUp = new System.Windows.Forms.CheckBox();
            this.cb2_InspectFilter = new System.Windows.Forms.CheckBox();
            this.cb2_InspectLine = new System.Windows.Forms.CheckBox();
            this.cb2_ReplacedBrass = new System.Windows.Forms.CheckBox();
            this.lbl2_Notes = new System.Windows.Forms.Label();
            this.tb2_Notes = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.pan3 = new System.Windows.Forms.Panel();
            this.lbl3_Status = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.pan4 = new System.Windows.Forms.Panel();
            this.lbl4_Status = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.pan5 = new System.Windows.Forms.Panel();
            this.lbl5_FlowMeter = new System.Windows.Forms.Label();
            this.tb5_FlowMeter = new System.Windows.Forms.TextBox();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.pan6 = new System.Windows.Forms.Panel();
            this.lbl6_Status = new System.Windows.Forms.Label();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.pan7 = new System.Windows.Forms.Panel();
            this.lbl7_Result = new System.Windows.Forms.Label();
            this.btn7_Save = new System.Windows.Forms.Button();
            this.progBarPage = new System.Windows.Forms.ProgressBar();
            this.lblPage = new System.Windows.Forms.Label();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(560, 330);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pan1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Gas";
            this.pan1.Controls.Add(this.lbl1_Gas);
            this.pan1.Controls.Add(this.rb1_R1234yf);
            this.pan1.Controls.Add(this.rb1_R134a);
            this.pan1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan1.Name = "pan1";
            this.lbl1_Gas.AutoSize = true;
            this.lbl1_Gas.Location = new System.Drawing.Point(20, 20);
            this.lbl1_Gas.Name = "lbl1_Gas";
            this.lbl1_Gas.Text = "Refrigerant the identifier is for:";
            this.rb1_R1234yf.AutoSize = true;
            this.rb1_R1234yf.Checked = true;
            this.rb1_R1234yf.Location = new System.Drawing.Point(40, 50);
            this.rb1_R1234yf.Name = "rb1_R1234yf";
            this.rb1_R1234yf.Text = "R1234yf";
            this.rb1_R134a.AutoSize = true;
            this.rb1_R134a.Location = new System.Drawing.Point(40, 80);
            this.rb1_R134a.Name = "rb1_R134a";
            this.rb1_R134a.Text = "R134a";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.pan2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Inspection";
            this.pan2.Controls.Add(this.lbl2_Technician);
            this.pan2.Controls.Add(this.tb2_Technician);
            this.pan2.Controls.Add(this.lbl2_SerialNo);
            this.pan2.Controls.Add(this.tb2_SerialNo);
            this.pan2.Controls.Add(this.cb2_PoweredUp);
            this.pan2.Controls.Add(this.cb2_InspectFilter);
            this.pan2.Controls.Add(this.cb2_InspectLine);
            this.pan2.Controls.Add(this.cb2_ReplacedBrass);
            this.pan2.Controls.Add(this.lbl2_Notes);
            this.pan2.Controls.Add(this.tb2_Notes);
            this.pan2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan2.Name = "pan2";
            this.lbl2_Technician.AutoSize = true;
            this.lbl2_Technician.Location = new System.Drawing.Point(20, 20);
            this.lbl2_Technician.Name = "lbl2_Technician";
            this.lbl2_Technician.Text = "Technician:";
            this.tb2_Technician.Location = new System.Drawing.Point(150, 17);
            this.tb2_Technician.Name = "tb2_Technician";
            this.tb2_Technician.Size = new System.Drawing.Size(200, 20);
            this.lbl2_SerialNo.AutoSize = true;
            this.lbl2_SerialNo.Location = new System.Drawing.Point(20, 50);
            this.lbl2_SerialNo.Name = "lbl2_SerialNo";
            this.lbl2_SerialNo.Text = "Serial number:";
            this.tb2_SerialNo.Location = new System.Drawing.Point(150, 47);
            this.tb2_SerialNo.Name = "tb2_SerialNo";
            this.tb2_SerialNo.Size = new System.Drawing.Size(200, 20);
            this.cb2_PoweredUp.AutoSize = true;
            this.cb2_PoweredUp.Location = new System.Drawing.Point(20, 85);
            this.cb2_PoweredUp.Name = "cb2_PoweredUp";
            this.cb2_PoweredUp.Text = "Powered up, LED lit";
            this.cb2_InspectFilter.AutoSize = true;
            this.cb2_InspectFilter.Location = new System.Drawing.Point(20, 110);
            this.cb2_InspectFilter.Name = "cb2_InspectFilter";
            this.cb2_InspectFilter.Text = "Filter inspected, clean";
            this.cb2_InspectLine.AutoSize = true;
            this.cb2_InspectLine.Location = new System.Drawing.Point(20, 135);
            this.cb2_InspectLine.Name = "cb2_InspectLine";
            this.cb2_InspectLine.Text = "Sample line inspected, clean";
            this.cb2_ReplacedBrass.AutoSize = true;
            this.cb2_ReplacedBrass.Location = new System.Drawing.Point(20, 160);
            this.cb2_ReplacedBrass.Name = "cb2_ReplacedBrass";
            this.cb2_ReplacedBrass.Text = "Fittings and filter replaced";
            this.lbl2_Notes.AutoSize = true;
            this.lbl2_Notes.Location = new System.Drawing.Point(20, 195);
            this.lbl2_Notes.Name = "lbl2_Notes";
            this.lbl2_Notes.Text = "Notes:";
            this.tb2_Notes.Location = new System.Drawing.Point(150, 192);
            this.tb2_Notes.Multiline = true;
            this.tb2_Notes.Name = "tb2_Notes";
            this.tb2_Notes.Size = new System.Drawing.Size(370, 90);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.pan3);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Identifier";
            this.pan3.Controls.Add(this.lbl3_Status);
            this.pan3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan3.Name = "pan3";
            this.lbl3_Status.Location = new System.Drawing.Point(20, 20);
            this.lbl3_Status.Name = "lbl3_Status";
            this.lbl3_Status.Size = new System.Drawing.Size(500, 260);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.pan4);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "Gas analysis";
            this.pan4.Controls.Add(this.lbl4_Status);
            this.pan4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan4.Name = "pan4";
            this.lbl4_Status.Location = new System.Drawing.Point(20, 20);
            this.lbl4_Status.Name = "lbl4_Status";
            this.lbl4_Status.Size = new System.Drawing.Size(500, 260);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.pan5);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "Flow meter";
            this.pan5.Controls.Add(this.lbl5_FlowMeter);
            this.pan5.Controls.Add(this.tb5_FlowMeter);
            this.pan5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan5.Name = "pan5";
            this.lbl5_FlowMeter.AutoSize = true;
            this.lbl5_FlowMeter.Location = new System.Drawing.Point(20, 20);
            this.lbl5_FlowMeter.Name = "lbl5_FlowMeter";
            this.lbl5_FlowMeter.Text = "Flow meter reading:";
            this.tb5_FlowMeter.Location = new System.Drawing.Point(150, 17);
            this.tb5_FlowMeter.Name = "tb5_FlowMeter";
            this.tb5_FlowMeter.Size = new System.Drawing.Size(200, 20);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.pan6);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Text = "Air analysis";
            this.pan6.Controls.Add(this.lbl6_Status);
            this.pan6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan6.Name = "pan6";
            this.lbl6_Status.Location = new System.Drawing.Point(20, 20);
            this.lbl6_Status.Name = "lbl6_Status";
            this.lbl6_Status.Size = new System.Drawing.Size(500, 260);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.pan7);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Text = "Report";
            this.pan7.Controls.Add(this.lbl7_Result);
            this.pan7.Controls.Add(this.btn7_Save);
            this.pan7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan7.Name = "pan7";
            this.lbl7_Result.Location = new System.Drawing.Point(20, 20);
            this.lbl7_Result.Name = "lbl7_Result";
            this.lbl7_Result.Size = new System.Drawing.Size(500, 200);
            this.btn7_Save.Location = new System.Drawing.Point(20, 240);
            this.btn7_Save.Name = "btn7_Save";
            this.btn7_Save.Size = new System.Drawing.Size(120, 28);
            this.btn7_Save.Text = "Save report...";
            this.btn7_Save.Click += new System.EventHandler(this.btn7_Save_Click);
            // 
            // progBarPage
            // 
            this.progBarPage.Location = new System.Drawing.Point(12, 355);
            this.progBarPage.Name = "progBarPage";
            this.progBarPage.Size = new System.Drawing.Size(300, 23);
            // 
            // lblPage
            // 
            this.lblPage.AutoSize = true;
            this.lblPage.Location = new System.Drawing.Point(320, 360);
            this.lblPage.Name = "lblPage";
            this.lblPage.Text = "Page 1/7";
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(400, 352);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(80, 28);
            this.btnPrev.Text = "< Prev";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(492, 352);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(80, 28);
            this.btnNext.Text = "Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(584, 392);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.progBarPage);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "Field Diagnostic";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel pan1;
        private System.Windows.Forms.Label lbl1_Gas;
        private System.Windows.Forms.RadioButton rb1_R1234yf;
        private System.Windows.Forms.RadioButton rb1_R134a;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel pan2;
        private System.Windows.Forms.Label lbl2_Technician;
        private System.Windows.Forms.TextBox tb2_Technician;
        private System.Windows.Forms.Label lbl2_SerialNo;
        private System.Windows.Forms.TextBox tb2_SerialNo;
        private System.Windows.Forms.CheckBox cb2_PoweredUp;
        private System.Windows.Forms.CheckBox cb2_InspectFilter;
        private System.Windows.Forms.CheckBox cb2_InspectLine;
        private System.Windows.Forms.CheckBox cb2_ReplacedBrass;
        private System.Windows.Forms.Label lbl2_Notes;
        private System.Windows.Forms.TextBox tb2_Notes;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Panel pan3;
        private System.Windows.Forms.Label lbl3_Status;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Panel pan4;
        private System.Windows.Forms.Label lbl4_Status;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Panel pan5;
        private System.Windows.Forms.Label lbl5_FlowMeter;
        private System.Windows.Forms.TextBox tb5_FlowMeter;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Panel pan6;
        private System.Windows.Forms.Label lbl6_Status;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.Panel pan7;
        private System.Windows.Forms.Label lbl7_Result;
        private System.Windows.Forms.Button btn7_Save;
        private System.Windows.Forms.ProgressBar progBarPage;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
    }
}
