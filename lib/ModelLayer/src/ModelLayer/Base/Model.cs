using System;
using System.Linq;
using System.Reflection;
using ProtoBuf;

namespace ModelLayer;

/// <summary>
/// Root of every record the data layer builds from a result set and the service sends over
/// gRPC. Properties marked [Bind] are filled from the column of the same name.
/// </summary>
/// <remarks>
/// Both sides serialize with protobuf-net: public properties are members by name
/// (ImplicitFields.AllPublic), and every class that stands for this one on the wire is listed
/// here, so a Model (or ModelEntity, ModelViewBase) reference keeps its real type.
/// </remarks>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[ProtoInclude(100, typeof(ModelEntity))]
[ProtoInclude(101, typeof(ModelViewBase))]
[ProtoInclude(102, typeof(HistoryEntry))]
[ProtoInclude(110, typeof(Country))]
[ProtoInclude(111, typeof(LocalityType))]
[ProtoInclude(112, typeof(StreetType))]
[ProtoInclude(113, typeof(FlatType))]
[ProtoInclude(114, typeof(EndEntityType))]
[ProtoInclude(115, typeof(KeysDeviceType))]
[ProtoInclude(116, typeof(KeysDeviceModel))]
[ProtoInclude(117, typeof(KeysDeviceState))]
[ProtoInclude(118, typeof(OrgSubType))]
[ProtoInclude(119, typeof(StaffActionType))]
[ProtoInclude(120, typeof(StaffJobStatus))]
[ProtoInclude(121, typeof(PkiEndEntityState))]
[ProtoInclude(122, typeof(CertActionType))]
[ProtoInclude(123, typeof(JuridicalPersonType))]
[ProtoInclude(124, typeof(ChipType))]
[ProtoInclude(125, typeof(BloodGroup))]
[ProtoInclude(126, typeof(OperatorRoleDetail))]
[ProtoInclude(127, typeof(OfficialRole))]
[ProtoInclude(128, typeof(Credential))]
[ProtoInclude(140, typeof(StampOfficialPerson))]
[ProtoInclude(141, typeof(AgreementPrintJob))]
[ProtoInclude(142, typeof(ImportToCardPrint))]
[ProtoInclude(143, typeof(PhysicalBankAccount))]
[ProtoInclude(144, typeof(PersonalBankAccount))]
[ProtoInclude(145, typeof(PayEssentialElements))]
[ProtoInclude(160, typeof(MaintenanceJobInfo))]
[ProtoInclude(161, typeof(MaintenanceJobLog))]
[ProtoInclude(162, typeof(MaintenanceJobRegistry))]
[ProtoInclude(163, typeof(MaintenanceJobSchedule))]
[ProtoInclude(164, typeof(MaintenanceJobActivity))]
[ProtoInclude(165, typeof(CommonMaintenanceLog))]
[ProtoInclude(166, typeof(IndexesFragmentation))]
[ProtoInclude(167, typeof(DbServerSizes))]
[ProtoInclude(168, typeof(DbSpaceUsed))]
[ProtoInclude(169, typeof(SysInfo))]
[ProtoInclude(170, typeof(LogEvent))]
[ProtoInclude(171, typeof(WaitingEntry))]
public abstract class Model
{
    /// <summary>
    /// Id of the record: the value of the property bound as primary key, or null when the record
    /// has none or it is unset. Views answer with their Id.
    /// </summary>
    [ProtoIgnore]
    public virtual long? EntityId
    {
        get
        {
            var key = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => BindAttribute.GetBindAttribute(p)?.IsPrimaryKey == true);
            var value = key?.GetValue(this);
            return value == null ? null : Convert.ToInt64(value);
        }
    }

    /// <summary>
    /// 1-based row number a list assigns to the record it shows.
    /// </summary>
    public int NavigatorIndex { get; set; }
}
