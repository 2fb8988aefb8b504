/*
 * Opens the record behind a grid link cell in a dialog owned by the calling window. Each public
 * overload takes the row view of one grid type. It returns silently on a null row or a missing
 * optional id, and otherwise passes the id to an id-based method. Each id-based method loads the
 * entity from DataSetPager.Service inside SimpleAsync.Execute. It builds a ViewModel-mode edit
 * context only when the load returned an entity, and shows the dialog only when
 * EntityDialogHelper.MsgOnNullEntity accepts that context.
 */
using System;
using System.Windows.Forms;
using ModelLayer;
using BaseLib.EntityDialogs;
using AsyncOpLib;
using ProxyService;
using ProxyService.EditContext;

namespace BaseLib.ViewControls
{
	internal static class ViewLinkHelper
	{
		public static void ShowPhysicalPerson(long physicalPersonId, IWin32Window ownerWindow)
		{
			PhysicalPerson pp = null;
			PhysicalPersonEditCtx editCtx = null;
			// The context is read right after Execute returns, so this relies on Execute finishing
			// the lambda first; if GetPhysicalPersonById returns null, editCtx stays null.
			SimpleAsync.Execute(async () => 
			{    
				pp = await DataSetPager.Service.GetPhysicalPersonById(physicalPersonId);
				if (pp != null)
				{
					editCtx = new PhysicalPersonEditCtx(pp, ContextMode.ViewModel, VolatileStorage.Instance.LoginContext.SignProvider, null, null);
				}
			});
			// The dialog opens only when MsgOnNullEntity returns true for the context; for a
			// missing entity it receives null.
			if (EntityDialogHelper.MsgOnNullEntity(editCtx))
			{
				// The person, org unit and official person dialogs take false as a second
				// argument; the organization and RA office dialogs are built without it.
				var form = new AddEditPhysicalPersonForm(editCtx, false);
				form.ShowDialog(ownerWindow);
			}	
		}
		
		/// <summary>
		/// OfficialPersonView ids are plain values, so only the row itself is checked for null.
		/// </summary>
		public static void ShowPhysicalPerson(OfficialPersonView officialPerson, IWin32Window ownerWindow)
		{
			if (officialPerson != null)
			{
				ShowPhysicalPerson(officialPerson.PhysicalPersonId, ownerWindow);	
			}
		}

		public static void ShowOrgUnit(OfficialPersonView officialPerson, IWin32Window ownerWindow)
		{
			if (officialPerson != null)
			{
				ShowOrgUnit(officialPerson.OrgUnitId, ownerWindow);	
			}
		}

		/// <summary>
		/// Reached from OfficialPersonView, PkiEndEntityView, DeferredStaffJobView and OrgUnitView
		/// rows, the last through ParentOUId.
		/// </summary>
		private static void ShowOrgUnit(long orgUnitId, IWin32Window ownerWindow)
		{
			OrgUnit ou = null;
			OrgUnitEditCtx viewCtx = null;
			SimpleAsync.Execute(async () => 
			{			    
				ou = await DataSetPager.Service.GetOrgUnitById(orgUnitId);
				if (ou != null)
				{
					viewCtx = new OrgUnitEditCtx(ou, ContextMode.ViewModel, VolatileStorage.Instance.LoginContext.SignProvider, null, null);
				}
			});
			if (EntityDialogHelper.MsgOnNullEntity(viewCtx))
			{
				var form = new AddEditOrgUnitForm(viewCtx, false);
				form.ShowDialog(ownerWindow);
			}	
		}
		
		public static void ShowOrganization(OfficialPersonView officialPerson, IWin32Window ownerWindow)
		{
			if (officialPerson != null)
			{
				ShowOrganization(officialPerson.OrganizationId, ownerWindow);	
			}
		}

		/// <summary>
		/// Organization links from seven view types end here; a missing organization yields a null
		/// context and no dialog.
		/// </summary>
		private static void ShowOrganization(long organizationId, IWin32Window ownerWindow)
		{
			Organization org = null;
			OrganizationEditCtx viewCtx = null;
			SimpleAsync.Execute(async () => 
			{				
				org = await DataSetPager.Service.GetOrganizationById(organizationId);
				if (org != null)
				{
					viewCtx = new OrganizationEditCtx(org, ContextMode.ViewModel, VolatileStorage.Instance.LoginContext.SignProvider, null, null);
				}
			});
			if (EntityDialogHelper.MsgOnNullEntity(viewCtx))
			{
				var form = new AddEditOrganizationForm(viewCtx);
				form.ShowDialog(ownerWindow);
			}	
		}

		/// <summary>
		/// RA office ids are int, unlike the long ids of the other lookups; KeysDeviceView and
		/// OperatorView rows both end here.
		/// </summary>
		private static void ShowRAOffice(int raOfficeId, IWin32Window ownerWindow)
		{
			RAOffice office = null;
			RAOfficeEditCtx viewCtx = null;
			SimpleAsync.Execute(async () => 
			{				
				office = await DataSetPager.Service.GetRAOfficeById(raOfficeId);
				if (office != null)
				{
					viewCtx = new RAOfficeEditCtx(office, ContextMode.ViewModel, VolatileStorage.Instance.LoginContext.SignProvider, null, null);
				}
			});
			if (EntityDialogHelper.MsgOnNullEntity(viewCtx))
			{
				var form = new AddEditRAOfficeForm(viewCtx);
				form.ShowDialog(ownerWindow);
			}	
		}

