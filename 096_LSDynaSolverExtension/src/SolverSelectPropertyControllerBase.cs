/*
 * Applies the same pattern to solver properties: subclasses return option strings from getOptions.
 * Activation and validation both clear the property and re-add every string, keeping the list
 * current each time the solver object is checked.
 */
using System.Collections.Generic;

using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;

namespace LSDynaSolverExtension
{
    public abstract class SolverSelectPropertyControllerBase
    {
        protected readonly IMechanicalExtAPI ExtApi;
        protected readonly IUserSolver Entity;
        private ISimProperty _property;
        /// <summary>
        /// Its result is enumerated once per activation or validation, in the order it yields.
        /// </summary>
        public abstract IEnumerable<string> getOptions();
        protected SolverSelectPropertyControllerBase(IMechanicalExtAPI api, IUserSolver entity, ISimProperty property)
        {
            ExtApi = api;
            Entity = entity;
            _property = property;
        }

        public void onactivate(IUserObject entity, ISimProperty prop)
        {
            prop.ClearOptions();

            IEnumerable<string> options = getOptions();
            foreach (string eo in options)
            {
                prop.AddOption(eo);
            }
        }

        public void onvalidate(IUserObject entity, ISimProperty prop)
        {
            // Clearing first avoids repeated entries after several validations.
            prop.ClearOptions();

            IEnumerable<string> options = getOptions();
            foreach (string eo in options)
            {
                prop.AddOption(eo);
            }
        }
    }
}
