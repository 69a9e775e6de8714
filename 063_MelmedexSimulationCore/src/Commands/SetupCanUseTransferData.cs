/*
 * Decides which of the offered transfer data types a target component may accept from a source
 * component. Execute runs a chain of checks on the source and target system property dictionaries,
 * and every rejection sets CanUseDataTypes to an empty list and returns at once. The checks cover
 * enhanced model data, a source template gated by beta options, keeping the enhanced mechanical
 * model within one system, and modal or thermal chaining. InputTypeRules then makes the final
 * call. The private helpers walk the project graph upstream, and the static AllowEnhancedModel
 * flag trims or widens the final list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Xml;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core.Commands
{
	[Query("SetupCanUseTransferData", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Normal)]
	public class SetupCanUseTransferData
	{
		#region Input Parameters

		[Parameter]
		public DataReference SourceComponentTemplate;

		[Parameter]
		public DataReference TargetComponentTemplate;

		[Parameter(IsOptional = true)]
		public string TransferName;

		[Parameter]
		public SystemPropertyDictionary SourceSystemProperties;

		[Parameter]
		public SystemPropertyDictionary TargetSystemProperties;

		[Parameter]
		public System.Collections.Generic.IEnumerable<string> TransferDataTypes;

		[Parameter(IsOptional = true)]
		public System.Collections.Generic.IEnumerable<DataReference> SharedComponentTemplates;

		#endregion

		#region Output Parameters

		[Parameter(IsReturnValue = true)]
		public Output<List<string>> CanUseDataTypes;

		#endregion

		/// <summary>
		/// Static, so it is shared by every instance. When false, EnhancedMechanicalModel is
		/// dropped from an accepted list. When true, the whole offered list passes even if the
		/// rules reject, as long as EnhancedMechanicalModel is among the offered types.
		/// </summary>
		internal static bool AllowEnhancedModel;

		public void Execute(IQueryContext context)
		{
			// Builds the key "VOLATILE:SystemName". srcSys and trgSys stay null when the key is
			// missing, so every later use checks for null and Count first.
			string vsSysName = string.Format("{0}SystemName", "VOLATILE:");

			List<string> trgSys, srcSys;

			SourceSystemProperties.TryGetValue(vsSysName, out srcSys);
			TargetSystemProperties.TryGetValue(vsSysName, out trgSys);

			if(Utilities.ListOperations.Contains("EnhancedModelData", TransferDataTypes))
			{
				List<string> createdSystem;
				TargetSystemProperties.TryGetValue("IsCreated", out createdSystem);

				// Rejects when the source has a volatile system name and the target either has one
				// too or reports "True" as the first IsCreated entry.
				if((null != srcSys && srcSys.Count > 0) && ((null != trgSys && trgSys.Count > 0) || ((createdSystem != null) && (createdSystem.Count > 0) && (createdSystem[0] == "True"))))
				{
					Output.SetIfNotNull(CanUseDataTypes, new List<string>());
					return;
				}
				else
				{
					// This branch is reached with a target system name whether or not the source
					// has one.
					if(null != trgSys && trgSys.Count > 0)
					{
						DataReference srcComponent = null;
						DataReference dr = null;
						try
						{
							// Despite its name, srcComponent holds the system looked up from the
							// target's volatile name. The "Section Data" component is then
							// searched inside that system.
							srcComponent = GetSystemQuery.InvokeAndWait(context, trgSys[0]);
							dr = GetComponentQuery.InvokeAndWait(context, srcComponent, "Section Data");
						}
						catch(System.Exception)
						{
							// Any failure, including the system lookup itself, counts as "no
							// Section Data". srcComponent may then still be null, and
							// GetContainerForTemplate returns null for it.
							dr = null;
						}

						if(null != dr)
						{
							Output.SetIfNotNull(CanUseDataTypes, new List<string>());
							return;
						}
						else
						{
							// Finds the container of the component built from
							// TargetComponentTemplate, walks upstream to its model container, and
							// rejects if that model already has a SolidSectionData or
							// EnhancedModelData provider.
							DataContainerReference drTargetContainer = GetContainerForTemplate(srcComponent, TargetComponentTemplate);
							if(drTargetContainer != null)
							{
								DataContainerReference ModelContainer = GetUpstreamModelContainer(drTargetContainer);
								if(ModelContainer != null)
								{
									if(ModelHasUpstreamEnhancedModelProvider(ModelContainer))
									{
										Output.SetIfNotNull(CanUseDataTypes, new List<string>());
										return;
									}
								}
							}
						}
					}

					// Whatever the checks above found, a transfer named EnhancedModelData is
					// rejected here when EnhancedModelData is offered.
					if(TransferName == "EnhancedModelData")
					{
						Output.SetIfNotNull(CanUseDataTypes, new List<string>());
						return;
					}
				}
			}

			if(SourceComponentTemplate.Name == "AQWAAnalysisCellTemplate")
			{
				// With beta options hidden, this source template accepts nothing.
				if(!UI.OptionsHelper.ShowBetaOptions)
				{
					Output.SetIfNotNull(CanUseDataTypes, new List<string>());
					return;
				}
				else
				{
					var sourceAnalysisTypes = new List<string>();
					SourceSystemProperties.TryGetValue("AnalysisType", out sourceAnalysisTypes);

					// Only the first AnalysisType entry is read; a beta-enabled source with no
					// AnalysisType property returns an empty list.
					if (sourceAnalysisTypes == null || sourceAnalysisTypes.Count == 0 || sourceAnalysisTypes[0] != "Hydrodynamic Diffraction")
					{
						Output.SetIfNotNull(CanUseDataTypes, new List<string>());
						return;
					}
				}
			}


			// Allow distribution of MechanicalEM between components of the same system only
			if(Utilities.ListOperations.Contains("EnhancedMechanicalModel", TransferDataTypes))
			{
				// The same-system check only runs when both sides carry a volatile system name;
				// otherwise it is skipped. It uses CurrentContext rather than the context
				// argument, and a failed lookup rejects.
				if(null != srcSys && srcSys.Count > 0 && null != trgSys && trgSys.Count > 0)
				{
					try
					{
						if(GetSystemQuery.InvokeAndWait(CurrentContext.AsQueryContext, srcSys[0]) 
								!= GetSystemQuery.InvokeAndWait(CurrentContext.AsQueryContext, trgSys[0]))
						{
							Output.SetIfNotNull(CanUseDataTypes, new List<string>());
							return;
						}
					}
					catch(System.Exception)
					{
						Output.SetIfNotNull(CanUseDataTypes, new List<string>());
						return;
					}
				}
			}

			List<string> sourceSystemNames;
			// Reads the plain SystemName, not the volatile one, and maps it to the addin's system
			// class.
			SourceSystemProperties.TryGetValue("SystemName", out sourceSystemNames);
			TemplatesLoader.SystemClass revSysClassSource = null;
			if(sourceSystemNames != null && sourceSystemNames.Count != 0)
			{
				revSysClassSource = Addin.SystemHandler.GetSystem(sourceSystemNames[0]);
			}

			// The variable is reused for the target's name.
			sourceSystemNames = null;
			TargetSystemProperties.TryGetValue("SystemName", out sourceSystemNames);
			TemplatesLoader.SystemClass revSysTarget = null;
			if(sourceSystemNames != null && sourceSystemNames.Count != 0)
			{
				revSysTarget = Addin.SystemHandler.GetSystem(sourceSystemNames[0]);
			}

			// An unresolved target throws instead of returning an empty list, while an unresolved
			// source is allowed just below.
			if(revSysTarget == null)
			{
				throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("CanUseTransferData invoked using a target cell that does not belong to the mechanical addin."));
			}

			if(null == revSysClassSource)
			{
				// If we transfer this contact tool as a standalone system there won't be a source revSysClass.
				// But CanTransferData requires the list of transfer types back. If we don't set the output here it will
				// say that no transfers are possible.
				Output.SetIfNotNull(CanUseDataTypes, new List<string>(TransferDataTypes));
				return;
			}

			// System types are PhysicsType + AnalysisType + SolverType concatenated, e.g.
			// "Structural" + "Modal" + "MELMEDEX" gives "StructuralModalMELMEDEX", matching the
			// string built from SystemTypeObject below.
			string sourceSystemType = TemplatePropertyRetriever.GetSystemTypeCombination(revSysClassSource);
			string targetSystemType = TemplatePropertyRetriever.GetSystemTypeCombination(revSysTarget);

			// Ensure that the current transient solution does not have an upstream modal solution
			if((sourceSystemType == "StructuralModalMELMEDEX") &&
				(targetSystemType == "StructuralTransientMELMEDEX") &&
				(null != trgSys) && (trgSys.Count > 0))
			{
				DataReference drSystem = null;
				drSystem = GetSystemQuery.InvokeAndWait(context, trgSys[0]);
				// Make sure that there are no upstream modal solutions
				DataContainerReference drTransientContainer = GetContainerForTemplate(drSystem, TargetComponentTemplate);
				if(null != drTransientContainer)
				{
					List<DataContainerReference> sourceSolutionContainers = GetUpstreamSolutionContainers(drTransientContainer);

					if(sourceSolutionContainers.Count > 0)
					{
						foreach(DataContainerReference drContainer in sourceSolutionContainers)
						{
							// Rebuilds each upstream solution's type string from its
							// SystemTypeObject. A single modal solution is enough to reject.
							DataObjectContainer doc = context.Project.GetContainerObject(drContainer, SimulationStringConstants.szMagicKey) as DataObjectContainer;
							SystemTypeObject sto = Addin.GetDataObject<SystemTypeObject>(doc);
							string sysType = sto.PhysicsType + sto.AnalysisType + sto.SolverType;
							if(sysType == "StructuralModalMELMEDEX")
							{
								Output.SetIfNotNull(CanUseDataTypes, new List<string>());
								return;
							}
						}
					}
				}
			}

			{
				// Cannot chain steady states together
				List<string> numUpstreamSteadyState;
				// The count is parsed with int.Parse, so a non-numeric entry throws. For example,
				// "2" for a ThermalSteadyState source feeding a ThermalTransient target rejects,
				// while "0" lets the check pass.
				if(TargetSystemProperties.TryGetValue(string.Format("{0}NumUpstreamSteadyStateThermal", "VOLATILE:"), out numUpstreamSteadyState) &&
					numUpstreamSteadyState.Count > 0 &&
					int.Parse(numUpstreamSteadyState[0]) > 0 &&
					sourceSystemType.Equals("ThermalSteadyStateMELMEDEX") &&
					targetSystemType.Equals("ThermalTransientMELMEDEX"))
				{
					Output.SetIfNotNull(CanUseDataTypes, new List<string>());
					return;
				}
			}
			{
				// Cannot chain transient states that are not related by restart
				List<string> numUpstreamTransient;
				// Same pattern as above, but for a transient thermal source feeding a transient
				// thermal target.
				if(TargetSystemProperties.TryGetValue(string.Format("{0}NumUpstreamTransientThermal", "VOLATILE:"), out numUpstreamTransient) &&
					numUpstreamTransient.Count > 0 &&
					int.Parse(numUpstreamTransient[0]) > 0 &&
					sourceSystemType.Equals("ThermalTransientMELMEDEX") &&
					targetSystemType.Equals("ThermalTransientMELMEDEX"))
				{
					Output.SetIfNotNull(CanUseDataTypes, new List<string>());
					return;
				}
			}

			// Is this a burndown update
			bool burndown = false;
			// A burndown update is flagged when any shared template has the base name
			// SimulationModelCellTemplate.
			if(null != SharedComponentTemplates)
			{
				if(SharedComponentTemplates.Any(x => x.BaseName == "SimulationModelCellTemplate"))
				{
					burndown = true;
				}
			}

			// We don't have a specific transfer rule for events, so we use a 'magic' transfer event to trigger the right transfer mode
			bool isPiggyBack = Utilities.ListOperations.Contains("SimulationSolutionDataInternal", TransferDataTypes) ? true : burndown;

			// The rules receive the two combined type strings and the piggy-back flag. The flag is
			// true when SimulationSolutionDataInternal is offered, otherwise it takes the burndown
			// value.
			if(InputTypeRules.Instance().CanUse(sourceSystemType, targetSystemType, isPiggyBack, context))
			{
				// Works on a copy of the offered types. For example, with {X,
				// EnhancedMechanicalModel} offered and AllowEnhancedModel false, the result is
				// {X}.
				List<string> validTransferTypes = new List<string>(TransferDataTypes);

				// Exclude EM if not qualified
				if(!AllowEnhancedModel && Utilities.ListOperations.Contains("EnhancedMechanicalModel", TransferDataTypes))
				{
					validTransferTypes.Remove("EnhancedMechanicalModel");
				}

				Output.SetIfNotNull(CanUseDataTypes, validTransferTypes);
				return;
			}
			else
			{
				var validTransferTypes = new List<string>();

				// Include EM even if rules don't support it yet
				if(AllowEnhancedModel && Utilities.ListOperations.Contains("EnhancedMechanicalModel", TransferDataTypes))
				{
					// The whole offered list is added, not just EnhancedMechanicalModel.
					validTransferTypes.AddRange(TransferDataTypes);
				}

				Output.SetIfNotNull(CanUseDataTypes, validTransferTypes);
				return;
			}
		}

		/// <summary>
		/// Looks at the source entries in dictionary order and stops at the first non-empty one. If
		/// its key is MechanicalModel, the first container found there is returned; otherwise the
		/// search recurses into that first container, so later entries are never examined. It
		/// returns null when no non-empty entry exists.
		/// </summary>
		private static DataContainerReference GetUpstreamModelContainer(DataContainerReference container)
		{
			SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(
				CurrentContext.AsQueryContext, container);

			foreach(var source in sources)
			{
				if(source.Key == "MechanicalModel" && source.Value != null && source.Value.Count > 0)
				{
					return Utilities.ListOperations.TryFirst(source.Value);
				}
				else
				{
					if(source.Value != null && source.Value.Count > 0)
					{
						return GetUpstreamModelContainer(Utilities.ListOperations.TryFirst(source.Value));
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Collects every container listed under the SimulationSolutionDataInternal key. The result
		/// is an empty list, not null, when there are none.
		/// </summary>
		private static List<DataContainerReference> GetUpstreamSolutionContainers(DataContainerReference container)
		{
			var results = new List<DataContainerReference>();

			SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(
				CurrentContext.AsQueryContext, container);

			foreach(var oneSource in sources)
			{
				if(oneSource.Key == "SimulationSolutionDataInternal")
				{
					results.AddRange(oneSource.Value);
				}
			}

			return results;
		}

		/// <summary>
		/// Returns the container of the first component whose Template reference equals the given
		/// template, compared with ==. It returns null for a null system or when no component
		/// matches.
		/// </summary>
		private static DataContainerReference GetContainerForTemplate(DataReference drSystem, DataReference template)
		{
			if(null == drSystem)
				return null;
			List<DataReference> components = (List<DataReference>)GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext, drSystem, "Components");

			foreach(DataReference oneComponent in components)
			{
				// See if we match the template
				DataReference drTemplateReference = (DataReference)GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext, oneComponent, "Template");
				if(drTemplateReference == template)
				{
					return GetContainerForComponentQuery.InvokeAndWait(oneComponent);
				}
			}

			// not found
			return null;
		}

		private static bool ModelHasUpstreamEnhancedModelProvider(DataContainerReference modelContainer)
		{
			// True when the model has at least one upstream source of either listed type.
			return ModelSourceHelper.GetSourcesOfTypes(modelContainer, new[] { "SolidSectionData", "EnhancedModelData" }).Count > 0;
		}
	}
}
