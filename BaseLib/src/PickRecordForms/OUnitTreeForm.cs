/*
 * Lets the user pick an organizational unit from a tree of one organization's structure. On load
 * it asks for an organization if none was given; RefreshTree then fetches all units, hangs
 * top-level ones under a root named after the organization, and fills in the rest through
 * BuildSubTree. SelectedItem works both ways: a preset unit is reselected after each rebuild, and
 * OK stores the chosen unit there. Reorganizing units are always greyed, and with hideReorganizing
 * they cannot be selected.
 */
using System.Linq;
using System.Windows.Forms;
using ModelLayer;
using ProxyService.CRMWebService;

namespace BaseLib.PickRecordForms
{
	public class OUnitTreeForm : Form
	{
		public OrgUnit SelectedItem { get; set; }

		private Organization _parentOrganization;
		private byte? _maxLevel;
		private bool _hideReorganizing;

		private System.ComponentModel.IContainer components = null;
		private TreeView trwOU;
		private Button btnOK;
		private Button btnCancel;
		private Button buttonRefresh;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel panel1;

		/// <summary>
		/// Adds a node for each unit whose ParentOUId equals the id of the unit in levelNode.Tag,
		/// recursing depth first, and returns the node matching SelectedItem within this subtree,
		/// or null. With _maxLevel 1, the call for a level 1 node adds level 2 nodes, but the call
		/// for a level 2 node returns at once, so level 3 never appears.
		/// </summary>
		private TreeNode BuildSubTree(TreeNode levelNode, OrgUnit[] ou)
		{
			if (_maxLevel != null && _maxLevel.Value < levelNode.Level)
			{
				return null;
			}
			OrgUnit currentLevel = levelNode.Tag as OrgUnit;
			TreeNode result = null;
			foreach (OrgUnit item in (from sublevelItem in ou
									  where sublevelItem.ParentOUId == currentLevel.OrgUnitId.Value
									  select sublevelItem))
			{
				var node = CreateTreeNode(levelNode, item);
				if (SelectedItem != null && SelectedItem.OrgUnitId == item.OrgUnitId)
				{
					result = node;
				}
				TreeNode subnode = BuildSubTree(node, ou);
				if (subnode != null)
				{
					//do not return
					result = subnode;
				}
			}
			return result;
		}

		private void RefreshTree(Organization organization)
		{
			// Starts empty, so if it is never assigned the tree holds only the root.
			OrgUnit[] allElements = new OrgUnit[0];
			AsyncOpLib.SimpleAsync.Execute(async () =>
			{
				allElements = await organization.GetOrganizationStructure().ConfigureAwait(false);
			});
			if (trwOU.SelectedNode != null)
			{
				SelectedItem = trwOU.SelectedNode.Tag as OrgUnit;
			}
			TreeNode selectedNode = null;
			TreeNode rootNode = new TreeNode(organization.ShortName);
			// A null tag keeps the root from being confirmed, since AfterSelect enables OK only
			// for nodes tagged with an OrgUnit.
			rootNode.Tag = null;
			foreach (var firstLevel in allElements)
			{
				// Units with no parent, or whose parent is not among the fetched units, become
				// first-level nodes.
				if (firstLevel.ParentOUId == null ||
					allElements.All(item => item.OrgUnitId != firstLevel.ParentOUId))
				{
					var node = CreateTreeNode(rootNode, firstLevel);
					if (SelectedItem != null && SelectedItem.OrgUnitId == firstLevel.OrgUnitId)
					{
						selectedNode = node;
					}
					TreeNode subnode = BuildSubTree(node, allElements);
					// A deeper match is adopted only when the first-level unit is not
					// reorganizing, whereas a direct first-level match always is.
					if (subnode != null && !firstLevel.IsReorganizing)
					{
						selectedNode = subnode;
					}
				}
			}
			trwOU.Nodes.Clear();
			trwOU.Nodes.Add(rootNode);
			trwOU.Sort();
			trwOU.SelectedNode = selectedNode;
			trwOU.Focus();
		}

		private static TreeNode CreateTreeNode(TreeNode rootNode, OrgUnit orgUnit)
		{
			var node = rootNode.Nodes.Add(orgUnit.ShortName);
			node.Tag = orgUnit;
			if (orgUnit.IsReorganizing)
			{
				node.ForeColor = System.Drawing.SystemColors.ControlDark;
			}
			return node;
		}

		public OUnitTreeForm(Organization parentOrganization, byte? maxLevel = null, bool hideReorganizing = false)
		{
			InitializeComponent();
			this._parentOrganization = parentOrganization;
			this._maxLevel = maxLevel;
			this._hideReorganizing = hideReorganizing;
		}

		private void buttonRefresh_Click(object sender, System.EventArgs e)
		{
			RefreshTree(_parentOrganization);
		}

		private void trwOU_DoubleClick(object sender, System.EventArgs e)
		{
			if (trwOU.SelectedNode != null && trwOU.SelectedNode.Tag is OrgUnit)
			{
				btnOK_Click(sender, e);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			SelectedItem = trwOU.SelectedNode.Tag as OrgUnit;
			DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void trwOU_AfterSelect(object sender, TreeViewEventArgs e)
		{
			btnOK.Enabled = trwOU.SelectedNode.Tag is OrgUnit orgUnit && !(_hideReorganizing && orgUnit.IsReorganizing);
		}

		private void OUnitTreeForm_Load(object sender, System.EventArgs e)
		{
			if (_parentOrganization == null)
			{
				PickOrganization organizationForm = new PickOrganization();
				if (organizationForm.ShowDialog(this) == DialogResult.OK)
				{
					_parentOrganization = organizationForm.SelectedItem;
				}
				else
				{
					DialogResult = DialogResult.Cancel;
				}
			}
			if (_parentOrganization != null)
			{
				RefreshTree(_parentOrganization);
			}
		}

		private void trwOU_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			e.Cancel = _hideReorganizing && e.Node?.Tag is OrgUnit orgUnit && orgUnit.IsReorganizing;
		}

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OUnitTreeForm));
			this.trwOU = new System.Windows.Forms.TreeView();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.buttonRefresh = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// trwOU
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.trwOU, 3);
			resources.ApplyResources(this.trwOU, "trwOU");
			this.trwOU.HideSelection = false;
			this.trwOU.Name = "trwOU";
			this.trwOU.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.trwOU_BeforeSelect);
			this.trwOU.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trwOU_AfterSelect);
			this.trwOU.DoubleClick += new System.EventHandler(this.trwOU_DoubleClick);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// buttonRefresh
			// 
			resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.UseVisualStyleBackColor = true;
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.panel1, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.buttonRefresh, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.trwOU, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Name = "panel1";
			// 
			// OUnitTreeForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.Name = "OUnitTreeForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.OUnitTreeForm_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
