/*
 * Builds the choice list for one of ten chained solver properties, Output1 through Output10, each
 * picking a time-history output. Both activation and validation recompute the list. It holds every
 * TimeHistoryOutput description, sorted, minus values already picked by earlier rows, with the
 * no-value identifier first. The same pass reveals the next Output row once this one has a value,
 * or hides every later row when it is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Automation.Mechanical;

using Melmedex.ACT.Interfaces.Mechanical;

using Melmedex.ACT.Interfaces.UserObject;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
    public class SolverTimeHistoryChoiceController : PropertyControllerObjBase
    {
        public SolverTimeHistoryChoiceController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
              : base(api, solver, property)
        {
        }

        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            SetTimeHistoryChoices(entity as IUserSolver, prop);
        }

        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
            SetTimeHistoryChoices(entity as IUserSolver, prop);
        }

        private static void SetTimeHistoryChoices(IUserSolver solver, ISimProperty property)
        {
            //foreach output property control the available options, but do not offer output that was selected previously
            SimPropertyExtension.ClearOptions(property);
            Array allValues = Enum.GetValues(typeof(Constants.TimeHistoryOutput));
            List<string> optionList = allValues.Cast<object>().Select(value => (Constants.TimeHistoryOutput)value)
                                      .Select(value => Constants.FormulationExtension.GetDescription(value))
                                      .ToList();

            optionList.Sort();
            string intextFromEnumName = property.Name;
            // The index comes from the property name. A name other than Output followed by an
            // integer makes Convert.ToInt32 throw.
            int outputNumber = Convert.ToInt32(intextFromEnumName.Replace("Output", ""));

            if (outputNumber != 1)
            {
                // Example: for Output3 the loop removes the values held by Output1 and Output2. A
                // held value that is not in the list, such as the no-value entry, is simply not
                // found and nothing is removed.
                for (int j = 1; j < outputNumber; j++)
                {
                    var found = optionList.Find(o => o== property.ParentPropertyGroup.Properties.GetByName("Output" + j).ValueString);
                    if (found != null)
                    {
                        optionList.Remove(found);
                    }
                }
            }

            SimPropertyExtension.AddOption(property, ID_NoPropertyValue);
            foreach (string strOption in optionList)
            {
                SimPropertyExtension.AddOption(property, strOption);
            }

            // Only Output10 does not need to instantiate the next one
            if (outputNumber != 10 && property.ParentPropertyGroup.Properties.GetByName("Output" + outputNumber).ValueString != ID_NoPropertyValue  )
            {
                property.ParentPropertyGroup.Properties.GetByName("Output" + (outputNumber + 1)).Visible = true;
            }
            else if (outputNumber != 10 && property.ParentPropertyGroup.Properties.GetByName("Output" + outputNumber).ValueString == ID_NoPropertyValue)
            {
                // Clearing a row to the no-value entry hides every row after it up to Output10,
                // not just the next one. Their stored values are left as they were.
                for (int i = outputNumber + 1; i <= 10; i++)
                {
                    property.ParentPropertyGroup.Properties.GetByName("Output" + i).Visible = false;
                }
            }
        }
    }
}
