using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interop;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Core.SimData
{
    /// <summary>
    /// The Solver informaton database object.
    /// </summary>
    [Serializable]
    public class SolverInformationDB : ISolverInformationDB
    {
        /// <summary>
        /// Dictionary object of SolverInformationDB
        /// </summary>
        internal SerializableDictionary<string, object> _infoDict = new SerializableDictionary<string, object>();

        /// <summary>
        /// Modified values of SolverInformationDB
        /// </summary>
        internal List<string> _modifiedInfo = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SolverInformationDB"/> class.
        /// </summary>
        public SolverInformationDB()
        {
        }

        /// <summary>
        /// Adds solver information with provided name and object value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void AddInfo(string name, object value)
        {
            // The first value added for a name is kept; later adds are silently ignored.
            if (_infoDict.ContainsKey(name))
                return;

            _infoDict.Add(name, value);
        }

        /// <summary>
        /// Adds solver information with provided name and string value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void AddInfoFromString(string name, string value)
        {
            AddInfo(name, value);
        }

        /// <summary>
        /// Adds solver information with provided name and integer value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void AddInfoFromInteger(string name, int value)
        {
            AddInfo(name, value);
        }

        /// <summary>
        /// Adds solver information with provided name and double value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void AddInfoFromDouble(string name, double value)
        {
            AddInfo(name, value);
        }

        /// <summary>
        /// Gets the solver information of provided name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public object GetInfo(string name)
        {
            // A missing name gives null instead of a KeyNotFoundException.
            if (_infoDict.ContainsKey(name))
                return _infoDict[name];

            return null;
        }

        /// <summary>
        /// Gets the solver information of give name, as a string. 
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public string GetInfoAsString(string name)
        {
            // Returns null both when the name is missing and when the stored value is not a
            // string.
            return GetInfo(name) as string;
        }

        /// <summary>
        /// Gets the solver information of give name, as a integer.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public int GetInfoAsInteger(string name)
        {
            // The unboxing cast needs a stored int: a missing name throws NullReferenceException,
            // and a stored double throws InvalidCastException.
            return (int)GetInfo(name);
        }

        /// <summary>
        /// Gets the solver information of give name, as a double..
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public double GetInfoAsDouble(string name)
        {
            // Needs a stored double exactly; a boxed int throws InvalidCastException instead of
            // widening.
            return (double)GetInfo(name);
        }

        /// <summary>
        /// Modifies the solver information of give name, to provided object.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="newValue">The new value.</param>
        public void ModifyInfo(string name, object newValue)
        {
            // Only existing names can be modified; unknown names are ignored, so the indexer
            // setter cannot create entries.
            if (!_infoDict.ContainsKey(name))
                return;

            _infoDict[name] = newValue;

            if (!_modifiedInfo.Contains(name))
                _modifiedInfo.Add(name);
        }

        /// <summary>
        /// Modifies the solver information of give name, to provided string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="newValue">The new value.</param>
        public void ModifyInfoFromString(string name, string newValue)
        {
            ModifyInfo(name, newValue);
        }

        /// <summary>
        /// Modifies the solver information of give name, to provided int.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="newValue">The new value.</param>
        public void ModifyInfoFromInteger(string name, int newValue)
        {
            ModifyInfo(name, newValue);
        }

        /// <summary>
        /// Modifies the solver information of give name, to provided double.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="newValue">The new value.</param>
        public void ModifyInfoFromDouble(string name, double newValue)
        {
            ModifyInfo(name, newValue);
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Object"/> with the specified name.
        /// </summary>
        /// <value>
        /// The <see cref="System.Object"/>.</value>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public object this[string name]
        {
            get { return GetInfo(name); }
            set { ModifyInfo(name, value); }
        }

    }
}
