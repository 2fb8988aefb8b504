/*
 * Edits one postal address in a WinForms user control and reports whether its fields are valid
 * through IValidator. A model enters through AddBinding: the country, locality type and street
 * type combo boxes and the locality catalog picker are set once from its values, and the text
 * boxes and the district check box are bound to its properties. Picking a catalog item runs
 * AutoFill, which walks the item's path and locks the province, locality and district fields it
 * fills, writing each one back to the model at once. Choosing a country changes the zip-code rules
 * and enables the catalog picker only for Ukraine. Key-press and text-change handlers drop
 * characters that IsValidLetter rejects, except in the province box while _dontFilterProvince is
 * set.
 */
namespace BaseLib.PickEntityControls;

using BaseLib.DbUtils;
using BaseLib.EntityDialogs;
using BaseLib.ListItems;
using ProxyService;
using ProxyService.CRMWebService;
using ModelLayer;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using Validator;
using NameValidator = Validator.NameValidator;

/// <summary>
/// Pick address control
/// </summary>
public class PickAddressControl : UserControl, IValidator
{
    #region Data

    /// <summary>
    /// Apartment type.
    /// </summary>
    private ApartmentLabelType _apartmentType = ApartmentLabelType.Flat;

    /// <summary>
    /// Address editor readonly.
    /// </summary>
    private bool _isReadOnly;

    /// <summary>
    /// The address is not entered.
    /// </summary>
    private bool _isNotEntered = true;

    /// <summary>
    /// Allow to leave the address unfilled.
    /// </summary>
    private bool _isAllowNotEnter;

    /// <summary>
    /// Set by AutoFill when a UA node writes its DisplayName into the province box, so
    /// AlphaTextBox_TextChanged leaves that text unfiltered; each AutoFill call resets it to false
    /// first.
    /// </summary>
    private bool _dontFilterProvince;

    /// <summary>
    /// Occurs when locality type changed.
    /// </summary>
    public event EventHandler OnLocalityTypeChanged;

    /// <summary>
    /// Occurs when country changed.
    /// </summary>
    public event EventHandler OnCountryChanged;

    /// <summary>
    /// Occurs when street type changed.
    /// </summary>
    public event EventHandler OnStreetTypeChanged;

    /// <summary>
    /// Occurs when locality catalog changed.
    /// </summary>
    public event EventHandler OnLocalityCatalogChanged;

    /// <summary>
    /// Occurs when address unentered changed.
    /// </summary>
    public event EventHandler OnIsNotEnteredChanged;

    /// <summary>
    /// Each of these raisers checks for subscribers first, so with no handler attached nothing is
    /// invoked and no null reference occurs.
    /// </summary>
    private void RiseOnIsNotEnteredChanged()
    {
        if (OnIsNotEnteredChanged != null)
            OnIsNotEnteredChanged(this, EventArgs.Empty);
    }

    private void RiseOnLocalityTypeChanged()
    {
        if (OnLocalityTypeChanged != null)
            OnLocalityTypeChanged(this, EventArgs.Empty);
    }

    private void RiseOnCountryChanged()
    {
        if (OnCountryChanged != null)
            OnCountryChanged(this, EventArgs.Empty);
    }

    private void RiseOnStreetTypeChanged()
    {
        if (OnStreetTypeChanged != null)
            OnStreetTypeChanged(this, EventArgs.Empty);
    }

