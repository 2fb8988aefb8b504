/*
 * Pages a record list for a view, keeping a zero-based current page and deriving the page count
 * from a record total and the view's page size. Each navigation method moves the page index within
 * range and then calls the abstract RefreshDataGrid, which derived classes implement to reload the
 * grid. UpdateToolBar is what clamps the index and pushes the one-based page number and the page
 * count back to the view. Record operations, permission checks and filtering are left abstract.
 */
using BaseLib.AppCredentials;
using BaseLib.FindFilters;
using ErrorLib;

using ModelLayer;

namespace BaseLib.Navigate
{
    public abstract class NavigatorExBase : INavigator
    {
        /// <summary>
        /// View the navigator reads its page size and selected item from, and writes the toolbar
        /// page fields to.
        /// </summary>
        protected INavigatorExView _viewInterface;
        /// <summary>
        /// Total record count that the page count is computed from.
        /// </summary>
        protected int _totalRecordCount;
        protected int _recordPerPage
        {
            get
            {
                return _viewInterface.RecordPerPage;
            }
        }
        /// <summary>
        /// Ceiling division of records by page size, e.g. 25 records at 10 per page gives 2 plus 1
        /// for the remainder, so 3 pages; 20 records gives exactly 2.
        /// </summary>
        protected int _totalPagesCount
        {
            get
            {
                if (_totalRecordCount % _recordPerPage != 0)
                    return (_totalRecordCount / _recordPerPage) + 1;
                else
                    return _totalRecordCount / _recordPerPage;
            }
        }
        /// <summary>
        /// Zero-based, while the view shows it one-based.
        /// </summary>
        protected int _currentPage;
        public void FirstPage()
        {
            _currentPage = 0;
            ChangePage();
        }
        public void PrevPage()
        {
            if (_currentPage > 0)
            {
                _currentPage--;
                ChangePage();
            }
        }
        /// <summary>
        /// At the last page, or when there are no pages, this does nothing.
        /// </summary>
        public void NextPage()
        {
            if ((_currentPage + 1) < _totalPagesCount)
            {
                _currentPage++;
                ChangePage();
            }
        }
        public void LastPage()
        {
            // With no pages the index stays at 0 rather than becoming -1.
            _currentPage = (_totalPagesCount > 0) ? (_totalPagesCount - 1) : 0;
            ChangePage();
        }
        /// <summary>
        /// Takes a one-based page number, so with 3 pages the value 3 maps to index 2; 0, negatives
        /// or values above the page count fall back to the first page.
        /// </summary>
        public void SetPage(int pageNumber)
        {
            if (pageNumber > _totalPagesCount || pageNumber < 1)
                _currentPage = 0;
            else
            {
                _currentPage = pageNumber - 1;
            }
            ChangePage();
        }
        private void ChangePage()
        {
            RefreshDataGrid();
        }

        protected abstract void RefreshDataGrid();

        public void Refresh()
        {
            RefreshDataGrid();
        }

        public abstract System.Threading.Tasks.ValueTask ViewRecord();
        public abstract System.Threading.Tasks.ValueTask AddRecord();
        public abstract System.Threading.Tasks.ValueTask EditRecord();
        public abstract System.Threading.Tasks.ValueTask ShowRecentlyCreatedRecord();
        public abstract void FindRecord();
        public abstract System.Threading.Tasks.ValueTask RemoveRecord();

        public abstract Model QuerySelectedEntityModel();
        public Model GetSelectedViewModel()
        {
            return _viewInterface.SelectedItem;
        }
        public abstract bool IsAllowToRead(AppCredentials.AppCredentials currentCredentials);
        public abstract bool IsAllowToWrite(AppCredentials.AppCredentials currentCredentials);
        /// <summary>
        /// Editing is allowed whenever writing is, unless a derived class overrides this.
        /// </summary>
        public virtual bool IsAllowToEdit(AppCredentials.AppCredentials currentCredentials) { return IsAllowToWrite(currentCredentials); }

        public abstract bool IsFilterActive { get; }
        public abstract FilterBase BaseFilter { get; set; }
        // This property allow serviceHelper classes acctually encapsulate the error code of service error.
        public FlexiCRMFacilityCode NavigatorFacilityCode { get; private set; }
        /// <summary>
        /// Only the Remove operation has a message, a delete confirmation; every other operation
        /// gets an empty string.
        /// </summary>
        public virtual string FormatMessage(NavOperationType msgType)
        {
            if (msgType == NavOperationType.Remove)
                return NavigatorRes.MsgDeleteConfirmation;
            return string.Empty;
        }
        public NavigatorExBase(INavigatorExView viewInterface,
            FlexiCRMFacilityCode facilityCode)
        {
            _viewInterface = viewInterface;
            NavigatorFacilityCode = facilityCode;
        }
        /// <summary>
        /// Clamps the current page into range, which matters when the record count has shrunk, then
        /// writes it to the view one-based; with zero pages both the index and the displayed page
        /// become 0.
        /// </summary>
        protected void UpdateToolBar()
        {
            if (_totalPagesCount > 0)
            {
                if (_currentPage >= _totalPagesCount)
                    _currentPage = _totalPagesCount - 1;
                _viewInterface.CurrentPageEdit = _currentPage + 1;
            }
            else
                _viewInterface.CurrentPageEdit = _currentPage = 0;
            _viewInterface.TotalPages = _totalPagesCount;
        }
    }
}
