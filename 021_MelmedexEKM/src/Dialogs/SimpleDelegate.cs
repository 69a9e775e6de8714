namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Delegate with no arguments or return values.
    /// </summary>
    public delegate void SimpleDelegate();
}
