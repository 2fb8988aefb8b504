/*
 * Lets a user create, edit, view or delete one physical person record, held by a
 * PhysicalPersonEditCtx, in a tabbed WinForms dialog. The constructor fills the controls from the
 * entity. Some fields are data-bound, others are assigned directly, and change handlers write many
 * edits straight back to the entity as the user types or picks. On save, OnAcceptChanges runs the
 * validators and the DRFO, record-number and size checks, then copies the remaining control values
 * and rebuilt scans into the entity. Stored and generated scan PDFs are written to temporary files
 * whose paths collect in _previewPath, and the FormClosed handler deletes them.
 */
#region Using Directives

using AsyncOpLib;
using ErrorLib;
using ErrorLib.ErrorMsg;
using ProxyService;
using ProxyService.CRMWebService;
using ProxyService.EditContext;
using SettingsLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Forms;
using Validator;

#endregion

namespace BaseLib.EntityDialogs
{
  /// <summary>
  /// Summary description for AddEditPhysicalPersonForm.
  /// </summary>
  public class AddEditPhysicalPersonForm : History.HistoryForm
  {
    /// <summary>
    /// Registration address picker. The constructor disables its zip code, and AddressToEntity
    /// writes its catalog and type selections into the Passport* properties of the entity.
    /// </summary>
    private PickEntityControls.PickAddressControl edtAddressReg;
    /// <summary>
    /// Every access goes through EditCtx, so it throws a NullReferenceException until the
    /// constructor assigns EditCtx.
    /// </summary>
    private ModelLayer.PhysicalPerson Entity => EditCtx.Entity;
    /// <summary>
    /// Assigned once in the constructor. The private setter keeps the same context for the life of
    /// the form.
    /// </summary>
    public PhysicalPersonEditCtx EditCtx { get; private set; }
    /// <summary>
    /// Locks the person, document, contact, address and office inputs. Text boxes become read-only,
    /// while pickers, combo boxes and radio buttons are disabled. The passport and DRFO scan
    /// controls are handled apart, through ShowToolBar in the constructor and UpdatePassportType.
    /// </summary>
    public void SetReadOnly()
    {
      edtLastName.ReadOnly = true;
      edtFirstName.ReadOnly = true;
      edtMiddleName.ReadOnly = true;
      dtDateOfBirth.Enabled = false;
      comboBoxBlood.Enabled = false;
      comboBoxGender.Enabled = false;
      edtPassportSeriesNumber.ReadOnly = true;
      edtPassportAuthority.ReadOnly = true;
      dtPassportIssue.Enabled = false;
      edtHomePhone.ReadOnly = true;
      edtMobilePhone.ReadOnly = true;
      edtEmail.ReadOnly = true;
      edtAltEmail.ReadOnly = true;
      edtINN.ReadOnly = true;
      edtWebPage.ReadOnly = true;
      edtComments.ReadOnly = true;
      edtPassPhraseSuspend.ReadOnly = true;
      edtPassPhraseResume.ReadOnly = true;
      edtCitizenship.Enabled = false;
      edtAddressReal.ReadOnly = true;
      edtAddressReg.ReadOnly = true;
      edtRAOfficeId.ReadOnly = true;
      scanPhoto.IsReadOnly = true;
      scanSign.IsReadOnly = true;
      dtIDCardExpiration.Enabled = false;
      edtUNZR.ReadOnly = true;
      edtDocumentNumber.ReadOnly = true;
      edtIssuerCode.ReadOnly = true;
      paperPassportRadio.Enabled = false;
      idCardRadio.Enabled = false;
    }
    /// <summary>
    /// Adds a Text binding from the control to the entity string property picked by the expression.
    /// NullValue makes a null property show as an empty box. The entity must already be reachable,
    /// so this is only called after EditCtx is set.
    /// </summary>
    private void NewTextBind(Control control, Expression<Func<ModelLayer.PhysicalPerson, string>> dataMember)
    {
      Binding b = BindHelper.CreateTextBinding(Entity, dataMember);
      b.NullValue = String.Empty;
      control.DataBindings.Add(b);
    }
    /// <summary>
    /// Constructor used for New, Edit or View modes
    /// </summary>
    public AddEditPhysicalPersonForm(PhysicalPersonEditCtx editCtx, bool isAllowToChangeOffice)
      : this(editCtx, isAllowToChangeOffice, false) { }

    /// <summary>
    /// Paths of temporary PDFs written for previews and on save. Null or empty entries are dropped
    /// by the close handler without any file access.
    /// </summary>
    List<string> _previewPath = new List<string>();
    /// <summary>
    /// The attachment limits are in bytes: 2097152 is 2 MiB, 4194304 is 4 MiB and 1048576 is 1 MiB.
    /// The constructor may raise them in Edit mode, but the warnings in CheckAttachmentSize always
    /// quote the original figures.
    /// </summary>
    int _maxAttachmentSizePassport = EntityDialogHelper.MaxAttachmentSizePassport;
    int _maxAttachmentSizeSignScan = EntityDialogHelper.MaxAttachmentSizeSignScan;
    int _maxAttachmentSizePhoto = EntityDialogHelper.MaxAttachmentSizePhoto;
    int _maxAttachmentSizeINN = EntityDialogHelper.MaxAttachmentSizeINN;
    /// <summary>
    /// Largest photo size in pixels that CheckAttachmentSize accepts. Size is a struct, so widening
    /// its Width or Height in the constructor changes only this form's copy and not the
    /// EntityDialogHelper default.
    /// </summary>
    Size _maxPhotoSize = EntityDialogHelper.MaxPhotoSize;
    Size _maxSignSize = EntityDialogHelper.MaxSignSize;
    /// <summary>
    /// The order of steps matters here. InitializeComponent creates the controls, EditCtx must be
    /// set before the first Entity access, bindings come before TabPageBindingWorkaround, and
    /// limits are widened last, once scanPhoto and scanSign hold the stored images.
    /// </summary>
    public AddEditPhysicalPersonForm(PhysicalPersonEditCtx editCtx, bool isAllowToChangeOffice, bool isGenderSetForce)
      : base(editCtx)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // View mode locks every field before the bindings are made, so the shown values cannot be
      // edited.
      if (IsView)
        SetReadOnly();

      // If changing the office is not allowed, the picker is read-only even outside view mode.
      if (!isAllowToChangeOffice)
        edtRAOfficeId.ReadOnly = true;

      // This must come before the first use of Entity below, because Entity reads through EditCtx.
      this.EditCtx = editCtx;

      scanDRFO.BackColor = scanPasport.BackColor = tabPageDocuments.BackColor;
      scanDRFO.ShowToolBar = !IsView;
      scanPasport.ShowToolBar = !IsView;

      // Loads the cached countries and selects CitizenshipId. If this changes the selection,
      // edtCitizenship_SelectedIndexChanged runs and sets the passport mask and the name language
      // filters.
      ListItems.CountryListItem.FillComboBox(edtCitizenship, DbUtils.CachedStorage.Instance.Countries, Entity.CitizenshipId);
      // The async lookups are awaited synchronously through ValueTaskUtil.GetResultSync, so the
      // constructor blocks until each one finishes.
      edtAddressReg.AddressLocalityCatalog = ValueTaskUtil.GetResultSync(Entity.GetPassportLocationIdValue());
      edtAddressReal.AddressLocalityCatalog = ValueTaskUtil.GetResultSync(Entity.GetRealLocationIdValue());
      ListItems.BloodGroupListItem.CreateComboBoxListWithNullElement(comboBoxBlood,
        DbUtils.CachedStorage.Instance.BloodGroups, Entity.BloodGroupId);
      NewTextBind(edtComments, x => x.Comment);
      // The birth date is assigned, not bound. dtDateOfBirth_ValueChanged copies any change back
      // to the entity and to scanPasport.
      dtDateOfBirth.Value = Entity.DateOfBirth;
      NewTextBind(edtINN, x => x.DRFO);
      NewTextBind(edtEmail, x => x.Email);
      NewTextBind(edtAltEmail, x => x.AltEmail);
      // The names are assigned directly, so FIO_TextChanged runs and may reformat them.
      // OnAcceptChanges copies the box text back through Util.FixName.
      edtFirstName.Text = Entity.FirstName;
      // In Delete mode the current gender is not preselected unless isGenderSetForce is set.
      if (editCtx.EditMode != ContextMode.Delete || isGenderSetForce)
        ListItems.ListItemGender.FillComboBox(comboBoxGender, Entity.Gender);
      else
        ListItems.ListItemGender.FillComboBox(comboBoxGender);

      if (this.Entity.IsPassportIDCard)
      {
        idCardRadio.Checked = true;
        edtDocumentNumber.Text = Entity.PassportSeriesNumber ?? "";

        // DateTime.MinValue means no expiration date is stored, so the picker keeps its own
        // default.
        if (Entity.IDCardExpiration != DateTime.MinValue)
          dtIDCardExpiration.Value = Entity.IDCardExpiration;

        // The code is padded to four digits, so 42 is shown as 0042.
        edtIssuerCode.Text = Entity.IDCardAuthorityCode.ToString("0000");
      }
      else
      {
        paperPassportRadio.Checked = true;
        edtPassportSeriesNumber.Text = Entity.PassportSeriesNumber ?? "";
      }
      // Called here so that group enablement, validator styles and Entity.IsPassportIDCard match
      // the loaded document type, whether or not a radio event fired while the radios were being
      // set.
      UpdatePassportType();

      edtLastName.Text = Entity.LastName;
      edtMiddleName.Text = Entity.MiddleName;
      // These use BindHelper.AddBinding directly. Unlike NewTextBind, no NullValue is set for them
      // in this method.
      BindHelper.AddBinding(edtPassPhraseResume, Entity, x => x.PassPhraseResume);
      BindHelper.AddBinding(edtPassPhraseSuspend, Entity, x => x.PassPhraseSuspend);
      NewTextBind(edtPassportAuthority, x => x.PassportAuthority);
      // The picker's country, locality type and street type are assigned directly and read back
      // only in AddressToEntity. The free-text parts are bound.
      edtAddressReg.AddressCountry = Entity.PassportCountryId;
      BindHelper.AddBinding(edtAddressReg.edtHouse, Entity, x => x.PassportHouse);
      dtPassportIssue.Value = Entity.PassportIssueDate;
      BindHelper.AddBinding(edtAddressReg.edtLocality, Entity, x => x.PassportLocality);
      edtAddressReg.AddressLocalityType = Entity.PassportLocalityTypeId;
      NewTextBind(edtUNZR, x => x.DemographicUniqueRecNo);
      BindHelper.AddBinding(edtAddressReg.edtProvince, Entity, x => x.PassportProvince);
      BindHelper.AddBinding(edtAddressReg.edtStreet, Entity, x => x.PassportStreet);
      edtAddressReg.AddressStreetType = Entity.PassportStreetTypeId;
      BindHelper.AddBinding(edtAddressReg.edtBldg, Entity, x => x.PassportBldg);
      BindHelper.AddBinding(edtAddressReg.edtApartment, Entity, x => x.PassportApartment);
      BindHelper.AddBinding(edtAddressReg.edtDistrict, Entity, x => x.PassportDistrict);
      BindHelper.AddBinding(edtAddressReg.chboxIsDistrictOfCity, Entity, x => x.IsPassportDistrictOfCity);
      // The registration address does not use a zip code, so its field is disabled and its
      // validator made optional and hidden.
      edtAddressReg.edtZipCode.Enabled = false;
      edtAddressReg.valZipCode.Style = ValidatorStyle.Optional;
      edtAddressReg.valZipCode.Visible = false;
      // Phones are not bound. OnAcceptChanges copies them back from the boxes.
      edtHomePhone.Text = Entity.PhoneHome;
      edtMobilePhone.Text = Entity.PhoneMobile;
      edtAddressReal.AddressCountry = Entity.RealCountryId;
      BindHelper.AddBinding(edtAddressReal.edtHouse, Entity, x => x.RealHouse);
      BindHelper.AddBinding(edtAddressReal.edtLocality, Entity, x => x.RealLocality);
      edtAddressReal.AddressLocalityType = Entity.RealLocalityTypeId;
      BindHelper.AddBinding(edtAddressReal.edtProvince, Entity, x => x.RealProvince);
      BindHelper.AddBinding(edtAddressReal.edtStreet, Entity, x => x.RealStreet);
      // A null street type falls back to type 0.
      edtAddressReal.AddressStreetType = Entity.RealStreetTypeId.HasValue ? Entity.RealStreetTypeId.Value : (byte)0 /*Вулиця*/;
      BindHelper.AddBinding(edtAddressReal.edtZipCode, Entity, x => x.RealZipCode);
      BindHelper.AddBinding(edtAddressReal.edtBldg, Entity, x => x.RealBldg);
      BindHelper.AddBinding(edtAddressReal.edtApartment, Entity, x => x.RealApartment);
      BindHelper.AddBinding(edtAddressReal.edtDistrict, Entity, x => x.RealDistrict);
      BindHelper.AddBinding(edtAddressReal.chboxIsDistrictOfCity, Entity, x => x.IsRealDistrictOfCity);
      // The handler deletes the preview files written by UpdateImageControl below and by
      // CreateImage on save.
      FormClosed += FormAddEditPhysicalPerson_FormClosed;

