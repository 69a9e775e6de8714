/*
 * Two hidden queries read project data while holding a read lock on the container of the reference
 * they receive. The first binds an expert-settings reference and returns the value of a named
 * parameter. The second looks up a region of a coupling participant by name, preferring an
 * internal-name match over display-name matches and rejecting an ambiguous display name. Each
 * passes its result to Output.SetIfNotNull.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Scripting;
using Melmedex.Core.Scripting.Description;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    /// <summary>
    /// Returns the property value for a specified property.
    /// </summary>
    [Query("GetExpertSettingsProperty", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Hidden)]
    [DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "ExpertSettings", "GetProperty")]
    public class GetPropertyValue : Melmedex.Core.Commands.IQuery
    {
        /// <summary>
        /// Reference to the expert-settings entity; its Container also selects which container is
        /// read-locked.
        /// </summary>
        [Parameter]
        [CommandParameter(Description = "Expert settings entity")]
        public Melmedex.Core.DataModel.DataReference ExpertSettings;

        [Parameter]
        [CommandParameter(Description = "The name of the property.")]
        public System.String Property;

        [Parameter(IsReturnValue = true)]
        [CommandParameter(Description = "The value of the property.")]
        public Melmedex.Core.Commands.Output<System.String> Value;

        /// <summary>
        /// Implementation
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            // Validation runs before the lock is taken, so a null argument fails with
            // ArgumentException without touching the project.
            ValidateArguments(context);
            ExpertSettingsEntity expertSettings;
            // The lock covers both the bind and the parameter read, so the value comes from the
            // same locked state the entity was bound from.
            using (((Melmedex.Core.Commands.IReadLockContainer)context).ContainerReadLock(ExpertSettings.Container))
            {
                expertSettings = ((Melmedex.Core.IExecutionContext)context).Project.TryBind<ExpertSettingsEntity>(ExpertSettings);
                Melmedex.Core.Commands.Output.SetIfNotNull(Value, expertSettings.GetParameterValue(Property));
            }
        }

        /// <summary>
        /// Only null is rejected; an empty Property string passes and goes on to the lookup.
        /// </summary>
        private void ValidateArguments(Melmedex.Core.Commands.IQueryContext context)
        {
            if (ExpertSettings == null)
            {
                throw new ArgumentException("Expert Settings cannot be null.");
            }
            if (Property == null)
            {
                throw new ArgumentException("Parameter cannot be null.");
            }
        }
    }

    /// <summary>
    /// Returns the region of a given name from a participant.
    /// </summary>
    [Query("GetRegion", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.None)]
    [DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "SystemCouplingParticipant", "GetRegion")]
    public class GetRegion : Melmedex.Core.Commands.IQuery
    {
        [Parameter]
        [CommandParameter(Description = "System coupling participant.")]
        public Melmedex.Core.DataModel.DataReference Participant;

        [Parameter]
        [CommandParameter(Description = "The internal name or the display name of the region.")]
        public System.String Name;

        [Parameter(IsReturnValue = true)]
        [CommandParameter(Description = "The region that matches the specified name.")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Region;

        /// <summary>
        /// Implementation
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            // The participant object is resolved before the lock; only the enumeration of its
            // regions runs under the lock.
            var participantDataObject = QueryHelper.GetDataObjectFromReference<SystemCouplingParticipant>(context, Participant);
            Melmedex.Core.DataModel.DataReference result = null;
            Melmedex.Core.DataModel.DataReference matchingInternalName = null;
            // All display-name matches are gathered so that ambiguity can be detected after the
            // loop.
            List<Melmedex.Core.DataModel.DataReference> matchingDisplayName = new List<Melmedex.Core.DataModel.DataReference>();

            using (((Melmedex.Core.Commands.IReadLockContainer)context).ContainerReadLock(Participant.Container))
            {
                var regions = participantDataObject.Regions;
                foreach (var region in regions)
                {
                    // An internal-name match ends the scan at once, and regions failing
                    // IsValidTopology are skipped for both kinds of match. Example: regions A
                    // (internal "r1", display "Wall") and B (internal "r2", display "Wall"); Name
                    // "r2" returns B, while Name "Wall" collects both.
                    if (Name == region.InternalName && Utilities.IsValidTopology(region))
                    {
                        matchingInternalName = region.GetDataReference();
                        break;
                    }

                    // A region is checked against the display name only if its internal name did
                    // not match.
                    if (Name == region.DisplayText && Utilities.IsValidTopology(region))
                    {
                        matchingDisplayName.Add(region.GetDataReference());
                    }
                }
            }

            // An internal-name match wins even when display-name matches were collected before it.
            if (matchingInternalName != null)
            {
                result = matchingInternalName;
            }
            else if (matchingDisplayName.Count == 1)
            {
                result = matchingDisplayName[0];
            }
            else if (matchingDisplayName.Count > 1)
            {
                // Two or more display-name matches and no internal-name match, as with "Wall"
                // above, fail instead of picking one.
                throw new ArgumentException(Message.Format("Found multiple regions with same display name. Please use internal name to get appropriate region"));
            }

            // When nothing matches, result is still null here.
            Melmedex.Core.Commands.Output.SetIfNotNull(Region, result);
        }
    }
}
