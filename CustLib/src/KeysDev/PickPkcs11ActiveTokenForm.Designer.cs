namespace CustLib.KeysDev;

partial class PickPkcs11ActiveTokenForm
{
    /// <summary>
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    ///  Clean up any resources being used.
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
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PickPkcs11ActiveTokenForm));
        tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        buttonRefresh = new System.Windows.Forms.Button();
        panel1 = new System.Windows.Forms.Panel();
        btnOK = new System.Windows.Forms.Button();
        btnCancel = new System.Windows.Forms.Button();
        lvDevice = new System.Windows.Forms.ListView();
        colName = new System.Windows.Forms.ColumnHeader();
        tableLayoutPanel1.SuspendLayout();
        panel1.SuspendLayout();
        SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
        tableLayoutPanel1.Controls.Add(buttonRefresh, 0, 1);
        tableLayoutPanel1.Controls.Add(panel1, 2, 1);
        tableLayoutPanel1.Controls.Add(lvDevice, 0, 0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        // 
        // buttonRefresh
        // 
        resources.ApplyResources(buttonRefresh, "buttonRefresh");
        buttonRefresh.Name = "buttonRefresh";
        buttonRefresh.UseVisualStyleBackColor = true;
        buttonRefresh.Click += buttonRefresh_Click;
        // 
        // panel1
        // 
        resources.ApplyResources(panel1, "panel1");
        panel1.Controls.Add(btnOK);
        panel1.Controls.Add(btnCancel);
        panel1.Name = "panel1";
        // 
        // btnOK
        // 
        resources.ApplyResources(btnOK, "btnOK");
        btnOK.Name = "btnOK";
        btnOK.UseVisualStyleBackColor = true;
        btnOK.Click += btnOK_Click;
        // 
        // btnCancel
        // 
        btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(btnCancel, "btnCancel");
        btnCancel.Name = "btnCancel";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += btnCancel_Click;
        // 
        // lvDevice
        // 
        lvDevice.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { colName });
        tableLayoutPanel1.SetColumnSpan(lvDevice, 3);
        resources.ApplyResources(lvDevice, "lvDevice");
        lvDevice.FullRowSelect = true;
        lvDevice.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        lvDevice.HideSelection = false;
        lvDevice.MultiSelect = false;
        lvDevice.Name = "lvDevice";
        lvDevice.UseCompatibleStateImageBehavior = false;
        lvDevice.View = System.Windows.Forms.View.Details;
        lvDevice.SelectedIndexChanged += lvDevice_SelectedIndexChanged;
        lvDevice.DoubleClick += lvDevice_DoubleClick;
        // 
        // colName
        // 
        resources.ApplyResources(colName, "colName");
        // 
        // PickPkcs11ActiveTokenForm
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(tableLayoutPanel1);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        Name = "PickPkcs11ActiveTokenForm";
        ShowInTaskbar = false;
        tableLayoutPanel1.ResumeLayout(false);
        tableLayoutPanel1.PerformLayout();
        panel1.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button buttonRefresh;
    private System.Windows.Forms.ListView lvDevice;
    private System.Windows.Forms.ColumnHeader colName;
}
