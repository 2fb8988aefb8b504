namespace CustLib.PKI;

partial class FormPrintCertRequest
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrintCertRequest));
            webView21 = new Microsoft.Web.WebView2.WinForms.WebView2();
            flowLayoutPanel1 = new FlowLayoutPanel();
            btnNext = new Button();
            btnCancel = new Button();
            chkIncludePosition = new CheckBox();
            tblWebViewError = new TableLayoutPanel();
            lnkViewExternal = new LinkLabel();
            label1 = new Label();
            lnkInstallWebView = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)webView21).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            tblWebViewError.SuspendLayout();
            SuspendLayout();
            // 
            // webView21
            // 
            webView21.AllowExternalDrop = false;
            webView21.CreationProperties = null;
            webView21.DefaultBackgroundColor = System.Drawing.Color.White;
            webView21.Dock = DockStyle.Fill;
            webView21.Location = new System.Drawing.Point(0, 0);
            webView21.Margin = new Padding(3, 2, 3, 2);
            webView21.Name = "webView21";
            webView21.Size = new System.Drawing.Size(954, 517);
            webView21.TabIndex = 0;
            webView21.ZoomFactor = 1D;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btnNext);
            flowLayoutPanel1.Controls.Add(btnCancel);
            flowLayoutPanel1.Controls.Add(chkIncludePosition);
            flowLayoutPanel1.Dock = DockStyle.Bottom;
            flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel1.Location = new System.Drawing.Point(0, 485);
            flowLayoutPanel1.Margin = new Padding(3, 2, 3, 2);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new System.Drawing.Size(954, 32);
            flowLayoutPanel1.TabIndex = 1;
            // 
            // btnNext
            // 
            btnNext.Location = new System.Drawing.Point(869, 2);
            btnNext.Margin = new Padding(3, 2, 3, 2);
            btnNext.Name = "btnNext";
            btnNext.Size = new System.Drawing.Size(82, 24);
            btnNext.TabIndex = 0;
            btnNext.Text = "Далі";
            btnNext.UseVisualStyleBackColor = true;
            btnNext.Click += btnNext_Click;
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(781, 2);
            btnCancel.Margin = new Padding(3, 2, 3, 2);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(82, 24);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Скасувати";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // chkIncludePosition
            // 
            chkIncludePosition.AutoSize = true;
            chkIncludePosition.Location = new System.Drawing.Point(531, 3);
            chkIncludePosition.Name = "chkIncludePosition";
            chkIncludePosition.Size = new System.Drawing.Size(244, 19);
            chkIncludePosition.TabIndex = 2;
            chkIncludePosition.Text = "Включити посаду в запит на сертифікат";
            chkIncludePosition.UseVisualStyleBackColor = true;
            chkIncludePosition.CheckedChanged += chkIncludePosition_CheckedChanged;
            // 
            // tblWebViewError
            // 
            tblWebViewError.ColumnCount = 1;
            tblWebViewError.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblWebViewError.Controls.Add(lnkViewExternal, 0, 3);
            tblWebViewError.Controls.Add(label1, 0, 1);
            tblWebViewError.Controls.Add(lnkInstallWebView, 0, 2);
            tblWebViewError.Dock = DockStyle.Fill;
            tblWebViewError.Enabled = false;
            tblWebViewError.Location = new System.Drawing.Point(0, 0);
            tblWebViewError.Name = "tblWebViewError";
            tblWebViewError.RowCount = 5;
            tblWebViewError.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tblWebViewError.RowStyles.Add(new RowStyle());
            tblWebViewError.RowStyles.Add(new RowStyle());
            tblWebViewError.RowStyles.Add(new RowStyle());
            tblWebViewError.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tblWebViewError.Size = new System.Drawing.Size(954, 485);
            tblWebViewError.TabIndex = 2;
            tblWebViewError.Visible = false;
            // 
            // lnkViewExternal
            // 
            lnkViewExternal.AutoSize = true;
            lnkViewExternal.Anchor = AnchorStyles.None;
            lnkViewExternal.Location = new System.Drawing.Point(3, 250);
            lnkViewExternal.Name = "lnkViewExternal";
            lnkViewExternal.Size = new System.Drawing.Size(948, 15);
            lnkViewExternal.TabIndex = 2;
            lnkViewExternal.TabStop = true;
            lnkViewExternal.Text = "Переглянти документ в зовнішньому застосунку";
            lnkViewExternal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lnkViewExternal.LinkClicked += lnkViewExternal_LinkClicked;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = DockStyle.Fill;
            label1.Location = new System.Drawing.Point(3, 220);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(948, 15);
            label1.TabIndex = 0;
            label1.Text = "Не вдалося відкрити перегляд документу в компоненті WebView2. Додаткові відомості містяться в журналі подій.";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lnkInstallWebView
            // 
            lnkInstallWebView.AutoSize = true;
            lnkInstallWebView.Anchor = AnchorStyles.None;
            lnkInstallWebView.Location = new System.Drawing.Point(3, 235);
            lnkInstallWebView.Name = "lnkInstallWebView";
            lnkInstallWebView.Size = new System.Drawing.Size(948, 15);
            lnkInstallWebView.TabIndex = 1;
            lnkInstallWebView.TabStop = true;
            lnkInstallWebView.Text = "Встановити компонент WebView2";
            lnkInstallWebView.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lnkInstallWebView.LinkClicked += lnkInstallWebView_LinkClicked;
            // 
            // FormPrintCertRequest
            // 
            AcceptButton = btnNext;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(954, 517);
            Controls.Add(tblWebViewError);
            Controls.Add(flowLayoutPanel1);
            Controls.Add(webView21);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(3, 2, 3, 2);
            MinimizeBox = false;
            Name = "FormPrintCertRequest";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Запит на сертифікат";
            FormClosed += FormPrintCertRequest_FormClosed;
            Load += FormPrintCertRequest_Load;
            ((System.ComponentModel.ISupportInitialize)webView21).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            tblWebViewError.ResumeLayout(false);
            tblWebViewError.PerformLayout();
            ResumeLayout(false);
    }

    #endregion

    private Microsoft.Web.WebView2.WinForms.WebView2 webView21;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private System.Windows.Forms.Button btnNext;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.CheckBox chkIncludePosition;
    private System.Windows.Forms.TableLayoutPanel tblWebViewError;
    private System.Windows.Forms.LinkLabel lnkViewExternal;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.LinkLabel lnkInstallWebView;
}
