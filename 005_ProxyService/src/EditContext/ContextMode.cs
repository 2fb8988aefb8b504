namespace ProxyService.EditContext
{
    /// <summary>
    /// Access mode of an edit context; New triggers creation-only setup.
    /// </summary>
    public enum ContextMode
    {
        // Other names the callers use for the same modes: View is the read-only mode
        // (IsEditable), Create a record not saved yet (Created unset), Modify a saved one.
        View = Read,
        Create = New,
        Modify = Write,
        Read = 0,
        Write = 1,
        New = 2
    }
}
