/*
 * Non-generic base for edit contexts that hold one model entity with its edit mode, sign provider
 * and optional history entries. Subclasses supply the entity, record id, save logic and
 * entity-type lookup. The two static tables map model classes to EnityType values and mark which
 * types support signing. Contexts are built by reflection through CreateEditContextInstance, and
 * SignState starts as NotSignedYet until a subclass replaces it.
 */
using System;
using System.Collections.Generic;
using FlexiCRMService;
using ModelLayer;
using ModelSignProvider;

namespace ProxyService.EditContext;

public abstract class EditContextBase
{
    public abstract ModelEntity EntityModel { get; protected set; }

    public EntitySignView EntitySignInfo { get; protected set; } = default!;

    /// <summary>
    /// Swaps the held entity through the subclass's EntityModel setter; nothing else in the context
    /// changes.
    /// </summary>
    public void OverrideEntity(ModelEntity entity)
    {
        EntityModel = entity;
    }

    /// <summary>
    /// Only View mode is read-only; every other mode allows edits.
    /// </summary>
    public bool IsEditable => EditMode != ContextMode.View;

    public HistoryEntry? HistoryEntry { get; }

    public IReadOnlyList<HistoryEntry>? HistoryEntries { get; }

    public ContextMode EditMode { get; private set; }

    public IModelSignProvider SignProvider => _signProvider;
    public virtual bool IsSignSkipped => false;
    /// <summary>
    /// False until SignState is replaced, since the constructor starts it at NotSignedYet.
    /// </summary>
    public bool IsSignValid => SignState.ResultCode == SignVerifyResultCode.Valid;
    public SignVerifyResult SignState { get; protected set; }

    /// <summary>
    /// Shorthand that calls the abstract overload with refreshContext set to false.
    /// </summary>
    public ValueTask UpdateDataBase() => UpdateDataBase(refreshContext: false);
    public abstract ValueTask UpdateDataBase(bool refreshContext);
    public abstract bool IsSignSupported { get; }

    public abstract bool GetEntityType(out EnityType entityType);

    /// <summary>
    /// Maps each model class to its EnityType; a class missing here has no entry for lookups by
    /// Type.
    /// </summary>
    protected static Dictionary<Type, EnityType> _entityType = new Dictionary<Type, EnityType>
    {
        { typeof(RAOffice), EnityType.RAOffice },
        { typeof(Operator), EnityType.Operator },
        { typeof(PhysicalPerson), EnityType.PhysicalPerson },
        { typeof(JuridicalPerson), EnityType.JuridicalPerson },
        { typeof(FOP), EnityType.FOP },
        { typeof(TaxPayer), EnityType.TaxPayer },
        { typeof(Stamp), EnityType.Stamp },
        { typeof(AgreementTemplate), EnityType.AgreementTemplate },
        { typeof(ClientAgreement), EnityType.ClientAgreement },
        { typeof(OrgPosition), EnityType.OrgPosition },
        { typeof(OrgRoleFilter), EnityType.OrgRoleFilter },
        { typeof(OrgUnit), EnityType.OrgUnit },
        { typeof(OfficialPerson), EnityType.OfficialPerson },
        { typeof(OrgDecree), EnityType.OrgDecree },
        { typeof(DeferredStaffJob), EnityType.DeferredStaffJob },
        { typeof(KeysDevice), EnityType.KeysDevice },
        { typeof(CardPrintRequest), EnityType.CardPrintRequest },
        { typeof(PkiEndEntity), EnityType.PkiEndEntity },
        { typeof(CertLink), EnityType.CertLink },
        { typeof(CAActionsHistory), EnityType.CAActionsHistory },
        { typeof(Bank), EnityType.Bank },
        { typeof(Organization), EnityType.Organization },
        { typeof(StateOfClient), EnityType.StateOfClient },
    };

    /// <summary>
    /// Lists the entity types that support signing; eight types from the first table, among them
    /// Bank, FOP and Stamp, have no entry here.
    /// </summary>
    protected static Dictionary<EnityType, bool> _entitySignSupport = new Dictionary<EnityType, bool>
    {
        { EnityType.PhysicalPerson, true },
        { EnityType.OrgUnit, true },
        { EnityType.RAOffice, true },
        { EnityType.Operator, true },
        { EnityType.Organization, true },
        { EnityType.OrgPosition, true },
        { EnityType.OrgRoleFilter, true },
        { EnityType.KeysDevice, true },
        { EnityType.PkiEndEntity, true },
        { EnityType.CAActionsHistory, true },
        { EnityType.CertLink, true },
        { EnityType.OrgDecree, true },
        { EnityType.DeferredStaffJob, true },
        { EnityType.OfficialPerson, true },
        { EnityType.StateOfClient, true },
    };

    /// <summary>
    /// Typed wrapper that returns null when the created object is not a TEditContext.
    /// </summary>
    public static TEditContext? CreateEditContextInstance<TEditContext>(
        Model model,
        ContextMode editMode,
        IModelSignProvider signProvider,
        HistoryEntry? historyEntry = null,
        IReadOnlyList<HistoryEntry>? historyEntries = null)
        where TEditContext : EditContextBase
    {
        return CreateEditContextInstance(typeof(TEditContext), model, editMode, signProvider,
            historyEntry, historyEntries) as TEditContext;
    }

    public static EditContextBase? CreateEditContextInstance(
        Type editContextType, 
        Model model,
        ContextMode editMode,
        IModelSignProvider signProvider,
        HistoryEntry? historyEntry = null,
        IReadOnlyList<HistoryEntry>? historyEntries = null)
    {
        // Activator picks the public constructor that fits these five arguments in order, so each
        // context type needs one taking the model, mode, sign provider and both history arguments;
        // if none fits it throws MissingMethodException.
        var obj = Activator.CreateInstance(editContextType, model, editMode,
            signProvider, historyEntry, historyEntries);
        // Null when the type does not derive from EditContextBase.
        return obj as EditContextBase;
    }

    protected IModelSignProvider _signProvider = null!;

    public abstract long RecordId { get; set; }

    protected EditContextBase(ContextMode mode, IModelSignProvider signProvider,
        HistoryEntry? historyEntry,
        IReadOnlyList<HistoryEntry>? historyEntries)
    {
        EditMode = mode;
        // The null-forgiving operator only quiets the compiler; a null provider is stored as is.
        _signProvider = signProvider!;
        HistoryEntry = historyEntry;
        HistoryEntries = historyEntries;
        SignState = new SignVerifyResult(SignVerifyResultCode.NotSignedYet, null, null);
    }
}
