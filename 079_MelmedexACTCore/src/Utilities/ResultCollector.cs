using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.Core.Locale;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Core.Utilities
{
    /// <summary>
    /// Stores every id's values in one flat array: id i owns Lengths[i] slots starting at
    /// Indices[i], and when HasImaginary is set the imaginary parts sit in the second half at the
    /// same relative position.
    /// </summary>
    public class ResultCollector : IResultCollector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultCollector"/> class.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <param name="fieldCounts">The field counts.</param>
        /// <param name="componentCount">The component count.</param>
        /// <param name="hasImaginary">if set to <c>true</c> [contains imaginary values].</param>
        public ResultCollector(int[] ids, IList<int> fieldCounts, int componentCount, bool hasImaginary)
            : this(ids, componentCount, hasImaginary)
        {
            var index = 0;
            for (var i = 0; i < ids.Length; i++)
            {
                // A duplicate id overwrites its map entry, so only its last position can be
                // reached through id lookups.
                _idToIndice[ids[i]] = i;
                Indices[i] = index;
                // Each id gets componentCount * fieldCounts[i] slots; for example 3 components and
                // field counts {2, 1} give offsets {0, 6} and lengths {6, 3}.
                var length = ComponentCount * fieldCounts[i];
                Lengths[i] = length;
                index += length;
            }
            // The size doubles for imaginary storage, and ImaginaryOffset relies on this even
            // split.
            Values = new double[index * (HasImaginary ? 2 : 1)];

            // Fills every slot with double.MaxValue so unset entries can be told apart from
            // written zeros.
            Reset();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultCollector"/> class.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <param name="fieldCount">The field count.</param>
        /// <param name="componentCount">The component count.</param>
        /// <param name="hasImaginary">if set to <c>true</c> [contains imaginary values].</param>
        public ResultCollector(int[] ids, int fieldCount, int componentCount, bool hasImaginary)
            : this(ids, componentCount, hasImaginary)
        {
            var index = 0;
            for (var i = 0; i < ids.Length; i++)
            {
                _idToIndice[ids[i]] = i;
                Indices[i] = index;
                var length = ComponentCount * fieldCount;
                Lengths[i] = length;
                index += length;
            }
            Values = new double[index * (HasImaginary ? 2 : 1)];

            Reset();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultCollector"/> class.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <param name="componentCount">The component count.</param>
        /// <param name="hasImaginary">if set to <c>true</c> [has imaginary values].</param>
        private ResultCollector(int[] ids, int componentCount, bool hasImaginary)
        {
            Ids = ids;
            ComponentCount = componentCount;
            HasImaginary = hasImaginary;
            _idToIndice = new Dictionary<int, int>(Ids.Length);
            Indices = new int[Ids.Length];
            Lengths = new int[Ids.Length];
        }

        private int ImaginaryOffset
        {
            // Half the array length, valid only while Values keeps the doubled layout built by the
            // constructors.
            get{ return HasImaginary ? (Values.Length/2) : 0; }
        }

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>The values.</value>
        public double[] Values { get; private set; }

        /// <summary>
        /// Gets or sets the ids.
        /// </summary>
        /// <value>The ids.</value>
        [Published]
        public int[] Ids { get; private set; }


        /// <summary>
        /// Gets or sets the indices.
        /// </summary>
        /// <value>The indices.</value>
        [Published]
        public int[] Indices { get; private set; }


        /// <summary>
        /// Gets or sets the lengths.
        /// </summary>
        /// <value>The lengths.</value>
        [Published]
        public int[] Lengths { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has imaginary.
        /// </summary>
        /// <value><c>true</c> if this instance has imaginary; otherwise, <c>false</c>.</value>
        [Published]
        public bool HasImaginary { get; private set; }

        /// <summary>
        /// Determines whether this instance contains the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns><c>true</c> if the specified id contains id; otherwise, <c>false</c>.</returns>
        [Published]
        public bool ContainsId(int id)
        {
            return _idToIndice.ContainsKey(id);
        }

        /// <summary>
        /// Gets or sets the component count.
        /// </summary>
        /// <value>The component count.</value>
        [Published]
        public int ComponentCount { get; private set; }

        /// <summary>
        /// Maps each id to its indice.
        /// </summary>
        private IDictionary<int, int> _idToIndice;

        public int FieldCountForId(int id)
        {
            // Returns the slot count for the id (components times fields) and throws
            // KeyNotFoundException for an unknown id.
            return Lengths[_idToIndice[id]];
        }

        /// <summary>
        /// Sets the values.
        /// </summary>
        /// <param name="values">The values.</param>
        [Published]
        public void SetAllValues(IEnumerable<double> values)
        {
            // Writes sequentially from the start, ignoring id layout; surplus input is dropped and
            // short input leaves the remaining slots untouched.
            var index = 0;
            foreach (var value in values)
            {
                var val = (double) value;
                if (index >= Values.Length)
                {
                    break;
                }
                Values[index] = val;
                index++;
            }
        }


        /// <summary>
        /// Sets the values.
        /// </summary>
        /// <param name="values">The values.</param>
        [Published]
        public void SetAllValues(double[] values)
        {
            // Replaces the whole array and redistributes its real part evenly across ids; integer division
            // drops any remainder, for example 10 values over 3 ids give lengths of 3 with one
            // trailing value unused.
            Values = new double[values.Length];
            Array.Copy(values, 0, Values, 0, Values.Length);

            var numberOfItems = Ids.Length;
            var length = values.Length / (HasImaginary ? 2 : 1);
            var numberOfComponents = length / numberOfItems;
            var counter = 0;
            for (var i = 0; i < Ids.Length; i++)
            {
                Indices[i] = counter;
                Lengths[i] = numberOfComponents;
                counter += numberOfComponents;
            }
        }

        /// <summary>
        /// Sets the values.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="values">The values.</param>
        [Published]
        public void SetValues(int id, IEnumerable<double> values)
        {
            int volumeIndex;
            // Unknown ids are ignored silently.
            if (!_idToIndice.TryGetValue(id, out volumeIndex))
                return;

            var index = Indices[volumeIndex];
            var length = Lengths[volumeIndex];

            var valueCounter = 0;
            foreach (var value in values)
            {
                var val = (double) value;
                if (valueCounter >= length) break;
                Values[index + valueCounter] = val;
                valueCounter++;
            }
        }

        /// <summary>
        /// Sets the values.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="values">The values.</param>
        [Published]
        public void SetValues(int id, double[] values)
        {
            int volumeIndex;
            if (!_idToIndice.TryGetValue(id, out volumeIndex))
                return;

            var index = Indices[volumeIndex];
            var length = Lengths[volumeIndex];

            // Too few values is logged and nothing is written; extra values beyond the id's length
            // are ignored.
            if (values.Length < length)
            {
                Log.WriteWarning(
                    Message.Format("The number of values provided:{0} does not match with the number of values expected: {1}.",values.Length, length),
                    LogMessageVisibility.Always);
                return;
            }

            for (var i = 0; i < length; i++)
            {
                Values[index + i] = values[i];
            }

        }

        /// <summary>
        /// Sets the imaginary values.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="values">The imaginary values.</param>
        [Published]
        public void SetImaginaryValues(int id, IEnumerable<double> values)
        {
            int volumeIndex;
		    // Without imaginary storage, or for an unknown id, the call does nothing.
		    if (!HasImaginary || !_idToIndice.TryGetValue(id, out volumeIndex))
                return;

            var index = Indices[volumeIndex] + ImaginaryOffset;
            var length = Lengths[volumeIndex];

            var valueCounter = 0;
            foreach (var value in values)
            {
                var val = (double)value;
                if (valueCounter >= length) break;
                Values[index + valueCounter] = val;
                valueCounter++;
            }
        }

        /// <summary>
        /// Sets the imaginary values.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="values">The imaginary values.</param>
        [Published]
        public void SetImaginaryValues(int id, double[] values)
        {
            int volumeIndex;
		    if (!HasImaginary || !_idToIndice.TryGetValue(id, out volumeIndex))
                return;

            var index = Indices[volumeIndex] + ImaginaryOffset;
            var length = Lengths[volumeIndex];

            if (values.Length < length)
            {
                Log.WriteWarning(
                    Message.Format("The number of values provided:{0} does not match with the number of values expected: {1}.", values.Length, length),
                    LogMessageVisibility.Always);
                return;
            }
            for (var i = 0; i < length; i++)
            {
                Values[index + i] = values[i];
            }
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            for (var i = 0; i < Values.Length; i++)
            {
                Values[i] = double.MaxValue;
            }
        }

        /// <summary>
        /// Sets the ids.
        /// </summary>
        /// <param name="ids">The ids.</param>
        [Published]
        public void SetAllIds(List<int> ids)
        {
            // Ids and the map are rebuilt, while Values is only zeroed and keeps its size, and the
            // new Indices and Lengths stay zero until SetAllValues redistributes them.
            Array.Clear(Ids, 0, Ids.Length);
            Array.Clear(Indices, 0, Indices.Length);
            Array.Clear(Lengths, 0, Lengths.Length);
            Array.Clear(Values, 0, Values.Length);
            _idToIndice.Clear();

            Ids = ids.ToArray();
            _idToIndice = new Dictionary<int, int>(Ids.Length);
            Indices = new int[Ids.Length];
            Lengths = new int[Ids.Length];
            for (var i = 0; i < Ids.Length; i++)
            {
                _idToIndice[ids[i]] = i;
            }
        }
    }
}
