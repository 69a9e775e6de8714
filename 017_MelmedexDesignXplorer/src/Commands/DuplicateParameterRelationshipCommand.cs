/*
 * Copies a parameter relationship onto its own model or onto another optimization model of the
 * same type. Execute first checks the source and target. It then reads the source's expressions,
 * relationship type and flags under a read lock on the source container. Next it creates a fresh
 * relationship through the create command, then writes the collected properties onto it under a
 * write lock on the new container. The static InvokeAndWait passes its arguments to the invoker so
 * callers can run the command and wait for its result.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.DataModel;
using Melviren.ComponentSystem.Interop;
using DataModel = Melmedex.DesignXplorer.DataModel;
#pragma warning disable 1591

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Duplicates a Parameter Relationship. 
    /// 
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to duplicate a Parameter Relationship.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Optimization")
    ///     model = container.GetModel()
    ///     pr1 = model.GetParameterRelationship(Name="ParameterRelationShip")
    ///     pr2 = pr1.DuplicateParameterRelationship()
    ///     container = system1.GetContainer(ComponentName="Optimization 1")
    ///     model2 = container.GetModel()
    ///     pr3 = pr1.DuplicateParameterRelationship(TargetModel = model2)
    /// </code>
    /// </example>
    [Command("DuplicateParameterRelationship", Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "ParameterRelationship", "DuplicateParameterRelationship")]
    public class DuplicateParameterRelationshipCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference ParameterRelationship, Melmedex.Core.DataModel.DataReference TargetModel)
        {
            return DuplicateParameterRelationshipInvoker.InvokeAndWait(context, ParameterRelationship, TargetModel);
        }

        /// <summary>
        /// DataReference of the Parameter Relationship.
        /// </summary>
        [ParameterAttribute]
        public DataReference ParameterRelationship;

        /// <summary>
        /// The model on which the Parameter Relationship is created.
        ///  If this parameter is not set, the model of the source Parameter Relationship is used.
        /// </summary>
        [ParameterAttribute(IsOptional=true, Default=null)]
        [Optional]
        public DataReference TargetModel;

        /// <summary>
        /// The created entity.
        /// </summary>
        [ParameterAttribute(IsReturnValue = true, ReturnValueVariableName = "parameterRelationship")]
        public Output<DataReference> CreatedParameterRelationship;

        #region Execute

        public void Execute(IFullContext context)
        {
            // The output is set to null before any check, so it holds the new entity only if every
            // step below succeeds.
            Output.SetIfNotNull(CreatedParameterRelationship, null);

            // Rejects any reference whose type string is not exactly "ParameterRelationship"
            // before its container is used.
            if (ParameterRelationship.Type != "ParameterRelationship")
            {
                throw new ArgumentException("It's not a Parameter Relationship.", "ParameterRelationship");
            }

            // The model that owns the source's container is both the default target and the type
            // the target is compared against.
            DataReference metaModel = Addin.GetMetaModelFromContainer(context, ParameterRelationship.Container);

#region checking the target model
            if(TargetModel != null)
            {
                // A target whose model type differs from the source's model type is rejected, even
                // if it is otherwise valid.
                if (TargetModel.Type != metaModel.Type)
                {
                    throw new ArgumentException("The target model must be of the same type than the source model.", "TargetModel");
                }
                // TryBind yields null when the reference does not bind to an optimization model
                // object, so other containers are refused here.
                if (context.Project.TryBind<DataModel.OptimizationModelDataObject>(TargetModel) == null)
                {
                    throw new ArgumentException("The target model must be an Optimization.", "TargetModel");
                }
            }
            else
            {
                // The field itself is overwritten, so the duplicate lands on the source's own
                // model when no target was given.
                TargetModel = metaModel;
            }
#endregion checking the target model

#region storing the Parameter Relationship information
            string leftExpression;
            string rightExpression;
            string expQuantityLeft;
            string expQuantityRight;
            enumParameterRelationshipType type;
            bool enabled;
            string displayText;
            Dictionary<string, object> properties;
            // All source values are copied into locals while the read lock is held, and the lock
            // is released before the create command runs.
            using (context.ContainerReadLock(ParameterRelationship.Container))
            {
                leftExpression = (string)context.Project.GetProperty(ParameterRelationship, "LeftExpression");
                rightExpression = (string) context.Project.GetProperty(ParameterRelationship, "RightExpression");
                type = (enumParameterRelationshipType) context.Project.GetProperty(ParameterRelationship, "RelationshipType");
                enabled = (bool) context.Project.GetProperty(ParameterRelationship, "Enabled");
                expQuantityLeft =
                    (string) context.Project.GetProperty(ParameterRelationship, "LeftExpressionQuantityName");
                expQuantityRight =
                    (string) context.Project.GetProperty(ParameterRelationship, "RightExpressionQuantityName");
                displayText = (string) context.Project.GetProperty(ParameterRelationship, "DisplayText");
                // Enabled is always copied, while the quantity names are added only when
                // non-empty, so a null or empty name leaves the new relationship's own value
                // untouched.
                properties = new Dictionary<string, object> { { "Enabled", enabled } };
                if (!string.IsNullOrEmpty(expQuantityLeft))
                {
                    properties.Add("LeftExpressionQuantityName", expQuantityLeft);
                }
                if (!string.IsNullOrEmpty(expQuantityRight))
                {
                    properties.Add("RightExpressionQuantityName", expQuantityRight);
                }
            }
#endregion storing the Parameter Relationship information

#region creating the new Parameter Relationship
            // Only the two expressions and the type go to the create command; every other property
            // is applied afterwards.
            var parameterRelationship = CreateParameterRelationshipCommand.InvokeAndWait(context, TargetModel, leftExpression, rightExpression, type);
#endregion creating the new Parameter Relationship

#region adjusting its properties.
            string newDisplayText;
            using (context.ContainerReadLock(parameterRelationship.Container))
            {
                newDisplayText = (string)context.Project.GetProperty(parameterRelationship, "DisplayText");
            }
            // Display text is written only if it differs from what the new relationship already
            // has, e.g. a source text "Mass limit" replaces a different generated text, while
            // matching text adds no entry.
            if (newDisplayText != displayText)
            {
                properties.Add("DisplayText", displayText);
            }
            // One SetProperties call under the write lock applies Enabled, any quantity names and
            // any display text together.
            using (context.ContainerWriteLock(parameterRelationship.Container))
            {
                context.Project.SetProperties(parameterRelationship, properties);
            }
#endregion

            // Publishes the new relationship as the command's return value.
            Output.SetIfNotNull(CreatedParameterRelationship, parameterRelationship);
        }

#endregion
    }
}
#pragma warning restore 1591