    private void RiseOnLocalityCatalogChanged()
    {
        if (OnLocalityCatalogChanged != null)
            OnLocalityCatalogChanged(this, EventArgs.Empty);
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="PickAddressControl"/> class.
    /// </summary>
    public PickAddressControl()
    {
        // Must run first, because every child control field is null until it is created here; it
        // also attaches the Alpha key-press and text-change filters to the text boxes.
        InitializeComponent();

        // Zip code starts at 10 characters, but UpdateCountry below lowers it to 5 whenever
        // Ukraine is the selected country.
        edtZipCode.MaxLength = 10;
        edtProvince.MaxLength = 64;
        edtLocality.MaxLength = 64;
        edtDistrict.MaxLength = 64;
        edtStreet.MaxLength = 64;
        edtHouse.MaxLength = 10;
        edtBldg.MaxLength = 4;
        edtApartment.MaxLength = 4;

        // This check box's handler is wired here rather than in InitializeComponent; it is what
        // links user clicks to IsNotEntered.
        chboxIsAddressNotSet.CheckedChanged += IsAddressNotSet_CheckedChanged;

        var languageFilter = "";
        // Any exception while reading the configuration falls back to an empty filter, so the
        // constructor still completes.
        try
        {
            languageFilter = CachedStorage.Instance.ConfigurationOptions.FilterLanguages;
        }
        catch
        {
            languageFilter = "";
        }

        valStreet.LanguageFilter = languageFilter;
        valHouse.LanguageFilter = languageFilter;

        // The building and apartment validators are built here, not in the designer code, and are
        // added hidden to this control's Controls, the same collection that IsValid passes to
        // EntityDialogHelper.IsAllValid.
        var valBldg = new HouseValidator { ValidateControl = edtBldg, Style = ValidatorStyle.HINT, LanguageFilter = languageFilter, Visible = false };
        Controls.Add(valBldg);

        var valApartment = new NameValidator("0-9") { ValidateControl = edtApartment, Style = ValidatorStyle.HINT, LanguageFilter = languageFilter, Visible = false };
        Controls.Add(valApartment);

        // No country is selected yet, so UpdateCountry sets the 10-character zip limit, leaves the
        // numeric filters off, and clears and disables the catalog picker.
        SetApartmentLabel(_apartmentType);
        UpdateCountry();

        // Called without arguments, through the optional parameters, to set the check box caption
        // for its initial unchecked state.
        IsDistrictOfCity_CheckedChanged();
    }

    #endregion

    #region Implement

    /// <summary>
    /// Is address not entered checked changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void IsAddressNotSet_CheckedChanged(object sender, EventArgs e)
    {
        // Setting IsNotEntered re-runs ProcessEditorVisibility, which enables or disables the main
        // panel, before listeners are told.
        IsNotEntered = chboxIsAddressNotSet.Checked;
        RiseOnIsNotEnteredChanged();
    }

    /// <summary>
    /// Edit locality type selection changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void edtLocalityType_SelectedIndexChanged(object sender, EventArgs e)
    {
        RiseOnLocalityTypeChanged();
    }

    /// <summary>
    /// Edit street type selection changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void edtStreetType_SelectedIndexChanged(object sender, EventArgs e)
    {
        RiseOnStreetTypeChanged();
    }

    /// <summary>
    /// Write binded property.
    /// </summary>
    /// <param name="control">The control.</param>
    private void WriteBindedProperty(Control control)
    {
        // Binding.WriteValue pushes the control's current value into the bound model right away,
        // so text set in code reaches the model without waiting for the binding's own update
        // trigger.
        foreach (Binding b in control.DataBindings)
        {
            b.WriteValue();
        }
    }

    /// <summary>
    /// Clears the read only.
    /// </summary>
    private void ClearReadOnly()
    {
        // Undoes a previous AutoFill: while the whole control is editable, only boxes that
        // AutoFill locked are read-only, so each one is emptied, the empty value is written to the
        // model, and the box is unlocked. The combo box and check box that AutoFill disables are
        // enabled again.
        if (!_isReadOnly)
        {
            foreach (var textBox in new[] { edtProvince, edtLocality, edtDistrict })
            {
                if (textBox.ReadOnly)
                {
                    textBox.Text = "";
                    WriteBindedProperty(textBox);
                    SetReadOnly(textBox, false);
                }
            }
            chboxIsDistrictOfCity.Enabled = true;
            comboLocalityType.Enabled = true;
        }
    }

    /// <summary>
    /// Sets the read only.
    /// </summary>
    /// <param name="control">The control.</param>
    /// <param name="readOnly">if set to <c>true</c> [read only].</param>
    private static void SetReadOnly(TextBox control, bool readOnly)
    {
        // Locked boxes get the grey Control background and editable ones the Window background, so
        // a field filled from the catalog looks disabled.
        control.BackColor = readOnly ? SystemColors.Control : SystemColors.Window;
        control.ReadOnly = readOnly;
        control.BackColor = readOnly ? SystemColors.Control : SystemColors.Window;
    }

    /// <summary>
    /// Fillup this control by address localisation values obtained by cutting of address from root till current node.
    /// </summary>
    /// <param name="view"></param>
    private async ValueTask AutoFill(LocalityCatalogView view)
    {
        // The old fill is always cleared before the new item is read, so a null view, a cleared
        // picker, leaves the fields empty and editable.
        _dontFilterProvince = false;
        ClearReadOnly();

        if (view == null)
            return;

        // Nodes are handled in path order and a later node overwrites what an earlier one set. For
        // example, OBLAST, then RAYON, then SELO fills the province, then the district, then the
        // locality as VILLAGE, locking each box and disabling the locality type combo.
        var path = await view.GetPath();

        var isSettlement = false;
        foreach (var node in path)
        {
            switch ((UkrLocalityTypeConst)node.UkrLocalityTypeId)
            {
                // A UA node counts as a city only if no settlement node came before it; either way
                // it fills the province with its DisplayName. A later MISTO node still replaces
                // the locality, because that case does not test isSettlement.
                case UkrLocalityTypeConst.UA:
                    //This is an ugly code, if values to setup mutually depend on others.
                    if (!isSettlement)
                    {
                        AddressLocalityType = LocalityType.CITY;
                        comboLocalityType.Enabled = false;
                        edtLocality.Text = node.LocalityName;
                        SetReadOnly(edtLocality, true);
                        isSettlement = true;
                        WriteBindedProperty(edtLocality);
                    }

                    // The flag is set before Text is assigned, because the assignment fires
                    // AlphaTextBox_TextChanged at once and would otherwise strip characters from
                    // the DisplayName.
                    _dontFilterProvince = true;
                    edtProvince.Text = node.DisplayName;
                    SetReadOnly(edtProvince, true);
                    WriteBindedProperty(edtProvince);
                    break;
                case UkrLocalityTypeConst.SELO:
                    AddressLocalityType = LocalityType.VILLAGE;
                    comboLocalityType.Enabled = false;
                    edtLocality.Text = node.LocalityName;
                    SetReadOnly(edtLocality, true);
                    isSettlement = true;
                    WriteBindedProperty(edtLocality);
                    break;
                case UkrLocalityTypeConst.OBLAST:
                    edtProvince.Text = node.LocalityName;
                    SetReadOnly(edtProvince, true);
                    WriteBindedProperty(edtProvince);
                    break;
                case UkrLocalityTypeConst.RAYON:
                    edtDistrict.Text = node.LocalityName;
                    SetReadOnly(edtDistrict, true);
                    WriteBindedProperty(edtDistrict);
                    break;
                case UkrLocalityTypeConst.RAYON_V_MISTI:
                    // A district of the region is not a district of a city. It is locked so it
                    // can't contradict the catalog.
                    chboxIsDistrictOfCity.Checked = false;
                    chboxIsDistrictOfCity.Enabled = false;
                    WriteBindedProperty(chboxIsDistrictOfCity);
                    edtDistrict.Text = node.LocalityName;
                    SetReadOnly(edtDistrict, true);
                    WriteBindedProperty(edtDistrict);
                    break;
                case UkrLocalityTypeConst.SELISCHE_PORADA:
                    AddressLocalityType = LocalityType.VILLAGE;
                    comboLocalityType.Enabled = false;
                    edtLocality.Text = node.LocalityName;
                    SetReadOnly(edtLocality, true);
                    isSettlement = true;
                    WriteBindedProperty(edtLocality);
                    break;
                // Checking the box fires IsDistrictOfCity_CheckedChanged, which switches the
                // caption to the city wording. Disabling the box keeps it consistent with the
                // locked district text.
                case UkrLocalityTypeConst.MISTO_RAYONNA_POZBAVLENA:
                    chboxIsDistrictOfCity.Checked = true;
                    chboxIsDistrictOfCity.Enabled = false;
                    WriteBindedProperty(chboxIsDistrictOfCity);
                    edtDistrict.Text = node.LocalityName;
                    SetReadOnly(edtDistrict, true);
                    WriteBindedProperty(edtDistrict);
                    break;
                case UkrLocalityTypeConst.MISTO:
                    AddressLocalityType = LocalityType.CITY;
                    comboLocalityType.Enabled = false;
                    edtLocality.Text = node.LocalityName;
                    SetReadOnly(edtLocality, true);
                    isSettlement = true;
                    WriteBindedProperty(edtLocality);
                    break;
                case UkrLocalityTypeConst.MISTO_RAYONNOGO_ZNACHENNYA:
                    AddressLocalityType = LocalityType.TOWN;
                    comboLocalityType.Enabled = false;
                    edtLocality.Text = node.LocalityName;
                    SetReadOnly(edtLocality, true);
                    isSettlement = true;
                    WriteBindedProperty(edtLocality);
                    break;
                case UkrLocalityTypeConst.SELISHCHE:
                    AddressLocalityType = LocalityType.SETTLEMENT;
                    comboLocalityType.Enabled = false;
                    edtLocality.Text = node.LocalityName;
                    SetReadOnly(edtLocality, true);
                    isSettlement = true;
                    WriteBindedProperty(edtLocality);
                    break;
                case UkrLocalityTypeConst.VILLAGE:
                    AddressLocalityType = LocalityType.VILLAGE;
                    comboLocalityType.Enabled = false;
                    edtLocality.Text = node.LocalityName;
                    SetReadOnly(edtLocality, true);
                    isSettlement = true;
                    WriteBindedProperty(edtLocality);
                    break;
                // These node types and any unlisted type leave the fields unchanged; continue
                // simply moves on to the next node.
                case UkrLocalityTypeConst.MISTO_OBLASNOGO_ZNACHENNYA:
                    continue;
                default:
                    continue;
            }
        }
    }

    /// <summary>
    /// Edit locality catalog id value changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void EdtLocalityCatalogId_ItemSelectionChanged(object sender, EventArgs e)
    {
        // Listeners are notified before AutoFill runs, so they see the new selection while the
        // fields still hold the old or cleared values.
        RiseOnLocalityCatalogChanged();

        await AutoFill(pickLocalityCatalogId.SelectedItem).ConfigureAwait(false);
    }

    /// <summary>
    /// Gets a value indicating whether this instance is ukraine.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is ukraine; otherwise, <c>false</c>.
    /// </value>
    private bool IsUkraine
    {
        get
        {
            // No selection, or an item that is not a CountryListItem, counts as not Ukraine;
            // otherwise the Alpha3 code decides.
            var ci = comboCountry.SelectedItem as CountryListItem;
            if (ci == null)
                return false;
            return ci.AssignedItem.Alpha3 == "UKR";
        }
    }

    /// <summary>
    /// Updates the country.
    /// </summary>
    private void UpdateCountry()
    {
        // With Ukraine the zip code is limited to 5 characters, told to the validator, and kept to
        // digits by the numeric handlers; any other country allows 10 characters and detaches
        // those handlers.
        edtZipCode.MaxLength = IsUkraine ? 5 : 10;
        valZipCode.IsUkrainian = IsUkraine;
        if (IsUkraine)
        {
            edtZipCode.TextChanged += NumericTextBox_TextChanged;
            edtZipCode.KeyPress += NumericTextBox_KeyPress;
        }
        else
        {
            edtZipCode.TextChanged -= NumericTextBox_TextChanged;
            edtZipCode.KeyPress -= NumericTextBox_KeyPress;
        }
        // The catalog holds only Ukrainian localities, so a different country clears any chosen
        // item before the picker is disabled.
        if (!IsUkraine)
        {
            pickLocalityCatalogId.SelectedItem = null;
        }
        pickLocalityCatalogId.Enabled = IsUkraine;
    }

    /// <summary>
    /// Edit country selection changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void edtCountry_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Zip-code rules and the picker state are updated before listeners run, so they see the
        // new country's settings.
        UpdateCountry();
        RiseOnCountryChanged();
    }
    #endregion

