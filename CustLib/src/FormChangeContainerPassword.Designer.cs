namespace CustLib
{
	partial class FormChangeContainerPassword
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormChangeContainerPassword));
			this.valNewPwd2 = new Validator.RequireFieldValidator();
			this.edtNewPwd2 = new System.Windows.Forms.TextBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.valNewPwd1 = new Validator.RequireFieldValidator();
			this.edtNewPwd1 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.valOldPwd = new Validator.RequireFieldValidator();
			this.edtOldPwd = new System.Windows.Forms.TextBox();
			this.labelOldPassword = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// valNewPwd2
			// 
			resources.ApplyResources(this.valNewPwd2, "valNewPwd2");
			this.valNewPwd2.ErrorMessage = null;
			this.valNewPwd2.MessageContainer = null;
			this.valNewPwd2.Name = "valNewPwd2";
			this.valNewPwd2.Style = Validator.ValidatorStyle.Default;
			this.valNewPwd2.TabStop = false;
			this.valNewPwd2.ValidateControl = this.edtNewPwd2;
			// 
			// edtNewPwd2
			// 
			resources.ApplyResources(this.edtNewPwd2, "edtNewPwd2");
			this.edtNewPwd2.Name = "edtNewPwd2";
			this.edtNewPwd2.UseSystemPasswordChar = true;
			this.edtNewPwd2.TextChanged += new System.EventHandler(this.edtPwd_TextChanged);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.valNewPwd2, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.valNewPwd1, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.edtNewPwd2, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.valOldPwd, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelOldPassword, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.edtNewPwd1, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.edtOldPwd, 1, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
			this.flowLayoutPanel1.Controls.Add(this.buttonOK);
			this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// valNewPwd1
			// 
			resources.ApplyResources(this.valNewPwd1, "valNewPwd1");
			this.valNewPwd1.ErrorMessage = null;
			this.valNewPwd1.MessageContainer = null;
			this.valNewPwd1.Name = "valNewPwd1";
			this.valNewPwd1.Style = Validator.ValidatorStyle.Default;
			this.valNewPwd1.TabStop = false;
			this.valNewPwd1.ValidateControl = this.edtNewPwd1;
			// 
			// edtNewPwd1
			// 
			resources.ApplyResources(this.edtNewPwd1, "edtNewPwd1");
			this.edtNewPwd1.Name = "edtNewPwd1";
			this.edtNewPwd1.UseSystemPasswordChar = true;
			this.edtNewPwd1.TextChanged += new System.EventHandler(this.edtPwd_TextChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// valOldPwd
			// 
			resources.ApplyResources(this.valOldPwd, "valOldPwd");
			this.valOldPwd.ErrorMessage = null;
			this.valOldPwd.MessageContainer = null;
			this.valOldPwd.Name = "valOldPwd";
			this.valOldPwd.Style = Validator.ValidatorStyle.Default;
			this.valOldPwd.TabStop = false;
			this.valOldPwd.ValidateControl = this.edtOldPwd;
			// 
			// edtOldPwd
			// 
			resources.ApplyResources(this.edtOldPwd, "edtOldPwd");
			this.edtOldPwd.Name = "edtOldPwd";
			this.edtOldPwd.UseSystemPasswordChar = true;
			this.edtOldPwd.TextChanged += new System.EventHandler(this.edtPwd_TextChanged);
			// 
			// labelOldPassword
			// 
			resources.ApplyResources(this.labelOldPassword, "labelOldPassword");
			this.labelOldPassword.Name = "labelOldPassword";
			// 
			// FormChangeContainerPassword
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormChangeContainerPassword";
			this.ShowInTaskbar = false;
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private Validator.RequireFieldValidator valNewPwd2;
		private System.Windows.Forms.TextBox edtNewPwd2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private Validator.RequireFieldValidator valNewPwd1;
		private System.Windows.Forms.TextBox edtNewPwd1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private Validator.RequireFieldValidator valOldPwd;
		private System.Windows.Forms.TextBox edtOldPwd;
		private System.Windows.Forms.Label labelOldPassword;
	}
}
