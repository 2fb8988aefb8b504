namespace System.Windows.Forms
{
    /// <summary>
    /// Control.Invoke(Action), which .NET's WinForms has and .NET Framework lacks: lets
    /// `control.Invoke(delegate { ... })` compile on net48 (an anonymous method without a parameter
    /// list has no delegate type of its own to pass as Delegate).
    /// </summary>
    internal static class ControlInvoke
    {
        public static void Invoke(this Control control, Action action)
        {
            control.Invoke((Delegate)action);
        }
    }
}
