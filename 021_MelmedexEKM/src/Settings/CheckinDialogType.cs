namespace Melmedex.EKM.Settings
{
    /// <summary>
    /// How changes are sent when the project is under version control. The value is stored in the
    /// repository setting's CheckInOption and is also the index of the choice in the check-in dialog.
    /// </summary>
    internal enum CheckinDialogType
    {
        None = 0,
        CheckinOnly = 1,
        CheckinAndCheckout = 2
    }
}
