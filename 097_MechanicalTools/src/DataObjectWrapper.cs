/*
 * Wraps a host object and reads and writes its properties by name through reflection. When no
 * object is wrapped, reads give null or an empty list and writes are skipped. A read first looks
 * for a public instance property and otherwise falls back to a late-bound InvokeMember call; only
 * a missing member turns into null there. A write uses a writable property when there is one and
 * otherwise goes through InvokeMember. Name and Id are both read by name through PropertyValue.
 * Type reports the wrapper's own runtime class, not the wrapped object's class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Mechanical;

namespace MechanicalTools
{
    /// <summary>
    /// Base of the wrappers over the host's tree objects: the object's name, id, type and its
    /// properties, read and written by name on the wrapped object.
    /// </summary>
    public class DataObjectWrapper : IDataObject
    {
        protected readonly MechanicalExtensionAPI Main;
        protected readonly object InternalObject;

        public DataObjectWrapper(MechanicalExtensionAPI main, object internalObj)
        {
            Main = main;
            InternalObject = internalObj;
        }

        public virtual string Name
        {
            // Convert.ToString of a null object gives an empty string, so a missing Name reads as
            // "".
            get { return Convert.ToString(PropertyValue("Name")); }
        }

        public virtual int Id
        {
            // Convert.ToInt32 of null gives 0, so an object without an ID property reports id 0.
            get { return Convert.ToInt32(PropertyValue("ID")); }
        }

        public virtual string Type
        {
            get { return GetType().Name; }
        }

        public virtual IList<string> PropertyNames
        {
            get
            {
                if (InternalObject == null)
                    return new List<string>();
                // Indexers are left out because they cannot be read without index arguments.
                return InternalObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name).ToList();
            }
        }

        /// <summary>The wrapped object's property of that name; null when it has none.</summary>
        public virtual object PropertyValue(string name)
        {
            if (InternalObject == null)
                return null;
            PropertyInfo property = InternalObject.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null)
                return property.GetValue(InternalObject, null);
            try
            {
                // Runs only when GetProperty finds nothing. MissingMemberException becomes null,
                // and any other exception from the getter reaches the caller.
                return InternalObject.GetType().InvokeMember(name, BindingFlags.GetProperty, null, InternalObject, null);
            }
            catch (MissingMemberException)
            {
                return null;
            }
        }

        public virtual void PropertyValue(string name, object value)
        {
            if (InternalObject == null)
                return;
            PropertyInfo property = InternalObject.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            // A read-only property also falls through to InvokeMember, and any exception from that
            // call reaches the caller.
            if (property != null && property.CanWrite)
                property.SetValue(InternalObject, value, null);
            else
                InternalObject.GetType().InvokeMember(name, BindingFlags.SetProperty, null, InternalObject, new[] { value });
        }
    }
}
