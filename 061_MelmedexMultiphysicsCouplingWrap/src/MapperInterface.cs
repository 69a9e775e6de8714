/*
 * Turns an upstream external-data XML file into a System Coupling static data participant. The
 * constructor picks an XML parser backend. BuildExtDataParticipant then runs a fixed sequence: add
 * a temporary project container, have the parser load the file, warn when there is no data, reject
 * non-AXDT files, build one region per field identifier with its variables, and create the
 * participant in that container. The container is shared state: every variable, region and the
 * participant are created in it under its write lock, and any failure removes it again.
 * physicalTypesDictionary is the single name table that both this class and the XML parser use to
 * turn column data types into numeric types and back.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Utilities;

namespace Melmedex.MultiphysicsCoupling.Wrappers
{
    public class MapperInterface
    {
        /// <summary>
        /// Chosen once in the constructor; every later file query goes through it.
        /// </summary>
        private ExtDataXmlFileParser xmlParser;
        /// <summary>
        /// Static, so every instance passes the same key object when adding its temporary
        /// container.
        /// </summary>
        private static object tempContainerKey = new object();
        private DataReference xmlFileRef;
        /// <summary>
        /// Created by CreateTempContainerForCDI; RemoveContainer and all write locks use it, so it
        /// must exist before either runs.
        /// </summary>
        private DataObjectContainer tempContainer;

        /// <summary>
        /// Built anew on each call and reading the environment each time, so a change to the
        /// variable affects later calls.
        /// </summary>
        internal static Dictionary<int, string> physicalTypesDictionary()
        {
            Dictionary<int, string> returnValue =
                new Dictionary<int, string>
                {
                    {1, "Temperature"},
                    {2, "Heat Transfer Coefficient"},
                    {9, "Heat Rate"}
                };

            // Only the exact value "1" adds the two extra types.
            string alphaCopuling = Environment.GetEnvironmentVariable("MELMEDEX_SC_ALPHA_FEATURES");
            if(alphaCopuling != null && alphaCopuling=="1")
            {
                returnValue.Add(7, "Length");
                returnValue.Add(10, "Force");
            }

            return returnValue;
        }

        /// <summary>
        /// Also read in buildListOfRegionsAndVariables when choosing where a variable's type comes
        /// from.
        /// </summary>
        private bool useMapper;

        public MapperInterface(DataReference xmlFileReference)
        {
            useMapper = false;
            if (ApplicationConfiguration.DefaultConfiguration.IsRuntimeMono)
            {
                useMapper = false;
            }
            if (useMapper)
            {
                xmlParser = new MapperExtDataXmlFileParser(xmlFileReference);
            }
            else
            {
                xmlParser = new SCAddinExtDataXmlFileParser(xmlFileReference);
            }
            xmlFileRef = xmlFileReference;
        }

        /// <summary>
        /// Returns null when the file is not in AXDT format; rethrows any other failure after
        /// removing the temporary container.
        /// </summary>
        public SystemCouplingStaticDataParticipant BuildExtDataParticipant(DataReference upstreamParticipant)
        {
            SystemCouplingStaticDataParticipant participant = null;
            try
            {
                //Call this first, since various Mapper calls from xmlParser below require
                //at least one usable container.
                CreateTempContainerForCDI();

                // Then get the mapper to take a copy of the XML file.
                xmlParser.PutFile();

                // Missing data only publishes a warning; the build still goes on.
                if (!xmlParser.UpstreamHasExternalData())
                {
                    ErrorHelper.PublishWarningMessage(Message.Format("The upstream system does not provide any External Data compatible with this Setup component. System Coupling Setup component will be unable to update until the connection is removed, or an AXDT file is added to the upstream system."),
                            string.Empty,
                            string.Empty,
                            tempContainer.ContainerReference);
                }
                // On a format failure the container is removed before the error is published, and
                // no participant is built.
                if (!xmlParser.ValidateFormat())
                {
                    RemoveContainer();
                    Session.PublishMessage((IFullContext)CurrentContext.AsCommandContext, MessageType.Error, string.Empty,
                        string.Empty, Message.Format("Only data files in AXDT format can be used in System Coupling"), string.Empty);
                    return null;
                }

                // The upstream container's name forms part of every generated region and variable
                // name.
                string uniqueName = upstreamParticipant.Container.Name;
                // Build regions and variables
                UnitSystemBaseUnitsType baseUnitsType = new UnitSystemBaseUnitsType(UnitSystemType.MKSKelvin);

                List<SystemCouplingRegion> regList;
                List<SystemCouplingVariable> varList;
                // Built before the participant because the participant constructor takes the
                // finished lists.
                buildListOfRegionsAndVariables(uniqueName, out regList, out varList);
                // The participant is created in tempContainer, so it needs that container's write
                // lock.
                using(CurrentContext.AsWriteContext.ContainerWriteLock(tempContainer.ContainerReference))
                {
                    participant = new SystemCouplingSteadyStaticDataParticipant(
                        uniqueName,
                        "External Data Participant",
                        UnitSystemType.MKSKelvin,
                        baseUnitsType,
                        regList,
                        varList,
                        xmlFileRef,
                        StaticDataTypeEnumeration.AXDT,
                        tempContainer);
                }
            }
            catch(Exception)
            {
                // Removes the container whatever step failed, then rethrows the original
                // exception.
                RemoveContainer();
                throw;
            }

            return participant;
        }

        /// <summary>
        /// Needs tempContainer to have been created; it does not clear the field.
        /// </summary>
        public void RemoveContainer()
        {
            CurrentContext.AsWriteContext.Project.RemoveContainer(tempContainer.ContainerReference,CurrentContext.AsCommandContext);
        }

        private void CreateTempContainerForCDI()
        {
            try
            {
                // The "ignore:" prefix is part of the container's name as given to its
                // constructor.
                tempContainer = new DataObjectContainer("ignore:TempExtDataCDIContainer");
                CurrentContext.AsWriteContext.Project.AddContainer(
                    tempContainer,
                    "TempExtDataCDIContainer",
                    tempContainerKey);
            }
            catch (Exception)
            {
                // Any failure while creating or adding the container becomes this single generic
                // exception.
                throw new Exception("Could not create/add a temporary External Data CDI container to the project.");
            }
        }

        /// <summary>
        /// One region per field identifier, in the order the parser returns them; varList collects
        /// the variables of all regions.
        /// </summary>
        private void buildListOfRegionsAndVariables(string uniqueName, out List<SystemCouplingRegion> regList, out List<SystemCouplingVariable> varList)
        {
            regList = new List<SystemCouplingRegion>();
            varList = new List<SystemCouplingVariable>();

            // This method queries the AXDT file/MelvirenMappingManager to gather variables and build region lists
            // (Each field group in an AXDT corresponds to a region in SC)
            List<string> fieldIDs;
            List<int> meshIDsIntColl;
            // Both lists are parallel, so region index k pairs meshIDsIntColl[k] with fieldIDs[k].
            xmlParser.GetFieldIdentifiers(out meshIDsIntColl, out fieldIDs);

            // now, for each fieldID (meshID/region), build a list of variables and add the meshID
            // to the appropriate list
            for (int region = 0; region < meshIDsIntColl.Count; region++)
            {
                // The mesh ID, not the loop index, is what the parser expects; with the XML parser
                // the two are equal.
                int meshId = meshIDsIntColl[region];
                List<SystemCouplingVariable> varListInster = new List<SystemCouplingVariable>();
                List<string> variables;
                List<int> transferTypes;
                List<int> variableTypes;
                // The three lists are parallel, indexed by i below.
                xmlParser.GetVariablesForMeshID(meshId, out variables, out transferTypes, out variableTypes);

                for (int i = 0; i < variables.Count; i++)
                {                                   
                    // Get the physics type
                    int variableType;
                    if (useMapper)
                    {
                        variableType = transferTypes[i];
                    }
                    else
                    {
                        variableType = transferTypes[i];
                    }
                    
                    string physicalType;
                    try
                    {
                        // A type code that is not in the dictionary gets the name "Unknown"
                        // instead of failing.
                        physicalType = physicalTypesDictionary()[variableType];
                    }
                    catch (System.Collections.Generic.KeyNotFoundException)
                    {
                        physicalType = "Unknown";
                    }

                    // Name
                    string varName = "ExtDataVar_" + uniqueName + "_" + region + "_" + i;
                    // The display name is the parser's variable string, e.g. "f:A:Col1"; the
                    // internal name above is positional, e.g. uniqueName "Setup", region 0,
                    // variable 2 gives "ExtDataVar_Setup_0_2".
                    string varLocName = variables[i];

                    // Type
                    DataTypeEnumeration type = DataTypeEnumeration.Series;

                    // Each variable is created inside tempContainer, which needs its write lock.
                    using(CurrentContext.AsWriteContext.ContainerWriteLock(tempContainer.ContainerReference))
                    {

                        // Create the SC variable
                        SystemCouplingVariable scVariable = new SystemCouplingVariable(varName,
                                                                                       varLocName,
                                                                                       physicalType,
                                                                                       type,
                                                                                       tempContainer);

                        // Append it to the variable list for this region 
                        varListInster.Add(scVariable);

                        // Append variable to the master list (which can then be used to create a list of all variables in all regions)
                        varList.Add(scVariable);
                    }
                } // Next variable

                // Create region
                string regionName = "ExtDataReg_" + uniqueName + "_" + region;
                // The region's display name comes from the identifier at the same index as its
                // mesh ID.
                string regionLocName = fieldIDs[region];

                // Remove all the file name stuff leaving only the region name
                string[] regionTextSplit = regionLocName.Split(new char[] { ':' });
                // Keeps the text after the last colon: "a:b:Inlet" gives "Inlet", and an
                // identifier with no colon is kept whole.
                regionLocName = regionTextSplit[regionTextSplit.Length - 1];

                // An identifier that ends in a colon or leaves only whitespace fails the whole
                // build.
                if (IsStringEmpty(regionLocName))
                {
                    throw new Exception(Message.Format("External data file identifier cannot be empty."));
                }

                // Every region is built as a surface, with varListInster as its first variable
                // list and an empty second list.
                TopologyType topologyType = TopologyType.Surface;
                List<SystemCouplingVariable> varsOnRgion = new List<SystemCouplingVariable>();

                using(CurrentContext.AsWriteContext.ContainerWriteLock(tempContainer.ContainerReference))
                {
                // Create the SC region
                SystemCouplingRegion region1 = new SystemCouplingRegion(regionName,
                                                                        regionLocName,
                                                                        topologyType,
                                                                        varListInster,
                                                                        varsOnRgion,
                                                                        tempContainer);

                // Append it to the region list
                regList.Add(region1);

            }
            } // Next region 
        }

        /// <summary>
        /// True for null, an empty string, or one made only of whitespace, e.g. " \t" gives true
        /// and " x" gives false.
        /// </summary>
        private static bool IsStringEmpty(string varString)
        {
            if (string.IsNullOrEmpty(varString))
            {
                return true;
            }

            // Stays true unless some character is not whitespace; the loop stops at the first such
            // character.
            bool returnValue = true;
            foreach (char c in varString)
            {
                if (!Char.IsWhiteSpace(c))
                {
                    returnValue = false;
                    break;
                }
            }

            return returnValue;
        }
    }
}
