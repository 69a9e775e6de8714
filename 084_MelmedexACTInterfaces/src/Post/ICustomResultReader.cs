using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Post
{
    /// <summary>
    /// Interface describing a custom result reader object from a python scripting.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface ICustomResultReader
    {
        /// <summary>
        /// Gets all step values.
        /// </summary>
        [PublishedAttribute]
        IEnumerable<double> GetStepValues();

        /// <summary>
        /// Sets current step.
        /// </summary>
        /// <param name="stepInfo">Step information.</param>
        [PublishedAttribute]
        void SetCurrentStep(IStepInfo stepInfo);

        /// <summary>
        /// Gets all result names.
        /// </summary>
        [PublishedAttribute]
        IEnumerable<string> GetResultNames();

        /// <summary>
        /// Gets a result location.
        /// </summary>
        /// <param name="resultName">Name of the result.</param>
        [PublishedAttribute]
        ResultLocationEnum GetResultLocation(string resultName);

        /// <summary>
        /// Gets the type of the result.
        /// </summary>
        /// <param name="resultName">Name of the result.</param>
        [PublishedAttribute]
        ResultTypeEnum GetResultType(string resultName);

        /// <summary>
        /// Gets all result names.
        /// </summary>
        /// <param name="resultName">Name of the result.</param>
        [PublishedAttribute]
        IEnumerable<string> GetComponentNames(string resultName);

        /// <summary>
        /// Gets a result component unit.
        /// </summary>
        /// <param name="resultName">Name of the result.</param>
        /// <param name="componentName">Name of the component.</param>
        [PublishedAttribute]
        string GetComponentUnit(string resultName, string componentName);

        /// <summary>
        /// Gets a result value for the current step.
        /// </summary>
        /// <param name="resultName">Name of the result.</param>
        /// <param name="collector">Result collector, the output variable.</param>
        [PublishedAttribute]
        void GetValues(string resultName, IResultCollector collector);
    }
}
