/*
 * Declares the contracts for a record navigator and its records view. The navigator checks
 * permissions, runs view, add, edit, remove and find actions, pages through records and formats
 * messages. The view exposes the selected item and the page size, displays records or a no-data or
 * error notice, and accepts the page count. Delegates supply a navigator with functions that fetch
 * a whole view, fetch one filtered page asynchronously, or delete an entity by id.
 */
using BaseLib.AppCredentials;
using BaseLib.FindFilters;
using DataAccessLayer;
using ErrorLib;
using FlexiCRMService;
using ModelLayer;
using SettingsLib.Settings;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;
using Model = ModelLayer.Model;

namespace BaseLib.Navigate
{
    public delegate void LinkCellAction(object dataBoundItem);

    public delegate TView[] GetNonPagedView<TView>() where TView : Model;
    public delegate ValueTask<PagedResult<TView>> GetPagedView<TView>(FilterPaged fp) where TView : Model;
    public delegate ValueTask DeleteEntity(EntityId id);

    // a wrapper of Model and ModelView
    public interface INavigator
    {
        /// <summary>
        /// Each check receives a combined permission value, such as the one GetRolesCredential
        /// returns.
        /// </summary>
        bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials);
        bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials);
        bool IsAllowToEdit(AppCredentials.AppCredentials currentCredentials);

        ValueTask ViewRecord();        
        ValueTask ShowRecentlyCreatedRecord();
        
        ValueTask AddRecord();
        ValueTask RemoveRecord();
        ValueTask EditRecord();
        void FindRecord();

        void SetPage(int pageNumber);
        void FirstPage();
        void PrevPage();
        void NextPage();
        void LastPage();
        
        bool IsFilterActive { get; }
        FilterBase BaseFilter { get; set; }

        Model GetSelectedViewModel();
        Model QuerySelectedEntityModel();
        string FormatMessage(NavOperationType msgType);

        FlexiCRMFacilityCode NavigatorFacilityCode { get; }

        void Refresh();
    }

    public interface IActionColumn
    {
        void DoAssignedColumnAction(DataGridViewCell cell);
    }

    // records view
    public interface INavigatorExView
    {
        // read-only properties
        Model  SelectedItem { get; }
        int    RecordPerPage { get; }        


        // editable properties
        int CurrentPageEdit { get; set; }
        /// <summary>
        /// Write-only: the navigator sets the page count, and the view does not expose it back.
        /// </summary>
        int TotalPages { set; }

        // methods
        void SetRecentlyCreatedRecord(long? id);
        void NotifyNoData(bool isFilterEnabled);

        void SetViewRecords(object source);
        void NotifyRetrieveError(Exception exc);

        public void AddCustomToolStripItem(ToolStripItem item, Keys hotKey = Keys.None);
        
        public void HidePageControl();
    }

    /// <summary>
    /// Remove and RemoveRecord are aliases of Delete, so FormatMessage receives the same value for
    /// all three.
    /// </summary>
    public enum NavOperationType { Delete, Remove = Delete, RemoveRecord = Delete }

    public interface ColumnSettings : SettingsBase
    {
        ColumnsDefinition ColSettings { get; set; }

    }
}
