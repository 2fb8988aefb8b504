namespace ErrorLib.ErrorMsg {
	partial class ExceptionForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionForm));
			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.cmdCopy = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.cmdMore = new System.Windows.Forms.Button();
			this.labelErrorMsg = new System.Windows.Forms.Label();
			this.pictureBoxError = new System.Windows.Forms.PictureBox();
			this.textBoxDetails = new System.Windows.Forms.TextBox();
			this.tableLayoutPanelMain.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxError)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanelMain
			// 
			resources.ApplyResources(this.tableLayoutPanelMain, "tableLayoutPanelMain");
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanel2, 0, 1);
			this.tableLayoutPanelMain.Controls.Add(this.labelErrorMsg, 1, 0);
			this.tableLayoutPanelMain.Controls.Add(this.pictureBoxError, 0, 0);
			this.tableLayoutPanelMain.Controls.Add(this.textBoxDetails, 0, 2);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanelMain.SetColumnSpan(this.tableLayoutPanel2, 2);
			this.tableLayoutPanel2.Controls.Add(this.cmdCopy, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.cmdClose, 3, 0);
			this.tableLayoutPanel2.Controls.Add(this.cmdMore, 2, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// cmdCopy
			// 
			resources.ApplyResources(this.cmdCopy, "cmdCopy");
			this.cmdCopy.Name = "cmdCopy";
			this.cmdCopy.UseVisualStyleBackColor = true;
			this.cmdCopy.Click += new System.EventHandler(this.cmdCopy_Click);
			// 
			// cmdClose
			// 
			resources.ApplyResources(this.cmdClose, "cmdClose");
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.UseVisualStyleBackColor = true;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// cmdMore
			// 
			resources.ApplyResources(this.cmdMore, "cmdMore");
			this.cmdMore.Name = "cmdMore";
			this.cmdMore.UseVisualStyleBackColor = true;
			this.cmdMore.Click += new System.EventHandler(this.cmdMore_Click);
			// 
			// labelErrorMsg
			// 
			resources.ApplyResources(this.labelErrorMsg, "labelErrorMsg");
			this.labelErrorMsg.Name = "labelErrorMsg";
			// 
			// pictureBoxError
			// 
			resources.ApplyResources(this.pictureBoxError, "pictureBoxError");
			this.pictureBoxError.Name = "pictureBoxError";
			this.pictureBoxError.TabStop = false;
			// 
			// textBoxDetails
			// 
			resources.ApplyResources(this.textBoxDetails, "textBoxDetails");
			this.tableLayoutPanelMain.SetColumnSpan(this.textBoxDetails, 2);
			this.textBoxDetails.Name = "textBoxDetails";
			this.textBoxDetails.ReadOnly = true;
			// 
			// ExceptionForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanelMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionForm";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.ExceptionForm_Load);
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanelMain.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxError)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Button cmdCopy;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Button cmdMore;
		private System.Windows.Forms.Label labelErrorMsg;
		private System.Windows.Forms.PictureBox pictureBoxError;
		private System.Windows.Forms.TextBox textBoxDetails;
	}
}