    #region Design

    /// <summary>
    /// Processes editor visibility.
    /// </summary>
    private void ProcessEditorVisibility()
    {
        // The main panel is disabled only when the address is both not entered and allowed to stay
        // empty. With IsAllowNotEnter false, the panel stays enabled and the check box stays
        // hidden, whatever _isNotEntered holds.
        tblPanelMain.Enabled = !_isNotEntered || !_isAllowNotEnter;
        chboxIsAddressNotSet.Visible = _isAllowNotEnter;
        // Setting Checked fires IsAddressNotSet_CheckedChanged, which assigns the same
        // IsNotEntered value back; on that second pass the values match, so the loop stops.
        if (_isAllowNotEnter && chboxIsAddressNotSet.Checked != IsNotEntered)
            chboxIsAddressNotSet.Checked = IsNotEntered;
    }

    /// <summary>
    /// The address is not entered.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsNotEntered
    {
        get
        {
            return _isNotEntered;
        }
        set
        {
            _isNotEntered = value;
            ProcessEditorVisibility();
        }
    }

    /// <summary>
    /// Set readonly.
    /// </summary>
    [DefaultValue(false)]
    [Browsable(true)]
    public bool ReadOnly
    {
        get
        {
            return _isReadOnly;
        }
        set
        {
            // Turns every input's editability on or off together. Text boxes get only ReadOnly
            // here, not the background colors that SetReadOnly applies.
            _isReadOnly = value;

            chboxIsAddressNotSet.Enabled = !_isReadOnly;

            pickLocalityCatalogId.ReadOnly = _isReadOnly;
            comboCountry.Enabled = !_isReadOnly;

            edtZipCode.ReadOnly = _isReadOnly;
            edtProvince.ReadOnly = _isReadOnly;
            comboLocalityType.Enabled = !_isReadOnly;

            edtDistrict.ReadOnly = _isReadOnly;
            chboxIsDistrictOfCity.Enabled = !_isReadOnly;

            edtStreetType.Enabled = !_isReadOnly;
            edtStreet.ReadOnly = _isReadOnly;
            edtHouse.ReadOnly = _isReadOnly;
            edtBldg.ReadOnly = _isReadOnly;
            edtLocality.ReadOnly = _isReadOnly;

            edtApartment.ReadOnly = _isReadOnly;
        }
    }

