/*
 * Keeps one registry for the whole process of reader types and the format names they handle. It is
 * filled either by scanning an assembly for types that implement IReaderWriterItf and carry an
 * ImportReaderAttribute, or by reading Reader entries from the Persistence section of the
 * configuration. Each candidate is wrapped in a ReaderContainer, checked by
 * CheckReaderMetadataIsValid, then registered by AddNewReader, which fills both dictionaries
 * together so a format's SupportedByReader key has an entry in the reader dictionary. All reads
 * and writes take the single _classLock, and the lookups resolve a format name to its format
 * details or its reader instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;
using System.Xml;

using Melmedex.EngineeringData.DataProvider.Attributes;


namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// Singleton class containing all ReaderContainers
    /// A ReaderContainer holds onto the ReaderMetadata and the actual IReaderWriter.
    /// </summary>
    internal static class ReaderLoader
    {
        #region Private Constants/Enums

        #endregion

        #region StaticFields

        /// <summary>
        /// Guards both dictionaries. The private helpers take no lock and rely on the loading
        /// method that calls them already holding this one.
        /// </summary>
        private static readonly object _classLock = new object();

        #endregion

        #region Member Fields

        //Contains the type of reader, and the ReaderContainer, which has the ReaderMetadata and the IReaderWriter
        private static Dictionary<Type, ReaderContainer> _loadedReaderDict = new Dictionary<Type, ReaderContainer>();

        //Contains the format name and
        //the FormatInformaton which contains what type of reader it uses
        private static Dictionary<string, FormatInformation> _supportedFormatDict = new Dictionary<string, FormatInformation>();
        #endregion

        #region	InternalProperties

        /// <summary>
        /// Gets the supported format name col.
        /// </summary>
        /// <value>The supported format name col.</value>
        internal static IEnumerable<String> SupportedFormatNameColl
        {
            // Because this getter is an iterator, the lock is taken on the first MoveNext, not
            // when the property is read. It stays held until the loop ends or the enumerator is
            // disposed, so a caller that stops early without disposing keeps other threads out.
            // Internal formats are left out here, while IsFormatSupported and GetRealReader still
            // accept them.
            get
            {
                lock (_classLock)
                {
                    foreach (FormatInformation formatInfo in _supportedFormatDict.Values)
                    {
                        if (!formatInfo.IsInternal)
                        {
                            yield return formatInfo.FormatName;
                        }
                    }
                }
                yield break;
            }
        }

        /// <summary>
        /// Gets the file type name col.
        /// </summary>
        /// <value>The file type name col.</value>
        internal static IEnumerable<String> SupportedFileTypeNameColl
        {
            // Nothing removes repeats, so two formats with the same FileTypeName both appear in
            // this sequence.
            get
            {
                lock (_classLock)
                {
                    foreach (FormatInformation formatInfo in _supportedFormatDict.Values)
                    {
                        if (!formatInfo.IsInternal)
                        {
                            yield return formatInfo.FileTypeName;
                        }
                    }
                }
                yield break;
            }
        }

        /// <summary>
        /// Gets the format col.
        /// </summary>
        /// <value>The format col.</value>
        internal static IEnumerable<FormatInformation> SupportedFormatColl
        {
            get
            {
                lock (_classLock)
                {
                    foreach (FormatInformation formatInfo in _supportedFormatDict.Values)
                    {
                        if (!formatInfo.IsInternal)
                        {
                            yield return formatInfo;
                        }
                    }
                }
                yield break;
            }
        }

        /// <summary>
        /// Gets the loaded reader type col.
        /// </summary>
        /// <value>The loaded reader type col.</value>
        internal static IEnumerable<Type> LoadedReaderTypeColl
        {
            // The lock is re-entrant, so it does not stop the same thread from loading or clearing
            // readers inside a loop over this sequence. Dictionary then throws
            // InvalidOperationException because it was modified during enumeration.
            get
            {
                lock (_classLock)
                {
                    foreach (Type loadedReaderDict_Key in _loadedReaderDict.Keys)
                    {
                        yield return loadedReaderDict_Key;
                    }
                }
                yield break;
            }

        }

        /// <summary>
        /// Gets the count of the number of readers loaded into _loadedReaderDict
        /// </summary>
        /// <value>The count.</value>
        internal static int LoadedReaderCount
        {
            // The count is read under the lock and returned after it is released, so it may
            // already be stale when the caller uses it.
            get
            {
                int ret;
                lock (_classLock)
                {
                    ret = _loadedReaderDict.Count;
                }
                return ret;
            }
        }

        /// <summary>
        /// Gets the number of formats the readers loaded into _loadedReaderDict supports.
        /// </summary>
        /// <value>The count.</value>
        internal static int SupportedFormatCount { get { int ret; lock (_classLock) { ret = _supportedFormatDict.Count; } return ret; } }

        /// <summary>
        /// Gets the reader container col.
        /// </summary>
        /// <value>The reader container col.</value>
        internal static IEnumerable<ReaderContainer> ReaderContainerColl
        {
            get
            {
                lock (_classLock)
                {
                    foreach (ReaderContainer loadedReaderDict_Value in _loadedReaderDict.Values)
                    {
                        yield return loadedReaderDict_Value;
                    }
                }
                yield break;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Does no work; both dictionaries are created by their field initializers when the class
        /// is first used.
        /// </summary>
        internal static void Initialize()
        {
        }
        #endregion
        #region Methods

        internal static void Clear()
        {
            // Both dictionaries are cleared under one lock, so no caller sees a format whose
            // SupportedByReader has no container. After this, readers must be loaded again before
            // any lookup succeeds.
            lock (_classLock)
            {
                _loadedReaderDict.Clear();
                _supportedFormatDict.Clear();
            }
        }

        #region IReaderLoader Methods

        /// <summary>
        /// Gets the format information by name.
        /// </summary>
        /// <param name="formatName">Name of the format.</param>
        /// <returns></returns>
        internal static FormatInformation GetFormatInformationByName(String formatName)
        {
            FormatInformation fi;
            lock (_classLock)
            {
                // Internal formats are found here too; only the enumerating properties filter them
                // out. A null name makes ContainsKey throw ArgumentNullException instead of the
                // FormatException.
                if (!_supportedFormatDict.ContainsKey(formatName))
                {
                    throw new FormatException("Format not supported : " + formatName);
                }
                fi = _supportedFormatDict[formatName];
            }
            return fi;
        }

        /// <summary>
        /// Determines whether [is format supported] [the specified format].
        /// </summary>
        /// <param name="format">The format.</param>
        /// <returns>
        ///   <c>true</c> if [is format supported] [the specified format]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsFormatSupported(String format)
        {
            // Returns true for internal formats as well, so a format can be supported without
            // appearing in SupportedFormatNameColl.
            bool ret;
            lock (_classLock)
            {
                ret = _supportedFormatDict.ContainsKey(format);
            }
            return ret;
        }

        internal static void LoadReadersFromAssembly(String assemblyName, bool skipAlreadyExists, bool loadTestObjects)
        {
            LoadReadersFromAssembly(AssemblyUtils.LoadAssemblyIntoAppDomain(assemblyName), skipAlreadyExists, loadTestObjects);
        }

        internal static void LoadReadersFromAssembly(Assembly loadedAssembly, bool skipAlreadyExists, bool loadTestObjects)
        {
            // The whole scan runs under the lock, so other threads see the registry only before or
            // after it. An InvalidReaderDefinition for one type is not caught here: it ends the
            // scan and leaves the readers registered earlier in the loop in place.
            lock (_classLock)
            {
                Type[] typeArr = null;
                try
                {
                    try
                    {
                        typeArr = loadedAssembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException exp)
                    {
                        // When some types fail to load, Types holds the ones that loaded and null
                        // in place of each one that did not. That is why each entry is checked for
                        // null below.
                        typeArr = exp.Types;
                    }

                    if (typeArr == null)
                    {
                        return;
                    }

                    foreach (Type curType in typeArr)
                    {
                        try
                        {
                        //GetInterface returns null if not implementing
                        if (curType != null && curType.GetInterface(typeof(IReaderWriterItf).ToString()) != null)
                        {

                            // A null result means the type has no ImportReaderAttribute, and the
                            // type is passed over two checks below.
                            ReaderMetadata newMetadata = CreateReaderMetaData(curType, loadedAssembly.Location);

                            // With skipAlreadyExists false, a type that is already registered is
                            // not skipped. Validation accepts it because its formats point to the
                            // same reader type, and then Dictionary.Add in AddNewReader throws
                            // ArgumentException for the duplicate key, which ends the scan.
                            if (skipAlreadyExists && _loadedReaderDict.ContainsKey(curType))
                            {
                                continue;
                            }
                            if (newMetadata == null)
                            {
                                continue;
                            }

                            // Test-object readers are registered only when loadTestObjects is
                            // true.
                            if (loadTestObjects == false && newMetadata.IsTestObject == true)
                            {
                                continue;
                            }
                            ReaderContainer newReaderContainer = new ReaderContainer(newMetadata);
                            // Validation runs before anything is added, so a rejected reader
                            // leaves both dictionaries as they were.
                            CheckReaderMetadataIsValid(newReaderContainer);
                            AddNewReader(newReaderContainer);
                        }
                        }
                        catch (TypeLoadException)
                        {
                        }
                    }
                }
                catch (TypeLoadException)
                {
                    //its probably okay and just something like a pinvoke dll.
                    return;
                }
            }
        }

        internal static void LoadReadersFromConfig()
        {
            // Sections load in the fixed order Material, Load, BeamSection under one lock. A
            // section missing from the configuration is skipped, but an exception in a later
            // section leaves the readers from earlier sections registered.
            lock (_classLock)
            {
                XmlNode materialSectionNode, loadSectionNode, beamSectionNode;
                materialSectionNode = GetSectionXmlNode("Material");
                if (materialSectionNode != null)
                {
                    LoadReadersFromXmlNode(materialSectionNode, EngineeringDataType.Material);
                }
                loadSectionNode = GetSectionXmlNode("Load");
                if (loadSectionNode != null)
                {
                    LoadReadersFromXmlNode(loadSectionNode, EngineeringDataType.Load);
                }
                beamSectionNode = GetSectionXmlNode("BeamSection");
                if (beamSectionNode != null)
                {
                    LoadReadersFromXmlNode(beamSectionNode, EngineeringDataType.BeamSection);
                }
            }
        }

        internal static IEnumerable<FormatInformation> GetFormatInformation(EngineeringDataType engDataType, bool includeInternal)
        {
            // As an iterator, this method does nothing until its result is enumerated; the lock is
            // then held for the whole loop.
            lock (_classLock)
            {
                foreach (FormatInformation curFmt in _supportedFormatDict.Values)
                {
                    if(curFmt.IsInternal && includeInternal == false)
                    {
                        continue;
                    }
                    // This lookup cannot miss, because AddNewReader registers a reader before its
                    // formats and removes them together on failure. The data type is the reader's,
                    // so all formats of one reader fall under the same EngineeringDataType.
                    if (_loadedReaderDict[curFmt.SupportedByReader].Metadata.EngDataType != engDataType)
                    {
                        continue;
                    }
                    yield return curFmt;
                }
            }
        }

        internal static IEnumerable<FormatInformation> GetFormatInformation(Type readerType, bool includeInternal)
        {
            lock (_classLock)
            {
                // Because execution is deferred, the DataProviderException for an unknown reader
                // type is raised on the first MoveNext, not when the method is called.
                if (!_loadedReaderDict.ContainsKey(readerType))
                {
                    throw new DataProviderException("Reader not loaded : " + readerType.ToString());
                }
                foreach (FormatInformation curFmt in _loadedReaderDict[readerType].Metadata.SupportedFormats)
                {
                    if (curFmt.IsInternal && includeInternal == false)
                    {
                        continue;
                    }
                    yield return curFmt;
                }
            }
        }

        internal static IReaderWriterItf GetRealReader(String format)
        {
            lock (_classLock)
            {
                // A null or empty format returns null rather than throwing, while an unknown
                // non-empty name throws FormatException.
                if (String.IsNullOrEmpty(format))
                {
                    return null;
                }

                if (!_supportedFormatDict.ContainsKey(format))
                {
                    throw new FormatException("There is no reader for format : " + format);
                }
                Type readerType = _supportedFormatDict[format].SupportedByReader;
                // Internal formats resolve here like any other. The format's SupportedByReader
                // type selects the registered container, whose ReaderInstance is returned.
                return _loadedReaderDict[readerType].ReaderInstance;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the reader meta data.
        /// </summary>
        /// <param name="readerType">Type of the reader.</param>
        /// <param name="assemblyFile">The assembly file.</param>
        /// <returns></returns>
        private static ReaderMetadata CreateReaderMetaData(Type readerType, String assemblyFile)
        {
            // Only attributes declared on the type itself count, because inherit is false. A
            // reader deriving from another reader must carry its own attributes.
            Object[] attrArr = readerType.GetCustomAttributes(typeof(ImportReaderAttribute), false);

            if (attrArr.Length == 0)
            {
                //no importerattribute, skip this one
                //It wasnt supposed to be there
                return null;
            }
            // Only the first element of the returned array is used.
            ImportReaderAttribute importReaderAttr = attrArr[0] as ImportReaderAttribute;

            attrArr = readerType.GetCustomAttributes(typeof(SupportedFormatAttribute), false);

            // An empty list is still passed on when the type declares no SupportedFormatAttribute;
            // no check happens here.
            List<FormatInformation> foundFormat = new List<FormatInformation>();
            if (attrArr != null)
            {
                foreach (Object obj in attrArr)
                {
                    SupportedFormatAttribute formatInfoAttr = obj as SupportedFormatAttribute;
                    foundFormat.Add(new FormatInformation(readerType, formatInfoAttr));
                }
            }

            return new ReaderMetadata(readerType, assemblyFile, importReaderAttr, foundFormat);
        }

        private static void CheckReaderMetadataIsValid(ReaderContainer readerContainer)
        {
            // The checks run in a fixed order, and the first failure throws
            // InvalidReaderDefinition. None of them change either dictionary.
            if (readerContainer == null || readerContainer.Metadata == null)
            {
                throw new InvalidReaderDefinition("Could not create metadata.  Check for invalid ImportReaderAttribute");
            }

            if (String.IsNullOrEmpty(readerContainer.Metadata.DisplayName))
            {
                throw new InvalidReaderDefinition("Reader of Type : " + readerContainer.Metadata.ReaderType.ToString() + ", Has an invalid DisplayName");
            }

            if (readerContainer.ReaderInstance == null)
            {
                throw new InvalidReaderDefinition("Reader of Type : " + readerContainer.Metadata.ReaderType.ToString() + ", Could not create a new instance as a IReaderWriterItf.");
            }

            if (readerContainer.CanReadInstance == null)
            {
                throw new InvalidReaderDefinition("Reader of Type : " + readerContainer.Metadata.ReaderType.ToString() + ", Could not create a new instance as a ICanRead.");
            }

            // GetRealReader finds readers only by format name, so a reader with no formats could
            // never be reached; at least one is required.
            if (readerContainer.Metadata.SupportedFormats == null
                || readerContainer.Metadata.SupportedFormats.Count == 0)
            {
                throw new InvalidReaderDefinition("Reader of Type : " + readerContainer.Metadata.ReaderType.ToString() + ", Must support at least 1 format");
            }
            foreach (FormatInformation formatInfo in readerContainer.Metadata.SupportedFormats)
            {
                if (String.IsNullOrEmpty(formatInfo.FormatName))
                {
                    throw new InvalidReaderDefinition("Reader of Type : " + readerContainer.Metadata.ReaderType.ToString() + ", Defines a format with an invalid FormatName");
                }
                if (String.IsNullOrEmpty(formatInfo.FileTypeName))
                {
                    throw new InvalidReaderDefinition("Reader of Type : " + readerContainer.Metadata.ReaderType.ToString() + ", Defines a format with an invalid FileTypeName");
                }
                // A format name that is already registered may appear here only for the same
                // reader type. For example, if reader A owns "X" and reader B also declares "X", B
                // is rejected, while A declaring "X" again passes. Names repeated within one
                // reader are not caught here and surface in AddNewReader.
                if (_supportedFormatDict.ContainsKey(formatInfo.FormatName) &&
                    _supportedFormatDict[formatInfo.FormatName].SupportedByReader != readerContainer.Metadata.ReaderType)
                {
                    throw new InvalidReaderDefinition("Reader : " + readerContainer.Metadata.ReaderType.ToString() +
                        ", Is trying to support format : " + formatInfo.FormatName +
                        ", but the format is already supported by Reader : " + _supportedFormatDict[formatInfo.FormatName].SupportedByReader.ToString());
                }
            }
        }

        /// <summary>
        /// Callers must hold _classLock and must call CheckReaderMetadataIsValid first. A format
        /// name repeated within one reader still makes Dictionary.Add throw; the reader and any
        /// formats it had added are then removed again before the exception propagates.
        /// </summary>
        private static void AddNewReader(ReaderContainer readerContainer)
        {
            //this can be done with no checks because its been checked already
            _loadedReaderDict.Add(readerContainer.Metadata.ReaderType, readerContainer);
            // Records which names this call added, so the rollback removes only those and never a
            // name owned by another reader.
            List<String> addedFormatNames = new List<String>();
            try
            {
                foreach (FormatInformation format in readerContainer.Metadata.SupportedFormats)
                {
                    // Example: formats "A", "B", "A" add "A" and "B", then the third Add throws
                    // ArgumentException. The catch removes "A", "B" and the reader entry before
                    // rethrowing.
                    _supportedFormatDict.Add(format.FormatName, format);
                    addedFormatNames.Add(format.FormatName);
                }
            }
            catch
            {
                foreach (String addedName in addedFormatNames)
                {
                    _supportedFormatDict.Remove(addedName);
                }
                _loadedReaderDict.Remove(readerContainer.Metadata.ReaderType);
                throw;
            }
        }

        private static void LoadReadersFromXmlNode(XmlNode readerTypeNode, EngineeringDataType engDataType)
        {
            // The XPath picks only direct Reader children whose enabled attribute is exactly
            // "true". A Reader with enabled="True" or no enabled attribute is ignored.
            XmlNodeList readerNodeColl = readerTypeNode.SelectNodes("Reader[@enabled=\"true\"]");
            if (readerNodeColl == null)
            {
                return;
            }

            foreach (XmlNode readerNode in readerNodeColl)
            {
                //retrieve the Name, Assembly File, and ReaderType tags for the current reader
                String readerName = String.Empty;
                String assemblyFile = String.Empty;
                String readerTypeStr = String.Empty;
                String description = String.Empty;
                // name, class and assembly are required, and a missing one throws FormatException,
                // which ends the loop while readers added from earlier nodes stay registered.
                // description is optional and defaults to empty.
                if (readerNode.Attributes["name"] != null)
                {
                    readerName = readerNode.Attributes["name"].Value;
                }
                else
                {
                    throw new FormatException("Missing 'name' attribute for a Reader in EngineeringData.config");
                }
                if (readerNode.Attributes["class"] != null)
                {
                    readerTypeStr = readerNode.Attributes["class"].Value;
                }
                else
                {
                    throw new FormatException("Missing 'class' attribute for a Reader in EngineeringData.config");
                }
                if (readerNode.Attributes["assembly"] != null)
                {
                    assemblyFile = readerNode.Attributes["assembly"].Value;
                }
                else
                {
                    throw new FormatException("Missing 'assembly' attribute for a Reader in EngineeringData.config");
                }
                if (readerNode.Attributes["description"] != null)
                {
                    description = readerNode.Attributes["description"].Value;
                }
                // The assembly is loaded before the type is resolved, so it stays loaded even when
                // the type lookup then fails.
                Assembly readerAssembly = AssemblyUtils.LoadAssemblyIntoAppDomain(assemblyFile);
                //retrieve the Type corresponding to the reader which is going to be used from the reader assembly

                Type curReaderType = readerAssembly.GetType(readerTypeStr);
                // GetType with only a name returns null instead of throwing when the type is
                // absent, so absence is reported here.
                if (curReaderType == null)
                {
                    throw new Exception("Could not find Reader of Type : " + readerTypeStr + ", In Assembly : " + readerAssembly.Location);
                }

                // The DataProviderReader type is passed over and never registered from
                // configuration.
                if (curReaderType == typeof(DataProviderReader))
                {
                    continue;
                }
                // Here the metadata comes from configuration, not attributes: formats come from
                // the Format child nodes, and the data type comes from the section being loaded.
                XmlNodeList formatXmlNodeColl = readerNode.SelectNodes("Format");
                List<FormatInformation> formatInfoColl = new List<FormatInformation>();
                if (formatXmlNodeColl != null)
                {
                    formatInfoColl = LoadFormatInfoFromXmlNodeList(curReaderType, formatXmlNodeColl);
                }
                // Unlike the assembly scan, this path needs no ImportReaderAttribute and does not
                // skip readers already loaded. A reader that an earlier assembly scan registered
                // therefore reaches the duplicate-key exception in AddNewReader.
                ReaderMetadata readerMetaData = new ReaderMetadata(curReaderType, readerAssembly.Location, readerName, description, formatInfoColl, engDataType);
                ReaderContainer curContainer = new ReaderContainer(readerMetaData);
                CheckReaderMetadataIsValid(curContainer);
                AddNewReader(curContainer);

            }
        }

        private static List<FormatInformation> LoadFormatInfoFromXmlNodeList(Type readerType, XmlNodeList formatNodeColl)
        {
            List<FormatInformation> formatInfoColl = new List<FormatInformation>();
            // Each Format node yields one FormatInformation. A missing name, fileType or ext
            // attribute leaves an empty string instead of throwing, so any rejection is left to
            // CheckReaderMetadataIsValid.
            foreach (XmlNode formatNode in formatNodeColl)
            {
                String mimeType = String.Empty;
                String fileExt = String.Empty;
                String formatName = String.Empty;
                Boolean isInternal = false;

                String description = "";

                if (formatNode.Attributes["name"] != null)
                {
                    formatName = formatNode.Attributes["name"].Value;
                }
                if (formatNode.Attributes["fileType"] != null)
                {
                    mimeType = formatNode.Attributes["fileType"].Value;
                }
                if (formatNode.Attributes["ext"] != null)
                {
                    fileExt = formatNode.Attributes["ext"].Value;
                }
                if (formatNode.Attributes["internal"] != null)
                {
                    
                    // The comparison ignores case, so "TRUE" and "true" both mark the format
                    // internal, while any other value, such as "yes", leaves it false.
                    isInternal = (String.Compare(formatNode.Attributes["internal"].Value, "true", true) == 0);
                }

                // InnerText joins the text of the node and all its descendants, so the whole body
                // of the Format element becomes the description.
                description = formatNode.InnerText;
			
                formatInfoColl.Add(new FormatInformation(readerType, formatName, mimeType, fileExt, description, isInternal));
            }
  
            return formatInfoColl;
        }

        private static XmlNode GetSectionXmlNode(String readerSection)
        {
            // The section is found in two steps, first Persistence under the configuration root
            // and then the named child, as in Persistence/Material. Null from either step means
            // the section is absent, and the caller skips it.
            XmlNode engDataNode = Preference.Instance.ConfigureRoot;
            XmlNode persistenceNode = engDataNode.SelectSingleNode("Persistence");

            if (persistenceNode == null)
            {
                return null;
            }

            return persistenceNode.SelectSingleNode(readerSection);
        }

        #endregion

        #endregion

    }
}
