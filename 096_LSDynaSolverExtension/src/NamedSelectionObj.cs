namespace LSDynaSolverExtension
{
    using Melmedex.ACT.Core.UserObject;
    using Melmedex.ACT.Interfaces.Common;
    using Melmedex.ACT.Interfaces.DataModel;
    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.Mechanical;
    using Melmedex.ACT.Mechanical.User;
    using System;
    using System.Globalization;

    /// <summary>
    /// Object container for Named Selection
    /// </summary>
    public class NamedSelectionObj
    {
        /// <summary>
        /// Id values are stored as decimal text and read back with Convert.ToInt16, so a component
        /// id above 32767 makes the conversion throw.
        /// </summary>
        private readonly IMechanicalExtAPI api;
        private readonly IUserObject _entity;
        private readonly ISimProperty _prop;
        private bool needUpdate;

        internal object onchangeObj;

        /// <summary>
        /// Named Selection constructor
        /// </summary>
        public NamedSelectionObj(IMechanicalExtAPI api, IUserObject entity, ISimProperty prop)
        {
            this.api = api;
            this._entity = entity;
            this._prop = prop;
            this.needUpdate = false;
            this.onchangeObj = null;
        }

        /// <summary>
        /// Init function. Called when feature is created in the tree ie : when it appears for the first time in the tree.
        /// </summary>
        public void oninit(IUserObject entity, ISimProperty prop)
        {
            // Dropping default_scoping on creation keeps the host from scoping the new object to a
            // default geometry selection.
            prop.Attributes.Remove("default_scoping");
        }

        /// <summary>
        /// Duplication function. Called when another instance/multi select mode duplicates a feature.
        /// </summary>
        public void onduplicate(IUserObject entity, ISimProperty prop)
        {
            // A duplicate is not synced at once; the next isvalidimp call runs update and clears
            // this flag.
            needUpdate = true;
        }

        /// <summary>
        /// Is the Component selection valid ie must be in the Mesh container : Mesh or Named selection
        /// </summary>
        public bool isComponentValidById(int id)
        {
            ISelectionInfo selection = api.DataModel.ComponentById(id);
            return isComponentValid(selection);
        }

        /// <summary>
        /// Is the Component selection valid ie must be in the Mesh container : Mesh or Named selection
        /// </summary>
        public bool isComponentValid(ISelectionInfo selection)
        {
            return ScopingTools.IsSelectionValid(api, _prop, selection);
        }

        /// <summary>
        /// Activation function. Called when selected in the GUI
        /// </summary>
        public void onactivate(IUserObject entity, ISimProperty prop)
        {
            // Options are rebuilt on each activation so the dropdown follows components added or
            // removed since the last one.
            prop.Options.Clear();

            // Fills the dropdown list with all components
            var selections = api.DataModel.Components;
            foreach (var selection in selections)
            {
                if (isComponentValid(selection))
                {
                    // Option values are invariant-culture id strings, the form setvalue and
                    // value2string convert back with Convert.ToInt16.
                    prop.Options.Add(selection.Id.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Validation function. Called when OK or Apply is pressed in the GUI
        /// </summary>
        public void onvalidate(IUserObject entity, ISimProperty prop)
        {
            // update runs before the scoping check so the default selection matches the chosen
            // component when validation happens.
            update();
            ScopingTools.callScopingOnValidate(prop);
        }

        /// <summary>
        /// Convert internal value and internal string format to a pair of value and string to display. internal value -> text
        /// </summary>
        public string value2string(IUserObject entity, ISimProperty prop, object val)
        {
            if (val == null)
            {
                return "";
            }

            // A non-string value makes this cast throw instead of falling through to the id
            // lookup.
            if ((string)val == "")
            {
                return "";
            }

            // An id that no longer resolves to a component shows as empty text rather than
            // failing.
            var value = api.DataModel.ComponentById(Convert.ToInt16(val));
            if (value == null)
            {
                return "";
            }

            return value.Name; // Convert a NamedSelection into a text (= name)
        }

        /// <summary>
        /// Get value option
        /// </summary>
        public ISelectionInfo getvalue(IUserObject entity, ISimProperty prop, object val)
        {
            if (val == null)
            {
                return null;
            }

            return api.DataModel.ComponentById(Convert.ToInt16(val));
        }

        /// <summary>
        /// Returns True if all the fields are valid
        /// </summary>
        public bool isvalid(IUserObject entity, ISimProperty prop)
        {
            return isvalidimp(entity, prop);
        }

        /// <summary>
        /// Returns True if all the fields are valid
        /// </summary>
        public bool isvalidimp (IUserObject entity, ISimProperty prop, bool callFromParent = false)
        {
            if (needUpdate)
            {
                update();
                needUpdate = false;
            }

            if (!prop.Visible)
            {
                return true;
            }

            var value = prop.Value;

            // The Changed handler is moved only when the chosen selection differs from the one
            // subscribed before, so one selection never holds two handlers from this object.
            if (value != onchangeObj) // update event change depending of the scoping value
            {
                if (onchangeObj != null) // something to remove
                {
                    var e = onchangeObj as NamedSelection;
                    if (e != null)
                    {
                        e.Changed -= new EventHandler(onchange);
                    }

                    onchangeObj = null;
                }

                if (value != null) // something to add
                {
                    var e = value as NamedSelection;
                    if (e != null)
                    {
                        e.Changed -= new EventHandler(onchange);
                        e.Changed += new EventHandler(onchange);
                    }

                    onchangeObj = value;
                }
            }

            // With a parent scoping the parent decides validity; callFromParent stops the parent's
            // own call from coming back here.
            if (ScopingTools.isParentScoping(prop) && !callFromParent)
            {
                return ScopingTools.callScopingIsValid(prop);
            }

            return isComponentValid(prop.Value as ISelectionInfo);
        }

        /// <summary>
        /// On change function. Called when needed.
        /// </summary>
        public void onchange(object sel, EventArgs e)
        {
            // Only a MechanicalUserLoad owner is told about the change; other owners ignore
            // selection edits.
            var _selection = _entity as MechanicalUserLoad;
            if (_selection != null)
            {
                _selection.NotifyChange();
            }
        }

        /// <summary>
        /// Sets the user object property value from a value set
        /// </summary>
        public object setvalue(IUserObject entity, ISimProperty prop, object val)
        {
            object value = null;

            // Convert the item to id
            try
            {
                // Values that do not convert to a 16-bit id, including numbers out of range, yield
                // null and leave the property unchanged.
                value = Convert.ToInt16(val);
            }
            catch (Exception)
            {
                value = null;
            }

            if (value == null)
            {
                return null;
            }

            if (!isComponentValidById(Convert.ToInt16(value)))
            {
                return null;
            }

            // Remove Changed listener from old selection
            if (prop.Value != null)
            {
                var selection = prop.Value as NamedSelection;
                if (selection != null)
                {
                    selection.Changed -= new EventHandler(onchange);
                }
            }

            // Add Changed listener to new selection
            var newSelection = api.DataModel.ComponentById(Convert.ToInt16(value));
            if (newSelection != null)
            {
                var selection = newSelection as NamedSelection;
                if (selection != null)
                {
                    selection.Changed += new EventHandler(onchange);
                }
            }

            // The new selection is passed in because prop.Value still holds the old value until
            // this method returns.
            update(newSelection);

            return value;
        }

        /// <summary>
        /// Update the scope with a Named Selection if needed
        /// </summary>
        internal void update(ISelectionInfo selection = null)
        {
            var use_default_component = _prop.Attributes["default_component"];
            // Only the exact lowercase string "true" turns on default-selection syncing.
            if (((string)use_default_component) == "true")
            {
                if (selection == null)
                {
                    selection = _prop.Value as ISelectionInfo;
                }

                var userload = _entity as MechanicalUserLoad;
                if (userload != null)
                {
                    userload.SetDefaultSelection(selection, false);
                }
            }
        }
    }
}
