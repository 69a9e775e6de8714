/*
 * Parses MatML 3.x XML into materials, filling either a material collection or one named material.
 * Each public load entry checks its arguments, wraps the source in a MatMLSaxData and calls
 * CheckFileFormatAndDoLoad. That method scans the root elements for version, legacy and meta
 * flags, then hands off to the legacy reader or to DoLoad. DoLoad splits the stream into a
 * metadata reader and a materials reader, and each property's final build waits until its
 * ParameterDetails and PropertyDetails are in the shared SharedLoadData. With threading on, work
 * items run from a shared queue drained by worker threads; otherwise they run inline, followed by
 * transfer ids, lookup ids, default materials and glossary entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

using Melmedex.Core.Commands;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.MatMLReaderWriter;
#pragma warning disable 618
using Melmedex.EngineeringData.Utilities;
#pragma warning restore 618
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Core.Units;

namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// This class reads MatML30 and MatML31 files.
    /// </summary>
    [ImportReaderAttribute("MatML3xReader", "", EngineeringDataType.Material)]
    [SupportedFormatAttribute("MatML30", "MatML 3.0 Files", "xml", "Read materials from a MatML 3.0 file.")]
    [SupportedFormatAttribute("MatML31", "MatML 3.1 Files", "xml", "Read materials from a MatML 3.1 file.")]
    public class MatMLXmlTextReader : IReaderWriterItf, ICanRead
    {
#pragma warning disable 1591

        #region XmlStrings

        /// <summary>
        /// Element names are compared against reader.Name with switch statements and ==, so every
        /// match here is exact and case-sensitive; a differently cased tag falls into a default
        /// branch and is skipped or rejected rather than parsed.
        /// </summary>
        public const string ELEMENT_ENGINEERING_DATA = "EngineeringData";
        public const string ELEMENT_MATERIALS = "Materials";
        public const string ELEMENT_MAT_ML_DOC = "MatML_Doc";
        public const string ELEMENT_MATERIAL = "Material";
        public const string ELEMENT_METADATA = "Metadata";
        public const string ELEMENT_DATASOURCE_DETAILS = "DataSourceDetails";
        public const string ELEMENT_PARAMETER_DETAILS = "ParameterDetails";
        public const string ELEMENT_PROPERTY_DETAILS = "PropertyDetails";
        public const string ELEMENT_NAME = "Name";
        public const string ELEMENT_UNIT = "Unit";
        public const string ELEMENT_UNITS = "Units";
        public const string ELEMENT_UNITLESS = "Unitless";
        public const string ELEMENT_GLOSSARY = "Glossary";
        public const string ELEMENT_BULK_DETAILS = "BulkDetails";
        public const string ELEMENT_DESCRIPTION = "Description";
        public const string ELEMENT_PROPERTY_DATA = "PropertyData";
        public const string ELEMENT_DATA = "Data";
        public const string ELEMENT_QUALIFIER = "Qualifier";
        public const string ELEMENT_PARAMETER_VALUE = "ParameterValue";
        public const string ELEMENT_TERM = "Term";
        public const string ELEMENT_DEFINITION = "Definition";
        public const string ELEMENT_SYNONYM = "Synonym";
        /// <summary>
        /// A root element with this name marks the whole source as legacy; ReadMatMLFormatElements
        /// returns as soon as it sees it, and CheckFileFormatAndDoLoad then sends the data to the
        /// legacy reader instead of DoLoad.
        /// </summary>
        public const string ELEMENT_LEGACY_MELMEDEX_ENGG_DATA = "MELMEDEX_EnggData";
        /// <summary>
        /// Only accepted directly under the legacy root (relative depth 1); anywhere else
        /// ReadMatMLFormatElements throws FormatNotSupportedException.
        /// </summary>
        public const string ELEMENT_LEGACY_MATERIAL_DATA = "MaterialData";
        public const string ELEMENT_NOTES = "Notes";
        /// <summary>
        /// Wraps the transfer-id block that DelegateReadTransferData reads from the base reader
        /// after all materials are loaded; each Material child there must list Name, then
        /// DataTransferID, then an optional PreviousTransferIDs, in that order.
        /// </summary>
        public const string ELEMENT_ANSYSWB_TRANSFERDATA = "ANSYSWBTransferData";
        /// <summary>
        /// Wraps the lookup-id block read by DelegateReadLookupDataIds; LookupId entries in it
        /// attach to the most recently matched Material entry.
        /// </summary>
        public const string ELEMENT_ANSYSWB_LOOKUPIDS = "ANSYSWBLookupIds";
        public const string ELEMENT_DATATRANSFERID = "DataTransferID";
        public const string ELEMENT_LOOKUPIDS = "LookupIds";
        public const string ELEMENT_LOOKUPID = "LookupId";
        public const string ELEMENT_CONTAINERID = "ContainerId";
        public const string ELEMENT_FILEID = "FileId";
        public const string ELEMENT_MATID = "MatId";
        public const string ELEMENT_PREVIOUSTRANSFERIDS = "PreviousTransferIDs";


        #endregion

        #region MatML Attribute Strings

        /// <summary>
        /// Attribute names read through GetAttribute, which returns null when the attribute is
        /// absent, so the readers below test with string.IsNullOrEmpty before parsing.
        /// </summary>
        public const string ATTRIBUTE_SYSTEM = "system";
        public const string ATTRIBUTE_NAME = "name";
        public const string ATTRIBUTE_POWER = "power";
        public const string ATTRIBUTE_FORMAT = "format";
        public const string ATTRIBUTE_PARAMETER = "parameter";
        public const string ATTRIBUTE_PROPERTY = "property";
        public const string ATTRIBUTE_ID = "id";
        /// <summary>
        /// Both default-material attribute names double as dictionary keys: ReadDefaultMaterials
        /// stores the material under the attribute name and DoLoad passes that same key to
        /// SetDefault on the target collection.
        /// </summary>
        public const string ATTRIBUTE_DEFAULT_SOLID_MATERIAL = "DefaultSolidMaterial";
        public const string ATTRIBUTE_DEFAULT_FLUID_MATERIAL = "DefaultFluidMaterial";
        public const string ATTRIBUTE_MIN_OCCURANCES = "minOccurances";
        public const string ATTRIBUTE_MAX_OCCURANCES = "maxOccurances";
        public const string ATTRIBUTE_INIT_OCCURRENCES = "initialOccurrences";
        public const string ATTRIBUTE_MIN_OCCURRENCES = "minOccurrences";
        public const string ATTRIBUTE_MAX_OCCURRENCES = "maxOccurrences";
        public const string ATTRIBUTE_MIN_ENTRIES = "minEntries";
        public const string ATTRIBUTE_MAX_ENTRIES = "maxEntries";
        public const string ATTRIBUTE_LOWER_LIMIT = "lowerLimit";
        public const string ATTRIBUTE_UPPER_LIMIT = "upperLimit";
        public const string ATTRIBUTE_DEFINITION_AFFIX = "definitionAffix";
        public const string ATTRIBUTE_APPEND_FORMAT = "appendFormat";
        public const string ATTRIBUTE_VERSION = "version";
        public const string ATTRIBUTE_SOURCE = "source";
        public const string ATTRIBUTE_TYPE = "type";
        /// <summary>
        /// Read from PropertyData and copied onto every qualifier parsed under that property, so
        /// qualifier values in the property and in its ParameterValues are split into ParsedValues
        /// with the same delimiter.
        /// </summary>
        public const string ATTRIBUTE_DELIMITER = "delimiter";

        #endregion

        public const uint QUALIFIER_COUNT = 17;

        #region QualifierStrings

        /// <summary>
        /// Exact qualifier names accepted from the Qualifier name attribute; QualifierStringToEnum
        /// maps any other string, including null, to TYPE_UNDEFINED, and such qualifiers are kept
        /// as generic qualifiers rather than rejected.
        /// </summary>
        public const string QUALIFIER_STR_UNITS = "Units";
        public const string QUALIFIER_STR_TYPE_UNDEFINED = "TYPE UNDEFINED";
        public const string QUALIFIER_STR_STATE_OF_MATTER = "State of Matter";
        public const string QUALIFIER_STR_VARIABLE_TYPE = "Variable Type";
        public const string QUALIFIER_STR_DEFINITION_METHOD = "Definition Method";
        /// <summary>
        /// Accepted on read as a second spelling of Definition Method; EnumQualifierToString never
        /// produces it, so a value read as "Definition" is written back under "Definition Method".
        /// </summary>
        public const string QUALIFIER_STR_DEFINITION = "Definition";
        public const string QUALIFIER_STR_DISPLAY = "Display";
        public const string QUALIFIER_STR_APPEND_NAME = "ED_AppendName";
        public const string QUALIFIER_STR_BETA = "BETA";
        public const string QUALIFIER_STR_OFFSET = "Offset";
        public const string QUALIFIER_STR_SCALE = "Scale";
        public const string QUALIFIER_STR_BEHAVIOR = "Behavior";
        public const string QUALIFIER_STR_LOCALIZED_NAME = "Localized Name";
        public const string QUALIFIER_STR_USERMAT = "UserMat";
        public const string QUALIFIER_STR_USERMAT_CONSTANT = "UserMat Constant";
        public const string QUALIFIER_STR_FIELD_VARIABLE = "Field Variable";
        public const string QUALIFIER_STR_FIELD_VARIABLE_COMPATIBLE = "Field Variable Compatible";
        public const string QUALIFIER_STR_FIELD_UNITS = "Field Units";
        public const string QUALIFIER_STR_ALGORITHM_TYPE = "AlgorithmType";
        public const string QUALIFIER_STR_NORMALIZED = "Normalized";
        public const string QUALIFIER_STR_Quantized = "Quantized";
        public const string QUALIFIER_STR_Cached = "Cached";
        public const string QUALIFIER_STR_DEFUALT_DATA = "Default Data";
        public const string QUALIFIER_STR_LOWER_LIMIT = "Lower Limit";
        public const string QUALIFIER_STR_UPPER_LIMIT = "Upper Limit";
        public const string QUALIFIER_STR_RESOLUTION = "Resolution";
        public const string QUALIFIER_STR_SYMBOL = "Symbol";

        #endregion

        /// <summary>
        /// Keys used to look up qualifiers on load data; ED_Source has no entry in either string
        /// switch, so no name read from a file maps to it and EnumQualifierToString turns it into
        /// "TYPE UNDEFINED".
        /// </summary>
        public enum Qualifier
        {
            TYPE_UNDEFINED = 0,
            ED_Units = 1,
            ED_StateOfMatter = 2,
            ED_VariableType = 3,
            ED_DefinitionMethod = 4,
            ED_AppendName = 5,
            ED_BETA = 6,
            ED_Offset = 7,
            ED_Scale = 8,
            ED_Behavior = 9,
            ED_LocalizedName = 10,
            ED_Source = 11,
            ED_UserMat = 12,
            ED_UserMatConstant = 13,
            ED_Display = 14,
            ED_FieldVariable = 15,
            ED_AlgorithmType = 16,
            ED_Normalized = 17,
            ED_Quantized = 18,
            ED_Cached = 19,
            ED_Resolution = 20,
            ED_DefaultData = 21,
            ED_UpperLimit = 22,
            ED_LowerLimit = 23,
            ED_FieldUnits = 24,
            ED_Symbol = 25,
            ED_FieldVariableCompatible = 26
        }

        /// <summary>
        /// Value of the id attribute on the EngineeringData element that sets data.IsMetaFile; meta
        /// files change how variables are reused and which qualifiers are stored in
        /// CreatePropretyWorker and QualifyVariable.
        /// </summary>
        public const string META_FLAG = "meta";
        /// <summary>
        /// A ParameterDetails whose Name equals this string is flagged as the material-property
        /// parameter; in CreatePropretyWorker its raw data becomes the property's TypeName instead
        /// of a new variable.
        /// </summary>
        public const string MATERIAL_PROPERTY = "Material Property";

        /// <summary>
        /// Values of the Variable Type qualifier checked in QualifyVariable; only these two exact
        /// strings change the variable's dependent flag, any other value leaves it as is.
        /// </summary>
        public const string DEPENDENT = "Dependent";
        public const string INDEPENDENT = "Independent";
        /// <summary>
        /// Used by MigratePRLoadDataAnyVersion, which moves either of these values out of
        /// Definition Method into a Behavior qualifier, and by FinalizeMaterialWorker as the
        /// default behavior for thermal expansion.
        /// </summary>
        public const string ISOTROPIC = "Isotropic";
        public const string ORTHOTROPIC = "Orthotropic";
        /// <summary>
        /// Poisson's Ratio is always given empty units, both as default units and on each datum,
        /// regardless of any units in its details or qualifiers.
        /// </summary>
        public const string POISSONS_RATIO = "Poisson's Ratio";
        public const string YOUNGS_MODULUS = "Young's Modulus";
        public const string BULK_MODULUS = "Bulk Modulus";
        public const string SHEAR_MODULUS = "Shear Modulus";


        /// <summary>
        /// The overloads without an allowThreading argument pass this value, so they always run the
        /// single-threaded path.
        /// </summary>
        public const bool DEFAULT_ALLOW_THREADING = false;
        protected const bool TESTING_USE_QUEUEING = true;
        /// <summary>
        /// Workers that stop because some other worker failed throw with exactly this message;
        /// JoinWorkerThreads compares against it so it reports the original failure rather than
        /// these follow-on ones.
        /// </summary>
        public const string ANOTHER_THREAD_FAILED_MESSAGE = "Another thread encountered an Exception.  This thread was terminated as a result";
#pragma warning restore 1591

        /// <summary>
        /// Called from the MelmedexWB application when export is requested
        /// </summary>
        /// <param name="source">Source IMaterialColl or IMaterial which will be exported</param>
        /// <param name="unitSystem">The units to be used while exporting</param>
        /// <param name="applyScaleOffset">If true scale and offset will be respected while returning data</param>
        /// <returns>The string data to be rendered or stored</returns>
        public string GetXMLAsString(object source, string unitSystem, bool applyScaleOffset)
        {
            // Writing is not implemented by this reader; both this method and Save throw
            // NotSupportedException for every input.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Called from the MelmedexWB application when a save is requested
        /// </summary>
        /// <param name="source">Source IMaterialColl or IMaterial to be stored</param>
        /// <param name="destination">The name of the file to be saved</param>
        /// <param name="replaceEntries">If there are multiple matches of the same materials found while looking at a collection, the first match would be replaced if this flag is set else new entries would be appended</param>
        /// <param name="overwriteDestination">If destination exists and this flag is set the existing file will be overwritten</param>
        /// <param name="applyScaleOffset">If true scale and offset will be respected while saving</param>
        /// <param name="unitSystem">The units to be used while saving</param>
        public void Save(object source, string destination, bool replaceEntries, bool overwriteDestination, bool applyScaleOffset, string unitSystem)
        {
            throw new NotSupportedException(); 
        }

        /// <summary>
        /// Called from the MelmedexWB application when a load is requested
        /// </summary>
        /// <param name="source">The source file/string</param>
        /// <param name="target">Target IMaterialColl or IMaterial where the data should be loaded</param>
        /// <param name="name">Load a material with a given name from the source.  Name Required when Target is IMaterial, not used when target is IMaterialColl</param>
        /// <param name="ignoreErrors">If true errors are ignored else an exception is thrown</param>
        /// <param name="metaContainer">The object which holds the order in which data variables need to be stored.</param>
        public void Load(string source, object target, string name, bool ignoreErrors, object metaContainer)
        {
            // Same as the full overload with threading off.
            Load(source, target, name, ignoreErrors, metaContainer, DEFAULT_ALLOW_THREADING);
        }

        /// <summary>
        /// Called from the MelmedexWB application when a load is requested
        /// </summary>
        /// <param name="source">The source file/string</param>
        /// <param name="target">Target IMaterialColl or IMaterial where the data should be loaded</param>
        /// <param name="type">Type of source, either property or comma delimited store xml</param>
        /// <param name="name">Load a material with a given name from the source.  Name Required when Target is IMaterial, not used when target is IMaterialColl</param>
        /// <param name="metaContainer">The object which holds the order in which data variables need to be stored.</param>
        public void LoadXml(string source, object target, string type, string name, object metaContainer)
        {
            // Same as the full LoadXml overload with threading off.
            LoadXml(source, target, type, name, metaContainer, DEFAULT_ALLOW_THREADING);
        }

        /// <summary>
        /// Called from the MelmedexWB application when a load is requested
        /// </summary>
        /// <param name="source">The source file/string</param>
        /// <param name="target">Target IMaterialColl or IMaterial where the data should be loaded</param>
        /// <param name="name">Load a material with a given name from the source.  Name Required when Target is IMaterial, not used when target is IMaterialColl</param>
        /// <param name="ignoreErrors">If true errors are ignored else an exception is thrown</param>
        /// <param name="metaContainer">The object which holds the order in which data variables need to be stored.</param>
        /// <param name="allowThreading">If true, the reader should spawn worker threads to get file load information from the file.  Defaults to false.</param>
        public void Load(string source, object target, string name, bool ignoreErrors,
                         object metaContainer, bool allowThreading)
        {
            // The as-cast yields null for anything that is not an IMaterial, which is how the
            // single-material and collection cases are told apart below.
            var targetMaterial = target as IMaterial;

            // An empty source is rejected before any parsing starts.
            if (string.IsNullOrEmpty(source))
            {
                throw new ArgumentNullException("Source can not be null or empty.");
            }
            // A name is only required for a single-material target, because that load keeps just
            // the material whose display name matches it; a collection target accepts a null name.
            if (targetMaterial != null && string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("When using IMaterial as the target, a name must be given.");
            }

            MatMLSaxData data = null;

            // The IMaterial test comes first, so an object that implements both IMaterial and
            // IMaterialColl is loaded as a single material.
            if (targetMaterial != null)
            {
                // The metaContainer as-cast turns any object that is not an IMaterial into null.
                // Load passes true for the fourth constructor flag where LoadXml passes false;
                // that flag is the only difference between the two entry points.
                data = new MatMLSaxData(this, source, allowThreading, true, name,
                                        metaContainer as IMaterial, targetMaterial);
            }
            else if (target is IMaterialColl)
            {
                data = new MatMLSaxData(this, source, allowThreading, true, name,
                                        metaContainer as IMaterial, target as IMaterialColl);
            }
            else
            {
                // Any other target type, including null, is refused before the source is read.
                throw new ArgumentException("Target must be of type IMaterial or IMaterialColl");
            }

            // Format detection and the actual load share this single path for every public entry
            // point.
            CheckFileFormatAndDoLoad(data);
        }

        /// <summary>
        /// Called from the MelmedexWB application when a load is requested
        /// </summary>
        /// <param name="source">The source file/string</param>
        /// <param name="target">Target IMaterialColl or IMaterial where the data should be loaded</param>
        /// <param name="name">Load a material with a given name from the source.  Name Required when Target is IMaterial, not used when target is IMaterialColl</param>
        /// <param name="type">Type of source, either property or comma delimited store xml</param>
        /// <param name="metaContainer">The object which holds the order in which data variables need to be stored.</param>
        /// <param name="allowThreading">If true, the reader should spawn worker threads to get file load information from the file.  Defaults to false.</param>
        public void LoadXml(string source, object target, string type, string name, object metaContainer, bool allowThreading)
        {
            var targetMaterial = target as IMaterial;

            if (string.IsNullOrEmpty(source))
            {
                throw new ArgumentNullException("Source can not be null or empty.");
            }
            if (targetMaterial != null && string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("When using IMaterial as the target, a name must be given.");
            }

            MatMLSaxData data = null;

            if (targetMaterial != null)
            {
                // Identical to Load except for false in the fourth constructor flag.
                data = new MatMLSaxData(this, source, allowThreading, false, name,
                                        metaContainer as IMaterial, targetMaterial);
            }
            else if (target is IMaterialColl)
            {
                data = new MatMLSaxData(this, source, allowThreading, false, name,
                                        metaContainer as IMaterial, target as IMaterialColl);
            }
            else
            {
                // Same rejection as Load for targets that are neither interface.
                throw new ArgumentException("Target must be of type IMaterial or IMaterialColl");
            }

            CheckFileFormatAndDoLoad(data);
        }

        /// <summary>
        /// This function is used to load a content of a Metafile and get the order of the material data.
        /// </summary>
        /// <param name="source">The source file/string</param>
        /// <param name="target">Target IMaterialColl or IMaterial where the content of meta should be loaded</param>
        /// <param name="name">Load a material with a given name from the source</param>
        /// <param name="glossaryMap">Map to glossary</param>
        public void LoadMetaFile(string source, IMaterial target, string name, out Dictionary<string, string> glossaryMap)
        {
            LoadMetaFile(source, target, name, DEFAULT_ALLOW_THREADING, out glossaryMap);
        }

        /// <summary>
        /// This function is used to load a content of a Metafile and get the order of the material data.
        /// </summary>
        /// <param name="source">The source file/string</param>
        /// <param name="target">Target IMaterialColl or IMaterial where the content of meta should be loaded</param>
        /// <param name="name">Load a material with a given name from the source</param>
        /// <param name="allowThreading">If true, the reader should spawn worker threads to get file load information from the file.  Defaults to false.</param>
        /// <param name="glossaryMap">Map of the glossary symbols.</param>
        public void LoadMetaFile(string source, IMaterial target, string name, bool allowThreading,
                                 out Dictionary<string, string> glossaryMap)
        {
            // Created before validation and attached to data.GlossaryMap below, so DoLoad fills
            // this same dictionary in place; after the call it holds the glossary entries of every
            // loaded material that had a glossary.
            glossaryMap = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(source))
            {
                throw new ArgumentNullException("Source can not be null or empty.");
            }
            // Unlike Load, a name is required here even though the target is a single material.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Name parameter is required for LoadMetaFile");
            }
            if (target == null)
            {
                throw new ArgumentNullException("Target material can not be null");
            }
            // A meta load has no meta container of its own, hence null, and always targets one
            // IMaterial.
            var data = new MatMLSaxData(this, source, allowThreading,
                                        true, name, null, target);
            data.GlossaryMap = glossaryMap;
            CheckFileFormatAndDoLoad(data);
        }

        /// <summary>
        /// Convert the Qualifier enum to the proper XML string
        /// </summary>
        /// <param name="qualif">Qualifier enum to convert from</param>
        /// <returns>an XML qualifier string</returns>
        public static string EnumQualifierToString(Qualifier qualif)
        {
            // Maps each enum value to its XML name, e.g. ED_FieldUnits gives "Field Units";
            // TYPE_UNDEFINED, ED_Source and any out-of-range cast value fall to the default "TYPE
            // UNDEFINED".
            switch (qualif)
            {
                case Qualifier.ED_Units:
                    return QUALIFIER_STR_UNITS;
                case Qualifier.ED_StateOfMatter:
                    return QUALIFIER_STR_STATE_OF_MATTER;
                case Qualifier.ED_AppendName:
                    return QUALIFIER_STR_APPEND_NAME;
                case Qualifier.ED_DefinitionMethod:
                    return QUALIFIER_STR_DEFINITION_METHOD;
                case Qualifier.ED_Display:
                    return QUALIFIER_STR_DISPLAY;
                case Qualifier.ED_VariableType:
                    return QUALIFIER_STR_VARIABLE_TYPE;
                case Qualifier.ED_BETA:
                    return QUALIFIER_STR_BETA;
                case Qualifier.ED_Offset:
                    return QUALIFIER_STR_OFFSET;
                case Qualifier.ED_Scale:
                    return QUALIFIER_STR_SCALE;
                case Qualifier.ED_Behavior:
                    return QUALIFIER_STR_BEHAVIOR;
                case Qualifier.ED_LocalizedName:
                    return QUALIFIER_STR_LOCALIZED_NAME;
                case Qualifier.ED_UserMat:
                    return QUALIFIER_STR_USERMAT;
                case Qualifier.ED_UserMatConstant:
                    return QUALIFIER_STR_USERMAT_CONSTANT;
                case Qualifier.ED_FieldVariable:
                    return QUALIFIER_STR_FIELD_VARIABLE;
                case Qualifier.ED_FieldVariableCompatible:
                    return QUALIFIER_STR_FIELD_VARIABLE_COMPATIBLE;
                case Qualifier.ED_AlgorithmType:
                    return QUALIFIER_STR_ALGORITHM_TYPE;
                case Qualifier.ED_Normalized:
                    return QUALIFIER_STR_NORMALIZED;
                case Qualifier.ED_Quantized:
                    return QUALIFIER_STR_Quantized;
                case Qualifier.ED_Cached:
                    return QUALIFIER_STR_Cached;
                case Qualifier.ED_DefaultData:
                    return QUALIFIER_STR_DEFUALT_DATA;
                case Qualifier.ED_LowerLimit:
                    return QUALIFIER_STR_LOWER_LIMIT;
                case Qualifier.ED_UpperLimit:
                    return QUALIFIER_STR_UPPER_LIMIT;
                case Qualifier.ED_Resolution:
                    return QUALIFIER_STR_RESOLUTION;
                case Qualifier.ED_FieldUnits:
                    return QUALIFIER_STR_FIELD_UNITS;
                case Qualifier.ED_Symbol:
                    return QUALIFIER_STR_SYMBOL;
                default:
                    return QUALIFIER_STR_TYPE_UNDEFINED;
            }
        }

        /// <summary>
        /// Convert an XML string to the Qualifier enum
        /// </summary>
        /// <param name="qualif">Qualifier xml string to convert from</param>
        /// <returns>Qualifier enum</returns>
        public static Qualifier QualifierStringToEnum(string qualif)
        {
            // Matching is exact and case-sensitive, so "units" gives TYPE_UNDEFINED while "Units"
            // gives ED_Units; a null name also reaches the default branch, since a switch on a
            // null string matches no constant case.
            switch (qualif)
            {
                case QUALIFIER_STR_UNITS:
                    return Qualifier.ED_Units;
                case QUALIFIER_STR_STATE_OF_MATTER:
                    return Qualifier.ED_StateOfMatter;
                case QUALIFIER_STR_APPEND_NAME:
                    return Qualifier.ED_AppendName;
                case QUALIFIER_STR_DEFINITION_METHOD:
                // Two names collapse into one key here, so a load data cannot hold both a
                // "Definition" and a "Definition Method" qualifier without the duplicate checks
                // comparing them.
                case QUALIFIER_STR_DEFINITION:
                    return Qualifier.ED_DefinitionMethod;
                case QUALIFIER_STR_DISPLAY:
                    return Qualifier.ED_Display;
                case QUALIFIER_STR_VARIABLE_TYPE:
                    return Qualifier.ED_VariableType;
                case QUALIFIER_STR_BETA:
                    return Qualifier.ED_BETA;
                case QUALIFIER_STR_OFFSET:
                    return Qualifier.ED_Offset;
                case QUALIFIER_STR_SCALE:
                    return Qualifier.ED_Scale;
                case QUALIFIER_STR_BEHAVIOR:
                    return Qualifier.ED_Behavior;
                case QUALIFIER_STR_LOCALIZED_NAME:
                    return Qualifier.ED_LocalizedName;
                case QUALIFIER_STR_USERMAT:
                    return Qualifier.ED_UserMat;
                case QUALIFIER_STR_USERMAT_CONSTANT:
                    return Qualifier.ED_UserMatConstant;
                case QUALIFIER_STR_FIELD_VARIABLE:
                    return Qualifier.ED_FieldVariable;
                case QUALIFIER_STR_FIELD_VARIABLE_COMPATIBLE:
                    return Qualifier.ED_FieldVariableCompatible;
                case QUALIFIER_STR_ALGORITHM_TYPE:
                    return Qualifier.ED_AlgorithmType;
                case QUALIFIER_STR_NORMALIZED:
                    return Qualifier.ED_Normalized;
                case QUALIFIER_STR_Quantized:
                    return Qualifier.ED_Quantized;
                case QUALIFIER_STR_Cached:
                    return Qualifier.ED_Cached;
                case QUALIFIER_STR_DEFUALT_DATA:
                    return Qualifier.ED_DefaultData;
                case QUALIFIER_STR_LOWER_LIMIT:
                    return Qualifier.ED_LowerLimit;
                case QUALIFIER_STR_UPPER_LIMIT:
                    return Qualifier.ED_UpperLimit;
                case QUALIFIER_STR_RESOLUTION:
                    return Qualifier.ED_Resolution;
                case QUALIFIER_STR_FIELD_UNITS:
                    return Qualifier.ED_FieldUnits;
                case QUALIFIER_STR_SYMBOL:
                    return Qualifier.ED_Symbol;
                default:
                    return Qualifier.TYPE_UNDEFINED;
            }
        }

        /// <summary>
        /// Converts a string to a double.  If the string is "infinity" or "-infinity"
        /// the function will return System.Double.MaxValue or System.Double.MinValue.
        /// A leading "&gt;" or "&lt;" nudges the parsed value slightly up or down.
        /// </summary>
        /// <param name="limitstring">Value to parse</param>
        /// <returns>The double equivalent of the given string</returns>
        public static double ProcessLimitString(string limitstring)
        {
            // Parses with the invariant culture and a wide set of styles, e.g. " 1,000.5 " gives
            // 1000.5 and "5-" gives -5 through AllowTrailingSign. On failure TryParse leaves value
            // at 0.0, which is what reaches the final return when nothing below matches.
            var value = 0.0;
            if (double.TryParse(limitstring,
                                NumberStyles.AllowLeadingWhite |
                                NumberStyles.AllowTrailingWhite |
                                NumberStyles.AllowLeadingSign |
                                NumberStyles.AllowTrailingSign |
                                NumberStyles.AllowDecimalPoint |
                                NumberStyles.AllowThousands |
                                NumberStyles.AllowExponent,
                                CultureInfo.InvariantCulture,
                                out value))
            {
                return value;
            }
            // Only the exact lowercase spellings are recognised, and they map to the largest and
            // smallest finite doubles rather than to the infinity values, so bounds stay finite.
            if (string.Compare(limitstring, "infinity") == 0)
            {
                return value = double.MaxValue;
            }
            else if (string.Compare(limitstring, "-infinity") == 0)
            {
                return value = double.MinValue;
            }
            else if (limitstring.StartsWith(">"))
            {
                limitstring = limitstring.Substring(1);
                if (double.TryParse(limitstring,
                                    NumberStyles.AllowLeadingWhite |
                                    NumberStyles.AllowTrailingWhite |
                                    NumberStyles.AllowLeadingSign |
                                    NumberStyles.AllowTrailingSign |
                                    NumberStyles.AllowDecimalPoint |
                                    NumberStyles.AllowThousands |
                                    NumberStyles.AllowExponent,
                                    CultureInfo.InvariantCulture,
                                    out value))
                {
                    // Zero has no magnitude to scale, so the nudge falls back to double.Epsilon,
                    // the smallest positive double; ">0" therefore gives a tiny positive value and
                    // "<0" a tiny negative one.
                    var trivial = value.Equals(0.0) ? double.Epsilon : 1.0e-10 * Math.Abs(value);
                    return value + trivial;
                }
            }
            else if (limitstring.StartsWith("<"))
            {
                limitstring = limitstring.Substring(1);
                if (double.TryParse(limitstring,
                                    NumberStyles.AllowLeadingWhite |
                                    NumberStyles.AllowTrailingWhite |
                                    NumberStyles.AllowLeadingSign |
                                    NumberStyles.AllowTrailingSign |
                                    NumberStyles.AllowDecimalPoint |
                                    NumberStyles.AllowThousands |
                                    NumberStyles.AllowExponent,
                                    CultureInfo.InvariantCulture,
                                    out value))
                {
                    var trivial = value.Equals(0.0) ? double.Epsilon : 1.0e-10 * Math.Abs(value);
                    return value - trivial;
                }
            }

            // Reached when the text after a leading marker does not parse, or the text matches
            // nothing; the result is then 0.0 from the failed TryParse.
            return value;
        }

        #region Top level Load, read, and migrate virtual helper functions

        /// <summary>
        /// Core multithreading/single threaded load algorithm for MatML Loaded Materials.
        /// </summary>
        /// <param name="data">Container and interface to the Source data and sorting algorithm</param>
        protected virtual void DoLoad(MatMLSaxData data)
        {
            // SharedLoadData carries everything the workers share during one load: the details
            // lookups, the work queue, the material load list and the failure and completion
            // flags.
            var loadData = new SharedLoadData(data);
            DoLoad(loadData);
        }

        /// <summary>
        /// Core multithreading/single threaded load algorithm for MatML Loaded Materials.
        /// </summary>
        /// <param name="loadData"></param>
        protected virtual void DoLoad(SharedLoadData loadData)
        {
            // ReadMatMLFormatElements returns with the base reader on the MatML_Doc start element;
            // any other position means format detection and this method are out of step.
            if (loadData.Data.BaseReader.Name != ELEMENT_MAT_ML_DOC || loadData.Data.BaseReader.NodeType != XmlNodeType.Element)
            {
                throw new InvalidFormatException("Expected MatML_Doc Element, but was " + loadData.Data.BaseReader.Name);
            }

            // Two independent clones of the MatML_Doc subtree: index 0 walks the Metadata section
            // and index 1 walks the materials, so metadata and materials can be read at the same
            // time by different threads.
            var xmlReaders = new CustomXmlTextReader[2];
            loadData.Data.BaseReader.MultiCloneXmlSubtreeAndContinue(xmlReaders);
            // Each clone starts before its first node, so one Read is needed before either can be
            // inspected.
            xmlReaders[0].Read();
            xmlReaders[1].Read();

            if (loadData.Data.UseMultipleThreads)
            {
                // In threaded mode metadata is read on its own thread while this thread goes on to
                // the materials; property creation later spins until the details it needs arrive.
                ReadMetadataAsync(loadData, xmlReaders[0]);
            }
            else
            {
                // In single-threaded mode all metadata is read before any material, so every
                // details lookup in FillPRLoadDataDetails finds its entry on the first try.
                ReadMetadata(loadData, xmlReaders[0]);
            }

            // Any node shallower than this depth ends the material loop in
            // CheckCompletedMaterialElements.
            loadData.MaterialDataDepth = loadData.Data.BaseReader.Depth;
            // Returns only after all materials are finished; in threaded mode that includes
            // joining the worker threads.
            DelegateReadMaterials(loadData, xmlReaders[1]);

            // Transfer and lookup ids name materials that must already be in the target, so both
            // blocks are read from the base reader only after the materials are complete.
            DelegateReadTransferData(loadData);
            DelegateReadLookupDataIds(loadData);

            xmlReaders[1].Close();
            loadData.Data.Close();


            // Finally, add the defaults from the read.

            if (loadData.Data.IsMaterialCollRead)
            {
                foreach (var key in loadData.DefaultMaterialDict.Keys)
                {
                    var mat = loadData.DefaultMaterialDict[key];
                    loadData.Data.TargetMaterialColl.SetDefault(key, mat);
                }
            }

            // Only LoadMetaFile sets a map; Dictionary.Add throws ArgumentException if two
            // materials define the same glossary term.
            if (loadData.Data.GlossaryMap != null)
            {
                foreach (var materialData in loadData.MaterialLoadDataList)
                {
                    if (materialData.HasGlossary)
                    {
                        foreach (var kvp in materialData.FinalGlossaryMap)
                        {
                            loadData.Data.GlossaryMap.Add(kvp.Key, kvp.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to check whether a data is provided of MatML file format
        /// </summary>
        /// <param name="data">Data to be tested</param>
        /// <param name="format">MatML format</param>
        /// <param name="version">MatML version</param>
        /// <returns>True if able to read the data else false</returns>
        protected virtual bool DoCanRead(MatMLSaxData data, out string format, out string version)
        {
            // A legacy source always reports a fixed version and the MatML30 format; everything
            // else reports MatML31 with the version read from the EngineeringData element, which
            // stays unset for a raw MatML_Doc file.
            version = data.Version;
            if (data.IsLegacy)
            {
                version = "12.0.1.0";
                format = "MatML30";
            }
            else
            {
                format = "MatML31";
            }

            // Rejection happens through exceptions in ReadMatMLFormatElements, so reaching here
            // always means the data is readable.
            return true;
        }

        /// <summary>
        /// Read the first few elements of the given Xml file to see if the format and
        /// version are of the type supported by this class.  This function ensures that the 
        /// object model within the Xml file is in sync with the version attribute.
        /// </summary>
        /// <param name="data">Data object which contains the source data</param>
        protected virtual void ReadMatMLFormatElements(MatMLSaxData data)
        {
            // All depths below are measured from where scanning starts, so the accepted layouts
            // are EngineeringData(0) / Materials(1) / MatML_Doc(2), a bare MatML_Doc at 0, or a
            // legacy root at 0.
            var startDepth = data.BaseReader.Depth;
            var foundElement = false;

            while (!data.BaseReader.EOF)
            {
                data.BaseReader.Read();
                var currDepth = data.BaseReader.Depth - startDepth;

                if (data.BaseReader.NodeType == XmlNodeType.Element)
                {
                    switch (data.BaseReader.Name)
                    {
                        // EngineeringData is the only case that breaks out of the switch; every
                        // other case continues or returns, so the version check after the switch
                        // runs for this element alone.
                        case ELEMENT_ENGINEERING_DATA:
                            if (currDepth != 0)
                            {
                                throw new FormatNotSupportedException("Invalid Format");
                            }
                            break;
                        case ELEMENT_MATERIALS:
                            if (currDepth != 1)
                            {
                                throw new FormatNotSupportedException("Invalid Format : Unexpected Materials Element");
                            }
                            continue;
                        // MatML_Doc is where detection ends; returning leaves the base reader on
                        // its start element, which DoLoad requires.
                        case ELEMENT_MAT_ML_DOC:
                            if (currDepth != 2 && currDepth != 0)
                            {
                                throw new InvalidFormatException("Invalid Format : Unexpected MatMLDoc Element.");
                            }
                            // At depth 2 the document must already have passed an EngineeringData
                            // element, whose version check set foundElement.
                            if (!foundElement && currDepth > 0)
                            {
                                throw new InvalidFormatException("Invalid Format : No EngineeringData root element was found");
                            }
                            // A bare MatML_Doc has no version attribute to read, so legacy status
                            // is decided from the document body instead.
                            if (currDepth == 0)
                            {
                                data.IsRawMatMLFile = true;
                                data.IsLegacy = IsDataLegacy(data);
                            }
                            return;
                        case ELEMENT_LEGACY_MELMEDEX_ENGG_DATA:
                            if (currDepth != 0)
                            {
                                throw new FormatNotSupportedException("Invalid Format : Expected Legacy Element to be the root element");
                            }
                            // Legacy is decided from the root element alone; nothing further is
                            // scanned.
                            data.IsLegacy = true;
                            return;
                        case ELEMENT_LEGACY_MATERIAL_DATA:
                            if (currDepth != 1)
                            {
                                throw new FormatNotSupportedException("Invalid Format : Unexpected MaterialData Element");
                            }
                            continue;
                        // Comments, whitespace and unexpected element names before the MatML_Doc
                        // are passed over without validation.
                        default:
                            continue;
                    }

                    // See what version we're dealing with

                    var ver = data.BaseReader.GetAttribute(ATTRIBUTE_VERSION);
                    var id = data.BaseReader.GetAttribute(ATTRIBUTE_ID);
                    if (string.IsNullOrEmpty(ver))
                    {
                        throw new FormatNotSupportedException("Invalid Format : Expected version attribute on EngineeringData element.");
                    }

                    data.Version = ver;

                    // The Version constructor throws on text such as "abc" or "12"; CanRead turns
                    // that into false, while Load lets it propagate.
                    var readVersion = new Version(ver);
                    readVersion = new Version(readVersion.Major, readVersion.Minor);
                    var currentVersion = new Version(VersionUtils.CurrentVersion.Major, VersionUtils.CurrentVersion.Minor);

                    if (readVersion > currentVersion)
                    {
                        throw new VersionNotSupportedException("Invalid Version : The MatML version is newer than the current product version.");
                    }

                    if (!string.IsNullOrEmpty(id) && id == META_FLAG)
                    {
                        data.IsMetaFile = true;
                    }

                    foundElement = true;
                }
            }

            // The stream ended before any MatML_Doc or legacy root, so there is nothing to load.
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Decides legacy status of a bare MatML_Doc by what follows BulkDetails: if the node after
        /// the BulkDetails end element is named Metadata the data is legacy. A document with no
        /// BulkDetails at all is treated as legacy.
        /// </summary>
        private static bool IsDataLegacy(MatMLSaxData data)
        {
            var isLegacy = true;

            // A fresh reader is used so the base reader's position, which DoLoad depends on, is
            // not moved by this look-ahead.
            using (var clone = CloneReader(data))
            {
                while (!clone.EOF)
                {
                    if (clone.Name == ELEMENT_BULK_DETAILS)
                    {
                        // Skips to the BulkDetails end element and one node further, so the name
                        // checked next is that of the node following it.
                        clone.MoveToEndElement(ELEMENT_BULK_DETAILS);
                        clone.Read();
                        isLegacy = clone.Name == ELEMENT_METADATA;
                        break;
                    }

                    clone.Read();
                }
            }

            return isLegacy;
        }

        /// <summary>
        /// Makes a copy of the reader at the specified data
        /// </summary>
        /// <param name="data">Data object which contains the file information</param>
        /// <returns>A read cleared read only copy of the reader at position</returns>
        public static CustomXmlTextReader CloneReader(MatMLSaxData data)
        {
            var currentReader = data.BaseReader;

            var line = currentReader.LineNumber;
            var lp = currentReader.LinePosition;
            // A file source is reopened by path and a string source is wrapped in a StringReader;
            // the caller owns the returned reader and must dispose it.
            currentReader = data.IsFileRead ?
                new CustomXmlTextReader(data.SourceFile) :
                new CustomXmlTextReader(new StringReader(data.SourceFile));
            while (!currentReader.EOF)
            {
                if (line == currentReader.LineNumber && lp == currentReader.LinePosition)
                {
                    break;
                }
                currentReader.Read();
            }

            return currentReader;
        }

        #endregion

        #region Worker Thread load functions

        /// <summary>
        /// Code to execute within a worker thread to read in the metadata from the file
        /// </summary>
        /// <param name="metaLoadData">The encapsulated Meta specific data</param>
        protected virtual void ReadMetadataWorker(MatMLThreadableDataBase metaLoadData)
        {
            // The clone starts at MatML_Doc, so the reader first skips forward to the Metadata
            // start element before collecting details.
            metaLoadData.XmlReader.MoveToStartElement(ELEMENT_METADATA);
            var reader = metaLoadData.XmlReader;

            while (!reader.EOF)
            {
                switch (reader.Name)
                {
                    // Each details block is parsed completely by its builder and published to the
                    // shared data, where property creation looks it up by id.
                    case ELEMENT_DATASOURCE_DETAILS:
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            throw new InvalidFormatException("Unexpected DataSourceDetails End Element");
                        }
                        var dsDetails = BuildDataSourceDetails(reader);
                        metaLoadData.SharedData.AddDSDetails(dsDetails);
                        break;

                    case ELEMENT_PARAMETER_DETAILS:
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            throw new InvalidFormatException("Unexpected ParameterDetails End Element");
                        }
                        var paDetails = BuildPADetails(reader);
                        metaLoadData.SharedData.AddPADetails(paDetails);
                        break;

                    case ELEMENT_PROPERTY_DETAILS:
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            throw new InvalidFormatException("Unexpected PropertyDetails End Element");
                        }
                        var prDetails = BuildPRDetails(reader);
                        metaLoadData.SharedData.AddPRDetails(prDetails);
                        break;

                    case ELEMENT_METADATA:
                        // The Metadata end element finishes the section; the three completion
                        // flags are set on this path and on the end-of-stream path below, so
                        // waiters on metadata completion are released either way.
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            metaLoadData.SharedData.PADetailsLoadComplete = true;
                            metaLoadData.SharedData.PRDetailsLoadComplete = true;
                            metaLoadData.SharedData.DSDetailsLoadComplete = true;
                            return;
                        }
                        break;
                }

                reader.Read();
            }
            metaLoadData.SharedData.PADetailsLoadComplete = true;
            metaLoadData.SharedData.PRDetailsLoadComplete = true;
            metaLoadData.SharedData.DSDetailsLoadComplete = true;
            metaLoadData.XmlReader.Close();
        }

        /// <summary>
        /// Code to execute within a worker thread to read in a full material from the file
        /// </summary>
        /// <param name="materialLoadData">The encapsulated Material specific data</param>
        protected virtual void ReadMaterialWorker(MaterialLoadData materialLoadData)
        {
            // Work items are created with the reader on the Material start element; any other
            // position means the item was queued wrongly.
            if (materialLoadData.XmlReader.Name != ELEMENT_MATERIAL ||
                materialLoadData.XmlReader.NodeType != XmlNodeType.Element)
            {
                throw new InvalidFormatException("Expected Material Start Element.");
            }

            // Once a named single-material load has found its match, later materials are completed
            // without being parsed.
            if (materialLoadData.SharedData.NamedMaterialFound)
            {
                // we can just complete this thread now.
                materialLoadData.SharedData.CompleteMaterialLoadData(materialLoadData);
                return;
            }

            var materialName = string.Empty;

            var reader = materialLoadData.XmlReader;
            // Depth checks below are relative to the Material element, so the material's Name must
            // be exactly two levels down.
            var materialDepth = reader.Depth;
            var propertyFound = false;

            while (!reader.EOF)
            {
                var currDepth = reader.Depth - materialDepth;

                switch (reader.Name)
                {
                    case ELEMENT_MATERIAL:
                        // Default-material flags are attributes on the Material start element
                        // itself.
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Read default materials attributes
                            ReadDefaultMaterials(materialLoadData, reader);
                        }
                        else
                        {
                            // In threaded mode a material without properties has no property
                            // create step to finalize it, so it is added to the target and
                            // completed here; materials with properties are finalized after their
                            // last property instead.
                            if (materialLoadData.Data.UseMultipleThreads && materialLoadData.PRLoadDataList.Count == 0)
                            {
                                materialLoadData.SharedData.AddCompletedMaterialToTarget(materialLoadData);
                                materialLoadData.SharedData.CompleteMaterialLoadData(materialLoadData);
                            }
                            // Moves past the Material end element. In threaded mode the reader is
                            // this material's own clone and is closed; in single-threaded mode it
                            // is the shared materials reader and must stay open.
                            reader.Read();
                            if (materialLoadData.Data.UseMultipleThreads)
                            {
                                reader.Close();
                            }
                            return;
                        }
                        break;

                    case ELEMENT_NAME:
                        if (currDepth != 2)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Name Element");
                        }

                        materialName = reader.ReadElementInnerText();
                        // The glossary entry for the material's name is attached before the
                        // empty-name check, so an empty name looks up the glossary with an empty
                        // key before the exception.
                        var glossaryPair = materialLoadData.GetGlossaryItem(materialName);
                        materialLoadData.Material.Glossary = glossaryPair.Value;

                        if (string.IsNullOrEmpty(materialName))
                        {
                            throw new InvalidFormatException("Invalid Format : Empty Name Element on Material");
                        }

                        // Names of the form "A::NameInSource::B" carry two values, e.g.
                        // "Steel::NameInSource::Steel 2" gives display name "Steel" and transfer
                        // id "Steel 2" once decoded. RemoveEmptyEntries drops blanks, so exactly
                        // three non-empty parts with the marker in the middle are required.
                        string[] pnamesep = { "::" };
                        var pnames = materialName.Split(pnamesep, StringSplitOptions.RemoveEmptyEntries);
                        if (pnames.Length == 3 && pnames[1] == "NameInSource")
                        {
                            materialLoadData.Material.DisplayName = Util.Separator.DecodeString(pnames[0]);
                            var differentDescription = Util.Separator.DecodeString(pnames[2]);
                            // If setting DataTransferID throws, the second value is stored as
                            // NameInSource instead.
                            try
                            {
                                materialLoadData.Material.DataTransferID = differentDescription;
                            }
                            catch
                            {
                                // just in case we are in a reader which does not yet implement this.
                                materialLoadData.Material.NameInSource = differentDescription;
                            }
                        }
                        else
                        {
                            materialLoadData.Material.DisplayName = materialName;
                        }

                        // Single-material loads keep only the material whose display name equals
                        // the requested name, compared case-insensitively.
                        if (materialLoadData.Data.IsMaterialRead && materialLoadData.Data.HasNamedMaterial)
                        {
                            if (string.Compare(materialLoadData.Material.DisplayName, materialLoadData.Data.NamedMaterial, true) != 0)
                            {
                                // A non-matching material is marked ignored and skipped to its end
                                // element; the single-threaded caller sees IgnoreMaterial and
                                // never runs the second stage for it.
                                materialLoadData.IgnoreMaterial = true;

                                if (materialLoadData.Data.UseMultipleThreads)
                                {
                                    materialLoadData.SharedData.CompleteMaterialLoadData(materialLoadData);
                                }
                                reader.MoveToEndElement(ELEMENT_MATERIAL);
                                return;
                            }
                            // Setting this stops both material loops and makes later material
                            // items complete without parsing.
                            materialLoadData.SharedData.NamedMaterialFound = true;
                        }
                        break;

                    case ELEMENT_DESCRIPTION:
                        materialLoadData.Material.Description = reader.ReadElementInnerText();
                        break;

                    case ELEMENT_PROPERTY_DATA:
                        // All PropertyData elements of a material are consumed in one pass that
                        // runs to the BulkDetails end, so meeting PropertyData a second time means
                        // they were split by other elements.
                        if (propertyFound)
                        {
                            throw new InvalidFormatException(
                                "Property Data has already been read for this material.  Check to make sure your Property Data are continuous in the file.");
                        }
                        DelegateReadProperties(materialLoadData, reader);
                        propertyFound = true;
                        break;

                    case ELEMENT_GLOSSARY:
                        ReadGlossary(materialLoadData);
                        break;

                    // Nothing is skipped here, so the loop descends into BulkDetails and sees its
                    // Name, Description, PropertyData and Glossary children.
                    case ELEMENT_BULK_DETAILS:
                        // don't read this yet, it won't have completed.
                        break;

                    // Unknown elements are skipped whole by moving to their own end element, so
                    // their children are never mistaken for material content.
                    default:
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            reader.MoveToEndElement(reader.Name);
                        }
                        break;
                }
                reader.Read();
            }
            // Reaching EOF without the Material end element means the document is truncated.
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Code to execute within a worker thread to read in part of a material - a property
        /// </summary>
        /// <param name="prLoadData">The encapsulated property specific data</param>
        protected virtual void ReadPropertyDataWorker(PRLoadData prLoadData)
        {
            // Work items are created with the reader on the PropertyData start element; any other
            // position means the item was queued wrongly.
            if (prLoadData.XmlReader.Name != ELEMENT_PROPERTY_DATA ||
                prLoadData.XmlReader.NodeType != XmlNodeType.Element)
            {
                throw new InvalidFormatException("Invalid Format : Expected a property data element");
            }

            var reader = prLoadData.XmlReader;
            var propertyDateDepth = reader.Depth;

            while (!reader.EOF)
            {
                var currDepth = reader.Depth - propertyDateDepth;

                switch (reader.Name)
                {
                    case ELEMENT_PROPERTY_DATA:
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // The PropertyData attributes (property id, source, delimiter, limits,
                            // occurrences) are read before any child, so the delimiter is known
                            // before qualifiers are parsed.
                            ReadAndSetPropertyDataAttributes(prLoadData, reader);
                        }
                        else
                        {
                            // In threaded mode the clone is closed and the same item is queued
                            // again so its create stage runs later on a worker; in single-threaded
                            // mode the caller invokes it a second time directly.
                            reader.Read();
                            if (prLoadData.Data.UseMultipleThreads)
                            {
                                reader.Close();
                                prLoadData.SharedData.EnqueueWorkItem(prLoadData);
                            }
                            return;
                        }
                        break;
                    case ELEMENT_DATA:
                        // Only Data directly under PropertyData is the property's own value; Data
                        // inside a ParameterValue is consumed by BuildPALoadData, which reads
                        // through to that ParameterValue's end.
                        if (currDepth != 1)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Data Element at incorrect depth");
                        }
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Data EndElement");
                        }

                        var formatStr = string.Empty;
                        string value;
                        ReadDataElement(reader, out formatStr, out value);
                        prLoadData.SetData(value, formatStr);
                        break;

                    case ELEMENT_QUALIFIER:
                        if (currDepth != 1)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Qualifier Element at incorrect depth");
                        }
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Qualifier EndElement");
                        }

                        var propertyQualifier = BuildQualifierLoadData(reader);
                        // The property's delimiter is copied onto the qualifier so its raw value
                        // is split into ParsedValues the same way as the data.
                        propertyQualifier.Delimiter = prLoadData.Delimiter;
                        // A known qualifier may repeat only with an identical raw value, e.g. two
                        // "Behavior" qualifiers both "Isotropic" are accepted while "Isotropic"
                        // and "Orthotropic" throw. Unknown names all share TYPE_UNDEFINED and skip
                        // this check.
                        if (propertyQualifier.QualifierEnum != Qualifier.TYPE_UNDEFINED &&
                            prLoadData.ContainsQualifierLD(propertyQualifier.QualifierEnum))
                        {
                            var existingQual = prLoadData.GetQualifierLD(propertyQualifier.QualifierEnum);
                            if (existingQual.QualifierRawValue != propertyQualifier.QualifierRawValue)
                            {
                                var exceptionString = string.Format(
                                  "Invalid Format : Duplicate Qualifier <{0}> on ParameterValue in material {1}",
                                  propertyQualifier.QualifierName,
                                  prLoadData.ParentMaterialData.Material.NameInSource);
                                throw new InvalidFormatException(exceptionString);
                            }
                        }
                        prLoadData.AddQualifierLD(propertyQualifier);


                        break;

                    case ELEMENT_PARAMETER_VALUE:
                        // Parameter values are kept in document order; CreatePropretyWorker adds
                        // their variables in that same order.
                        var paValue = BuildPALoadData(prLoadData, reader);
                        prLoadData.PALoadDataList.Add(paValue);

                        break;
                }

                // We might have already incremented read to the next node
                reader.Read();
            }
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Code to execute within a worker thread to create a FResult Dataset and assign it
        /// to the right material and property from the data read in by the other threads
        /// </summary>
        /// <param name="prLoadData">The encapsulated Meta specific data</param>
        protected virtual void CreatePropretyWorker(PRLoadData prLoadData)
        {
            // Blocks until the metadata for this property and each of its parameters is available,
            // then copies it in; migration and qualification both read those details.
            FillPRLoadDataDetails(prLoadData);
            // Migration runs before QualifyProperty because it can move a Definition Method value
            // into Behavior, which QualifyProperty then reads.
            MigratePRLoadData(prLoadData);

            QualifyProperty(prLoadData);

            // The three flags below reduce to one rule for every parameter: a parameter variable
            // is added as dependent exactly when the data is not a dash and the property is not
            // qualified; otherwise it is independent. For example, qualified numeric data gives
            // independent parameters, and unqualified numeric data gives dependent ones.
            var isZeroDimProperty = false;
            var isDashed = false;
            var allQualified = false;
            if (!prLoadData.IsQualified && prLoadData.HasData && !prLoadData.DataIsDash)
            {
                isZeroDimProperty = true;
            }

            if (prLoadData.HasData && prLoadData.DataIsDash)
            {
                isDashed = true;
            }

            if (!prLoadData.DataIsDash && !prLoadData.IsQualified)
            {
                allQualified = true;
            }

            var bIsDataIndependent = false;

            // Builds the property data, including the property's own variable when its data is not
            // a dash.
            var NewMaterialPropetyData = BuildMaterialPropertyData(prLoadData);

            // The table is marked incomplete while parameter variables are added and marked
            // complete again after the loop.
            if (NewMaterialPropetyData is VariableTable)
            {
                (NewMaterialPropetyData as VariableTable).IsComplete = false;

            }

            foreach (var loadData in prLoadData.PALoadDataList)
            {
                bIsDataIndependent = true;

                if (isZeroDimProperty)
                {
                    bIsDataIndependent = false;
                }
                if (isDashed)
                {
                    bIsDataIndependent = true;
                }
                if (allQualified)
                {
                    bIsDataIndependent = false;
                }

                if (loadData.ContainsQualifierLD(Qualifier.ED_AppendName))
                {
                    loadData.AppendName = loadData.GetQualifierLD(Qualifier.ED_AppendName).QualifierRawValue;
                }

                // The material-property parameter names the property's type through its raw data
                // instead of contributing a variable.
                if (loadData.PADetails.IsMaterialPropertyFlag)
                {
                    prLoadData.MaterialProperty.TypeName = loadData.RawData;
                }
                else
                {
                    var glossaryPair = loadData.ParentMaterialData.GetGlossaryItem(loadData.Name);
                    loadData.SetGlossaryData(glossaryPair.Key, glossaryPair.Value);

                    IDataVariable NewVariable = null;
                    // A meta file reuses a variable already present with the same type name;
                    // otherwise, or when none exists, a new variable is created with the qualifier
                    // names and added.
                    if (loadData.Data.IsMetaFile)
                    {
                        NewVariable = NewMaterialPropetyData.GetVariableByType(loadData.Name) as IMaterialVariable;
                    }
                    if (NewVariable == null)
                    {
                        NewVariable = (NewMaterialPropetyData as VariableTable).CreateVariable(loadData.Name, loadData.AllQualifiers.Select(data => data.QualifierName), null);
                        NewMaterialPropetyData.AddVariable(NewVariable, bIsDataIndependent);
                    }


                    // Options variables skip min/max handling, and their TypeName is overwritten
                    // with the raw data after ProcessMaterialVariable has set it to the parameter
                    // name.
                    if (NewVariable is OptionsVariableClass)
                    {
                        ProcessMaterialVariable(loadData, NewVariable, string.Empty, true);
                        NewVariable.TypeName = loadData.RawData;
                    }
                    else
                    {
                        ProcessMaterialVariable(loadData, NewVariable, string.Empty, false);
                    }
                }
            }

            if (NewMaterialPropetyData is VariableTable)
            {
                (NewMaterialPropetyData as VariableTable).IsComplete = true;
            }

            prLoadData.MaterialProperty.MaterialPropertyDatas.Add(NewMaterialPropetyData);

            // In threaded mode the parent material is queued for finalization once
            // CompletePropertyCreate reports it ready; in single-threaded mode the material's own
            // second invoke finalizes it.
            if (prLoadData.Data.UseMultipleThreads)
            {
                var ready = prLoadData.ParentMaterialData.CompletePropertyCreate(prLoadData, NewMaterialPropetyData);
                if (ready)
                {
                    prLoadData.SharedData.EnqueueWorkItem(prLoadData.ParentMaterialData);
                }
            }
        }

        /// <summary>
        /// Code to execute within a worker thread to finalize a material and 
        /// add it to the material collection or export it.
        /// </summary>
        /// <param name="materialLoadData">The encapsulated Material and Property Data</param>
        protected virtual void FinalizeMaterialWorker(MaterialLoadData materialLoadData)
        {
            // Merge the properties - This is linear over propertyloaddata objects
            MergeMaterialProperties(materialLoadData);


            // Add the material to the material collectiont - This is linear over properties
            var finalMaterialProperties = new List<IMaterialProperty>(materialLoadData.FinalizedMaterialProperties);
            foreach (var property in finalMaterialProperties)
            {
                // Thermal expansion without a definition method defaults to Secant and Isotropic
                // on the property and on its expansion and reference-temperature data, where
                // present.
                if (property.TypeName == "Coefficient of Thermal Expansion" &&
                    string.IsNullOrEmpty(property.DefinitionMethod))
                {
                    var CTExDataVar = property.GetMaterialPropertyDataByQualifier("Coefficient of Thermal Expansion", null);
                    var CTExRefTempVar = property.GetMaterialPropertyDataByQualifier("Reference Temperature", null);
                    property.DefinitionMethod = "Secant";
                    property.Behavior = ISOTROPIC;
                    if (CTExDataVar != null)
                    {
                        CTExDataVar.DefinitionMethod = "Secant";
                        CTExDataVar.Behavior = ISOTROPIC;
                    }
                    if (CTExRefTempVar != null)
                    {
                        CTExRefTempVar.DefinitionMethod = "Secant";
                        CTExRefTempVar.Behavior = ISOTROPIC;
                    }
                }

                // A property that already has qualifiers of its own is not searched for a
                // qualifier set shared by all of its data.
                IQualifierColl commonArchived = null;
                bool foundCommon = true;

                if (property.QualifierColl.Count > 0)
                {
                    foundCommon = false;
                }

                IQualifier foundDataSet = null;
                IQualifier foundInfo = null;
                bool isDataSetCommon = true;

                foreach (IMaterialPropertyData data in property.MaterialPropertyDatas)
                {
                    // The source qualifier holds a DataSourceDetails id at this point; when a
                    // matching details entry exists its Name replaces the id, e.g. an id of "ds1"
                    // becomes that source's name.
                    IQualifier foundQualifier = data.GetQualifierByName(MatMLXmlTextReader.ATTRIBUTE_SOURCE);
                    if (foundQualifier != null)
                    {
                        DSDetails dsDetails;
                        if (materialLoadData.SharedData.GetDSDetails(foundQualifier.Qualification, out dsDetails))
                        {
                            if (dsDetails != null)
                            {
                                ((QualifierClass)foundQualifier).Qualification = dsDetails.Name;
                            }
                        }
                    }

                    // Data Set and Data Set Information count as common only if every data after
                    // the first occurrence carries an equal value. For example, values A, A, A
                    // stay common; A, B or A, missing do not, while a missing value before the
                    // first A does not break it.
                    IQualifier dataVar = data.GetQualifierByName("Data Set");

                    if (dataVar != null)
                    {
                        if (foundDataSet == null)
                        {
                            foundDataSet = dataVar;
                        }
                        else if (!foundDataSet.Equals(dataVar))
                        {
                            isDataSetCommon = false;
                        }
                    }
                    else if (foundDataSet != null)
                    {
                        isDataSetCommon = false;
                    }

                    dataVar = data.GetQualifierByName("Data Set Information");
    
                    if (dataVar != null)
                    {
                        if (foundInfo == null)
                        {
                            foundInfo = dataVar;
                        }
                        else if (!foundInfo.Equals(dataVar))
                        {
                            isDataSetCommon = false;
                        }
                    }
                    else if (foundInfo != null)
                    {
                        isDataSetCommon = false;
                    }
                    // The qualifier set counts as shared only when every data has a non-empty
                    // qualifier collection and all are equal; one empty or different collection
                    // clears foundCommon.
                    if (foundCommon)
                    {
                        if (data.QualifierColl.Count == 0)
                        {
                            foundCommon = false;
                        }
                        else if (commonArchived == null)
                        {
                            commonArchived = data.QualifierColl;
                        }
                        else if (!commonArchived.Equals(data.QualifierColl))
                        {
                            foundCommon = false;
                        }
                    }
                }

                // A shared qualifier set becomes the property's active qualifiers.
                if (foundCommon && commonArchived != null)
                {
                    (property as MaterialPropertyClass).SetActiveQualifierColl(commonArchived);
                }

                // Without a shared set, a common Data Set and/or Data Set Information pair alone
                // forms the active qualifiers; nothing is set if neither was found.
                if (!foundCommon && isDataSetCommon)
                {
                    IQualifierColl newActiveColl = new QualifierCollClass();
                    if (foundDataSet != null)
                    {
                        newActiveColl.Add(foundDataSet);
                    }
                    if (foundInfo != null)
                    {
                        newActiveColl.Add(foundInfo);
                    }
                    if(newActiveColl.Count > 0)
                    {
                        (property as MaterialPropertyClass).SetActiveQualifierColl(newActiveColl);
                    }
                }

                materialLoadData.Material.MaterialProperties.Add((IMaterialProperty)property);
            }
            // The finished material is handed to the shared data for addition to the target.
            materialLoadData.SharedData.AddCompletedMaterialToTarget(materialLoadData);

            if (materialLoadData.Data.UseMultipleThreads)
            {
                materialLoadData.SharedData.CompleteMaterialLoadData(materialLoadData);
            }
        }

        #endregion

        #region Shared worker helper functions

        /// <summary>
        /// Helper function to read in a PADetails XmlElement
        /// </summary>
        /// <param name="reader">The reader at a PADetails element</param>
        /// <returns>A smart object out PADetails</returns>
        protected virtual PADetails BuildPADetails(CustomXmlTextReader reader)
        {
            // Reads one ParameterDetails through to its end element and returns the collected
            // name, units, unitless flag, material-property flag and id.
            if (reader.Name != ELEMENT_PARAMETER_DETAILS)
            {
                throw new InvalidFormatException("Invalid Format : Excepted a ParameterDetails Element");
            }

            var unitName = string.Empty;
            var unitSystem = string.Empty;
            var quantityName = string.Empty;
            var nameflag = false;
            var name = string.Empty;
            var isMaterialProperty = false;
            var hasUnitless = false;
            var id = string.Empty;
            var currentDepth = reader.Depth;

            while (!reader.EOF)
            {
                var diffDepth = reader.Depth - currentDepth;
                switch (reader.Name)
                {
                    case ELEMENT_PARAMETER_DETAILS:
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            // The end element is the only normal exit; the values gathered so far
                            // become the details.
                            return new PADetails(name, unitName, unitSystem, quantityName, nameflag, hasUnitless, isMaterialProperty, id);
                        }
                        // The id is mandatory because property load data finds parameter details
                        // by this id.
                        id = reader.GetAttribute(ATTRIBUTE_ID);
                        if (string.IsNullOrEmpty(id))
                        {
                            throw new InvalidFormatException("Invalid Format : Expected ParameterDetail to have an id attribute.  Line : " + reader.LineNumber);
                        }
                        break;

                    case ELEMENT_NAME:
                        // Only a Name directly under ParameterDetails is accepted; a Name nested
                        // inside Units or another child throws.
                        if (diffDepth != 1)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Name Elment");
                        }
                        name = reader.ReadElementInnerText();
                        if (name.CompareTo(MATERIAL_PROPERTY) == 0)
                        {
                            isMaterialProperty = true;
                        }
                        break;

                    case ELEMENT_UNITS:
                        ReadUnits(reader, out unitName, out unitSystem, out quantityName);
                        // nameflag records that at least one Unit element contributed to the unit
                        // name.
                        if (unitName != string.Empty)
                        {
                            nameflag = true;
                        }
                        break;

                    case ELEMENT_UNITLESS:
                        ReadUnitless(reader, out hasUnitless);
                        break;
                }

                reader.Read();
            }
            throw new Exception("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Helper function to read in a PRDetails XmlElement
        /// </summary>
        /// <param name="reader">The reader at a PRDetails element</param>
        /// <returns>A smart object out PRDetails</returns>
        protected virtual PRDetails BuildPRDetails(CustomXmlTextReader reader)
        {
            // Same structure as BuildPADetails for PropertyDetails, without the material-property
            // flag.
            if (reader.Name != ELEMENT_PROPERTY_DETAILS)
            {
                throw new InvalidFormatException("Invalid Format : Excepted a PropertyDetails Element");
            }

            var unitName = string.Empty;
            var unitSystem = string.Empty;
            var quantityName = string.Empty;
            var nameflag = false;
            var name = string.Empty;
            var hasUnitless = false;
            var id = string.Empty;
            var currentDepth = reader.Depth;
            while (!reader.EOF)
            {
                var diffDepth = reader.Depth - currentDepth;
                switch (reader.Name)
                {
                    case ELEMENT_PROPERTY_DETAILS:
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            return new PRDetails(name, unitName, unitSystem, quantityName, nameflag, hasUnitless, id);
                        }
                        id = reader.GetAttribute(ATTRIBUTE_ID);
                        if (string.IsNullOrEmpty(id))
                        {
                            throw new InvalidFormatException("Invalid Format : Expected PropertyDetail to have an id attribute.  On Line : " + reader.LineNumber);
                        }
                        break;

                    case ELEMENT_NAME:
                        if (diffDepth != 1)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Name Elment");
                        }
                        name = reader.ReadElementInnerText();
                        break;

                    case ELEMENT_UNITS:
                        ReadUnits(reader, out unitName, out unitSystem, out quantityName);
                        if (unitName != string.Empty)
                        {
                            nameflag = true;
                        }
                        break;

                    case ELEMENT_UNITLESS:
                        ReadUnitless(reader, out hasUnitless);
                        break;
                }

                reader.Read();
            }
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Helper function to read in a DSDetails XmlElement
        /// </summary>
        /// <param name="reader">The reader at a DSDetails element</param>
        /// <returns>A smart object out DSDetails</returns>
        protected virtual DSDetails BuildDataSourceDetails(CustomXmlTextReader reader)
        {
            // Reads one DataSourceDetails; its id is what PropertyData source attributes refer to,
            // and its Name replaces that id in FinalizeMaterialWorker.
            if (reader.Name != ELEMENT_DATASOURCE_DETAILS)
            {
                throw new InvalidFormatException("Invalid Format : Excepted a DataSourceDetails Element");
            }
            var nameValue = string.Empty;
            var idValue = string.Empty;
            var typeValue = string.Empty;
            var notesValue = string.Empty;
            var currentDepth = reader.Depth;
            while (!reader.EOF)
            {
                var diffDepth = reader.Depth - currentDepth;
                switch (reader.Name)
                {
                    case ELEMENT_DATASOURCE_DETAILS:
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            return new DSDetails(nameValue, idValue, typeValue, notesValue);
                        }
                        idValue = reader.GetAttribute(ATTRIBUTE_ID);
                        if (string.IsNullOrEmpty(idValue))
                        {
                            throw new InvalidFormatException("Invalid Format : Expected PropertyDetail to have an id attribute.  On Line : " + reader.LineNumber);
                        }

                        // The type attribute is optional and may be null.
                        typeValue = reader.GetAttribute(ATTRIBUTE_TYPE);
                        break;

                    case ELEMENT_NAME:
                        if (diffDepth != 1)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Name Elment");
                        }
                        nameValue = reader.ReadElementInnerText();
                        // The name is trimmed, so surrounding whitespace in the file never reaches
                        // the source qualifier.
                        nameValue = nameValue.Trim();
                        break;

                    case ELEMENT_NOTES:
                        if (diffDepth != 1)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Notes Elment");
                        }
                        notesValue = reader.ReadElementInnerText();
                        break;
                }

                reader.Read();
            }
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Helper function to read in a QualifierLoadData XmlElement
        /// </summary>
        /// <param name="reader">The reader at a QualifierLoadData element</param>
        /// <returns>A smart object out QualifierLoadData</returns>
        protected virtual QualifierLoadData BuildQualifierLoadData(CustomXmlTextReader reader)
        {
            if (reader.Name != ELEMENT_QUALIFIER ||
                reader.NodeType != XmlNodeType.Element)
            {
                throw new InvalidFormatException("Invalid Format : Expected a Qualifier Element");
            }

            // A missing name attribute gives null, which maps to TYPE_UNDEFINED, so the qualifier
            // is kept as an unknown one.
            var qualifierName = reader.GetAttribute(ATTRIBUTE_NAME);
            var qualifierEnum = QualifierStringToEnum(qualifierName);
            var value = reader.ReadElementInnerText();

            return new QualifierLoadData(qualifierName, value, qualifierEnum);
        }

        /// <summary>
        /// Helper function to read in a PALoadData XmlElement
        /// </summary>
        /// <param name="parentLoadData">Reference to the Parent Material's load data</param>
        /// <param name="reader">The reader at a PALoadData element</param>
        /// <returns>A smart object out PALoadData</returns>
        protected virtual PALoadData BuildPALoadData(PRLoadData parentLoadData, CustomXmlTextReader reader)
        {
            // Reads one ParameterValue through to its end element, gathering its attributes, its
            // Data and its qualifiers into a PALoadData.
            if (reader.Name != ELEMENT_PARAMETER_VALUE ||
                reader.NodeType != XmlNodeType.Element)
            {
                throw new InvalidFormatException("Invalid Format : Expected ParameterValue Element");
            }
            var currentDepth = reader.Depth;
            var id = string.Empty;
            var rawdata = string.Empty;
            var hiLimit = string.Empty;
            var lowLimit = string.Empty;
            // -1 marks a count attribute that was absent.
            var minOccurences = -1;
            var maxOccurences = -1;
            var initOccurences = -1;
            var minEntries = -1;
            var maxEntries = -1;
            var appendFormat = string.Empty;
            var qualifiers = new Dictionary<Qualifier, QualifierLoadData>();

            while (!reader.EOF)
            {
                var currDepth = reader.Depth - currentDepth;
                switch (reader.Name)
                {
                    case ELEMENT_PARAMETER_VALUE:
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            return new PALoadData(parentLoadData, id, hiLimit,
                                             lowLimit, rawdata, minEntries, maxEntries,
                                             initOccurences, minOccurences, maxOccurences,
                                             appendFormat, qualifiers);
                        }
                        // The parameter attribute is the ParameterDetails id used later by
                        // FillPRLoadDataDetails; without it the value cannot be matched, so
                        // loading stops with the material, property and line named.
                        id = reader.GetAttribute(ATTRIBUTE_PARAMETER);
                        if (string.IsNullOrEmpty(id))
                        {
                            throw new InvalidFormatException("Invalid Format : Missing parameter id attribute, for material : " +
                                                             parentLoadData.ParentMaterialData.Material.DisplayName +
                                                             " on Property : " + parentLoadData.ID + " On Line : " +
                                                             reader.LineNumber);
                        }
                        
                        hiLimit = reader.GetAttribute(ATTRIBUTE_LOWER_LIMIT);
                        lowLimit = reader.GetAttribute(ATTRIBUTE_UPPER_LIMIT);
                        var minEntr = reader.GetAttribute(ATTRIBUTE_MIN_ENTRIES);
                        var maxEntr = reader.GetAttribute(ATTRIBUTE_MAX_ENTRIES);
                        // int.Parse throws FormatException for non-integer text such as "2.0",
                        // which aborts the load.
                        if (!string.IsNullOrEmpty(minEntr))
                        {
                            minEntries = int.Parse(minEntr);
                        }

                        if (!string.IsNullOrEmpty(maxEntr))
                        {
                            maxEntries = int.Parse(maxEntr);
                        }

                        // This too is unused information.  We look at the amount of data to get  a better contraint count.
                        var initOcc = reader.GetAttribute(ATTRIBUTE_INIT_OCCURRENCES);
                        var minOcc = reader.GetAttribute(ATTRIBUTE_MIN_OCCURRENCES);
                        var maxOcc = reader.GetAttribute(ATTRIBUTE_MAX_OCCURRENCES);
                        if (!string.IsNullOrEmpty(initOcc))
                        {
                            initOccurences = int.Parse(initOcc);
                        }

                        if (!string.IsNullOrEmpty(minOcc))
                        {
                            minOccurences = int.Parse(minOcc);
                        }

                        if (!string.IsNullOrEmpty(maxOcc))
                        {
                            maxOccurences = int.Parse(maxOcc);
                        }

                        // GetAttribute returns null when the attribute is absent, so appendFormat
                        // may be null; later code checks it with IsNullOrEmpty.
                        appendFormat = reader.GetAttribute(ATTRIBUTE_APPEND_FORMAT);
                        break;

                    case ELEMENT_DATA:
                        if (currDepth != 1)
                        {
                            throw new Exception(
                                "Invalid Format : Unexpected Data Element at incorrect depth");
                        }
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Data EndElement");
                        }

                        var format = string.Empty;
                        // The Data format attribute is read but not kept for parameter values;
                        // only the text becomes rawdata.
                        ReadDataElement(reader, out format, out rawdata);
                        break;

                    case ELEMENT_QUALIFIER:
                        if (currDepth != 1)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Qualifier Element at incorrect depth");
                        }
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected Qualifier EndElement");
                        }

                        var propertyQualifier = BuildQualifierLoadData(reader);
                        propertyQualifier.Delimiter = parentLoadData.Delimiter;
                        // Qualifiers are keyed by enum, so unknown names all share TYPE_UNDEFINED:
                        // two different unknown qualifiers with different values throw, while
                        // equal values let the later one replace the earlier.
                        if (qualifiers.ContainsKey(propertyQualifier.QualifierEnum) &&
                            propertyQualifier.QualifierRawValue != qualifiers[propertyQualifier.QualifierEnum].QualifierRawValue)
                        {
                            var exceptionString = string.Format(
                                "Invalid Format : Duplicate Qualifier <{0}> on ParameterValue in material {1}",
                                propertyQualifier.QualifierName,
                                parentLoadData.ParentMaterialData.Material.NameInSource);
                            throw new InvalidFormatException(exceptionString);

                        }

                        qualifiers[propertyQualifier.QualifierEnum] = propertyQualifier;
                        break;
                }
                reader.Read();
            }
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Helper function to read in Glossary XmlElements
        /// </summary>
        /// <param name="materialLoadData">Pointer to the materialLoadData</param>
        protected virtual void ReadGlossary(MaterialLoadData materialLoadData)
        {
            if (materialLoadData.XmlReader.Name != ELEMENT_GLOSSARY ||
                materialLoadData.XmlReader.NodeType != XmlNodeType.Element)
            {
                throw new InvalidFormatException("Invalid Format : Expected a to be at a Glossary Element");
            }

            var reader = materialLoadData.XmlReader;
            // Maps each term name to its definition and its concatenated synonyms.
            var glossaryMap = new Dictionary<string, KeyValuePair<string, string>>();

            while (!reader.EOF)
            {
                switch (reader.Name)
                {
                    case ELEMENT_GLOSSARY:
                        if (reader.NodeType != XmlNodeType.Element)
                        {
                            // We're at the end of the glossary node
                            materialLoadData.SetGlossary(glossaryMap);
                            return;
                        }
                        break;

                    // The inner loop reads one Term's children until the Term end element.
                    case ELEMENT_TERM:
                        reader.Read();
                        var termName = string.Empty;
                        var termDef = string.Empty;
                        var synonymsString = string.Empty;
                        var terminateTermLoop = false;

                        while (!(reader.EOF || terminateTermLoop))
                        {
                            switch (reader.Name)
                            {
                                case ELEMENT_NAME:
                                    termName = reader.ReadElementInnerText();
                                    break;
                                case ELEMENT_SYNONYM:
                                    // Synonyms are joined as "<<a>><<b>>" in document order, so
                                    // several Synonym elements survive as one string.
                                    synonymsString = synonymsString + "<<" + reader.ReadElementInnerText() + ">>";
                                    break;
                                case ELEMENT_DEFINITION:
                                    termDef = reader.ReadElementInnerText();
                                    break;
                                case ELEMENT_TERM:
                                    if (reader.NodeType == XmlNodeType.EndElement)
                                    {
                                        // A term name may appear only once per glossary; a Term
                                        // without a Name uses the empty string as its key.
                                        if (glossaryMap.ContainsKey(termName))
                                        {
                                            throw new InvalidFormatException("Invalid Format : Multiple Glossary Entries with the same name");
                                        }
                                        glossaryMap.Add(termName, new KeyValuePair<string, string>(termDef, synonymsString));
                                        // The inner loop stops on the Term end element without
                                        // reading past it, leaving the outer loop's Read to move
                                        // on.
                                        terminateTermLoop = true;
                                    }
                                    break;
                            }

                            if (!terminateTermLoop)
                            {
                                reader.Read();
                            }
                        }
                        if (reader.EOF)
                        {
                            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
                        }

                        break;
                }
                reader.Read();
            }
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Helper function to read in Units XmlElements
        /// </summary>
        /// <param name="reader">The reader at a Units element</param>
        /// <param name="unitName">The Units name assigned</param>
        /// <param name="unitSystem">The Unti System assigned</param>
        /// <param name="quantityName">The optinoal quantity name</param>
        protected virtual void ReadUnits(CustomXmlTextReader reader, out string unitName, out string unitSystem, out string quantityName)
        {
            if (reader.Name != ELEMENT_UNITS ||
                reader.NodeType != XmlNodeType.Element)
            {
                throw new InvalidFormatException("Invalid Format : Expected Units Element");
            }
            // Builds a unit string by appending each Unit's text with an optional "^power" and a
            // trailing space, e.g. Unit "kg" then Unit power="-3" "m" gives "kg m^-3 " and, after
            // the trim at the Units end element, "kg m^-3".
            unitName = string.Empty;
            unitSystem = string.Empty;
            quantityName = string.Empty;

            while (!reader.EOF)
            {
                switch (reader.Name)
                {
                    case ELEMENT_UNITS:
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // The system and name attributes become the unit system and quantity
                            // name; either is null when absent.
                            if (reader.HasAttributes)
                            {
                                unitSystem = reader.GetAttribute(ATTRIBUTE_SYSTEM);
                                quantityName = reader.GetAttribute(ATTRIBUTE_NAME);
                            }
                            // An empty Units element has no end element to wait for, so the method
                            // returns at once with an empty unit name.
                            if (reader.IsEmptyElement)
                            {
                                return;
                            }
                        }
                        else
                        {
                            unitName = unitName.TrimEnd(' ');
                            return;
                        }
                        break;

                    case ELEMENT_UNIT:
                        if (reader.NodeType != XmlNodeType.EndElement)
                        {
                            var power = string.Empty;
                            // The power is only read when the Unit has exactly one attribute.
                            if (reader.AttributeCount == 1)
                            {
                                power = reader.GetAttribute(ATTRIBUTE_POWER);
                            }
                            var unit = string.Empty;
                            // The reader moves from the Unit start element to its content before
                            // taking the inner text used as the unit symbol.
                            reader.Read();
                            unit = reader.ReadElementInnerText();

                            unitName = unitName + unit;
                            if (power != string.Empty)
                            {
                                unitName = unitName + "^" + power;
                            }
                            unitName = unitName + " ";
                        }
                        break;
                }
                reader.Read();
            }
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Helper function to read in Unitless XmlElements
        /// </summary>
        /// <param name="reader">The reader at an Unitless element</param>
        /// <param name="hasUnitless">Reference to a bool set to true if attribute is present</param>
        protected virtual void ReadUnitless(CustomXmlTextReader reader, out bool hasUnitless)
        {
            if (reader.Name != ELEMENT_UNITLESS ||
                reader.NodeType != XmlNodeType.Element)
            {
                throw new InvalidFormatException("Invalid Format : Expected Unitless Element");
            }
            // Presence of the element is the whole signal; nothing inside it is read.
            hasUnitless = true;
        }

        /// <summary>
        /// Helper function to read in a Data XmlElements
        /// </summary>
        /// <param name="reader">The reader at a Data element</param>
        /// <param name="format">The Reference to the format string to be filled</param>
        /// <param name="value">The refernece to the value string to be filled</param>
        protected virtual void ReadDataElement(CustomXmlTextReader reader, out string format, out string value)
        {
            if (reader.Name != ELEMENT_DATA ||
                reader.NodeType != XmlNodeType.Element)
            {
                throw new InvalidFormatException("Invalid Format : Expected Data Element");
            }
            format = string.Empty;
            if (reader.HasAttributes)
            {
                // A Data element without attributes keeps the empty format; with attributes but no
                // format attribute, format becomes null.
                format = reader.GetAttribute(ATTRIBUTE_FORMAT);
            }
            value = reader.ReadElementInnerText();
        }

        /// <summary>
        /// Helper function to read in DefaultMaterial XmlElements
        /// </summary>
        /// <param name="materialData"></param>
        /// <param name="reader">The reader at a DefaultMaterial element</param>
        protected virtual void ReadDefaultMaterials(MaterialLoadData materialData, CustomXmlTextReader reader)
        {
            if (reader.Name != ELEMENT_MATERIAL ||
                reader.NodeType != XmlNodeType.Element)
            {
                throw new InvalidFormatException("Invalid Format : Expected a Material Element");
            }

            // A Material with no attributes carries no default flags.
            if (!reader.HasAttributes)
            {
                return;
            }

            var defaultSolidMat = reader.GetAttribute(ATTRIBUTE_DEFAULT_SOLID_MATERIAL);

            if (!string.IsNullOrEmpty(defaultSolidMat))
            {
                // Only the exact string "True" counts; "true" or "1" are ignored. Both flags may
                // name the same material.
                if (defaultSolidMat == "True")
                {
                    materialData.SharedData.AddDefaultMaterial(ATTRIBUTE_DEFAULT_SOLID_MATERIAL,
                                                                  materialData.Material);
                }
            }

            defaultSolidMat = reader.GetAttribute(ATTRIBUTE_DEFAULT_FLUID_MATERIAL);

            if (!string.IsNullOrEmpty(defaultSolidMat))
            {
                if (defaultSolidMat == "True")
                {
                    materialData.SharedData.AddDefaultMaterial(ATTRIBUTE_DEFAULT_FLUID_MATERIAL,
                                                                  materialData.Material);
                }
            }
        }

        /// <summary>
        /// Helper function to read in PropertyData Attributes XmlElements
        /// </summary>
        /// <param name="prLoadData">The PropertyLoadData with all available details</param>
        /// <param name="reader">The reader at a PropertyData element</param>
        protected virtual void ReadAndSetPropertyDataAttributes(
          PRLoadData prLoadData, CustomXmlTextReader reader)
        {
            if (reader.Name != ELEMENT_PROPERTY_DATA ||
                reader.NodeType != XmlNodeType.Element)
            {
                throw new InvalidFormatException("Invalid Format : Expected PropertyData Element");
            }

            // Each attribute is stored as read, so absent ones are null on the load data.
            prLoadData.ID = reader.GetAttribute(ATTRIBUTE_PROPERTY);
            prLoadData.Source = reader.GetAttribute(ATTRIBUTE_SOURCE);
            prLoadData.Delimiter = reader.GetAttribute(ATTRIBUTE_DELIMITER);

            prLoadData.LowerLimit = reader.GetAttribute(ATTRIBUTE_LOWER_LIMIT);
            prLoadData.UpperLimit = reader.GetAttribute(ATTRIBUTE_UPPER_LIMIT);
            prLoadData.AppendFormat = reader.GetAttribute(ATTRIBUTE_APPEND_FORMAT);
            prLoadData.DefinitionAffix = reader.GetAttribute(ATTRIBUTE_DEFINITION_AFFIX);

            // This information is unused at the moment.    Potentially retrurned by the final qualification
            // algorithm.
            var initOccur = reader.GetAttribute(ATTRIBUTE_INIT_OCCURRENCES);
            var minOccur = reader.GetAttribute(ATTRIBUTE_MIN_OCCURRENCES);
            var maxOccur = reader.GetAttribute(ATTRIBUTE_MAX_OCCURRENCES);

            // The property id is checked only after the other attributes are read; without it no
            // PropertyDetails can be found, so loading stops with the material name and line.
            if (string.IsNullOrEmpty(prLoadData.ID))
            {
                throw new InvalidFormatException("Missing PropertyData ID for a property on Material : " +
                                                 prLoadData.ParentMaterialData.Material.DisplayName + " On Line : " +
                                                 reader.LineNumber);
            }

            // Occurrence counts are parsed only when present; non-integer text throws
            // FormatException.
            if (!string.IsNullOrEmpty(initOccur))
            {
                prLoadData.InitOccurrences = int.Parse(initOccur);
            }

            if (!string.IsNullOrEmpty(minOccur))
            {
                prLoadData.MinOccurrences = int.Parse(minOccur);
            }

            if (!string.IsNullOrEmpty(maxOccur))
            {
                prLoadData.MaxOccurrences = int.Parse(maxOccur);
            }
        }

        /// <summary>
        /// Helper function to check to see if we are at a valid materialreadelement also known as Material
        /// </summary>
        /// <param name="loadData">The Base Data shared across the files</param>
        /// <param name="reader">Reader associated for the load</param>
        /// <returns></returns>
        protected virtual bool CheckValidMaterialReadElement(SharedLoadData loadData, CustomXmlTextReader reader)
        {
            // On a Material start element a new material item is created, on a Material end
            // element the caller moves on, and any other node ends the load with an error.
            if ((reader.Name == ELEMENT_MATERIAL) && (reader.NodeType == XmlNodeType.Element))
            {
                return true;
            }
            if ((reader.Name == ELEMENT_MATERIAL) && (reader.NodeType == XmlNodeType.EndElement))
            {
                return false;
            }
            throw new InvalidFormatException("Invalid Format : Expected a Material Element");
        }

        /// <summary>
        /// Helper function to check to see if we are at the metadata start element
        /// </summary>
        /// <param name="loadData">The Base Data shared across the files</param>
        /// <param name="reader">Reader associated for the load</param>
        /// <returns></returns>
        protected virtual bool CheckCompletedMaterialElements(SharedLoadData loadData, CustomXmlTextReader reader)
        {
            // Material reading ends at the Metadata start element or at any node shallower than
            // the materials' parent depth recorded in DoLoad.
            if (reader.Name == ELEMENT_METADATA && reader.NodeType == XmlNodeType.Element)
            {
                return true;
            }

            if (reader.Depth < loadData.MaterialDataDepth)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Helper function to timely fill PRLoadData Detailed information
        /// </summary>
        /// <param name="loadData">PRLoadData with not all details completed, and that need to complete that information</param>
        protected virtual void FillPRLoadDataDetails(PRLoadData loadData)
        {
            PRDetails details;
            // The lookup spins until the metadata reader has published the property's details;
            // each pass checks LoadFailed so a failure on another thread aborts this wait instead
            // of spinning for ever.
            var detailsFound = loadData.SharedData.GetPRDetails(loadData.ID, out details);
            while (!detailsFound)
            {
                if (loadData.SharedData.LoadFailed)
                {
                    throw new Exception(ANOTHER_THREAD_FAILED_MESSAGE);
                }
                System.Threading.Thread.SpinWait(1);
                detailsFound = loadData.SharedData.GetPRDetails(loadData.ID, out details);
            }
            // Found but null is treated as the file lacking that PropertyDetails.
            if (details == null)
            {
                throw new InvalidFormatException("Missing PropertyDetails for : " + loadData.ID);
            }

            loadData.SetDetails(details);

            // Each parameter value waits for its ParameterDetails in the same way.
            foreach (var paLoad in loadData.PALoadDataList)
            {
                PADetails paDeets;
                detailsFound = loadData.SharedData.GetPADetails(paLoad.ID, out paDeets);
                while (!detailsFound)
                {
                    if (loadData.SharedData.LoadFailed)
                    {
                        throw new Exception(ANOTHER_THREAD_FAILED_MESSAGE);
                    }
                    System.Threading.Thread.SpinWait(1);
                    detailsFound = loadData.SharedData.GetPADetails(paLoad.ID, out paDeets);
                }

                if (paDeets == null)
                {
                    throw new InvalidFormatException("Missing ParameterDetails for : " + paLoad.ID);
                }

                paLoad.SetDetails(paDeets);
            }
        }

        /// <summary>
        /// Core function uesd by the two functions below to process metaload information
        /// </summary>
        /// <param name="loadData"></param>
        /// <param name="NewVariable"></param>
        protected virtual void ProcessMetaloadData(IMetaloadData loadData, IDataVariable NewVariable)
        {
            // Options variables take no numeric data, so nothing is set on them.
            if (NewVariable is OptionsVariableClass)
            {
                return;
            }

            if (loadData.QualifierCount > 0)
            {
                var qualifiers = NewVariable.QualifierColl;
            }

            // Each data string is parsed with the same invariant, wide-style parse as
            // ProcessLimitString; text that does not parse becomes a fixed marker value.
            for (var idx = 0; idx < loadData.DataList.Count; idx++)
            {
                double dblValue;
                double parsedValue;
                if (double.TryParse(loadData.DataList[idx],
                                               NumberStyles.AllowLeadingWhite |
                                               NumberStyles.AllowTrailingWhite |
                                               NumberStyles.AllowLeadingSign |
                                               NumberStyles.AllowTrailingSign |
                                               NumberStyles.AllowDecimalPoint |
                                               NumberStyles.AllowThousands |
                                               NumberStyles.AllowExponent,
                                               CultureInfo.InvariantCulture,
                                               out dblValue))
                {
                    // The value was already parsed with the wider NumberStyles, so that result is
                    // used directly.
                    parsedValue = dblValue;
                }
                else
                {
                    //creating a dummy double with a low probability of occurance for a metafile.
                    parsedValue = 7.888609052210118e-31;
                }

                // this is not actually ever an issue considering there will always be at least
                // one CustomListData object created, assuming there was no reading to do when
                // the data was dashed out.

                if (!loadData.Data.IsMetaFile || loadData.DataList.Count > 1 ||
                    !Util.DBL_Equal(7.888609052210118e-31, parsedValue))
                {
                    // Poisson's Ratio is stored without units; every other datum takes the
                    // details' unit string.
                    var unitsName = loadData.Details.Name == POISSONS_RATIO ? string.Empty : loadData.Details.UnitsNameString;

                    // Datums are set by position, so the order of the data list is the order of
                    // the datum collection.
                    NewVariable.SetDatum((uint)idx, parsedValue, unitsName, false);
                }
            }
        }

        /// <summary>
        /// Takes a MatMLData object and adds all relevant DataVariable information, including special 
        /// datavariable qualifiers.
        /// </summary>
        /// <param name="loadData">MatMLData containing all relevant information</param>
        /// <param name="theVariable">DataVariable to receive the information</param>
        protected virtual void QualifyVariable(IMetaloadData loadData, IDataVariable theVariable)
        {
            IQualifierColl actualQualifiers = null;

            // Without qualifiers there is nothing to add; the variable keeps what
            // ProcessMetaloadData set.
            if (loadData.QualifierCount == 0)
            {
                return;
            }

            actualQualifiers = theVariable.QualifierColl;

            foreach (var qualifier in loadData.AllQualifiers)
            {
                var limitValue = 1.0;
                switch (qualifier.QualifierEnum)
                {
                    case Qualifier.ED_Units:
                        {
                            int count;
                            var qualifValue = string.Empty;
                            var headUnitless = false;
                            // An empty Units qualifier means unitless: one pass sets empty default
                            // units and, when a datum exists, clears the first datum's units.
                            if (string.IsNullOrEmpty(qualifier.QualifierRawValue))
                            {
                                qualifValue = string.Empty;
                                headUnitless = true;
                                count = 1;
                            }
                            else
                            {
                                count = theVariable.DatumColl.Count;

                                // Otherwise one unit per datum is required, e.g. three data with
                                // units "C,C,C" set each datum's units, while two parsed units for
                                // three data throw.
                                if (count != qualifier.ParsedValues.Count)
                                {
                                    throw new Exception("Qualifier count does not match Data count in XML file. Expected " +
                                                        theVariable.DatumColl.Count.ToString() + ", but was " +
                                                        qualifier.ParsedValues.Count.ToString());
                                }
                            }

                            for (var ctr = 0; ctr < count; ctr++)
                            {
                                if (!headUnitless)
                                {

                                    qualifValue = loadData.Name == POISSONS_RATIO ? string.Empty : qualifier.ParsedValues[ctr];
                                   
                                }
                                // The first unit also becomes the variable's default units.
                                if (ctr == 0)
                                {
                                    theVariable.DefaultUnits = qualifValue;
                                }

                                // Only reachable in the unitless case, where count is 1 even when
                                // the variable has no datum.
                                if (theVariable.DatumColl.Count == 0)
                                {
                                    break;
                                }

                                var curDatum = theVariable.DatumColl.Get(ctr);
                                curDatum.SetValue(curDatum.Value, qualifValue);
                            }
                            break;
                        }
                    case Qualifier.ED_StateOfMatter:
                        // State of Matter is stored only for meta files, with its first value as
                        // the qualification and all values as options.
                        if (loadData.Data.IsMetaFile)
                        {
                            IQualifier som = null;
                            som = actualQualifiers.AddNew();
                            qualifier.CreatedQualifier = som;
                            ((QualifierClass)som).Name = qualifier.QualifierName;
                            if (qualifier.ParsedValues.Count > 0)
                            {
                                ((QualifierClass)som).Qualification = qualifier.ParsedValues[0];
                            }
                            var somQualifierValues = som.QualificationOptions;
                            foreach (var value in qualifier.ParsedValues)
                            {
                                somQualifierValues.Add(value);
                            }
                        }
                        break;
                    case Qualifier.ED_VariableType:
                        // Only the first parsed value decides, and only the exact Dependent or
                        // Independent strings change the flag.
                        if (qualifier.ParsedValues[0] == DEPENDENT)
                        {
                            (theVariable as IVariable).SetDependent(true);
                        }

                        if (qualifier.ParsedValues[0] == INDEPENDENT)
                        {
                            (theVariable as IVariable).SetDependent(false);
                        }

                        break;
                    case Qualifier.ED_DefinitionMethod:
                        // Outside meta files, Definition Method and Behavior only update a
                        // qualifier of that name already on the variable; no new qualifier is
                        // added.
                        if (!loadData.Data.IsMetaFile)
                        {
                            IQualifier defMethod = null;
                            defMethod = actualQualifiers.GetByName(qualifier.QualifierName);
                            qualifier.CreatedQualifier = defMethod;
                            if (defMethod != null && qualifier.ParsedValues.Count > 0)
                            {
                                ((QualifierClass)defMethod).Qualification = qualifier.ParsedValues[0];
                            }
                        }
                        break;
                    case Qualifier.ED_Behavior:
                        if (!loadData.Data.IsMetaFile)
                        {
                            IQualifier behavior = null;
                            behavior = actualQualifiers.GetByName(qualifier.QualifierName);
                            qualifier.CreatedQualifier = behavior;
                            if (behavior != null && qualifier.ParsedValues.Count > 0)
                            {
                                ((QualifierClass)behavior).Qualification = qualifier.ParsedValues[0];
                            }
                        }
                        break;
                    case Qualifier.ED_Offset:
                        {
                            // The offset is parsed as a Quantity, and its value and unit become
                            // the variable's offset datum.
                            var offsettedValue = new Quantity(qualifier.ParsedValues[0]);
                            theVariable.Offset = new DatumClass(offsettedValue.Value, offsettedValue.Unit) as IDatum;
                        }
                        break;
                    case Qualifier.ED_Scale:
                        // An unparsable scale leaves the variable's scale unchanged.
                        if (double.TryParse(qualifier.ParsedValues[0],
                                            NumberStyles.AllowLeadingWhite |
                                            NumberStyles.AllowTrailingWhite |
                                            NumberStyles.AllowLeadingSign |
                                            NumberStyles.AllowTrailingSign |
                                            NumberStyles.AllowDecimalPoint |
                                            NumberStyles.AllowThousands |
                                            NumberStyles.AllowExponent,
                                            CultureInfo.InvariantCulture,
                                            out limitValue))
                        {
                            theVariable.Scale = limitValue;
                        }

                        break;
                    case Qualifier.ED_AppendName:
                        // Append Name is applied to the load data in CreatePropretyWorker, not
                        // stored as a qualifier.
                        break;
                    case Qualifier.ED_UserMatConstant:
                    case Qualifier.ED_Display:
                    case Qualifier.ED_FieldVariable:
                    case Qualifier.ED_Resolution:
                    case Qualifier.ED_DefaultData:
                    case Qualifier.ED_UpperLimit:
                    case Qualifier.ED_LowerLimit:
                    case Qualifier.ED_FieldUnits:
                        // These qualifiers are added visibly with the raw, unsplit value, so a
                        // multi-value entry keeps its delimiters.
                        var newQualifier = actualQualifiers.AddNew();
                        qualifier.CreatedQualifier = newQualifier;
                        ((QualifierClass)newQualifier).Qualification = qualifier.QualifierRawValue;
                        ((QualifierClass)newQualifier).Name = qualifier.QualifierName;
                        break;
                    case Qualifier.ED_BETA:
                    case Qualifier.ED_LocalizedName:
                    case Qualifier.ED_Symbol:
                    case Qualifier.ED_FieldVariableCompatible:
                        // These qualifiers go into the variable's hidden collection with only the
                        // first parsed value.
                        var hiddenQualifier = (theVariable as Variable).HiddenQualifierColl.AddNew();
                        qualifier.CreatedQualifier = hiddenQualifier;
                        (hiddenQualifier as QualifierClass).Qualification = qualifier.ParsedValues[0];
                        (hiddenQualifier as QualifierClass).Name = qualifier.QualifierName;
                        break;
                    default:
                        // For meta files, unknown qualifiers keep every value as an option when
                        // there is more than one; for other files only the first value is stored.
                        if (loadData.Data.IsMetaFile)
                        {
                            var metaQualifier = actualQualifiers.AddNew();
                            qualifier.CreatedQualifier = metaQualifier;
                            ((QualifierClass)metaQualifier).Name = qualifier.QualifierName;
                            if (qualifier.ParsedValues.Count > 0)
                            {
                                ((QualifierClass)metaQualifier).Qualification = qualifier.ParsedValues[0];
                            }
                            var metaQualifierOptions = metaQualifier.QualificationOptions;
                            if (qualifier.ParsedValues.Count > 1)
                            {
                                foreach (var optionValue in qualifier.ParsedValues)
                                {
                                    metaQualifierOptions.Add(optionValue);
                                }
                            }
                        }
                        else
                        {
                            var otherQualifier = actualQualifiers.AddNew();
                            if (otherQualifier != null)
                            {
                                ((QualifierClass)otherQualifier).Name = qualifier.QualifierName;
                                if (qualifier.ParsedValues.Count > 0)
                                {
                                    ((QualifierClass)otherQualifier).Qualification = qualifier.ParsedValues[0];
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Takes a PRLoadData and qualifies it for later ease of use.
        /// </summary>
        /// <param name="prLoadData">PRLoadData with Load Information contained within</param>
        protected virtual void QualifyProperty(PRLoadData prLoadData)
        {
            // Copies the property-level Append Name and its type name onto the load data and the
            // material property.
            if (prLoadData.ContainsQualifierLD(Qualifier.ED_AppendName))
            {
                prLoadData.AppendName =
                  prLoadData.GetQualifierLD(Qualifier.ED_AppendName).QualifierRawValue;
            }

            prLoadData.MaterialProperty.TypeName = prLoadData.Name;

            var definitionMethod = string.Empty;
            var behavior = string.Empty;
            // Null definition method and behavior are normalised to empty strings; an existing
            // value is only replaced when the qualifier is present.
            if (prLoadData.ContainsQualifierLD(Qualifier.ED_DefinitionMethod))
            {
                definitionMethod =
                  prLoadData.GetQualifierLD(Qualifier.ED_DefinitionMethod).QualifierRawValue;
                prLoadData.MaterialProperty.DefinitionMethod = definitionMethod;
            }
            else if (prLoadData.MaterialProperty.DefinitionMethod == null)
            {
                prLoadData.MaterialProperty.DefinitionMethod = string.Empty;
            }

            if (prLoadData.ContainsQualifierLD(Qualifier.ED_Behavior))
            {
                behavior =
                  prLoadData.GetQualifierLD(Qualifier.ED_Behavior).QualifierRawValue;
                prLoadData.MaterialProperty.Behavior = behavior;
            }
            else if (prLoadData.MaterialProperty.Behavior == null)
            {
                prLoadData.MaterialProperty.Behavior = string.Empty;
            }

            // User Mat and Display go onto the property's visible qualifiers with their raw
            // values.
            var qualifiers = new List<Qualifier>
            {
                Qualifier.ED_UserMat,
                Qualifier.ED_Display
            };

            foreach (var qualif in qualifiers)
            {
                if (prLoadData.ContainsQualifierLD(qualif))
                {
                    var qual = prLoadData.GetQualifierLD(qualif);
                    if (qual.ParsedValues.Count > 0)
                    {
                        var newQual = prLoadData.MaterialProperty.QualifierColl.AddNew();
                        qual.CreatedQualifier = newQual;
                        ((QualifierClass)newQual).Qualification = qual.QualifierRawValue;
                        ((QualifierClass)newQual).Name = qual.QualifierName;
                    }
                }
            }

            // These qualifiers go onto the property's hidden collection with the first value as
            // qualification; all values become options only when there is more than one.
            var hidden = new List<Qualifier>
            {
                Qualifier.ED_BETA,
                Qualifier.ED_LocalizedName,
                Qualifier.ED_FieldVariable,
                Qualifier.ED_FieldVariableCompatible,
                Qualifier.ED_Symbol
            };

            foreach (var hid in hidden)
            {
                if (prLoadData.ContainsQualifierLD(hid))
                {
                    var hiddes = prLoadData.GetQualifierLD(hid);
                    if (hiddes.ParsedValues.Count > 0)
                    {
                        var prop = prLoadData.MaterialProperty as MaterialPropertyClass;
                        var hiddenQual = prop.HiddenQualifierColl.AddNew();
                        hiddes.CreatedQualifier = hiddenQual;
                        (hiddenQual as QualifierClass).Qualification = hiddes.ParsedValues[0];
                        (hiddenQual as QualifierClass).Name = hiddes.QualifierName;
                        var hiddenQualifierOptions = hiddenQual.QualificationOptions;
                        if (hiddes.ParsedValues.Count > 1)
                        {
                            foreach (var strValue in hiddes.ParsedValues)
                            {
                                hiddenQualifierOptions.Add(strValue);
                            }
                        }
                    }
                }
            }

            // The glossary entry for the property name supplies the synonym list stored on the
            // property.
            var glossaryPair = prLoadData.ParentMaterialData.GetGlossaryItem(prLoadData.Name);
            prLoadData.SetGlossaryData(glossaryPair.Key, glossaryPair.Value);
            prLoadData.MaterialProperty.Glossary = prLoadData.GlossarySynonymList;
        }

        /// <summary>
        /// Takes a PRLoadData and qualifies the IMaterialPropertyData for later ease of use.
        /// </summary>
        /// <param name="prLoadData">PRLoadData with Load Information contained within</param>
        /// <param name="NewPropertyData">the Imaterialpropertydata resulting from this load</param>
        protected virtual void QualifyPropertyData(PRLoadData prLoadData, IMaterialPropertyData NewPropertyData)
        {
            // Applied only to dashed property data, whose qualifiers belong on the data itself
            // rather than on a variable.
            IQualifierColl coll;
            IQualifier qual;
            IListCpp list;

            // Every unknown qualifier with at least one value is added with its first value, plus
            // all values as options when there are several.
            if (prLoadData.ContainsQualifierLD(Qualifier.TYPE_UNDEFINED))
            {
                foreach (var qualif in prLoadData.GetUnknownQualifierLD())
                {
                    if (qualif.ParsedValues.Count > 0)
                    {
                        coll = NewPropertyData.QualifierColl;
                        qual = coll.AddNew();
                        qualif.CreatedQualifier = qual;
                        ((QualifierClass)qual).Qualification = qualif.ParsedValues[0];
                        ((QualifierClass)qual).Name = qualif.QualifierName;
                        list = qual.QualificationOptions;
                        if (qualif.ParsedValues.Count > 1)
                        {
                            foreach (var strValue in qualif.ParsedValues)
                            {
                                list.Add(strValue);
                            }
                        }
                    }
                }
            }

            // User Mat and Display are repeated on the data with raw values, as on the property.
            var qualifiers = new List<Qualifier>
            {
                Qualifier.ED_UserMat,
                Qualifier.ED_Display
            };

            foreach (var qualif in qualifiers)
            {
                if (prLoadData.ContainsQualifierLD(qualif))
                {
                    var qualify = prLoadData.GetQualifierLD(qualif);
                    if (qualify.ParsedValues.Count > 0)
                    {
                        coll = NewPropertyData.QualifierColl;
                        qual = coll.AddNew();
                        qualify.CreatedQualifier = qual;
                        ((QualifierClass)qual).Qualification = qualify.QualifierRawValue;
                        ((QualifierClass)qual).Name = qualify.QualifierName;
                    }
                }
            }

            // The same hidden set as QualifyProperty, stored on the data's hidden collection.
            var hidden = new List<Qualifier>
            {
                Qualifier.ED_BETA,
                Qualifier.ED_LocalizedName,
                Qualifier.ED_FieldVariable,
                Qualifier.ED_FieldVariableCompatible,
                Qualifier.ED_Symbol
            };

            foreach (var hid in hidden)
            {
                if (prLoadData.ContainsQualifierLD(hid))
                {
                    var hiddenq = prLoadData.GetQualifierLD(hid);
                    if (hiddenq.ParsedValues.Count > 0)
                    {
                        var matpro = NewPropertyData as MaterialPropertyDataClass;
                        var hiddenColl = matpro.HiddenQualifierColl.AddNew();
                        hiddenq.CreatedQualifier = hiddenColl;
                        (hiddenColl as QualifierClass).Qualification = hiddenq.ParsedValues[0];
                        (hiddenColl as QualifierClass).Name = hiddenq.QualifierName;
                        var qualificationOptions = hiddenColl.QualificationOptions;
                        if (hiddenq.ParsedValues.Count > 1)
                        {
                            foreach (var strValue in hiddenq.ParsedValues)
                            {
                                qualificationOptions.Add(strValue);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Helper function to assist in building material data.
        /// </summary>
        /// <param name="prLoadData">Quantified PRLoadData for the property being qualified.</param>
        /// <returns>MaterialPropertyData object polulated with all needed qualifiers and returns</returns>
        protected virtual IMaterialPropertyData BuildMaterialPropertyData(
          PRLoadData prLoadData)
        {
            // The new data inherits glossary, definition method and behavior from the property, so
            // QualifyProperty must have run first.
            IMaterialPropertyData newPropertyData = new MaterialPropertyDataClass();

            newPropertyData.Glossary = prLoadData.MaterialProperty.Glossary;
            newPropertyData.DefinitionMethod = prLoadData.MaterialProperty.DefinitionMethod;
            newPropertyData.Behavior = prLoadData.MaterialProperty.Behavior;
            (newPropertyData as MaterialPropertyDataClass).Name = prLoadData.Name;

            // Occurrence limits and formats are copied only when the PropertyData actually gave
            // them.
            if (prLoadData.HasInitOccurrences)
            {
                newPropertyData.InitialOccurrences = prLoadData.InitOccurrences;
            }
            if (prLoadData.HasMinOccurrences)
            {
                newPropertyData.MinOccurrences = prLoadData.MinOccurrences;
            }
            if (prLoadData.HasMaxOccurrences)
            {
                newPropertyData.MaxOccurrences = prLoadData.MaxOccurrences;
            }
            if (!string.IsNullOrEmpty(prLoadData.AppendFormat))
            {
                newPropertyData.AppendFormat = prLoadData.AppendFormat;
            }
            if (!string.IsNullOrEmpty(prLoadData.DefinitionAffix))
            {
                newPropertyData.DefinitionAffix = prLoadData.DefinitionAffix;
            }

            // zero dim property
            if (!prLoadData.DataIsDash)
            {
                // Non-dashed data makes the property itself an independent variable, using the
                // property details' unit string for its bounds.
                var newVariable = (newPropertyData as VariableTable).CreateVariable(prLoadData.Name, prLoadData.AllQualifiers.Select(data => data.QualifierName), null);
                newPropertyData.AddVariable(newVariable, true);
                ProcessMaterialVariable(prLoadData, newVariable, prLoadData.Details.UnitsNameString, true);
            }
            else
            {
                // Dashed data has no variable of its own, so the property qualifiers are placed on
                // the data instead.
                QualifyPropertyData(prLoadData, newPropertyData);
            }

            // Source is stored at the property data level, not in the variable.
            if (!string.IsNullOrEmpty(prLoadData.Source))
            {
                // The source id is stored under the name "source", which FinalizeMaterialWorker
                // later looks up and replaces with the data source's name.
                var srcQual = newPropertyData.QualifierColl.AddNew();
                (srcQual as QualifierClass).Name = ATTRIBUTE_SOURCE;
                (srcQual as QualifierClass).Qualification = prLoadData.Source;
            }

            return newPropertyData;
        }

        /// <summary>
        /// Helper function to assist in processing a material variable
        /// </summary>
        /// <param name="loadData">Data about the Variable being qualified</param>
        /// <param name="newVariable">DataVariable being populated</param>
        /// <param name="units">DefaultUnits of the DataVariable</param>
        /// <param name="ignoreMinMax">Usese High/Low limit instead of the min/max entries qualifier</param>
        protected virtual void ProcessMaterialVariable(IMetaloadData loadData, IDataVariable newVariable,
                                                       string units, bool ignoreMinMax)
        {
            var tempVariable = newVariable as IDataVariable;
            tempVariable.TypeName = loadData.Name;
            tempVariable.Glossary = loadData.GlossarySynonymList;
            // Default units are set only when the details declare units or unitless; Poisson's
            // Ratio is forced to empty.
            if (loadData.Details.HasUnitless || loadData.Details.HasUnits)
            {
                tempVariable.DefaultUnits = loadData.Name == POISSONS_RATIO ? string.Empty : loadData.Details.UnitsNameString;
            }
            (tempVariable as Variable).QuantityType = loadData.Details.QuantityName;
            // Limits are parsed by ProcessLimitString, so ">0" becomes a tiny positive bound and
            // "infinity" the largest double.
            if (loadData.HasUpperLimit)
            {
                tempVariable.UpperBound.SetValue(
                  ProcessLimitString(loadData.UpperLimit),
                  units);
            }
            if (loadData.HasLowerLimit)
            {
                tempVariable.LowerBound.SetValue(
                  ProcessLimitString(loadData.LowerLimit),
                  units);
            }

            // Entry and occurrence counts apply only when ignoreMinMax is false, which is the case
            // for ordinary parameter variables.
            if (!ignoreMinMax)
            {
                if (loadData.HasMinEntries)
                {
                    tempVariable.MinEntries = loadData.MinEntries;
                }
                if (loadData.HasMaxEntries)
                {
                    tempVariable.MaxEntries = loadData.MaxEntries;
                }
                if (loadData.HasInitOccurrences)
                {
                    tempVariable.InitialOccurrences = loadData.InitOccurrences;
                }
                if (loadData.HasMinOccurrences)
                {
                    tempVariable.MinOccurrences = loadData.MinOccurrences;
                }
                if (loadData.HasMaxOccurrences)
                {
                    tempVariable.MaxOccurrences = loadData.MaxOccurrences;
                }
                if (!string.IsNullOrEmpty(loadData.AppendFormat))
                {
                    tempVariable.AppendFormat = loadData.AppendFormat;
                }
            }

            // Data must be set before qualifiers, because the Units qualifier checks its value
            // count against DatumColl.Count and rewrites existing datums.
            ProcessMetaloadData(loadData, tempVariable);
            QualifyVariable(loadData, tempVariable);
        }

        /// <summary>
        /// Function to migrate PRLoadData structures from their original data to the newest schema common to all
        /// MatML data which is supported.
        /// </summary>
        /// <param name="prLoadData">PRLoadData object contining the versioning we are dealing with</param>
        protected virtual void MigratePRLoadData(PRLoadData prLoadData)
        {
            // The version match is exact, so only "12.0" reaches the 12.0 step; "12.0.0" does not.
            switch (prLoadData.Data.Version)
            {
                case "12.0":
                    MigratePRLoadData120(prLoadData);
                    break;
                default:
                    break;
            }

            // Legacy data normally goes through DoLegacyLoad; this hook throws unless a derived
            // class overrides it.
            if (prLoadData.Data.IsLegacy)
            {
                MigratePRLoadDataLegacy(prLoadData); 
            }

            // The common step runs last for every version.
            MigratePRLoadDataAnyVersion(prLoadData);
        }

        /// <summary>
        /// Function to migrate PRLoadData which are common to all versions
        /// </summary>
        /// <param name="prLoadData">PRLoadData object contining the versioning we are dealing with</param>
        protected virtual void MigratePRLoadDataAnyVersion(PRLoadData prLoadData)
        {
            if (prLoadData.ContainsQualifierLD(Qualifier.ED_DefinitionMethod))
            {
                var defMethod = prLoadData.GetQualifierLD(Qualifier.ED_DefinitionMethod);
                if (defMethod == null)
                {
                    return;
                }
                // A Definition Method of Isotropic or Orthotropic is really a behavior, e.g.
                // Definition Method "Isotropic" becomes Behavior "Isotropic" and the Definition
                // Method qualifier is removed.
                if (defMethod.QualifierRawValue == ISOTROPIC ||
                    defMethod.QualifierRawValue == ORTHOTROPIC)
                {
                    var behavior = new QualifierLoadData(EnumQualifierToString(Qualifier.ED_Behavior),
                                                         defMethod.QualifierRawValue, Qualifier.ED_Behavior);
                    behavior.Delimiter = prLoadData.Delimiter;
                    prLoadData.AddQualifierLD(behavior);
                    prLoadData.RemoveQualifierLD(Qualifier.ED_DefinitionMethod);
                }
            }
        }

        /// <summary>
        /// Function to migrate PRLoadData which are version 12.0
        /// </summary>
        /// <param name="prLoadData">PRLoadData object contining the versioning we are dealing with</param>
        protected virtual void MigratePRLoadData120(PRLoadData prLoadData)
        {
        }

        /// <summary>
        /// Function to migrate PRLoadData which are legacy
        /// </summary>
        /// <param name="prLoadData">PRLoadData object contining the versioning we are dealing with</param>
        protected virtual void MigratePRLoadDataLegacy(PRLoadData prLoadData)
        {
            throw new NotSupportedException("Must be overriden by the derived class");
        }

        #endregion

        #region Final Property and Material Merging

        /// <summary>
        /// Function to merge materialpropertydatas within the plural propertydata
        /// </summary>
        /// <param name="materialLoadData">Collected data containing the plural propertydatas</param>
        protected virtual void MergeMaterialProperties(MaterialLoadData materialLoadData)
        {
            // Groups the material's property load data; each group with more than one entry is
            // folded into its first entry.
            materialLoadData.CreatePRLoadDataDict();

            foreach (var dict in materialLoadData.PRLoadDataDict.Values)
            {

                if (dict.Count == 1)
                {
                    continue;
                }

                var firstProp = dict[0];
                for (var idx = 1; idx < dict.Count; idx++)
                {
                    // To determine if we have qualifers which are common only to this node, we add any unique common items now.
                    if (dict[idx].DataIsDash)
                    {
                        // For a dashed entry, its materialised qualifiers are copied onto the
                        // first entry's property, stopping at the first qualifier that was never
                        // created.
                        foreach (var qualif in dict[idx].AllQualifiers)
                        {
                            if (qualif.CreatedQualifier == null)
                            {
                                break;
                            }
                            var newQual = firstProp.MaterialProperty.QualifierColl.AddNew();
                            (newQual as QualifierClass).Name = qualif.CreatedQualifier.Name;
                            (newQual as QualifierClass).Qualification = qualif.CreatedQualifier.Qualification;
                            var list = newQual.QualificationOptions;
                            foreach (var val in qualif.CreatedQualifier.QualificationOptions)
                            {
                                list.Add(val);
                            }
                        }
                    }

                    foreach (IMaterialPropertyData data in dict[idx].MaterialProperty.MaterialPropertyDatas)
                    {
                        // Data carrying a Data Set qualifier is appended as a separate data set
                        // without merging.
                        var dataSetQual = data.GetQualifierByName("Data Set");
                        if (dataSetQual != null)
                        {
                            // happens with multiple dashes.
                            firstProp.MaterialProperty.MaterialPropertyDatas.Add(data);
                        }
                        else
                        {
                            // Other data is merged into a matching data with the same type name
                            // and qualifiers, or appended when there is none.
                            var propData = firstProp.MaterialProperty.MaterialPropertyDatas.GetByQualifier(
                                data.TypeName, data.QualifierColl, false, true);

                            if (propData == null)
                            {
                                firstProp.MaterialProperty.MaterialPropertyDatas.Add(data);
                            }
                            else
                            {
                                // Variables new to the matched data are added; a variable already
                                // there must agree in datum count and first value, e.g. 3 values
                                // against 2, or a first value of 20 against 22, both stop the
                                // load.
                                foreach (IDataVariable matVar in data.Variables)
                                {
                                    var incomingVar = propData.GetVariableByType(matVar.TypeName);
                                    if (incomingVar == null)
                                    {
                                        propData.Variables.Add(matVar);
                                    }
                                    else
                                    {
                                        if (matVar.DatumColl.Count != incomingVar.DatumColl.Count)
                                        {
                                            throw new UserReadableFailureException(
                                              string.Format(
                                                "Invalid Data : {0} has variables of name {1} in property {2}, which do not have a matching number of data values.",
                                                firstProp.ParentMaterialData.Material.NameInSource,
                                                matVar.TypeName, propData));
                                        }

                                        if (matVar.DatumColl.Count > 0 && incomingVar.DatumColl.Count > 0 &&
                                            matVar.DatumColl.Get(0).Value != incomingVar.DatumColl.Get(0).Value)
                                        {
                                            throw new Exception(
                                              string.Format(
                                                "Invalid Data : {0} has variables of name {1} in property {2} which does not have a matching value for the data.",
                                                firstProp.ParentMaterialData.Material.NameInSource,
                                                matVar.TypeName, propData));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Legacy helper code

        /// <summary>
        /// Does a legacy load
        /// </summary>
        /// <param name="data">MatMLSaxData object for the load</param>
        protected void DoLegacyLoad(MatMLSaxData data)
        {
            // Legacy files are read by a separate reader seeded with the master property metadata.
            var reader = new LegacyXmlTextReader();
            data.MasterMaterial = MigrationAssistant.Get120MaterialPropertyMetadata();
            reader.DoLoad(data);
        }

        #endregion

        #region Worker thread and file checker

        /// <summary>
        /// Core function which checks to make sure the format and version are valid for load.
        /// </summary>
        /// <param name="data">MatMLSaxData object containing the file information</param>
        protected void CheckFileFormatAndDoLoad(MatMLSaxData data)
        {
            // Detection must run first: it positions the base reader and sets the version, legacy
            // and meta flags the loaders depend on.
            ReadMatMLFormatElements(data);

            if (data.IsLegacy)
            {
                DoLegacyLoad(data);
            }
            else
            {
                DoLoad(data);
            }
        }

        /// <summary>
        /// Perform the property reading for a given material
        /// </summary>
        /// <param name="parentMaterialData">Parent material for load</param>
        /// <param name="activeReader">Xml Reader object used for the file</param>
        protected void DelegateReadProperties(MaterialLoadData parentMaterialData, CustomXmlTextReader activeReader)
        {
            // The threaded path queues each PropertyData as its own work item; the other path
            // reads and creates each property in place.
            if (parentMaterialData.Data.UseMultipleThreads)
            {
                ThreadedReadProperties(parentMaterialData, activeReader);
            }
            else
            {
                NoThreadsReadProperties(parentMaterialData, activeReader);
            }
        }

        /// <summary>
        /// Performs actual material reading/xml load
        /// </summary>
        /// <param name="loadData">MatMLSaxData containing file information</param>
        /// <param name="materialsReader">Xml reader object</param>
        protected void DelegateReadMaterials(SharedLoadData loadData, CustomXmlTextReader materialsReader)
        {
            if (loadData.Data.UseMultipleThreads)
            {
                // Workers start before materials are queued so they consume items while this
                // thread is still enqueuing; joining waits for all of them and rethrows any
                // failure.
                SpawnWorkerThreads(loadData);
                ThreadedReadMaterials(loadData, materialsReader);
                JoinWorkerThreads(loadData);
            }
            else
            {
                NoThreadsReadMaterials(loadData, materialsReader);
            }
        }

        /// <summary>
        /// Performs transfer id data actual read/xml load
        /// </summary>
        /// <param name="loadData">MatMLSaxData containing file information</param>
        protected void DelegateReadTransferData(SharedLoadData loadData)
        {
            // Counts how many entries per material name have been matched, so repeated names map
            // in order, e.g. two "Steel" entries go to the first and second "Steel" in the
            // collection, and a third is dropped.
            var matCount = new Dictionary<string, int>();

            if (loadData.Data.BaseReader.MoveToStartElement(ELEMENT_ANSYSWB_TRANSFERDATA))
            {
                // Previous transfer ids are stored as one string separated by ",,".
                string[] NO_TRANSFER_ID_SEPARATOR = { ",," };
                var xmlReader = loadData.Data.BaseReader;
                while (!xmlReader.EOF)
                {
                    if (xmlReader.Name == ELEMENT_ANSYSWB_TRANSFERDATA && xmlReader.NodeType == XmlNodeType.EndElement)
                    {
                        return;
                    }

                    switch (xmlReader.Name)
                    {
                        case ELEMENT_MATERIAL:
                            {
                                if (!xmlReader.IsStartElement(xmlReader.Name))
                                {
                                    break;
                                }

                                // The child order is fixed: ReadStartElement throws XmlException
                                // if Name or DataTransferID are not next.
                                xmlReader.ReadStartElement(ELEMENT_MATERIAL);
                                xmlReader.ReadStartElement(ELEMENT_NAME);
                                var matName = xmlReader.ReadString();
                                xmlReader.ReadEndElement();
                                xmlReader.ReadStartElement(ELEMENT_DATATRANSFERID);
                                var dataTransferId = xmlReader.ReadString();
                                xmlReader.ReadEndElement();

                                IEnumerable<string> previousTransferIDs = null;
                                if (xmlReader.IsStartElement(ELEMENT_PREVIOUSTRANSFERIDS) && !xmlReader.IsEmptyElement)
                                {
                                    xmlReader.ReadStartElement(ELEMENT_PREVIOUSTRANSFERIDS);
                                    var prevTransferIDString = xmlReader.ReadString();
                                    if (!string.IsNullOrEmpty(prevTransferIDString))
                                    {
                                        previousTransferIDs = prevTransferIDString.Split(
                                            NO_TRANSFER_ID_SEPARATOR, System.StringSplitOptions.RemoveEmptyEntries);
                                    }
                                    xmlReader.ReadEndElement();
                                }

                                // A collection target matches by name and position; a single
                                // target matches only when its display name equals the entry's
                                // name.
                                if (loadData.Data.TargetMaterialColl != null)
                                {
                                    var materials = loadData.Data.TargetMaterialColl.GetAllByName(matName);

                                    int ctr;
                                    if (!matCount.TryGetValue(matName, out ctr))
                                    {
                                        ctr = 0;
                                        matCount.Add(matName, ctr);
                                    }

                                    if (materials.Count > ctr)
                                    {
                                        var material = materials.Get(ctr);
                                        material.DataTransferID = dataTransferId;
                                        // Previous ids are reset before the new ones are added, so
                                        // they replace rather than extend the material's list.
                                        material.ResetPreviousTransferIds();
                                        if (previousTransferIDs != null)
                                        {
                                            foreach (var prevID in previousTransferIDs)
                                            {
                                                material.AddPreviousTransferId(prevID);
                                            }
                                        }
                                        matCount[matName] = ++ctr;
                                    }
                                }
                                else if (loadData.Data.TargetMaterial != null && loadData.Data.TargetMaterial.DisplayName == matName)
                                {
                                    loadData.Data.TargetMaterial.DataTransferID = dataTransferId;
                                    loadData.Data.TargetMaterial.ResetPreviousTransferIds();
                                    if (previousTransferIDs != null)
                                    {
                                        foreach (var prevID in previousTransferIDs)
                                        {
                                            loadData.Data.TargetMaterial.AddPreviousTransferId(prevID);
                                        }
                                    }

                                }
                            }
                            break;
                    }
                    xmlReader.Read();
                }

            }

        }

        /// <summary>
        /// Performs LookupDataIds actual read/xml load
        /// </summary>
        /// <param name="loadData">MatMLSaxData containing file information</param>
        protected void DelegateReadLookupDataIds(SharedLoadData loadData)
        {
            var matCount = new Dictionary<string, int>();

            // Holds the last matched material; LookupId entries that follow are attached to it.
            IMaterial targetMat = null;

            if (!loadData.Data.BaseReader.MoveToStartElement(ELEMENT_ANSYSWB_LOOKUPIDS))
            {
                return;
            }

            var xmlReader = loadData.Data.BaseReader;
            while (!xmlReader.EOF)
            {
                if (xmlReader.Name == ELEMENT_ANSYSWB_LOOKUPIDS && xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    return;
                }

                switch (xmlReader.Name)
                {
                    case ELEMENT_MATERIAL:
                        {
                            if (!xmlReader.IsStartElement(xmlReader.Name))
                            {
                                break;
                            }

                            xmlReader.ReadStartElement(ELEMENT_MATERIAL);
                            xmlReader.ReadStartElement(ELEMENT_NAME);
                            var matName = xmlReader.ReadString();
                            xmlReader.ReadEndElement();

                            if (loadData.Data.TargetMaterialColl != null)
                            {
                                var materials = loadData.Data.TargetMaterialColl.GetAllByName(matName);

                                int ctr;
                                if (!matCount.TryGetValue(matName, out ctr))
                                {
                                    ctr = 0;
                                    matCount.Add(matName, ctr);
                                } 

                                if (materials.Count > ctr)
                                {
                                    // The as-cast yields null for materials that are not
                                    // MaterialClass, in which case the lookups that follow are not
                                    // attached.
                                    targetMat = materials.Get(ctr) as MaterialClass;
                                    matCount[matName] = ++ctr;
                                }
                            }
                            else if (loadData.Data.TargetMaterial != null && loadData.Data.TargetMaterial.DisplayName == matName)
                            {
                                targetMat = loadData.Data.TargetMaterial as MaterialClass;
                            }
                        }
                        break;
                    case ELEMENT_LOOKUPID:
                        {
                            if (xmlReader.IsStartElement(xmlReader.Name))
                            {

                                var lookup = new LookUpId();

                                // Each LookupId must list ContainerId, FileId and MatId in that
                                // order.
                                xmlReader.ReadStartElement(ELEMENT_LOOKUPID);
                                xmlReader.ReadStartElement(ELEMENT_CONTAINERID);
                                lookup.ContainerId = xmlReader.ReadString();
                                xmlReader.ReadEndElement();
                                xmlReader.ReadStartElement(ELEMENT_FILEID);
                                lookup.FileId = xmlReader.ReadString();
                                xmlReader.ReadEndElement();
                                xmlReader.ReadStartElement(ELEMENT_MATID);
                                lookup.MatId = xmlReader.ReadString();
                                xmlReader.ReadEndElement();

                                if (targetMat != null)
                                {
                                    targetMat.AddLookUpData(lookup.ContainerId, lookup.FileId, lookup.MatId);
                                }

                            }
                        }
                        break;
                }
                xmlReader.Read();
            }
        }

        /// <summary>
        /// Create worker threads
        /// </summary>
        /// <param name="loadData">Data of the load process</param>
        protected void SpawnWorkerThreads(SharedLoadData loadData)
        {
            // One worker per processor beyond this thread, e.g. seven on an eight-processor
            // machine; with one processor none start here.
            var threads = Environment.ProcessorCount - 1;

            for (var i = 0; i < threads; i++)
            {
                ThreadLoadData threadLoadData = null;
                try
                {
                    threadLoadData = loadData.NewThreadLoadData(ThreadProcessQueue, null, null);
                    threadLoadData.Start();
                }
                catch (Exception)
                {
                    // If a thread cannot be started, the load is aborted so threads already
                    // running stop, and the error propagates.
                    loadData.AbortLoad();
                    throw;
                }
            }
        }

        /// <summary>
        /// Join the worker threads back to the overall loading object
        /// </summary>
        /// <param name="loadData">Load data for the overall load</param>
        protected void JoinWorkerThreads(SharedLoadData loadData)
        {
            for (var i = 0; i < loadData.ActiveThreads; ++i)
            {
                var tLD = loadData.ThreadLoadDataList[i];
                if (tLD != null)
                {
                    // Each thread is joined in order; the first one holding an original exception
                    // is rethrown, keeping InvalidFormatException as its type.
                    tLD.Join();
                    if (tLD.ExceptionOccured)
                    {
                        if (tLD.Exception != null && tLD.Exception.Message != ANOTHER_THREAD_FAILED_MESSAGE)
                        {
                            if (tLD.Exception is InvalidFormatException)
                            {
                                throw new InvalidFormatException(tLD.Exception.Message.ToString(), tLD.Exception);
                            }
                            else
                            {
                                throw new Exception(tLD.Exception.Message, tLD.Exception);
                            }
                        }
                        else if (tLD.Exception == null)
                        {
                            // A thread that failed without recording an exception still stops the
                            // load.
                            throw new Exception("Unknown Exception occured on thread " + i);
                        }
                    }
                }
            }

            // A failure flagged without any thread exception is still reported.
            if (loadData.LoadFailed)
            {
                throw new Exception("Unknown failure during load.");
            }
        }

        /// <summary>
        /// Worker thread code to process data loaded from the file
        /// </summary>
        /// <param name="threadData">Base Data used for the load</param>
        protected void ThreadProcessQueue(MatMLThreadableDataBase threadData)
        {
            // Workers poll the shared queue until the load completes or fails, spinning briefly
            // when it is empty.
            while (!(threadData.SharedData.LoadComplete || threadData.SharedData.LoadFailed))
            {
                var workItem = threadData.SharedData.DequeueWorkItem();
                if (workItem != null)
                {
                    workItem.Invoke(threadData);
                }
                else
                {
                    System.Threading.Thread.SpinWait(1);
                }
            }

            // Throwing marks this thread as failed with the message JoinWorkerThreads ignores.
            if (threadData.SharedData.LoadFailed)
            {
                throw new Exception(ANOTHER_THREAD_FAILED_MESSAGE);
            }
        }

        /// <summary>
        /// Perform actual material thread reading load code
        /// </summary>
        /// <param name="sharedData">MatMLSaxData containing file information</param>
        /// <param name="reader">Xml reader object</param>
        protected void ThreadedReadMaterials(SharedLoadData sharedData, CustomXmlTextReader reader)
        {
            var lockTaken = false;
            try
            {
                // The material list lock is held for the whole enumeration and released in
                // finally, even when parsing throws.
                System.Threading.Monitor.Enter(sharedData.MaterialLoadDataListLock, ref lockTaken);

                while (!reader.EOF)
                {
                    // Stops queuing once a named material was found, marking the list complete so
                    // completion can be checked.
                    if (sharedData.NamedMaterialFound)
                    {
                        sharedData.MaterialLDListPopulated = true;
                        sharedData.CheckAllMaterialsCompleted();
                        return;
                    }

                    if (CheckCompletedMaterialElements(sharedData, reader))
                    {
                        sharedData.MaterialLDListPopulated = true;
                        sharedData.CheckAllMaterialsCompleted();
                        return;
                    }

                    if (!CheckValidMaterialReadElement(sharedData, reader))
                    {
                        reader.Read();
                        continue;
                    }

                    // Each material gets its own clone of its subtree so a worker can parse it
                    // while this reader moves on to the next material.
                    var clone = reader.CloneXmlSubtreeAndContinue();
                    clone.Read();

                    var materialLoadData = sharedData.NewMaterialLoadData(ReadMaterialWrapper,
                                                                             FinalizeMaterialWrapper, clone);
                    sharedData.EnqueueWorkItem(materialLoadData);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(sharedData.MaterialLoadDataListLock);
                }
            }

            // The stream ended without reaching the end of the materials section.
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Perform actual property thread reading load code
        /// </summary>
        /// <param name="parentMaterialData">MatMLSaxData containing file information</param>
        /// <param name="reader">Xml reader object</param>
        protected void ThreadedReadProperties(MaterialLoadData parentMaterialData, CustomXmlTextReader reader)
        {

            var lockTaken = false;
            try
            {
                // The property list lock is held while this material's properties are queued.
                System.Threading.Monitor.Enter(parentMaterialData.PRLoadDataListLock, ref lockTaken);

                while (!reader.EOF)
                {
                    // The BulkDetails end element closes the property list, which lets the
                    // material know how many properties to wait for.
                    if (reader.Name == ELEMENT_BULK_DETAILS && reader.NodeType == XmlNodeType.EndElement)
                    {
                        parentMaterialData.FlagPRListFilled();
                        return;
                    }

                    if (reader.Name == ELEMENT_PROPERTY_DATA & reader.NodeType == XmlNodeType.Element)
                    {
                        // Each PropertyData subtree is cloned so it can be parsed on a worker.
                        var clone = reader.CloneXmlSubtreeAndContinue();
                        clone.Read();

                        var propertyLoadData = parentMaterialData.NewPRLoadData(ReadPropertyWrapper,
                                                                                   CreatePropertyWrapper, clone);

                        parentMaterialData.SharedData.EnqueueWorkItem(propertyLoadData);
                    }
                    else
                    {
                        reader.Read();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(parentMaterialData.PRLoadDataListLock);
                }
            }
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Perform actual material no thread reading load code
        /// </summary>
        /// <param name="sharedData">MatMLSaxData containing file information</param>
        /// <param name="reader">Xml reader object</param>
        private void NoThreadsReadMaterials(SharedLoadData sharedData, CustomXmlTextReader reader)
        {
            while (!reader.EOF)
            {
                if (sharedData.NamedMaterialFound)
                {
                    sharedData.MaterialLDListPopulated = true;
                    return;
                }

                if (CheckCompletedMaterialElements(sharedData, reader))
                {
                    sharedData.MaterialLDListPopulated = true;
                    return;
                }

                if (!CheckValidMaterialReadElement(sharedData, reader))
                {
                    reader.Read();
                    continue;
                }

                var materialLoadData = sharedData.NewMaterialLoadData(ReadMaterialWrapper,
                                                                      FinalizeMaterialWrapper, reader);

                // The item is invoked once and, unless the material was marked ignored, a second
                // time; a skipped material never reaches the second stage.
                materialLoadData.Invoke(null);
                if (!materialLoadData.IgnoreMaterial)
                {
                    materialLoadData.Invoke(null);
                }
            }
            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Perform actual property no thread reading load code
        /// </summary>
        /// <param name="parentMaterialData">MatMLSaxData containing file information</param>
        /// <param name="reader">Xml reader object</param>
        private void NoThreadsReadProperties(MaterialLoadData parentMaterialData, CustomXmlTextReader reader)
        {
            while (!reader.EOF)
            {
                if (reader.Name == ELEMENT_BULK_DETAILS && reader.NodeType == XmlNodeType.EndElement)
                {
                    return;
                }

                if (reader.Name == ELEMENT_PROPERTY_DATA & reader.NodeType == XmlNodeType.Element)
                {
                    var propertyLoadData = parentMaterialData.NewPRLoadData(ReadPropertyWrapper,
                                                                               CreatePropertyWrapper, reader);
                    // Both invocations run at once; after the first, the reader is already past
                    // this PropertyData's end element.
                    propertyLoadData.Invoke(null);
                    propertyLoadData.Invoke(null);
                }
                else
                {
                    reader.Read();
                }
            }

            throw new InvalidFormatException("Invalid Format : Unexpected end of stream");
        }

        /// <summary>
        /// Perform async meta load code
        /// </summary>
        /// <param name="loadData">MatMLSaxData containing file information</param>
        /// <param name="metaReader">Xml reader object</param>
        protected void ReadMetadataAsync(SharedLoadData loadData, CustomXmlTextReader metaReader)
        {
            try
            {
                // The metadata thread is also given ThreadProcessQueue as its second delegate; a
                // start failure aborts the load.
                var thread = loadData.NewThreadLoadData(ReadMetadataWorker, ThreadProcessQueue, metaReader);
                thread.Start();
            }
            catch (Exception)
            {
                loadData.AbortLoad();
                throw;
            }
        }

        /// <summary>
        /// Perform meta load code
        /// </summary>
        /// <param name="loadData">MatMLSaxData containing file information</param>
        /// <param name="metaReader">Xml reader object</param>
        protected void ReadMetadata(SharedLoadData loadData, CustomXmlTextReader metaReader)
        {
            var metaLoadData = loadData.NewMetaLoadData(metaReader, null);
            // Reads the metadata synchronously, so every detail is available before materials are
            // read.
            ReadMetadataWorker(metaLoadData);
            metaLoadData.CompletedSuccessfully = true;
        }

        #region Thread Closure wrappers

        // Below is a bunch of wrappers to ThreadSafeWorkItems to do the a non static
        // call which actually takes an interface type.
        private void ReadMaterialWrapper(MatMLThreadSafeWorkItemData data)
        {
            // Adapts the queue's delegate signature to the concrete load-data type.
            ReadMaterialWorker(data as MaterialLoadData);
        }

        private void ReadPropertyWrapper(MatMLThreadSafeWorkItemData data)
        {
            ReadPropertyDataWorker(data as PRLoadData);
        }

        private void CreatePropertyWrapper(MatMLThreadSafeWorkItemData data)
        {
            CreatePropretyWorker(data as PRLoadData);
        }

        private void FinalizeMaterialWrapper(MatMLThreadSafeWorkItemData data)
        {
            FinalizeMaterialWorker(data as MaterialLoadData);
        }
        #endregion

        #endregion

        #region CanRead Methods

        /// <summary>
        /// Provides a mechanism for a reader to identify if the raw data is of a format which
        /// it can parse, possibly providing other versions which that reader can parse
        /// </summary>
        /// <param name="rawData">Raw data to be tested</param>
        /// <param name="format">Returns the generic format of the data</param>
        /// <param name="version">Returns the specific version of the reader to be used</param>
        /// <returns>True if able to read the data</returns>
        public bool CanRead(string rawData, out string format, out string version)
        {
            // Both outputs start empty so they are defined on every return.
            format = string.Empty;
            version = string.Empty;

            // Empty data cannot be read.
            if (string.IsNullOrEmpty(rawData))
            {
                return false;
            }

            IMaterial masterMaterial = null;

            // A throwaway load data over the string, used only for format detection.
            var data = new MatMLSaxData(this, rawData, false, false, null, null, masterMaterial);

            try
            {
                ReadMatMLFormatElements(data);
            }
            catch (FormatNotSupportedException )
            {
                throw;
            }
            catch (VersionNotSupportedException)
            {
                throw;
            }
            catch (Exception )
            {
                // if there is an error in parsing the data then we just return false
                return false;
            }


            // Detection succeeded, so format and version are reported.
            return DoCanRead(data, out format, out version);
        }

        #endregion    
    }
}
