/*
 * Lists key devices in a grid backed by a KeysDeviceNavigator. Its holder and RA office link
 * columns hand the clicked row's bound item to ViewLinkHelper, which opens the matching record in
 * a ViewModel-mode dialog.
 */
using System;
using System.Windows.Forms;
using ModelLayer;
using BaseLib.Navigate;
using BaseLib.Navigators;

namespace BaseLib.ViewControls
{
	public class ViewKeysDevice : ViewNavTable
	{
		private DataGridViewColumn [] _columns;

		public void PhysicalPersonOpen(object dataBoundItem)
		{			
			// The holder link uses PhysicHolderId; a row with no holder opens nothing.
			ViewLinkHelper.ShowPhysicalPerson(dataBoundItem as KeysDeviceView, this);
		}

		public void RAOfficeOpen(object dataBoundItem)
		{
			ViewLinkHelper.ShowRAOffice(dataBoundItem as KeysDeviceView, this);
		}

		
		public override void InitializeGrid(DataGridView GridView)
		{	
			// The RA office link column displays RAIdNumber, but clicking it opens the office by
			// the row's RAOfficeId.
			_columns = new DataGridViewColumn[] { 
				CreateBindedColumn<KeysDeviceView, string>(x => x.KeysDeviceTypeName, ViewRes.ViewKeysDevTypeName),
				CreateBindedColumn<KeysDeviceView, string>(x => x.KeysDeviceModelName, ViewRes.ViewKeysDevModelName),
				CreateBindedColumn<KeysDeviceView, string>(x => x.ProductRegNumberFormatted, ViewRes.ViewKeysDevRegNumber),
				CreateBindedColumn<KeysDeviceView, DateTime?>(x => x.Issued, ViewRes.ViewKeysDevIssueDate),
				CreateBindedLinkColumn<KeysDeviceView, string>(x => x.PhysicFullName, ViewRes.ViewKeysDevEndEntityName, PhysicalPersonOpen),
				CreateBindedColumn<KeysDeviceView, string>(x => x.PassportSN, ViewRes.ViewKeysDevPassportSN),
				CreateBindedCheckBoxColumn<KeysDeviceView, bool>(x => x.OwnKeysDevice, ViewRes.ViewKeysDevOwnKeysDevice),
				CreateBindedColumn<KeysDeviceView, string>(x => x.KeysDeviceStateName, ViewRes.ViewKeysDevStateName),
				CreateBindedLinkColumn<KeysDeviceView, int?>(x => x.RAIdNumber, ViewRes.ViewKeysDevRAOfficeName, RAOfficeOpen),
				CreateBindedColumn<OfficialPersonView, DateTime>(x => x.Created, ViewRes.ColumnCreated),
				CreateBindedColumn<OfficialPersonView, DateTime>(x => x.Updated, ViewRes.ColumnUpdated) };

				GridView.Columns.AddRange(_columns);

		}

		public override INavigator InitializeNavigator(INavigatorExView view)
		{
			return new KeysDeviceNavigator(view);
		}

		/// <summary>
		/// Passes true to the base constructor and adds no toolbar buttons of its own.
		/// </summary>
		public ViewKeysDevice(): base(true)
		{           
         
		}
	}
}
