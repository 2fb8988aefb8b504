using System.Windows.Forms;

namespace BaseLib.Navigate
{
    partial class AnotherOperatorWarning
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOwn;
        private System.Windows.Forms.Button btnServer;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBoxError;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnotherOperatorWarning));
            btnOwn = new Button();
            btnServer = new Button();
            btnCancel = new Button();
            label1 = new Label();
            pictureBoxError = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)pictureBoxError).BeginInit();
            SuspendLayout();
            // 
            // btnOwn
            // 
            resources.ApplyResources(btnOwn, "btnOwn");
            btnOwn.DialogResult = DialogResult.No;
            btnOwn.Name = "btnOwn";
            btnOwn.UseVisualStyleBackColor = true;
            // 
            // btnServer
            // 
            resources.ApplyResources(btnServer, "btnServer");
            btnServer.DialogResult = DialogResult.Yes;
            btnServer.Name = "btnServer";
            btnServer.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // pictureBoxError
            // 
            resources.ApplyResources(pictureBoxError, "pictureBoxError");
            pictureBoxError.Name = "pictureBoxError";
            pictureBoxError.TabStop = false;
            // 
            // AnotherOperatorWarning
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pictureBoxError);
            Controls.Add(label1);
            Controls.Add(btnCancel);
            Controls.Add(btnServer);
            Controls.Add(btnOwn);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AnotherOperatorWarning";
            ShowInTaskbar = false;
            Load += AnotherOperatorWarning_Load;
            ((System.ComponentModel.ISupportInitialize)pictureBoxError).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
