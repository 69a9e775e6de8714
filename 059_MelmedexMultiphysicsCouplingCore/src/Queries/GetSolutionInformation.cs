namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

    /// <summary>
    /// Returns the solution information of a given name in a container.
    /// </summary>
    [Query("GetSolutionInformation", Namespace = "MultiphysicsCoupling", Exposure = default(ExposureLevel))]
    [DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", nameof(GetSolutionInformation))]
    public class GetSolutionInformation : IQuery
    {
        /// <summary>
        /// Container parameter.
        /// </summary>
        /// <summary>
        /// System coupling solution container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Name parameter.
        /// </summary>
        /// <summary>
        /// The name or display name of the solution information.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// SolutionInformation parameter.
        /// </summary>
        /// <summary>
        /// The solution information that matches the specified name.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> SolutionInformation;

        public void Execute(IQueryContext context)
        {
            DataReference solutionInfoMatchByName = null;
            DataReference solutionInfoMatchByDisplayText = null;
            List<DataReference> displayTextMatches = new List<DataReference>();
            // The container is checked to be a Solution container before any of its records are
            // read.
            QueryHelper.ValidateContainerArgument(Container, "Melmedex.MultiphysicsCoupling.Core.Addin:Solution");
            DataReferenceSet solutionInformationReferences = QueryHelper.GetDataRefrenceSetFromContainer(context, Container, "SolutionInformation");

            if (solutionInformationReferences.Count > 0)
            {
                foreach (DataReference solutionInformationReference in solutionInformationReferences)
                {
                    // Name and DisplayText are compared with Equals, which is case-sensitive and
                    // ordinal, so "Heat" does not match "heat".
                    var solutionInformation = context.Project.TryBind<SolutionInformationEntity>(solutionInformationReference);

                    // Records that fail to bind are skipped and count as neither kind of match.
                    if (solutionInformation != null)
                    {
                        // The loop stops at the first name match, so display-label matches on
                        // later records are never collected. Order within the set decides nothing
                        // else.
                        if (solutionInformation.Name.Equals(Name))
                        {
                            solutionInfoMatchByName = solutionInformationReference;

                            // Here to be precise we should run through the complete set once and check is there any chance of duplicate 
                            // names but as we know that there can not be any two solution informations which have the same name, it is OK to
                            // skip the rest of the loop
                            break;
                        }
                        else if (solutionInformation.DisplayText.Equals(Name))
                        {
                            displayTextMatches.Add(solutionInformationReference);
                        }
                    }
                }
            }

            // A name match always wins, even when some display labels also equal Name;
            // display-label matches count only when no record has that name.
            if (solutionInfoMatchByName != null)
            {
                solutionInfoMatchByDisplayText = solutionInfoMatchByName;
            }
            else if (displayTextMatches.Count == 1)
            {
                solutionInfoMatchByDisplayText = displayTextMatches[0];
            }
            else if (displayTextMatches.Count > 1)
            {
                // Several records sharing the label are ambiguous, so the query throws instead of
                // picking one; a lookup by internal name avoids this.
                throw new ArgumentException(Message.Format("Found multiple solution informations with same display name. Please use name to get appropriate solution information"));
            }

            // With no match at all the output is left unset rather than failing, so callers must
            // handle an absent result.
            Output.SetIfNotNull(SolutionInformation, solutionInfoMatchByDisplayText);
        }
    }
}
