/*
 * Helpers for the ICE setup: small checks on names, numbers, flags and timestamps, warning
 * publication, and saving or loading the setup's property groups as an XML file. writeXML reads
 * each group from the setup entity with GetEntityPropertyQuery and turns it into a section.
 * Sections are flat property lists, nested items built from "key=value;" strings, a positional
 * patch list, and numeric profiles. The root element is then written to a file. LoadDataFromXml
 * reads the same groups, overlays the file's matching sections, and stores each group back with
 * SetEntityPropertyCommand. It then reports zones named by post planes and monitors that cannot be
 * found. Names are encoded in matching pairs: property ids swap spaces for underscores, and
 * profile element names swap spaces for hyphens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Core.DataModel;
using Melmedex.Core.Preference.Queries;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ICEngine.Commands;
using Melmedex.ICEngine.GUI;
using Melmedex.UI.Toolkit;

namespace Melmedex.ICEngine
{
    /// <summary>
    /// Utility methods for ICE workbench
    /// </summary>
    public partial class ICUtility
    {
        #region Common Methods
        
        // Set am property string function
        internal static void SetAMPropertyString(string lMeshString, IProtectedContext context = null)
        {
            // With no context given, the current command context is used for the lookup and the
            // updater.
            if(context == null)
                context = CurrentContext.AsCommandContext;

            DataContainerReference lContainer;
            DataReference lICESetupComponentRef;
            // Both references are filled, but only the container is used here, to create the grid
            // updater.
            ICUtility.GetICESetupDataRefAndDataContainerRef(out lContainer, out lICESetupComponentRef, context);
            KeyGridUpdater lGridUpdater;
            KeyGridUpdater.CreateUpdaterAsync(lContainer, context, out lGridUpdater, false);
            lGridUpdater.SetAMPropertyString(lMeshString);
            // The updater is cleared by its own id straight after the string is set. This keeps
            // the create, set, clear order within this one call.
            KeyGridUpdater.clearUpdaters(lGridUpdater.GetUpdaterId());
        }
        
        // Check user input name function
        internal static bool checkName(string iName)
        {
            // A name is valid only when it is non-empty and does not start with a digit. For
            // example, "2stroke" fails and "stroke2" passes; nothing else about the characters is
            // checked.
            bool lResult = true;
            if (string.IsNullOrEmpty(iName))
                return false;
            if (Char.IsDigit(iName[0]))
                return false;

            return lResult;
        }
        
        // Check if a string can be converted to double
        internal static bool isNumber(string iValue)
        {
            // A value counts as a number exactly when ConvertToDblICE completes without throwing.
            // Any exception it raises is caught and reported as false.
            try
            {
                ConvertToDblICE(iValue);
            }
            catch
            {
                return false;
            }
            return true;
        }

        // Check if beta mode is on
        internal static bool isBetaFlag()
        {
            // The preference value is unboxed straight to bool, so a missing or non-bool value
            // throws here instead of returning false.
            bool lBetaFlag = (bool)(GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsQueryContext, "ShowBetaOptions"));
            return lBetaFlag;
        }

        internal static bool isForteFlag()
        {
            // Only presence is tested, not the content. Any non-empty value, even "0" or "false",
            // turns the flag on.
            string lForteFlag = Environment.GetEnvironmentVariable("ICE_FORTE_BETA");
            if (string.IsNullOrEmpty(lForteFlag))
                return false;

            return true;
        }
        // Check if refreshng required  
        internal static bool isRefreshRequired(IProtectedContext context, DataContainerReference iContainer)
        {
            // Getting the Mesh container of the same system
            DataReference lGeomSysRef = GetMasterComponentForContainerQuery.InvokeAndWait(iContainer);
            // The chain goes from the setup container to its master component, then to its system,
            // then to that system's "Mesh" container. This makes the timestamps compare data of
            // the same system.
            DataReference lSysRef = GetSystemForComponentQuery.InvokeAndWait(lGeomSysRef);
            DataContainerReference lMeshContainer = GetContainerForSystemComponentQuery.InvokeAndWait(lSysRef, "Mesh");
            long ICESetupTimeStamp = context.Project.GetLastUpdateTime(iContainer);
            long meshUpdateTimeStamp = context.Project.GetLastUpdateTime(lMeshContainer);


            // A refresh is needed only when the mesh changed after the setup and the setup has a
            // recorded time. For example, mesh 120 and setup 100 gives true, equal times give
            // false, and a setup time of 0 always gives false.
            if (meshUpdateTimeStamp > ICESetupTimeStamp && ICESetupTimeStamp!=0)
            {


                return true;
            }


            return false;
        }

        // Check if CA parameter is defined
        internal static bool isCAParameterDefined(IProtectedContext context = null)
        {
            // A null context falls back to the current command context; it is then used for the
            // read lock and the property queries.
            if(context == null)
                context = CurrentContext.AsCommandContext;
            DataContainerReference iContainer;
            DataReference iDataref;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out iContainer, out iDataref     );


            DataReference lSystemReference = null;
            DataContainerReference lGeometryContainer = null;
            // The geometry container is looked up only when a system is found for the setup
            // container; otherwise it stays null.
            lSystemReference = Addin.GetSystemReferenceFromContainerReference(CurrentContext.AsQueryContext, iContainer);
            if (lSystemReference != null)
            {
                lGeometryContainer = GetContainerForSystemComponentQuery.InvokeAndWait(lSystemReference, "Geometry");
            }
            IEnumerable<DataReference> lParameters = null;
            // The ParameterAdapter references are collected while holding a read lock on the
            // geometry container.
            using (((IReadLockContainer)context).ContainerReadLock(lGeometryContainer))
            {
                 lParameters = context.Project.GetDataReferencesByType(lGeometryContainer, "ParameterAdapter");
            }
            
           // Accessing all the ParameterAdapters in the geometry container
            foreach (DataReference lParameter in lParameters)
            {
                string ParameterName = (string)GetEntityPropertyQuery.InvokeAndWait(context, lParameter, "ParameterName");
                string ParameterId = (string)GetEntityPropertyQuery.InvokeAndWait(context, lParameter, "ParameterId");
                string DefaultValue = (string)GetEntityPropertyQuery.InvokeAndWait(context, lParameter, "ValueQuantityName");



                // The loop returns on its first pass, so the result is true when the geometry
                // container holds at least one ParameterAdapter.
                return true;


            }

// Reached only when the container holds no ParameterAdapter at all.
return false;

        }

        // Publish fraework message function
        internal static void PublishFrameworkMessage(DataContainerReference iContainer, string iMessage, IProtectedContext context)
        {
            MessageType lMessageType = MessageType.Warning;
            // The event is always a warning, with the container's name as its source text and the
            // given message as its body.
            StandardMessageEvent message =
                new StandardMessageEvent(MessageType.Warning,
                                                      "Warning",
                                                      iContainer.Name,
                                                      iMessage,
                                                      "",
                                                      String.Empty,
                                                      string.Empty,
                                                      lMessageType);
            // PublishAndWait blocks until the event has been published, so callers continue only
            // after the warning is out.
            context.EventManager.PublishAndWait(message);
        }

        //Check if Geometry and Mesh are open
        internal static bool isGeomAndMeshAreOpen(DataContainerReference iContainer, IProtectedContext context)
        {
            bool lIsrunning = false;
            // The system is resolved from the given container, and from it the sibling "Geometry"
            // and "Mesh" containers.
            DataReference lSysRef = Addin.GetSystemReferenceFromContainerReference(context, iContainer);
            DataContainerReference lGeomContainer = GetContainerForSystemComponentQuery.InvokeAndWait(context,lSysRef,"Geometry");
            DataReference lGeomRef;
            using (((IReadLockContainer)context).ContainerReadLock(lGeomContainer))
            {
                // Only the first "Geometry" entity in the container is inspected, and it is read
                // under the container's read lock.
                lGeomRef = context.Project.GetDataReferencesByType(lGeomContainer, "Geometry")[0];

            }

            // A running geometry editor sets the result, but the mesh check still runs after it.
            bool isCurrentGeomOpen = (bool)GetEntityPropertyQuery.InvokeAndWait(context, lGeomRef, "IsRunning");

            if (isCurrentGeomOpen)
            {
                lIsrunning = true;
            }

            DataContainerReference lMeshContainer = GetContainerForSystemComponentQuery.InvokeAndWait(context,lSysRef,"Mesh");
              // The command fills this output through the "MechanicalEditorRunningInUIMode"
              // argument, and Get reads it once the command has finished.
              Output<bool> lOutputServer = new Output<bool>();
            // command parameters
            ArgumentDictionary lArgs = new ArgumentDictionary();
            lArgs.Add("Container", lMeshContainer);
            lArgs.Add("MechanicalEditorRunningInUIMode", lOutputServer);
            // The meshing command is invoked only when a Mesh container exists. Wait blocks until
            // the async command completes, so the output is filled before it is read.
            if(lMeshContainer != null)
                context.InvokeAsync("Meshing.IsMechanicalEditorRunningInUIMode", lArgs).Wait();
            if (lOutputServer.Get())
            {
                lIsrunning = true;
            }

            // The result is true when either the geometry is running or the mechanical editor runs
            // in UI mode; it does not require both.
            return lIsrunning;

        }

        #endregion
        #region Serialization
        
        // save all ICE variables to xml
        internal static void writeXML(string lProfileFilePath)
        {
            DataContainerReference iContainer;
            DataReference iDataref;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out iContainer, out iDataref);

            // These empty dictionaries are replaced by the stored groups read below. The written
            // data therefore follows whatever each query returns.
            Dictionary<string, string> propertyNameValueMapBC = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValueMapMonitor = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValueMapPostPlaneImage = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValueMapBasic = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValueMapCombustion = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValueMapInit = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValeMapSpecies = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            List<string> listNameValueStringPatch = new List<string>();

            // BoundaryConditions, MonitorSettings, Injections, Sparks and PostPlaneImages map an
            // item name to a "key=value;" string. That is why they go through the nested writer
            // below.
            propertyNameValueMapBC = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "BoundaryConditions");
            propertyNameValueMapMonitor = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "MonitorSettings");
            propertyNameValueMapPostPlaneImage = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "PostPlaneImages");
            propertyNameValueMapBasic = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "BasicSettings");
            propertyNameValueMapCombustion = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "SpeciesModelSettings");
            propertyNameValueMapInit = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "InitSettings");
            propertyNameValeMapSpecies = (Dictionary<string,string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "SpciesData");
            listNameValueStringPatch = (List<string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "PatchSettings");
             Dictionary<string, string> propertyNameValeMapInjections = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            propertyNameValeMapInjections = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "Injections");
            Dictionary<string, string> propertyNameValeMapSparks = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            propertyNameValeMapSparks = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "Sparks");
            Dictionary<string, string> propertyNameValeMapSolutionControl = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            propertyNameValeMapSolutionControl = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "SolutionControl");

            // Sections are added in this fixed order. The loader matches sections by name, so the
            // order does not matter when the file is read back.
            XElement root = new XElement("root");
            root.Add(createXMLelementDictionary("basic_settings", propertyNameValueMapBasic));
            root.Add(createXMLelementDictionary("init_settings", propertyNameValueMapInit));
            root.Add(createXMLelementDictionaryNested("boundary_condition", "bc", propertyNameValueMapBC));
            root.Add(createXMLelementDictionaryNested("monitors", "monitor", propertyNameValueMapMonitor));
            root.Add(createXMLelementDictionary("combustion_settings", propertyNameValueMapCombustion));
            root.Add(createXMLelementDictionaryNested("injections", "injection", propertyNameValeMapInjections));
            // Items are written as "sprak" elements. The loader reads nested items under any
            // element name, so only the "sparks" section name has to match.
            root.Add(createXMLelementDictionaryNested("sparks", "sprak", propertyNameValeMapSparks));
            root.Add(createXMLelementDictionary("boundary_species", propertyNameValeMapSpecies));
            root.Add(createXMLelementDictionary("solution_control", propertyNameValeMapSolutionControl));
            root.Add(createXMLelementDictionaryNested("post_processing", "image", propertyNameValueMapPostPlaneImage));
            root.Add(createXMLelementList("patches", "patch", listNameValueStringPatch));
            // Profiles are read from the setup entity again inside createXMLAllProfiles, not
            // passed in from here.
            root.Add(createXMLAllProfiles());
            // StreamWriter replaces any existing file. WriteLine writes the element's indented
            // text form without an XML declaration, which XmlReader still accepts on load.
            using (StreamWriter writer = new StreamWriter(lProfileFilePath))
            {
                writer.WriteLine(root);
            }
        }

        internal static XElement createXMLAllProfiles()
        {
            DataContainerReference iContainer;
            DataReference iDataref;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out iContainer, out iDataref);
            XElement profiles = new XElement("profiles");
            Dictionary<string, List<double>> profileData = new Dictionary<string, List<double>>();
            // Each profile maps a name to its list of doubles, and each becomes one child element
            // of "profiles".
            profileData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "ProfileData");
            foreach (string key in profileData.Keys)
            {
                // Element names cannot contain spaces, so "Inlet Temp" becomes the element
                // Inlet-Temp. LoadAllProfilesXml turns the hyphens back into spaces.
                string lKey = key.Replace(" ", "-");
                profiles.Add(createXMLProfile(lKey, profileData[key]));
            }
            return profiles;
        }

        internal static XElement createXMLProfile(string root, List<double> lList)
        {
            // The profile name is the element name, and all its values go into a single "values"
            // child. An empty list yields an empty "values" element.
            XElement profile = new XElement(root);
            string valueString = "";
            for (int i = 0; i < lList.Count; i++)
            {
                // Every value is followed by a comma, so [1.5, 2] gives "1.5,2,". ToString uses
                // the invariant culture, so the decimal separator never clashes with the comma
                // delimiter when values are read back.
                valueString += lList[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
            }
            XElement value = new XElement("values", valueString);
            profile.Add(value);
            return profile;
        }

        internal static XElement createXMLelementDictionary(string root, Dictionary<string, string> lDictionary, string attr = "")
        {
            XElement category = new XElement(root);
            // The id attribute is added only for nested items, so each item can be matched back to
            // its name on load.
            if (!string.IsNullOrEmpty(attr))
            {
                category.Add(new XAttribute("id", attr));
            }

            foreach (string key in lDictionary.Keys)
            {
                // A key such as "Engine Speed" becomes property id="Engine_Speed".
                // LoadDictionaryFromXml turns underscores back into spaces.
                string lKey = key.Replace(" ", "_");
                XElement property = new XElement("property");
                property.Add(new XAttribute("id", lKey));
                // XAttribute rejects a null value, so a null entry in the dictionary throws here.
                property.Add(new XAttribute("value", lDictionary[key]));
                category.Add(property);
            }
            return category;
        }

        internal static XElement createXMLelementDictionaryNested(string root, string type, Dictionary<string, string> lDictionary)
        {
            XElement lRoot = new XElement(root);
            // Each item's string is split with ';' between pairs and '=' inside a pair into a
            // property map. The item's key is written as the id attribute of the item element.
            UtilityClass lUtil = new UtilityClass();
            foreach (string key in lDictionary.Keys)
            {
                string Id = key;
                Dictionary<string, string> prop = new Dictionary<string, string>();
                lUtil.createPropertyDictionaryFromString(lDictionary[key], ref prop, ';', '=');
                XElement xml = createXMLelementDictionary(type, prop,Id);
                lRoot.Add(xml);
            }
            return lRoot;
        }

        internal static XElement createXMLelementList(string root, string variable, List<string> lList)
        {
            XElement lRoot = new XElement(root);
            // Unlike the nested writer, no id attribute is written. Patches are told apart only by
            // their position in the list.
            UtilityClass lUtil = new UtilityClass();
            for (int i = 0; i < lList.Count; i++)
            {
                string type = variable;
                Dictionary<string, string> prop = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                lUtil.createPropertyDictionaryFromString(lList[i], ref prop, ';', '=');
                XElement xml = createXMLelementDictionary(type, prop);
                lRoot.Add(xml);
            }
            return lRoot;
        }

        // load ICE variables from an xml 
        internal static void LoadDataFromXml(string lProfileFilePath)
        {
            DataContainerReference iContainer;
            DataReference iDataref;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out iContainer, out iDataref);
            // The stored groups are read first so that the file only overlays them. Any entry or
            // section missing from the file keeps its current value.
            Dictionary<string, string> propertyNameValueMapBC = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValueMapMonitor = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValueMapPostPlaneImage = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValueMapBasic = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValueMapCombustion = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValueMapInit = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, string> propertyNameValeMapSpecies = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            List<string> SetListNameValueStringPatch = new List<string>();
            propertyNameValueMapBC = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "BoundaryConditions");
            propertyNameValueMapMonitor = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "MonitorSettings");
            propertyNameValueMapPostPlaneImage = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "PostPlaneImages");
            propertyNameValueMapBasic = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "BasicSettings");
            propertyNameValueMapCombustion = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "SpeciesModelSettings");
            propertyNameValueMapInit = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "InitSettings");
            Dictionary<string, string> propertyNameValueMapSpeciesData = new Dictionary<string, string>();
            propertyNameValueMapSpeciesData = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "SpciesData");
            SetListNameValueStringPatch = (List<string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "PatchSettings");

            Dictionary<string, string> lNameValueMapInjections = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            lNameValueMapInjections = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "Injections");
            Dictionary<string, string> lNameValueMapSparks = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            lNameValueMapSparks = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "Sparks");
            Dictionary<string, string> lNameValueMapSolutionControl = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            lNameValueMapSolutionControl = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(iDataref, "SolutionControl");

            // A file with no lines at all, such as a zero-length file, leaves every setting
            // unchanged. A file with any line, even a blank one, goes on to XML parsing.
            bool lFlag = false;
            using (StreamReader reader = new StreamReader(lProfileFilePath))
            {
                while (reader.ReadLine() != null)
                {
                    lFlag = true;
                    break;
                }
            }
            if (!lFlag)
                return;

            XElement root;
            // DTDs are ignored and no external resolver is used, so the load reads only this file.
            // Whitespace nodes are dropped.
            XmlReaderSettings lReaderSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null, IgnoreWhitespace = true };
            using (XmlReader lXmlReader = XmlReader.Create(lProfileFilePath, lReaderSettings))
            {
                // Malformed XML throws here, before any group has been changed.
                root = XElement.Load(lXmlReader);
            }
            // Sections are matched by local name, and unknown sections are skipped.
            foreach (XElement lRoot in root.Elements())
            {
                if (lRoot.Name.LocalName == "basic_settings")
                {
                    LoadDictionaryFromXml(lRoot, ref propertyNameValueMapBasic);
                }
                else if (lRoot.Name.LocalName == "boundary_condition")
                {
                    LoadDictionaryFromXmlNested(lRoot, ref propertyNameValueMapBC);
                }
                else if (lRoot.Name.LocalName == "monitors")
                {
                    LoadDictionaryFromXmlNested(lRoot, ref propertyNameValueMapMonitor);
                }
                else if (lRoot.Name.LocalName == "combustion_settings")
                {
                    LoadDictionaryFromXml(lRoot, ref propertyNameValueMapCombustion);
                }
                else if (lRoot.Name.LocalName == "injections")
                {
                    LoadDictionaryFromXmlNested(lRoot, ref lNameValueMapInjections);
                }
                else if (lRoot.Name.LocalName == "sparks")
                {
                    LoadDictionaryFromXmlNested(lRoot, ref lNameValueMapSparks);
                }
                else if (lRoot.Name.LocalName == "post_processing")
                {
                    LoadDictionaryFromXmlNested(lRoot, ref propertyNameValueMapPostPlaneImage);
                }
                else if (lRoot.Name.LocalName == "init_settings")
                {
                    LoadDictionaryFromXml(lRoot, ref propertyNameValueMapInit);
                }
                else if (lRoot.Name.LocalName == "solution_control")
                {
                    LoadDictionaryFromXml(lRoot, ref lNameValueMapSolutionControl);
                }
                else if (lRoot.Name.LocalName == "boundary_species")
                {
                    LoadDictionaryFromXml(lRoot, ref propertyNameValueMapSpeciesData);
                }
                else if (lRoot.Name.LocalName == "patches")
                {
                    // Patches are the one group replaced outright rather than overlaid. A
                    // "patches" section, even an empty one, discards the stored patch list.
                    SetListNameValueStringPatch = new List<string>();
                    LoadNameValueStringListFromXml(lRoot, ref SetListNameValueStringPatch);
                }
                else if (lRoot.Name.LocalName == "profiles")
                {
                    // Profiles are stored right away inside LoadAllProfilesXml, while the other
                    // groups wait until the loop ends.
                    LoadAllProfilesXml(lRoot);
                }
            }
            // Default time steps are set from the loaded injections before any group is written
            // back.
            ICESetDefaultTimeSteps.InvokeAndWait(CurrentContext.AsCommandContext, iContainer,lNameValueMapInjections);
            // Each group is written back whole, and only for the groups read at the top. Sections
            // that were absent store their unchanged values.
            SetEntityPropertyCommand.InvokeAndWait(iDataref, "BoundaryConditions", propertyNameValueMapBC);
            SetEntityPropertyCommand.InvokeAndWait(iDataref, "MonitorSettings", propertyNameValueMapMonitor);

            
            SetEntityPropertyCommand.InvokeAndWait(iDataref, "PostPlaneImages", propertyNameValueMapPostPlaneImage);
            SetEntityPropertyCommand.InvokeAndWait(iDataref, "BasicSettings", propertyNameValueMapBasic);
            
            SetEntityPropertyCommand.InvokeAndWait(iDataref, "Injections", lNameValueMapInjections);
            SetEntityPropertyCommand.InvokeAndWait(iDataref, "Sparks", lNameValueMapSparks);
            SetEntityPropertyCommand.InvokeAndWait(iDataref, "SolutionControl", lNameValueMapSolutionControl);
            SetEntityPropertyCommand.InvokeAndWait(iDataref, "SpeciesModelSettings", propertyNameValueMapCombustion);
            SetEntityPropertyCommand.InvokeAndWait(iDataref, "InitSettings", propertyNameValueMapInit);
            SetEntityPropertyCommand.InvokeAndWait(iDataref, "SpciesData", propertyNameValueMapSpeciesData);

            SetEntityPropertyCommand.InvokeAndWait(iDataref, "PatchSettings", SetListNameValueStringPatch);
            // Zone checks run after the values are stored, so missing zones are reported but the
            // loaded settings are kept.
            CheckImageZones(propertyNameValueMapPostPlaneImage);
            CheckMonitorZones(propertyNameValueMapMonitor);

        }

        internal static void LoadDictionaryFromXmlNested(XElement iElement, ref Dictionary<string, string> oDictionary)
        {
            foreach (XElement category in iElement.Elements())
            {
                // Each item is read into its own map and then flattened back into the "key=value;"
                // form the setup stores.
                Dictionary<string, string> tempDict = new Dictionary<string, string>(); 
                LoadDictionaryFromXml(category, ref tempDict);
                // The item name defaults to the element name and is replaced by the id attribute
                // when one is present.
                string Id = category.Name.LocalName;
                foreach (XAttribute lAttr in category.Attributes())
                {
                    if (lAttr.Name.LocalName == "id")
                        Id = lAttr.Value;
                }
                string propValString = "";
                foreach (string key in tempDict.Keys)
                {
                    // For example, properties T=300 and P=1e5 give "T=300;P=1e5;", with a trailing
                    // ';' after every pair.
                    propValString = propValString + key + "=" +tempDict[key] + ";";
                }
                // An item with a name already in the dictionary is overwritten; new names are
                // added.
                oDictionary[Id] = propValString;
            }
        }
        // load property dictionary from XML
        internal static void LoadNameValueStringListFromXml(XElement iElement, ref List<string> oList)
        {

            foreach (XElement category in iElement.Elements())
            {
                // Each list item becomes one "key=value;" string appended in file order. The
                // caller empties the list first.
                Dictionary<string, string> tempDict = new Dictionary<string,string>(StringComparer.CurrentCultureIgnoreCase);
                LoadDictionaryFromXml(category, ref tempDict);

                string propValString = "";
                foreach (string key in tempDict.Keys)
                {
                    propValString = propValString + key + "=" + tempDict[key] + ";";
                }
                oList.Add( propValString);
            }
        }

        internal static void LoadDictionaryFromXml(XElement iElement, ref Dictionary<string, string> oDictionary)
        {

            foreach (XElement property in iElement.Elements())
            {
                // The element's own name is used when there is no id attribute.
                string name = property.Name.LocalName;
                string value = "";
                foreach (XAttribute lAttr in property.Attributes())
                {
                    // The id attribute gives the key with underscores turned back into spaces. Any
                    // other attribute becomes the value, and the last one wins. For example,
                    // id="Engine_Speed" value="1500" gives "Engine Speed" = "1500".
                    if (lAttr.Name.LocalName == "id")
                        name = lAttr.Value.Replace("_", " ");
                    else
                        value = lAttr.Value;
                }
                // Indexer assignment overwrites an existing key. In a case-insensitive map, the
                // entry keeps the casing it had before.
                oDictionary[name] = value;
            }
        }

        // verify image zones
        internal static void CheckImageZones(Dictionary<string, string> nameToPostPlaneImageDescpt)
        {
            UtilityClass lUtil = new UtilityClass();
            string lNsOutList = "";
            bool lResult = false;

            foreach (string lName in nameToPostPlaneImageDescpt.Keys)
            {
                string lZone = "";
                // Each image's "surfaces" entry is checked against the post-plane surfaces,
                // because the last argument selects that list over named selections.
                lUtil.GetPropertyValueFromPropertyDictionary(nameToPostPlaneImageDescpt[lName], "surfaces", ref lZone);
                if (!VerifyZonesXML(lZone, 1, ref lNsOutList, true))
                {
                    lResult = true;
                }
            }
            if (lResult)
            {
                // One message lists the missing zones of all images together, and it is shown only
                // when at least one zone is missing.
                MessageBox.Show("Missing zones in post planes: " + lNsOutList);
            }
        }

        // verify monitor zones
        internal static void CheckMonitorZones(Dictionary<string, string> nameToMonitorDescpt)
        {
            UtilityClass lUtil = new UtilityClass();
            string lNsOutList = "";
            bool lResult = false;
            foreach (string lName in nameToMonitorDescpt.Keys)
            {
                string lMonitoringtype = "";
                lUtil.GetPropertyValueFromPropertyDictionary(nameToMonitorDescpt[lName], "Type", ref lMonitoringtype);
                string lZone = "";
                lUtil.GetPropertyValueFromPropertyDictionary(nameToMonitorDescpt[lName], "zones", ref lZone);

                int lquery = 0;
                // Only an exact "Volume" type is checked with query 2; every other type, including
                // an empty one, uses 1.
                if (lMonitoringtype == "Volume")
                {
                    lquery = 2;
                }
                else
                {
                    lquery = 1;
                }
                if (!VerifyZonesXML(lZone, lquery, ref lNsOutList))
                {
                    lResult = true;
                }
            }
            if (lResult)
            {
                MessageBox.Show("Missing zones in monitors: " + lNsOutList);
            }
        }

        // check for zones in iZones that are missing from the named selections
        // or post plane surfaces; returns false and appends them to lListOutNS
        internal static bool VerifyZonesXML(string iZones, int iType, ref string lListOutNS, bool isPostPlaneZones = false)
        {
            DataContainerReference iContainer;
            DataReference iICEDataRef;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out iContainer, out iICEDataRef);
            bool lOftFlag = true;
            // For example, "inlet, outlet,,wall" checked against {inlet, wall} skips the empty
            // entry. It appends " outlet," untrimmed to the output and returns false.
            string[] splitNames = iZones.Split(',');
            List<string> lListNS = new List<string>();
            if (!isPostPlaneZones)
            {
                lListNS = ICUtility.GetNSList(iType);
            }
            else
            {
                getPostPlaneSurfaces(ref lListNS);
            }

            for (int i = 0; i < splitNames.Length; i++)
            {
                string currentName = splitNames[i].Trim();
                // Names are trimmed before comparing, and List.Contains matches them
                // case-sensitively.
                if (!string.IsNullOrEmpty(currentName) && !lListNS.Contains(currentName))
                {
                    // Missing names are appended to what the caller already collected, so one
                    // string gathers the misses from several calls.
                    lListOutNS = lListOutNS + splitNames[i] + ",";
                    lOftFlag = false;
                }
            }
            return lOftFlag;

        }

        internal static void LoadAllProfilesXml(XElement iElement)
        {
            DataContainerReference iContainer;
            DataReference iICEDataRef;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out iContainer, out iICEDataRef);

            List<string> SetListProfiles = new List<string>();
            Dictionary<string, List<double>> dictionaryProfileValues = new Dictionary<string, List<double>>();
            SetListProfiles = (List<string>)GetEntityPropertyQuery.InvokeAndWait(iICEDataRef, "Profiles");
            dictionaryProfileValues =(Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(iICEDataRef, "ProfileData");


            foreach (XElement profile in iElement.Elements())
            {
                List<double> lValues = new List<double>();
                // The hyphens written by createXMLAllProfiles become spaces again, so Inlet-Temp
                // loads as "Inlet Temp".
                string lKey = profile.Name.LocalName.Replace("-", " ");
                LoadProfileXml(profile, ref lValues);
                // A profile whose name is already listed keeps its stored data, and the file's
                // values are ignored. Only new names are added, together with their values.
                if(!SetListProfiles.Contains(lKey))
                {
                    SetListProfiles.Add(lKey);
                    dictionaryProfileValues[lKey] = lValues;
                }

            }
            // Both the name list and the data map are written back, even when no new profile was
            // added.
            SetEntityPropertyCommand.InvokeAndWait(iICEDataRef, "Profiles", SetListProfiles);
            SetEntityPropertyCommand.InvokeAndWait(iICEDataRef, "ProfileData", dictionaryProfileValues);
        }

        internal static void LoadProfileXml(XElement iElement, ref List<double> oValues)
        {
            // The output list is emptied first, so each call yields only the values of this one
            // element.
            oValues.Clear();
            foreach (XElement value in iElement.Elements())
            {
                string lStr = value.Value;

                // Text from every child element is read, not only "values". Empty entries are
                // dropped, so "1.5,2," gives ["1.5", "2"].
                string[] lValueSplit = lStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < lValueSplit.Length; i++)
                {
                    // An entry that ConvertToDblICE rejects is skipped without notice. For
                    // example, "1.5,abc,2" loads as [1.5, 2].
                    try
                    {
                        oValues.Add(ConvertToDblICE(lValueSplit[i]));
                    }
                    catch { }
                }
            }
        }
        #endregion
    }
}
