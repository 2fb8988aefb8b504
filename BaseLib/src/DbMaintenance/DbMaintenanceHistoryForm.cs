/*
 * Shows the history of database maintenance operations as a tree of jobs beside two grids. On
 * load, the job list is turned into tree nodes under the designer's root node. Selecting a node or
 * pressing Refresh calls RefreshLog: the root node shows the common log, and any other node shows
 * the log for the job in its Tag. Each display method hides one grid, fills the other and fetches
 * the rows from the service inside SimpleAsync.Execute before numbering them.
 */
using AsyncOpLib;
using ErrorLib;
using ErrorLib.ErrorMsg;
using FlexiCRMService;
using Grpc.Core;
using ModelLayer;
using ProxyService;

namespace BaseLib.DbMaintenance;

public partial class DbMaintenanceHistoryForm : Form
{
    /// <summary>
    /// Job registry given by the caller; it is read only when the tree is built in Load.
    /// </summary>
    private readonly IReadOnlyList<MaintenanceJobRegistry> jobs;
    /// <summary>
    /// Designer-made first node, compared by reference to tell the common view from a job view.
    /// </summary>
    private readonly TreeNode rootNode;

    public DbMaintenanceHistoryForm(IReadOnlyList<MaintenanceJobRegistry> jobs)
    {
        InitializeComponent();
        this.jobs = jobs;
        // With auto-generation off, only the designer columns appear, bound through their
        // DataPropertyName.
        dgvLog.AutoGenerateColumns = false;
        dgvJobLog.AutoGenerateColumns = false;
        rootNode = treeOperations.Nodes[0];
    }

    private void RefreshLog()
    {
        if (treeOperations.SelectedNode == rootNode)
        {
            DisplayCommonLog();
            return;
        }
        // Every non-root node gets its MaintenanceJobRegistry Tag in Load.
        MaintenanceJobRegistry job = (MaintenanceJobRegistry)treeOperations.SelectedNode.Tag;
        DisplayJobLog(job);
    }

    private void DbMaintenanceHistoryForm_Load(object sender, EventArgs e)
    {
        foreach(MaintenanceJobRegistry job in jobs.Where(j => j.IsRootNode))
        {
            short jobCode = job.JobCode;
            // A job joins a root when its code masked to the high byte equals the root's code,
            // e.g. 0x0305 & 0xFF00 = 0x0300 matches root 0x0300.
            var children = jobs.Where(j => j != job && ((j.JobCode & 0xFF00) == jobCode));
            var childNodes = children
                .Select(j => new TreeNode(j.DisplayNameInGroup)
                {
                    Tag = j
                }).ToArray();

            rootNode.Nodes.Add(new TreeNode(job.DisplayNameInGroup, childNodes)
            {
                Tag = job
            });
        }
        treeOperations.ExpandAll();
        treeOperations.SelectedNode = rootNode;
        DisplayCommonLog();
    }

    private void DisplayCommonLog()
    {
        try
        {
            dgvLog.Visible = true;
            dgvJobLog.Visible = false;
            dgvLog.Dock = DockStyle.Fill;
            // DataSource is null only before the first binding, so columns are auto-sized once and
            // later refreshes keep the user's widths.
            bool isFirstLoad = dgvLog.DataSource == null;
            IReadOnlyList<CommonMaintenanceLog>? log = null;
            SimpleAsync.Execute(async () => { log = await DataSetPager.Service.srvGetCommonMaintenanceLog(); });
            // Rows are numbered from 1 for the "№" column.
            for (int i = 0; i < log.Count; ++i)
            {
                log[i].NavigatorIndex = i + 1;
            }
            dgvLog.DataSource = log;
            if (isFirstLoad)
            {
                dgvLog.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            }
        }
        catch (Exception ex)
        {
            // A lost connection is rethrown to the caller; any other error is shown and the grid
            // keeps its previous data.
            if (ex is RpcException rpcEx && rpcEx.StatusCode == StatusCode.Unavailable)
            {
                throw;
            }
            ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.AdminComponents, FlexiCRMErrorCode.DatabaseAccessError, ex);
        }
    }

    private void DisplayJobLog(MaintenanceJobRegistry job)
    {
        try
        {
            dgvJobLog.Visible = true;
            dgvLog.Visible = false;
            dgvJobLog.Dock = DockStyle.Fill;
            // Same first-load sizing rule as the common log, tracked per grid.
            bool isFirstLoad = dgvJobLog.DataSource == null;
            IReadOnlyList<MaintenanceJobLog> log = null;
            SimpleAsync.Execute(async () => { log = await DataSetPager.Service.srvGetMaintenanceJobLog(new IFlexiCRMService.JobId(job.JobCode, null)); });
            for (int i = 0; i < log.Count; ++i)
            {
                log[i].NavigatorIndex = i + 1;
            }
            dgvJobLog.DataSource = log;
            if (isFirstLoad)
            {
                dgvJobLog.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            }
        }
        catch (Exception ex)
        {
            if (ex is RpcException rpcEx && rpcEx.StatusCode == StatusCode.Unavailable)
            {
                throw;
            }
            ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.AdminComponents, FlexiCRMErrorCode.DatabaseAccessError, ex);
        }
    }

    private void treeOperations_AfterSelect(object sender, TreeViewEventArgs e)
    {
        RefreshLog();
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
        RefreshLog();
    }
}
