/*
 * Edits a caller-supplied org-unit search filter in a modal dialog. The constructor binds each
 * search box and sort control to a property of that filter and fills the head picker from the
 * filter's stored head id. Load then fills the organization picker from the stored organization
 * id. Find checks the EDRPOU field, copies the picked head back into the filter and closes with
 * OK.
 */
using System;
using System.Windows.Forms;
using BaseLib.EntityDialogs;
using BaseLib.FindFilters;
using ModelLayer;
using ProxyService;
using ProxyService.CRMWebService;
using Validator;

namespace BaseLib.FindOrderForms
{
    public partial class FindOrgUnit : BaseFindOrderForm
    {
        /// <summary>
        /// Holds the caller's own filter object rather than a copy, so whatever this form writes
        /// into it can be seen through the caller's reference.
        /// </summary>
        public FilterOrgUnit CurrentFilter { get; private set; }

        public FindOrgUnit(FilterOrgUnit currentFilter)
        {
            InitializeComponent();

            CurrentFilter = currentFilter;

            BindHelper.AddBinding(edtFullName, CurrentFilter, x => x.SearchByFullName);
            BindHelper.AddBinding(edtShortName, CurrentFilter, x => x.SearchByShortName);

            BindHelper.AddBinding(edtOrg, CurrentFilter, x => x.SearchByOrganizationShortName);
            BindHelper.AddBinding(edtParentOrgUnit, CurrentFilter, x => x.SearchByParentShortName);

            // The head picker has no binding, so when the filter already has a head id, it is
            // filled here from the person fetched by that id.
            if (currentFilter.IsSearchByHeadId)
            {
                //Отримати Headа для уже вершного фільтра
                pickHead.SelectedItem = (OfficialPerson)ValueTaskUtil.GetResultSync(DataSetPager.Service.GetOfficialPersonById(currentFilter.SearchByHeadId));
            }

            BindHelper.AddBinding(edtZenrotraOrgNum, CurrentFilter, x => x.ZenrotraOrgNumSearchString);
            BindHelper.AddBinding(edtZenrotraProvince, CurrentFilter, x => x.ZenrotraProvinceNumSearchString);
            BindHelper.AddBinding(edtZenrotraDistrict, CurrentFilter, x => x.ZenrotraDistrictNumSearchString);

            BindHelper.AddBinding(chkSearchReorganizing, CurrentFilter, x => x.SearchByIsReorganizingCheckState);

            BindHelper.AddBinding(ordFullName, CurrentFilter, x => x.OrderByFullName);
            BindHelper.AddBinding(ordOrgCode, CurrentFilter, x => x.OrderByZenrotraCode);
            BindHelper.AddBinding(ordEDRPOU, CurrentFilter, x => x.OrderByEDRPOUCode);
            BindHelper.AddBinding(ordID, CurrentFilter, x => x.OrderById);
            BindHelper.AddBinding(ordUpdated, CurrentFilter, x => x.OrderByUpdated);
            BindHelper.AddBinding(ordCreated, CurrentFilter, x => x.OrderByCreated);
            BindHelper.AddBinding(ordLevel, CurrentFilter, x => x.OrderByLevel);
            BindHelper.AddBinding(ordIsReorganizing, CurrentFilter, x => x.OrderByIsReorganizing);
            BindHelper.AddBinding(ordOrganization, CurrentFilter, x => x.OrderByOrganizationShortName);
            BindHelper.AddBinding(ordOrgUnitChildCount, CurrentFilter, x => x.OrderByOrgUnitChildCount);
            BindHelper.AddBinding(ordOfficialPersonChildCount, CurrentFilter, x => x.OrderByOfficialPersonChildCount);

            // id
            EntityDialogHelper.SetNumberOnlyTextBox(edtId);
            BindHelper.AddBinding(edtId, CurrentFilter, x => x.IdSearchString);
            // EDRPOU
            BindHelper.AddBinding(edtEdrpou, CurrentFilter, x => x.EdrpouSearchString);

            FindOrderHelper.RegisterResetHandler(buttonReset);
            // Because pickHead is unbound, it is cleared by its own Click handler, added alongside
            // the one registered on the line above.
            buttonReset.Click += (_, __) => pickHead.Clear();

            // Если есть необходимость, блокируем возможность изменять те поля, которые не входят в область видимости текущего пользователя
            CurrentFilter.DisableUnchangableControls(this);

            // Numeric-only input for the ZENROTRA code parts, whose MaxLength is 1, 2 and 3 digits.
            EntityDialogHelper.SetNumberOnlyTextBox(edtZenrotraOrgNum);
            EntityDialogHelper.SetNumberOnlyTextBox(edtZenrotraProvince);
            EntityDialogHelper.SetNumberOnlyTextBox(edtZenrotraDistrict);
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            // Only the EDRPOU validator decides whether Find closes the dialog; if it fails, the
            // form stays open and the filter's head fields are left unchanged.
            if (this.IsAllValid(
                validatorEdrpou))
            {
                //Получить Head для нового фильтра
                var headId = pickHead.SelectedItem?.OfficialPersonId;
                // With no head picked, headId is null, so IsSearchByHeadId becomes false and
                // SearchByHeadId 0; picking a person whose OfficialPersonId is 42 gives true and
                // 42.
                CurrentFilter.IsSearchByHeadId = headId != null;
                CurrentFilter.SearchByHeadId = headId ?? 0;

                DialogResult = DialogResult.OK;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// async void: the organization picker is filled only when the filter searches by
        /// organization id, using the entity fetched for that id.
        /// </summary>
        private async void FindOrgUnit_Load(object sender, EventArgs e)
        {
            if (CurrentFilter.IsSearchByOrganizationId)
                edtOrg.SelectedItem = await new OrganizationView { Id = CurrentFilter.SearchByOrganizationId }.GetEntityById();
        }
    }
}
