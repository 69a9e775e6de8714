using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
   public partial class GetTaskForContainerQuery
   {
      /// <summary>
      /// Looks up an existing workflow task whose internal container matches Container, otherwise
      /// asks the schematic manager's wrappers for one, and sets the result on Task.
      /// </summary>
      public void Execute( IQueryContext context )
      {
         // Get the project API as the work flow is handled via the project API
         var api = ( ProjectApplicationAPI )ApplicationRepository.GetApplication( "Project" );

         // The tasks are harvested from the project API
         var query = GetTasks( api ).Where( task => ( ( task as Automation.Workflows.Task ).InternalContainer == Container ) );

         ITask task = null;
         // Check to see if the task already exists
         if ( query != null && query.Count() > 0 )
         {
            // If several tasks share the container, the first in model order wins.
            task = query.First();
         }
         // If it doesn't exist we'll return a new task
         if (task == null)
         {
            // Container.Name serves as both arguments to GetWrapper.
            task = Addin.SchematicManager._wrappers.GetWrapper<Automation.Workflows.Task>( Container.Name, Container.Name );
         }
         

         Task.Set( task );
      }

      /// <summary>
      /// Returns an empty list when the extension has no data model, so callers get no match rather
      /// than null.
      /// </summary>
      internal static IEnumerable<ITask> GetTasks( ProjectApplicationAPI api )
      {
         List<ITask> tasks = new List<ITask>();
         var pApi = api.GetExtensionApi( null ) as ProjectExtensionAPI;
         var model = pApi.DataModel;
         if ( model != null )
         {
            tasks.AddRange( model.Tasks );
         }
         return tasks;
      }
   }
}
