/*
 * Picks a PKI end entity whose base entity type is set from outside. BaseEntityType decides which
 * dialog ShowPickDialog opens: operators, physical persons or official persons. The picked row's
 * id becomes the BaseEntityId of a new PkiEndEntity. Display text comes from the parent class, and
 * when a value is required, whether that text is empty decides validity.
 */
using ModelLayer;
using ProxyService.CRMWebService;

namespace BaseLib.PickEntityControls;

public class PickPkiBaseEntity : PickPkiEndEntity
{
    private EndEntityType _endEntityType;

    /// <summary>
    /// Only the official person filter receives this flag, and the other two pickers ignore it.
    /// </summary>
    public bool IsShowOnlyWithoutPkiEndEntity { get; set; }

    public EndEntityType BaseEntityType
    {
        get => _endEntityType;
        // Read-only controls ignore the assignment. Assigning the same type id keeps the current
        // selection, while any other value, including null on either side, clears SelectedItem
        // before the new type is stored.
        set
        {
            if (ReadOnly)
            {
                return;
            }

            if (_endEntityType != null && value != null && _endEntityType.EndEntityTypeId == value.EndEntityTypeId)
            {
            }
            else
            {
                SelectedItem = null;
            }

            _endEntityType = value;
        }
    }

    public override bool IsValid => !IsRequired || isBaseEntitySet;

    public override bool ShowPickDialog(ref PkiEndEntity selectedItem)
    {
        if (_endEntityType != null)
        {
            // Types outside the three handled cases open no dialog and return false, as does a
            // null type or a cancelled dialog.
            switch ((PkiEndEntityTypeConst)_endEntityType.EndEntityTypeId.Value)
            {
                case PkiEndEntityTypeConst.AuthorizationCenter:
                {
                    var frm = new PickRecordForms.PickOperator();
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        selectedItem = new PkiEndEntity
                        {
                            EndEntityTypeId = _endEntityType.EndEntityTypeId.Value,
                            BaseEntityId = frm.SelectedItem.OperatorId.Value
                        };
                        return true;
                    }

                    break;
                }
                case PkiEndEntityTypeConst.PhysicalPerson:
                {
                    var frm = new PickRecordForms.PickPhysicalPerson();
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        selectedItem = new PkiEndEntity
                        {
                            EndEntityTypeId = _endEntityType.EndEntityTypeId.Value,
                            BaseEntityId = frm.SelectedItem.PhysicalPersonId.Value
                        };
                        return true;
                    }

                    break;
                }
                case PkiEndEntityTypeConst.OfficialPerson:
                {
                    var frm = new PickRecordForms.PickOfficialPerson(new FindFilters.FilterOfficialPerson
                    {
                        IsShowOnlyWithoutPkiEndEntity = IsShowOnlyWithoutPkiEndEntity
                    });
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        selectedItem = new PkiEndEntity
                        {
                            EndEntityTypeId = _endEntityType.EndEntityTypeId.Value,
                            BaseEntityId = frm.SelectedItem.OfficialPersonId.Value
                        };
                        return true;
                    }

                    break;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// EntityToDisplay sets this flag and IsValid reads it, and it is true only after a nonempty
    /// display string was produced.
    /// </summary>
    private bool isBaseEntitySet;

    public override async ValueTask<string> EntityToDisplay(PkiEndEntity entity)
    {
        var entityTypes = DbUtils.CachedStorage.Instance.EndEntityType
            .Where(typeItem => typeItem.EndEntityTypeId == entity.EndEntityTypeId).ToArray();

        if (entityTypes.Any())
        {
            // The backing field is written directly instead of through the setter, so resolving
            // the type of a displayed entity never clears SelectedItem. When no cached type
            // matches the id, the field becomes null and later picks open no dialog.
            _endEntityType = entityTypes.First();
        }
        else
        {
            _endEntityType = null;
        }

        var result = await base.EntityToDisplay(entity);
        isBaseEntitySet = result.Length > 0;
        return result;
    }
}