    /// <summary>
    /// Allow to leave the address unfilled.
    /// </summary>
    [DefaultValue(false)]
    [Browsable(true)]
    public bool IsAllowNotEnter
    {
        get
        {
            return _isAllowNotEnter;
        }
        set
        {
            _isAllowNotEnter = value;
            ProcessEditorVisibility();
        }
    }

    /// <summary>
    /// Set apartment label type.
    /// </summary>
    /// <param name="apartmentType">apartment label type.</param>
    private void SetApartmentLabel(ApartmentLabelType apartmentType)
    {
        // Flat gets the apartment wording; every other type gets the office wording.
        switch (apartmentType)
        {
            case ApartmentLabelType.Flat:
                labelApartment.Text = PickCtrlRes.PickAddressApartmentFlat;
                break;
            default:
                labelApartment.Text = PickCtrlRes.PickAddressApartmentOffice;
                break;
        }
    }

    /// <summary>
    /// Gets or sets type apartmnet label.
    /// </summary>
    [Browsable(true)]
    [DefaultValue(ApartmentLabelType.Flat)]
    public ApartmentLabelType ApartmentType
    {
        get
        {
            return _apartmentType;
        }
        set
        {
            _apartmentType = value;
            SetApartmentLabel(value);
        }
    }

    /// <summary>
    /// Gets a value indicating whether designer handles this instance.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is design mode; otherwise, <c>false</c>.
    /// </value>
    private bool IsDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;


    /// <summary>
    /// Gets or sets the address country.
    /// </summary>
    /// <value>
    /// The address country.
    /// </value>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int AddressCountry
    {
        // Reads 0 when nothing usable is selected. The setter compares with the old value before
        // refilling the combo box from cached countries, and raises OnCountryChanged only when the
        // id actually differs.
        get => comboCountry.SelectedItem is CountryListItem ? (comboCountry.SelectedItem as CountryListItem).AssignedItem.CountryID.Value : 0;
        set
        {
            var changed = value != AddressCountry;
            CountryListItem.FillComboBox(comboCountry, CachedStorage.Instance.Countries, value);
            if (changed)
                RiseOnCountryChanged();
        }
    }

    /// <summary>
    /// Gets or sets the type of the address locality.
    /// </summary>
    /// <value>
    /// The type of the address locality.
    /// </value>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public byte AddressLocalityType
    {
        // Same pattern as AddressCountry: 0 when nothing is selected, the combo box refilled from
        // cached locality types, and an event only on a real change; AutoFill uses this setter to
        // fix the locality type.
        get => comboLocalityType.SelectedItem is LocalityTypeListItem ? (comboLocalityType.SelectedItem as LocalityTypeListItem).AssignedItem.LocalityTypeId : (byte)0;
        set
        {
            var changed = value != AddressLocalityType;
            LocalityTypeListItem.FillComboBox(comboLocalityType, CachedStorage.Instance.LocalityType, value);
            if (changed)
                RiseOnLocalityTypeChanged();
        }
    }

