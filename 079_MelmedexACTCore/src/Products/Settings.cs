using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.UserObject;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.ACT.Core.Products
{
    /// <summary>
    /// Base for launch options shown as nested property groups; public properties marked
    /// SimProperty are leaf values and those marked SimPropertyGroup hold sub-settings.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Name of the settings
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Caption of the settings
        /// </summary>
        public string Caption { get; private set; }

		/// <summary>
		/// Cache the visibility of the property. 
		/// </summary>
		private Dictionary<string, bool> _propertyVisibility = new Dictionary<string, bool>();
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="caption"></param>
        public Settings(string name, string caption)
        {
            Name = name;
            Caption = caption;
        }

        /// <summary>
        /// Apply the given settings to this settings.
        /// It is supposed that the given settings is the same type as this one.
        /// </summary>
        /// <param name="settings"></param>
        public void Apply(Settings settings)
        {
            // first assign value to the settings under this.
            foreach (PropertyInfo pi in this.GetType().GetProperties().Where(p => p.HasAttribute<SimPropertyAttribute>()))
            {
                // Properties are matched by name only, so a property missing on the source keeps
                // its current value.
                PropertyInfo setPI = settings.GetType().GetProperty(pi.Name);
                if (setPI != null)
                {
                    pi.SetValue(this, setPI.GetValue(settings, null), null);
                }
            }
            // second recursively assign values of the sub-settings inside this
            foreach (PropertyInfo pi in GetType().GetProperties().Where(p => p.HasAttribute<SimPropertyGroupAttribute>()))
            {
                PropertyInfo settingPI = settings.GetType().GetProperty(pi.Name);
                if (settingPI != null)
                {
                    var piValue = pi.GetValue(this, null);
                    var settingPIValue = settingPI.GetValue(settings, null);

                    // Sub-settings are applied in place rather than replaced, so the group objects
                    // of this instance are kept.
                    if (piValue is Settings && settingPIValue is Settings)
                    {
                        (piValue as Settings).Apply(settingPIValue as Settings);
                    }
                }
            }
        }

        /// <summary>
        /// Ids start at 1 because each property and group increments the counter before taking it.
        /// </summary>
        public void GetAllProperties(ISimPropertyGroup group)
        {
            int id = 0;
            GetAllProperties(group, ref id);
        }

        /// <summary>
        /// The id counter is shared by reference so ids stay unique across the whole nested tree,
        /// numbered depth-first.
        /// </summary>
        public void GetAllProperties(ISimPropertyGroup group, ref int id)
        {
            foreach (PropertyInfo p in GetType().GetProperties().Where(p => p.HasAttribute<SimPropertyAttribute>()))
            {
                SimPropertyAttribute attr = p.GetSingleAttribute<SimPropertyAttribute>();

                var propList = new PropertyInfoWrapper(this, p, ++id, group);
                // The first call records the attribute's default visibility; later calls reuse the
                // cached value, so changes made with SetPropertyVisibility survive rebuilding the
                // tree.
                if (!_propertyVisibility.ContainsKey(propList.Name))
                {
                    _propertyVisibility.Add(propList.Name, attr.Visible);
                }
                else
                {
                    propList.Visible = _propertyVisibility[propList.Name];
                }
                // The handler captures this instance and the group, so a change only refreshes
                // visibility of siblings in the same group, not in nested groups.
                propList.ValueChanged += (p_, args)=>
                {

                    OnPropertyChanged((p_ as ISimProperty).Name);

					// The OnPropertyChanged method can change the visibility of some settings.
					// So update the status of the properties.
					foreach (var prop_ in group.Properties)
					{
						// Entries without a cached visibility keep whatever Visible they already
						// have.
						if(_propertyVisibility.ContainsKey(prop_.Name))
						{
							prop_.Visible = _propertyVisibility[prop_.Name];
						}
					}
				};
                group.Properties.Add(propList);
            }

            foreach (PropertyInfo p in GetType().GetProperties().Where(p => p.HasAttribute<SimPropertyGroupAttribute>()))
            {
                SimPropertyGroupAttribute attr = p.GetSingleAttribute<SimPropertyGroupAttribute>();
                var groupList = new PropertyGroupCaptionWrapper(++id, attr.Name, group);
                groupList.Caption = attr.Caption;
                // Group visibility is cached under the group name, the same key
                // SetPropertyVisibility uses to show or hide a whole group.
                if (!_propertyVisibility.ContainsKey(groupList.Name))
                {
                    _propertyVisibility.Add(groupList.Name, attr.Visible);
                }
                groupList.Visible = _propertyVisibility[groupList.Name];
                // recursively process the sub-settings
                var value = p.GetValue(this, null);
                // A null or non-Settings value still adds the group, just with no children.
                if (value is Settings)
                {
                    (value as Settings).GetAllProperties(groupList, ref id);
                }
                group.Properties.Add(groupList);
            }
        }

        /// <summary>
        /// This function will be called when a property value changes.
        /// </summary>
        /// <param name="name">name of the property</param>
        public virtual void OnPropertyChanged(string name)
        {       
        }
		
		/// <summary>
		/// Set the visibility of a property
		/// </summary>
		/// <param name="name"></param>
		/// <param name="v"></param>
		public void SetPropertyVisibility(string name, bool v)
		{
			// Takes effect on the next visibility refresh or rebuild; an unknown name simply adds
			// a new cache entry.
			_propertyVisibility[name] = v;
		}
    }
}
