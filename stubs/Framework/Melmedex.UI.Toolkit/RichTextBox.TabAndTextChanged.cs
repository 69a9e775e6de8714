// Stand-in of the host framework (see README): plain working replacement, written from its callers (096).
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    public partial class RichTextBox
    {
        private readonly Dictionary<EventDelegate, TextBoxTextChangedEventDelegate> textChangedHandlers = new Dictionary<EventDelegate, TextBoxTextChangedEventDelegate>();

        /// <summary>Tab types a tab into the text instead of moving the focus.</summary>
        public bool IsTabAnInputKey { get; set; }

        /// <summary>The text changed, told as a plain event.</summary>
        public new event EventDelegate TextChanged
        {
            add
            {
                TextBoxTextChangedEventDelegate handler = (sender, args) => value(sender, args);
                textChangedHandlers[value] = handler;
                base.TextChanged += handler;
            }
            remove
            {
                TextBoxTextChangedEventDelegate handler;
                if (textChangedHandlers.TryGetValue(value, out handler))
                {
                    base.TextChanged -= handler;
                    textChangedHandlers.Remove(value);
                }
            }
        }
    }
}