    /// <summary>
    /// Gets or sets the type of the address street.
    /// </summary>
    /// <value>
    /// The type of the address street.
    /// </value>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public byte AddressStreetType
    {
        // Same pattern for street types: 0 when nothing is selected, the combo box refilled from
        // the cache, and OnStreetTypeChanged raised only when the id differs.
        get => edtStreetType.SelectedItem is StreetTypeListItem ? (edtStreetType.SelectedItem as StreetTypeListItem).AssignedItem.StreetTypeId : (byte)0;
        set
        {
            var changed = value != AddressStreetType;
            StreetTypeListItem.FillComboBox(edtStreetType, CachedStorage.Instance.StreetType, value);
            if (changed)
                RiseOnStreetTypeChanged();
        }
    }

    /// <summary>
    /// Add binding of address properties to address.
    /// </summary>
    public void AddBinding(ModelPostAddress address)
    {
        // Blocks until the model's location value is available, then selects it in the catalog
        // picker.
        AddressLocalityCatalog = ValueTaskUtil.GetResultSync(address.GetLocationIdValue());

        // These three ids are copied from the model once rather than bound, so callers read the
        // user's choices back through the Address* properties.
        AddressCountry = address.CountryId;
        AddressLocalityType = address.LocalityTypeId;
        AddressStreetType = address.StreetTypeId;

        // The text boxes and the district check box are bound through BindHelper, which is the
        // binding that WriteBindedProperty later pushes through.
        BindHelper.AddBinding(edtZipCode, address, x => x.ZipCode);
        BindHelper.AddBinding(edtProvince, address, x => x.Province);
        BindHelper.AddBinding(edtLocality, address, x => x.Locality);
        BindHelper.AddBinding(edtDistrict, address, x => x.District);
        BindHelper.AddBinding(chboxIsDistrictOfCity, address, x => x.IsDistrictOfCity);
        BindHelper.AddBinding(edtStreet, address, x => x.Street);
        BindHelper.AddBinding(edtHouse, address, x => x.House);
        BindHelper.AddBinding(edtBldg, address, x => x.Bldg);
        BindHelper.AddBinding(edtApartment, address, x => x.Apartment);
    }

    /// <summary>
    /// Gets or sets the locality catalog.
    /// </summary>
    /// <value>
    /// The locality catalog.
    /// </value>
    [Browsable(false)]
    public LocalityCatalogView AddressLocalityCatalog
    {
        get
        {
            return pickLocalityCatalogId.SelectedItem;
        }
        set
        {
            // An item with Id 0 is treated as no selection; for example, a view with Id 0 clears
            // the picker. Change is judged by reference against the current item.
            var item = value != null && value.Id == 0 ? null : value;
            var changed = item != AddressLocalityCatalog;

            pickLocalityCatalogId.SelectedItem = item;

            if (changed)
                RiseOnLocalityCatalogChanged();
        }
    }
    #endregion

    #region Validators

    /// <summary>
    /// Is a value for all contentwise child editors is Valid.
    /// </summary>
    public bool IsValid => IsNotEntered && IsAllowNotEnter || EntityDialogHelper.IsAllValid(Controls);

    /// <summary>
    /// Is valid the letter for the control.
    /// </summary>
    private bool IsValidLetter(TextBox control, char c)
    {
        // Digits are allowed in district, locality, house, building, apartment and street. Space,
        // apostrophe, hyphen, period and parentheses are allowed in district, locality, province
        // and street. A slash is allowed in house and building.
        if ((control == edtDistrict || control == edtLocality || control == edtHouse ||
             control == edtBldg || control == edtApartment || control == edtStreet) && char.IsDigit(c))
        {
            return true;
        }

        if ((control == edtDistrict || control == edtLocality || control == edtProvince || control == edtStreet) &&
            " '-.()".IndexOf(c) >= 0)
        {
            return true;
        }

        if ((control == edtBldg || control == edtHouse) && c == '/')
        {
            return true;
        }

        // Any other character must be a letter: for Ukraine, its uppercase form must appear in the
        // listed alphabet, so a Latin 'a' is rejected; for other countries, Char.IsLetter decides.
        // For example, '7' in the province box fails every rule and is refused.
        if (IsUkraine)
        {
            return "ЙЦУКЕНГШЩЗХЇФІВАПРОЛДЖЄЯЧСМИТЬБЮ".IndexOf(Char.ToUpper(c)) >= 0;
        }

        return Char.IsLetter(c);
    }

