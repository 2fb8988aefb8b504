/*
 * Picks any PKI end entity from a filtered list and turns an entity into text shaped as "type
 * short name: person name". The short name comes from the cached end entity types. The person name
 * is loaded through the entity's base entity, and for operators and official persons through their
 * linked physical person.
 */
using ModelLayer;
using ProxyService.CRMWebService;
using EntityId = FlexiCRMService.EntityId;
using FilterPagedService = FlexiCRMService.FilterPaged;

namespace BaseLib.PickEntityControls;

public class PickPkiEndEntity : PickModelControl<PkiEndEntity>
{
    /// <summary>
    /// Copied into the pick dialog's filter as IsShowOnlyWithoutKeysDev.
    /// </summary>
    public bool IsShowWithoutKeyDevicesOnly { get; set; }

    public override bool ShowPickDialog(ref PkiEndEntity selectedItem)
    {
        var frm = new PickRecordForms.PickPkiEndEntity(new FindFilters.FilterPKIEndEntity
        {
            IsShowOnlyWithoutKeysDev = IsShowWithoutKeyDevicesOnly
        });
        if (frm.ShowDialog(this) == DialogResult.OK)
        {
            selectedItem = frm.SelectedItem;
            return true;
        }

        return false;
    }

    public override async ValueTask<string> EntityToDisplay(PkiEndEntity entity)
    {
        string result;
        string personName;
        string typeShortName;
        // The type id is cast straight to the enum, so ids with no enum case reach the default
        // branch and give empty text.
        var entityType = (PkiEndEntityTypeConst)entity.EndEntityTypeId;
        var typesArr = DbUtils.CachedStorage.Instance.EndEntityType;
        personName = string.Empty;
        typeShortName = string.Empty;
        // If no cached type matches the id, the prefix stays empty, which gives text such as ":
        // Name".
        var typesShort = typesArr
            .Where(typeItem => typeItem.EndEntityTypeId == entity.EndEntityTypeId)
            .Select(typeItem => typeItem.ShortName);

        if (typesShort.Any())
        {
            typeShortName = typesShort.First();
        }

        switch (entityType)
        {
            case PkiEndEntityTypeConst.AuthorizationCenter:
                // A missing or differently typed base entity leaves personName empty, so the whole
                // result is empty.
                ModelEntity? operatorModel = await entity.GetBaseEntityIdValue().ConfigureAwait(false);
                if (operatorModel is not Operator oper)
                {
                    break;
                }

                PhysicalPerson person = await oper.GetPhysicalPersonIdValue().ConfigureAwait(false);
                personName = person.GetFormattedName();
                break;
            case PkiEndEntityTypeConst.PhysicalPerson:
                ModelEntity physicalPersonModel = await entity.GetBaseEntityIdValue().ConfigureAwait(false);
                if (physicalPersonModel is not PhysicalPerson physicalPerson)
                {
                    break;
                }

                personName = physicalPerson.GetFormattedName();
                break;
            case PkiEndEntityTypeConst.OfficialPerson:
                ModelEntity? officialModel = await entity.GetBaseEntityIdValue().ConfigureAwait(false);
                if (officialModel is not OfficialPerson official)
                {
                    break;
                }

                PhysicalPerson officialPerson = await official.GetPhysicalPersonValue().ConfigureAwait(false);
                personName = officialPerson.GetFormattedName();
                break;
            default:
                return string.Empty;
        }

        // An empty name yields empty text rather than a bare prefix, while short name "T" and name
        // "N" give "T: N".
        if (string.IsNullOrEmpty(personName))
        {
            result = string.Empty;
        }
        else
        {
            result = $"{typeShortName}: {personName}";
        }

        return result;
    }
}
