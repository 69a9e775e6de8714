/*
 * Decides whether a load property is visible from the value of its parent group. A subclass gives
 * a '|' separated list from getisvisibleon. isvisible returns true only when the parent's internal
 * value, turned into a string, equals one of the entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;

namespace LSDynaSolverExtension
{
    public abstract class VisibleOnPropertyControllerBase
    {
        protected readonly IMechanicalExtAPI ExtApi;
        protected readonly IUserLoad Entity;
        private ISimProperty _property;
        public abstract string getisvisibleon();
        private List<string> _visibleOn = new List<string>();
        public bool isvisible(IUserObject entity, ISimProperty prop)
        {
            _visibleOn.Clear();

            // Split keeps empty entries, so a list such as "a||b" also matches an internal value
            // whose string form is empty.
            string[] visibleon_str = getisvisibleon().Split('|');

            _visibleOn.AddRange(visibleon_str);
            if (_visibleOn != null)
            {
                if (prop.ParentPropertyGroup != null)
                {
                    if (prop.ParentPropertyGroup.Value != null)
                    {
                        var prop_int_val = prop.ParentPropertyGroup.InternalValue;

                        // Matching is exact and case sensitive: with "2|4", a value of 4 shows the
                        // property and 3 hides it.
                        return _visibleOn.Any(str => str == prop_int_val.ToString());

                    }
                }
            }
            // A missing parent group or a null parent value hides the property.
            return false;
        }

        protected VisibleOnPropertyControllerBase(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property)
        {
            ExtApi = api;
            Entity = entity;
            _property = property;
        }
    }
}
