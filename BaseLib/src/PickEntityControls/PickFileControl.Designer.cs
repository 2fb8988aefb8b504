namespace BaseLib.PickEntityControls
{
    partial class PickFileControl
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PickFileControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonLoadFile = new System.Windows.Forms.Button();
            this.edtFileName = new System.Windows.Forms.RichTextBox();
            this.valFile = new Validator.RequireFieldValidator();
            this.buttonSaveFile = new System.Windows.Forms.Button();
            this.buttonClearFile = new System.Windows.Forms.Button();
            this.toolTipButtons = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.buttonLoadFile, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.edtFileName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.valFile, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonSaveFile, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonClearFile, 3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // buttonLoadFile
            // 
            this.buttonLoadFile.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.buttonLoadFile, "buttonLoadFile");
            this.buttonLoadFile.Image = PickCtrlRes.document_edit;
            this.buttonLoadFile.Name = "buttonLoadFile";
            this.toolTipButtons.SetToolTip(this.buttonLoadFile, resources.GetString("buttonLoadFile.ToolTip"));
            this.buttonLoadFile.UseVisualStyleBackColor = true;
            this.buttonLoadFile.Click += new System.EventHandler(this.buttonLoadFile_Click);
            // 
            // edtFileName
            // 
            this.edtFileName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.edtFileName, "edtFileName");
            this.edtFileName.Name = "edtFileName";
            this.edtFileName.ReadOnly = true;
            // 
            // valFile
            // 
            resources.ApplyResources(this.valFile, "valFile");
            this.valFile.ErrorMessage = null;
            this.valFile.MessageContainer = null;
            this.valFile.Name = "valFile";
            this.valFile.Style = Validator.ValidatorStyle.All;
            this.valFile.ValidateControl = this.edtFileName;
            // 
            // buttonSaveFile
            // 
            this.buttonSaveFile.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.buttonSaveFile, "buttonSaveFile");
            this.buttonSaveFile.Image = PickCtrlRes.document_text;
            this.buttonSaveFile.Name = "buttonSaveFile";
            this.toolTipButtons.SetToolTip(this.buttonSaveFile, resources.GetString("buttonSaveFile.ToolTip"));
            this.buttonSaveFile.UseVisualStyleBackColor = true;
            this.buttonSaveFile.Click += new System.EventHandler(this.buttonSaveFile_Click);
            // 
            // buttonClearFile
            // 
            this.buttonClearFile.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.buttonClearFile, "buttonClearFile");
            this.buttonClearFile.Image = PickCtrlRes.document_delete;
            this.buttonClearFile.Name = "buttonClearFile";
            this.toolTipButtons.SetToolTip(this.buttonClearFile, resources.GetString("buttonClearFile.ToolTip"));
            this.buttonClearFile.UseVisualStyleBackColor = true;
            this.buttonClearFile.Click += new System.EventHandler(this.buttonClearFile_Click);
            // 
            // PickFileControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PickFileControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RichTextBox edtFileName;
        private Validator.RequireFieldValidator valFile;
        private System.Windows.Forms.Button buttonSaveFile;
        private System.Windows.Forms.Button buttonLoadFile;
        private System.Windows.Forms.Button buttonClearFile;
        private System.Windows.Forms.ToolTip toolTipButtons;
    }
}
