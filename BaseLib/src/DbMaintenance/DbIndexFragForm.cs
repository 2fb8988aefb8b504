/*
 * Shows index fragmentation rows from the service in a read-only grid bound by property name to
 * the designer columns. Form load and the Refresh button both call RefreshData, which fetches,
 * numbers and rebinds the list; columns are auto-sized only on load.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ModelLayer;
using static AsyncOpLib.SimpleAsync;
using static ProxyService.DataSetPager;
using static System.Windows.Forms.DialogResult;

namespace BaseLib.DbMaintenance
{
    /// <summary>
    /// Форма для відображення фрагментації індексів БД.
    /// </summary>
    public partial class DbIndexFragForm : Form
    {
        /// <summary>
        /// Ініціалізація форми компоненти, автоматичне створення стовпців вимкнено.
        /// </summary>
        public DbIndexFragForm()
        {
            InitializeComponent();
            dgvIndexes.AutoGenerateColumns = false;
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void DbIndexFragForm_Load(object sender, System.EventArgs e)
        {
            RefreshData();
            dgvIndexes.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        private void RefreshData()
        {
            IReadOnlyList<IndexesFragmentation> indexFrags = null;
            // The loop below reads indexFrags right after this call, so it depends on Execute
            // returning only once the lambda has assigned the list.
            Execute(async () => { indexFrags = await Service.srvGetIndexesFragmentation(); });
            for (int i = 0; i < indexFrags.Count; i++)
            {
                // Gives the № column a 1-based position, so the third item shows 3; each refresh
                // numbers a freshly fetched list from 1 again.
                indexFrags[i].NavigatorIndex = i + 1;
            }

            dgvIndexes.DataSource = indexFrags;
        }

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            RefreshData();
        }
    }
}
