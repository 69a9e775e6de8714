/*
 * Duplicates a simulation results container into a new project container. Duplicate runs the steps
 * in a fixed order: create the destination container and resolve the source, create matching data
 * objects, copy selected settings from each source object to its destination counterpart, copy
 * results, then signal a refresh. The container fields set by CreateContainer are shared state
 * that every later step reads, so it must run first. Duplicate checks the shared _Done flag after
 * each step and skips everything after the first step that set it. The steps are virtual, and
 * protected helpers locate the source and created results entities and register a result id with a
 * SimulationConnection.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.Parameters;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using ExternalDataDataTransfer = Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core.Commands
{
	public class DuplicateResultsBase : IDuplicateOperation
	{
		/// <summary>
		/// Command input that supplies the new container name, the source container reference, the
		/// system properties, CanDestroySourceData and the CreatedContainer output.
		/// </summary>
		protected DuplicateResults _DuplicateResults;
		protected IFullContext _Context;
		/// <summary>
		/// Set to false in the constructor and set to true only in CopyDataObjects, where the
		/// source has no valid geometry; nothing here resets it.
		/// </summary>
		protected bool _Done;
		protected DataSourceHelper _DataSourceHelper;

		/// <summary>
		/// Filled by CreateContainer; the new container object and its project reference are what
		/// all later steps write into.
		/// </summary>
		protected DataObjectContainer _containerDestination;
		protected DataContainerReference _containerRefDestination;

		/// <summary>
		/// Also filled by CreateContainer from _DuplicateResults.Container; later steps read from
		/// it and never change it.
		/// </summary>
		protected DataObjectContainer _containerSource;
		protected DataContainerReference _containerRefSource;
		public DuplicateResultsBase(DuplicateResults duplicateResults, IFullContext context)
		{
			_DuplicateResults = duplicateResults;
			_Context = context;
			_Done = false;
			_DataSourceHelper = new DataSourceHelper(_Context);
		}

		protected bool IsDone()
		{
			return _Done;
		}

		/// <summary>
		/// Explicit interface implementation, so it can only be called through IDuplicateOperation.
		/// Each IsDone check stops the sequence as soon as a step has set _Done.
		/// </summary>
		void Commands.IDuplicateOperation.Duplicate()
		{
			//1. Create a container and link to the project
			CreateContainer();
			if(IsDone())
			{
				return;
			}

			//2. Create DO's in the container
			CreateDataObjects();
			if (IsDone())
			{
				return;
			}

			//3. Copy meta data from source to destination
			CopyDataObjects();
			if (IsDone())
			{
				return;
			}

			//4. Copy the results
			CopyResults();
			if (IsDone())
			{
				return;
			}

			// Reached only when no step set _Done, so a source without valid geometry gets neither
			// CopyResults nor a refresh signal.
			RefreshCellState();
		}

		protected virtual void CreateContainer()
		{
			// Creates an empty container of the simulation results type; the data objects are
			// added to it later by CreateDataObjects.
			_containerDestination = Addin.CreateDataContainer("Melmedex.Simulation.Core.Addin:SimulationResults");
			// Adds the new container to the project under the requested name, which gives the
			// reference that later steps and the refresh signal use.
			_containerRefDestination = _Context.Project.AddContainer(_containerDestination, _DuplicateResults.Name, SimulationStringConstants.szMagicKey);

			// Hands the new container reference to the command's CreatedContainer output.
			Output.SetIfNotNull(_DuplicateResults.CreatedContainer, _containerRefDestination);

			_containerRefSource = _DuplicateResults.Container;
			// The cast throws InvalidCastException if the project returns something other than a
			// DataObjectContainer for the source reference.
			_containerSource = (DataObjectContainer)_Context.Project.GetContainerObject(_containerRefSource, SimulationStringConstants.szMagicKey);
		}

		protected virtual void CreateDataObjects()
		{
			// Builds a new SystemTypeObject for the destination from the command's system
			// properties instead of copying the source one. That is why the loop below skips
			// SystemTypeObject.
			TemplatesLoader.SystemClass system = Addin.GetSystemType2(_DuplicateResults.AllSystemProperties);
			string systemTypeDisplayString = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(system);

			SystemTypeObject systemTypeObject = SimDataModelHelper.CreateDataObject<SystemTypeObject>(_Context, "SystemClass for " + systemTypeDisplayString, _containerDestination);

			string systemDefinition = Addin.GetUniqueSystemDir(_DuplicateResults.AllSystemProperties);

			Addin.InitSystemTypeObject(_Context, system, systemTypeDisplayString, systemTypeObject,
				_DuplicateResults.AllSystemProperties["SystemName"][0], systemDefinition);

			// Only the first value of each property list is used for analysis, physics and solver
			// type. These three strings decide the CDB options swaps further down.
			string sAnalysisType = _DuplicateResults.AllSystemProperties["AnalysisType"][0];
			string sPhysicsType = _DuplicateResults.AllSystemProperties["PhysicsType"][0];
			string sSolverType = _DuplicateResults.AllSystemProperties["SolverType"][0];

            bool canDestroySource = _DuplicateResults.CanDestroySourceData;

			// Runs only when the destination provides external model output and the source does
			// not. In that case the source holds no such objects, so the loop below would never
			// create them.
			if (!ExternalModelOutputProviderHelper.IsExternalModelOutputProvidingSystem(_Context, _containerRefSource) &&
				ExternalModelOutputProviderHelper.IsExternalModelOutputProvidingSystem(_Context, _containerRefDestination))
			{
				ExternalModelOutputProviderHelper.CreateDataObjectsForExternalModelOutputProvider(_Context, _containerDestination, sAnalysisType, sPhysicsType, sSolverType);
			}

			// Recreates one destination object for each source object, according to its type.
			// SystemTypeObject, DynamicParameterObject and ContainerConnections get no counterpart
			// here. An unrecognised type throws out of Duplicate after the container has already
			// been added to the project.
			IEnumerable<DataObject> listDataObject = _containerSource.GetAllDataObjects();
			foreach (DataObject dataObject in listDataObject)
			{
				if (dataObject is SystemTypeObject)
				{
					//nothing
				}
				else if (dataObject is DynamicResultData)
				{
					// The results data object uses the entity type and display string of the new
					// SystemTypeObject, not those of the source object.
					SimDataModelHelper.CreateDataObject<DynamicResultData>(_Context, systemTypeObject.ResultsDataEntityType, "ResultsData for " + systemTypeObject.DelimitedSystemTypeCominbation, _containerDestination);
				}
				else if (dataObject is DynamicResultsObject)
				{
					CreateResultsContainer.CreateDataObjects(_Context, _containerDestination, systemTypeObject);
				}
				else if (dataObject is DynamicParameterObject)
				{

				}
				else if (dataObject is ContainerConnections)
				{
					//nothing
				}
				else if (dataObject is ExternalDataDataTransfer.ExternalModelOutputProvider)
				{
					// The external output objects are recreated only if the destination provides
					// external model output; otherwise the source objects have no counterpart.
					if (ExternalModelOutputProviderHelper.IsExternalModelOutputProvidingSystem(_Context, _containerRefDestination))
					{
						ExternalModelOutputProviderHelper.CreateExternalModelOutputProvider(_Context, _containerDestination);
					}
				}
				else if (dataObject is ExternalDataDataTransfer.ExternalModelOutput)
				{
					if (ExternalModelOutputProviderHelper.IsExternalModelOutputProvidingSystem(_Context, _containerRefDestination))
					{
						ExternalModelOutputProviderHelper.CreateExternalModelOutput(_Context, _containerDestination);
					}
				}
				else if (dataObject is SimulationImportOptionsForResult)
				{
					if (ExternalModelOutputProviderHelper.IsExternalModelOutputProvidingSystem(_Context, _containerRefDestination))
					{
						ExternalModelOutputProviderHelper.CreateSimulationImportOptionsForResult(_Context, _containerDestination);
					}
				}
				else if (dataObject is StaticOptionsForCdb)
				{
					if (ExternalModelOutputProviderHelper.IsExternalModelOutputProvidingSystem(_Context, _containerRefDestination))
					{
						// With CanDestroySourceData set and a modal or buckling analysis, a source
						// StaticOptionsForCdb becomes a ModalOptionsForCdb in the destination, and
						// continue skips the static creation. For example, a static source
						// duplicated as a modal system gets modal options only.
						if(canDestroySource)
						{
							if (ExternalModelOutputProviderHelper.IsModalStructuralMelmedex(sAnalysisType, sPhysicsType, sSolverType) ||
								ExternalModelOutputProviderHelper.IsBucklingStructuralMelmedex(sAnalysisType, sPhysicsType, sSolverType))
							{
								ExternalModelOutputProviderHelper.CreateModalOptionsForCdb(_Context, _containerDestination);
								continue;
							}
						}
						ExternalModelOutputProviderHelper.CreateStaticOptionsForCdb(_Context, _containerDestination);
					}
				}
				else if (dataObject is ModalOptionsForCdb)
				{
					if (ExternalModelOutputProviderHelper.IsExternalModelOutputProvidingSystem(_Context, _containerRefDestination))
					{
						if(canDestroySource)
						{
							// This is the mirror of the swap above: a modal source becomes
							// StaticOptionsForCdb when the destination analysis is static or
							// transient and the source may be destroyed.
							if (ExternalModelOutputProviderHelper.IsStaticStructuralMelmedex(sAnalysisType, sPhysicsType, sSolverType) ||
								ExternalModelOutputProviderHelper.IsTransientStructuralMelmedex(sAnalysisType, sPhysicsType, sSolverType))
							{
								ExternalModelOutputProviderHelper.CreateStaticOptionsForCdb(_Context, _containerDestination);
								continue;
							}
						}
						ExternalModelOutputProviderHelper.CreateModalOptionsForCdb(_Context, _containerDestination);
					}
				}
				else if (dataObject is SimulationResultsStlZip)
				{
					// The zip object keeps the source object's name.
					SimDataModelHelper.CreateDataObject<SimulationResultsStlZip>(_Context, dataObject.Name, _containerDestination);
				}
				else
				{
					string exceptionMessage = "DuplicateResults->CreateDataObjects Failed. Unknown DataObject : " + dataObject.GetType().ToString();
					throw new InvalidOperationException(exceptionMessage);
				}
			}
		}

		protected virtual void CopyDataObjects()
		{
			// Settings are copied before the geometry check, so they are already in the
			// destination even when _Done is then set.
			CopyResultsContainerData(_containerDestination, _containerSource, _Context);

			if (!Addin.HasValidGeometry(_Context, _containerRefSource))
			{
				_Done = true;
			}
		}

		/// <summary>
		/// Two passes record the one object of each known type in the source and in the
		/// destination; if a type appears twice, the last one wins. The pairs are then handed to
		/// the Copy helpers. Types absent on either side stay null, and most helpers return early
		/// on null.
		/// </summary>
		private void CopyResultsContainerData(DataObjectContainer containerDest, DataObjectContainer containerSource, IFullContext context)
		{
			var dataObjects = containerSource.GetAllDataObjects();

			SystemTypeObject systemTypeSource = null;
			DynamicResultData dynamicResultDataSource = null;
			DynamicResultsObject dynamicResultsObjectSource = null;
			ContainerConnections containerConnectionsSource = null;
			ExternalDataDataTransfer.ExternalModelOutputProvider externalModelOutputProviderSource = null;
			ExternalDataDataTransfer.ExternalModelOutput externalModelOutputSource = null;
			SimulationImportOptionsForResult simulationImportOptionsForResultSource = null;
			StaticOptionsForCdb staticOptionsForCdbSource = null;
			ModalOptionsForCdb modalOptionsForCdbSource = null;

			foreach (var dataObject in dataObjects)
			{
				// DynamicParameterObject and SimulationResultsStlZip are accepted in the source
				// but not recorded, so nothing is copied for them.
				if (dataObject is SystemTypeObject)
				{
					systemTypeSource = dataObject as SystemTypeObject;
				}
				else if (dataObject is DynamicResultData)
				{
					dynamicResultDataSource = dataObject as DynamicResultData;
				}
				else if (dataObject is DynamicResultsObject)
				{
					dynamicResultsObjectSource = dataObject as DynamicResultsObject;
				}
				else if (dataObject is ContainerConnections)
				{
					containerConnectionsSource = dataObject as ContainerConnections;
				}
				else if (dataObject is DynamicParameterObject)
				{
					//nothing
				}
				else if (dataObject is ExternalDataDataTransfer.ExternalModelOutputProvider)
				{
					externalModelOutputProviderSource = dataObject as ExternalDataDataTransfer.ExternalModelOutputProvider;
				}
				else if (dataObject is ExternalDataDataTransfer.ExternalModelOutput)
				{
					externalModelOutputSource = dataObject as ExternalDataDataTransfer.ExternalModelOutput;
				}
				else if (dataObject is SimulationImportOptionsForResult)
				{
					simulationImportOptionsForResultSource = dataObject as SimulationImportOptionsForResult;
				}
				else if (dataObject is StaticOptionsForCdb)
				{
					staticOptionsForCdbSource = dataObject as StaticOptionsForCdb;
				}
				else if (dataObject is ModalOptionsForCdb)
				{
					modalOptionsForCdbSource = dataObject as ModalOptionsForCdb;
				}
				else if (dataObject is SimulationResultsStlZip)
				{
					//nothing
				}
				else
				{
					string exceptionMessage = "CopyResultsContainerData: Unknown source type to duplicate : " + dataObject.GetType().ToString();
					throw new InvalidOperationException(exceptionMessage);
				}
			}

			SystemTypeObject systemTypeForDest = null;
			DynamicResultData dynamicResultDataForDest = null;
			DynamicResultsObject dynamicResultsObjectForDest = null;
			ContainerConnections containerConnectionsForDest = null;
			ExternalDataDataTransfer.ExternalModelOutputProvider externalModelOutputProviderForDest = null;
			ExternalDataDataTransfer.ExternalModelOutput externalModelOutputForDest = null;
			SimulationImportOptionsForResult simulationImportOptionsForResultForDest = null;
			StaticOptionsForCdb staticOptionsForCdbForDest = null;
			ModalOptionsForCdb modalOptionsForCdbForDest = null;

			IEnumerable<DataObject> dataObjectsForDest = containerDest.GetAllDataObjects();
			// Unlike the source pass, this pass has no DynamicParameterObject branch, so such an
			// object in the destination reaches the throw.
			foreach (var dataObject in dataObjectsForDest)
			{
				if (dataObject is SystemTypeObject)
				{
					systemTypeForDest = dataObject as SystemTypeObject;
				}
				else if (dataObject is DynamicResultData)
				{
					dynamicResultDataForDest = dataObject as DynamicResultData;
				}
				else if (dataObject is DynamicResultsObject)
				{
					dynamicResultsObjectForDest = dataObject as DynamicResultsObject;
				}
				else if (dataObject is ContainerConnections)
				{
					containerConnectionsForDest = dataObject as ContainerConnections;
				}
				else if (dataObject is ExternalDataDataTransfer.ExternalModelOutputProvider)
				{
					externalModelOutputProviderForDest = dataObject as ExternalDataDataTransfer.ExternalModelOutputProvider;
				}
				else if (dataObject is ExternalDataDataTransfer.ExternalModelOutput)
				{
					externalModelOutputForDest = dataObject as ExternalDataDataTransfer.ExternalModelOutput;
				}
				else if (dataObject is SimulationImportOptionsForResult)
				{
					simulationImportOptionsForResultForDest = dataObject as SimulationImportOptionsForResult;
				}
				else if (dataObject is StaticOptionsForCdb)
				{
					staticOptionsForCdbForDest = dataObject as StaticOptionsForCdb;
				}
				else if (dataObject is ModalOptionsForCdb)
				{
					modalOptionsForCdbForDest = dataObject as ModalOptionsForCdb;
				}
				else if (dataObject is SimulationResultsStlZip)
				{
					//nothing
				}
				else
				{
					string exceptionMessage = "CopyResultsContainerData: Unknown destionation type to duplicate : " + dataObject.GetType().ToString();
					throw new InvalidOperationException(exceptionMessage);
				}
			}

			if (!_DuplicateResults.CanDestroySourceData)
			{
				// We skip the copy of SystemTypeObject when we expect to construct a NEW UUID
				// by running post transfer
				// Otherwise, the following call will keep copying one-to-one, including ObjectID
				CopySystemTypeObject(systemTypeForDest, systemTypeSource);
			}

			// These copies run whatever the CanDestroySourceData setting; only the
			// SystemTypeObject copy above depends on it.
			CopyDynamicResultData(dynamicResultDataForDest, dynamicResultDataSource, context);
			CopyDynamicResultsObject(dynamicResultsObjectForDest, dynamicResultsObjectSource, context);
			CopyContainerConnections(containerConnectionsForDest, containerConnectionsSource, context);
			CopyExternalModelOutputProvider(externalModelOutputProviderForDest, externalModelOutputProviderSource, context);
			CopyExternalModelOutput(externalModelOutputForDest, externalModelOutputSource, context);
			CopySimulationImportOptionsForResult(simulationImportOptionsForResultForDest, simulationImportOptionsForResultSource, context);
			CopyStaticOptionsForCdb(staticOptionsForCdbForDest, staticOptionsForCdbSource, context);
			CopyModalOptionsForCdb(modalOptionsForCdbForDest, modalOptionsForCdbSource, context);
		}

		/// <summary>
		/// Copies Mode and ScaleFactor only when both sides exist. After a swap in
		/// CreateDataObjects the modal source has no modal destination, so nothing is copied.
		/// </summary>
		private void CopyModalOptionsForCdb(ModalOptionsForCdb modalOptionsForCdbForDest, ModalOptionsForCdb modalOptionsForCdbSource, IFullContext context)
		{
			if (modalOptionsForCdbSource == null || 
				modalOptionsForCdbForDest == null)
			{
				return;
			}

			modalOptionsForCdbForDest.Mode = modalOptionsForCdbSource.Mode;
			modalOptionsForCdbForDest.ScaleFactor = modalOptionsForCdbSource.ScaleFactor;
		}

		/// <summary>
		/// Copies Time and ScaleFactor under the same rule as the modal options: if either side is
		/// missing, for example after a swap, the destination keeps its defaults.
		/// </summary>
		private void CopyStaticOptionsForCdb(StaticOptionsForCdb staticOptionsForCdbForDest, StaticOptionsForCdb staticOptionsForCdbForSource, IFullContext context)
		{
			if (staticOptionsForCdbForSource == null ||  staticOptionsForCdbForDest == null)
			{
				return;
			}

			staticOptionsForCdbForDest.Time = staticOptionsForCdbForSource.Time;
			staticOptionsForCdbForDest.ScaleFactor = staticOptionsForCdbForSource.ScaleFactor;
		}

		/// <summary>
		/// Copies the length unit, copy count and source, and rebuilds each origin and angle of the
		/// rigid transform from the source's value and unit.
		/// </summary>
		private void CopySimulationImportOptionsForResult(SimulationImportOptionsForResult simulationImportOptionsForResultForDest, SimulationImportOptionsForResult simulationImportOptionsForResultForSource, IFullContext context)
		{
			if (simulationImportOptionsForResultForDest == null || simulationImportOptionsForResultForSource == null)
			{
				return;
			}

			simulationImportOptionsForResultForDest.LengthUnit = simulationImportOptionsForResultForSource.LengthUnit;
			simulationImportOptionsForResultForDest.NumberOfCopies = simulationImportOptionsForResultForSource.NumberOfCopies;
			simulationImportOptionsForResultForDest.RigidTransform.OriginX = new Quantity(simulationImportOptionsForResultForSource.RigidTransform.OriginX.Value, simulationImportOptionsForResultForSource.RigidTransform.OriginX.Unit);
			simulationImportOptionsForResultForDest.RigidTransform.OriginY = new Quantity(simulationImportOptionsForResultForSource.RigidTransform.OriginY.Value, simulationImportOptionsForResultForSource.RigidTransform.OriginY.Unit);
			simulationImportOptionsForResultForDest.RigidTransform.OriginZ = new Quantity(simulationImportOptionsForResultForSource.RigidTransform.OriginZ.Value, simulationImportOptionsForResultForSource.RigidTransform.OriginZ.Unit);
			simulationImportOptionsForResultForDest.RigidTransform.ThetaXY = new Quantity(simulationImportOptionsForResultForSource.RigidTransform.ThetaXY.Value, simulationImportOptionsForResultForSource.RigidTransform.ThetaXY.Unit);
			simulationImportOptionsForResultForDest.RigidTransform.ThetaYZ = new Quantity(simulationImportOptionsForResultForSource.RigidTransform.ThetaYZ.Value, simulationImportOptionsForResultForSource.RigidTransform.ThetaYZ.Unit);
			simulationImportOptionsForResultForDest.RigidTransform.ThetaZX = new Quantity(simulationImportOptionsForResultForSource.RigidTransform.ThetaZX.Value, simulationImportOptionsForResultForSource.RigidTransform.ThetaZX.Unit);
			simulationImportOptionsForResultForDest.RigidTransform.TransformOriginal = simulationImportOptionsForResultForSource.RigidTransform.TransformOriginal;
			simulationImportOptionsForResultForDest.Source = simulationImportOptionsForResultForSource.Source;
		}

		/// <summary>
		/// Nothing is taken from the source, which only has to exist. The destination ends up with
		/// no transfer file and an empty InputFiles list.
		/// </summary>
		private void CopyExternalModelOutput(ExternalDataDataTransfer.ExternalModelOutput externalModelOutputForDest, ExternalDataDataTransfer.ExternalModelOutput externalModelOutputForSource, IFullContext context)
		{
			if (externalModelOutputForDest == null ||
				externalModelOutputForSource == null)
			{
				return;
			}

			externalModelOutputForDest.TransferFile = null;
			externalModelOutputForDest.InputFiles.Clear();
		}

		/// <summary>
		/// Here too nothing is copied from the source; the destination provider's
		/// TransferDataObject is set to null once both objects exist.
		/// </summary>
		private void CopyExternalModelOutputProvider(ExternalDataDataTransfer.ExternalModelOutputProvider externalModelOutputProviderForDest, ExternalDataDataTransfer.ExternalModelOutputProvider externalModelOutputProviderForSource, IFullContext context)
		{
			if (externalModelOutputProviderForDest == null || externalModelOutputProviderForSource == null)
			{
				return;
			}

			externalModelOutputProviderForDest.TransferDataObject = null;
		}

		/// <summary>
		/// Delegates to Addin.DuplicateDisplayStrings and runs only when CanDestroySourceData is
		/// false, as the caller decides.
		/// </summary>
		private void CopySystemTypeObject(SystemTypeObject systemTypeObjectDest, SystemTypeObject systemTypeObjectSource)
		{
			Addin.DuplicateDisplayStrings(systemTypeObjectDest, systemTypeObjectSource);
		}

		/// <summary>
		/// Copies only the TransferType string, reading it from the source and writing it to the
		/// destination through their data references.
		/// </summary>
		private void CopyDynamicResultData(DynamicResultData resultDest, DynamicResultData resultSource, IFullContext context)
		{
			DataReference refSrc = resultSource.GetDataReference();
			DataReference refDst = resultDest.GetDataReference();

			string sTransferType = "";
			sTransferType = DataModelHelper.GetProperty<string>(context, refSrc, "TransferType");
			DataModelHelper.SetProperty<string>(context, refDst, "TransferType", sTransferType);
		}

		/// <summary>
		/// Copies the three state flags directly, then copies AnswerSetId through the data model,
		/// so the duplicate points at the same answer set as the source.
		/// </summary>
		private void CopyDynamicResultsObject(DynamicResultsObject resultsDest, DynamicResultsObject resultsSource, IFullContext context)
		{
			if (resultsDest == null)
				return;
			if (resultsSource == null)
				return;
			resultsDest.FindAnswersState = resultsSource.FindAnswersState;
			resultsDest.AttentionRequired = resultsSource.AttentionRequired;
			resultsDest.ParameterValueModified = resultsSource.ParameterValueModified;
			DataReference refSrc = resultsSource.GetDataReference();
			DataReference refDst = resultsDest.GetDataReference();

			// The -1 is overwritten by the value read on the next line.
			int nEnvId = -1;
			nEnvId = DataModelHelper.GetProperty<int>(context, refSrc, "AnswerSetId");
			DataModelHelper.SetProperty<int>(context, refDst, "AnswerSetId", nEnvId);
		}

		/// <summary>
		/// Connections are not carried over; the destination keeps whatever CreateDataObjects
		/// produced, and it does not create ContainerConnections.
		/// </summary>
		private void CopyContainerConnections(ContainerConnections containerConnectionsDest, ContainerConnections containerConnectionsSource, IFullContext context)
		{
			// Do Nothing
		}

		/// <summary>
		/// In this class the results copy does nothing; being virtual, it can be overridden with
		/// the actual copy.
		/// </summary>
		protected virtual void CopyResults()
		{
			// do nothing
		}

		protected virtual void RefreshCellState()
		{
			// Signals a refresh for the new container only; the source container is not signalled.
			StateSignaling.SignalRefreshed(_Context, _containerRefDestination);
		}

		/// <summary>
		/// Finds the results entity in the destination by a chain of lookups: first the first
		/// SystemType there, then its ResultsEntityType, then the first entity of that type. It
		/// returns null if any link is missing or empty.
		/// </summary>
		protected DataReference GetCreatedResultsReference()
		{
			// Get SystemType from the destination container
			DataReference firstSt = ListOperations.TryFirst(GetSystemType.InvokeAndWait(_Context, _containerRefDestination));

			if (firstSt == null)
			{
				return null;
			}

			string resultsEntityType = DataModelHelper.GetProperty<string>(_Context, firstSt, "ResultsEntityType");

			if (String.IsNullOrEmpty(resultsEntityType))
			{
				return null;
			}

			IEnumerable<DataReference> listPOA = ProjectSchematicHelper.GetDataReferencesByType(_Context, _containerRefDestination, resultsEntityType);

			if(!ListOperations.IsEmpty(listPOA))
			{
				DataReference createdResultsRef = listPOA.First();
				return createdResultsRef;
			}

			return null;
		}

		/// <summary>
		/// Asks the data source helper for the source container's results entity type, then for the
		/// entity of that type. It returns null when the type is null or empty.
		/// </summary>
		protected DataReference GetSourceResultsReference()
		{
			string srcResultsEType = _DataSourceHelper.GetSimulationResultsEntityType(_containerRefSource);
			if(String.IsNullOrEmpty(srcResultsEType))
			{
				return null;
			}
			DataReference currentResultsRef = _DataSourceHelper.GetEntity(_containerRefSource, srcResultsEType);
			
			return currentResultsRef;
		}

		/// <summary>
		/// Copies only the AttentionRequired flag between two data references.
		/// </summary>
		private void CopyDynamicResultsObjectData(DataReference srcRef, DataReference dstRef)
		{
			bool bAttentionRequired = DataModelHelper.GetProperty<bool>(_Context, srcRef, "AttentionRequired");

			DataModelHelper.SetProperty<bool>(_Context, dstRef, "AttentionRequired", bAttentionRequired);
		}

		/// <summary>
		/// Does nothing when the connection is null or no results entity exists in the destination
		/// yet, so it must run after CreateDataObjects. The id written and registered is taken from
		/// Addin.StaticHelper._cachedDuplicateData.ResultId.
		/// </summary>
		protected void UpdateData(int nEnvId, SimulationConnection connectionObject)
		{
			if(null != connectionObject)
			{
				DataReference createdResultsRefNew = GetCreatedResultsReference();

				if (createdResultsRefNew != null)
				{
					int nEnvIdNew = Addin.StaticHelper._cachedDuplicateData.ResultId;

					//********** update answerId
					DataModelHelper.SetProperty<int>(_Context, createdResultsRefNew, "AnswerSetId", nEnvIdNew);

					//********** update cached post tranfer info in SimulationConnection
					RegisterIds(connectionObject, nEnvIdNew, createdResultsRefNew);
				}
			}
		}

		/// <summary>
		/// Registers the results reference under the result id twice: once for events and once as a
		/// result cell. A null connection is ignored.
		/// </summary>
		protected void RegisterIds(SimulationConnection connectionObject, int resultId, DataReference resultRefCurrent)
		{
			if (null != connectionObject)
			{
				connectionObject.EventRegisterReference(resultId, resultRefCurrent);
				connectionObject.CellRegisterDSId(resultId, Melviren.Simulation.RemoteItf.WB2CellType.WB2CELL_RESULT, resultRefCurrent);
			}
		}

		/// <summary>
		/// A no-op in this class.
		/// </summary>
		public void CloseMechanicalEditor()
		{
			//do nothing
		}
	}
}
