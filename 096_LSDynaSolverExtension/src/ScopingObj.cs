/*
 * Two controller classes drive a grouped scoping property. Its "DefineBy" child picks "Geometry
 * Selection", "Named Selection" or "All Bodies", and the "Geo" and "NamedSelection" children under
 * it hold the actual selection. ScopingObj handles the outer group: oninit runs internalonadd
 * once, then pushes the default-scoping, filter and suppressed-body attributes down to the
 * children, while getvalue, setvalue and isvalid map the chosen mode onto the matching child.
 * DefByObj handles "DefineBy": onactivate builds its option list, and onvalidate reacts to a mode
 * change, using the "previous" attribute to carry the old selection into geometry mode. The two
 * classes share DefByObj.allowAllBodies and a set of property attributes.
 */
using System;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Mechanical.User;





namespace LSDynaSolverExtension
{
    /// <summary>
    /// Controller for the outer scoping group; _prop is read only by updateSelection, while the
    /// other methods work on the property passed in.
    /// </summary>
    public class ScopingObj
    {
        private readonly IMechanicalExtAPI api;
        private readonly IUserObject _entity;
        private readonly ISimProperty _prop;


        public ScopingObj(IMechanicalExtAPI api, Melmedex.ACT.Interfaces.UserObject.IUserObject entity, Melmedex.ACT.Interfaces.UserObject.ISimProperty prop)
        {
            this.api = api;
            _entity = entity;
            _prop = prop;
        }


        public IUserObject Entity {
            get {return _entity;}
        }



        /// <summary>
        /// Changes things only when the entity's runtime type name is "MechanicalUserResult",
        /// nothing is selected and the group's filter admits bodies; then DefineBy becomes "All
        /// Bodies" and "previous" records it, so a later switch to geometry starts from all bodies.
        /// </summary>
        public void internalonadd(IUserObject entity, ISimProperty prop)
        {
            ISimPropertyGroup g = prop as ISimPropertyGroup;

            if (g != null)
            {

                ISimProperty p1 = g.Properties["DefineBy"];

                if(entity.GetType().Name == "MechanicalUserResult")
                {

                    ISelectionInfo s = api.SelectionManager.CurrentSelection;

                    
                    
                    // Example: a new user result on a body-filtered scoping with no picked
                    // entities starts as all bodies; with three faces picked, the mode is left
                    // unchanged.
                    if (s.Ids.Count == 0 && ScopingTools.IsInFilter(prop, "body"))
                    {
                        p1.Value = "All Bodies";
                        // The flag makes DefByObj.onactivate include "All Bodies" among the
                        // offered options.
                        DefByObj d = p1.Controller as DefByObj;
                        if(d != null)
                            d.allowAllBodies = true;
                        p1.Attributes["previous"] = "All Bodies";
                    }


                }

            }


            
            
        }



        
        /// <summary>
        /// The first-init guard runs internalonadd when "_is_first_init" is unset, because null
        /// cast to string is not "false"; storing "false" afterwards stops it from running on later
        /// inits.
        /// </summary>
        public void oninit(IUserObject entity, ISimProperty prop)
        {
            if((string)prop.Attributes["_is_first_init"] != "false")
            {
                internalonadd(entity, prop);
                prop.Attributes["_is_first_init"] = "false";
            }

            ISimPropertyGroup g = prop as ISimPropertyGroup;

            if (g != null)
            {


                
                ISimProperty p1 = g.Properties["DefineBy"];

                ISimProperty g1 = g.Properties["DefineBy/Geo"];
               
                ISimProperty g2 = g.Properties["DefineBy/NamedSelection"];


                // Stale flags are removed from DefineBy and both children, so after this step only
                // the outer group carries "default_scoping", which DefByObj.updateAllBodies reads
                // from the parent group.
                p1.Attributes.Remove("default_scoping");
                g1.Attributes.Remove("default_scoping");
                g2.Attributes.Remove("default_scoping");


                // The flag is recomputed on every init rather than kept from an earlier one.
                if (ScopingTools.IsDefaultScoping(entity, prop))
                    prop.Attributes["default_scoping"] = "true";
                else
                    prop.Attributes["default_scoping"] = "false";


                object defs = prop.Attributes["default_scoping"];

               
                // Only in the default case do the children get their own default markers; they are
                // not cleared here when the scoping stops being default.
                if((string)defs == "true")
                {
                    g1.Attributes["default_geometry"] = "true";
                                
                    g2.Attributes["default_component"] = "true";
                }


                // The filter is copied only when the group defines one; otherwise each child keeps
                // whatever filter it already had.
                object selType = prop.Attributes["selection_filter"];

                
                if (selType != null)
                {
                    g1.Attributes["selection_filter"] = selType;
                                
                    g2.Attributes["selection_filter"] = selType;
                }

                // An unset group value falls back to "true"; the value goes only to the Geo child.
                object checkSup = prop.Attributes.GetValue("check_suppressed_bodies", "true");
                g1.Attributes["check_suppressed_bodies"] = checkSup;


                
            }
        }


