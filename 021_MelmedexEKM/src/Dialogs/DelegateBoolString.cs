namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Delegate for methods that take a bool and a string argument and return no values.
    /// </summary>
    /// <param name="arg1">bool value to send.</param>
    /// <param name="arg2">string value to send.</param> 
    public delegate void DelegateBoolString(bool arg1, string arg2);
}
