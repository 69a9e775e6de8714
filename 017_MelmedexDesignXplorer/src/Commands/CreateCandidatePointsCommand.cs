/*
 * Turns the candidate points that an optimization model evaluates into candidate point data
 * objects and returns references to them. Execute checks the Model reference, has the model
 * evaluate its candidate points as design sets, and uses GetAssociatedDesignSetObjects to group
 * the model's existing design point and variation sets by master design set ID. Under a write lock
 * on the evaluation container, it makes one CandidatePointDataObject for each evaluated entry that
 * is an IDesignSet and attaches that entry's grouped sets to it. For models without a parent, the
 * parameter set observer's database is updated first and each design set is linked again
 * afterward.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

using Melmedex.Utilities;

using Melviren.ComponentSystem;

using Melmedex.DesignXplorer.DataModel;
using DesignSetType = Melmedex.DesignXplorer.MetaModelManager.enumDesignSetType;

namespace Melmedex.DesignXplorer.Commands
{
   [Command("CreateCandidatePoints", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal, Namespace = "Parameters")]
   public class CreateCandidatePointsCommand : Melmedex.Core.Commands.ICommand
   {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model)
        {
            return CreateCandidatePointsInvoker.InvokeAndWait(context, Model);
        }

      [Parameter]
      public DataReference Model;

      /// <summary>
      /// Filled at the end of Execute through Output.SetIfNotNull and exposed to callers as the
      /// candidatePoints return variable.
      /// </summary>
      [Parameter(IsReturnValue = true, ReturnValueVariableName="candidatePoints")]
      public Output<DataReferenceSet> CreatedCandidatePoints;

      public void Execute(IFullContext context)
      {
         if (Model == null)
            throw new ArgumentNullException("Model");

         // The read lock is held only for the type check and is released before the model is bound
         // and evaluated.
         using (context.ContainerReadLock(Model.Container))
         {
            if (!context.Project.Implements<ModelDataObject>(Model))
               throw new ArgumentException("Invalid data reference", "Model");
         }

         // TryBind gives null for a model that is not an optimization model, so only optimization
         // models get past this check.
         OptimizationModelDataObject optimizationModel = context.Project.TryBind<OptimizationModelDataObject>(Model);
         if (null == optimizationModel)
            throw new ArgumentException("Invalid data reference type", "Model");

         EvaluationContainer evalContainer = Addin.GetEvaluationContainerObject(context, Model);
         if (null == evalContainer)
            throw new ArgumentException(Melmedex.Core.Locale.Message.Format("EvaluationContainer is null for Model {0}", Model), "Model");

         // Asks for a candidate point evaluation that returns design sets, which Evaluate places
         // in evalObj.DesignSetList.
         Melmedex.DesignXplorer.EvaluationManager.IEvaluationObject evalObj = new Melmedex.DesignXplorer.EvaluationManager.EvaluationObject();
         evalObj.EvaluationType = DesignXplorer.EvaluationManager.enumEvaluatorAddlFlag.enumOptimizerCandidatePointEval;
         evalObj.ReturnType = DesignXplorer.EvaluationManager.enumEvaluatorReturnType.enumEvaluatorReturnDesignSets;

         optimizationModel.Evaluate(evalObj);

         IListCpp designSetList = evalObj.DesignSetList;
         int designSetCount = designSetList.Count;
         // The grouping is built before the write lock is taken and is keyed by the ID of the
         // evaluated set that each associated set names as its master.
         Dictionary<string, List<Melmedex.DesignXplorer.Utils.IDesignSet>> designSetsOfModel = GetAssociatedDesignSetObjects(designSetList, optimizationModel.AdaptedObject);
         List<DataReference> candidatePointDataRefs = new List<DataReference>(designSetCount);

         using (evalContainer.LockForWrites(context))
         {
            //For Surrogate Optimization, check if the metamodel needs to be updated with the current design points
            ParameterSetDataBaseObserver psetObserver = Addin.ParameterSetObserver;
            // Only done for a model with no parent, and before any candidate point is created, so
            // the points see the updated database.
            if (psetObserver != null && !optimizationModel.HasParent)
               psetObserver.UpdateDataBase(context);

            for (int i = 0; i < designSetCount; ++i)
            {
               Melmedex.DesignXplorer.Utils.IDesignSet designSet = designSetList[i] as Melmedex.DesignXplorer.Utils.IDesignSet;
               if (null != designSet)
               {
                  var candidatePointDataObj = new CandidatePointDataObject("CandidatePoint", evalContainer);
                  // The evaluated set is attached with UnmanagedMetaModel ownership, while its
                  // associated sets below are attached with PointDataObject ownership.
                  candidatePointDataObj.AttachDesignSet(context, designSet, DesignSetOwnership.UnmanagedMetaModel);
                  candidatePointDataObj.DisplayText = designSet.Caption;

                  List<Melmedex.DesignXplorer.Utils.IDesignSet> designSetList2;
                  if (designSetsOfModel.TryGetValue(designSet.ID, out designSetList2))
                  {
                     foreach (var ds in designSetList2)
                        candidatePointDataObj.AttachDesignSet(context, ds, DesignSetOwnership.PointDataObject);

                     // The matched list is emptied but its key stays in the map. If two evaluated
                     // sets share ID "A", the second one finds an empty list and attaches nothing
                     // more.
                     designSetList2.Clear();
                  }

                  // IsStartingPoint is only ever set to true here, never cleared.
                  if (designSet.HasTag("StartingPoint"))
                     candidatePointDataObj.IsStartingPoint = true;

                  candidatePointDataRefs.Add(candidatePointDataObj.GetDataReference());

                  //For Surrogate Optimization, reuse the designset created by meta-model if no remote solve
                  if (psetObserver != null && !optimizationModel.HasParent)
                  {
                     // The existing link is deleted before CheckForLink runs for the same design
                     // set and Model.
                     psetObserver.DeleteLink(designSet);
                     psetObserver.CheckForLink(context, Model, designSet);
                  }
               }
            }
         }

         // Both collections are emptied once every candidate point has been built.
         designSetList.Clear();
         designSetsOfModel.Clear();

         // Runs once, after all candidate points exist in the container.
         evalContainer.SetOrRefreshDefaultVariationReferencePoint(context);

         Output.SetIfNotNull(CreatedCandidatePoints, new DataReferenceSet(candidatePointDataRefs));
      }

      #region Design Sets related methods

      /// <summary>
      /// Groups the model's design point and design variation sets by their master design set ID
      /// tag, so each candidate point can pick up the sets created from it.
      /// </summary>
      private static Dictionary<string, List<Melmedex.DesignXplorer.Utils.IDesignSet>> GetAssociatedDesignSetObjects(IListCpp designSetList, Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel model)
      {
         // An empty evaluation result skips the lock and the design set query.
         if (designSetList.Count == 0)
            return new Dictionary<string, List<Melmedex.DesignXplorer.Utils.IDesignSet>>();

         Dictionary<string, List<Melmedex.DesignXplorer.Utils.IDesignSet>> designSetMap = new Dictionary<string, List<Melmedex.DesignXplorer.Utils.IDesignSet>>(designSetList.Count);
         lock (Addin.Locker)
         {
            // If the model's context is not an IDXContext, an empty map is returned and no
            // candidate point gets associated sets.
            var context = model.Context as Melmedex.DesignXplorer.SessionManager.IDXContext;
            if (null == context)
               return new Dictionary<string, List<Melmedex.DesignXplorer.Utils.IDesignSet>>();

            var psCtxt = context.ParameterSet;

            // The two design set types are joined as bit flags so that one query returns both
            // kinds.
            var designSets = context.DesignSetManager.get_DesignSets(model, psCtxt, (uint)(DesignSetType.DesignPoint | DesignSetType.DesignVariation)) as IListCpp;
            int count = designSets.Count;
            for (int i = 0; i < count; ++i)
            {
               var designSet = designSets[i] as Melmedex.DesignXplorer.Utils.IDesignSet;
               if (null != designSet)
               {
                  // A set whose master ID tag is missing or empty is left out of the map.
                  string masterDesignSetID = designSet.GetTag(Constants.DesignSetTag.MasterDesignSetID) as string;
                  if (!String.IsNullOrEmpty(masterDesignSetID))
                  {
                     List<Melmedex.DesignXplorer.Utils.IDesignSet> foundList;
                     // The first set naming master "A" creates the list for "A", and each later
                     // set naming "A" is appended to it.
                     if (designSetMap.TryGetValue(masterDesignSetID, out foundList))
                        foundList.Add(designSet);
                     else
                        designSetMap.Add(masterDesignSetID, new List<Melmedex.DesignXplorer.Utils.IDesignSet>(new[] { designSet }));
                  }
               }
            }

            // The queried list is cleared before the lock is released; the sets that were found
            // stay in the map's lists.
            designSets.Clear();
         }

         return designSetMap;
      }

      #endregion
   }
}
