using System.ServiceModel;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Melmedex.ACT.Wcf.ClientServer.Core;
using System.ComponentModel;

namespace Melmedex.ACT.Wcf.ClientServer
{
    /// <summary>
    /// Service contract for the result QR.
    /// </summary>
    [ServiceContract]
    [ProtoContract]
    public interface IResultQueryService : IServiceContract
    {
        #region Service

        /// <summary>
        /// Service Name of this interface
        /// </summary>
        string ServiceName { get; set; }
        /// <summary>
        /// Gets or sets the base address.
        /// set by GetBaseAddress
        /// </summary>
        /// <value>
        /// The base address.
        /// </value>
        string BaseAddress { get; set; }

        /// <summary>
        /// Gets the base address call from the client
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string GetBaseAddress();

        #endregion

        #region API Functions

        #region Server Functions
        /// <summary>
        /// Opens a result file.
        /// </summary>
        /// <param name="filename">The path of the result file to read.</param>
        [OperationContract]
        void Open(string filename);

        /// <summary>
        /// Closes the result file.
        /// </summary>
        [OperationContract]
        void Close();

        #endregion // Server Functions

        #region Mesh

        /// <summary>
        /// Returns the number of nodes in the result file
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        int GetNumNodes();

        /// <summary>
        /// Returns the number of elemnts in the result file
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        int GetNumElements();

        #endregion

        #region Results

        /// <summary>
        /// Gets the id of the result on which the DLL should react.
        /// This returns the id based on the internal list of supported results, not a result id.
        /// </summary>
        /// <param name="resName">The result name to get the id for.</param>
        /// <param name="unitSystem">The unit system of the current environment.</param>
        /// <returns>
        /// The id of the given result if the result is supported. if the result is not supported, this
        /// returns the id of "unsupported result".
        /// </returns>
        [OperationContract]
        int GetResult(string resName, int unitSystem);

        #endregion

        #region Results info

        /// <summary>
        /// Gets a list of all result names.
        /// </summary>
        /// <returns>The list of all result names.</returns>
        [OperationContract]
        IList<string> GetResultNames();

        /// <summary>
        /// Gets the name of the current result.
        /// </summary>
        /// <param name="resId">The result ID for which to get the name.</param>
        /// <returns>The name of the current result.</returns>
        [OperationContract]
        string GetCurrentResultName(int resId);

        #endregion

        #region Simulation Data and Results Access

        /// <summary>
        /// Gets the number of result sets in the result file.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        int GetNumberOfResultSet();

        /// <summary>
        /// Gets the currently selected result set.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        int GetCurrentResultSet();

        /// <summary>
        /// Sets the currently selected result set.
        /// </summary>
        /// <param name="resultSet">The set to select.</param>
        [OperationContract]
        void SetCurrentResultSet(int resultSet);

        /// <summary>
        /// Gets the time/freq of the current result (selected result set).
        /// </summary>
        /// <returns>The current time/freq.</returns>
        [OperationContract]
        double GetCurrentTimeFreq();

        /// <summary>
        /// Sets the time/freq of the current result (selected result set).
        /// </summary>
        /// <param name="time">The time/freq to select.</param>
        [OperationContract]
        void SetCurrentTimeFreq(double time);

        /// <summary>
        /// Gets a list of all time/freq values.
        /// </summary>
        /// <returns>The list of time/freq values.</returns>
        [OperationContract]
        IList<double> GetListTimeFreq();

        #endregion // Simulation Information and Results Access

        #region Device Specific

        /// <summary>
        /// Get the result components for the given result id.
        /// </summary>
        /// <param name="resId">The result id to get the components for.</param>
        /// <returns>The list of components of the given result id.</returns>
        [OperationContract]
        IList<string> GetComponents(int resId);

        /// <summary>
        /// Gets info for the given component. At this time, the quantity name and the unit.
        /// </summary>
        /// <param name="resId">Result id to get the component info for.</param>
        /// <param name="component">Component to get info for.</param>
        /// <param name="quantityName">Quantity name for the given component.</param>
        /// <param name="unit">Unit name for the given component.</param>
        [OperationContract]
        void GetComponentInfo(int resId, string component, out string quantityName, out string unit);

        /// <summary>
        /// Gets the nodal ids selected by RT.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        int[] GetSelectedNodeIds();

        /// <summary>
        /// Gets the elemental ids selected by RT.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        int[] GetSelectedElementIds();

        /// <summary>
        /// Pass the component selection to the device.
        /// </summary>
        /// <param name="resId">The result Id for which to select components.</param>
        /// <param name="selectedComp">The array of selected components.</param>
        [OperationContract]
        [ProtoBehavior]
        void SelectComponents(int resId, ListString selectedComp);

        /// <summary>
        /// Gets whether imaginary results are available.
        /// </summary>
        /// <returns>True if imaginary results are in the file, false otherwise.</returns>
        [OperationContract]
        bool HasImaginaryResults();

        /// <summary>
        /// Gets the current layer selected for nodal averaging
        /// </summary>
        /// <returns>The selected layer</returns>
        [OperationContract]
        int GetLayer();