        /// <summary>
        /// Returns the selection for the current mode: a freshly built all-bodies selection, the
        /// Geo value, or for any other mode the NamedSelection value. It returns null when a
        /// property is not a group or the value is not an ISelectionInfo. Any exception yields a
        /// new empty geometry-entities selection instead.
        /// </summary>
        public ISelectionInfo getvalue(IUserObject entity, ISimProperty prop, object val)
        {


            try
            {

                ISimPropertyGroup g = prop as ISimPropertyGroup;

                if (g != null)
                {

                    ISimProperty p1 = g.Properties["DefineBy"];

                    if((string)p1.Value == "All Bodies")
                        return ScopingTools.AllBodiesSelection(api);

                    ISimPropertyGroup ption = p1 as ISimPropertyGroup;

                    if (ption != null)
                    {
                        // Any mode other than "Geometry Selection" goes to the else branch, so the
                        // named selection is the fallback.
                        if ((string)p1.Value == "Geometry Selection")
                        {
                            ISelectionInfo info = ption.Properties["Geo"].Value as ISelectionInfo;

                            return info;
                        }
                        else
                        {
                            ISelectionInfo info = ption.Properties["NamedSelection"].Value as ISelectionInfo;

                            return info;                    
                        }
                    }

                }

            }
            catch
            {
                return api.SelectionManager.CreateSelectionInfo(SelectionTypeEnum.GeometryEntities);
            }

            return null;
        }

        /// <summary>
        /// The type of val picks the mode: an ISelectionInfo switches to geometry and is stored in
        /// Geo, and an int switches to named selection and is stored in NamedSelection. Null and
        /// other types leave everything unchanged, and the result is always null.
        /// </summary>
        public object setvalue(IUserObject entity, ISimProperty prop, object val)
        {



            if(val == null)
                return null;

            ISimPropertyGroup g = prop as ISimPropertyGroup;

            if (g != null)
            {

                ISimProperty p1 = g.Properties["DefineBy"];



                ISimPropertyGroup ption = p1 as ISimPropertyGroup;

                if (ption != null)
                {
                    if (val is ISelectionInfo)
                    {
                        p1.Value = "Geometry Selection";
                        
                        ISimProperty pclub = ption.Properties["Geo"];
                        pclub.Value = val;
                    }
                    else if (val is int)
                    {
                        p1.Value = "Named Selection";
                        ISimProperty pclub = ption.Properties["NamedSelection"];
                        pclub.Value = val;
                    }
                }


            }

            return null;
        }

