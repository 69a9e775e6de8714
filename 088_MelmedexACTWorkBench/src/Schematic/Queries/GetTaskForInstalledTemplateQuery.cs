using Melmedex.Core.Commands;


namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
   public partial class GetTaskForInstalledTemplateQuery
   {
      /// <summary>
      /// Forwards ComponentTemplate, and hands over the TaskTemplate output so the delegated query
      /// fills this query's return value.
      /// </summary>
      public void Execute( IQueryContext context )
      {
         // The master task lookup does the work for the given template
         new GetMasterTaskForTemplateQuery { Template = ComponentTemplate, TaskTemplate = TaskTemplate }.Execute( context );
      }
   }
}
