/*
 * Base table panel whose subclasses can override ResetPanel (empty by default) and SyncData
 * (returns true by default), and which holds shared layout sizes in mutable fields.
 */
using Melmedex.UI.Toolkit;

namespace Melmedex.EKM.Dialogs
{
    class BasePanel : TableLayoutPanel
    {
        protected int ICONWIDTH = 128;
        protected int LINEHEIGHT = 30;
        protected int MARGIN = 6;
        public BasePanel():base()
        {
            
        }

        internal virtual void ResetPanel()
        {
        }

        internal virtual bool SyncData()
        {
            return true;
        }
    }
}
