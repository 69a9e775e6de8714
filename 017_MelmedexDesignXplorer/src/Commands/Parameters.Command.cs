using System;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.Commands
{
/// <summary>
/// Clean of a container. Deletes generated data,
/// which means all data of the EvaluationContainer + metamodel.clean
/// </summary>
[Command (Signature = "CleanCell"
	, Namespace = "Parameters"
	, Exposure = ExposureLevel.Advanced
	)]
public class CleanCellCommand : ICommand
{
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanCellInvoker.InvokeAndWait(context, Container);
        }

  [Parameter]
  public DataContainerReference Container;

  public void Execute(IFullContext context)
  {
    TraceWriter.WriteLine("***** CleanCellCommand " + this.Container.Name);

    if (Addin.ContainerFailedToLoad(this.Container))
    {
      return;
    }

    // Always passes true, so this command removes all points unless the model type check keeps
    // them.
    CleanCellAndRemovePointsCommand.InvokeAndWait (context, this.Container, true);
  }
}  // class CleanCellCommand

//
// ***********************************************************************
//
[Command(Signature = "CleanCellAndRemovePoints", Namespace = "Parameters", Exposure=ExposureLevel.Advanced)]
public class CleanCellAndRemovePointsCommand : ICommand
{
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool RemoveAllPoints)
        {
            CleanCellAndRemovePointsInvoker.InvokeAndWait(context, Container, RemoveAllPoints);
        }
  
  /// <summary>Container to clean.</summary>
  [Parameter]
  public DataContainerReference Container;

  /// <summary>True if all associated points must be removed. The command removed only the points being outside of the design space if false.</summary>
  [Parameter(IsOptional=true, Default=true)]
  public bool RemoveAllPoints;

  public void Execute(IFullContext context)
  {
    TraceWriter.WriteLine("***** CleanCellCommand " + this.Container.Name);

    if (Addin.ContainerFailedToLoad(this.Container))
    {
      return;
    }

    // Need to force reload parameters if the user has been adding new ones directly through the model
    ModelContainer modelCont = context.Project.GetContainerObject(this.Container, "DesignXplorer_MagicKey") as ModelContainer;
    // The reset must come before the refresh, so that parameters added directly through the model
    // are read again.
    modelCont.ResetParameterInfo();
    modelCont.RefreshParametersPropertyValues(context);
    
    // Starts as the inverse of RemoveAllPoints, but the model type can override it: a DOE model
    // uses whether it is custom, a correlation model keeps the parameter value, and any other
    // model type forces false.
    bool updatePoints = !RemoveAllPoints;

    DataReference mm = Addin.GetMetaModelFromContainer(context, this.Container);
    if (mm != null)
    {
      ModelDataObject modelDataObj = context.Project.Bind<ModelDataObject>(mm);
      if (modelDataObj != null)
      {
        if (mm.Type == "DOEModel")
        {
          DOEModelDataObject doeModelDataObj = modelDataObj as DOEModelDataObject;
          updatePoints = doeModelDataObj.IsCustom(context);
        }
        else if (mm.Type != "CorrelationModel")
        {
          // For MODT type, update points is false because it is never generated through the MM, but is always directly stored
          updatePoints = false;
        }

        if (updatePoints)
        {
          // Reset all info in the data container - lock to write in the project
          using (context.ContainerWriteLock(mm.Container))
          {
            context.Project.SetProperty(mm, "SolveStatus", enumMMSolveStatus.NeedUpdate);
          }

          // Attempt to verify old info if the design space is the same, otherwise clean
          IDXContext dxContext = Addin.SessionManager.Item(modelDataObj.DXContextName);
          // Points are revalidated only when the session's parameter set is the one the model was
          // built on. Otherwise they belong to another design space and are all removed.
          if (dxContext.ParameterSet.ID == modelDataObj.AdaptedObject.ParameterSet.ID)
          {
            IDXDesignSetMgr dxDesignSetMgr = dxContext.DesignSetManager;
            dxDesignSetMgr.Validate(modelDataObj.AdaptedObject, 2);
          }
          else
          {
            modelDataObj.RemoveAllDPs();
          }

          modelDataObj.ClearTabularData();
        }
        else
        {
          modelDataObj.Clean(context);

          modelDataObj.RemoveAllDPs();
        }
      }
    }

    EvaluationContainer mainEvalCont = Addin.GetEvaluationContainerObject(context, this.Container.Name);
    if (mainEvalCont != null)
    {
      mainEvalCont.Reset(context);

      using (context.ContainerWriteLock(mainEvalCont.ContainerReference))
      {
        mainEvalCont.SignalOutputsReset();
      }

      // Runs after the reset and signal so outputs are rebuilt from a cleared state. mm may be
      // null when no metamodel exists.
      mainEvalCont.Setup(context, mm);

      // Results are regenerated only when points were kept. With all points removed there is
      // nothing to evaluate.
      if (updatePoints)
      {
        mainEvalCont.GenerateResults(context, null);
      }
    }    
      
    // Signalled last, so consumers of this container see the fully rebuilt state.
    using (context.ContainerWriteLock(this.Container))
    {
      context.Project.SignalOutputsReset(this.Container);
    }
  }
}
}
