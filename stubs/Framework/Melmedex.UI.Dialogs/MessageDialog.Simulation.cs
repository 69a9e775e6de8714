// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Dialogs
{
    public partial class MessageDialog
    {
        /// <summary>The key under which the user's "do not show again" choice is kept; null: not offered.</summary>
        public string DoNotShowAgainKey { get; private set; }

        public Melmedex.UI.Toolkit.Dialog.DialogStartLocation StartLocation { get; set; }

        public void OfferDoNotShowAgain(string key)
        {
            DoNotShowAgainKey = key;
        }
    }
}
