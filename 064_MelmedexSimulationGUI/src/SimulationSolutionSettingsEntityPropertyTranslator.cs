/*
 * Builds the property-grid records for four solution-process members of a
 * SimulationSolutionSettings entity: UpdateOption, SolveProcessSetting, SolveManager and Queue.
 * GetPropertyRecord first rules out entities whose system is the customizable design-assessment
 * type, then picks a spec by member name. The stored UpdateOption value is shared state between
 * members: it decides whether SolveProcessSetting is a fixed text or a choice, which handler list
 * it offers, and which label SolveManager shows. Reads of the shared solve-handler registry are
 * made under its lock. Labels are localized and the portal feature flag is read once in the
 * constructor, so a later flag change is not seen by an existing instance.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI;
using Melmedex.UI.Views.DataReferenceTableModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using static Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using SimulationSolutionSettings = Melmedex.Simulation.Core.DataModel.SimulationSolutionSettingsEntity;

internal class SimulationSolutionSettingsEntityPropertyTranslator : IDataReferencePropertyTranslator
{
    private readonly string solutionProcessGroupLabel;
    private readonly string useApplicationDefaultLabel;
    private readonly string submitToRemoteSolveManagerLabel;
    private readonly string submitToPortalLabel;
    private readonly string updateOptionLabel;
    private readonly string solveHandlerLabel;
    private readonly string solveManagerLabel;
    private readonly string portalConnectionLabel;
    private readonly string queueLabel;
    private readonly string useDefaultSolveHandlerLabel;
    /// <summary>
    /// When set, the "Submit to Portal" choice is left out of UpdateOption.
    /// </summary>
    private readonly bool noPortalSubmission;

    public SimulationSolutionSettingsEntityPropertyTranslator()
    {
        solutionProcessGroupLabel = Message.Format( "Solution Process" );
        useApplicationDefaultLabel = Message.Format( "Use application default" );
        submitToRemoteSolveManagerLabel = Message.Format( "Submit to Remote Solve Manager" );
        submitToPortalLabel = Message.Format( "Submit to Portal" );
        updateOptionLabel = Message.Format( "Update Option" );
        solveHandlerLabel = Message.Format( "Solve Process Setting" );
        solveManagerLabel = Message.Format( "Solve Manager" );
        portalConnectionLabel = Message.Format( "Portal Connection" );
        queueLabel = Message.Format( "Queue" );
        useDefaultSolveHandlerLabel = Message.Format( "Use default solve handler" );
        // A single read at construction; every record this instance builds uses this value.
        noPortalSubmission = Melmedex.Utilities.Features.Current.GetFeatureState( "Framework.NoPortalSubmission" ).IsEnabled;
    }

    public PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string memberName, object memberValue, int position)
    {
        // Design-assessment systems get no record from here; every unmatched entity type or member
        // name also falls through to the null at the end.
        if (!IsForDA( context, entity ))
        {
            if (entity.Type == "SimulationSolutionSettings")
            {
                if (memberName == "UpdateOption")
                {
                    OptionSpec spec;
                    // With the flag on there are two options, otherwise three. OptionFeatureFlags
                    // is sized to match Options, with every entry null.
                    if (noPortalSubmission)
                    {
                        spec = new OptionSpec
                        {
                            Options = new[] { "Use application default", "Submit to Remote Solve Manager" },
                            OptionLabels = new[] { useApplicationDefaultLabel, submitToRemoteSolveManagerLabel },
                            OptionFeatureFlags = new string[2],
                            Default = new[] { string.Empty },
                            Group = solutionProcessGroupLabel,
                            Label = updateOptionLabel
                        };
                    }
                    else
                    {
                        spec = new OptionSpec
                        {
                            Options = new[] { "Use application default", "Submit to Remote Solve Manager", "Submit to Portal" },
                            OptionLabels = new[] { useApplicationDefaultLabel, submitToRemoteSolveManagerLabel, submitToPortalLabel },
                            OptionFeatureFlags = new string[3],
                            Default = new[] { string.Empty },
                            Group = solutionProcessGroupLabel,
                            Label = updateOptionLabel
                        };
                    }

                    // The stored value is passed even if it names an option not offered, such as
                    // "Submit to Portal" after the flag is turned on.
                    var currentValue = context.GetProperty<string>(entity, nameof(SimulationSolutionSettings.UpdateOption));
                    // Positions 0 to 3 order the four members within the Solution Process group.
                    return new PropertyRecord( entity, spec, nameof( SimulationSolutionSettings.UpdateOption ), new[] { currentValue }, isReadOnly: false, position: 0 );
                }
                else if (memberName == "SolveProcessSetting")
                {
                    // With the application default chosen, the handler is shown as read-only text
                    // naming the default handler instead of as a choice.
                    if (DataModelHelper.GetProperty<string>(context, entity, "UpdateOption") == "Use application default")
                    {
                        var spec = new StringSpec
                        {
                            Access = SpecAccess.ReadOnly,
                            Group = solutionProcessGroupLabel,
                            Label = solveHandlerLabel
                        };
                        string solveHandler;
                        // The handler registry is shared, so the name is read under its lock.
                        lock (Addin.StaticHelper.SolveHandlersLock)
                        {
                            solveHandler = Addin.StaticHelper.SolveHandlers.DefaultSolveHandlerName;
                        }

                        // A null or empty default name shows the localized "Use default solve
                        // handler" text instead.
                        if (string.IsNullOrEmpty(solveHandler))
                            solveHandler = useDefaultSolveHandlerLabel;

                        return new PropertyRecord( entity, spec, nameof( SimulationSolutionSettings.SolveProcessSetting ), solveHandler, isReadOnly: false, position: 1 );
                    }
                    else
                    {
                        PropertyRecord record;
                        // The whole spec is built inside the lock because the handler collection
                        // is enumerated, not just read once.
                        lock (Addin.StaticHelper.SolveHandlersLock)
                        {
                            var spec = new OptionSpec();
                            IEnumerable<string> handlers;
                            switch (DataModelHelper.GetProperty<string>( context, entity, "UpdateOption" ))
                            {
                                case "Submit to Remote Solve Manager":
                                    handlers = Addin.StaticHelper.SolveHandlers.RemoteSolveManagerSolveHandlerNames;
                                    break;
                                case "Submit to Portal":
                                    handlers = Addin.StaticHelper.SolveHandlers.PortalSolveHandlerNames;
                                    break;
                                // Any other UpdateOption value, including null or empty, leaves
                                // Options and OptionLabels unset on the spec.
                                default:
                                    handlers = null;
                                    break;
                            }

                            if (handlers != null)
                            {
                                // Turns the handler sequence into a list at most once, so counting
                                // and filling walk the same items.
                                var solveHandlerList = handlers as IList<string> ?? handlers.ToList();
                                var solveHandlerCount = ListOperations.Count( solveHandlerList );
                                var options = new string[solveHandlerCount];
                                var optionLabels = new string[solveHandlerCount];
                                var j = 0;
                                // Each handler name is both the stored option and its label; for
                                // handlers "A" and "B", Options and OptionLabels are both ["A",
                                // "B"].
                                foreach (var name in solveHandlerList)
                                {
                                    options[j] = name;
                                    optionLabels[j] = name;
                                    ++j;
                                }

                                spec.Options = options;
                                spec.OptionLabels = optionLabels;
                            }

                            spec.Group = solutionProcessGroupLabel;
                            spec.Label = solveHandlerLabel;

                            // The current value is read as stored, whether or not it appears among
                            // the listed handlers.
                            var currentValue = context.GetProperty<string>( entity, nameof( SimulationSolutionSettings.SolveProcessSetting ) );
                            record = new PropertyRecord( entity, spec, nameof( SimulationSolutionSettings.SolveProcessSetting ), new[] { currentValue }, isReadOnly: false, position: 1 );
                        }

                        return record;
                    }
                }
                else if (memberName == "SolveManager")
                {
                    string label;
                    // The label follows where the solve goes: a portal connection for portal
                    // submission, a solve manager otherwise.
                    switch (DataModelHelper.GetProperty<string>( context, entity, "UpdateOption" ))
                    {
                        case "Use application default":
                            // For the application default, the label depends on whether the
                            // default handler name is one of the portal handler names.
                            lock (Addin.StaticHelper.SolveHandlersLock)
                            {
                                label = Addin.StaticHelper.SolveHandlers.PortalSolveHandlerNames.Contains(
                                    Addin.StaticHelper.SolveHandlers.DefaultSolveHandlerName
                                ) ? portalConnectionLabel : solveManagerLabel;
                            }

                            break;

                        case "Submit to Portal":
                            label = portalConnectionLabel;
                            break;

                        // Covers "Submit to Remote Solve Manager" as well as null or unknown
                        // UpdateOption values.
                        default:
                            label = solveManagerLabel;
                            break;
                    }

                    // The SolveManager value is only displayed, never offered as a choice.
                    var spec = new StringSpec
                    {
                        Access = SpecAccess.ReadOnly,
                        Group = solutionProcessGroupLabel,
                        Label = label
                    };

                    var currentValue = context.GetProperty<string>( entity, nameof( SimulationSolutionSettings.SolveManager ) );
                    // Unlike the option members, this record passes the plain string value rather
                    // than a one-item array.
                    return new PropertyRecord( entity, spec, nameof( SimulationSolutionSettings.SolveManager ), currentValue, isReadOnly: false, position: 2 );
                }
                else if (memberName == "Queue")
                {
                    // Queue is always read-only text, whatever UpdateOption holds.
                    var spec = new StringSpec
                    {
                        Access = SpecAccess.ReadOnly,
                        Group = solutionProcessGroupLabel,
                        Label = queueLabel
                    };
                    var currentValue = context.GetProperty<string>( entity, nameof( SimulationSolutionSettings.Queue ) );
                    return new PropertyRecord( entity, spec, nameof( SimulationSolutionSettings.Queue ), currentValue, isReadOnly: false, position: 3 );
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Checks only the member name; entity type and design-assessment status are not considered, so
    /// GetPropertyRecord may still return null for an available name.
    /// </summary>
    public bool IsPropertyAvailable(IQueryContext context, DataReference entity, string memberName, object memberValue)
    {
        return memberName == "SolveProcessSetting" ||
               memberName == "UpdateOption" ||
               memberName == "SolveManager" ||
               memberName == "Queue";
    }

    /// <summary>
    /// Returns false for every member, so no value write is handled by this translator.
    /// </summary>
    public bool OnPropertyMemberSetValue(IProtectedContext context, DataReference entity, string memberName, string memberValue)
    {
        return false;
    }

    /// <summary>
    /// True only for the MELMEDEX customizable design-assessment system type. A missing system type
    /// object counts as not design assessment.
    /// </summary>
    private bool IsForDA(IQueryContext context, DataReference entity)
    {
        // Fetches the container's object stored under the magic-key constant; the direct cast
        // throws if that object is not a DataObjectContainer.
        var magicKey = ((DataObjectContainer)context.Project.GetContainerObject( entity.Container, (object)SimulationStringConstants.szMagicKey));
        var systemTypeObject = Addin.GetDataObject<SystemTypeObject>( magicKey );
        // All three type strings must match exactly; any other solver, physics or analysis type is
        // treated as not design assessment.
        if (systemTypeObject != null &&
            systemTypeObject.SolverType == "MELMEDEX"   &&
            systemTypeObject.PhysicsType == "Customizable" &&
            systemTypeObject.AnalysisType == "DesignAssessment")
        {
            return true;
        }

        return false;
    }
}
