/*
 * A base dialog for viewing or editing an entity through an EditContextBase, with OK and Cancel
 * buttons, signature panels and an optional bar for moving through history. Derived constructors
 * add their controls into a content panel, and a tab control they add there replaces a placeholder
 * and takes over the signature tab. When the context has history entries, a history tab is added
 * on load. ChangeEntityTime opens a form of the same type for a past version. The forms this opens
 * are chained to one root form, and OK in a nested form in Edit mode writes its entity into the
 * root's context.
 */
using AsyncOpLib;

using BaseLib.SignInfo;

using DataAccessLayer;

using FlexiCRMService;

using ModelLayer;
using ModelSignProvider;
using ProxyService;
using ProxyService.EditContext;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BaseLib.History
{
	public class HistoryForm : Form
	{
		private MiniSignInfo signInfoFooter;
		private Button btnCancel;
		private Button btnOK;
		private TableLayoutPanel tblPanelForm;
		private Panel panelContent;
		private TabControl tabCtrlTmpInit;
		private TabPage tabPageSign;
		private SignInfo.SignInfo signInfoFull;
		private TableLayoutPanel tblHistoryControl;
		internal Button btnHistoryFirst;
		internal Button btnHistoryPrev;
		internal Button btnHistoryNext;
		internal Button btnHistoryLast;
		internal Label lblHistoryIndex;
		internal Button btnHistoryApply;
		private ToolTip toolTipHistory;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Created with every form, but added to the main tab control only on load, and only when
		/// history exists.
		/// </summary>
		readonly TabPage tabPageHistory = new TabPage(HistoryRes.History);

		/// <summary>
		/// Null on the root form; ChangeEntityTime sets it on every nested form.
		/// </summary>
		HistoryForm rootForm;

		private HistoryForm()
		{
		}

		protected bool IsView { get; }
		/// <summary>
		/// OK can never be enabled in view mode, whatever is assigned.
		/// </summary>
		protected bool MayEdit { get => btnOK.Enabled; set => btnOK.Enabled = value && !IsView; }
		protected bool IsAdding { get; }
		/// <summary>
		/// Hides Form.Controls, so controls that derived forms add go into the content panel and
		/// not onto the form itself.
		/// </summary>
		protected new Control.ControlCollection Controls { get; }

		internal EditContextBase EditContext { get; private set; }
		internal EditContextBase RootEditContext => RootForm.EditContext;
		/// <summary>
		/// Falls back to this, so on the root form RootEditContext is its own context.
		/// </summary>
		internal HistoryForm RootForm => rootForm ?? this;
		bool IsRootForm => rootForm == null;

		protected HistoryForm(EditContextBase editContext)
		{
			// Must point at the form's own collection while InitializeComponent runs, so the base
			// layout panel lands on the form.
			Controls = base.Controls;

			InitializeComponent();

			Load += HistoryForm_Load;

			EditContext = editContext;
			signInfoFooter.EditContext = EditContext;
			signInfoFull.EditContext = EditContext;

			// From here on, derived constructors add their controls inside panelContent, which
			// raises panelContent_ControlAdded.
			Controls = panelContent.Controls;

			// Derived from the context mode, which needs EditContext to be set first.
			IsView = EditContext.EditMode == ContextMode.View;
			IsAdding = ContextMode.EntityAdding == EditContext.EditMode;
			btnOK.Enabled = !IsView;

			// When adding, the signature tab is also left out of a derived tab control, because it
			// stays in the placeholder that gets removed.
			tabPageSign.Visible = !IsAdding;
		}

		/// <summary>
		/// Activator finds only public constructors, so a derived form needs a public constructor
		/// taking one EditContextBase, or must override this.
		/// </summary>
		protected virtual HistoryForm CreateNewForm(EditContextBase editContext) => (HistoryForm)Activator.CreateInstance(GetType(), editContext)!;

		/// <summary>
		/// The placeholder is removed only when a derived form adds a TabControl, so without one
		/// this returns the placeholder.
		/// </summary>
		protected virtual TabControl MainTabControl => Controls.OfType<TabControl>().First();

		private void HistoryForm_Load(object sender, EventArgs e)
		{
			// Null entries mean no history: the navigation bar is hidden and no tab is added.
			bool hasHistory = EditContext.HistoryEntries != null;
			tblHistoryControl.Enabled = hasHistory;
			tblHistoryControl.Visible = hasHistory;
			if (!hasHistory)
			{
				return;
			}

			MainTabControl.TabPages.Add(tabPageHistory);
			var historyControl = new HistoryControl(this);
			tabPageHistory.Controls.Add(historyControl);
			historyControl.Dock = DockStyle.Fill;
		}

		protected void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistoryForm));
			this.signInfoFooter = new MiniSignInfo();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.tblPanelForm = new System.Windows.Forms.TableLayoutPanel();
			this.panelContent = new System.Windows.Forms.Panel();
			this.tabCtrlTmpInit = new System.Windows.Forms.TabControl();
			this.tabPageSign = new System.Windows.Forms.TabPage();
			this.signInfoFull = new BaseLib.SignInfo.SignInfo();
			this.tblHistoryControl = new System.Windows.Forms.TableLayoutPanel();
			this.btnHistoryApply = new System.Windows.Forms.Button();
			this.btnHistoryFirst = new System.Windows.Forms.Button();
			this.btnHistoryPrev = new System.Windows.Forms.Button();
			this.btnHistoryNext = new System.Windows.Forms.Button();
			this.btnHistoryLast = new System.Windows.Forms.Button();
			this.lblHistoryIndex = new System.Windows.Forms.Label();
			this.toolTipHistory = new System.Windows.Forms.ToolTip(this.components);
			this.tblPanelForm.SuspendLayout();
			this.panelContent.SuspendLayout();
			this.tabCtrlTmpInit.SuspendLayout();
			this.tabPageSign.SuspendLayout();
			this.tblHistoryControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// signInfoFooter
			// 
			resources.ApplyResources(this.signInfoFooter, "signInfoFooter");
			this.tblPanelForm.SetColumnSpan(this.signInfoFooter, 3);
			this.signInfoFooter.Name = "signInfoFooter";
			this.signInfoFooter.TabStop = false;
			this.toolTipHistory.SetToolTip(this.signInfoFooter, resources.GetString("signInfoFooter.ToolTip"));
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.toolTipHistory.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.toolTipHistory.SetToolTip(this.btnOK, resources.GetString("btnOK.ToolTip"));
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tblPanelForm
			// 
			resources.ApplyResources(this.tblPanelForm, "tblPanelForm");
			this.tblPanelForm.Controls.Add(this.btnOK, 1, 2);
			this.tblPanelForm.Controls.Add(this.signInfoFooter, 0, 1);
			this.tblPanelForm.Controls.Add(this.btnCancel, 2, 2);
			this.tblPanelForm.Controls.Add(this.panelContent, 0, 0);
			this.tblPanelForm.Controls.Add(this.tblHistoryControl, 0, 2);
			this.tblPanelForm.Name = "tblPanelForm";
			this.toolTipHistory.SetToolTip(this.tblPanelForm, resources.GetString("tblPanelForm.ToolTip"));
			// 
			// panelContent
			// 
			resources.ApplyResources(this.panelContent, "panelContent");
			this.tblPanelForm.SetColumnSpan(this.panelContent, 3);
			this.panelContent.Controls.Add(this.tabCtrlTmpInit);
			this.panelContent.Name = "panelContent";
			this.toolTipHistory.SetToolTip(this.panelContent, resources.GetString("panelContent.ToolTip"));
			this.panelContent.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.panelContent_ControlAdded);
			// 
			// tabCtrlTmpInit
			// 
			resources.ApplyResources(this.tabCtrlTmpInit, "tabCtrlTmpInit");
			this.tabCtrlTmpInit.Controls.Add(this.tabPageSign);
			this.tabCtrlTmpInit.Name = "tabCtrlTmpInit";
			this.tabCtrlTmpInit.SelectedIndex = 0;
			this.toolTipHistory.SetToolTip(this.tabCtrlTmpInit, resources.GetString("tabCtrlTmpInit.ToolTip"));
			// 
			// tabPageSign
			// 
			resources.ApplyResources(this.tabPageSign, "tabPageSign");
			this.tabPageSign.Controls.Add(this.signInfoFull);
			this.tabPageSign.Name = "tabPageSign";
			this.toolTipHistory.SetToolTip(this.tabPageSign, resources.GetString("tabPageSign.ToolTip"));
			this.tabPageSign.UseVisualStyleBackColor = true;
			// 
			// signInfoFull
			// 
			resources.ApplyResources(this.signInfoFull, "signInfoFull");
			this.signInfoFull.Name = "signInfoFull";
			this.toolTipHistory.SetToolTip(this.signInfoFull, resources.GetString("signInfoFull.ToolTip"));
			// 
			// tblHistoryControl
			// 
			resources.ApplyResources(this.tblHistoryControl, "tblHistoryControl");
			this.tblHistoryControl.Controls.Add(this.btnHistoryApply, 5, 0);
			this.tblHistoryControl.Controls.Add(this.btnHistoryFirst, 0, 0);
			this.tblHistoryControl.Controls.Add(this.btnHistoryPrev, 1, 0);
			this.tblHistoryControl.Controls.Add(this.btnHistoryNext, 3, 0);
			this.tblHistoryControl.Controls.Add(this.btnHistoryLast, 4, 0);
			this.tblHistoryControl.Controls.Add(this.lblHistoryIndex, 2, 0);
			this.tblHistoryControl.Name = "tblHistoryControl";
			this.toolTipHistory.SetToolTip(this.tblHistoryControl, resources.GetString("tblHistoryControl.ToolTip"));
			// 
			// btnHistoryApply
			// 
			resources.ApplyResources(this.btnHistoryApply, "btnHistoryApply");
			this.btnHistoryApply.Name = "btnHistoryApply";
			this.toolTipHistory.SetToolTip(this.btnHistoryApply, resources.GetString("btnHistoryApply.ToolTip"));
			this.btnHistoryApply.UseVisualStyleBackColor = true;
			// 
			// btnHistoryFirst
			// 
			resources.ApplyResources(this.btnHistoryFirst, "btnHistoryFirst");
			this.btnHistoryFirst.Name = "btnHistoryFirst";
			this.toolTipHistory.SetToolTip(this.btnHistoryFirst, resources.GetString("btnHistoryFirst.ToolTip"));
			this.btnHistoryFirst.UseVisualStyleBackColor = true;
			// 
			// btnHistoryPrev
			// 
			resources.ApplyResources(this.btnHistoryPrev, "btnHistoryPrev");
			this.btnHistoryPrev.Name = "btnHistoryPrev";
			this.toolTipHistory.SetToolTip(this.btnHistoryPrev, resources.GetString("btnHistoryPrev.ToolTip"));
			this.btnHistoryPrev.UseVisualStyleBackColor = true;
			// 
			// btnHistoryNext
			// 
			resources.ApplyResources(this.btnHistoryNext, "btnHistoryNext");
			this.btnHistoryNext.Name = "btnHistoryNext";
			this.toolTipHistory.SetToolTip(this.btnHistoryNext, resources.GetString("btnHistoryNext.ToolTip"));
			this.btnHistoryNext.UseVisualStyleBackColor = true;
			// 
			// btnHistoryLast
			// 
			resources.ApplyResources(this.btnHistoryLast, "btnHistoryLast");
			this.btnHistoryLast.Name = "btnHistoryLast";
			this.toolTipHistory.SetToolTip(this.btnHistoryLast, resources.GetString("btnHistoryLast.ToolTip"));
			this.btnHistoryLast.UseVisualStyleBackColor = true;
			// 
			// lblHistoryIndex
			// 
			resources.ApplyResources(this.lblHistoryIndex, "lblHistoryIndex");
			this.lblHistoryIndex.Name = "lblHistoryIndex";
			this.toolTipHistory.SetToolTip(this.lblHistoryIndex, resources.GetString("lblHistoryIndex.ToolTip"));
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.tblPanelForm);
			this.Name = "HistoryForm";
			this.toolTipHistory.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.tblPanelForm.ResumeLayout(false);
			this.tblPanelForm.PerformLayout();
			this.panelContent.ResumeLayout(false);
			this.tabCtrlTmpInit.ResumeLayout(false);
			this.tabPageSign.ResumeLayout(false);
			this.tblHistoryControl.ResumeLayout(false);
			this.tblHistoryControl.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		internal void ChangeEntityTime(HistoryEntry historyEntry, ModelEntity? overrideValue = null)
		{
			// The finally block lets the root clear the audit filter even when loading or the
			// nested dialog throws.
			try
			{
				var owner = Owner;

				// CreateNewForm below relies on this being assigned by the time Execute returns.
				EditContextBase editContext = null!;
				SimpleAsync.Execute(async () =>
				{
					var service = DataSetPager.Service;
					// An entry outdated at 12:00:00 filters at 11:59:59, one second earlier.
					await service.SetAuditEntityFilter(new AuditEntityFilter
					{
						Outdated = historyEntry.Outdated?.AddSeconds(-1),
					}).ConfigureAwait(false);

					var modelEntity = await ProxyService.CRMWebService.ModelEntityExtensions.GetEntityById(EditContext.EntityModel).ConfigureAwait(false);

					// Если мы находимся в режиме редактирования, но попали в историю —>
					// переходим в режим View. Однако, если мы подняли последнюю версию в историю,
					// режим должен остаться Edit.
					var contextMode = (RootEditContext.EditMode == ContextMode.Edit) && historyEntry.NavigatorIndex > 0
						? ContextMode.Edit
						: ContextMode.View;

					// A history entry without an Outdated time loads the current state, so it is
					// passed as null; the full entry list is passed on so the nested form can keep
					// navigating.
					editContext = EditContextBase.CreateEditContextInstance(
						EditContext.GetType(),
						modelEntity,
						contextMode,
						EditContext.SignProvider,
						historyEntry.Outdated != null
						? historyEntry
						: null,
						EditContext.HistoryEntries);
					// The given entity replaces the one just loaded in the new context.
					if (overrideValue != null)
					{
						editContext.OverrideEntity(overrideValue);
					}
				});

				Cursor = Cursors.WaitCursor;

				var historyForm = CreateNewForm(editContext);
				// Always the first form in the chain, not the one just above it, so edits are
				// carried back to the original record.
				historyForm.rootForm = RootForm;
				historyForm.StartPosition = FormStartPosition.Manual;
				// Placed exactly over this form, so the swap looks like one window.
				historyForm.Left = Left;
				historyForm.Top = Top;
				// This form stays open but hidden under the new one, and closes once that dialog
				// returns.
				historyForm.Load += (_, _) => Visible = false;

				historyForm.ShowDialog(owner);
				Close();
			}
			finally
			{
				// Only the root clears the audit filter, after the whole chain of nested forms has
				// closed.
				if (IsRootForm)
				{
					SimpleAsync.Execute(() => DataSetPager.Service.SetAuditEntityFilter(new Ref<AuditEntityFilter?>(null!)));
				}
			}
		}

		/// <summary>
		/// Override to validate; returning false sets no DialogResult, so the dialog stays open.
		/// </summary>
		protected virtual bool OnAcceptChanges() => true;

		void btnOk_Click(object sender, EventArgs e)
		{
			if (IsView)
			{
				Close();
				return;
			}

			// Edits are carried back only when this form, and the root it came from, are both in
			// Edit mode.
			if (OnAcceptChanges())
			{
				// Setting the root's DialogResult to OK makes the root return OK once its
				// ChangeEntityTime call closes it.
				if (EditContext.EditMode == ContextMode.Edit
					&& IsRootForm == false
					&& RootEditContext.EditMode == ContextMode.Edit)
				{
					rootForm.EditContext.OverrideEntity(EditContext.EntityModel);
					rootForm.DialogResult = DialogResult.OK;
				}
				DialogResult = DialogResult.OK;
			}
		}

		void btnCancel_Click(object sender, EventArgs e)
		{
			if (IsView)
			{
				Close();
				return;
			}
			// btnCancel is also the form's CancelButton, so Esc takes this path too.
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// A derived form's tab control replaces the placeholder and takes at least its size, with
		/// the signature tab moved to the end.
		/// </summary>
		private void panelContent_ControlAdded(object sender, ControlEventArgs e)
		{
			// Controls of other types are left where they are added.
			if (e.Control is TabControl tabControl)
			{
				tblPanelForm.SuspendLayout();
				this.panelContent.SuspendLayout();
				tabCtrlTmpInit.SuspendLayout();
				tabControl.SuspendLayout();
				this.SuspendLayout();

				// If this is not add
				if (!IsAdding)
				{
					// Example: a 600x400 placeholder and a 500x450 derived control give the
					// derived control 600x450.
					if (tabControl.Width < tabCtrlTmpInit.Width)
					{
						tabControl.Width = tabCtrlTmpInit.Width;
					}
					if (tabControl.Height < tabCtrlTmpInit.Height)
					{
						tabControl.Height = tabCtrlTmpInit.Height;
					}

					// To move signature tab last
					if (tabCtrlTmpInit.TabPages.Contains(tabPageSign))
					{
						tabCtrlTmpInit.TabPages.Remove(tabPageSign);
					}
					tabControl.TabPages.Add(tabPageSign);
				}

				// Removing the placeholder lets MainTabControl find the derived tab control.
				tabControl.Margin = tabCtrlTmpInit.Margin;
				tabCtrlTmpInit.Visible = false;
				panelContent.Controls.Remove(tabCtrlTmpInit);
				tblPanelForm.ResumeLayout(false);
				tblPanelForm.PerformLayout();
				tabCtrlTmpInit.ResumeLayout(false);
				tabCtrlTmpInit.PerformLayout();
				tabControl.ResumeLayout(false);
				tabControl.PerformLayout();
				panelContent.ResumeLayout(false);
				panelContent.PerformLayout();
				this.ResumeLayout(false);
				this.PerformLayout();
			}
		}
	}
}
