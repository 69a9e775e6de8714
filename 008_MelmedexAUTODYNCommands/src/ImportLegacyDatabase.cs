/*
 * Imports a legacy AUTODYN ".ad" file into the project as a new AUTODYN system. The file extension
 * is checked first; anything else publishes an error message and stops. It then finds the
 * "AUTODYN" template in the static AUTODYN container, creates a system from it and picks out that
 * system's AUTODYN_Solution container. The container is marked as holding significant data, the
 * setup file is opened into it and the legacy-data step runs against it. Last, it returns a fixed
 * name dictionary to the caller.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Events;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using System.IO;
using System.Collections;
using Melmedex.Core.Messaging;
using Melmedex.Core.Locale;

namespace Melmedex.AUTODYN.Commands
{
    [Command(Name = "ImportLegacyDatabase"
        , Namespace = "Autodyn"
        , Exposure = ExposureLevel.Public)]
    public class ImportLegacyDatabase : CommandHelper
    {
        [Parameter]
        public string FilePath;
        /// <summary>
        /// Returned to the caller and set only when the whole import path runs; on the error path
        /// or without a static container it stays as supplied.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<Dictionary<string, string>> NameDictionary;

        public override void ExecuteCommand(IFullContext context)
        {
            string fpath = FilePath;
            string fileExt = Path.GetExtension(fpath);

            // The comparison is exact, so "model.ad" passes, while "model.AD" or "model.txt" is
            // rejected.
            if (fileExt.CompareTo(".ad") != 0)
            {
                string errormessage = Message.Format("ID_MechanicalError");
                StandardMessageEvent msgEvent = new StandardMessageEvent
                   (MessageType.Error
                       , errormessage
                       , "Autodyn"
                       , "Import of legacy database failed"
                       , null);
                // After the message is published the command ends without creating a system or
                // touching the output.
                EventManager.FrameworkInstance.PublishAndWait(msgEvent);
                return;
            }

            DataContainerReference autodynStaticContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            
            DataReference template = null;
            // Without a static container the command does nothing at all, and NameDictionary is
            // left unset.
            if (autodynStaticContainer != null)
            {
                IEnumerable<DataReference> CFXAnanlysisDataReferences = null;

                using (context.ContainerReadLock(autodynStaticContainer))
                {
                    CFXAnanlysisDataReferences = context.Project.GetDataReferencesByType(
                       autodynStaticContainer, "Template");
                }

                // The first reference named exactly "AUTODYN" is taken; if none matches, template
                // stays null and is passed on as it is.
                foreach (DataReference dataReference in CFXAnanlysisDataReferences)
                {
                    if (dataReference.Name == "AUTODYN")
                    {
                        template = dataReference;
                        break;
                    }
                }


                // Each run creates a new system, so importing twice gives two systems.
                DataReference system = CreateSystemFromTemplateCommand.InvokeAndWait(context, template, "AUTODYN");

                SystemEntity systemData = null;

                DataContainerReference autodynContainer = null;
                using (context.ContainerReadLock(autodynStaticContainer))
                {
                    // The container type must match the full "Addin:AUTODYN_Solution" string, and
                    // the first match is used.
                    if (context.Project.Implements<SystemEntity>(system))
                    {
                        systemData = context.Project.Bind<SystemEntity>(system);
                        foreach (DataContainerReference container in systemData.ContainsContainers)
                        {
                            string containerType = context.Project.GetContainerType(container);
                            if (containerType == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution")
                            {
                                autodynContainer = container;
                                break;
                            }
                        }
                    }                    
                }

                context.Project.SetContainsSignificantData(autodynContainer);

                // The setup file is opened into the container before the legacy-data step runs
                // against the same container and path.
                OpenSetupFile.InvokeAndWait(context, autodynContainer, fpath, null);

                ProcessLegacyDataInvoker.InvokeAndWait(context, autodynContainer, fpath);

                // The output holder is created only if the caller did not supply one.
                if (NameDictionary == null)
                {
                    NameDictionary = new Output<Dictionary<string, string>>();
                }

                // Both keys map to "AUTODYN", the name given to the created system.
                Dictionary<string, string> dictionaryElements = new Dictionary<string, string>();
                dictionaryElements.Add("Setup", "AUTODYN");
                dictionaryElements.Add("Analysis", "AUTODYN");
                NameDictionary.Set(dictionaryElements);
            }

            
        }


        public override void ValidateArguments(IFullContext context)
        {

        }

    }
}
