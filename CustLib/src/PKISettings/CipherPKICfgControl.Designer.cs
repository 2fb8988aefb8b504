namespace CustLib.PKISettings
{
    partial class CipherPKICfgControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CipherPKICfgControl));
            tblPanelRACfg = new System.Windows.Forms.TableLayoutPanel();
            grboxRADbAddress = new System.Windows.Forms.GroupBox();
            tablePanelRADbAddress = new System.Windows.Forms.TableLayoutPanel();
            labelRADbPath = new System.Windows.Forms.Label();
            labelRADbServer = new System.Windows.Forms.Label();
            edtRADbPath = new System.Windows.Forms.TextBox();
            edtRADbServer = new System.Windows.Forms.TextBox();
            valPathDB = new Validator.RequireFieldValidator();
            valServerDB = new Validator.RequireFieldValidator();
            grboxRADbAccount = new System.Windows.Forms.GroupBox();
            tblPanelRADbAccount = new System.Windows.Forms.TableLayoutPanel();
            labelServerLogin = new System.Windows.Forms.Label();
            labelServerPassword = new System.Windows.Forms.Label();
            edtRADbLogin = new System.Windows.Forms.TextBox();
            edtRADbPassword = new System.Windows.Forms.TextBox();
            valLogin = new Validator.RequireFieldValidator();
            valPassword = new Validator.RequireFieldValidator();
            tblPanelRACfg.SuspendLayout();
            grboxRADbAddress.SuspendLayout();
            tablePanelRADbAddress.SuspendLayout();
            grboxRADbAccount.SuspendLayout();
            tblPanelRADbAccount.SuspendLayout();
            SuspendLayout();
            // 
            // tblPanelRACfg
            // 
            resources.ApplyResources(tblPanelRACfg, "tblPanelRACfg");
            tblPanelRACfg.Controls.Add(grboxRADbAddress, 0, 1);
            tblPanelRACfg.Controls.Add(grboxRADbAccount, 0, 0);
            tblPanelRACfg.Name = "tblPanelRACfg";
            // 
            // grboxRADbAddress
            // 
            resources.ApplyResources(grboxRADbAddress, "grboxRADbAddress");
            grboxRADbAddress.Controls.Add(tablePanelRADbAddress);
            grboxRADbAddress.Name = "grboxRADbAddress";
            grboxRADbAddress.TabStop = false;
            // 
            // tablePanelRADbAddress
            // 
            resources.ApplyResources(tablePanelRADbAddress, "tablePanelRADbAddress");
            tablePanelRADbAddress.Controls.Add(labelRADbPath, 0, 0);
            tablePanelRADbAddress.Controls.Add(labelRADbServer, 0, 2);
            tablePanelRADbAddress.Controls.Add(edtRADbPath, 0, 1);
            tablePanelRADbAddress.Controls.Add(edtRADbServer, 0, 3);
            tablePanelRADbAddress.Controls.Add(valPathDB, 2, 1);
            tablePanelRADbAddress.Controls.Add(valServerDB, 2, 3);
            tablePanelRADbAddress.Name = "tablePanelRADbAddress";
            // 
            // labelRADbPath
            // 
            resources.ApplyResources(labelRADbPath, "labelRADbPath");
            labelRADbPath.Name = "labelRADbPath";
            // 
            // labelRADbServer
            // 
            resources.ApplyResources(labelRADbServer, "labelRADbServer");
            labelRADbServer.Name = "labelRADbServer";
            // 
            // edtRADbPath
            // 
            resources.ApplyResources(edtRADbPath, "edtRADbPath");
            tablePanelRADbAddress.SetColumnSpan(edtRADbPath, 2);
            edtRADbPath.Name = "edtRADbPath";
            // 
            // edtRADbServer
            // 
            resources.ApplyResources(edtRADbServer, "edtRADbServer");
            tablePanelRADbAddress.SetColumnSpan(edtRADbServer, 2);
            edtRADbServer.Name = "edtRADbServer";
            // 
            // valPathDB
            // 
            resources.ApplyResources(valPathDB, "valPathDB");
            valPathDB.ErrorMessage = null;
            valPathDB.MessageContainer = null;
            valPathDB.Name = "valPathDB";
            valPathDB.Style = Validator.ValidatorStyle.Image;
            valPathDB.TabStop = false;
            valPathDB.ValidateControl = edtRADbPath;
            // 
            // valServerDB
            // 
            resources.ApplyResources(valServerDB, "valServerDB");
            valServerDB.ErrorMessage = null;
            valServerDB.MessageContainer = null;
            valServerDB.Name = "valServerDB";
            valServerDB.Style = Validator.ValidatorStyle.Image;
            valServerDB.TabStop = false;
            valServerDB.ValidateControl = edtRADbServer;
            // 
            // grboxRADbAccount
            // 
            resources.ApplyResources(grboxRADbAccount, "grboxRADbAccount");
            grboxRADbAccount.Controls.Add(tblPanelRADbAccount);
            grboxRADbAccount.Name = "grboxRADbAccount";
            grboxRADbAccount.TabStop = false;
            // 
            // tblPanelRADbAccount
            // 
            resources.ApplyResources(tblPanelRADbAccount, "tblPanelRADbAccount");
            tblPanelRADbAccount.Controls.Add(labelServerLogin, 0, 0);
            tblPanelRADbAccount.Controls.Add(labelServerPassword, 0, 2);
            tblPanelRADbAccount.Controls.Add(edtRADbLogin, 0, 1);
            tblPanelRADbAccount.Controls.Add(edtRADbPassword, 0, 3);
            tblPanelRADbAccount.Controls.Add(valLogin, 2, 1);
            tblPanelRADbAccount.Controls.Add(valPassword, 2, 3);
            tblPanelRADbAccount.Name = "tblPanelRADbAccount";
            // 
            // labelServerLogin
            // 
            resources.ApplyResources(labelServerLogin, "labelServerLogin");
            labelServerLogin.Name = "labelServerLogin";
            // 
            // labelServerPassword
            // 
            resources.ApplyResources(labelServerPassword, "labelServerPassword");
            labelServerPassword.Name = "labelServerPassword";
            // 
            // edtRADbLogin
            // 
            resources.ApplyResources(edtRADbLogin, "edtRADbLogin");
            tblPanelRADbAccount.SetColumnSpan(edtRADbLogin, 2);
            edtRADbLogin.Name = "edtRADbLogin";
            // 
            // edtRADbPassword
            // 
            resources.ApplyResources(edtRADbPassword, "edtRADbPassword");
            tblPanelRADbAccount.SetColumnSpan(edtRADbPassword, 2);
            edtRADbPassword.Name = "edtRADbPassword";
            edtRADbPassword.UseSystemPasswordChar = true;
            // 
            // valLogin
            // 
            resources.ApplyResources(valLogin, "valLogin");
            valLogin.ErrorMessage = null;
            valLogin.MessageContainer = null;
            valLogin.Name = "valLogin";
            valLogin.Style = Validator.ValidatorStyle.Image;
            valLogin.TabStop = false;
            valLogin.ValidateControl = edtRADbLogin;
            // 
            // valPassword
            // 
            resources.ApplyResources(valPassword, "valPassword");
            valPassword.ErrorMessage = null;
            valPassword.MessageContainer = null;
            valPassword.Name = "valPassword";
            valPassword.Style = Validator.ValidatorStyle.Image;
            valPassword.TabStop = false;
            valPassword.ValidateControl = edtRADbPassword;
            // 
            // CipherPKICfgControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tblPanelRACfg);
            Name = "CipherPKICfgControl";
            tblPanelRACfg.ResumeLayout(false);
            grboxRADbAddress.ResumeLayout(false);
            tablePanelRADbAddress.ResumeLayout(false);
            tablePanelRADbAddress.PerformLayout();
            grboxRADbAccount.ResumeLayout(false);
            tblPanelRADbAccount.ResumeLayout(false);
            tblPanelRADbAccount.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tblPanelRACfg;
        private System.Windows.Forms.GroupBox grboxRADbAccount;
        private System.Windows.Forms.TableLayoutPanel tblPanelRADbAccount;
        private System.Windows.Forms.Label labelServerLogin;
        private System.Windows.Forms.Label labelServerPassword;
        private System.Windows.Forms.TextBox edtRADbLogin;
        private Validator.RequireFieldValidator valLogin;
        private System.Windows.Forms.TextBox edtRADbPassword;
        private Validator.RequireFieldValidator valPassword;
        private System.Windows.Forms.GroupBox grboxRADbAddress;
        private System.Windows.Forms.TableLayoutPanel tablePanelRADbAddress;
        private System.Windows.Forms.Label labelRADbPath;
        private System.Windows.Forms.Label labelRADbServer;
        private System.Windows.Forms.TextBox edtRADbPath;
        private System.Windows.Forms.TextBox edtRADbServer;
        private Validator.RequireFieldValidator valPathDB;
        private Validator.RequireFieldValidator valServerDB;
    }
}
