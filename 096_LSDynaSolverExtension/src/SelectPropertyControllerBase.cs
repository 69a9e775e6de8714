/*
 * Base for load properties whose options come from a subclass. Activation and validation both
 * clear the property and add every string from getOptions. The list is therefore rebuilt each
 * time, and subclasses only supply the strings.
 */
using System.Collections.Generic;

using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;

namespace LSDynaSolverExtension
{
    public abstract class SelectPropertyControllerBase
    {
        protected readonly IMechanicalExtAPI ExtApi;
        protected readonly IUserLoad Entity;
        private ISimProperty _property;
        /// <summary>
        /// Called on every activation and validation; its result is enumerated once per call, in
        /// the order it yields.
        /// </summary>
        public abstract IEnumerable<string> getOptions();
        protected SelectPropertyControllerBase(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property)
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

            // Clearing before adding keeps options from piling up on repeated validation.
            prop.ClearOptions();

            IEnumerable<string> options = getOptions();
            foreach (string eo in options)
            {
                prop.AddOption(eo);
            }
           
        }


    }
}
