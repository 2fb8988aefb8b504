/*
 * A typed edit context that ties a model entity to the shared edit-context base and adds signature
 * checking and signed saving. RefreshContext asks the service for the stored signature of the
 * current record, checks it against the entity through the sign provider, and stores the result in
 * SignState before running the subclass refresh hook. UpdateDataBase gets the record id, sign id
 * and lock time from the service, stamps Created and Updated, builds an EntitySign, runs the
 * ConfigureEntity hook, signs, and hands the result to the subclass's UpdateDataBaseInternal. The
 * constructor sets Entity and then runs RefreshContext synchronously.
 */
using ModelLayer;
using ModelSignProvider;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using ProxyService.CRMWebService;
using System.Net.Http.Headers;
using FlexiCRMService;
using static ProxyService.EditContext.EditContextBase;
using static FlexiCRMService.IFlexiCRMService;

namespace ProxyService.EditContext
{
    public abstract class EditContextBase<TModel> : EditContextBase where TModel : ModelEntity
    {
        /// <summary>
        /// Subclasses write the entity to the service here and return the stored model, which
        /// replaces Entity. entitySign is null when signing is not supported or the entity type has
        /// no mapping. exId comes from ObtainRecordIdsForSign.
        /// </summary>
        protected abstract ValueTask<TModel> UpdateDataBaseInternal(EntitySign entitySign, long? exId = null);

        /// <summary>
        /// Модель сущности компонента
        /// </summary>
        public TModel Entity { get; private set; }

        /// <summary>
        /// The setter casts, so assigning a ModelEntity that is not a TModel throws
        /// InvalidCastException.
        /// </summary>
        public override ModelEntity EntityModel { get => Entity; protected set => Entity = (TModel)value; }

        protected virtual ValueTask RefreshContextInternal() { return ValueTask.CompletedTask; }

        /// <summary>
        /// The default is a null extended id, which is passed on to ObtainRecordIdsForSign.
        /// </summary>
        protected virtual void ConfigureExtendedId(out long? argEx)
        {
            argEx = default;
        }

        /// <summary>
        /// UpdateDataBase calls this after the server lock parameters are known and before signing,
        /// so any changes made here are covered by the signature.
        /// </summary>
        protected virtual ValueTask ConfigureEntity(SystemParams lockContext) { return ValueTask.CompletedTask; }

        public async ValueTask RefreshContext()
        {
            // New contexts have no stored record yet, so signature checking is skipped and only
            // the subclass refresh runs.
            if (IsSignSupported && EditMode != ContextMode.New)
            {
                if (GetEntityType(out EnityType type) && IsSignSupported)
                {
                    long id = RecordId;
                    // When a history entry is being viewed, its Signed value is passed so the
                    // service can return the matching signature. Otherwise null is passed.
                    EntitySignInfo = (await DataSetPager.Service.GetSignatureInfo(new GetSignatureInfoRequest(type, id, HistoryEntry?.Signed)).ConfigureAwait(false));
                    if (EntitySignInfo?.Signature != null)
                    {
                        if (EntitySignInfo.Asn1Encoding)
                        {
                            // The signed extra data is rebuilt in the same layout as
                            // CreateExtraData: the sign id, then the entity type id as a 2-byte
                            // short, then the selected state id only if there is one. Any
                            // difference in layout makes the check fail.
                            List<byte> data = new List<byte>();
                            data.AddRange(BitConverter.GetBytes(EntitySignInfo.Id));
                            data.AddRange(BitConverter.GetBytes((short)EntitySignInfo.EntityTypeId));
                            if (EntitySignInfo.SelectedStateId != null)
                                data.AddRange(BitConverter.GetBytes(EntitySignInfo.SelectedStateId.Value));
                            SignState = await _signProvider.CheckSignature(Entity, data.ToArray(), EntitySignInfo.Signature, Entity.EntityId).ConfigureAwait(false);
                        }
                        else
                        {
                            // Signatures that are not ASN.1-encoded are marked BadSign ("outdated
                            // signature format") without being checked.
                            SignState = new SignVerifyResult(SignVerifyResultCode.BadSign, null, "Застарілий формат підпису");
                        }
                    }
                    else
                    {
                        // Records without a stored signature are marked BadSign ("signature
                        // missing").
                        SignState = new SignVerifyResult(SignVerifyResultCode.BadSign, null, "Підпис відсутній");
                    }
                }
                else
                    throw new NotSupportedException();
            }

            // This runs in every mode, including New, after any signature check.
            await RefreshContextInternal().ConfigureAwait(false);
        }

        /// <summary>
        /// BitConverter writes in the machine's byte order. A null SelectedStateId adds no bytes,
        /// so the array is shorter rather than padded.
        /// </summary>
        protected static byte[] CreateExtraData(EntitySign entitySign)
        {
            List<byte> exData = new List<byte>();
            exData.AddRange(BitConverter.GetBytes(entitySign.EntitySignId));
            exData.AddRange(BitConverter.GetBytes((short)entitySign.EntityTypeId));
            if (entitySign.SelectedStateId != null)
                exData.AddRange(BitConverter.GetBytes(entitySign.SelectedStateId.Value));
            return exData.ToArray();
        }

