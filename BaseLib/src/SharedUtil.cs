namespace BaseLib
{
    /// <summary>
    /// Helpers shared by the dialogs through "using static BaseLib.SharedUtil".
    /// </summary>
    public static class SharedUtil
    {
    }
}
