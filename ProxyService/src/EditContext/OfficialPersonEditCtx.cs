/*
 * An edit context for OfficialPerson that loads the related org unit, position and physical person
 * in parallel on refresh, then loads the organization through the org unit. Saves go through
 * UpdateOfficialPerson with the EntitySign. An unset id reads as 0.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ModelLayer;
using ModelSignProvider;
using static FlexiCRMService.IFlexiCRMService;
using static ProxyService.DataSetPager;
using FlexiCRMService;
using System;
using ProxyService.CRMWebService;

namespace ProxyService.EditContext
{
    public class OfficialPersonEditCtx : EditContextBase<OfficialPerson>
    {
        public Organization Organization { get; private set; }
        public OrgUnit OrganizationUnit { get; private set; }
        public OrgPosition OrganizationPosition { get; private set; }
        public PhysicalPerson Person { get; private set; }
        public OfficialRole Role { get; private set; }

        protected override ValueTask RefreshContextInternal()
        {
            // The organization lookup needs OrganizationUnit, so RunSequence starts it only after
            // the parallel step has assigned that value.
            return ValueTaskUtil.RunSequence(
                async () => await ValueTaskUtil.RunInParallel(
                    async () => OrganizationUnit = await Entity.GetOrgUnitIdValue().ConfigureAwait(false),
                    async () => OrganizationPosition = await Entity.GetOrgPositionIdValue().ConfigureAwait(false),
                    async () => Person = await Entity.GetPhysicalPersonValue().ConfigureAwait(false)
                ),
                async () => Organization = await OrganizationUnit.GetOrganizationIdValue().ConfigureAwait(false)
            );
        }

        public OfficialPersonEditCtx(OfficialPerson entity, ContextMode editMode,
                IModelSignProvider signProvider, HistoryEntry historyEntry = null, IReadOnlyList<HistoryEntry> historyEntries = null)
            : base(entity, editMode, signProvider, historyEntry, historyEntries)
        {

        }

        public override long RecordId
        {
            get
            {
                if(Entity.OfficialPersonId.HasValue)
                {
                    return Entity.OfficialPersonId.Value;
                }
                // An unsaved person reads as 0 instead of throwing. For New contexts the base
                // sends a null id to the service anyway.
                return 0; 
            }
            set => Entity.OfficialPersonId = value;
        }

        protected override ValueTask<OfficialPerson> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null)
        {
            return Service.UpdateOfficialPerson(new UpdateOfficialPersonRequest(entitySign, Entity));
        }
    }
}
