/*
 * Exposes Mechanical analysis settings as values looked up by property name. The constructor casts
 * the given object and fills a name-to-property map once, and the string indexer then reads or
 * writes the Value of the mapped property. When the settings object has an analysis settings
 * add-in, the add-in's properties are keyed by DisplayName. Only when there is no add-in are the
 * settings object's own properties used, keyed by Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.WBPropertyBrowsing;

namespace MechanicalTools
{
    /// <summary>
    /// Wrapper Class for exposing internal Mechanical analysis settings
    /// </summary>
    public class AnalysisSettingsWrapper
    {
        /// <summary>
        /// Keys are property names, and a duplicate gets its zero-based position as a suffix: a
        /// second "Time" at position 3 is stored as "Time_3".
        /// </summary>
        readonly Dictionary<string, IMelvirenProperty> _propByName = new Dictionary<string, IMelvirenProperty>();

        private readonly IDSAnalysisSettings _settingsObj;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="internalObj"></param>
        public AnalysisSettingsWrapper(object internalObj)
        {
            _settingsObj = internalObj as IDSAnalysisSettings;
            InitProperties();
        }

        /// <summary>
        /// Initializes internal structures and collections
        /// </summary>
        public void InitProperties()
        {
            if (_settingsObj != null)
            {
                var settingsAddIn = _settingsObj.GetAnalysisSettingsAddIn();
                if (settingsAddIn != null)
                {
                    var addInProvProps = settingsAddIn as IMelvirenProvideProperties;
                    if (addInProvProps != null)
                    {
                        IMelvirenPropertyColl propsColl = addInProvProps.GetProperties();
                        // The property collection is indexed from 1, hence j + 1 for the
                        // zero-based counter j.
                        for (uint i = propsColl.Count, j = 0; j < i; j++)
                        {
                            // A property that throws while being read or added is skipped, and the
                            // rest still go into the map.
                            try
                            {
                                if (!_propByName.ContainsKey(propsColl[j + 1].DisplayName))
                                    _propByName.Add(propsColl[j + 1].DisplayName, propsColl[j + 1]);
                                else
                                    _propByName.Add(string.Format("{0}_{1}", propsColl[j + 1].DisplayName, j), propsColl[j + 1]);
                            }
                            catch { }
                        }
                        // Returns after the add-in properties, so the settings object's own
                        // properties are not added as well, even when the add-in provides none.
                        return;
                    }
                }
                else
                {
                    // Otherwise try to the get the underlying settings
                    var settingsProvProps = _settingsObj as IMelvirenProvideProperties;
                    // This branch runs only when GetAnalysisSettingsAddIn returned null.
                    if (settingsProvProps != null)
                    {
                        IMelvirenPropertyColl propsColl = settingsProvProps.GetProperties();
                        for (uint i = propsColl.Count, j = 0; j < i; j++)
                        {
                            if (!_propByName.ContainsKey(propsColl[j + 1].Name))
                                _propByName.Add(propsColl[j + 1].Name, propsColl[j + 1]);
                            else
                                _propByName.Add(string.Format("{0}_{1}", propsColl[j + 1].Name, j), propsColl[j + 1]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// make available internal object
        /// </summary>
        public object InternalObject
        {
            get { return _settingsObj; }
        }

        /// <summary>
        /// index property
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object this[string key]
        { 
            get
            {
                // Unknown keys read as null, and setting an unknown key is ignored.
                if (_propByName.ContainsKey(key))
                    return _propByName[key].Value;
                return null;
            }
            set
                {
                    if (_propByName.ContainsKey(key))
                        _propByName[key].Value = value;
                }
        }

        /// <summary>
        /// Collection of available properties
        /// </summary>
        public IList<string> PropertyNames
        {
            // Returns a copy of the keys, including any suffixed duplicate names.
            get { return _propByName.Keys.ToList(); }
        }
    }

}