        /// <summary>
        /// "All Bodies" is always valid. Other modes delegate to the child controller's isvalidimp
        /// with true as the third argument, and a missing controller or a non-group property gives
        /// false.
        /// </summary>
        public bool isvalid(IUserObject entity, ISimProperty prop)
        {

            ISimPropertyGroup g = prop as ISimPropertyGroup;

            if (g != null)
            {

                
                ISimProperty p1 = g.Properties["DefineBy"];

                if ((string)p1.Value == "All Bodies")
                    return true;


                ISimPropertyGroup ption = p1 as ISimPropertyGroup;

                if (ption != null)
                {
                    if ((string)p1.Value == "Geometry Selection")
                    {
                        ISimProperty pg = ption.Properties["Geo"];
                        
                        
                        GeometryObj b = pg.Controller as GeometryObj;

                        if (b != null)
                            return b.isvalidimp(entity, pg, true);

                        return false;

                    }
                    else
                    {

                        ISimProperty pgg = ption.Properties["NamedSelection"];
                        
                        NamedSelectionObj b = (pgg.Controller as NamedSelectionObj);

                        if(b != null)
                            return b.isvalidimp(entity, pgg, true);

                        return false;
                    }
                }

            }


            return false;
        }



        /// <summary>
        /// Acts only in geometry mode, forwarding to the Geo child's controller; it uses the
        /// property stored at construction, not an argument.
        /// </summary>
        public void updateSelection()
        {
            ISimPropertyGroup g = _prop as ISimPropertyGroup;

            if (g != null)
            {
                ISimProperty p1 = g.Properties["DefineBy"];


                if ((string)p1.Value == "Geometry Selection")
                {
                    ISimPropertyGroup ption = p1 as ISimPropertyGroup;
                    if (ption != null)
                    {
                        ISimProperty pg = ption.Properties["Geo"];

                        GeometryObj b = pg.Controller as GeometryObj;

                        if (b != null)

                            b.updateSelection();
                    }

                }

            }
        }








    }



    /// <summary>
    /// Controller for the "DefineBy" choice. allowAllBodies is internal so ScopingObj.internalonadd
    /// can set it, and it starts false.
    /// </summary>
    public class DefByObj
    {
        private readonly IMechanicalExtAPI api;
        private readonly IUserObject _entity;
        private readonly ISimProperty _prop;



        internal bool allowAllBodies;

        public DefByObj(IMechanicalExtAPI api, Melmedex.ACT.Interfaces.UserObject.IUserObject entity, Melmedex.ACT.Interfaces.UserObject.ISimProperty prop)
        {
            this.api = api;
            _entity = entity;
            _prop = prop;
            allowAllBodies = false;
        }


        public IUserObject Entity
        {
            get { return _entity; }
        }

        public ISimProperty Prop
        {
            get { return _prop; }
        }


        /// <summary>
        /// Matches ScopingObj.oninit, which keeps "default_scoping" only on the outer group.
        /// </summary>
        public void oninit(IUserObject entity, ISimProperty prop)
        {

            prop.Attributes.Remove("default_scoping");
        }

        /// <summary>
        /// Rebuilds the options on each activation. "All Bodies" is appended only when the parent
        /// filter admits bodies and either the flag is set or the internal value is already "All
        /// Bodies", so an existing all-bodies scoping can still show its value.
        /// </summary>
        public void onactivate(IUserObject entity, ISimProperty prop)
        {

            prop.Options.Clear();
            prop.Options.Add("Geometry Selection");
            prop.Options.Add("Named Selection");

            if (ScopingTools.IsInFilter(prop.ParentPropertyGroup, "body"))
            {
                if(allowAllBodies || (string)prop.InternalValue == "All Bodies")
                    prop.Options.Add("All Bodies");
            }
        }


        /// <summary>
        /// Picking named or geometry mode clears allowAllBodies, so on the next activation "All
        /// Bodies" drops out unless it is the current value. Example: going from Named Selection to
        /// Geometry Selection, updateGeometry still sees "previous" as "Named Selection" and copies
        /// those ids.
        /// </summary>
        public void onvalidate(IUserObject entity, ISimProperty prop)
        {
            if((string)prop.Value == "All Bodies")
                updateAllBodies(entity, prop);

            else if ((string)prop.Value == "Named Selection")
            {
                updateNamedSelection(entity, prop);
                this.allowAllBodies = false;
            }

            else if ((string)prop.Value == "Geometry Selection")
            {
                updateGeometry(entity, prop);
                this.allowAllBodies = false;
            }

            // This must come after the update calls; if it ran first, updateGeometry would read
            // the new mode instead of the one being left.
            prop.Attributes["previous"] = prop.Value;
        }

        
        


