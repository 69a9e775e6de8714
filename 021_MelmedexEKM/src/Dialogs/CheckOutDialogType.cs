namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Where CheckOutDialog reads and writes its check-out choice (the source codes of the dialog):
    /// the repository setting, the model's check-out value, or the check-out value asked with Yes/No
    /// (and, for check-in, a comment).
    /// </summary>
    internal enum CheckOutDialogType
    {
        Setting = 1,
        CheckOutValue = 2,
        CheckInCheckOut = 3,
        CheckInCheckOutComments = 4,
        Checkout = Setting
    }
}