        /// <summary>
        /// Sets the current layer for nodal averaging
        /// </summary>
        /// <param name="layer">The selected layer</param>
        [OperationContract]
        void SetLayer(int layer);

        /// <summary>
        /// Gets the current layer selected for shell position
        /// </summary>
        /// <returns>The selected layer</returns>
        [OperationContract]
        byte GetShellPosition();

        /// <summary>
        /// Sets the current layer for shell position
        /// </summary>
        /// <param name="position">The selected position</param>
        [OperationContract]
        void SetShellPosition(byte position);

        /// <summary>
        /// Gets the current value for transformation to global
        /// </summary>
        /// <returns>True if transforms are activated, false otherwise</returns>
        [OperationContract]
        bool GetTransformsToGlobal();

        /// <summary>
        /// Sets the current value for transformation to global
        /// </summary>
        /// <param name="transformToGlobal">Set to true for activating transforms, set to false otherwise</param>
        [OperationContract]
        void SetTransformsToGlobal(bool transformToGlobal);

        #endregion // Device Specific

        #region Solid stress options

        /// <summary>
        /// Gets the current layered solid stress option selected for averaging:
        /// </summary>
        /// <returns>The selected option</returns>
        [OperationContract]
        byte GetLayeredSolidStressStyle();

        /// <summary>
        /// Sets the current stress option for layered solids
        /// </summary>
        /// <param name="style">The selected option</param>
        [OperationContract]
        void SetLayeredSolidStressStyle(byte style);
        #endregion // Solid stress options

        #region Element information

        /// <summary>
        /// Gets if the element is degenerated
        /// </summary>
        /// <param name="elementId">The element's Id</param>
        /// <returns>The test of degeneration</returns>
        [OperationContract]
        bool IsDegeneratedElement(int elementId);

        /// <summary>
        /// Gets the element degenerated table
        /// </summary>
        /// <param name="elementId">The element's Id</param>
        /// <returns>The degenerated nodes table</returns>
        [OperationContract]
        int[] GetDegeneratedTable(int elementId);

        /// <summary>
        /// Gets the number of degenrated corner nodes for an element
        /// </summary>
        /// <param name="elementId">The element's Id</param>
        /// <returns>The number of degenrated corner nodes</returns>
        [OperationContract]
        int GetDegeneratedCornerNodeCount(int elementId);

        /// <summary>
        /// Gets the mid side nodes table of an element
        /// </summary>
        /// <param name="eId">The element's Id</param>
        /// <returns>The mid side nodes table</returns>
        [OperationContract]
        Dictionary<int, int[]> GetMidsideNodesTable(int eId);

        #endregion // Element information

        #endregion // API Functions

        #region Result functions

        /// <summary>
        /// Gets all results for a set of nodes.
        /// </summary>
        /// <param name="resId">The result type.</param>
        /// <param name="nodeIds">The NodeIds for which to retrieve the results</param>
        /// <returns>The results at the requested nodes.</returns>
        [OperationContract(Name = "GetNodalResultsForSetOfNodes")]
        [ProtoBehavior]
        double[] GetNodalResults(int resId, int[] nodeIds);

        /// <summary>
        /// Gets all results for one node.
        /// </summary>
        /// <param name="resId">The result type.</param>
        /// <param name="nodeId">The NodeId for which to retrieve the results</param>
        /// <returns>The results at the requested node.</returns>
        [OperationContract(Name = "GetNodalResultsForOneNode")]
        double[] GetNodalResults(int resId, int nodeId);


        /// <summary>
        /// Gets all results for a set of elements.
        /// </summary>
        /// <param name="resId">The result type.</param>
        /// <param name="elemIds">The elemIds for which to retrieve the results</param>
        /// <param name="computeMidSideNodes">Tells if the mid side nodes should be included in the data retrieval or not</param>
        /// <returns>The results of the requested elements.</returns>
        [OperationContract(Name = "GetElementalResultsForSetOfElements")]
        [ProtoBehavior]
        double[] GetElementalResults(int resId, int[] elemIds, bool computeMidSideNodes);

        /// <summary>
        /// Gets all results for an element.
        /// </summary>
        /// <param name="resId">The result type.</param>
        /// <param name="elemId">The elemId for which to retrieve the results</param>
        /// <returns>The results of the requested element.</returns>
        [OperationContract(Name = "GetElementalResultsForOneElement")]
        double[] GetElementalResults(int resId, int elemId);

        /// <summary>
        /// Gets the location of the result.
        /// </summary>
        /// <param name="resId">The result type.</param>
        /// <returns>The location of the requested result type.</returns>
        [OperationContract]
        int GetResultLocation(int resId);

        /// <summary>
        /// Gets if the result is overriden to setions default behaviour
        /// </summary>
        /// <param name="resId">The id of the required result</param>
        /// <returns>True if the result is overriden, false otherwise</returns>
        [OperationContract]
        bool IsForcedToDefault(int resId);
        #endregion
    }
}