    /// <summary>
    /// Numeric text box key press.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event argument</param>
    private void NumericTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Control characters pass so that Backspace and clipboard shortcuts still work; any other
        // non-digit key is dropped.
        if (!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar)))
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Numeric text box text changed.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event argument</param>
    private void NumericTextBox_TextChanged(object sender, EventArgs e)
    {
        // Catches text that arrives without key presses, such as a paste. "12a45" becomes "1245"
        // and the caret returns to its old index. Assigning Text fires this handler again, but
        // that pass finds nothing to remove, so it stops.
        var control = (TextBox)sender;

        var sb = new StringBuilder();
        var selectionStart = control.SelectionStart;

        var text = control.Text;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (Char.IsDigit(c))
            {
                sb.Append(c);
            }
        }
        if (sb.ToString() != control.Text)
        {
            control.Text = sb.ToString();
            control.SelectionStart = selectionStart;
        }
    }

    /// <summary>
    /// Alpha text box key press.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event argument</param>
    private void AlphaTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Same key rule as the text filter below, with control characters allowed so editing keys
        // keep working.
        if (!(IsValidLetter((TextBox)sender, e.KeyChar) || Char.IsControl(e.KeyChar)))
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Alpha text box text changed.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event argument</param>
    private void AlphaTextBox_TextChanged(object sender, EventArgs e)
    {
        var control = (TextBox)sender;
        // Province text that AutoFill filled from a UA node's DisplayName is left as it is,
        // because it may hold characters the filter would remove.
        if (sender == edtProvince && _dontFilterProvince)
        {
            return;
        }
        var sb = new StringBuilder();
        var selectionStart = control.SelectionStart;

        var text = control.Text;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (IsValidLetter(control, c))
            {
                sb.Append(c);
            }
        }
        if (sb.ToString() != control.Text)
        {
            control.Text = sb.ToString();
            control.SelectionStart = selectionStart;
        }
    }

    #endregion

    #region Events

    /// <summary>
    /// District of city is changed.
    /// </summary>
    private void IsDistrictOfCity_CheckedChanged(object sender = null, EventArgs e = null)
    {
        // The caption states whether the district belongs to a city or to the province, following
        // the check state.
        chboxIsDistrictOfCity.Text = chboxIsDistrictOfCity.Checked
                        ? PickCtrlRes.DistrictOfCity
                        : PickCtrlRes.DistrictOfProvince;
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// InitializeComponent never assigns this container, so Dispose finds it null and only calls
    /// the base implementation.
    /// </summary>
    private IContainer components;
    private Label labelLocation;
    private RequireFieldValidator valLocality;
    private StreetValidator valStreet;
    private HouseValidator valHouse;
    private ComboBox edtStreetType;
    private Label labelStreet;
    private Label labelBldg;
    private Label labelApartment;
    private Label labelLocality;
    private ComboBox comboLocalityType;
    private TableLayoutPanel tblPanelMain;
    private TableLayoutPanel tblPanelHouse;
    public PickLocalityControl pickLocalityCatalogId;
    public TextBox edtLocality;
    public TextBox edtStreet;
    public TextBox edtHouse;
    public TextBox edtApartment;
    private ComboBox comboCountry;
    private Label labelCountry;
    private Label labelProvince;
    private TableLayoutPanel tblPanelCountryZipCode;
    private RequireFieldValidator valProvince;
    public ZipCodeValidator valZipCode;
    private Label labelZipCode;
    private RequireFieldValidator valCountry;
    public TextBox edtProvince;
    public TextBox edtZipCode;
    private TableLayoutPanel tblPanelRoot;
    private CheckBox chboxIsAddressNotSet;
    public TextBox edtBldg;
    private Label labelDistrict;
    public CheckBox chboxIsDistrictOfCity;
    public TextBox edtDistrict;
    private Label labelHouse;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out the children with layout suspended, and applies captions and positions
    /// from the control's resources. Alpha filters are attached to every text box except the zip
    /// code, which gets its numeric filters from UpdateCountry; zip input is also forced to upper
    /// case.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(PickAddressControl));
        labelLocation = new Label();
        edtLocality = new TextBox();
        edtStreet = new TextBox();
        edtHouse = new TextBox();
        edtApartment = new TextBox();
        edtStreetType = new ComboBox();
        labelStreet = new Label();
        labelBldg = new Label();
        labelApartment = new Label();
        labelLocality = new Label();
        comboLocalityType = new ComboBox();
        tblPanelMain = new TableLayoutPanel();
        edtDistrict = new TextBox();
        chboxIsDistrictOfCity = new CheckBox();
        labelDistrict = new Label();
        edtProvince = new TextBox();
        pickLocalityCatalogId = new PickLocalityControl();
        tblPanelCountryZipCode = new TableLayoutPanel();
        edtZipCode = new TextBox();
        comboCountry = new ComboBox();
        labelZipCode = new Label();
        valZipCode = new ZipCodeValidator();
        valCountry = new RequireFieldValidator();
        labelCountry = new Label();
        valProvince = new RequireFieldValidator();
        tblPanelHouse = new TableLayoutPanel();
        edtBldg = new TextBox();
        valHouse = new HouseValidator();
        labelProvince = new Label();
        valStreet = new StreetValidator();
        valLocality = new RequireFieldValidator();
        labelHouse = new Label();
        tblPanelRoot = new TableLayoutPanel();
        chboxIsAddressNotSet = new CheckBox();
        tblPanelMain.SuspendLayout();
        tblPanelCountryZipCode.SuspendLayout();
        tblPanelHouse.SuspendLayout();
        tblPanelRoot.SuspendLayout();
        SuspendLayout();

        resources.ApplyResources(labelLocation, "labelLocation");
        labelLocation.Name = "labelLocation";

        resources.ApplyResources(edtLocality, "edtLocality");
        edtLocality.Name = "edtLocality";
        edtLocality.TextChanged += AlphaTextBox_TextChanged;
        edtLocality.KeyPress += AlphaTextBox_KeyPress;

        resources.ApplyResources(edtStreet, "edtStreet");
        edtStreet.Name = "edtStreet";
        edtStreet.TextChanged += AlphaTextBox_TextChanged;
        edtStreet.KeyPress += AlphaTextBox_KeyPress;

        resources.ApplyResources(edtHouse, "edtHouse");
        edtHouse.Name = "edtHouse";
        edtHouse.TextChanged += AlphaTextBox_TextChanged;
        edtHouse.KeyPress += AlphaTextBox_KeyPress;

        resources.ApplyResources(edtApartment, "edtApartment");
        edtApartment.Name = "edtApartment";
        edtApartment.TextChanged += AlphaTextBox_TextChanged;
        edtApartment.KeyPress += AlphaTextBox_KeyPress;

        resources.ApplyResources(edtStreetType, "edtStreetType");
        edtStreetType.DropDownStyle = ComboBoxStyle.DropDownList;
        edtStreetType.FormattingEnabled = true;
        edtStreetType.Name = "edtStreetType";
        edtStreetType.SelectedIndexChanged += edtStreetType_SelectedIndexChanged;

        resources.ApplyResources(labelStreet, "labelStreet");
        labelStreet.Name = "labelStreet";

        resources.ApplyResources(labelBldg, "labelBldg");
        labelBldg.Name = "labelBldg";

        resources.ApplyResources(labelApartment, "labelApartment");
        labelApartment.Name = "labelApartment";

        resources.ApplyResources(labelLocality, "labelLocality");
        tblPanelMain.SetColumnSpan(labelLocality, 2);
        labelLocality.Name = "labelLocality";

        resources.ApplyResources(comboLocalityType, "comboLocalityType");
        comboLocalityType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboLocalityType.FormattingEnabled = true;
        comboLocalityType.Name = "comboLocalityType";
        comboLocalityType.SelectedIndexChanged += edtLocalityType_SelectedIndexChanged;

        resources.ApplyResources(tblPanelMain, "tblPanelMain");
        tblPanelMain.Controls.Add(edtDistrict, 0, 9);
        tblPanelMain.Controls.Add(chboxIsDistrictOfCity, 0, 9);
        tblPanelMain.Controls.Add(labelDistrict, 0, 8);
        tblPanelMain.Controls.Add(edtProvince, 1, 4);
        tblPanelMain.Controls.Add(pickLocalityCatalogId, 0, 1);
        tblPanelMain.Controls.Add(comboLocalityType, 0, 7);
        tblPanelMain.Controls.Add(edtLocality, 1, 7);
        tblPanelMain.Controls.Add(edtStreetType, 0, 11);
        tblPanelMain.Controls.Add(edtStreet, 1, 11);
        tblPanelMain.Controls.Add(tblPanelCountryZipCode, 0, 2);
        tblPanelMain.Controls.Add(valProvince, 2, 4);
        tblPanelMain.Controls.Add(tblPanelHouse, 1, 12);
        tblPanelMain.Controls.Add(labelProvince, 0, 4);
        tblPanelMain.Controls.Add(valStreet, 2, 11);
        tblPanelMain.Controls.Add(valLocality, 2, 7);
        tblPanelMain.Controls.Add(labelLocality, 0, 5);
        tblPanelMain.Controls.Add(labelStreet, 0, 10);
        tblPanelMain.Controls.Add(labelLocation, 0, 0);
        tblPanelMain.Controls.Add(labelHouse, 0, 12);
        tblPanelMain.Name = "tblPanelMain";

        resources.ApplyResources(edtDistrict, "edtDistrict");
        edtDistrict.Name = "edtDistrict";
        edtDistrict.TextChanged += AlphaTextBox_TextChanged;
        edtDistrict.KeyPress += AlphaTextBox_KeyPress;

        resources.ApplyResources(chboxIsDistrictOfCity, "chboxIsDistrictOfCity");
        chboxIsDistrictOfCity.Name = "chboxIsDistrictOfCity";
        chboxIsDistrictOfCity.CheckedChanged += IsDistrictOfCity_CheckedChanged;

        resources.ApplyResources(labelDistrict, "labelDistrict");
        tblPanelMain.SetColumnSpan(labelDistrict, 2);
        labelDistrict.Name = "labelDistrict";

        resources.ApplyResources(edtProvince, "edtProvince");
        edtProvince.Name = "edtProvince";
        edtProvince.TextChanged += AlphaTextBox_TextChanged;
        edtProvince.KeyPress += AlphaTextBox_KeyPress;

        resources.ApplyResources(pickLocalityCatalogId, "pickLocalityCatalogId");
        tblPanelMain.SetColumnSpan(pickLocalityCatalogId, 2);
        pickLocalityCatalogId.DisplayText = "";
        pickLocalityCatalogId.IsAllowClear = true;
        pickLocalityCatalogId.IsRequired = false;
        pickLocalityCatalogId.Name = "pickLocalityCatalogId";
        pickLocalityCatalogId.ItemSelectionChanged += EdtLocalityCatalogId_ItemSelectionChanged;

        resources.ApplyResources(tblPanelCountryZipCode, "tblPanelCountryZipCode");
        tblPanelMain.SetColumnSpan(tblPanelCountryZipCode, 3);
        tblPanelCountryZipCode.Controls.Add(edtZipCode, 2, 1);
        tblPanelCountryZipCode.Controls.Add(comboCountry, 0, 1);
        tblPanelCountryZipCode.Controls.Add(labelZipCode, 2, 0);
        tblPanelCountryZipCode.Controls.Add(valZipCode, 3, 1);
        tblPanelCountryZipCode.Controls.Add(valCountry, 1, 1);
        tblPanelCountryZipCode.Controls.Add(labelCountry, 0, 0);
        tblPanelCountryZipCode.Name = "tblPanelCountryZipCode";

        resources.ApplyResources(edtZipCode, "edtZipCode");
        edtZipCode.CharacterCasing = CharacterCasing.Upper;
        edtZipCode.Name = "edtZipCode";

        resources.ApplyResources(comboCountry, "comboCountry");
        comboCountry.DropDownStyle = ComboBoxStyle.DropDownList;
        comboCountry.FormattingEnabled = true;
        comboCountry.Name = "comboCountry";
        comboCountry.Sorted = true;
        comboCountry.SelectedIndexChanged += edtCountry_SelectedIndexChanged;

        resources.ApplyResources(labelZipCode, "labelZipCode");
        tblPanelCountryZipCode.SetColumnSpan(labelZipCode, 2);
        labelZipCode.Name = "labelZipCode";

        resources.ApplyResources(valZipCode, "valZipCode");
        valZipCode.ErrorMessage = null;
        valZipCode.IsUkrainian = false;
        valZipCode.MessageContainer = null;
        valZipCode.Name = "valZipCode";
        valZipCode.Style = ValidatorStyle.ICON;
        valZipCode.TabStop = false;
        valZipCode.ValidateControl = edtZipCode;

        resources.ApplyResources(valCountry, "valCountry");
        valCountry.ErrorMessage = null;
        valCountry.MessageContainer = null;
        valCountry.Name = "valCountry";
        valCountry.Style = ValidatorStyle.ICON;
        valCountry.TabStop = false;
        valCountry.ValidateControl = comboCountry;

        resources.ApplyResources(labelCountry, "labelCountry");
        tblPanelCountryZipCode.SetColumnSpan(labelCountry, 2);
        labelCountry.Name = "labelCountry";

        resources.ApplyResources(valProvince, "valProvince");
        valProvince.ErrorMessage = null;
        valProvince.MessageContainer = null;
        valProvince.Name = "valProvince";
        valProvince.Style = ValidatorStyle.ICON;
        valProvince.TabStop = false;
        valProvince.ValidateControl = edtProvince;

        resources.ApplyResources(tblPanelHouse, "tblPanelHouse");
        tblPanelHouse.Controls.Add(edtHouse, 1, 0);
        tblPanelHouse.Controls.Add(edtApartment, 6, 0);
        tblPanelHouse.Controls.Add(edtBldg, 4, 0);
        tblPanelHouse.Controls.Add(valHouse, 2, 0);
        tblPanelHouse.Controls.Add(labelApartment, 5, 0);
        tblPanelHouse.Controls.Add(labelBldg, 3, 0);
        tblPanelHouse.Name = "tblPanelHouse";

        resources.ApplyResources(edtBldg, "edtBldg");
        edtBldg.Name = "edtBldg";
        edtBldg.TextChanged += AlphaTextBox_TextChanged;
        edtBldg.KeyPress += AlphaTextBox_KeyPress;

        resources.ApplyResources(valHouse, "valHouse");
        valHouse.AllowedLanguages = NameValidator.Language.None;
        valHouse.ErrorMessage = null;
        valHouse.MessageContainer = null;
        valHouse.Name = "valHouse";
        valHouse.Style = ValidatorStyle.ICON;
        valHouse.TabStop = false;
        valHouse.ValidateControl = edtHouse;

        resources.ApplyResources(labelProvince, "labelProvince");
        labelProvince.Name = "labelProvince";

        resources.ApplyResources(valStreet, "valStreet");
        valStreet.AllowedLanguages = NameValidator.Language.None;
        valStreet.ErrorMessage = null;
        valStreet.MessageContainer = null;
        valStreet.Name = "valStreet";
        valStreet.Style = ValidatorStyle.ICON;
        valStreet.TabStop = false;
        valStreet.ValidateControl = edtStreet;

        resources.ApplyResources(valLocality, "valLocality");
        valLocality.ErrorMessage = null;
        valLocality.MessageContainer = null;
        valLocality.Name = "valLocality";
        valLocality.Style = ValidatorStyle.ICON;
        valLocality.TabStop = false;
        valLocality.ValidateControl = edtLocality;

        resources.ApplyResources(labelHouse, "labelHouse");
        labelHouse.Name = "labelHouse";

        resources.ApplyResources(tblPanelRoot, "tblPanelRoot");
        tblPanelRoot.Controls.Add(chboxIsAddressNotSet, 0, 0);
        tblPanelRoot.Controls.Add(tblPanelMain, 0, 1);
        tblPanelRoot.Name = "tblPanelRoot";

        resources.ApplyResources(chboxIsAddressNotSet, "chboxIsAddressNotSet");
        chboxIsAddressNotSet.Name = "chboxIsAddressNotSet";
        chboxIsAddressNotSet.UseVisualStyleBackColor = true;

        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(tblPanelRoot);
        Name = "PickAddressControl";
        tblPanelMain.ResumeLayout(false);
        tblPanelMain.PerformLayout();
        tblPanelCountryZipCode.ResumeLayout(false);
        tblPanelCountryZipCode.PerformLayout();
        tblPanelHouse.ResumeLayout(false);
        tblPanelHouse.PerformLayout();
        tblPanelRoot.ResumeLayout(false);
        tblPanelRoot.PerformLayout();
        ResumeLayout(false);
    }

    #endregion
}
