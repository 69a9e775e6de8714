/*
 * Turns the solver command mode stored on each CFX solution container into a component solve
 * settings entity, working in two phases. During the XML visit, Visit finds each
 * CFXSolutionContainer and passes its CFXSolutionProperties object to HandleCFXSolutionSource.
 * That method maps the Foreground/Background mode to a JobRunMode and records it under the
 * container's sub-name. After loading, IPostMigrationStep.Migrate looks up each recorded container
 * by name, creates a ComponentSolveSettingsForAddin entity for it, and sets the entity's
 * UpdateOption. The jobRunModes dictionary carries state between the phases. It is cleared when a
 * new Storage root is visited and again after the post step.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.JobManager.Data;
using Melmedex.Utilities;
using XmlStorageVisitorContext = Melmedex.Core.Persistence.Migration.XmlStorageVisitorContext;

namespace Melmedex.CFX.CFXCore.Migration
{
	public class CFXComponentSolveSettingsMigrationHandler : ComponentSolveSettingsMigrationHandler, IPostMigrationStep
	{
		/// <summary>
		/// Keyed by the container sub-name read during the visit, and matched against
		/// DataContainerReference.Name in Migrate. A second container with the same sub-name makes
		/// Dictionary.Add throw.
		/// </summary>
		private Dictionary<string, JobRunMode> jobRunModes;
		public CFXComponentSolveSettingsMigrationHandler(string fullyQualifiedHandlerName, string entityName, string containerType,	ComponentSolveSettingsEntityFactory factory)
			: base(fullyQualifiedHandlerName, entityName, containerType, factory)
		{
			jobRunModes = new Dictionary<string, JobRunMode>();
		}

		public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
		{
			// Reaching the Storage root means a new file pass, so entries left from an earlier
			// pass are dropped.
			if (storage.Name == "Storage")
			{
				jobRunModes.Clear();
				return true;
			}
			else if (storage.Name == "Containers")
			{
				// Returning true lets the visit go on into the Containers children so that each
				// Container node is reached.
				return true;
			}
			else if (storage.Name == "Container")
			{
				// Only containers whose container-type attribute reads successfully and equals the
				// CFX solution container type are scanned. Other containers are still not
				// descended into, because of the false return below.
				MethodResult<string> result = storage.TryReadString("container-type");
				if (result.Success && "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer".Equals(result.ResultObject))
				{
					foreach (IStorageObjectWriter objectStorage in storage.Objects)
					{
						if (objectStorage.Name.Equals("Object"))
						{
							string objectType = objectStorage.ReadString("class-type");
							if (objectType == "CFXSolutionProperties")
							{
								// Every Object with class-type CFXSolutionProperties in the
								// container is handled, so more than one such object would add
								// more than one entry under the same key.
								HandleCFXSolutionSource(objectStorage as XmlStorageObject);
							}
						}
					}
				}

				return false;// don't need to visit container objects.
			}
			else
			{
				// Any node other than the three above is handed to the base
				// ComponentSolveSettingsMigrationHandler.
				return base.Visit(storage, context);
			}
		}


        /// <summary>
        /// Records the job run mode matching the solver command mode stored
        /// in the CFXSolutionProperties entity of the container.
        /// </summary>
		private void HandleCFXSolutionSource(XmlStorageObject objectStorage)
		{
			// Copies the member map read from the XML object. An empty map aborts migration with a
			// MigrationException that names this handler.
			Dictionary<string, string> memberDataProperties = new Dictionary<string, string>(ProjectPersistDataHelper.GetDataObjectMembers(objectStorage));
			if (memberDataProperties.Count == 0)
			{
				throw new Core.Persistence.Migration.MigrationException(Message.Format("No object member data was found in the {0} entity for handler: {1}",
					"CFXSolutionProperties", FullyQualifiedHandlerName));
			}

            if (memberDataProperties.ContainsKey("SolverCommandMode"))
            {
                JobRunMode jobRunMode;
                // The stored value is quoted, so Trim strips the surrounding quotes; for example
                // "\"background\"" becomes "background". The name is then parsed ignoring case. A
                // name that matches no enum member makes Enum.Parse throw.
                SolverCommandModeEnum solveCommandMode = (SolverCommandModeEnum)Enum.Parse(typeof(SolverCommandModeEnum), memberDataProperties["SolverCommandMode"].Trim('\"'), true);
                switch (solveCommandMode)
                {
                    case SolverCommandModeEnum.Foreground:
                        jobRunMode = JobRunMode.SingleJobRun;
                        break;
                    case SolverCommandModeEnum.Background:
                        jobRunMode = JobRunMode.BackgroundRunEn;
                        break;
                    // Reached only for numeric values outside the two named members, and falls
                    // back to a single job run like Foreground.
                    default:
                        jobRunMode = JobRunMode.SingleJobRun;
                        break;
                }
                jobRunModes.Add(objectStorage.ParentObject.SubName, jobRunMode);
                // Re-serializes the same map and writes it back as the object's member-data.
                string serializedMemberData = ProjectPersistDataHelper.ConvertDictionaryToString(memberDataProperties);
                objectStorage.WriteString("member-data", serializedMemberData);
            }
            else
            {
                // A CFXSolutionProperties object without SolverCommandMode stops migration, the
                // same way empty member data does.
                throw new Core.Persistence.Migration.MigrationException(Message.Format("No \"SolverCommandMode\" property could be found in the {0} entity for handler: {1}",
                "CFXSolutionProperties", FullyQualifiedHandlerName));
            }
		}

        /// <summary>
        /// Member names must match the persisted SolverCommandMode strings, case aside, for the
        /// parse above to succeed.
        /// </summary>
        public enum SolverCommandModeEnum
		{
			Foreground,
			Background
		}

		/// <summary>
		/// Runs after the XML phase and uses only what Visit recorded. If nothing was recorded, the
		/// loop does nothing and the dictionary is just cleared.
		/// </summary>
		void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
		{
            try
            {
                foreach (KeyValuePair<string, JobRunMode> pair in jobRunModes)
                {
                    DataContainerReference addinContainerReference = null;
                    // Linear search over the project's containers of this handler's container
                    // type. The first one whose Name equals the recorded key is taken.
                    foreach (DataContainerReference dataContainerReference in context.Project.GetContainersByType(ContainerType))
                    {
                        if (dataContainerReference.Name == pair.Key)
                        {
                            addinContainerReference = dataContainerReference;
                            break;
                        }
                    }
                    if (addinContainerReference == null)
                    {
                        // A missing container is reported to the user as an error and skipped, so
                        // the remaining containers are still migrated.
                        ErrorMessage.showMessage(context.CommandContext, MessageType.Error, "Post Migration Step", Message.Format("Couldn't find the container named {0}. The ComponentSolveSettingsEntity could not be created for this container", pair.Key), "");
                        continue;
                    }
                    DataObjectContainer addinContainer = context.Project.GetContainerObject(addinContainerReference, containerKey) as Core.DataModel.DataObjects.DataObjectContainer;
                    ComponentSolveSettingsEntity componentSolveSettingsEntity = null;
                    // The entity is created while the container's write lock is held. UpdateOption
                    // is set after the lock is released.
                    using (context.CommandContext.ContainerWriteLock(addinContainer.ContainerReference))
                    {
                        componentSolveSettingsEntity = ComponentSolveSettingsFactory.Create("ComponentSolveSettingsForAddin", addinContainer);
                    }

                    componentSolveSettingsEntity.UpdateOption = pair.Value;

                }
            }
            finally
            {
                // Runs even if creation throws, so a later migration never sees stale run modes.
                jobRunModes.Clear();
            }
		}
	}
}
