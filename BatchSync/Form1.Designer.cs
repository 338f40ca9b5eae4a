namespace BatchSync
{
    partial class Form1
    {
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSite = new System.Windows.Forms.Label();
            this.cmbSites = new System.Windows.Forms.ComboBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.lblService = new System.Windows.Forms.Label();
            this.cmbServices = new System.Windows.Forms.ComboBox();
            this.lblDays = new System.Windows.Forms.Label();
            this.numDays = new System.Windows.Forms.NumericUpDown();
            this.chkOpenOnly = new System.Windows.Forms.CheckBox();
            this.btnStatement = new System.Windows.Forms.Button();
            this.lblPayRun = new System.Windows.Forms.Label();
            this.cmbPayRuns = new System.Windows.Forms.ComboBox();
            this.btnRemittance = new System.Windows.Forms.Button();
            this.clbItems = new System.Windows.Forms.CheckedListBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lblExpenseAccount = new System.Windows.Forms.Label();
            this.cmbExpenseAccount = new System.Windows.Forms.ComboBox();
            this.lblBankAccount = new System.Windows.Forms.Label();
            this.cmbBankAccount = new System.Windows.Forms.ComboBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblSite
            // 
            this.lblSite.AutoSize = true;
            this.lblSite.Location = new System.Drawing.Point(12, 15);
            this.lblSite.Name = "lblSite";
            this.lblSite.Text = "Site";
            // 
            // cmbSites
            // 
            this.cmbSites.Location = new System.Drawing.Point(80, 12);
            this.cmbSites.Name = "cmbSites";
            this.cmbSites.Size = new System.Drawing.Size(150, 21);
            this.cmbSites.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(245, 15);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Text = "Email";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(295, 12);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(180, 21);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(490, 15);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(560, 12);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(100, 21);
            this.txtPassword.PasswordChar = '*';
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(670, 10);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(80, 25);
            this.btnLogin.Text = "Login";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // lblService
            // 
            this.lblService.AutoSize = true;
            this.lblService.Location = new System.Drawing.Point(12, 47);
            this.lblService.Name = "lblService";
            this.lblService.Text = "Service";
            // 
            // cmbServices
            // 
            this.cmbServices.Location = new System.Drawing.Point(80, 44);
            this.cmbServices.Name = "cmbServices";
            this.cmbServices.Size = new System.Drawing.Size(395, 21);
            this.cmbServices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbServices.SelectedIndexChanged += new System.EventHandler(this.cmbServices_SelectedIndexChanged);
            // 
            // lblDays
            // 
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(12, 79);
            this.lblDays.Name = "lblDays";
            this.lblDays.Text = "Days";
            // 
            // numDays
            // 
            this.numDays.Location = new System.Drawing.Point(80, 76);
            this.numDays.Name = "numDays";
            this.numDays.Size = new System.Drawing.Size(60, 21);
            this.numDays.Maximum = new decimal(3650);
            this.numDays.Value = new decimal(30);
            // 
            // chkOpenOnly
            // 
            this.chkOpenOnly.Location = new System.Drawing.Point(150, 78);
            this.chkOpenOnly.Name = "chkOpenOnly";
            this.chkOpenOnly.Text = "Open only";
            this.chkOpenOnly.AutoSize = true;
            // 
            // btnStatement
            // 
            this.btnStatement.Location = new System.Drawing.Point(245, 74);
            this.btnStatement.Name = "btnStatement";
            this.btnStatement.Size = new System.Drawing.Size(100, 25);
            this.btnStatement.Text = "Statement";
            this.btnStatement.Click += new System.EventHandler(this.btnStatement_Click);
            // 
            // lblPayRun
            // 
            this.lblPayRun.AutoSize = true;
            this.lblPayRun.Location = new System.Drawing.Point(370, 79);
            this.lblPayRun.Name = "lblPayRun";
            this.lblPayRun.Text = "Pay run";
            // 
            // cmbPayRuns
            // 
            this.cmbPayRuns.Location = new System.Drawing.Point(440, 76);
            this.cmbPayRuns.Name = "cmbPayRuns";
            this.cmbPayRuns.Size = new System.Drawing.Size(120, 21);
            this.cmbPayRuns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // btnRemittance
            // 
            this.btnRemittance.Location = new System.Drawing.Point(570, 74);
            this.btnRemittance.Name = "btnRemittance";
            this.btnRemittance.Size = new System.Drawing.Size(100, 25);
            this.btnRemittance.Text = "Remittance";
            this.btnRemittance.Click += new System.EventHandler(this.btnRemittance_Click);
            // 
            // clbItems
            // 
            this.clbItems.Location = new System.Drawing.Point(12, 108);
            this.clbItems.Name = "clbItems";
            this.clbItems.Size = new System.Drawing.Size(738, 304);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(12, 420);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(150, 25);
            this.btnConnect.Text = "Connect to QuickBooks";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lblExpenseAccount
            // 
            this.lblExpenseAccount.AutoSize = true;
            this.lblExpenseAccount.Location = new System.Drawing.Point(175, 425);
            this.lblExpenseAccount.Name = "lblExpenseAccount";
            this.lblExpenseAccount.Text = "Expense";
            // 
            // cmbExpenseAccount
            // 
            this.cmbExpenseAccount.Location = new System.Drawing.Point(235, 422);
            this.cmbExpenseAccount.Name = "cmbExpenseAccount";
            this.cmbExpenseAccount.Size = new System.Drawing.Size(160, 21);
            this.cmbExpenseAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblBankAccount
            // 
            this.lblBankAccount.AutoSize = true;
            this.lblBankAccount.Location = new System.Drawing.Point(405, 425);
            this.lblBankAccount.Name = "lblBankAccount";
            this.lblBankAccount.Text = "Bank";
            // 
            // cmbBankAccount
            // 
            this.cmbBankAccount.Location = new System.Drawing.Point(450, 422);
            this.cmbBankAccount.Name = "cmbBankAccount";
            this.cmbBankAccount.Size = new System.Drawing.Size(160, 21);
            this.cmbBankAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(620, 420);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(130, 25);
            this.btnSend.Text = "Send to QuickBooks";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 458);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "Choose a site and log in.";
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(764, 485);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.cmbSites);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.lblService);
            this.Controls.Add(this.cmbServices);
            this.Controls.Add(this.lblDays);
            this.Controls.Add(this.numDays);
            this.Controls.Add(this.chkOpenOnly);
            this.Controls.Add(this.btnStatement);
            this.Controls.Add(this.lblPayRun);
            this.Controls.Add(this.cmbPayRuns);
            this.Controls.Add(this.btnRemittance);
            this.Controls.Add(this.clbItems);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.lblExpenseAccount);
            this.Controls.Add(this.cmbExpenseAccount);
            this.Controls.Add(this.lblBankAccount);
            this.Controls.Add(this.cmbBankAccount);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.lblStatus);
            this.Name = "Form1";
            this.Text = "BatchSync";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblSite;
        private System.Windows.Forms.ComboBox cmbSites;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label lblService;
        private System.Windows.Forms.ComboBox cmbServices;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.NumericUpDown numDays;
        private System.Windows.Forms.CheckBox chkOpenOnly;
        private System.Windows.Forms.Button btnStatement;
        private System.Windows.Forms.Label lblPayRun;
        private System.Windows.Forms.ComboBox cmbPayRuns;
        private System.Windows.Forms.Button btnRemittance;
        private System.Windows.Forms.CheckedListBox clbItems;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Label lblExpenseAccount;
        private System.Windows.Forms.ComboBox cmbExpenseAccount;
        private System.Windows.Forms.Label lblBankAccount;
        private System.Windows.Forms.ComboBox cmbBankAccount;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label lblStatus;
    }
}
