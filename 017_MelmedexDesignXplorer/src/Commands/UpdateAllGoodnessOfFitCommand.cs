using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// UpdateAllGoodnessOfFitCommand class is used for updating GoodnessOfFit charts
    /// </summary>
    [Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Expert,
          CommandDocumentation = @"<summary>
 </summary>",
          ArgumentDocumentations = new[] { "DataReference of the Model." },
          Namespace = "Parameters")]
   public class UpdateAllGoodnessOfFitCommand : ICommand
   {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model)
        {
            UpdateAllGoodnessOfFitInvoker.InvokeAndWait(context, Model);
        }

      /// <summary>
      /// The model belongs to project
      /// </summary>
		[Parameter]
      public DataReference Model;

		/// <summary>
              /// Executes the Command 
              /// </summary>
              public void Execute(IFullContext context)
              {
                  // Checked before any container lookup so a missing model fails with a clear
                  // argument error.
                  if (Model == null)
                      throw new ArgumentNullException("Model");

                  try
                  {
                      List<GoodnessOfFitDataObject> gofList = new List<GoodnessOfFitDataObject>();

                      EvaluationContainer eval = Addin.GetEvaluationContainerObject(context, Model);

                      // Flags are cleared while holding a write lock; the updates run after it
                      // is released.
                      using (context.ContainerWriteLock(eval.ContainerReference))
                      {
                          foreach (GoodnessOfFitDataObject gof in eval.GetDataObjectsByType<GoodnessOfFitDataObject>())
                          {
                              // Marking every chart outdated first makes Update recompute each
                              // one, even charts that were reported as current.
                              gof.IsUpToDate = false;
                              gofList.Add(gof);
                          }
                      }
                      // With no charts found, no update runs and no tree event is published.
                      if (gofList.Count > 0)
                      {
                          foreach (GoodnessOfFitDataObject gof in gofList)
                          {
                              gof.Update(context);
                          }
                          // Revising Tree Model based on the updated goodness of fit objects.
                          context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("UpdateGoodnessOfFit"));
                      }
                  }
                  catch (Exception ex)
                  {
                      // The full exception is traced and then rethrown unchanged, so callers still
                      // see the original failure and stack.
                      TraceWriter.WriteLine(ex.ToString());
                      throw;
                  }
              }
   }
}
