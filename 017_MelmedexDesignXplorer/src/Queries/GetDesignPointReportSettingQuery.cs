/*
 * Looks up the report-setting entity attached to a model and hands back its data reference,
 * throwing when none can be found. Execute fetches the model's container under a read lock, takes
 * the first object of the "DesignPointReportSetting" type from it, and writes that object's
 * reference into the output parameter. _GetDocumentation_ supplies help text for the query and for
 * each of its parameters.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Queries
{
  [Query("GetDesignPointReportSetting", Namespace = "Parameters", Exposure = Core.DataSpecs.ExposureLevel.Public)]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin", "DesignPointReportSetting", "GetDesignPointReportSetting")]
  public class GetDesignPointReportSettingQuery : IQuery
  {   
    /// <summary>Runs the query as its invoker does (callers name the query).</summary>
    public static DataReference InvokeAndWait(IQueryContext context, DataReference Model)
    {
      return GetDesignPointReportSettingInvoker.InvokeAndWait(context, Model);
    }

    [Parameter]
    public DataReference Model;

    [Parameter(IsReturnValue = true, ReturnValueVariableName = "designPointReportSettingEntity")]
    public Output<DataReference> DesignPointReportSettingEntity;

    public void Execute(IQueryContext context)
    {
      DataContainerReference dataContainerReference = Model.Container;
      DataObjectContainer dataObjectContainer;
      // The read lock covers only fetching the container, because the using statement wraps that
      // one statement; the search below runs outside it.
      using (CurrentContext.AsQueryContext.ContainerReadLock(dataContainerReference))
        dataObjectContainer = CurrentContext.AsQueryContext.Project.GetContainerObject(dataContainerReference, "DesignXplorer_MagicKey") as DataObjectContainer;

      if (dataObjectContainer != null)
      {
        // If several such objects exist, only the first one returned is used.
        var reportSettingEntity = (Melmedex.ParameterManager.Data.DesignPointReportSettingEntity)dataObjectContainer.GetDataObjectsByType("DesignPointReportSetting").TryFirst();
        if (reportSettingEntity != null)
        {
          Output.SetIfNotNull(DesignPointReportSettingEntity, reportSettingEntity.GetDataReference());
          return;
        }
      }

      // Both a missing or non-DataObjectContainer container and an absent entity end up here with
      // the same message.
      throw new ArgumentException(Core.Locale.Message.Format("DesignPointReportSettingEntity not found in Model {0}.", Model.Name));
    }

    public static string _GetDocumentation_(string paramName)
    {
      // An empty name returns the summary for the whole query; unrecognised names fall through to
      // null.
      if (paramName.Length == 0)
        return @"<summary>
 Get the DataReference of a DesignPointReportSetting entity associated with a Model.
 An exception is thrown if the entity is not found. 
 </summary>";
      else if (paramName == "Model")
        return "Parent Model.";
      else if (paramName == "DesignPointReportSettingEntity")
        return "The DataReference of the DesignPointReportSetting.";
      return null;
    }
  }
}