        /// <summary>
        /// Сохранить запись в базе данных, подписав при этом
        /// </summary>
        public override async ValueTask UpdateDataBase(bool refreshContext)
        {
            // Non-editable contexts throw ContextReadonlyException and nothing is sent to the
            // service.
            if (IsEditable)
            {
                if (GetEntityType(out EnityType entityType))
                {
                    SystemParams entityParams = new SystemParams();
                    // New records send a null RecordId so the service supplies one. Existing
                    // records send their own id.
                    entityParams.RecordId = EditMode == ContextMode.New ? default(long?) : RecordId;
                    entityParams.LockTime = DateTime.Now;
                    ConfigureExtendedId(out long? ex);
                    // The service's returned parameters replace the local ones, so its LockTime,
                    // not the local DateTime.Now, is used for Created, Updated and the signature.
                    entityParams = await DataSetPager.Service.ObtainRecordIdsForSign(new ObtainRecordIdsForSignRequest(entityType, ex, entityParams)).ConfigureAwait(false);
                    if (EditMode == ContextMode.New)
                    {
                        Entity.Created = entityParams.LockTime.Value;
                        if (IsSignSupported)
                        {
                            // The server-issued id is copied into RecordId only when signing is
                            // supported. Otherwise the id comes from the model that
                            // UpdateDataBaseInternal returns.
                            RecordId = entityParams.RecordId.Value;
                        }
                    }

                    Entity.Updated = entityParams.LockTime.Value;

                    if (IsSignSupported)
                    {
                        // SelectedStateId links the new signature to the signature info loaded by
                        // the last refresh. It is null when none was loaded, for example in a new
                        // context.
                        EntitySign entitySign = new EntitySign
                        {
                            EntityId = entityParams.RecordId.Value,
                            EntitySignId = entityParams.EntitySignId.Value,
                            EntityTypeId = (byte)entityType,
                            LockTime = entityParams.LockTime.Value,
                            SelectedStateId = EntitySignInfo?.Id,
                            CertLinkId = _signProvider.CertLinkId
                        };

                        await ConfigureEntity(entityParams).ConfigureAwait(false);

                        // When signing is skipped, the EntitySign is still sent, but its Signature
                        // is left unset.
                        if(!IsSignSkipped)
                        {
                            byte[] signature = _signProvider.SignModel(Entity, CreateExtraData(entitySign), Entity.EntityId).GetAwaiter().GetResult();
                            entitySign.Signature = signature;
                        }
                        // The model returned by the subclass replaces Entity, so later refreshes
                        // and saves use the stored version.
                        Entity = await UpdateDataBaseInternal(entitySign, entityParams.ExId).ConfigureAwait(false);
                    }
                    else
                        Entity = await UpdateDataBaseInternal(null, entityParams.ExId).ConfigureAwait(false);
                }
                else
                    Entity = await UpdateDataBaseInternal(null).ConfigureAwait(false);

                // Passing true re-reads and re-checks the signature that was just written.
                if(refreshContext)
                    await RefreshContext().ConfigureAwait(false);
            }

            else
                throw new ContextReadonlyException();
        }

        /// <summary>
        /// The lookup uses the entity's runtime type and needs an exact match, so a subclass of a
        /// mapped type is reported as unmapped.
        /// </summary>
        public override bool GetEntityType(out EnityType entityType)
        {
            var t = Entity.GetType();
            if (_entityType.ContainsKey(t))
            {
                entityType = _entityType[t];
                return true;
            }
            entityType = default;
            return false;
        }

        /// <summary>
        /// This works without an instance because it looks up TModel instead of a runtime type.
        /// </summary>
        public static bool GetEntityTypeStatic(out EnityType entityType)
        {
            var t = typeof(TModel);
            if (_entityType.ContainsKey(t))
            {
                entityType = _entityType[t];
                return true;
            }
            entityType = default;
            return false;
        }

        void LockEntity(bool isNew)
        {
            return;
        }

        /// <summary>
        /// Signing needs all three conditions: a sign provider, a mapped entity type, and a true
        /// entry in _entitySignSupport for that type.
        /// </summary>
        public override bool IsSignSupported => _signProvider != null && GetEntityType(out EnityType t) && (_entitySignSupport.ContainsKey(t) && _entitySignSupport[t]);

        protected EditContextBase(TModel model, ContextMode editMode, IModelSignProvider signProvider, HistoryEntry historyEntry, IReadOnlyList<HistoryEntry> historyEntries)
            : base(editMode, signProvider, historyEntry, historyEntries)
        {
            Entity = model;

            // Because this runs inside the base constructor, the subclass refresh hooks run before
            // the subclass constructor body and before any of its property setters.
            ValueTaskUtil.GetResultSync(RefreshContext());

            // Only New and Write modes call LockEntity; any other mode does not.
            switch (editMode)
            {
                case ContextMode.New:
                    LockEntity(true);
                    break;
                case ContextMode.Write:
                    LockEntity(false);
                    break;
            }
        }
    }
}