      // Stored passport and DRFO scans go to temporary .pdf files for preview. The photo and
      // signature go to their controls as serialized bytes.
      UpdateImageControl(scanPasport, Entity.ScanPassport);
      UpdateImageControl(scanDRFO, Entity.ScanDRFO);

      scanPhoto.ImageScanSerialized = Entity.ScanPhoto;
      scanSign.BlackAndWhite = true;
      scanSign.ImageScanSerialized = Entity.ScanSign;

      NewTextBind(edtWebPage, x => x.Web);

      // These flags mirror what AddressToEntity writes. When one is set on save, that address is
      // overwritten with defaults.
      edtAddressReal.IsNotEntered = Entity.RealIsPostAddressFake;
      edtAddressReg.IsNotEntered = Entity.PassportIsPostAddressFake;

      // Selecting an office may raise edtRAOfficeId_ItemSelectionChanged, which writes RAOfficeId
      // back to the entity.
      edtRAOfficeId.SelectedItem = ValueTaskUtil.GetResultSync(Entity.GetRAOfficeIdValue());

      // EntityDialogHelper.TabPageBindingWorkaround is called after every binding has been added.
      EntityDialogHelper.TabPageBindingWorkaround(this);

      // Tab visibility depends on the cached configuration and on the Supervisor flag of the
      // logged-in operator.
      ModelLayer.ConfigOptions configOptions = DbUtils.CachedStorage.Instance.ConfigurationOptions;
      bool isSupervisor = VolatileStorage.Instance.LoginContext.CurrentOperator.Supervisor;
      // Each scan tab is hidden when its setting says so, unless the operator is a supervisor and
      // the matching supervisor setting is on.
      bool hidePhotoSignScans = configOptions.HidePhotoSignScansTab && !(isSupervisor && configOptions.ShowPhotoSignScansToSuper);
      // For example, HidePassportDRFOScansTab true, a supervisor and ShowPassportDRFOScansToSuper
      // true give false, so the tab stays.
      bool hidePassportDRFOScans = configOptions.HidePassportDRFOScansTab && !(isSupervisor && configOptions.ShowPassportDRFOScansToSuper);

      // Removing a page only hides it. Its controls still exist, and OnAcceptChanges still
      // rebuilds the scans from them.
      if (hidePhotoSignScans)
        tabControl.TabPages.Remove(tabPagePhotoAndSign);

      if (hidePassportDRFOScans)
        tabControl.TabPages.Remove(tabPageDocuments);

      // When editing, each limit is raised to the size of what is already stored. This lets a
      // record saved under larger limits be saved again without re-scanning. For example, a stored
      // 3 MB passport scan lifts the 2 MB limit to 3 MB for this dialog only.
      if (editCtx.EditMode == ContextMode.Edit)
      {
        if (Entity.ScanPassport != null && Entity.ScanPassport.Length > _maxAttachmentSizePassport)
          _maxAttachmentSizePassport = Entity.ScanPassport.Length;

        if (Entity.ScanSign != null && Entity.ScanSign.Length > _maxAttachmentSizeSignScan)
          _maxAttachmentSizeSignScan = Entity.ScanSign.Length;

        if (Entity.ScanPhoto != null && Entity.ScanPhoto.Length > _maxAttachmentSizePhoto)
          _maxAttachmentSizePhoto = Entity.ScanPhoto.Length;

        if (Entity.ScanDRFO != null && Entity.ScanDRFO.Length > _maxAttachmentSizeINN)
          _maxAttachmentSizeINN = Entity.ScanDRFO.Length;

        // Pixel limits are widened from the images loaded into scanPhoto and scanSign above, so
        // those controls must be filled before this block.
        if (scanPhoto.ImageScan != null)
        {
          if (scanPhoto.ImageScan.Width > _maxPhotoSize.Width)
            _maxPhotoSize.Width = scanPhoto.ImageScan.Width;

          if (scanPhoto.ImageScan.Height > _maxPhotoSize.Height)
            _maxPhotoSize.Height = scanPhoto.ImageScan.Height;
        }

        if (scanSign.ImageScan != null)
        {
          if (scanSign.ImageScan.Width > _maxSignSize.Width)
            _maxSignSize.Width = scanSign.ImageScan.Width;

          if (scanSign.ImageScan.Height > _maxSignSize.Height)
            _maxSignSize.Height = scanSign.ImageScan.Height;
        }
      }
    }

