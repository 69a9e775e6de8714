using System;
using System.Collections.Generic;

using System.IO;
using System.Reflection;

using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

using Melmedex.EngineeringData.DataResponder.Attributes;
using Melmedex.EngineeringData.DataResponder.Interfaces;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.DataResponder
{
    public static class DataResponseController
    {

        /// <summary>
        /// A boolean indicating whether the collection of responders has been initialized
        /// </summary>
        static bool _initialized = false;


        /// <summary>
        /// A collection of responder meta data keyed by the data type name the responders
        /// can respond to.
        /// </summary>
        static Dictionary<String, List<DataResponderMetaData>> _responderColl = new Dictionary<String, List<DataResponderMetaData>>();

        /// <summary>
        /// Appends without checking for duplicates, so registering the same responder twice makes
        /// it run twice.
        /// </summary>
        internal static void AddDataResponder(String dataTypeName, DataResponderMetaData dataResponderMetaData)
        {

            if (!_responderColl.ContainsKey(dataTypeName))
            {
                _responderColl[dataTypeName] = new List<DataResponderMetaData>();
            }

            _responderColl[dataTypeName].Add(dataResponderMetaData);
        }

        /// <summary>
        /// Collects the property data responders found in the given assemblies and adds them
        /// to the local collection.
        /// </summary>
        /// <param name="dataResponderAssemblyColl">The assemblies to inspect.</param>
        public static void CollectPropertyDataProviders(List<Assembly> dataResponderAssemblyColl)
        {

            // Lets go and inspect each Type in each Assembly    
            foreach (Assembly assembly in dataResponderAssemblyColl)
            {
                Type[] types = null;

                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types;
                }

                if (types == null)
                {
                    continue;
                }

                // Lets go inspect each type and see whether it implements the IPropertyDataResponder interface
                foreach (Type type in types)
                {
                    // Matches the interface by its full name, so a responder built against a
                    // different copy of the interface still qualifies.
                    if (type == null || type.GetInterface(typeof(IPropertyDataResponder).ToString()) == null)
                    {
                        continue;
                    }

                    object[] dataAttributes = type.GetCustomAttributes(typeof(SupportedDataAttribute), false);
                    if (dataAttributes.Length == 0)
                    {
                        continue;
                    }

                    SupportedDataAttribute  dataAttribute = dataAttributes[0] as SupportedDataAttribute;

                    if (String.IsNullOrEmpty(dataAttribute.DataName))
                    {
                        // One bad responder aborts the whole collection pass, leaving earlier
                        // responders registered and later ones not.
                        throw new Exception("Invalid DataType on SupportedDataAttribute for Type : " + type.ToString());
                    }

                    // Lets go looking for a possible attribute that defines additional qualifiers
                    object[]                qualifierAttributes             = type.GetCustomAttributes(typeof(SupportedQualifierAttribute), false);
                    Dictionary<String,String>  dataTypeQualifierColl           = new Dictionary<String, String>();
                    if (qualifierAttributes.Length > 0)
                    {
                        foreach (object qualifierAttribute in qualifierAttributes)
                        {
                            SupportedQualifierAttribute supportedQualifierAttribute = qualifierAttribute as SupportedQualifierAttribute;

                            // We cannot add the item with a null or empty qualifier name
                            if (String.IsNullOrEmpty(supportedQualifierAttribute.QualifierName))
                            {
                                continue;
                            }

                            // When a qualifier name is declared more than once, the last attribute
                            // read wins.
                            if (dataTypeQualifierColl.ContainsKey(supportedQualifierAttribute.QualifierName))
                            {
                                dataTypeQualifierColl[supportedQualifierAttribute.QualifierName] = supportedQualifierAttribute.QualifierValue;
                            }
                            else
                            {
                                dataTypeQualifierColl.Add(supportedQualifierAttribute.QualifierName, supportedQualifierAttribute.QualifierValue);
                            }
                        }
                    }

                    // Lets create the DataResponder MetaData and add it to the stored collection
					DataResponderMetaData dataResponderMetaData = new DataResponderMetaData(assembly.FullName, type, dataAttribute.DataName, dataTypeQualifierColl);
                    AddDataResponder(dataAttribute.DataName, dataResponderMetaData);
                }
            }
        }  



        /// <summary>
        /// Returns true only once some responder assembly was found; otherwise every call rescans
        /// the folder.
        /// </summary>
        internal static bool Initialize()
        {
            // Check whether or not we should do any work.  We should only initialize once
            if (_initialized)
            {
                return _initialized;
            }


            // Go look at the file system and get all the assemblies
            String  binaryLocation  = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            if (String.IsNullOrEmpty(binaryLocation) || !Directory.Exists(binaryLocation))
            {

                throw new Exception("The Engineering Data Bin directory is missing");
            }

            DirectoryInfo       assmLocDirInfo      = new DirectoryInfo(binaryLocation);

            List<String>        ignoreDataResponderList = new List<String>();
            // Skips files whose names contain this text, apart from the listed exception.
            ignoreDataResponderList.Add("EngineeringData");

            List<String>        ignoreExceptionList = new List<String>();
            ignoreExceptionList.Add("Melviren.EngineeringData.MAPDLDataResponder.dll");


            // Unlike FilterAssemblies, CollectAssemblies gives no dedup, so a file loaded twice is
            // parsed twice.
            List<Assembly>      loadedAssemblyColl  = AssemblyMgr.CollectAssemblies(assmLocDirInfo, ignoreDataResponderList, ignoreExceptionList);

            // Lets sort out the assemblies which are not relevant for us to parse
            List<String>        requiredInterfaceList = new List<String>();
            requiredInterfaceList.Add("IPropertyDataResponder");
            loadedAssemblyColl = AssemblyMgr.FilterAssemblies(loadedAssemblyColl, requiredInterfaceList);

            // If there is no assemblies which are at the right location nothing
            // to do here
            if (loadedAssemblyColl.Count == 0)
            {
                return _initialized;
            }

            CollectPropertyDataProviders(loadedAssemblyColl);
            _initialized = true;

            return _initialized;
        }
        
        public static void ExecutePropertyData(IFullContext cmdContext, DataReference drPropertyData, Boolean fromResume)
        {
            IMaterialPropertyData matPropData = cmdContext.Project.TryBind <IMaterialPropertyData>(drPropertyData);
            if (matPropData == null)
            {
                return;
            }

            // Make sure the collection of responders is initialized
            if (!DataResponseController.Initialize())
            {
                return;
            }

            // First we need to make sure there exists a type of data which matches what we were passed
            if (_responderColl.ContainsKey(matPropData.TypeName))
            {
                // So the type exists. Lets go and see if there are any items in the collection of responder which pertains to it
                foreach (DataResponderMetaData dataResponderMetaData in _responderColl[matPropData.TypeName])
                {
                    // We will have to go look at the qualifiers to make sure they match.  If they match then
                    // lets run this particular responder
                    bool areQualifiersValid = true;

                    foreach (KeyValuePair<String, String> dataTypeQualifier in dataResponderMetaData.DataTypeQualifierColl)
                    {
                        IQualifier qualifier = matPropData.QualifierColl.GetByName(dataTypeQualifier.Key);
                        // A null required value accepts any qualification, but the qualifier must
                        // still be present on the property data.
                        if (qualifier == null || (dataTypeQualifier.Value != null && dataTypeQualifier.Value != qualifier.Qualification))
                        {
                            areQualifiersValid = false;
                            break;
                        }
                    }

                    if (areQualifiersValid)
                    {
                        // Each matching responder takes its own write lock and batch, so
                        // responders run one after another, not inside a shared batch.
                        using (LockHelper.ContainerWriteLockAndGC(cmdContext, drPropertyData.Container))
                        {
                            try
                            {
                                // The batch is closed in finally so a throwing responder still
                                // ends the batch before the lock is released.
                                Utility.BeginTabularDataBatchUpdate(cmdContext, drPropertyData);
                                var dataResponder = dataResponderMetaData.CreateInstance();
                                if (dataResponder != null)
                                {
                                    dataResponder.Execute(cmdContext, drPropertyData, fromResume);
                                }
                            }
                            finally
                            {
                                Utility.EndTabularDataBatchUpdate(cmdContext, drPropertyData);
                            }
                        }
                    }
                }
            }
        }
    }
}
