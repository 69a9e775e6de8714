namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using Melmedex.Core.Commands;

    /// <summary>
    /// The PropertiesChanged class supports a pattern for firing events cases where a bunch of properties 
    /// may change at the same time. Events such as DataModified, PropertyChanged, or ItemModified typically data 
    /// with them a property name and value. It allows the sender to indicate that a number of properties on the object 
    /// changed in a compact way, i.e., through a specialised event argument. Semantically, it implies that any property
    /// on the object may have changed, and the event consumers are supposed to query these properties as needed.
    /// <para>How to use:
    /// - derive from this class
    /// - initiate a snapshot of the values of the interesting properties with a call to StorePropertiesSnapshot()
    /// - call FireEventIfPropertiesChanged() when you think it’s an appropriate time to fire the event. This may be 
    /// done in a get-property, or some other appropriate way. The check does the minimal job required only to conclude 
    /// that there is a difference or not. If it concludes that there is a difference, the event is fired with a 
    /// dictionary containing which properties exactly have changed and their new values. 
    /// </para>
    /// <para>Please note two points:
    /// - This pattern works only for a certain kind of usage; it may or may not fit the need.
    /// - A concrete class should have several entry points used to easily present and compute the properties from which
    /// the snapshot stats is created. This is a key point with this event sending pattern. Don’t try to fire the event 
    /// in a glance of an eye, for every move made. Instead, do it at logical points in the application. This also makes 
    /// your implementation more efficient since the property computation is only done as often as needed.
    /// </para>
    /// </summary>
    /// <typeparam name="T">The type owning the snapshot with which to compare the changes in the properties.</typeparam>
    public class PropertiesChanged<T>
    {
        /// <summary>
        /// Gets or sets the object for which this Properties snapshot is taken.
        /// </summary>
        protected T PropertiesOwner { get; set; }

        /// <summary>
        /// Stores the current values of all interesting properties.
        /// </summary>
        public void StorePropertiesSnapshot()
        {
            // typeof(T) is reflected, but values are read from this instance. T must therefore be
            // this object's own type or one of its bases, which is why derived classes pass
            // themselves as T.
            Type t = typeof(T);
            // A new dictionary replaces the old snapshot. Changes not yet reported against the
            // previous snapshot are dropped.
            _savedProps = new Dictionary<string, object>();

            // GetProperties returns public instance and static properties. Every readable bool,
            // int or string property among them takes part, so its getter runs here.
            PropertyInfo[] pis = t.GetProperties();

            foreach (PropertyInfo pi in pis)
            {
                if (CanProcessProperty(pi))
                {
                    // Reading the value invokes the getter. Getters with side effects, such as
                    // triggering a refresh, run at this point.
                    _savedProps.Add(pi.Name, pi.GetValue(this, null));
                }
            }
        }

        private Dictionary<string, object> _savedProps;

        /// <summary>
        /// Occurs when the properties are considered to have changed.
        /// </summary>
        public event PropertiesHaveChangedHandler PropertiesHaveChanged;
    
        /// <summary>
        /// A helpful method returning a printable summary of all properties.
        /// </summary>
        /// <returns>A string containing the name and value of all properties.</returns>
        public override string ToString()
        {
            StringWriter sw = new StringWriter();

            Type t = typeof(T);
            PropertyInfo[] pis = t.GetProperties();

            foreach (PropertyInfo pi in pis)
            {
                if (CanProcessProperty(pi))
                {
                    // Each getter runs here as well, so the same side effects apply to producing
                    // this summary.
                    sw.WriteLine("@@   " + pi.Name + " = " + pi.GetValue(this, null));
                }
            }

            return sw.ToString();
        }

        /// <summary>
        /// Compare with the last snapshot of the properties and return the changed properties.
        /// </summary>
        /// <param name="changedProps">A dictionary of the properties that have changed. 
        /// The key is the property name, the value is the new value.</param>
        /// <param name="context">The context of the current operation.</param>
        /// <returns><see langword="True"/> if some properties were found to have changed; <see langword="false"/> otherwise.</returns>
        public bool NewProperties(IQueryContext context, out Dictionary<string, object> changedProps)
        {
            // The context is not used. Like FireEventIfPropertiesChanged, this call also advances
            // the snapshot to the new values.
            changedProps = new Dictionary<string, object>();

            CompareProperties(changedProps);

            return changedProps.Count > 0;
        }

        /// <summary>
        /// Compare with the last snapshot of the properties and fire <see cref="PropertiesHaveChanged"/> event if needed.
        /// </summary>
        /// <param name="context">The context of the current operation.</param>
        public void FireEventIfPropertiesChanged(IQueryContext context)
        {
            // With no subscribers no comparison is made, so the snapshot keeps its old values. A
            // later call after subscribing reports every difference since the snapshot was stored.
            if (PropertiesHaveChanged != null)
            {
                Dictionary<string, object> changedProps = new Dictionary<string, object>();
                CompareProperties(changedProps);
                if (changedProps.Count > 0)
                {
                    PropertiesHaveChanged(this, new PropertiesChangedEventArgs(context, changedProps));
                }
            }
        }

        /// <summary>
        /// Compare the stored properties with the current ones and put the changed onase in a dictionary.
        /// </summary>
        /// <param name="changedProps">The dictionary populated with the properties that have changed 
        /// and their new value. </param>
        private void CompareProperties(Dictionary<string, object> changedProps)
        {
            Type t = typeof(T);

            // StorePropertiesSnapshot must have been called first, otherwise _savedProps is null
            // and this loop throws.
            foreach (KeyValuePair<string, object> pair in _savedProps)
            {
                // The snapshot keys come from typeof(T), so the lookup finds the same property
                // again.
                PropertyInfo pi = t.GetProperty(pair.Key);
                object value = pi.GetValue(this, null);

                if (pi.PropertyType == typeof(bool))
                {
                    if ((bool)value != (bool)pair.Value)
                    {
                        changedProps.Add(pair.Key, value);
                    }
                } 
                else if (pi.PropertyType == typeof(int))
                {
                    if ((int)value != (int)pair.Value)
                    {
                        changedProps.Add(pair.Key, value);
                    }
                }
                else if (pi.PropertyType == typeof(string))
                {
                    // String comparison with != is by value, so equal text held in different
                    // instances does not count as a change.
                    if ((string)value != (string)pair.Value)
                    {
                        changedProps.Add(pair.Key, value);
                    }
                }
            }

            // The snapshot is updated after the loop because changing _savedProps while it is
            // being enumerated would throw. Each change is reported once, and then becomes the new
            // baseline.
            foreach (KeyValuePair<string, object> pair in changedProps)
            {
                _savedProps[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Determine if a property can be processed (or not).
        /// </summary>
        /// <param name="pi">The property to check.</param>
        /// <returns><see langword="True"/> if the property can be processed; <see langword="false"/> otherwise.</returns>
        private static bool CanProcessProperty(PropertyInfo pi)
        {
            // Only these three types are compared in CompareProperties. A property of any other
            // type would be stored but never reported.
            return 
                pi.CanRead &&
                (
                    pi.PropertyType == typeof(bool) ||
                    pi.PropertyType == typeof(int) ||
                    pi.PropertyType == typeof(string)
                )
            ;
        }
    }
}