    /// <summary>
    /// Deletes the temporary preview PDFs recorded in _previewPath. Entries that are missing or
    /// already gone are dropped. Any file still locked stays in the list, and the user is asked to
    /// close it and retry. Cancel leaves those files on disk.
    /// </summary>
    private void FormAddEditPhysicalPerson_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Each pass tries every remaining path. The user is asked to retry only if some remain, and
      // the loop ends when none remain or the user cancels.
      bool retry;
      do
      {
        // Walks backward so RemoveAt does not shift the indexes still to be visited.
        for (int i = _previewPath.Count - 1; i >= 0; i--)
        {
          string s = _previewPath[i];
          if (!String.IsNullOrEmpty(s) && File.Exists(s))
          {
            // Any other exception, such as an access failure, falls into the bare catch, and the
            // path stays listed for the next pass.
            try
            {
              // Setting the attributes to Temporary alone also clears the ReadOnly flag set in
              // UpdateImageControl, which would otherwise make Delete fail.
              File.SetAttributes(s, FileAttributes.Temporary);
              File.Delete(s);
              _previewPath.RemoveAt(i);
            }
            catch (IOException ex) when (ex is DirectoryNotFoundException || ex is FileNotFoundException || ex is PathTooLongException) // файл не найден или успешно удален другим приложением
            {
              // A missing file or directory, or a path that is too long, counts as already
              // handled.
              _previewPath.RemoveAt(i);
            }
            catch { }
          }
          else _previewPath.RemoveAt(i);
        }

        retry = _previewPath.Count > 0;
        if (retry)
          // При ошибках удаления временных файлов предлагаем пользователю их удалить самостоятельно:
          retry = MessageBox.Show("Неможливо видалити тимчасові PDF-файли, створені для перегляду сканованих документів.\nБудь ласка, закрийте відкриті Вами файли та натисніть \"Повторити\" для їх видалення.\n",
                                    "Увага! Відкриті тимчасові файли!",
                                    MessageBoxButtons.RetryCancel,
                                    MessageBoxIcon.Warning) == DialogResult.Retry;
      }
      while (retry);
    }

    /// <summary>
    /// Copies the address controls' catalog and type selections into the entity. When an address is
    /// marked as not entered, every field is overwritten with fixed defaults and blanks, so no
    /// stale values from an earlier entry are kept. The registration address has no zip code to
    /// clear because its zip field is disabled in the constructor.
    /// </summary>
    private void AddressToEntity()
    {
      // When no catalog entry is picked, the location id is stored as null.
      Entity.PassportLocationId = edtAddressReg.AddressLocalityCatalog?.Id;
      Entity.PassportCountryId = edtAddressReg.AddressCountry;
      Entity.PassportLocalityTypeId = edtAddressReg.AddressLocalityType;
      Entity.PassportStreetTypeId = edtAddressReg.AddressStreetType;
      Entity.PassportIsPostAddressFake = edtAddressReg.IsNotEntered;
      // The flag is stored first, and the reset below reads it from the entity.
      if (Entity.PassportIsPostAddressFake)
      {
        Entity.PassportLocationId = null;
        // The country and street type defaults are fixed numbers. Street type 0 is also the
        // fallback the constructor uses for a real address without a street type.
        Entity.PassportCountryId = 804 /*"UKRAINE"*/;
        Entity.PassportProvince = "";
        Entity.PassportLocalityTypeId = ModelLayer.LocalityType.CITY;
        Entity.PassportLocality = "";
        Entity.PassportDistrict = "";
        Entity.IsPassportDistrictOfCity = false;
        Entity.PassportStreetTypeId = 0 /*"Вулиця"*/;
        Entity.PassportStreet = "";
        Entity.PassportHouse = "";
        // Text parts become empty strings, while building and apartment become null.
        Entity.PassportBldg = null;
        Entity.PassportApartment = null;
      }
      // The real address follows the same pattern, and its reset also clears the zip code.
      Entity.RealLocationId = edtAddressReal.AddressLocalityCatalog?.Id;
      Entity.RealCountryId = edtAddressReal.AddressCountry;
      Entity.RealLocalityTypeId = edtAddressReal.AddressLocalityType;
      Entity.RealStreetTypeId = edtAddressReal.AddressStreetType;
      Entity.RealIsPostAddressFake = edtAddressReal.IsNotEntered;
      if (Entity.RealIsPostAddressFake)
      {
        Entity.RealLocationId = null;
        Entity.RealCountryId = 804 /*"UKRAINE"*/;
        Entity.RealProvince = "";
        Entity.RealLocalityTypeId = ModelLayer.LocalityType.CITY;
        Entity.RealLocality = "";
        Entity.RealDistrict = "";
        Entity.IsRealDistrictOfCity = false;
        Entity.RealStreetTypeId = 0 /*"Вулиця"*/;
        Entity.RealStreet = "";
        Entity.RealHouse = "";
        Entity.RealBldg = null;
        Entity.RealApartment = null;
        Entity.RealZipCode = null;
      }
    }


    /// <summary>
    /// Обновление сканированной картинки из БД 
    /// </summary>
    private void UpdateImageControl(PdfUtilLib.ScanPdf scanControl, byte[] img)
    {
      // Writes the stored scan to a temporary .pdf so the control can preview it, and records the
      // path so the file is removed on close. Null or empty data leaves the control untouched.
      if (img != null && img.Length != 0)
      {
        // GetTempFileName creates an empty file on disk. Appending .pdf gives a separate path, and
        // only that path is written and recorded.
        string tmp = Path.GetTempFileName() + ".pdf";
        // Creates the file empty, so the Temporary attribute is set before any scan data is
        // written.
        File.WriteAllBytes(tmp, Array.Empty<byte>());
        File.SetAttributes(tmp, FileAttributes.Temporary);
        // This write has to come before ReadOnly is set, because File.WriteAllBytes cannot open a
        // read-only file.
        File.WriteAllBytes(tmp, img);
        // The file is made read-only only after its contents are written.
        File.SetAttributes(tmp, FileAttributes.ReadOnly | FileAttributes.Temporary);
        // The control previews the scan from this path.
        scanControl.GeneratedPdfFileName = tmp;
        _previewPath.Add(tmp);
      }
    }

    /// <summary>
    /// Returns null when the control has nothing to build a PDF from, which clears the stored scan
    /// on save. Each generated file is added to _previewPath for deletion on close.
    /// </summary>
    private byte[] CreateImage(PdfUtilLib.ScanPdf scanControl)
    {
      byte[] result;

      // When the control cannot build a PDF, the result is null, and OnAcceptChanges then stores
      // null for that scan.
      if (scanControl.CanGeneratePdf)
      {
        using (MemoryStream memory = new MemoryStream())
        {
          scanControl.GeneratePdf(memory);
          // The control's file name is read after generation and recorded for deletion on close. A
          // null name is skipped there.
          _previewPath.Add(scanControl.GeneratedPdfFileName);
          // ToArray copies the bytes, so the result stays valid after the stream is disposed.
          result = memory.ToArray();
        }
      }
      else
        return null;

      return result;
    }

    /// <summary>
    /// Checks, in order, the passport, signature, photo and DRFO byte sizes, then the photo and
    /// signature pixel sizes. It stops at the first failure after a warning. The byte checks read
    /// the entity arrays, so OnAcceptChanges sets them first.
    /// </summary>
    private bool CheckAttachmentSize()
    {
      if (EntityDialogHelper.IsAttachmentSizeTooBig(Entity.ScanPassport, _maxAttachmentSizePassport))
      {
        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UICtrl, FlexiCRMErrorCode.AttachmentFileSizeIsTooBig, EntityDialogHelper.FormatAttachmentSizeMegabytes(EntityDialogHelper.MaxAttachmentSizePassport));
        return false;
      }

      if (EntityDialogHelper.IsAttachmentSizeTooBig(Entity.ScanSign, _maxAttachmentSizeSignScan))
      {
        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UICtrl, FlexiCRMErrorCode.SignFileSizeIsTooBig, EntityDialogHelper.FormatAttachmentSizeMegabytes(EntityDialogHelper.MaxAttachmentSizeSignScan));
        return false;
      }

      if (EntityDialogHelper.IsAttachmentSizeTooBig(Entity.ScanPhoto, _maxAttachmentSizePhoto))
      {
        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UICtrl, FlexiCRMErrorCode.AttachmentPhotoSizeIsTooBig, EntityDialogHelper.FormatAttachmentSizeMegabytes(EntityDialogHelper.MaxAttachmentSizePhoto));
        return false;
      }

      if (EntityDialogHelper.IsAttachmentSizeTooBig(Entity.ScanDRFO, _maxAttachmentSizeINN))
      {
        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UICtrl, FlexiCRMErrorCode.AttachmentFileSizeDRFOTooBig, EntityDialogHelper.FormatAttachmentSizeMegabytes(EntityDialogHelper.MaxAttachmentSizeINN));
        return false;
      }

      // The pixel checks read the images held by the controls, and their messages quote this
      // form's limits, which may have been widened.
      if (!EntityDialogHelper.CheckSize(scanPhoto.ImageScan, _maxPhotoSize))
      {
        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UICtrl, FlexiCRMErrorCode.PhotoDimensionsAreTooBig, _maxPhotoSize.Width, _maxPhotoSize.Height);
        return false;
      }

      if (!EntityDialogHelper.CheckSize(scanSign.ImageScan, _maxSignSize))
      {
        ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UICtrl, FlexiCRMErrorCode.SignDimensionsAreTooBig, _maxSignSize.Width, _maxSignSize.Height);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Checks the 10-digit DRFO number against the birth date and gender. An empty value passes.
    /// The first five digits must equal the days since 1900-01-01 plus one, so a birth on
    /// 1900-01-02 gives 00002. The ninth digit must be odd exactly when Gender is true.
    /// </summary>
    private bool CheckINN()
    {
      if (String.IsNullOrEmpty(Entity.DRFO))
        return true;

      // OnAcceptChanges already rejects box text of 1 to 9 characters, so here a wrong length only
      // fails the soft warning.
      if (Entity.DRFO.Length != 10)
        return false;

      int days;
      // Int32.TryParse with default styles also accepts a leading sign or surrounding spaces in
      // these five characters.
      if (!Int32.TryParse(Entity.DRFO.Substring(0, 5), out days))
        return false;

      // Days counts whole days only, so the time part of DateOfBirth does not change the result.
      if (Entity.DateOfBirth.Subtract(new DateTime(1900, 1, 1)).Days + 1 != days)
        return false;

      int genderFlag;
      // Index 8 is the ninth digit.
      if (!Int32.TryParse(Entity.DRFO.Substring(8, 1), out genderFlag))
        return false;

      // An odd digit gives true, and that must equal Gender. For example, digit 7 passes only when
      // Gender is true.
      if ((genderFlag & 1) != 0 != Entity.Gender)
        return false;
      return true;
    }

    /// <summary>
    /// Checks the 13-character record number. It is made of the birth date as yyyyMMdd, four digits
    /// whose parity must match Gender and which may not be 0000, and a check digit. Each of the
    /// first 12 digits is weighted 7,3,1 in turn, the products are summed, and the last digit of
    /// the sum is the check digit. For example, 199001010001 sums to 48, so the full number is
    /// 1990010100018.
    /// </summary>
    private bool CheckUNZR()
    {
      string unzr = Entity.DemographicUniqueRecNo;
      if (String.IsNullOrEmpty(unzr))
      {
        // An empty entry is stored as null, never as an empty string.
        Entity.DemographicUniqueRecNo = null;
        return true;
      }

      if (unzr.Length != 13)
        return false;

      // Any run of 666 in the last five characters fails.
      if (unzr.Substring(8).Contains("666"))
        return false;

      int year;
      if (!Int32.TryParse(unzr.Substring(0, 4), out year) || Entity.DateOfBirth.Year != year)
        return false;

      int month;
      if (!Int32.TryParse(unzr.Substring(4, 2), out month) || Entity.DateOfBirth.Month != month)
        return false;

      int day;
      if (!Int32.TryParse(unzr.Substring(6, 2), out day) || Entity.DateOfBirth.Day != day)
        return false;

      int idGender;
      // 0000 fails before the parity test. For example, 0002 passes only when Gender is false.
      if (!Int32.TryParse(unzr.Substring(8, 4), out idGender) || idGender == 0 || (idGender & 1) != 0 != Entity.Gender)
        return false;

      int multiplication = 0;
      int[] multiplicators = new int[] { 7, 3, 1, 7, 3, 1, 7, 3, 1, 7, 3, 1 };
      for (int i = 0; i < 12; ++i)
      {
        // Char.GetNumericValue returns -1 for a non-digit, so such a character lowers the sum
        // instead of throwing.
        multiplication += (int)Char.GetNumericValue(unzr[i]) * multiplicators[i];
      }
      multiplication %= 10;
      if ((int)Char.GetNumericValue(unzr[12]) != multiplication)
        return false;

      return true;
    }

    /// <summary>
    /// Runs the save checks in a fixed order and returns false at the first failure, so nothing is
    /// written back unless every earlier check passed. Scans are built and stored on the entity
    /// before CheckAttachmentSize, because that method measures the entity's byte arrays and not
    /// the controls. Addresses, document number, citizenship and names are copied only after all
    /// checks pass.
    /// </summary>
    protected override bool OnAcceptChanges()
    {
      // IsAllValid runs the form's validators. Their Require or Optional styles depend on the
      // document type set by UpdatePassportType and on the zip settings from the constructor.
      if (!EntityDialogHelper.IsAllValid(this))
      {
        EntityDialogHelper.MsgInvalidData();
        return false;
      }
      // The same CompareDate test with 16 is applied against the current time and then against the
      // passport issue date. Each has its own error.
      if (!EntityDialogHelper.CompareDate(DateTime.Now, Entity.DateOfBirth, 16))
      {
        ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UICtrl, FlexiCRMErrorCode.WrongDateOfBirth);
        return false;
      }
      if (!EntityDialogHelper.CompareDate(Entity.PassportIssueDate, Entity.DateOfBirth, 16))
      {
        ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UICtrl, FlexiCRMErrorCode.WrongDateOfPassportIssue);
        return false;
      }
      // Reads the box, not the entity. Non-empty text shorter than 10 is a hard error, raised
      // before the softer CheckINN warning.
      if (edtINN.Text.Length < 10 && edtINN.Text.Length != 0)
      {
        ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UICtrl, FlexiCRMErrorCode.INNNotAllValid);
        return false;
      }
      if (Entity.PassportIssueDate > DateTime.Now)
      {
        ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UICtrl, FlexiCRMErrorCode.DateOfPassportIssueSetFeature);
        return false;
      }
      // A failed DRFO check only warns. Answering Yes keeps the dialog open for correction; No
      // saves the mismatching number as entered.
      if (!CheckINN() && MessageBox.Show(
            EntityDialogsRes.WarningNotMatchingINN,
            EntityDialogsRes.EntityMsgTitle,
            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
      {
        return false;
      }
      // The same warning rule applies to the record number. CheckUNZR also turns an empty value
      // into null before the save.
      if (!CheckUNZR() && MessageBox.Show(
            EntityDialogsRes.WarningNotMatchingUNZR,
            EntityDialogsRes.EntityMsgTitle,
            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
      {
        return false;
      }
      // A partial passport scan blocks saving only for a paper passport. For an ID card the
      // passport scan toolbar is hidden by UpdatePassportType.
      if (!Entity.IsPassportIDCard && scanPasport.IsIncomplete)
      {
        tabControl.SelectedTab = tabPageDocuments;
        ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UICtrl, FlexiCRMErrorCode.PassportScanFileIsNotComplete);
        return false;
      }

      // Scans are rebuilt from the controls even when their tab was removed in the constructor.
      Entity.ScanPassport = CreateImage(scanPasport);
      Entity.ScanDRFO = CreateImage(scanDRFO);
      Entity.ScanPhoto = scanPhoto.ImageScanSerialized;
      Entity.ScanSign = scanSign.ImageScanSerialized;

      // A size failure returns after the scan properties have already been replaced. Addresses,
      // names and phones are still untouched.
      if (!CheckAttachmentSize())
        return false;

      AddressToEntity();

      // The number is taken from the box for the active document type. UpdatePassportType cleared
      // the other box.
      Entity.PassportSeriesNumber = Entity.IsPassportIDCard ? edtDocumentNumber.Text : edtPassportSeriesNumber.Text;

      // Citizenship is read again here, so the Ukrainian flag is available for Util.FixName.
      bool isUkrainian = false;
      // A selection that is not a country leaves CitizenshipId as it was and keeps the flag false.
      if (edtCitizenship.SelectedItem is ListItems.CountryListItem)
      {
        ListItems.CountryListItem item = edtCitizenship.SelectedItem as ListItems.CountryListItem;
        Entity.CitizenshipId = item.AssignedItem.CountryID.Value;
        isUkrainian = item.AssignedItem.Alpha3 == "UKR";
      }

      Entity.PhoneHome = edtHomePhone.Text;
      Entity.PhoneMobile = edtMobilePhone.Text;
      Entity.FirstName = Util.FixName(edtFirstName.Text, true, isUkrainian);
      Entity.LastName = Util.FixName(edtLastName.Text, true, isUkrainian);
      Entity.MiddleName = Util.FixName(edtMiddleName.Text, true, isUkrainian);

      // A blank DRFO is stored as null.
      if (String.IsNullOrWhiteSpace(Entity.DRFO))
        Entity.DRFO = null;

      return true;
    }
    /// <summary>
    /// A selection that is not a BloodGroupListItem leaves BloodGroupId as it was.
    /// </summary>
    private void comboBoxBlood_SelectedIndexChanged(object sender, EventArgs e)
    {
      ListItems.BloodGroupListItem bloodGroupListItem = comboBoxBlood.SelectedItem as ListItems.BloodGroupListItem;
      if (bloodGroupListItem != null)
      {
        Entity.BloodGroupId = bloodGroupListItem.AssignedItem.BloodGroupID;
      }
    }

    private void edtCitizenship_SelectedIndexChanged(object sender, EventArgs e)
    {
      bool isUkrainian = false;
      if (edtCitizenship.SelectedItem is ListItems.CountryListItem)
      {
        ListItems.CountryListItem item = edtCitizenship.SelectedItem as ListItems.CountryListItem;
        Entity.CitizenshipId = item.AssignedItem.CountryID.Value;
        isUkrainian = item.AssignedItem.Alpha3 == "UKR";
      }
      // The passport mask and the name language filters follow citizenship. Ukrainian citizenship
      // expects two letters and six digits, and restricts names to UA. Other citizenships use the
      // configured language list.
      edtPassportSeriesNumber.Mask = isUkrainian ? ">LL000000"
                                                 : ">AAAAaaaaaaaaaaaaaaaa";
      valPassportNumber.IsUkrainian = isUkrainian;
      valFirstName.LanguageFilter = isUkrainian ? "UA" : DbUtils.CachedStorage.Instance.ConfigurationOptions.FilterLanguages;
      valLastName.LanguageFilter = isUkrainian ? "UA" : DbUtils.CachedStorage.Instance.ConfigurationOptions.FilterLanguages;
      valMidName.LanguageFilter = isUkrainian ? "UA" : DbUtils.CachedStorage.Instance.ConfigurationOptions.FilterLanguages;
    }

    /// <summary>
    /// Gender feeds the parity checks in CheckINN and CheckUNZR. A selection that is not a gender
    /// item leaves it unchanged.
    /// </summary>
    private void comboBoxGender_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (comboBoxGender.SelectedItem is ListItems.ListItemGender)
      {
        ListItems.ListItemGender item = comboBoxGender.SelectedItem as ListItems.ListItemGender;
        if (item != null)
          Entity.Gender = item.AssignedItem;
      }
    }

    /// <summary>
    /// A null selection is ignored. Otherwise the office's RAOfficeId must have a value.
    /// </summary>
    private void edtRAOfficeId_ItemSelectionChanged(object sender, EventArgs e)
    {
      if (edtRAOfficeId.SelectedItem != null)
      {
        Entity.RAOfficeId = edtRAOfficeId.SelectedItem.RAOfficeId.Value;
      }
    }

    /// <summary>
    /// Focuses the control with the lowest TabIndex on the newly selected page. This requires the
    /// page to have at least one control.
    /// </summary>
    private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
      Control firstControl = tabControl.SelectedTab.Controls[0];
      foreach (Control c in tabControl.SelectedTab.Controls)
      {
        // Strict less-than means a tie keeps the control met first in collection order.
        if (c.TabIndex < firstControl.TabIndex)
          firstControl = c;
      }

      firstControl.Focus();
    }

    /// <summary>
    /// Rejects a disallowed character with a beep, but lets control keys such as Backspace through.
    /// </summary>
    private void FIO_KeyPress(object sender, KeyPressEventArgs e)
    {
      // The first-name validator decides for all three name boxes, because each one is wired to
      // this handler.
      if (!valFirstName.IsAllowedCharacter(e.KeyChar) && !Char.IsControl(e.KeyChar))
      {
        Util.MessageBeep(-1);
        // Marking the key handled stops the character from reaching the box.
        e.Handled = true;
      }
    }

    /// <summary>
    /// Keeps only characters the first-name validator allows, and capitalizes the first letter of
    /// each word. A new word starts at the beginning, after a space or after a hyphen. Setting Text
    /// fires this handler again, but the second pass finds no change and stops. The caret and
    /// selection are clamped so they stay inside the shorter text. All three name boxes share this
    /// handler and the first-name validator.
    /// </summary>
    private void FIO_TextChanged(object sender, EventArgs e)
    {
      TextBox txtBox = (TextBox)sender;

      int selectionStart = txtBox.SelectionStart;
      int selectionLength = txtBox.SelectionLength;

      StringBuilder sb = new StringBuilder();
      string s = txtBox.Text;
      for (int i = 0; i < s.Length; ++i)
      {
        char c = s[i];

        if (valFirstName.IsAllowedCharacter(c))
        {
          char C = c;
          // For example, ivan-PETRO becomes Ivan-Petro, provided letters and the hyphen are
          // allowed.
          if (sb.Length == 0 || sb[sb.Length - 1] == ' ' || sb[sb.Length - 1] == '-')
            C = Char.ToUpper(c);
          else
            C = Char.ToLower(c);

          sb.Append(C);
        }
      }

      string s1 = sb.ToString();

      if (txtBox.Text != s1)
      {
        txtBox.Text = s1;

        // For example, a caret at 7 in text that shrinks to 5 characters moves to 5.
        int ss = Math.Min(selectionStart, s1.Length);
        txtBox.SelectionStart = ss;

        // The length is limited to what remains after the start, so a start of 5 in 5-character
        // text gives 0.
        txtBox.SelectionLength = Math.Min(selectionLength, s1.Length - ss);
      }

      // The scan controls receive the full name, presumably to label the generated PDFs.
      scanDRFO.FIO = scanPasport.FIO = $"{edtLastName.Text} {edtFirstName.Text} {edtMiddleName.Text}";
    }

    private void dtDateOfBirth_ValueChanged(object sender, EventArgs e)
    {
      // The entity value is what CheckINN, CheckUNZR and the CompareDate checks read on save.
      scanPasport.BirthDate = dtDateOfBirth.Value;
      Entity.DateOfBirth = dtDateOfBirth.Value;
    }

    private void edtINN_TextChanged(object sender, EventArgs e)
    {
      // Only the scan control is updated here. The entity DRFO follows through the Text binding
      // made in the constructor.
      scanDRFO.INN = edtINN.Text;
    }

    private void edtPassportSeriesNumber_TextChanged(object sender, EventArgs e)
    {
      // Only the paper passport number reaches the scan controls, and the ID card number is not
      // passed on.
      scanPasport.Passport = scanDRFO.Passport = edtPassportSeriesNumber.Text;
    }

    /// <summary>
    /// Spaces are dropped as the user types in both e-mail boxes.
    /// </summary>
    private void edtEmail_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == ' ')
        e.Handled = true;
    }

    private void dtPassportIssue_ValueChanged(object sender, EventArgs e)
    {
      // Read by the issue-date checks in OnAcceptChanges.
      Entity.PassportIssueDate = dtPassportIssue.Value;
    }

    /// <summary>
    /// Switches between paper passport and ID card. Fields, entity values and validators for the
    /// other document type are cleared or made optional, so only the chosen type is required and
    /// saved. In view mode a control that is already disabled is never re-enabled. The constructor
    /// calls this method after loading the document fields, so the loaded values for the inactive
    /// type are cleared.
    /// </summary>
    private void UpdatePassportType()
    {
      bool isPaperPassport = paperPassportRadio.Checked;
      paperPassportGroupBox.Enabled = isPaperPassport;
      foreach (Control c in paperPassportGroupBox.Controls)
        if (!IsView || c.Enabled)
          c.Enabled = isPaperPassport;

      idCardGroupBox.Enabled = !isPaperPassport;
      foreach (Control c in idCardGroupBox.Controls)
        if (!IsView || c.Enabled)
          c.Enabled = !isPaperPassport;

      if (isPaperPassport)
      {
        // ID card fields are blanked when a paper passport is chosen. Only edtUNZR among them is
        // bound.
        edtDocumentNumber.Text = "";

        // The record number is cleared on the entity as well as in the box, because CheckUNZR
        // reads the entity value.
        Entity.DemographicUniqueRecNo = "";
        edtUNZR.Text = "";

        // Clearing this box leaves Entity.IDCardAuthorityCode unchanged, because
        // edtIssuerCode_TextChanged ignores text that does not parse.
        edtIssuerCode.Text = "";

        valDocNumber.Style = ValidatorStyle.Optional;
        valIssuerCode.Style = ValidatorStyle.Optional;

        valPassportAuth.Style = ValidatorStyle.Require;
        valPassportNumber.Style = ValidatorStyle.Require;

        scanPasport.ShowToolBar = !IsView;
      }
      else
      {
        // If the box held text, its TextChanged handler blanks the passport number in both scan
        // controls.
        edtPassportSeriesNumber.Text = "";

        edtPassportAuthority.Text = "";
        Entity.PassportAuthority = "";

        valPassportAuth.Style = ValidatorStyle.Optional;
        valPassportNumber.Style = ValidatorStyle.Optional;

        valDocNumber.Style = ValidatorStyle.Require;
        valIssuerCode.Style = ValidatorStyle.Require;

        scanPasport.ShowToolBar = false;
      }

      // OnAcceptChanges uses this flag to choose the number box and to decide whether an
      // incomplete passport scan blocks saving.
      Entity.IsPassportIDCard = !isPaperPassport;
    }

    /// <summary>
    /// Fires when the paper radio is checked or unchecked, so one handler covers switching either
    /// way. idCardRadio has no handler of its own.
    /// </summary>
    private void paperPassportRadio_CheckedChanged(object sender, EventArgs e)
    {
      UpdatePassportType();
    }

    private void dtIDCardExpiration_ValueChanged(object sender, EventArgs e)
    {
      Entity.IDCardExpiration = dtIDCardExpiration.Value;
    }

    /// <summary>
    /// Text that does not parse as a short leaves the previous code on the entity.
    /// </summary>
    private void edtIssuerCode_TextChanged(object sender, EventArgs e)
    {
      short code;
      if (short.TryParse(edtIssuerCode.Text, out code))
        Entity.IDCardAuthorityCode = code;
    }

    /// <summary>
    /// Builds a new dialog of this type for the given context. The cast throws InvalidCastException
    /// for any context that is not a PhysicalPersonEditCtx.
    /// </summary>
    protected override History.HistoryForm CreateNewForm(EditContextBase editContext)
    {
      // Forms created from history can never change the office.
      return new AddEditPhysicalPersonForm((PhysicalPersonEditCtx)editContext, false);
    }

    #region Windows Form Designer generated code
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.RichTextBox edtComments;
    private System.Windows.Forms.Label labelComments;
    private System.Windows.Forms.Label labelMiddleName;
    private System.Windows.Forms.TextBox edtLastName;
    private System.Windows.Forms.Label labelLastName;
    private System.Windows.Forms.Label labelFirstName;
    private System.Windows.Forms.Label labelSex;
    private System.Windows.Forms.ComboBox comboBoxGender;
    private System.Windows.Forms.Label labelDateOfBirth;
    private System.Windows.Forms.Label labelBlood;
    private System.Windows.Forms.Label labelHomePhone;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage tabPagePerson;
    private System.Windows.Forms.TabPage tabPageContacts;
    private System.Windows.Forms.Label labelMobile;
    private System.Windows.Forms.TextBox edtEmail;
    private System.Windows.Forms.Label labelEmail;
    private System.Windows.Forms.TextBox edtAltEmail;
    private System.Windows.Forms.Label labelAltEmail;
    private System.Windows.Forms.TabPage tabPageDocuments;
    private System.Windows.Forms.TabPage tabPageOthers;
    /// <summary>
    /// Besides validating the first name, its character rules drive typing and cleanup in all three
    /// name boxes.
    /// </summary>
    private PersonNameValidator valFirstName;
    private LiteralValidator valGender;
    private PersonNameValidator valMidName;
    private PersonNameValidator valLastName;
    private System.Windows.Forms.Label labelPassPhraseResume;
    private System.Windows.Forms.Label labelPassPhraseSuspend;
    private System.Windows.Forms.DataGridViewTextBoxColumn BankName;
    private System.Windows.Forms.MaskedTextBox edtPassportSeriesNumber;
    private System.Windows.Forms.Label labelNumber;
    private System.Windows.Forms.RichTextBox edtPassportAuthority;
    private System.Windows.Forms.Label labelPassportAuthority;
    private System.Windows.Forms.Label labelPassportIssue;
    private System.Windows.Forms.Label labelWebPage;
    private System.Windows.Forms.TextBox edtWebPage;
    private System.Windows.Forms.ComboBox comboBoxBlood;
    private System.Windows.Forms.Label labelDRFO;
    private RequireFieldValidator valPassportAuth;
    private PassportValidator valPassportNumber;
    private System.Windows.Forms.GroupBox gboxActualAddress;
    private System.Windows.Forms.MaskedTextBox edtINN;
    private System.Windows.Forms.TextBox edtFirstName;
    private System.Windows.Forms.TextBox edtMiddleName;
    private System.Windows.Forms.Panel panelBottom;
    private System.Windows.Forms.DateTimePicker dtPassportIssue;
    private System.Windows.Forms.DateTimePicker dtDateOfBirth;
    private RequireFieldValidator valPassPhraseBlock;
    private System.Windows.Forms.RichTextBox edtPassPhraseResume;
    private System.Windows.Forms.RichTextBox edtPassPhraseSuspend;
    private LiteralValidator valCitizenship;
    private System.Windows.Forms.ComboBox edtCitizenship;
    private System.Windows.Forms.Label labelCitizenship;
    private PickEntityControls.PickAddressControl edtAddressReal;
    private System.Windows.Forms.Label labelRAOffice;
    private PickEntityControls.PickRAOfficeControl edtRAOfficeId;
    /// <summary>
    /// Passport scan control. The designer sets it to 3 to 5 pages with its toolbar hidden, and the
    /// constructor and UpdatePassportType decide when the toolbar shows.
    /// </summary>
    private PdfUtilLib.ScanPdf scanPasport;
    private System.Windows.Forms.Label labelPassportScan;
    private ViewControls.PhoneTextBox edtHomePhone;
    private ViewControls.PhoneTextBox edtMobilePhone;
    private System.Windows.Forms.Label labelScanDRFO;
    /// <summary>
    /// DRFO scan control, limited to exactly one page by the designer.
    /// </summary>
    private PdfUtilLib.ScanPdf scanDRFO;
    private System.Windows.Forms.TabPage tabPagePhotoAndSign;
    private System.Windows.Forms.Label labelScanPhoto;
    private System.Windows.Forms.Label labelScanSign;
    /// <summary>
    /// Signature control, capped by the designer at 375 by 150 pixels. The constructor switches it
    /// to black and white before loading the stored image.
    /// </summary>
    private ScanPhoto.ScanPhoto scanSign;
    /// <summary>
    /// Photo control, capped by the designer at 360 by 450 pixels.
    /// </summary>
    private ScanPhoto.ScanPhoto scanPhoto;
    private MailValidator optMailValidator;
    private MailValidator mailValidator;
    private PhoneValidator homePhoneValidator;
    private PhoneValidator mobilePhoneValidator;
    private TabPage tabPageSignature;
    private TabPage tabPageRegistrationAddress;

    /// <summary>
    /// Holds the paper passport inputs and their validators. UpdatePassportType enables it only for
    /// a paper passport.
    /// </summary>
    private GroupBox paperPassportGroupBox;
    private RadioButton paperPassportRadio;
    /// <summary>
    /// Holds the ID card inputs and validators. UpdatePassportType switches their styles, except
    /// the record-number validator, which stays Optional.
    /// </summary>
    private GroupBox idCardGroupBox;
    private RadioButton idCardRadio;
    private DateTimePicker dtIDCardExpiration;
    private Label labelIDCardExpiration;
    private MaskedTextBox edtUNZR;
    private Label labelUNZR;
    private MaskedTextBox edtDocumentNumber;
    private Label labelDocNumber;
    private MaskedTextBox edtIssuerCode;
    private Label labelIssuerCode;
    private MaskedControlValidator valDocNumber;
    /// <summary>
    /// Optional validator for edtUNZR. UpdatePassportType never changes its style.
    /// </summary>
    private MaskedControlValidator maskedControlValidator3;
    private MaskedControlValidator valIssuerCode;
    private GroupBox gboxContactInfo;

    /// <summary>
    /// Disposes the designer container when disposing, then lets the base form release the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every control, applies localized resources, wires the change handlers and builds the
    /// six tab pages. The constructor depends on this running first. Default validator styles set
    /// here are Require for names, gender, citizenship and both document types, and Optional for
    /// phones and e-mails. Both address pickers allow the not-entered option.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditPhysicalPersonForm));
      this.edtComments = new System.Windows.Forms.RichTextBox();
      this.labelComments = new System.Windows.Forms.Label();
      this.labelMiddleName = new System.Windows.Forms.Label();
      this.edtLastName = new System.Windows.Forms.TextBox();
      this.labelLastName = new System.Windows.Forms.Label();
      this.labelFirstName = new System.Windows.Forms.Label();
      this.labelSex = new System.Windows.Forms.Label();
      this.comboBoxGender = new System.Windows.Forms.ComboBox();
      this.labelDateOfBirth = new System.Windows.Forms.Label();
      this.labelBlood = new System.Windows.Forms.Label();
      this.labelHomePhone = new System.Windows.Forms.Label();
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tabPagePerson = new System.Windows.Forms.TabPage();
      this.paperPassportRadio = new System.Windows.Forms.RadioButton();
      this.idCardRadio = new System.Windows.Forms.RadioButton();
      this.idCardGroupBox = new System.Windows.Forms.GroupBox();
      this.maskedControlValidator3 = new Validator.MaskedControlValidator();
      this.edtUNZR = new System.Windows.Forms.MaskedTextBox();
      this.valIssuerCode = new Validator.MaskedControlValidator();
      this.edtIssuerCode = new System.Windows.Forms.MaskedTextBox();
      this.valDocNumber = new Validator.MaskedControlValidator();
      this.edtDocumentNumber = new System.Windows.Forms.MaskedTextBox();
      this.labelIssuerCode = new System.Windows.Forms.Label();
      this.labelDocNumber = new System.Windows.Forms.Label();
      this.labelUNZR = new System.Windows.Forms.Label();
      this.dtIDCardExpiration = new System.Windows.Forms.DateTimePicker();
      this.labelIDCardExpiration = new System.Windows.Forms.Label();
      this.paperPassportGroupBox = new System.Windows.Forms.GroupBox();
      this.edtPassportSeriesNumber = new System.Windows.Forms.MaskedTextBox();
      this.labelNumber = new System.Windows.Forms.Label();
      this.valPassportNumber = new Validator.PassportValidator();
      this.edtPassportAuthority = new System.Windows.Forms.RichTextBox();
      this.labelPassportAuthority = new System.Windows.Forms.Label();
      this.valPassportAuth = new Validator.RequireFieldValidator();
      this.valCitizenship = new Validator.LiteralValidator();
      this.edtCitizenship = new System.Windows.Forms.ComboBox();
      this.labelCitizenship = new System.Windows.Forms.Label();
      this.dtDateOfBirth = new System.Windows.Forms.DateTimePicker();
      this.dtPassportIssue = new System.Windows.Forms.DateTimePicker();
      this.edtMiddleName = new System.Windows.Forms.TextBox();
      this.edtFirstName = new System.Windows.Forms.TextBox();
      this.edtINN = new System.Windows.Forms.MaskedTextBox();
      this.valFirstName = new Validator.PersonNameValidator();
      this.labelDRFO = new System.Windows.Forms.Label();
      this.comboBoxBlood = new System.Windows.Forms.ComboBox();
      this.labelPassportIssue = new System.Windows.Forms.Label();
      this.valLastName = new Validator.PersonNameValidator();
      this.valMidName = new Validator.PersonNameValidator();
      this.valGender = new Validator.LiteralValidator();
      this.tabPageRegistrationAddress = new System.Windows.Forms.TabPage();
      this.edtAddressReg = new BaseLib.PickEntityControls.PickAddressControl();
      this.tabPageContacts = new System.Windows.Forms.TabPage();
      this.gboxContactInfo = new System.Windows.Forms.GroupBox();
      this.edtAltEmail = new System.Windows.Forms.TextBox();
      this.labelMobile = new System.Windows.Forms.Label();
      this.edtHomePhone = new BaseLib.ViewControls.PhoneTextBox();
      this.labelEmail = new System.Windows.Forms.Label();
      this.edtMobilePhone = new BaseLib.ViewControls.PhoneTextBox();
      this.edtEmail = new System.Windows.Forms.TextBox();
      this.labelAltEmail = new System.Windows.Forms.Label();
      this.edtWebPage = new System.Windows.Forms.TextBox();
      this.labelWebPage = new System.Windows.Forms.Label();
      this.mobilePhoneValidator = new Validator.PhoneValidator();
      this.homePhoneValidator = new Validator.PhoneValidator();
      this.gboxActualAddress = new System.Windows.Forms.GroupBox();
      this.edtAddressReal = new BaseLib.PickEntityControls.PickAddressControl();
      this.optMailValidator = new Validator.MailValidator();
      this.mailValidator = new Validator.MailValidator();
      this.tabPageDocuments = new System.Windows.Forms.TabPage();
      this.labelScanDRFO = new System.Windows.Forms.Label();
      this.scanDRFO = new PdfUtilLib.ScanPdf();
      this.labelPassportScan = new System.Windows.Forms.Label();
      this.scanPasport = new PdfUtilLib.ScanPdf();
      this.tabPagePhotoAndSign = new System.Windows.Forms.TabPage();
      this.labelScanSign = new System.Windows.Forms.Label();
      this.labelScanPhoto = new System.Windows.Forms.Label();
      this.scanSign = new BaseLib.ScanPhoto.ScanPhoto();
      this.scanPhoto = new BaseLib.ScanPhoto.ScanPhoto();
      this.tabPageOthers = new System.Windows.Forms.TabPage();
      this.edtRAOfficeId = new BaseLib.PickEntityControls.PickRAOfficeControl();
      this.labelRAOffice = new System.Windows.Forms.Label();
      this.edtPassPhraseResume = new System.Windows.Forms.RichTextBox();
      this.edtPassPhraseSuspend = new System.Windows.Forms.RichTextBox();
      this.labelPassPhraseResume = new System.Windows.Forms.Label();
      this.labelPassPhraseSuspend = new System.Windows.Forms.Label();
      this.valPassPhraseBlock = new Validator.RequireFieldValidator();
      this.tabControl.SuspendLayout();
      this.tabPagePerson.SuspendLayout();
      this.idCardGroupBox.SuspendLayout();
      this.paperPassportGroupBox.SuspendLayout();
      this.tabPageRegistrationAddress.SuspendLayout();
      this.tabPageContacts.SuspendLayout();
      this.gboxContactInfo.SuspendLayout();
      this.gboxActualAddress.SuspendLayout();
      this.tabPageDocuments.SuspendLayout();
      this.tabPagePhotoAndSign.SuspendLayout();
      this.tabPageOthers.SuspendLayout();
      this.SuspendLayout();
      // 
      // edtComments
      // 
      resources.ApplyResources(this.edtComments, "edtComments");
      this.edtComments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.edtComments.Name = "edtComments";
      // 
      // labelComments
      // 
      resources.ApplyResources(this.labelComments, "labelComments");
      this.labelComments.Name = "labelComments";
      // 
      // labelMiddleName
      // 
      resources.ApplyResources(this.labelMiddleName, "labelMiddleName");
      this.labelMiddleName.Name = "labelMiddleName";
      // 
      // edtLastName
      // 
      resources.ApplyResources(this.edtLastName, "edtLastName");
      this.edtLastName.Name = "edtLastName";
      this.edtLastName.TextChanged += new System.EventHandler(this.FIO_TextChanged);
      this.edtLastName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FIO_KeyPress);
      // 
      // labelLastName
      // 
      resources.ApplyResources(this.labelLastName, "labelLastName");
      this.labelLastName.Name = "labelLastName";
      // 
      // labelFirstName
      // 
      resources.ApplyResources(this.labelFirstName, "labelFirstName");
      this.labelFirstName.Name = "labelFirstName";
      // 
      // labelSex
      // 
      resources.ApplyResources(this.labelSex, "labelSex");
      this.labelSex.Name = "labelSex";
      // 
      // comboBoxGender
      // 
      resources.ApplyResources(this.comboBoxGender, "comboBoxGender");
      this.comboBoxGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxGender.FormattingEnabled = true;
      this.comboBoxGender.Name = "comboBoxGender";
      this.comboBoxGender.SelectedIndexChanged += new System.EventHandler(this.comboBoxGender_SelectedIndexChanged);
      // 
      // labelDateOfBirth
      // 
      resources.ApplyResources(this.labelDateOfBirth, "labelDateOfBirth");
      this.labelDateOfBirth.Name = "labelDateOfBirth";
      // 
      // labelBlood
      // 
      resources.ApplyResources(this.labelBlood, "labelBlood");
      this.labelBlood.Name = "labelBlood";
      // 
      // labelHomePhone
      // 
      resources.ApplyResources(this.labelHomePhone, "labelHomePhone");
      this.labelHomePhone.Name = "labelHomePhone";
      // 
      // tabControl
      // 
      resources.ApplyResources(this.tabControl, "tabControl");
      this.tabControl.Controls.Add(this.tabPagePerson);
      this.tabControl.Controls.Add(this.tabPageRegistrationAddress);
      this.tabControl.Controls.Add(this.tabPageContacts);
      this.tabControl.Controls.Add(this.tabPageDocuments);
      this.tabControl.Controls.Add(this.tabPagePhotoAndSign);
      this.tabControl.Controls.Add(this.tabPageOthers);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
      // 
      // tabPagePerson
      // 
      resources.ApplyResources(this.tabPagePerson, "tabPagePerson");
      this.tabPagePerson.BackColor = System.Drawing.Color.White;
      this.tabPagePerson.Controls.Add(this.paperPassportRadio);
      this.tabPagePerson.Controls.Add(this.idCardRadio);
      this.tabPagePerson.Controls.Add(this.idCardGroupBox);
      this.tabPagePerson.Controls.Add(this.paperPassportGroupBox);
      this.tabPagePerson.Controls.Add(this.valCitizenship);
      this.tabPagePerson.Controls.Add(this.edtCitizenship);
      this.tabPagePerson.Controls.Add(this.edtMiddleName);
      this.tabPagePerson.Controls.Add(this.labelMiddleName);
      this.tabPagePerson.Controls.Add(this.labelCitizenship);
      this.tabPagePerson.Controls.Add(this.valMidName);
      this.tabPagePerson.Controls.Add(this.dtDateOfBirth);
      this.tabPagePerson.Controls.Add(this.dtPassportIssue);
      this.tabPagePerson.Controls.Add(this.edtFirstName);
      this.tabPagePerson.Controls.Add(this.edtINN);
      this.tabPagePerson.Controls.Add(this.edtLastName);
      this.tabPagePerson.Controls.Add(this.valFirstName);
      this.tabPagePerson.Controls.Add(this.labelDRFO);
      this.tabPagePerson.Controls.Add(this.comboBoxBlood);
      this.tabPagePerson.Controls.Add(this.labelPassportIssue);
      this.tabPagePerson.Controls.Add(this.valLastName);
      this.tabPagePerson.Controls.Add(this.valGender);
      this.tabPagePerson.Controls.Add(this.labelFirstName);
      this.tabPagePerson.Controls.Add(this.labelLastName);
      this.tabPagePerson.Controls.Add(this.comboBoxGender);
      this.tabPagePerson.Controls.Add(this.labelSex);
      this.tabPagePerson.Controls.Add(this.labelBlood);
      this.tabPagePerson.Controls.Add(this.labelDateOfBirth);
      this.tabPagePerson.Name = "tabPagePerson";
      // 
      // paperPassportRadio
      // 
      resources.ApplyResources(this.paperPassportRadio, "paperPassportRadio");
      this.paperPassportRadio.BackColor = System.Drawing.Color.White;
      this.paperPassportRadio.Name = "paperPassportRadio";
      this.paperPassportRadio.TabStop = true;
      this.paperPassportRadio.UseVisualStyleBackColor = false;
      this.paperPassportRadio.CheckedChanged += new System.EventHandler(this.paperPassportRadio_CheckedChanged);
      // 
      // idCardRadio
      // 
      resources.ApplyResources(this.idCardRadio, "idCardRadio");
      this.idCardRadio.BackColor = System.Drawing.Color.White;
      this.idCardRadio.Name = "idCardRadio";
      this.idCardRadio.TabStop = true;
      this.idCardRadio.UseVisualStyleBackColor = false;
      // 
      // idCardGroupBox
      // 
      resources.ApplyResources(this.idCardGroupBox, "idCardGroupBox");
      this.idCardGroupBox.Controls.Add(this.maskedControlValidator3);
      this.idCardGroupBox.Controls.Add(this.valIssuerCode);
      this.idCardGroupBox.Controls.Add(this.valDocNumber);
      this.idCardGroupBox.Controls.Add(this.edtIssuerCode);
      this.idCardGroupBox.Controls.Add(this.labelIssuerCode);
      this.idCardGroupBox.Controls.Add(this.edtDocumentNumber);
      this.idCardGroupBox.Controls.Add(this.labelDocNumber);
      this.idCardGroupBox.Controls.Add(this.edtUNZR);
      this.idCardGroupBox.Controls.Add(this.labelUNZR);
      this.idCardGroupBox.Controls.Add(this.dtIDCardExpiration);
      this.idCardGroupBox.Controls.Add(this.labelIDCardExpiration);
      this.idCardGroupBox.Name = "idCardGroupBox";
      this.idCardGroupBox.TabStop = false;
      // 
      // maskedControlValidator3
      // 
      resources.ApplyResources(this.maskedControlValidator3, "maskedControlValidator3");
      this.maskedControlValidator3.ErrorMessage = null;
      this.maskedControlValidator3.MessageContainer = null;
      this.maskedControlValidator3.Name = "maskedControlValidator3";
      this.maskedControlValidator3.Style = Validator.ValidatorStyle.Optional;
      this.maskedControlValidator3.TabStop = false;
      this.maskedControlValidator3.ValidateControl = this.edtUNZR;
      // 
      // edtUNZR
      // 
      resources.ApplyResources(this.edtUNZR, "edtUNZR");
      this.edtUNZR.Name = "edtUNZR";
      this.edtUNZR.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
      // 
      // valIssuerCode
      // 
      resources.ApplyResources(this.valIssuerCode, "valIssuerCode");
      this.valIssuerCode.ErrorMessage = null;
      this.valIssuerCode.MessageContainer = null;
      this.valIssuerCode.Name = "valIssuerCode";
      this.valIssuerCode.Style = Validator.ValidatorStyle.Require;
      this.valIssuerCode.TabStop = false;
      this.valIssuerCode.ValidateControl = this.edtIssuerCode;
      // 
      // edtIssuerCode
      // 
      resources.ApplyResources(this.edtIssuerCode, "edtIssuerCode");
      this.edtIssuerCode.Name = "edtIssuerCode";
      this.edtIssuerCode.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
      this.edtIssuerCode.TextChanged += new System.EventHandler(this.edtIssuerCode_TextChanged);
      // 
      // valDocNumber
      // 
      resources.ApplyResources(this.valDocNumber, "valDocNumber");
      this.valDocNumber.ErrorMessage = null;
      this.valDocNumber.MessageContainer = null;
      this.valDocNumber.Name = "valDocNumber";
      this.valDocNumber.Style = Validator.ValidatorStyle.Require;
      this.valDocNumber.TabStop = false;
      this.valDocNumber.ValidateControl = this.edtDocumentNumber;
      // 
      // edtDocumentNumber
      // 
      resources.ApplyResources(this.edtDocumentNumber, "edtDocumentNumber");
      this.edtDocumentNumber.Name = "edtDocumentNumber";
      this.edtDocumentNumber.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
      // 
      // labelIssuerCode
      // 
      resources.ApplyResources(this.labelIssuerCode, "labelIssuerCode");
      this.labelIssuerCode.Name = "labelIssuerCode";
      // 
      // labelDocNumber
      // 
      resources.ApplyResources(this.labelDocNumber, "labelDocNumber");
      this.labelDocNumber.Name = "labelDocNumber";
      // 
      // labelUNZR
      // 
      resources.ApplyResources(this.labelUNZR, "labelUNZR");
      this.labelUNZR.Name = "labelUNZR";
      // 
      // dtIDCardExpiration
      // 
      resources.ApplyResources(this.dtIDCardExpiration, "dtIDCardExpiration");
      this.dtIDCardExpiration.Name = "dtIDCardExpiration";
      this.dtIDCardExpiration.ValueChanged += new System.EventHandler(this.dtIDCardExpiration_ValueChanged);
      // 
      // labelIDCardExpiration
      // 
      resources.ApplyResources(this.labelIDCardExpiration, "labelIDCardExpiration");
      this.labelIDCardExpiration.Name = "labelIDCardExpiration";
      // 
      // paperPassportGroupBox
      // 
      resources.ApplyResources(this.paperPassportGroupBox, "paperPassportGroupBox");
      this.paperPassportGroupBox.Controls.Add(this.edtPassportSeriesNumber);
      this.paperPassportGroupBox.Controls.Add(this.labelNumber);
      this.paperPassportGroupBox.Controls.Add(this.valPassportNumber);
      this.paperPassportGroupBox.Controls.Add(this.edtPassportAuthority);
      this.paperPassportGroupBox.Controls.Add(this.labelPassportAuthority);
      this.paperPassportGroupBox.Controls.Add(this.valPassportAuth);
      this.paperPassportGroupBox.Name = "paperPassportGroupBox";
      this.paperPassportGroupBox.TabStop = false;
      // 
      // edtPassportSeriesNumber
      // 
      resources.ApplyResources(this.edtPassportSeriesNumber, "edtPassportSeriesNumber");
      this.edtPassportSeriesNumber.Name = "edtPassportSeriesNumber";
      this.edtPassportSeriesNumber.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
      this.edtPassportSeriesNumber.TextChanged += new System.EventHandler(this.edtPassportSeriesNumber_TextChanged);
      // 
      // labelNumber
      // 
      resources.ApplyResources(this.labelNumber, "labelNumber");
      this.labelNumber.Name = "labelNumber";
      // 
      // valPassportNumber
      // 
      resources.ApplyResources(this.valPassportNumber, "valPassportNumber");
      this.valPassportNumber.ErrorMessage = null;
      this.valPassportNumber.IsUkrainian = true;
      this.valPassportNumber.MessageContainer = null;
      this.valPassportNumber.Name = "valPassportNumber";
      this.valPassportNumber.Style = Validator.ValidatorStyle.Require;
      this.valPassportNumber.TabStop = false;
      this.valPassportNumber.ValidateControl = this.edtPassportSeriesNumber;
      // 
      // edtPassportAuthority
      // 
      resources.ApplyResources(this.edtPassportAuthority, "edtPassportAuthority");
      this.edtPassportAuthority.Name = "edtPassportAuthority";
      // 
      // labelPassportAuthority
      // 
      resources.ApplyResources(this.labelPassportAuthority, "labelPassportAuthority");
      this.labelPassportAuthority.Name = "labelPassportAuthority";
      // 
      // valPassportAuth
      // 
      resources.ApplyResources(this.valPassportAuth, "valPassportAuth");
      this.valPassportAuth.ErrorMessage = null;
      this.valPassportAuth.MessageContainer = null;
      this.valPassportAuth.Name = "valPassportAuth";
      this.valPassportAuth.Style = Validator.ValidatorStyle.Require;
      this.valPassportAuth.TabStop = false;
      this.valPassportAuth.ValidateControl = this.edtPassportAuthority;
      // 
      // valCitizenship
      // 
      resources.ApplyResources(this.valCitizenship, "valCitizenship");
      this.valCitizenship.ErrorMessage = null;
      this.valCitizenship.MessageContainer = null;
      this.valCitizenship.Name = "valCitizenship";
      this.valCitizenship.Style = Validator.ValidatorStyle.Require;
      this.valCitizenship.TabStop = false;
      this.valCitizenship.ValidateControl = this.edtCitizenship;
      // 
      // edtCitizenship
      // 
      resources.ApplyResources(this.edtCitizenship, "edtCitizenship");
      this.edtCitizenship.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.edtCitizenship.FormattingEnabled = true;
      this.edtCitizenship.Name = "edtCitizenship";
      this.edtCitizenship.Sorted = true;
      this.edtCitizenship.SelectedIndexChanged += new System.EventHandler(this.edtCitizenship_SelectedIndexChanged);
      // 
      // labelCitizenship
      // 
      resources.ApplyResources(this.labelCitizenship, "labelCitizenship");
      this.labelCitizenship.Name = "labelCitizenship";
      // 
      // dtDateOfBirth
      // 
      resources.ApplyResources(this.dtDateOfBirth, "dtDateOfBirth");
      this.dtDateOfBirth.Name = "dtDateOfBirth";
      this.dtDateOfBirth.ValueChanged += new System.EventHandler(this.dtDateOfBirth_ValueChanged);
      // 
      // dtPassportIssue
      // 
      resources.ApplyResources(this.dtPassportIssue, "dtPassportIssue");
      this.dtPassportIssue.Name = "dtPassportIssue";
      this.dtPassportIssue.ValueChanged += new System.EventHandler(this.dtPassportIssue_ValueChanged);
      // 
      // edtMiddleName
      // 
      resources.ApplyResources(this.edtMiddleName, "edtMiddleName");
      this.edtMiddleName.Name = "edtMiddleName";
      this.edtMiddleName.TextChanged += new System.EventHandler(this.FIO_TextChanged);
      this.edtMiddleName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FIO_KeyPress);
      // 
      // edtFirstName
      // 
      resources.ApplyResources(this.edtFirstName, "edtFirstName");
      this.edtFirstName.Name = "edtFirstName";
      this.edtFirstName.TextChanged += new System.EventHandler(this.FIO_TextChanged);
      this.edtFirstName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FIO_KeyPress);
      // 
      // edtINN
      // 
      resources.ApplyResources(this.edtINN, "edtINN");
      this.edtINN.Name = "edtINN";
      this.edtINN.ResetOnSpace = false;
      this.edtINN.TextChanged += new System.EventHandler(this.edtINN_TextChanged);
      // 
      // valFirstName
      // 
      resources.ApplyResources(this.valFirstName, "valFirstName");
      this.valFirstName.AllowedLanguages = Validator.NameValidator.Language.Both;
      this.valFirstName.ErrorMessage = null;
      this.valFirstName.MessageContainer = null;
      this.valFirstName.Name = "valFirstName";
      this.valFirstName.Style = Validator.ValidatorStyle.Require;
      this.valFirstName.TabStop = false;
      this.valFirstName.ValidateControl = this.edtFirstName;
      // 
      // labelDRFO
      // 
      resources.ApplyResources(this.labelDRFO, "labelDRFO");
      this.labelDRFO.Name = "labelDRFO";
      // 
      // comboBoxBlood
      // 
      resources.ApplyResources(this.comboBoxBlood, "comboBoxBlood");
      this.comboBoxBlood.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxBlood.FormattingEnabled = true;
      this.comboBoxBlood.Name = "comboBoxBlood";
      this.comboBoxBlood.SelectedIndexChanged += new System.EventHandler(this.comboBoxBlood_SelectedIndexChanged);
      // 
      // labelPassportIssue
      // 
      resources.ApplyResources(this.labelPassportIssue, "labelPassportIssue");
      this.labelPassportIssue.Name = "labelPassportIssue";
      // 
      // valLastName
      // 
      resources.ApplyResources(this.valLastName, "valLastName");
      this.valLastName.AllowedLanguages = Validator.NameValidator.Language.Both;
      this.valLastName.BackColor = System.Drawing.Color.Transparent;
      this.valLastName.ErrorMessage = null;
      this.valLastName.MessageContainer = null;
      this.valLastName.Name = "valLastName";
      this.valLastName.Style = Validator.ValidatorStyle.Require;
      this.valLastName.TabStop = false;
      this.valLastName.ValidateControl = this.edtLastName;
      // 
      // valMidName
      // 
      resources.ApplyResources(this.valMidName, "valMidName");
      this.valMidName.AllowedLanguages = Validator.NameValidator.Language.Both;
      this.valMidName.BackColor = System.Drawing.Color.Transparent;
      this.valMidName.ErrorMessage = null;
      this.valMidName.MessageContainer = null;
      this.valMidName.Name = "valMidName";
      this.valMidName.Style = Validator.ValidatorStyle.Require;
      this.valMidName.TabStop = false;
      this.valMidName.ValidateControl = this.edtMiddleName;
      // 
      // valGender
      // 
      resources.ApplyResources(this.valGender, "valGender");
      this.valGender.ErrorMessage = null;
      this.valGender.MessageContainer = null;
      this.valGender.Name = "valGender";
      this.valGender.Style = Validator.ValidatorStyle.Require;
      this.valGender.TabStop = false;
      this.valGender.ValidateControl = this.comboBoxGender;
      // 
      // tabPageRegistrationAddress
      // 
      resources.ApplyResources(this.tabPageRegistrationAddress, "tabPageRegistrationAddress");
      this.tabPageRegistrationAddress.BackColor = System.Drawing.Color.White;
      this.tabPageRegistrationAddress.Controls.Add(this.edtAddressReg);
      this.tabPageRegistrationAddress.Name = "tabPageRegistrationAddress";
      // 
      // edtAddressReg
      // 
      resources.ApplyResources(this.edtAddressReg, "edtAddressReg");
      this.edtAddressReg.AddressLocalityCatalog = null;
      this.edtAddressReg.IsAllowNotEnter = true;
      this.edtAddressReg.Name = "edtAddressReg";
      // 
      // tabPageContacts
      // 
      resources.ApplyResources(this.tabPageContacts, "tabPageContacts");
      this.tabPageContacts.BackColor = System.Drawing.Color.White;
      this.tabPageContacts.Controls.Add(this.gboxContactInfo);
      this.tabPageContacts.Controls.Add(this.mobilePhoneValidator);
      this.tabPageContacts.Controls.Add(this.homePhoneValidator);
      this.tabPageContacts.Controls.Add(this.gboxActualAddress);
      this.tabPageContacts.Controls.Add(this.optMailValidator);
      this.tabPageContacts.Controls.Add(this.mailValidator);
      this.tabPageContacts.Name = "tabPageContacts";
      // 
      // gboxContactInfo
      // 
      resources.ApplyResources(this.gboxContactInfo, "gboxContactInfo");
      this.gboxContactInfo.Controls.Add(this.edtAltEmail);
      this.gboxContactInfo.Controls.Add(this.labelHomePhone);
      this.gboxContactInfo.Controls.Add(this.labelMobile);
      this.gboxContactInfo.Controls.Add(this.edtHomePhone);
      this.gboxContactInfo.Controls.Add(this.labelEmail);
      this.gboxContactInfo.Controls.Add(this.edtMobilePhone);
      this.gboxContactInfo.Controls.Add(this.edtEmail);
      this.gboxContactInfo.Controls.Add(this.labelAltEmail);
      this.gboxContactInfo.Controls.Add(this.edtWebPage);
      this.gboxContactInfo.Controls.Add(this.labelWebPage);
      this.gboxContactInfo.Name = "gboxContactInfo";
      this.gboxContactInfo.TabStop = false;
      // 
      // edtAltEmail
      // 
      resources.ApplyResources(this.edtAltEmail, "edtAltEmail");
      this.edtAltEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
      this.edtAltEmail.Name = "edtAltEmail";
      this.edtAltEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtEmail_KeyPress);
      // 
      // labelMobile
      // 
      resources.ApplyResources(this.labelMobile, "labelMobile");
      this.labelMobile.Name = "labelMobile";
      // 
      // edtHomePhone
      // 
      resources.ApplyResources(this.edtHomePhone, "edtHomePhone");
      this.edtHomePhone.AllowPromptAsInput = false;
      this.edtHomePhone.Name = "edtHomePhone";
      this.edtHomePhone.ResetOnPrompt = false;
      this.edtHomePhone.ResetOnSpace = false;
      // 
      // labelEmail
      // 
      resources.ApplyResources(this.labelEmail, "labelEmail");
      this.labelEmail.Name = "labelEmail";
      // 
      // edtMobilePhone
      // 
      resources.ApplyResources(this.edtMobilePhone, "edtMobilePhone");
      this.edtMobilePhone.AllowPromptAsInput = false;
      this.edtMobilePhone.Name = "edtMobilePhone";
      this.edtMobilePhone.ResetOnPrompt = false;
      this.edtMobilePhone.ResetOnSpace = false;
      // 
      // edtEmail
      // 
      resources.ApplyResources(this.edtEmail, "edtEmail");
      this.edtEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
      this.edtEmail.Name = "edtEmail";
      this.edtEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtEmail_KeyPress);
      // 
      // labelAltEmail
      // 
      resources.ApplyResources(this.labelAltEmail, "labelAltEmail");
      this.labelAltEmail.Name = "labelAltEmail";
      // 
      // edtWebPage
      // 
      resources.ApplyResources(this.edtWebPage, "edtWebPage");
      this.edtWebPage.Name = "edtWebPage";
      // 
      // labelWebPage
      // 
      resources.ApplyResources(this.labelWebPage, "labelWebPage");
      this.labelWebPage.Name = "labelWebPage";
      // 
      // mobilePhoneValidator
      // 
      resources.ApplyResources(this.mobilePhoneValidator, "mobilePhoneValidator");
      this.mobilePhoneValidator.ErrorMessage = null;
      this.mobilePhoneValidator.MessageContainer = null;
      this.mobilePhoneValidator.Name = "mobilePhoneValidator";
      this.mobilePhoneValidator.Style = Validator.ValidatorStyle.Optional;
      this.mobilePhoneValidator.TabStop = false;
      this.mobilePhoneValidator.ValidateControl = this.edtMobilePhone;
      // 
      // homePhoneValidator
      // 
      resources.ApplyResources(this.homePhoneValidator, "homePhoneValidator");
      this.homePhoneValidator.ErrorMessage = null;
      this.homePhoneValidator.MessageContainer = null;
      this.homePhoneValidator.Name = "homePhoneValidator";
      this.homePhoneValidator.Style = Validator.ValidatorStyle.Optional;
      this.homePhoneValidator.TabStop = false;
      this.homePhoneValidator.ValidateControl = this.edtHomePhone;
      // 
      // gboxActualAddress
      // 
      resources.ApplyResources(this.gboxActualAddress, "gboxActualAddress");
      this.gboxActualAddress.Controls.Add(this.edtAddressReal);
      this.gboxActualAddress.Name = "gboxActualAddress";
      this.gboxActualAddress.TabStop = false;
      // 
      // edtAddressReal
      // 
      resources.ApplyResources(this.edtAddressReal, "edtAddressReal");
      this.edtAddressReal.AddressLocalityCatalog = null;
      this.edtAddressReal.IsAllowNotEnter = true;
      this.edtAddressReal.Name = "edtAddressReal";
      // 
      // optMailValidator
      // 
      resources.ApplyResources(this.optMailValidator, "optMailValidator");
      this.optMailValidator.ErrorMessage = null;
      this.optMailValidator.MessageContainer = null;
      this.optMailValidator.Name = "optMailValidator";
      this.optMailValidator.Style = Validator.ValidatorStyle.Optional;
      this.optMailValidator.TabStop = false;
      this.optMailValidator.ValidateControl = this.edtAltEmail;
      // 
      // mailValidator
      // 
      resources.ApplyResources(this.mailValidator, "mailValidator");
      this.mailValidator.ErrorMessage = null;
      this.mailValidator.MessageContainer = null;
      this.mailValidator.Name = "mailValidator";
      this.mailValidator.Style = Validator.ValidatorStyle.Optional;
      this.mailValidator.TabStop = false;
      this.mailValidator.ValidateControl = this.edtEmail;
      // 
      // tabPageDocuments
      // 
      resources.ApplyResources(this.tabPageDocuments, "tabPageDocuments");
      this.tabPageDocuments.BackColor = System.Drawing.Color.White;
      this.tabPageDocuments.Controls.Add(this.labelScanDRFO);
      this.tabPageDocuments.Controls.Add(this.scanDRFO);
      this.tabPageDocuments.Controls.Add(this.labelPassportScan);
      this.tabPageDocuments.Controls.Add(this.scanPasport);
      this.tabPageDocuments.Name = "tabPageDocuments";
      // 
      // labelScanDRFO
      // 
      resources.ApplyResources(this.labelScanDRFO, "labelScanDRFO");
      this.labelScanDRFO.Name = "labelScanDRFO";
      // 
      // scanDRFO
      // 
      resources.ApplyResources(this.scanDRFO, "scanDRFO");
      this.scanDRFO.BirthDate = new System.DateTime(((long)(0)));
      this.scanDRFO.CountryCode = "UA";
      this.scanDRFO.FIO = null;
      this.scanDRFO.GeneratedPdfFileName = null;
      this.scanDRFO.INN = null;
      this.scanDRFO.IsINN = true;
      this.scanDRFO.IsPassport = false;
      this.scanDRFO.MaxPages = 1;
      this.scanDRFO.MinPages = 1;
      this.scanDRFO.Name = "scanDRFO";
      this.scanDRFO.Passport = null;
      this.scanDRFO.ShowToolBar = false;
      // 
      // labelPassportScan
      // 
      resources.ApplyResources(this.labelPassportScan, "labelPassportScan");
      this.labelPassportScan.Name = "labelPassportScan";
      // 
      // scanPasport
      // 
      resources.ApplyResources(this.scanPasport, "scanPasport");
      this.scanPasport.BirthDate = new System.DateTime(((long)(0)));
      this.scanPasport.CountryCode = "UA";
      this.scanPasport.FIO = null;
      this.scanPasport.GeneratedPdfFileName = null;
      this.scanPasport.INN = null;
      this.scanPasport.IsINN = false;
      this.scanPasport.IsPassport = true;
      this.scanPasport.MaxPages = 5;
      this.scanPasport.MinPages = 3;
      this.scanPasport.Name = "scanPasport";
      this.scanPasport.Passport = null;
      this.scanPasport.ShowToolBar = false;
      // 
      // tabPagePhotoAndSign
      // 
      resources.ApplyResources(this.tabPagePhotoAndSign, "tabPagePhotoAndSign");
      this.tabPagePhotoAndSign.BackColor = System.Drawing.Color.White;
      this.tabPagePhotoAndSign.Controls.Add(this.labelScanSign);
      this.tabPagePhotoAndSign.Controls.Add(this.labelScanPhoto);
      this.tabPagePhotoAndSign.Controls.Add(this.scanSign);
      this.tabPagePhotoAndSign.Controls.Add(this.scanPhoto);
      this.tabPagePhotoAndSign.Name = "tabPagePhotoAndSign";
      // 
      // labelScanSign
      // 
      resources.ApplyResources(this.labelScanSign, "labelScanSign");
      this.labelScanSign.Name = "labelScanSign";
      // 
      // labelScanPhoto
      // 
      resources.ApplyResources(this.labelScanPhoto, "labelScanPhoto");
      this.labelScanPhoto.Name = "labelScanPhoto";
      // 
      // scanSign
      // 
      resources.ApplyResources(this.scanSign, "scanSign");
      this.scanSign.BlackAndWhite = false;
      this.scanSign.IsReadOnly = false;
      this.scanSign.MaxImageResolution = new System.Drawing.Size(375, 150);
      this.scanSign.Name = "scanSign";
      // 
      // scanPhoto
      // 
      resources.ApplyResources(this.scanPhoto, "scanPhoto");
      this.scanPhoto.BlackAndWhite = false;
      this.scanPhoto.IsReadOnly = false;
      this.scanPhoto.MaxImageResolution = new System.Drawing.Size(360, 450);
      this.scanPhoto.Name = "scanPhoto";
      // 
      // tabPageOthers
      // 
      resources.ApplyResources(this.tabPageOthers, "tabPageOthers");
      this.tabPageOthers.BackColor = System.Drawing.Color.White;
      this.tabPageOthers.Controls.Add(this.edtRAOfficeId);
      this.tabPageOthers.Controls.Add(this.labelRAOffice);
      this.tabPageOthers.Controls.Add(this.edtPassPhraseResume);
      this.tabPageOthers.Controls.Add(this.edtPassPhraseSuspend);
      this.tabPageOthers.Controls.Add(this.labelPassPhraseResume);
      this.tabPageOthers.Controls.Add(this.labelPassPhraseSuspend);
      this.tabPageOthers.Controls.Add(this.edtComments);
      this.tabPageOthers.Controls.Add(this.labelComments);
      this.tabPageOthers.Controls.Add(this.valPassPhraseBlock);
      this.tabPageOthers.Name = "tabPageOthers";
      // 
      // edtRAOfficeId
      // 
      resources.ApplyResources(this.edtRAOfficeId, "edtRAOfficeId");
      this.edtRAOfficeId.DisplayText = "";
      this.edtRAOfficeId.Name = "edtRAOfficeId";
      this.edtRAOfficeId.ItemSelectionChanged += new System.EventHandler(this.edtRAOfficeId_ItemSelectionChanged);
      // 
      // labelRAOffice
      // 
      resources.ApplyResources(this.labelRAOffice, "labelRAOffice");
      this.labelRAOffice.Name = "labelRAOffice";
      // 
      // edtPassPhraseResume
      // 
      resources.ApplyResources(this.edtPassPhraseResume, "edtPassPhraseResume");
      this.edtPassPhraseResume.Name = "edtPassPhraseResume";
      // 
      // edtPassPhraseSuspend
      // 
      resources.ApplyResources(this.edtPassPhraseSuspend, "edtPassPhraseSuspend");
      this.edtPassPhraseSuspend.Name = "edtPassPhraseSuspend";
      // 
      // labelPassPhraseResume
      // 
      resources.ApplyResources(this.labelPassPhraseResume, "labelPassPhraseResume");
      this.labelPassPhraseResume.Name = "labelPassPhraseResume";
      // 
      // labelPassPhraseSuspend
      // 
      resources.ApplyResources(this.labelPassPhraseSuspend, "labelPassPhraseSuspend");
      this.labelPassPhraseSuspend.Name = "labelPassPhraseSuspend";
      // 
      // valPassPhraseBlock
      // 
      resources.ApplyResources(this.valPassPhraseBlock, "valPassPhraseBlock");
      this.valPassPhraseBlock.ErrorMessage = null;
      this.valPassPhraseBlock.MessageContainer = null;
      this.valPassPhraseBlock.Name = "valPassPhraseBlock";
      this.valPassPhraseBlock.Style = Validator.ValidatorStyle.Require;
      this.valPassPhraseBlock.TabStop = false;
      this.valPassPhraseBlock.ValidateControl = this.edtPassPhraseSuspend;
      // 
      // AddEditPhysicalPersonForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tabControl);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.Name = "AddEditPhysicalPersonForm";
      this.ShowInTaskbar = false;
      this.tabControl.ResumeLayout(false);
      this.tabPagePerson.ResumeLayout(false);
      this.tabPagePerson.PerformLayout();
      this.idCardGroupBox.ResumeLayout(false);
      this.idCardGroupBox.PerformLayout();
      this.paperPassportGroupBox.ResumeLayout(false);
      this.paperPassportGroupBox.PerformLayout();
      this.tabPageRegistrationAddress.ResumeLayout(false);
      this.tabPageContacts.ResumeLayout(false);
      this.gboxContactInfo.ResumeLayout(false);
      this.gboxContactInfo.PerformLayout();
      this.gboxActualAddress.ResumeLayout(false);
      this.tabPageDocuments.ResumeLayout(false);
      this.tabPageDocuments.PerformLayout();
      this.tabPagePhotoAndSign.ResumeLayout(false);
      this.tabPagePhotoAndSign.PerformLayout();
      this.tabPageOthers.ResumeLayout(false);
      this.tabPageOthers.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion Windows Form Designer generated code
  }
}
