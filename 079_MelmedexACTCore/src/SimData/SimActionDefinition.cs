/*
 * Plain data holder for one action: its name, caption, icon, callback name and OnClickAction
 * callback.
 */
using Melmedex.ACT.Core.Callbacks;

namespace Melmedex.ACT.Core.SimData
{
    public class SimActionDefinition
    {
        public string Name { get; set; }

        public string Caption { get; set; }

        public string Icon { get; set; }

        public string CallbackName { get; set; }

        public OnClickAction Callback { get; set; }
    }
}
