namespace CustLib.PKI;

partial class FormRequestConfig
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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.cmdCancel = new System.Windows.Forms.Button();
        this.cmdOk = new System.Windows.Forms.Button();
        this.edtReqSrc = new System.Windows.Forms.ComboBox();
        this.label3 = new System.Windows.Forms.Label();
        this.edtDetails = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cmdCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.cmdCancel.Location = new System.Drawing.Point(368, 145);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(75, 23);
        this.cmdCancel.TabIndex = 18;
        this.cmdCancel.Text = "Скасувати";
        this.cmdCancel.UseVisualStyleBackColor = true;
        this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        // 
        // cmdOk
        // 
        this.cmdOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.cmdOk.Location = new System.Drawing.Point(287, 145);
        this.cmdOk.Name = "cmdOk";
        this.cmdOk.Size = new System.Drawing.Size(75, 23);
        this.cmdOk.TabIndex = 17;
        this.cmdOk.Text = "OK";
        this.cmdOk.UseVisualStyleBackColor = true;
        this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
        // 
        // edtReqSrc
        // 
        this.edtReqSrc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.edtReqSrc.FormattingEnabled = true;
        this.edtReqSrc.Location = new System.Drawing.Point(87, 118);
        this.edtReqSrc.Name = "edtReqSrc";
        this.edtReqSrc.Size = new System.Drawing.Size(356, 21);
        this.edtReqSrc.TabIndex = 16;
        this.edtReqSrc.SelectedIndexChanged += new System.EventHandler(this.edtReqSrc_SelectedIndexChanged);
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(15, 121);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(66, 13);
        this.label3.TabIndex = 15;
        this.label3.Text = "На підставі:";
        // 
        // edtDetails
        // 
        this.edtDetails.AcceptsReturn = true;
        this.edtDetails.Location = new System.Drawing.Point(15, 25);
        this.edtDetails.MaxLength = 256;
        this.edtDetails.Multiline = true;
        this.edtDetails.Name = "edtDetails";
        this.edtDetails.Size = new System.Drawing.Size(428, 87);
        this.edtDetails.TabIndex = 14;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(12, 9);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(66, 13);
        this.label1.TabIndex = 13;
        this.label1.Text = "Пояснення:";
        // 
        // FormRequestConfig
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(457, 180);
        this.Controls.Add(this.cmdCancel);
        this.Controls.Add(this.cmdOk);
        this.Controls.Add(this.edtReqSrc);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.edtDetails);
        this.Controls.Add(this.label1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Name = "FormRequestConfig";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Параметри запиту";
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOk;
    private System.Windows.Forms.ComboBox edtReqSrc;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox edtDetails;
    private System.Windows.Forms.Label label1;
}
