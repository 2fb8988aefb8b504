namespace BaseLib.ImportWzrd
{
    /// <summary>
    /// Wizard for files without a Version element (format version 0). Such a file has the person
    /// part of version 1 and no appointment part, so it is read the version 1 way: with the
    /// appointment part empty, no organization, unit or order is suggested.
    /// </summary>
    internal class ImportWizardV0 : Version1.ImportWizardV1
    {
        public ImportWizardV0(string fileName)
            : base(fileName)
        {
        }
    }
}
