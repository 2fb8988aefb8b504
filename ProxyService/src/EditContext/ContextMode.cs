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
        Edit = Write,
        Read = 0,
        Write = 1,
        New = 2,

        // The names BaseLib uses for the same modes, and Delete, a mode of its own.
        Insert = New,
        Add = New,
        AddNew = New,
        CreateNew = New,
        EntityAdding = New,
        Update = Write,
        EditContextModeEdit = Write,
        ViewOnly = Read,
        InfoOnly = Read,
        ViewModel = Read,
        Delete = 3, // a record shown before it is deleted; no context is made in this mode
    }
}
