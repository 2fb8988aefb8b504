namespace ProxyService.EditContext
{
    /// <summary>
    /// Access mode of an edit context; New triggers creation-only setup.
    /// </summary>
    public enum ContextMode
    {
        Read = 0,
        Write = 1,
        New = 2
    }
}
