using System;
using System.Collections.Generic;
using Melmedex.DesignXplorer.RomApi.DataModel;
using Melmedex.DesignXplorer.RomViewer.Mesh;

namespace Melmedex.DesignXplorer.RomViewer.Interfaces
{
    /// <summary>
    /// Represent the result of an evaluation.
    /// </summary>
    public interface IEvaluationResult : IDisposable
    {
        /// <summary>
        /// Get the field that has been evaluated.
        /// </summary>
        Field EvaluatedField { get; }

        /// <summary>
        /// Get the component that has been evaluated.
        /// </summary>
        int EvaluatedComponent { get; }

        /// <summary>
        /// Get a description of the evaluated result.
        /// </summary>
        string ShortDescription { get; }

        /// <summary>
        /// Get a more detailled description of the evaluated result.
        /// </summary>
        string Summary { get; }

        /// <summary>
        /// Get the Mesh.
        /// </summary>
        MeshDataContainer Mesh { get; }

        /// <summary>
        /// Get the Name of the quantity that has been calculated.
        /// </summary>
        string QuantityName { get; }

        /// <summary>
        /// Get the unit of the quantity that has been calculated.
        /// </summary>
        string Unit { get; }

        /// <summary>
        /// Get the status of the result evaluation.
        /// </summary>
        EvaluationResultStatus Status { get; }

        /// <summary>
        /// Get the value of the field for the given element id.
        /// </summary>
        /// <param name="elementId"></param>
        /// <returns></returns>
        double GetValueForElement(int elementId);

        /// <summary>
        /// Get the value of the field for the given node id.
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        double GetValueForNode(int nodeId);

        /// <summary>
        /// Get the value of the result on this meshNodeId. This meshNodeId must correspond to a corner node.
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        double GetValueForCornerNode(int nodeId);

        /// <summary>
        /// Set the value of a given parameter.
        /// </summary>
        /// <param name="shortId"></param>
        /// <param name="value"></param>
        void SetParameterValue(string shortId, double value);

        /// <summary>
        /// Get the value of a given parameter.
        /// </summary>
        /// <param name="shortId"></param>
        /// <param name="value"></param>
        bool GetParameterValue(string shortId, out double value);

        /// <summary>
        /// Get the parameters's values used for this evaluation. 
        /// The dictionary's key are the parameter ids while the value are the parameter's values. 
        /// </summary>
        Dictionary<string, double> ParametersValues { get; }

        /// <summary>
        /// Start the evaluation of this result if it has not been done yet.
        /// During the evaluation use the EvaluationResultUpdated event to be notified of the end of the evaluation
        /// and the result's status change.
        /// </summary>
        void Evaluate();
    }
}
