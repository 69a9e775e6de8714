/*
 * Keeps a container's CFX parameters in step with the framework's parameter manager by creating,
 * updating and deleting ParameterAdapter data objects. DefineParameterHelper checks the incoming
 * ParamInfo list against the map from GetParametersQuery, then routes each entry to the create or
 * set method as a serialized message. Those methods parse the message again with
 * ParamInfo.processMessage and use only its first entry. Object properties change under a
 * container write lock and scans run under a read lock. Parameter-manager commands run outside
 * those locks, and the create commands are queued through InvokeOperationAsync.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.CFX.Foundation.Data;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.CFX.Foundation.Utils;

namespace Melmedex.CFX.Foundation.Commands
{
    /// <summary>
    /// Holds no state: calls share data only through the ParameterAdapter objects stored in the
    /// container.
    /// </summary>
    public class CFXParameterCommands
    {
        // Utility commands:
        public static Boolean DefineParameterHelper(IFullContext context, DataObjectContainer loc, IEnumerable<ParamInfo> parameters)
        {
            // Becomes true only when an output parameter is created or its stored data differs;
            // input parameters never set it, and an existing input parameter is left as it is.
            bool updatedOutputParams = false;

            // The map is read once before the loop, so each name is checked against this snapshot
            // and not against adapters created earlier in the same loop.
            var prms = GetParametersQuery(context, loc);
            foreach (ParamInfo p in parameters)
            {
                if (!prms.ContainsKey(p.Name))
                {
                    // An entry that is neither input nor output type is skipped.
                    if (p.isInputType())
                    {
                        CreateCFXInputParameter(context, loc, p.serialize());
                    }
                    else if (p.isOutputType())
                    {
                        CreateCFXOutputParameter(context, loc, p.serialize());

                        updatedOutputParams = true;
                    }
                }
                else if (p.isOutputType())
                {
                    // The existing entry is compared with ParamInfo.Equals; when they are equal,
                    // no command runs and the flag stays unchanged.
                    ParamInfo olddata = (ParamInfo)prms[p.Name];
                    if (!olddata.Equals(p))
                    {
                        SetCFXParameterValue(context, loc, p.serialize());

                        updatedOutputParams = true;
                    }
                }
            }

            return updatedOutputParams;
        }

        public static void CreateCFXInputParameter(IFullContext context, DataObjectContainer Loc, String ParamData)
        {
            // Only the first parsed entry is used; an empty parse shows an error and creates
            // nothing.
            List<ParamInfo> readInParams = ParamInfo.processMessage(ParamData);
            if (readInParams.Count < 1)
            {
                ErrorMessage.showMessage(context, Melmedex.Core.Messaging.MessageType.Error, "CreateCFXInputParameter", 
                    Message.Format("No parameter data provided to CreateCFXInputParameter command."), 
                    Message.Format("A parameter message must be provided to the CreateCFXInputParameter \ncommand in order to create an Input parameter."));
                return;
            }
            ParamInfo Param = (ParamInfo)readInParams[0];

            ParameterAdapterTypeSpec paramSpec;
            // Integer variables get an int value spec with no quantity. Others get a Quantity spec
            // whose QuantityName is the CFX name translated to the framework's name, or null when
            // the name is empty.
            if (Param.IsIntegerVar())
            {
                paramSpec = new ParameterAdapterTypeSpec(typeof(int), Loc);
            }
            else
            {
                paramSpec = new ParameterAdapterTypeSpec(typeof(Quantity), Loc);
                if (String.IsNullOrEmpty(Param.QuantityName))
                {
                    paramSpec.SetValueSpecProperty("QuantityName", null);
                }
                else
                {
                    paramSpec.SetValueSpecProperty("QuantityName", CFXToFrameworkQuantityTranslator.TranslateQuantitiesFromCfxToFramework(Param.QuantityName));
                }
            }
            // Define some special things on the ParameterAdapterTypeSpec.
            paramSpec.DefineAdapterProperty("ParamName", new StringSpec());
            paramSpec.DefineAdapterProperty("ParamType", new StringSpec());
            paramSpec.DefineAdapterProperty("ValueQuantityName", new StringSpec());
            // These adapter properties hold the CFX-side description copied in from
            // Param.Properties() below.
            paramSpec.DefineAdapterProperty("VariableType", new StringSpec());
            // THIS IS AN INPUT PARAMETER THAT IS AN ADAPTER PARAMETER LIKE A RESULT PARAMETER!
            //     We need the LastAppliedValue property set to the last value read in so we know if it needs updating in the Framework parameter.
            QuantitySpec spec = new QuantitySpec();
            spec.Usage = SpecUsage.Hidden;
            // LastAppliedValue is hidden and is seeded with the starting Value so later reads can
            // tell whether the value changed.
            paramSpec.DefineAdapterProperty("LastAppliedValue", spec);

            // Make sure all info is provided by the parameter.
            Param.checkForError(context, "CreateCFXInputParameter");

            // Create the parameter object.
            DataObject paramObject;
            // The object is built, filled and attached to Loc inside one write lock; the Container
            // assignment comes last.
            using (context.ContainerWriteLock(Loc.ContainerReference))
            {
                paramObject = new DynamicDataObject(paramSpec, Param.Name);
                paramObject.SetProperties(Param.Properties());
                if (Param.IsIntegerVar())
                {
                    // The cast expects Param.Properties() to have set Value to an int when
                    // IsIntegerVar is true, and to a Quantity otherwise.
                    int value = (int)paramObject.GetProperty("Value");
                    paramObject.SetProperty("LastAppliedValue", value);
                }
                else
                {
                    Quantity value = (Quantity)paramObject.GetProperty("Value");
                    paramObject.SetProperty("LastAppliedValue", value);
                }
                paramObject.Container = Loc;
            }

            // Registration with the parameter manager is queued after the write lock is released;
            // the delegate captures Param and paramObject.
            context.InvokeOperationAsync("CreateInputParameter", delegate
            {
                CreateInputParameterCommand.InvokeAndWait(context,
                                                          Param.Name,
                                                          paramObject.GetDataReference(),
                                                          "Value");
            });
        }

        /// <summary>
        /// Output version: the value is always a Quantity, and the quantity name is stored as
        /// given, without the translation used for inputs. No LastAppliedValue is seeded here.
        /// </summary>
        public static void CreateCFXOutputParameter(IFullContext context, DataObjectContainer Loc, String ParamData)
        {
            List<ParamInfo> readInParams = ParamInfo.processMessage(ParamData);
            if (readInParams.Count < 1)
            {
                ErrorMessage.showMessage(context, Melmedex.Core.Messaging.MessageType.Error, "CreateCFXOutputParameter",
                    Message.Format("No parameter data provided to CreateCFXOutputParameter command."),
                    Message.Format("A parameter message must be provided to the CreateCFXOutputParameter \ncommand in order to create an Output parameter."));
                return;
            }
            ParamInfo Param = (ParamInfo)readInParams[0];

            ParameterAdapterTypeSpec paramSpec = new ParameterAdapterTypeSpec(typeof(Quantity), Loc);
            if (String.IsNullOrEmpty(Param.QuantityName))
            {
                paramSpec.SetValueSpecProperty("QuantityName", null);
            }
            else
            {
                paramSpec.SetValueSpecProperty("QuantityName", Param.QuantityName);
            }
            // Define some special things on the ParameterAdapterTypeSpec.
            paramSpec.DefineAdapterProperty("ParamName", new StringSpec());
            paramSpec.DefineAdapterProperty("ParamType", new StringSpec());
            //     ValueQuantityName is set so we can alter the Value quantityName later and the framework will re-create the parameter properly.
            StringSpec spec2 = new StringSpec();
            // Read usage on ValueQuantityName separates it from the other plain string adapter
            // properties.
            spec2.Usage = SpecUsage.Read;
            paramSpec.DefineAdapterProperty("ValueQuantityName", spec2);
            paramSpec.DefineAdapterProperty("VariableType", new StringSpec());
            //     We need the LastAppliedValue property set to the last value read in so we know if it needs updating in the Framework parameter.
            QuantitySpec spec = new QuantitySpec();
            spec.Usage = SpecUsage.Hidden;
            paramSpec.DefineAdapterProperty("LastAppliedValue", spec);

            // Make sure all info is provided by the parameter.
            Param.checkForError(context, "CreateCFXOutputParameter");

            // Create the parameter object.
            DynamicDataObject paramObject;
            // Same build-and-attach order as the input path, under one write lock.
            using (context.ContainerWriteLock(Loc.ContainerReference))
            {
                paramObject = new DynamicDataObject(paramSpec, Param.Name);
                paramObject.SetProperties(Param.Properties());
                paramObject.Container = Loc;
            }

            context.InvokeOperationAsync("CreateOutputParameter", delegate
            {
                CreateOutputParameterCommand.InvokeAndWait(context,
                                                           Param.Name,
                                                           paramObject.GetDataReference(),
                                                           "Value");
            });

            // A second write lock switches the Value member's usage to Read once the create
            // operation has been queued.
            using (context.ContainerWriteLock(Loc.ContainerReference))
            {
                DataSpec local = paramObject.TypeSpec.GetMember("Value");
                local.Usage = SpecUsage.Read;
            }
        }

        /// <summary>
        /// Does nothing when no adapter with the parsed name exists or when the new data equals the
        /// stored data.
        /// </summary>
        public static void SetCFXParameterValue(IFullContext context, DataObjectContainer Loc, String NewParameterValue)
        {
            List<ParamInfo> readInParams = ParamInfo.processMessage(NewParameterValue);
            if (readInParams.Count < 1)
            {
                ErrorMessage.showMessage(context, Melmedex.Core.Messaging.MessageType.Error, "SetCFXParameterValue",
                    Message.Format("No parameter data provided to SetCFXParameterValue command."),
                    Message.Format("A parameter message must be provided to the SetCFXParameterValue \ncommand in order to set a parameter value."));
                return;
            }
            ParamInfo Param = (ParamInfo)readInParams[0];
            
            Dictionary<string, object> FrameworkParams = GetParametersQuery(context, Loc);

            // An unknown name returns silently, with no error message.
            if (!FrameworkParams.ContainsKey(Param.Name)) return;
            ParamInfo OldParam = (ParamInfo)FrameworkParams[Param.Name];

            // Make sure all info is provided by the parameter.
            Param.checkForError(context, "SetCFXParameterValue");

            if (!Param.Equals(OldParam))
            {
                // The property set is built from Param, with the old parameter's properties passed
                // in as the base.
                Dictionary<string, object> parameterProperties = Param.Properties(OldParam.Properties());

                DataObject paramObject = null;
                using (context.ContainerReadLock(Loc.ContainerReference))
                {
                    // Linear search by Name among the ParameterAdapter objects; the first match
                    // wins.
                    foreach (DataObject currentParam in Loc.GetDataObjectsByType("ParameterAdapter"))
                    {
                        if (currentParam.Name == Param.Name)
                        {
                            paramObject = currentParam;
                            break;
                        }
                    }
                }
                if (paramObject == null)
                {
                    ErrorMessage.showMessage(context, Melmedex.Core.Messaging.MessageType.Error, "SetCFXParameterValue",
                        Message.Format("Could not locate ParameterAdapter object for parameter {0}", Param.Name),
                        Message.Format("A parameter message must be provided to the SetCFXParameterValue \ncommand in order to set a parameter value."));
                    return;
                }
                // Looks up the parameters tied to the adapter's Value property and uses the first
                // reference for all later steps.
                var service = GetParametersForEntityPropertyQuery.InvokeAndWait(context, paramObject.GetDataReference(), "Value");
                var drpv = Melmedex.Utilities.ListOperations.First<DataReference>(service);

                #region BUGFIX_912243
                // BUGFIX_912243: Workaround.
                // When the value quantity name changes, it is cleared on the parameter before the object properties
                // are changed and restored afterwards, then the parameter is re-associated with the object.
                // The Workaround has four steps.
                bool isScriptingOn = parameterProperties.ContainsKey("ValueQuantityName");
                // The workaround applies only when ValueQuantityName is among the new properties.
                // An empty QuantValue drops that property so it is not written, and turns the
                // workaround off.
                if (isScriptingOn && String.IsNullOrEmpty(Param.QuantValue))
                {
                    parameterProperties.Remove("ValueQuantityName");
                    isScriptingOn = false;
                }

// STEP "WRKRND.1" //
                // the following will be false if the quantity is not yet set i.e. value is empty since the quantity name will be empty too!
                string cqn = DataModelHelper.GetProperty<string>(context, drpv, "ValueQuantityName");
                // If the parameter already carries the same non-empty quantity name, nothing has
                // to be cleared and rebound. For example, a current "Length" and a new "Length"
                // skip the next steps.
                if (!String.IsNullOrEmpty(cqn) && !String.IsNullOrEmpty(Param.QuantityName) && Param.QuantityName == cqn)
                {
                    isScriptingOn = false;
                }

// STEP "WRKRND.2" //
                var parameterAdapterTypeSpec = ((DynamicDataObject)paramObject).TypeSpec as ParameterAdapterTypeSpec;
                if (isScriptingOn)
                {
                    // Clears the quantity name on both the parameter and the adapter's value spec
                    // before the object properties change.
                    SetEntityPropertyCommand.InvokeAndWait(context, drpv, "ValueQuantityName", "");
                    
                    if (parameterAdapterTypeSpec != null)
                    {
                        parameterAdapterTypeSpec.SetValueSpecProperty("QuantityName", null);
                    }
                }
                #endregion
                // Well this is pain, SetProperties only works on non readonly DataObject so we need to
                //   lock the container while updating
                using (context.ContainerWriteLock(Loc.ContainerReference))
                {
                    // The property write happens between the clear and restore steps, so the new
                    // ValueQuantityName lands while both quantity names are empty.
                    paramObject.SetProperties(parameterProperties);
                }

                #region BUGFIX_912243

// STEP "WRKRND.3" //
                if (isScriptingOn && (Param.QuantityName != null))
                {
                    // Restores the new quantity name on the parameter and the value spec. This
                    // runs only when the clear step ran and the name is not null; an empty name is
                    // still written back.
                    SetEntityPropertyCommand.InvokeAndWait(context, drpv, "ValueQuantityName", Param.QuantityName);
                    
                    if (parameterAdapterTypeSpec != null)
                    {
                        parameterAdapterTypeSpec.SetValueSpecProperty("QuantityName", Param.QuantityName);
                    }
                    
// STEP "WRKRND.4" //
                    DisassociateParameterCommand.InvokeAndWait(context, drpv, paramObject.GetDataReference(), "Value");
                    // Disassociating and then reassociating makes the parameter pick up the
                    // adapter's Value again under the restored quantity name; this pair runs only
                    // together with the restore step.
                    AssociateParameterCommand.InvokeAndWait(context, drpv, paramObject.GetDataReference(), "Value");
                }
                #endregion
            }
        }

        /// <summary>
        /// With useAsyncOperation, the delete is queued and this method returns before it runs;
        /// otherwise it blocks until the command finishes.
        /// </summary>
        public static void DeleteCFXParameter(IFullContext context, DataObjectContainer Loc, String Name, bool useAsyncOperation)
        {
            if (useAsyncOperation)
            {
                context.InvokeOperationAsync("DeleteParameter", delegate
                {
                    DeleteParameterCommand.InvokeAndWait(context,
                                                         Loc,
                                                         Name);
                });
            }
            else
            {
                DeleteParameterCommand.InvokeAndWait(context,
                                                     Loc,
                                                     Name);
            }

        }

        /// <summary>
        /// Maps each ParameterAdapter's ParamName to a ParamInfo built from its properties, with
        /// values stored as object so callers cast them back. Dictionary.Add throws if two adapters
        /// share a ParamName.
        /// </summary>
        public static Dictionary<string, object> GetParametersQuery(IFullContext context, DataObjectContainer Loc)
        {
            Dictionary<string, object> outputList = new Dictionary<string, object>();

            IEnumerable<DataReference> possibleParams = null;
            using (context.ContainerReadLock(Loc.ContainerReference))
            {
                // References are fetched and read inside the same read lock, so the properties
                // come from one consistent view of the container.
                possibleParams = context.Project.GetDataReferencesByType(Loc.ContainerReference, "ParameterAdapter");

                foreach (DataReference dr in possibleParams)
                {
                    var props = context.Project.GetProperties(dr);
                    outputList.Add((String)props["ParamName"], new ParamInfo(props));
                }
            }

            return outputList;
        }
    }
}
