using System.Collections.Generic;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Post
{
    /// <summary>
    /// Result output object.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface IResultCollector
    {
        /// <summary>
        /// Gets the result values for the current step, the result location and the components.
        /// </summary>
        double[] Values
        {
            // Laid out flat: each id's block starts at its entry in Indices and runs for its entry
            // in Lengths.
            get;
        }

        /// <summary>
        /// Gets a list of ids related to the values. The ids are node ids or element ids specified by the result location.
        /// </summary>
        [PublishedAttribute]
        int[] Ids
        {
            // Node ids or element ids, depending on the result location; entry i matches
            // Indices[i] and Lengths[i].
            get;
        }

        /// <summary>
        /// Gets the start value positions for all the values related to each ids.
        /// </summary>
        [PublishedAttribute]
        int[] Indices
        {
            // For example, with Lengths {3, 3}, Indices is {0, 3}, so the second id's values start
            // at position 3 of Values.
            get;
        }

        /// <summary>
        /// Gets a list of value length by id.
        /// </summary>
        [PublishedAttribute]
        int[] Lengths
        {
            // Normally ComponentCount per id; an ElementNode location holds one block per node of
            // the element.
            get;
        }

        /// <summary>
        /// True, if the values needs to be interpreted as complex numbers.
        /// </summary>
        [PublishedAttribute]
        bool HasImaginary
        {
            // When true, each value has an imaginary part, supplied through SetImaginaryValues.
            get;
        }

        /// <summary>
        /// Checks if the specified ID is present in <see cref="Ids"/>.
        /// </summary>
        /// <param name="id">The identifier.</param>
        [PublishedAttribute]
        bool ContainsId(int id);

        /// <summary>
        /// Gets the number of components for all ids.
        /// </summary>
        [PublishedAttribute]
        int ComponentCount
        {
            // The same count applies to every id, for example 3 for a vector result and 6 for a
            // symmetric tensor.
            get;
        }

        /// <summary>
        /// Gets the length corresponding to the <see cref="Values"/> field for the specified id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>the related field's length</returns>
        int FieldCountForId(int id);

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="values">The values.</param>
        [PublishedAttribute]
        void SetAllValues(IEnumerable<double> values);

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="values">The values.</param>
        [PublishedAttribute]
        void SetAllValues(double[] values);

        /// <summary>
        /// Sets the value for the specified id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="values">The values.</param>
        [PublishedAttribute]
        void SetValues(int id, IEnumerable<double> values);

        /// <summary>
        /// Sets the value for the specified id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="values">The values.</param>
        [PublishedAttribute]
        void SetValues(int id, double[] values);

        /// <summary>
        /// Sets the imaginary values for the specified id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="values">The values.</param>
        [PublishedAttribute]
        void SetImaginaryValues(int id, IEnumerable<double> values);

        /// <summary>
        /// Sets the imaginary values for the specified id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="values">The values.</param>
        [PublishedAttribute]
        void SetImaginaryValues(int id, double[] values);

        /// <summary>
        /// Resets the result fields.
        /// </summary>
        void Reset();
    }
}
