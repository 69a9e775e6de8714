/*
 * Decides whether a solver property is visible from the value of its parent group. Subclasses
 * return a '|' separated list from getisvisibleon. isvisible shows the property only when the
 * parent's internal value, turned into a string, equals one entry exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;

namespace LSDynaSolverExtension
{
    public abstract class SolverVisibleOnPropertyControllerBase
    {
        protected readonly IMechanicalExtAPI ExtApi;
        protected readonly IUserSolver Entity;
        private ISimProperty _property;
        public abstract string getisvisibleon();
        private List<string> _visibleOn = new List<string>();
        public bool isvisible(IUserObject entity, ISimProperty prop)
        {
            // The list is rebuilt on each call, so a changed getisvisibleon result takes effect at
            // once.
            _visibleOn.Clear();

            string[] visibleon_str = getisvisibleon().Split('|');

            _visibleOn.AddRange(visibleon_str);
            if (_visibleOn != null)
            {
                if (prop.ParentPropertyGroup != null)
                {
                    if (prop.ParentPropertyGroup.Value != null)
                    {
                        var prop_int_val = prop.ParentPropertyGroup.InternalValue;

                        // With "1|3", a parent internal value of 3 shows the property and 2 hides
                        // it; matching is exact and case sensitive.
                        return _visibleOn.Any(str => str == prop_int_val.ToString());

                    }
                }
            }
            // A missing parent group or a null parent value hides the property.
            return false;
        }

        protected SolverVisibleOnPropertyControllerBase(IMechanicalExtAPI api, IUserSolver entity, ISimProperty property)
        {
            ExtApi = api;
            Entity = entity;
            _property = property;
        }
    }
}
