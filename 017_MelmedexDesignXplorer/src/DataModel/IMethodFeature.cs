namespace Melmedex.DesignXplorer.DataModel
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.Commands.Apip;
    using Melmedex.DesignXplorer.MetaModelManager;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;

    /// <summary>
    /// Codify the dialog state machine feature
    /// </summary>
    public interface IMethodFeature
    {
        /// <summary>
        /// Return lister view caption.
        /// </summary>
        /// <returns>
        /// caption.
        /// </returns>
        string Caption();

        /// <summary>
        /// Return lister view description.
        /// </summary>
        /// <returns> 
        /// lister view description.
        /// </returns>
        string Description();

        /// <summary>
        /// Return lister view configuration string.
        /// </summary>
        /// <returns> 
        /// configuration string.
        /// </returns>
        string Configuration();

        /// <summary>
        /// Return lister view status.
        /// </summary>
        /// <returns>
        /// lister view status.
        /// </returns>
        string Status();

        /// <summary>
        /// Refresh the feature strings related to states.
        ///
        /// This method is called upon insert of the DOE|RSM state machine
        /// Do not edit any properties, other than the properties that must be refreshed at insert time 
        /// ie: region captions, lockped states
        /// </summary>
        void RefreshState_OnInsert();

        /// <summary>
        /// Refreshes the region and its properties.
        /// </summary>
        /// <param name="updateFromSpec">
        /// If true, the UI and property pools are updated with the spec manager data
        /// </param>
        void Refresh(bool updateFromSpec);

        /// <summary>
        /// Refreshes the state of the methods if dependent settings changes in parameter data cache.
        /// </summary>
        void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e);

        /// <summary>
        /// Retrieve the property values that are supposed to be stored on the Metamodel
        /// </summary>
        /// <param name="metamodel">The metamodel to be read.</param>
        void RetrievePropertiesValues(IDXMetaModel metamodel);

        /// <summary>
        /// Retrieves the read only property values that are supposed to be stored on the Metamodel
        /// </summary>
        /// <param name="metamodel">The metamodel to be read.</param>
        void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel);
        
        /// <summary>
        /// Sets the writable property values.
        /// </summary>
        /// <param name="context"> Command context </param>
        /// <param name="properties">The Properties.</param>
        void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties);

        /// <summary>
        /// Finalize the state of the method during the callback "FinalizeData"
        /// </summary>
        /// <param name="context">The command context.</param>
        void FinalizeRun(IFullContext context);

        /// <summary>
        /// Get the active properties based on the given data
        /// </summary>
        /// <param name="data">Key-value pair where key is metamodel property name and value is the corresponding metamodel property value</param>
        /// <returns>Return the subset of the keys specified in the input data for which the method layout is maintaining an active object</returns>
        IEnumerable<string> GetActiveProperties(IDictionary<string, object> data);

        /// <summary>
        /// Update the Ac2FeatureBase with new values for the properties specified.
        /// More/different properties may be changed than those specified by the calling code.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="modelProperties">The parts of the Design Element Path for the model.</param>
        void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties);

        /// <summary>
        /// Adds the DT data specific for this feature to the query table
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <param name="dataAccumulator">The data accumulator.</param>
        void AddUpdateData(IQueryContext context, DataAccumulator dataAccumulator);

        /// <summary>
        /// Allowed to duplicate a member or not.
        /// </summary>
        /// <param name="methodname">The method Name</param>
        /// <returns>True/False</returns>
        bool CanDuplicate(string methodname);

        /// <summary>
        /// Refresh after parameter edited
        /// </summary>
        void RefreshAfterParameterEdited();

    }

}
