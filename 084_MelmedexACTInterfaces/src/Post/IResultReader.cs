using System.Collections.Generic;
using System;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Post
{
    /// <summary>
    /// Interface describing the result reader object.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface IResultReader : IDisposable
    {
        /// <summary>
        /// Gets or sets the layer of the element on which to get the results.
        /// A shell element is composed by several layer. Each layer holds results (like stresses, strains....).
        /// </summary>
        /// <value>The layer.</value>
        [PublishedAttribute]
        Int32 Layer {
            // Picks which layer of a layered shell the results come from.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the position of the shell element on which to get the results.
        /// Some result requires the position to be computed. This is the case for shell element (linear and parabolique),
        /// both have position Top, Bottom or Middle. By default when you get fully integrated results the average result are computed
        /// for all the position. This way average result on quadratic shell element are more accurate (from this version of Mechanical).
        /// </summary>
        /// <value>The shell position.</value>
        [PublishedAttribute]
        ShellPosition ShellPosition {
            // Middle applies only to quadratic triangle and quadrilateral shells.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether if the reader must transform the results to global. This filed must be set before calling GetData or GetResult on any results.
        /// As the result reader is computing the results for all the node or element it can be expensive to compute result for each of them.
        /// Instead the result are computed and stored in local coordinate system and then a matrix if applied to all the data for removing the 
        /// transformation. However some elements like shell requires an extra step in order to transfrom the results correctly.
        /// </summary>
        /// <value><c>true</c> if [transforms to global]; otherwise, <c>false</c>.</value>
        [PublishedAttribute]
        Boolean TransformsToGlobal {
            // Must be set before any result is read, because values are computed in local axes and
            // then rotated once for all data.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the solid stress position.
        /// </summary>
        /// <value>
        /// The solid stress position.
        /// </value>
        [PublishedAttribute]
        StressStyle LayeredSolidStressStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a list of all the available results.
        /// </summary>
        /// <value>The string list of result names.</value>
        [PublishedAttribute]
        IList<String> ResultNames {
            // Lists the names accepted by GetResult.
            get;
        }

        /// <summary>
        /// Gets an instance of the result reader related to the result name. If the result is already computed the same instance will be returned.
        /// </summary>
        /// <param name="resultName">Name of the result.</param>
        /// <param name="defaultUnitSystem">Optional parameter overriding the current unit system used for returning the result object values.</param>
        /// <returns>An instance of IResult related to the result name</returns>
        /// Available result name depends on the interface that object implements. As each species is more specialize more results (including the current ones) are available.
        /// In mechanical, each interface has a constant property for retrieving results commonly required (i.e. IResultMechanicalSpecies.ResultName_Stress).
        [PublishedAttribute]
        IResult GetResult(String resultName, Common.MechanicalUnitSystem defaultUnitSystem = null);

        /// <summary>
        /// Gets the result set counts.
        /// </summary>
        /// <value>The result set count.</value>
        [PublishedAttribute]
        Int32 ResultSetCount {
            get;
        }

        /// <summary>
        /// Gets the current result set.
        /// </summary>
        /// <value>The current result set.</value>
        /// The current result set is used all the way for getting results from GetData or an expression evaluator.
        [PublishedAttribute]
        Int32 CurrentResultSet {
            // Every later read of results uses this set, so change it before reading, not in
            // between.
            get;
            set;
        }

        /// <summary>
        /// Gets the current result time frequency.
        /// </summary>
        /// <value>The get current result time frequency.</value>
        [PublishedAttribute]
        Double CurrentTimeFreq {
            get;
            // Setting this moves the reader to the matching result set.
            set;
        }

        /// <summary>
        /// Gets the list of all the available result time frequency.
        /// </summary>
        /// <value>The list result time frequency.</value>
        [PublishedAttribute]
        IList<Double> ListTimeFreq {
            // Holds one time or frequency value for each result set.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether there is imaginary results.
        /// </summary>
        /// <value><c>true</c> if [have imaginary results]; otherwise, <c>false</c>.</value>
        [PublishedAttribute]
        Boolean HasImaginaryResults {
            get;
        }

        /// <summary>
        /// Gets if the element is degenerated.
        /// </summary>
        /// <returns>True if the element is degenerated</returns>
        Boolean IsDegeneratedElement(Int32 elementId);

        /// <summary>
        /// Gets the degenerated table of nodes
        /// </summary>
        /// <param name="elementId">The element id.</param>
        /// <returns>A list of 20 elements representing the degenerated table (element for linear element)</returns>
        Int32[] GetDegeneratedTable(Int32 elementId);

        /// <summary>
        /// Gets the degenerated corner node count.
        /// </summary>
        /// <param name="elementId">The element id.</param>
        /// <returns>The number of unique corner nodes </returns>
        Int32 GetDegeneratedCornerNodeCount(Int32 elementId);

        /// <summary>
        /// Gets the midsides nodes table values.
        /// </summary>
        /// <param name="eId">The e id.</param>
        /// <returns>The nodes table associated to eId: index -> nodal id, values -> value of the field</returns>
        Dictionary<Int32, Int32[]> GetMidsideNodesTable(Int32 eId);

    }

    /// <summary>
    /// List all result avergarring types.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public enum ResultAveragingEnum {
        /// <summary>
        /// Unaverage.
        /// </summary>
        [PublishedAttribute]
        Unaverage = 0,
        /// <summary>
        /// Average.
        /// </summary>
        [PublishedAttribute]
        Average = 1,
        /// <summary>
        /// Nodal Difference
        /// </summary>
        [PublishedAttribute]
        NodalDifference = 2,
        /// <summary>
        /// Nodal Fast Fraction
        /// </summary>
        [PublishedAttribute]
        NodalFraction = 3,
        /// <summary>
        /// Elemental Difference
        /// </summary>
        [PublishedAttribute]
        ElementalDifference = 4,
        /// <summary>
        /// Elemental Fast Fraction
        /// </summary>
        [PublishedAttribute]
        ElementalFraction = 5,
        /// <summary>
        /// Nodal Mean
        /// </summary>
        [PublishedAttribute]
        ElementalMean = 6,
        None,
        ProjectToVertices,
    };

    /// <summary>
    /// Enumeration describing the position of the result on an element.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public enum ResultLocationEnum {
        /// <summary>
        /// Result values are computed at node and are independent of the element.
        /// </summary>
        [PublishedAttribute]
        Node = 0,

        /// <summary>
        /// Result values are computed at node for each element connected to it.
        /// </summary>
        [PublishedAttribute]
        ElementNode = 1,

        /// <summary>
        /// Result values are computed at element only.
        /// </summary>
        [PublishedAttribute]
        Element = 2
    }

    /// <summary>
    /// Enumeration describing the type a result.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public enum ResultTypeEnum {

        /// <summary>
        /// Scalar result
        /// </summary>
        [PublishedAttribute]
        Scalar = 0,

        /// <summary>
        /// Vector result
        /// </summary>
        [PublishedAttribute]
        Vector = 1,

        /// <summary>
        /// Tensor result
        /// </summary>
        [PublishedAttribute]
        Tensor = 2
    }

    /// <summary>
    /// Where on a shell's thickness results are taken; the byte base keeps values 0 to 3.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public enum ShellPosition : byte {
        /// <summary>
        /// The top and bottom shell position
        /// </summary>
        [PublishedAttribute]
        TopAndBottom = 0,

        /// <summary>
        /// The top shell position
        /// </summary>
        [PublishedAttribute]
        Top = 1,

        /// <summary>
        /// The bottom shell position
        /// </summary>
        [PublishedAttribute]
        Bottom = 2,

        /// <summary>
        /// The middle shell position, only for parabolie tri and quad elements
        /// </summary>
        [PublishedAttribute]
        Middle = 3,
    }

    /// <summary>
    /// Solid stress position
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public enum StressStyle : byte
    {
        /// <summary>
        /// The top solid stress position
        /// </summary>
        [PublishedAttribute]
        Top = 0,

        /// <summary>
        /// The bottom solid stress position
        /// </summary>
        [PublishedAttribute]
        Bottom = 1,

        /// <summary>
        /// The top and bottom solid stress position
        /// </summary>
        [PublishedAttribute]
        TopAndBottom = 2,

        /// <summary>
        /// The membrane stress solid stress position
        /// </summary>
        [PublishedAttribute]
        Membrane = 3,

        /// <summary>
        /// The bending solid stress position
        /// </summary>
        [PublishedAttribute]
        Bending = 4,
    }

    /// <summary>
    /// Enumeration describing the way to defines the step.
    /// </summary>
    [PublishedAttribute]
    public enum StepDefineByEnum {
        /// <summary>
        /// By set.
        /// </summary>
        [PublishedAttribute]
        Set = 0,
        /// <summary>
        /// By Time.
        /// </summary>
        [PublishedAttribute]
        Time = 1
    }
}