		public static void ShowOrganization(PkiEndEntityView item, IWin32Window ownerWindow)
		{
			if (item != null)
			{
				// For end-entity rows the organization, org unit and physical person ids are
				// nullable; an empty id means there is no link target, so nothing opens and no
				// message is shown.
				if (item.OrganizationId.HasValue)
				{
					ShowOrganization(item.OrganizationId.Value, ownerWindow);
				}
			}
		}

        public static void ShowOrgUnit(PkiEndEntityView item, IWin32Window ownerWindow)
		{
			if (item != null)
			{
				if (item.OrgUnitId.HasValue)
				{
				    ShowOrgUnit(item.OrgUnitId.Value, ownerWindow);
                }
			}
		}

		public static void ShowOfficialPerson(PkiEndEntityView item, IWin32Window ownerWindow)
		{
			if (item != null)
			{
				// BaseEntityId goes straight to the official person lookup, with no HasValue
				// check.
				ShowOfficialPerson(item.BaseEntityId, ownerWindow); 
			}
		}

		private static void ShowOfficialPerson(long offcialPersonId, IWin32Window ownerWindow)
		{
			OfficialPerson op = null;
			OfficialPersonEditCtx viewCtx = null;

			SimpleAsync.Execute(async () => 
			{			
				op = await DataSetPager.Service.GetOfficialPersonById(offcialPersonId);
				if (op != null)
				{
					viewCtx = new OfficialPersonEditCtx(op, ContextMode.ViewModel, VolatileStorage.Instance.LoginContext.SignProvider, null, null);
				}
			});
			if (EntityDialogHelper.MsgOnNullEntity(viewCtx))
			{
				var form = new AddEditOfficialPersonForm(viewCtx, false);
				form.ShowDialog(ownerWindow);
			}	
		}		

		public static void ShowPhysicalPerson(PkiEndEntityView item, IWin32Window ownerWindow)
		{
			if (item != null)
			{
				if (item.PhysicalPersonId.HasValue)
				{
					ShowPhysicalPerson(item.PhysicalPersonId.Value, ownerWindow);
				}
			}
		}

		public static void ShowPhysicalPerson(KeysDeviceView item, IWin32Window ownerWindow)
		{
			if (item != null)
			{
				if (item.PhysicHolderId.HasValue)
				{
					ShowPhysicalPerson(item.PhysicHolderId.Value, ownerWindow);
				}
			}
		}

		public static void ShowRAOffice(KeysDeviceView item, IWin32Window ownerWindow)
		{
			if (item != null)
			{ 
				ShowRAOffice(item.RAOfficeId, ownerWindow);
			}
		}

		public static void ShowPhysicalPerson(DeferredStaffJobView defStaffJob, IWin32Window ownerWindow)
		{
			if (defStaffJob != null)
			{
				ShowPhysicalPerson(defStaffJob.PhysicalPersonId, ownerWindow);
			}
		}

		public static void ShowOrganization(DeferredStaffJobView defStaffJob, IWin32Window ownerWindow)
		{
			if (defStaffJob != null)
			{
				ShowOrganization(defStaffJob.OrganizationId, ownerWindow);
			}
		}	

		public static void ShowOrgUnit(DeferredStaffJobView defStaffJob, IWin32Window ownerWindow)
		{
			if (defStaffJob != null)
			{
				ShowOrgUnit(defStaffJob.OrgUnitId, ownerWindow);
			}
		}

		public static void ShowOrganization(OrgUnitView orgUnit, IWin32Window ownerWindow)
		{
			if (orgUnit != null)
			{
				ShowOrganization(orgUnit.OrganizationId, ownerWindow);
			}			
		}

		public static void ShowParentOrgUnit(OrgUnitView orgUnit, IWin32Window ownerWindow)
		{
			if (orgUnit != null)
			{ 
				ShowOrgUnit(orgUnit.ParentOUId, ownerWindow);
			}
		}

		/// <summary>
		/// A unit's or organization's head is loaded as an official person, so both ShowHead
		/// overloads open the official person dialog, and only when HeadId has a value.
		/// </summary>
		public static void ShowHead(OrgUnitView orgUnit, IWin32Window ownerWindow)
		{
			if (orgUnit != null)
			{ 
				if(orgUnit.HeadId.HasValue)
				{
					ShowOfficialPerson(orgUnit.HeadId.Value, ownerWindow);
				}			
			}
		}

		public static void ShowPhysicalPerson(OperatorView oper, IWin32Window ownerWindow)
		{
			if (oper != null)
			{
				ShowPhysicalPerson(oper.PhysicalPersonId, ownerWindow);
			}
		}

		public static void ShowOrganization(OrgDecreeView orgDecree, IWin32Window ownerWindow)
		{
			if (orgDecree != null)
			{
				ShowOrganization(orgDecree.OrganizationId, ownerWindow);
			}
		}

		public static void ShowOrganization(OrgPositionView orgPosition, IWin32Window ownerWindow)
		{
			if (orgPosition != null)
			{
				ShowOrganization(orgPosition.OrganizationId, ownerWindow);
			}
		}

		public static void ShowOrganization(OrgRoleFilterView orgRole, IWin32Window ownerWindow)
		{
			if (orgRole != null)
			{
				ShowOrganization(orgRole.OrganizationId, ownerWindow);
			}
		}

		public static void ShowHead(OrganizationView organization, IWin32Window ownerWindow)
		{
			if (organization != null)
			{
				if (organization.HeadId.HasValue)
				{
					ShowOfficialPerson(organization.HeadId.Value, ownerWindow);
				}
			}
		}

		public static void ShowRAOffice(OperatorView item, IWin32Window ownerWindow)
		{
			if (item != null)
			{
				ShowRAOffice(item.RAOfficeId, ownerWindow);
			}
		}

	}
}