        /// <summary>
        /// Acts only when the parent group is flagged as default scoping and the entity is a
        /// MechanicalUserLoad; it then calls SetDefaultSelection(null, false) on it.
        /// </summary>
        private void updateAllBodies(IUserObject entity, ISimProperty prop)
        {
            object defs = ((ISimProperty)prop.ParentPropertyGroup).Attributes["default_scoping"];

            if((string)defs == "true")
            {
                MechanicalUserLoad o1 = entity as MechanicalUserLoad;

                if(o1 != null)
                    o1.SetDefaultSelection(null, false);
            }
        }
        

        /// <summary>
        /// Calls update(null) on the controller of the NamedSelection child, if it is a
        /// NamedSelectionObj.
        /// </summary>
        internal void updateNamedSelection(IUserObject entity, ISimProperty prop)
        {
            ISimPropertyGroup g = prop as ISimPropertyGroup;

            if (g != null)
            {

                
                ISimProperty p1 = g.Properties["NamedSelection"];
                

                NamedSelectionObj b = (p1.Controller as NamedSelectionObj);

                if(b != null)
                    b.update(null);
            }


        }

        /// <summary>
        /// Chooses a starting selection S based on the mode being left, then pushes it into Geo
        /// through GeometryObj.internalsetvalue(S, false, true, false).
        /// </summary>
        internal void updateGeometry(IUserObject entity, ISimProperty prop)
        {
            ISelectionInfo S = null;





            ISimPropertyGroup g = prop as ISimPropertyGroup;


            if ((string)prop.Attributes["previous"] == "All Bodies")
                S = ScopingTools.AllBodiesSelection(api);

            else if ((string)prop.Attributes["previous"] == "Named Selection")
            {

                if (g != null)
                {
                    ISimProperty p1 = g.Properties["NamedSelection"];

                    NamedSelectionObj b = (p1.Controller as NamedSelectionObj);

                    if (b != null)
                    {

                        // Unhooks the controller's onchange from the named selection's Changed
                        // event and clears onchangeObj, so edits to that named selection stop
                        // reaching the controller once geometry mode takes over.
                        NamedSelection h = b.onchangeObj as NamedSelection;


                        if (h != null)
                        {
                            h.Changed -= new EventHandler(b.onchange);
                            b.onchangeObj = null;
                        }
                    }

                    

                    
                    // A new selection of the same type is given the named selection's ids, so
                    // geometry mode starts on the same entities; if the value is not an
                    // ISelectionInfo, S stays null.
                    ISelectionInfo sl = p1.Value as ISelectionInfo;


                    if (sl != null)
                    {
                        S = api.SelectionManager.CreateSelectionInfo(sl.SelectionType);

                        S.Ids = sl.Ids;

                    }

                }
                
            }
            else
            {
                

                // Covers a "previous" of "Geometry Selection" and any other value, including
                // unset: the Geo child's current value is reused.
                if (g != null)
                {
                    S = g.Properties["Geo"].Value as ISelectionInfo;
                }

                // When a geometry value is already present it is kept; otherwise a new empty
                // geometry-entities selection is used.
                if (S == null)
                {
                    
                    S = api.SelectionManager.CreateSelectionInfo(SelectionTypeEnum.GeometryEntities);

                }

            }




            // S can still be null at this point when the named-selection child held no selection.
            if (g != null)
            {
                ISimProperty p1 = g.Properties["Geo"];

                GeometryObj g1 = p1.Controller as GeometryObj;

                if(g1 != null)
                    g1.internalsetvalue(S, false, true, false);

            }
        }












    }
}
