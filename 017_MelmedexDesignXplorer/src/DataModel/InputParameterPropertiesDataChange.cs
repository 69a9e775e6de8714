using Melmedex.Core.DataModel;
using System.Collections.ObjectModel;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Input parameter properties datachange event
    /// </summary>
    class InputParameterPropertiesDataChange : IDataChange
    {
        /// <summary>
        /// Init. a new instance.
        /// </summary>
        /// <param name="inputParam">Input parameter that changed.</param>
        /// <param name="modifiedProperties">Properties that changed.</param>
        public InputParameterPropertiesDataChange(InputParameterDataObject inputParam, ReadOnlyCollection<string> modifiedProperties)
        {
            // The collection is stored as given and not copied.
            InputParameter     = inputParam;
            ModifiedProperties = modifiedProperties;
        }

        /// <summary>
        /// Input parameter that changed
        /// </summary>
        public InputParameterDataObject InputParameter { get; private set; }

        /// <summary>
        /// Properties that changed
        /// </summary>
        public ReadOnlyCollection<string> ModifiedProperties { get; private set; }
    }
}
