using System;
using System.Collections.Generic;

using Melmedex.EngineeringData.DataResponder.Interfaces;
using System.Reflection;


namespace Melmedex.EngineeringData.DataResponder
{
    /// <summary>
    /// Defines an internal structure that aggregates all the relevant information
    /// required to execute a IPropertyDataResponder.
    /// </summary>
    internal class DataResponderMetaData
    {
        // Holds the assembly full name which holds the type
        internal readonly string AssemblyFullName;

        // Holds the type reference of the responder
        internal readonly Type DataResponderType;

        // Holds the type name for which the type is applicable 
        internal readonly String DataTypeName;

        // Holds the dictionary of qualifier names and qualifier values for which applicable.  If the qualifier value is 
        // null it is applicable for any value.
        internal readonly Dictionary<String, String> DataTypeQualifierColl;


        /// <summary>
        /// Initializes a new instance of the DataResponderMetaData class. This exposes a couple of properties exposing the available
        /// meta data.
        /// </summary>
        /// <param name="assemblyFullName">The full name of the assembly holding the responder type.</param>
        /// <param name="dataResponderType">The type of the responder.</param>
        /// <param name="dataTypeName">The data type name the responder applies to.</param>
        /// <param name="qualifierColl">The qualifier names and values the responder applies to.</param>
        internal DataResponderMetaData(
			String assemblyFullName,
            Type dataResponderType, 
            String dataTypeName, 
            Dictionary<String,String> qualifierColl)
        {
			this.AssemblyFullName       = assemblyFullName;
            this.DataResponderType      = dataResponderType;
            this.DataTypeName           = dataTypeName;
            this.DataTypeQualifierColl  = qualifierColl;
        }

        /// <summary>
        /// Builds a new responder through its public parameterless constructor; any failure,
        /// including a missing constructor or a throwing one, yields null.
        /// </summary>
        internal IPropertyDataResponder CreateInstance()
        {
            try
            {
                // A null member name with CreateInstance binds to the constructor, and the null
                // argument array selects the parameterless overload.
                Object obj = DataResponderType.InvokeMember
                    (
                        null,
                        BindingFlags.DeclaredOnly |
                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.CreateInstance, 
                        null, 
                        null, 
                        null
                    );

                // A type that does not implement IPropertyDataResponder also yields null here
                // rather than an exception.
                return (obj as IPropertyDataResponder);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
