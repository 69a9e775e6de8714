/*
 * Keeps a property's geometry or mesh scoping in two forms: fullSelection, the whole selection
 * last applied, and _validSelection, the part stored as the property's internal value. Selections
 * from the UI, from setvalue and from geometry updates pass through setvalueimp. That method
 * applies the optional validity check and splits geometry ids via ScopingTools.GetGeoIds. It also
 * pushes default selections to a load and saves fullSelection in the "_full_selection" attribute
 * so oninit can restore it. onbodysuppressstatechange and onaftergeometryupdate keep the valid ids
 * in step with body suppression and geometry changes, while onduplicate only sets a flag that the
 * next validity check consumes.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Common.Geometry;


namespace LSDynaSolverExtension
{
    public class GeometryObj
    {
        private readonly Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api;

        private readonly IUserObject _entity;
        private readonly ISimProperty _prop;

        /// <summary>
        /// Set by onduplicate and cleared by the next isvalidimp call, which first re-runs update
        /// with notify off.
        /// </summary>
        private bool needUpdate;
        #region Attributes

        /// <summary>
        /// Ids currently stored as the property's internal value; onbodysuppressstatechange adds
        /// and removes ids here directly, while fullSelection stays as it was.
        /// </summary>
        private ISelectionInfo _validSelection;
        /// <summary>
        /// True unless the check_suppressed_bodies attribute is "false"; when false, mesh
        /// selections are shown and validated from InternalValue instead of Value.
        /// </summary>
        private bool checkSuppressedBodies;
        /// <summary>
        /// Last selection passed to setvalueimp, persisted in the "_full_selection" attribute; for
        /// geometry it is the source that ids are restored from when a body is unsuppressed.
        /// </summary>
        private ISelectionInfo fullSelection;

        #endregion

        #region user method
        // Ctor
        public GeometryObj(IMechanicalExtAPI api, IUserObject entity, ISimProperty prop)
        {
            this.api = api;
            this._entity = entity;
            this._prop = prop;
            needUpdate = false;
        }

        #region Virtual Methods - IPropertyHandler

        // IPropertyHandler - onadd

        public void internalonadd(IUserObject entity, ISimProperty prop)
        {

            // defaulting the pid selection here 
            if ((string)(prop.Attributes.GetValue("default_geometry", "false")) == "true")
            {
                // Only when default_geometry is "true": the current global selection becomes the
                // value without id splitting (computeids false), and the global selection is
                // cleared afterwards.
                ISelectionInfo selInfo = api.SelectionManager.CurrentSelection;
                internalsetvalue(selInfo, false);
                api.SelectionManager.ClearSelection();
            }
        }

        // end of oadd

        public void internalsetvalue(ISelectionInfo selection, bool computeids = true, bool update = true, bool checkvalidity = true)
        {
            // A null result means the input was null or failed the validity check; InternalValue
            // and the fields are then left unchanged.
            ISelectionInfo validselection = this.setvalueimp(_entity, _prop, selection, computeids, update, checkvalidity);

            if (validselection != null)
                _prop.InternalValue = validselection;
        }
        // IPropertyHandler - oninit

        public void oninit(IUserObject entity, ISimProperty prop)
        {
            // check if geometry needs default geometry
            if ((String)(prop.Attributes["_is_first_init"]) != "false")
            {
                // A missing value, or any value other than "false", counts as first init, so
                // defaulting runs once and the flag stops it on later inits.
                this.internalonadd(entity, prop);
                prop.Attributes["_is_first_init"] = "false";
            }

            prop.Attributes.Remove("default_scoping");
            ISelectionInfo value1 = prop.InternalValue as ISelectionInfo;
            _validSelection = value1;
            // A full selection saved by an earlier setvalueimp is restored; if none exists,
            // internalsetvalue rebuilds both selections from the internal value with ids computed
            // and validity checked, and a null internal value changes nothing.
            fullSelection = prop.Attributes["_full_selection"] as ISelectionInfo;

            if (fullSelection == null)
            {
                this.internalsetvalue(value1);

            }
            this.checkSuppressedBodies = true;
            if ((String)(prop.Attributes.GetValue("check_suppressed_bodies", "true")) == "false")
            {
                this.checkSuppressedBodies = false;
            }

        }
        // end of oninit

        // IPropertyHandler - onduplicate

        public void onduplicate(IUserObject entity, ISimProperty prop)
        {
            // Only flags the copy; the work is deferred to isvalidimp.
            needUpdate = true;
        }
        // end of onduplicate

        // IPropertyHandler - onactivate

        public void onactivate(IUserObject entity, ISimProperty prop)
        {
            ISelectionInfo gsel = this.api.SelectionManager.CurrentSelection;

            // ensure selection was made
            ISelectionInfo val = prop.Value as ISelectionInfo;
            // The stored value is added to the global selection only when something is already
            // selected and the property holds a selection.
            if (gsel.Ids.Any() && val != null)
                this.api.SelectionManager.AddSelection(val);
        }

        // end of onactivate

        // IPropertyHandler - onapply

        public void onapply(IUserObject entity, ISimProperty prop)
        {
            ISelectionInfo gsel = this.api.SelectionManager.CurrentSelection;
            // The global selection is stored without id splitting and then cleared; parent scoping
            // validation runs afterwards on the new value.
            this.internalsetvalue(gsel, false);
            this.api.SelectionManager.ClearSelection();
            ScopingTools.callScopingOnValidate(prop);
        }
        // end of onapply

        // IPropertyHandler - value2string

        public string value2string(IUserObject entity, ISimProperty prop, object val)
        {
            if (val == null) return "";
            ISelectionInfo si = val as ISelectionInfo;
            if (si == null) return "";

            // For mesh selections the count comes from the property's own value, Value or
            // InternalValue per checkSuppressedBodies, keeping the passed value if that is not a
            // selection.
            if (si.SelectionType == SelectionTypeEnum.MeshNodes)
                si = (checkSuppressedBodies ? prop.Value : prop.InternalValue) as ISelectionInfo ?? si;

            if (si.SelectionType == SelectionTypeEnum.MeshElements)
                si = (checkSuppressedBodies ? prop.Value : prop.InternalValue) as ISelectionInfo ?? si;

            if (!si.Ids.Any()) return "";
            string s = "";


            if (si.SelectionType == SelectionTypeEnum.GeometryEntities)
            {
                // The first id's cell type names the whole selection and the count picks the
                // plural, so three face ids give "3 Faces"; a cell type outside the four listed
                // leaves the noun empty, giving the count and a trailing space.
                var g = api.DataModel.GeoData.GeoEntityById(si.Ids[0]);

                if (si.Ids.Count > 1)
                {
                    if (g.Type == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoBody) s = "Bodies";
                    else if (g.Type == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoFace) s = "Faces";
                    else if (g.Type == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoEdge) s = "Edges";
                    else if (g.Type == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoVertex) s = "Vertices";
                }
                else
                {
                    if (g.Type == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoBody) s = "Body";
                    else if (g.Type == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoFace) s = "Face";
                    else if (g.Type == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoEdge) s = "Edge";
                    else if (g.Type == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoVertex) s = "Vertex";
                }
            }
            // Mesh selections overwrite the noun, so one node id gives "1 Node".
            if (si.SelectionType == SelectionTypeEnum.MeshNodes) s = si.Ids.Count > 1 ? "Nodes" : "Node";
            if (si.SelectionType == SelectionTypeEnum.MeshElements) s = si.Ids.Count > 1 ? "Elements" : "Element";

            return string.Format("{0} {1}", si.Ids.Count, s);
        }

        // end of value2string

        // IPropertyHandler - isvalid

        public bool isvalid(IUserObject entity, ISimProperty prop)
        {
            return isvalidimp(entity, prop);
        }

        // Public to be consumed by parent geo
        public bool isvalidimp(IUserObject entity, ISimProperty prop, bool callFromParent = false)
        {

            if (needUpdate)
            {
                update(null, false);
                needUpdate = false;
            }

            // Hidden properties always pass; a child of a parent scoping defers to the parent
            // unless the parent itself is asking (callFromParent).
            if (prop.Visible == false) { return true; }
            if (ScopingTools.isParentScoping(prop) && !callFromParent)
            {
                return ScopingTools.callScopingIsValid(prop);
            }

            ISelectionInfo value1 = prop.InternalValue as ISelectionInfo;

            if (value1 != null)
            {
                // With checkSuppressedBodies off, mesh selections are validated from
                // InternalValue; every other case validates Value, and a non-selection internal
                // value is invalid.
                if (prop.InternalValue != null && value1.SelectionType == SelectionTypeEnum.MeshNodes && checkSuppressedBodies == false)
                    return ScopingTools.IsSelectionValid(api, prop, value1);
                else if (prop.InternalValue != null && value1.SelectionType == SelectionTypeEnum.MeshElements && checkSuppressedBodies == false)
                    return ScopingTools.IsSelectionValid(api, prop, value1);
                else
                    return ScopingTools.IsSelectionValid(api, prop, prop.Value as ISelectionInfo);
            }
            return false;
            // end of validating
        }
        // end of validate
        #endregion
        #endregion

        #region Virtual Method - IGeoValidationHandler
        public void update(ISelectionInfo selection = null, bool notify = false)
        {
            // Acts only when default_geometry is "true": the selection falls back to Value, then
            // to a new empty geometry selection, and is applied only when the entity is a
            // MechanicalUserLoad.
            if (selection == null) selection = _prop.Value as ISelectionInfo;
            if ((String)(_prop.Attributes.GetValue("default_geometry", "false")) == "true")
            {
                if (selection == null) selection = api.SelectionManager.CreateSelectionInfo(SelectionTypeEnum.GeometryEntities);
                // default geometry selection.
                Melmedex.ACT.Mechanical.User.MechanicalUserLoad load = _entity as Melmedex.ACT.Mechanical.User.MechanicalUserLoad;
                if (load != null) load.SetDefaultSelection(selection, notify);

            }
        }
        #endregion

        #region Virtual Method - IGeoEntityValidationHandler
        public object setvalue(IUserObject entity, ISimProperty prop, object value)
        {
            // Non-selection values give null; setvalueimp runs with all defaults, so ids are
            // split, validity is checked and update is called.
            if (value is ISelectionInfo)
                return this.setvalueimp(entity, prop, value as ISelectionInfo);
            return null;
        }

        public ISelectionInfo setvalueimp(IUserObject entity, ISimProperty prop, ISelectionInfo value, bool computeids = true, bool update = true, bool checkvalidity = true)
        {
            // Null input, or a selection rejected while checkvalidity is set, returns null before
            // any field changes.
            if (value == null) return null;
            // if checkvalidity is true do the validation of that property.

            if ((checkvalidity == true) && !ScopingTools.IsSelectionValid(api, _prop, value))
                return null;

            // get the entity val.
            ISelectionInfo _val = value;
            // Mesh node and element selections are never split into geometry ids.
            if (_val.SelectionType == SelectionTypeEnum.MeshNodes || _val.SelectionType == SelectionTypeEnum.MeshElements)
            { computeids = false; }

            // fullSelection refers to the same object as the input, so the Ids assignment below
            // also changes the caller's selection.
            fullSelection = _val;

            // A new selection of the same type sharing the input's id list; without id computation
            // both selections hold the same ids.
            _validSelection = api.SelectionManager.CreateSelectionInfo(_val.SelectionType);
            _validSelection.Ids = _val.Ids;


            if (computeids)
            {
                // Item1 of GetGeoIds becomes fullSelection's ids and Item2 becomes
                // _validSelection's ids, which the caller stores as the internal value.
                IList<int> validids = ScopingTools.GetGeoIds(api, _val).Item1;
                IList<int> invalidids = ScopingTools.GetGeoIds(api, _val).Item2;

                _validSelection.Ids = invalidids;

                fullSelection.Ids = validids;
            }
            if (update) { this.update(_validSelection); }
            // Saved on every successful call so oninit can restore fullSelection without
            // recomputing ids.
            _prop.Attributes["_full_selection"] = fullSelection;

            return _validSelection;
        }

        public ISelectionInfo getvalue(IUserObject entity, ISimProperty prop, object val)
        {
            // Mesh node and element values come back as a new selection of the same type holding
            // Item2 of GetGeoIds; anything else is returned as is, or as null if it is not a
            // selection.
            ISelectionInfo _val = val as ISelectionInfo;
            //if that geometry is a lower dimensional entity where it becomes a node or element selection, this is where that occurs

            if (_val != null && _val.SelectionType == SelectionTypeEnum.MeshNodes)
            {

                ISelectionInfo returnselection = api.SelectionManager.CreateSelectionInfo(_val.SelectionType);

                IList<int> invalidids = ScopingTools.GetGeoIds(api, _val).Item2;

                returnselection.Ids = invalidids;
                return returnselection;
            }
            else if (_val != null && _val.SelectionType == SelectionTypeEnum.MeshElements)
            {

                ISelectionInfo returnselection = api.SelectionManager.CreateSelectionInfo(_val.SelectionType);

                IList<int> invalidids = ScopingTools.GetGeoIds(api, _val).Item2;

                returnselection.Ids = invalidids;
                return returnselection;
            }
            else
            {
                return _val;
            }
        }
        #endregion

        #region GeometryPart
        public void onbodysuppressstatechange(UInt32 bodyId, bool suppressed)
        {
            // Nothing changes until a selection exists with at least one full id; mesh selections
            // return below.
            if (_validSelection == null) return;
            if (fullSelection == null) return;
            if (fullSelection.Ids.Any() == false) return;

            var geobodywrp = api.DataModel.GeoData.GeoEntityById((int)bodyId) as GeoBodyWrapper;
            IEnumerable<int> fullids = null;

            if (fullSelection.SelectionType == SelectionTypeEnum.GeometryEntities)
            {
                // The full selection's cell type decides which ids of the changed body matter: the
                // body id or its face, edge or vertex ids; if the id is not a GeoBodyWrapper,
                // fullids stays null and nothing changes.
                var cellindex = ScopingTools.GetGeoCellType(api, fullSelection);
                if (geobodywrp != null)
                {
                    if (cellindex == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoBody) fullids = new List<int>(new int[] { geobodywrp.Id });
                    else if (cellindex == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoFace) fullids = new List<int>(geobodywrp.FaceIds);
                    else if (cellindex == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoEdge) fullids = new List<int>(geobodywrp.EdgeIds);
                    else if (cellindex == Melmedex.ACT.Interfaces.Geometry.GeoCellTypeEnum.GeoVertex) fullids = new List<int>(geobodywrp.VertexIds);
                }
                if (fullids != null)
                {
                    fullids = new HashSet<int>(fullids);
                }
            }
            else return;

            IEnumerable<int> ids = null;

            // Example with full {10,11,12}, valid {10,11,12} and body faces {11,12}: on suppress,
            // the overlap {11,12} goes through FilterForSuppressedBodies and whatever it returns
            // is removed, e.g. leaving {10}; on unsuppress, full ids on that body are unioned back
            // in, giving {10,11,12}.
            if (suppressed)
            {
                if (fullids != null)
                {
                    var intersect = _validSelection.Ids.Intersect(fullids);
                    intersect = new HashSet<int>(ScopingTools.FilterForSuppressedBodies(api, intersect));
                    ids = _validSelection.Ids.Except(intersect);
                }
            }
            else
            {
                if (fullids != null)
                {
                    var intersect = fullSelection.Ids.Intersect(fullids);
                    ids = _validSelection.Ids.Union(intersect);
                }
            }

            // The lazy set query is turned into a new list here; fullSelection is not changed.
            if (ids != null) _validSelection.Ids = new List<int>(ids);
        }


        public void onaftergeometryupdate()
        {
            updateSelection();
        }
        #endregion

        #region Other

        // Internal for other parts to use with caution
        // update the geo ids based on the current geometry
        internal void updateSelection()
        {

            // Re-applies the full selection with ids recomputed and update on but the validity
            // check off, so it is stored even if it fails validation after the change; mesh
            // selections use Value instead, and a null source changes nothing.
            ISelectionInfo toSet = fullSelection;
            if (fullSelection != null && fullSelection.SelectionType == SelectionTypeEnum.MeshNodes)
            {
                toSet = _prop.Value as ISelectionInfo;
            }
            else if (fullSelection != null && fullSelection.SelectionType == SelectionTypeEnum.MeshElements)
            {
                toSet = _prop.Value as ISelectionInfo;
            }


            internalsetvalue(toSet, true, true, false);
        }

        #endregion
    }
}
