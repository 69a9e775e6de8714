using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Icepak.Core;
using Melmedex.Icepak.Core.Queries;
using Melmedex.Icepak.Queries;

namespace Melmedex.IcePak.Queries {
  /// <summary>
  /// Return the specific query used to access the given Icepak entity.
  /// </summary>
  [DataContainerMethodForJournaling("IcePakSolutionContainer", "GetDataEntityQueryInfo")]
  [DataContainerMethodForJournaling("IcePakSetupContainer", "GetDataEntityQueryInfo")]
  [Query("GetDataEntityQueryInfo", Namespace = "Icepak")]
  public class GetDataEntityQueryInfo : IQuery {

    /// <summary>
    /// The owning container.
    /// </summary>
    [Parameter]
    public DataContainerReference Container;

    /// <summary>
    /// The entity of interest.
    /// </summary>
    [Parameter]
    public DataReference Entity;

    /// <summary>
    /// The query to use for accessing the container.
    /// </summary>
    [Parameter]
    public Output<CommandReference> Query;

    /// <summary>
    /// The query arguments to use for accessing the container.
    /// </summary>
    [Parameter]
    public Output<ArgumentDictionary> QueryArguments;

    public void Execute (IQueryContext context) {

      // Outputs may arrive unset when the query is invoked directly, so create them before the Set
      // calls below.
      if (this.Query == null) {
        this.Query = new Output<CommandReference> ();
      }
      if (this.QueryArguments == null) {
        this.QueryArguments = new Output<ArgumentDictionary> ();
      }
      
      CommandReference query = null;
      // Always empty: each mapped query takes no arguments from this method, but callers still get
      // a dictionary rather than null.
      ArgumentDictionary queryArguments = new ArgumentDictionary ();
      
      using (context.ContainerReadLock (this.Container)) {
        // Match is exact and case-sensitive; any other entity type falls through with query left
        // null, so callers receive a null Query rather than an error.
        switch (this.Entity.Type) {
          case "ComponentSolveSettingsForAddin":
          {
            query = new CommandReference (typeof (GetComponentSolveSettingsQuery));
            break;
          }
          case "ComponentSettingsForRsmDpUpdate":
          {
            query = new CommandReference (typeof (GetComponentSettingsForRsmDpUpdateQuery));
            break;
          }
          case "ExpertProperties":
          {
            query = new CommandReference (typeof (GetExpertPropertiesQuery));
            break;
          }
        }
      
        // Both outputs are set inside the read lock, so they reflect the container as it stood
        // while locked.
        this.Query.Set (query);
        this.QueryArguments.Set (queryArguments);
      }
    }
  }
}
