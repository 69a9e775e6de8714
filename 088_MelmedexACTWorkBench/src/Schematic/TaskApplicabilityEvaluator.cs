/*
 * Assigns an entity spec to every entity in an applicability sandbox. It first initializes each
 * entity's sandbox state if it has none. "ACTObject" entities get a clone of their type spec, with
 * member exposure, option lists and invalid flags driven by the properties of the task that owns
 * their container. All other entities get the base applicable spec. A failure while processing an
 * ACTObject is logged and the loop moves on to the next entity.
 */
using System;
using System.Linq;

using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interfaces.UserObject;


namespace Melmedex.ACT.WorkBench.Schematic
{
    public class TaskApplicabilityEvaluator : Melmedex.Core.DataSpecs.IApplicabilityEvaluator
    {
        /// <summary>
        /// Construct an applicability evaluator
        /// </summary>
        public TaskApplicabilityEvaluator() { }

        public void UpdateApplicability(Melmedex.Core.DataSpecs.IApplicabilityEvaluatorSandbox sandbox, Melmedex.Core.Commands.IQueryContext context)
        {
            // Every entity returned by the sandbox is processed on each call, so one pass covers
            // all of them.
            foreach (Melmedex.Core.DataModel.DataReference reference in sandbox.GetEntities())
            {
                //initialize sandbox if not already done
                if (!sandbox.HasEntityState(reference))
                {
                    // Sandbox state has to exist before a spec is set for the entity.
                    sandbox.InitializeEntityState(reference, context);
                }

                //set setups visibility
                if (reference.Type == "ACTObject")
                {
                    // An exception here skips SetEntitySpec for this entity, so the sandbox keeps
                    // whatever spec it already held; the remaining entities are still processed.
                    try
                    { //the code inside can throw exceptions
                        UpdateEntitySpec(sandbox, context, reference);
                    }
                    catch (Exception e)
                    {
                        Log.WriteError("Error calculating property visibility:  ", e);
                    }
                }
                else
                {
                    //initialize
                    Melmedex.Core.DataModel.DataEntitySpec spec = Melmedex.Core.DataSpecs.ApplicabilityEvalutatorHelper.GetBaseApplicableEntitySpec(sandbox, reference, context);

                    //set the spec
                    sandbox.SetEntitySpec(reference, spec);
                }
            }
        }

        /// <summary>
        /// Exposure changes go only onto the clone, which then becomes the entity's sandbox spec.
        /// Option lists, however, are written into both the clone and the original type spec.
        /// </summary>
        void UpdateEntitySpec(Melmedex.Core.DataSpecs.IApplicabilityEvaluatorSandbox sandbox, Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference entity)
        {
            var realSpec = entity.GetTypeSpec(context) as Melmedex.Core.DataModel.DataEntitySpec;
            var clonedSpec = (Melmedex.Core.DataModel.DataEntitySpec)realSpec.Clone();

            // Synchronously queries the ACT task that owns the entity's container; its property
            // collection drives the member specs.
            var task = (Melmedex.ACT.Interfaces.UserObject.IUserObject)Queries.GetACTTaskForContainerQuery.InvokeAndWait(entity.Container);

            //update the specs
            UpdateEntitySpec(sandbox, entity, realSpec, clonedSpec, task.Properties);

            //set the spec
            sandbox.SetEntitySpec(entity, clonedSpec);
        }

        /// <summary>
        /// Walks the property tree recursively and flattens groups, so a property nested inside a
        /// group updates the member with the same name at the top level of the spec. Members are
        /// matched to properties purely by property name.
        /// </summary>
        void UpdateEntitySpec(Melmedex.Core.DataSpecs.IApplicabilityEvaluatorSandbox sandbox, Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataEntitySpec realSpec, Melmedex.Core.DataModel.DataEntitySpec clonedSpec, Melmedex.ACT.Interfaces.UserObject.IPropertyCollection properties)
        {
            foreach (ISimProperty property in properties)
            {
                //process group if there is one
                if (property.IsGroup)
                {
                    UpdateEntitySpec(sandbox, entity, realSpec, clonedSpec, ((ISimPropertyGroup)property).Properties);
                }
                else
                {
                    var clonedMemberSpec = clonedSpec.GetMember(property.Name);
                    var realMemberSpec = realSpec.GetMember(property.Name);

                    // A visible property gets Normal exposure and a hidden one gets Hidden; the
                    // OnShow/OnHide and activation callbacks fire on every evaluation, not only
                    // when visibility changes.
                    bool propIsVisible = property.Visible;

                    var simProperty = property as Melmedex.ACT.Core.SimData.SimProperty;
                    if (propIsVisible)
                    {
                        //show property
                        clonedMemberSpec.Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Normal;

                        if (simProperty != null)
                        {
                            simProperty.OnShow();
                            simProperty.OnActivateProperty(true, 0, 0, 0, 0);
                            var clonedMemberSpecAsOptionSpec = clonedMemberSpec as Melmedex.Core.DataSpecs.OptionSpec;
                            var realMemberSpecAsOptionSpec = realMemberSpec as Melmedex.Core.DataSpecs.OptionSpec;
                            if (clonedMemberSpecAsOptionSpec != null)
                            {
                                // The options are materialized once, and that single array serves
                                // as both values and labels on both specs. For example, options
                                // {"Linear","Quadratic"} are displayed with exactly those labels.
                                var options = simProperty.Options.ToArray();
                                realMemberSpecAsOptionSpec.Options = options;
                                clonedMemberSpecAsOptionSpec.Options = options;
                                realMemberSpecAsOptionSpec.OptionLabels = options;
                                clonedMemberSpecAsOptionSpec.OptionLabels = options;
                            }
                        }
                    }
                    else
                    {
                        //hide property
                        clonedMemberSpec.Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden;

                        //if there is a named member, set its visibility to false.
                        if (simProperty != null)
                        {
                            simProperty.OnHide();
                            simProperty.OnActivateProperty(false, 0, 0, 0, 0);
                        }
                    }

                    //if property is not valid, then set appearance to invalid
                    if (!property.IsValid)
                    {
                        // The invalid mark does not depend on visibility, so a hidden property
                        // that is invalid is still flagged.
                        sandbox.SetEntityPropertyInvalid(entity, property.Name);
                    }
                }
            }
        }

    }
}
