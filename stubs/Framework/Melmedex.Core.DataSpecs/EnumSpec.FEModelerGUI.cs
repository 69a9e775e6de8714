// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    public partial class EnumSpec<T>
    {
        private string[] optionLabels;

        /// <summary>The labels of the enum's members the view offers: their names unless set.</summary>
        public string[] OptionLabels
        {
            get { return optionLabels ?? Enum.GetNames(typeof(T)); }
            set { optionLabels = value; }
        }
    }
}
