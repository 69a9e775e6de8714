/*
 * Collects per-element section data and boundary-condition objects from the Mechanical model into
 * fields of the LS-DYNA model so that later steps can process them. Shell elements get thicknesses
 * from external thickness objects and from uniform or composite shell sections, keyed by element
 * id. Imported ACP models map shell and solid elements to composite section records. Solid
 * elements are moved into thick-shell or homogeneous LS-DYNA parts, which are created on demand
 * and cached by Workbench part id. Loads and supports are appended to one list per kind, mostly
 * skipping suppressed ones. Small helpers convert units, query body idealization, look up
 * materials, run script commands and log messages through the Mechanical application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Units;
using Microsoft.Scripting;

using Melmedex.ACT.Common;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Analysis;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Mechanical;

using System.ComponentModel;


using Melmedex.ACT.Interfaces.UserObject;

using Melmedex.ACT.Automation.Mechanical;

using CoordinateSystem = Melmedex.ACT.Common.CoordinateSystem;
using Melmedex.EngineeringData.Material;
using System.Collections;


namespace LSDynaSolverExtension
{  
    public partial class WBLSDynaModel
    {

        /// <summary>
        /// Builds ShellPartElement entries with per-node thicknesses from each external thickness
        /// object and stores them in _elementsThicknessShell, keyed by element id. Only elements
        /// present in _elementsShell are considered; any other mesh element is skipped.
        /// </summary>
        private void StoreExternalThicknesses()
        {
            if (Access != null)
            {
                var externalThicknesses = Access.ExternalThicknesses;

                // Index of the shell elements by id; ToDictionary throws if two entries share an
                // id, so ids in _elementsShell must be unique.
                Dictionary<int, PartElement> partByElementId = _elementsShell.ToDictionary(o => o.Id);

                foreach (IExternalThickness externalThickness in externalThicknesses)
                {
                    // The variable data is read even for suppressed objects; only its first entry
                    // is used below, as a map from node id to thickness.
                    var tdata = externalThickness.GetVariableData();

                    HashSet<int> meshElementIds = new HashSet<int>();
                    // A suppressed object leaves the set empty, so it contributes no elements.
                    if (!externalThickness.Suppressed)
                    {
                        var selectedGeo = externalThickness.GeometrySelection.Ids;

                        foreach (var id in selectedGeo)
                        {
                            // The set merges regions that share elements, so each element is
                            // handled once per object.
                            meshElementIds.UnionWith(_analysis.MeshData.MeshRegionById(id).ElementIds);
                        }
                    }

                    foreach (int element in meshElementIds)
                    {
                        if (!partByElementId.ContainsKey(element))
                        {
                            continue;
                        }
                        PartElement pe = partByElementId[element];
                        if (pe != null)
                        {
                            // Corner node ids of the element; a three-node element gets 0 in the
                            // fourth slot, e.g. nodes 5, 8, 9 give {5, 8, 9, 0}.
                            int[] ids = new int[] { pe.NodeIds[0], pe.NodeIds[1], pe.NodeIds[2], pe.NodeIds.Count > 3 ? pe.NodeIds[3] : 0 };


                            // A node with no value in the data gets a thickness of 0 mm, e.g. if
                            // only nodes 5 and 8 have values, t3 and t4 become 0 mm.
                            Quantity t1 = tdata.First().Value.ContainsKey(ids[0]) ? tdata.First().Value[ids[0]] : new Quantity(0.0, "mm");
                            Quantity t2 = tdata.First().Value.ContainsKey(ids[1]) ? tdata.First().Value[ids[1]] : new Quantity(0.0, "mm");
                            Quantity t3 = tdata.First().Value.ContainsKey(ids[2]) ? tdata.First().Value[ids[2]] : new Quantity(0.0, "mm");
                            Quantity t4 = tdata.First().Value.ContainsKey(ids[3]) ? tdata.First().Value[ids[3]] : new Quantity(0.0, "mm");

                            ShellPartElement el = new ShellPartElement(pe, t1, t2, t3, t4);

                            // The first writer wins: an element already given a thickness by an
                            // earlier external thickness object keeps that thickness.
                            if (!_elementsThicknessShell.ContainsKey(element))
                            {
                                _elementsThicknessShell.Add(element, el);
                            }

                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// Assigns each unsuppressed shell section to its shell elements. Uniform sections add
        /// ShellPartElement entries to _elementsThicknessShell, and composite sections build one
        /// element map per section, stored in _elementsCompositeShell.
        /// </summary>
        private void StoreThicknesses()
        {
            if (Access != null)
            {
                var thicknesses = Access.Thicknesses;
                // Counts unsuppressed sections of every type, so uniform sections also consume
                // numbers; e.g. sections ordered suppressed, uniform, composite give the composite
                // the key 2.
                int currentShellSectionId = 0;
                Dictionary<int, PartElement> partByElementId = _elementsShell.ToDictionary(o => o.Id);                

                foreach (IShellSection obj in thicknesses)
                {
                    if (!obj.Suppressed)
                    {
                        var selectedGeo = obj.GeometrySelection.Ids;
                        HashSet<int> meshElementIds = new HashSet<int>();
                        currentShellSectionId++;
                        // A fresh map per section; Add below never sees a repeated element within
                        // one section, because the ids come from a set.
                        Dictionary<long, CompositeShellPartElement> shellCompositeElements = new Dictionary<long, CompositeShellPartElement>();
                        foreach (var id in selectedGeo)
                        {
                            meshElementIds.UnionWith(_analysis.MeshData.MeshRegionById(id).ElementIds);                          
                        }

                        foreach (int element in meshElementIds)
                        {
                            if (!partByElementId.ContainsKey(element))
                            {
                                continue;
                            }
                                
                            PartElement pe = partByElementId[element];

                            if (pe != null)
                            {
                                // Sections of any other type add nothing for their elements.
                                if (obj.SectionType == ShellSectionTypeEnum.Uniform)
                                {
                                    ShellPartElement el = new ShellPartElement(pe, obj);
                                    // Only the first thickness assigned to an element is kept, e.g.
                                    // an external thickness stored earlier or an earlier uniform
                                    // section on the same element.
                                    if (!_elementsThicknessShell.ContainsKey(element))
                                    {
                                        _elementsThicknessShell.Add(element, el);
                                    }
                                }

                                if (obj.SectionType == ShellSectionTypeEnum.Composite)
                                {
                                    ICompositeSection compositeobj = obj as ICompositeSection;
                                    CompositeShellPartElement cel = new CompositeShellPartElement(pe, compositeobj);
                                    shellCompositeElements.Add(element, cel);
                                }
                            }
                        }
                        // A composite section is stored under its counter value even when none of
                        // its elements matched, leaving an empty map. That empty map still makes
                        // ContainsShellComposites return true.
                        if (obj.SectionType == ShellSectionTypeEnum.Composite)
                        {
                            _elementsCompositeShell[currentShellSectionId] = shellCompositeElements;                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps each element of every unsuppressed imported ACP shell model to an
        /// AcpCompositePartElement that holds its section data and its coordinate system. The
        /// result then replaces _acpCompositeElements. If GetAcpModels returns null, the field is
        /// left unchanged.
        /// </summary>
        private void StoreAcpModels()
        {
            if (Access != null)
            {
                List<IAcpImportedModel> acpModels = Access.GetAcpModels();
                if (acpModels != null)
                {
                    Dictionary<long, AcpCompositePartElement> acpCompositeElements = new Dictionary<long, AcpCompositePartElement>();

                    Dictionary<int, PartElement> partByElementId = _elementsShell.ToDictionary(o => o.Id);
                    foreach (IAcpImportedModel acpModel in acpModels)
                    {
                        if (acpModel.Suppressed)
                            continue;

                        foreach (MechanicalTools.MechanicalTools.IAcpCompositeSection sectionData in acpModel.Sections)
                        {
                            var elements = sectionData.Elements;
                            foreach (var element in elements)
                            {       
                                var coordinateSystemId = sectionData.CoordinateSystemIdByElementId(element);
                                // The coordinate system is looked up for every listed element,
                                // before checking whether the element is a known shell element.
                                var coordinateSystem = acpModel.CoordinateSystems.Find(o => o.Id == coordinateSystemId);
                                // Elements that are not among the shell elements are skipped.
                                if (partByElementId.ContainsKey(element))
                                {
                                    PartElement pe = partByElementId[element];
                                    if (pe != null)
                                    {
                                        AcpCompositePartElement acpCompositeElement = new AcpCompositePartElement(pe, sectionData, coordinateSystem);
                                        // An element id must appear only once across all
                                        // unsuppressed models and sections, since Dictionary.Add
                                        // throws on a repeated key.
                                        acpCompositeElements.Add(element, acpCompositeElement);
                                    }
                                }
                            }
                        }
                    }
                    // The field is assigned only after all models have been read, so an exception
                    // thrown above leaves the previous value in place.
                    _acpCompositeElements = acpCompositeElements;
                }
            }
        }

        /// <summary>
        /// True when any of the three composite collections holds at least one entry.
        /// </summary>
        private bool ContainsShellComposites()
        {
            if (this._acpCompositeElements.Any() || this._acpSolidCompositeElements.Any() || this._elementsCompositeShell.Any())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles imported ACP solid models against the solid elements. Composite sections move
        /// each element into a thick-shell LS-DYNA part and record an AcpCompositePartElement.
        /// Volume sections move each element into a homogeneous part that carries the section's
        /// material. The results replace _acpSolidCompositeElements and _acpwedgeelements; with a
        /// null model list, both stay unchanged.
        /// </summary>
        private void StoreAcpSolidModels()
        {
            if (Access != null)
            {
                List<IAcpImportedModel> acpSolidModels = Access.GetAcpSolidModels();
                if (acpSolidModels != null)
                {
                    Dictionary<long, AcpCompositePartElement> acpSolidCompositeElements = new Dictionary<long, AcpCompositePartElement>();
                    Dictionary<long, PartElement> wedgeparts = new Dictionary<long, PartElement>();

                    Dictionary<int, PartElement> partByElementId = _elementsSolid.ToDictionary(o => o.Id);
                    foreach (IAcpImportedModel acpSolidModel in acpSolidModels)
                    {
                        if (acpSolidModel.Suppressed)
                            continue;

                        foreach (MechanicalTools.MechanicalTools.IAcpCompositeSection sectionData in acpSolidModel.Sections)
                        {
                            // Section types other than composite and volume are ignored.
                            if (sectionData.SectionType == ShellSectionTypeEnum.Composite)
                            {
                                var elements = sectionData.Elements;
                                foreach (var element in elements)
                                {
                                    var coordinateSystemId = sectionData.CoordinateSystemIdByElementId(element);
                                    var coordinateSystem = acpSolidModel.CoordinateSystems.Find(o => o.Id == coordinateSystemId);
                                    if (partByElementId.ContainsKey(element))
                                    {
                                        PartElement pe = partByElementId[element];
                                        if (pe != null)
                                        {
                                            long wbpartId = pe.PartId;
                                            LSDynaThickShellPart lspart = null;
                                            // Elements whose Workbench part is not in _parts are
                                            // skipped without being recorded.
                                            var ansyspart = _parts.Find(o => o.ID == wbpartId);
                                            if (ansyspart != null)
                                            {
                                                IGeoBody body = ansyspart.Body;

                                                // One thick-shell part per Workbench part id,
                                                // created on first use and reused for later elements
                                                // and sections of that part. _thickshellparts is not
                                                // cleared here, so parts left by an earlier call are
                                                // reused as well.
                                                if (_thickshellparts.ContainsKey(wbpartId))
                                                {
                                                    lspart = _thickshellparts[wbpartId];
                                                }
                                                else
                                                {
                                                    lspart = CreateThickShellPart(body);
                                                    _thickshellparts[wbpartId] = lspart;
                                                }
                                                // The element is reassigned to the LS-DYNA part
                                                // before the composite record is built from it and
                                                // registered with that part.
                                                pe.ChangePart(lspart);

                                                AcpCompositePartElement acpSolidCompositeElement = new AcpCompositePartElement(pe, sectionData, coordinateSystem);
                                                // As in the shell case, an element id repeated
                                                // across sections makes Add throw.
                                                acpSolidCompositeElements.Add(element, acpSolidCompositeElement);
                                                lspart.RegisterElement(acpSolidCompositeElement);
                                            }
                                        }
                                    }
                                }                              
                            }

                            if (sectionData.SectionType == ShellSectionTypeEnum.Volume)
                            {
                                // The material applies only when a new homogeneous part is
                                // created. A part that is already cached keeps its own material;
                                // e.g. if two volume sections with different materials fall on one
                                // body, both use the first section's material.
                                string material = sectionData.MaterialDataTransferID;
                                var elements = sectionData.Elements;
                                foreach (var element in elements)
                                {
                                    if (partByElementId.ContainsKey(element))
                                    {
                                        PartElement pe = partByElementId[element];
                                        if (pe != null)
                                        {
                                            long wbpartId = pe.PartId;
                                            LSDynaHomeogenousPart lspart = null;
                                            var ansyspart = _parts.Find(o => o.ID == wbpartId);
                                            if (ansyspart != null)
                                            {
                                                IGeoBody body = ansyspart.Body;

                                                if (_homogenousparts.ContainsKey(wbpartId))
                                                {
                                                    lspart = _homogenousparts[wbpartId];
                                                }
                                                else
                                                {
                                                    lspart = CreateHomogenousPart(body, material);
                                                    _homogenousparts[wbpartId] = lspart;
                                                }
                                                pe.ChangePart(lspart);
                                                
                                                // Volume elements are collected in their own map,
                                                // which replaces _acpwedgeelements at the end.
                                                wedgeparts.Add(element, pe);
                                                
                                                lspart.RegisterElement(pe);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    _acpSolidCompositeElements = acpSolidCompositeElements;
                    _acpwedgeelements = wedgeparts;
                }
            }
        }

        /// <summary>
        /// Draws a new LS-DYNA part id on each call, so keeping one part per body depends on the
        /// callers caching the result.
        /// </summary>
        LSDynaThickShellPart CreateThickShellPart(IGeoBody body)
        {            
            int id = GetNewLsDynaPartId();
            LSDynaThickShellPart part = new LSDynaThickShellPart(body, id);
            return part;
        }

        /// <summary>
        /// Works like CreateThickShellPart, but builds a homogeneous part that carries the material
        /// transfer id.
        /// </summary>
        LSDynaHomeogenousPart CreateHomogenousPart(IGeoBody body, string materialId)
        {
            int partId = GetNewLsDynaPartId();
            LSDynaHomeogenousPart part = new LSDynaHomeogenousPart(body, partId, materialId);
            return part;
        }

        private string GetLengthUnitForUnitSystem()
        {
            return UnitsManager.GetQuantityUnitForUnitSystem(UnitSystem, "Length");
        }

        private string GetCurrentConsistentUnitFromQuantityName(string quantityName)
        {
            return _analysis.CurrentConsistentUnitFromQuantityName(quantityName);
        }

        /// <summary>
        /// Returns an empty string when the parent of the analysis is not a mechanical data model.
        /// </summary>
        private string GetCurrentUnitFromQuantityName(string quantityName)
        {
            IMechanicalDataModel mecDataModel = _analysis.Parent as IMechanicalDataModel;
            if (mecDataModel != null)
            {
                return mecDataModel.CurrentUnitFromQuantityName(quantityName);
            }
            return "";
        }

        /// <summary>
        /// Converts a value into UnitSystem for the named quantity, handling a few quantities
        /// locally before delegating to UnitsManager.
        /// </summary>
        private double ConvertToUnitSystem(double value, string fromUnit, string quantity)
        {
            // Dimensionless and temperature values are returned unchanged, whatever fromUnit says.
            if (quantity == "Dimensionless")
            {
                return value;
            }
            else if (quantity == "Temperature")
            {

                return value;
            }
            else if (quantity == "Angle")
            {
                // Degrees become radians through multiplication by pi/180, e.g. 180 gives about
                // 3.14159. Radians pass through unchanged, and any other angle unit falls through
                // to UnitsManager.
                if (fromUnit == "degree")
                {
                    return (0.017453292519943295) * value;
                }
                else if (fromUnit == "rad")
                {
                    return value;
                }
            }
            return UnitsManager.ConvertToUnitSystem(value, fromUnit, UnitSystem, quantity);
        }

        /// <summary>
        /// Reads the stiffness behavior from the body's model idealization; Access must be set,
        /// since it is used without a check.
        /// </summary>
        private StiffnessTypeEnum GetStiffnessBehavior(IGeoBody body)
        {
            // Get model idealization of this body
            IModelIdealization currentModel = Access.ModelIdealizationByBody(body);

            return currentModel.StiffnessBehavior;
        }

        /// <summary>
        /// Same lookup as GetStiffnessBehavior, returning the reference frame instead.
        /// </summary>
        private ReferenceFrameEnum GetReferenceFrame(IGeoBody body)
        {
            // Get model idealization of this body
            IModelIdealization currentModel = Access.ModelIdealizationByBody(body);

            return currentModel.ReferenceFrame;
        }

        /// <summary>
        /// Same idealization lookup, returning the 2D behavior type.
        /// </summary>
        private Behavior2DTypeEnum Get2DBehavior(IGeoBody body)
        {
            // Get model idealization of this body
            IModelIdealization currentModel = Access.ModelIdealizationByBody(body);

            return currentModel.Model2DType;
        }

        /// <summary>
        /// Reads the analysis Temperature property and passes it through ConvertToUnitSystem.
        /// Because that method returns temperatures unchanged, a property value of 22 yields 22.
        /// </summary>
        private double GetEnvironmentTemperature()
        {
            double temperatureInEDS = Convert.ToDouble(_analysis.PropertyValue("Temperature"));

            string quantityName = GetCurrentConsistentUnitFromQuantityName("Temperature");

            double temperatureInUnitSystem = ConvertToUnitSystem(temperatureInEDS, quantityName, "Temperature");

            return temperatureInUnitSystem;
        }

        #region SPCs

        // fixed boundaries
        // Here we simply store the boundary, we do the processing in a later step
        private void AddLoadDisplacementFixedSupport(IBoundaryLoadDataObject simObject)
        {

            // Store them 
            if (!simObject.Suppressed)
                _boundarySpcs.Add(simObject);
        }

        /// <summary>
        /// Applies the stored fixed supports to rigid bodies, so it must run after the supports
        /// have been collected by AddLoadDisplacementFixedSupport.
        /// </summary>
        void ProcessBoundarySpcForRigidBodies()
        {
            foreach (IBoundaryLoadDataObject spc in _boundarySpcs)
            {
                ProcessBoundarySpcForRigidBody(spc);
            }
        }

        void ProcessBoundarySpcForRigidBody(IBoundaryLoadDataObject simObject)
        {
            GeoCellTypeEnum geoType = simObject.GeometryType;
            // Supports on any other geometry type are ignored here.
            if (geoType == GeoCellTypeEnum.GeoBody) // only useful for rigid bodies 
            {
                ISelectionInfo selection = GetComponent(simObject);
                foreach (var id in selection.Ids)
                {
                    // Each selected body id fixes its LS-DYNA part.
                    GetLsdynaPartByWbId(id).FixPart();
                }

            }
        }

        // imposed displacements
        // checks whether all elements of the selected mesh regions are solid elements
        private bool IsOnSolidMesh(ISingleScopedDataObject obj)
        {
            // Returns true only if every element of every selected region is solid, and an empty
            // selection returns true.
            ISelectionInfo component = obj.GeometrySelection;
            IList<int> selectedMeshIDs = component.Ids;

            bool result = true;
            foreach (int id in selectedMeshIDs)
            {
                List<int> meshelements = _analysis.MeshData.MeshRegionById(id).ElementIds.ToList();

                // True when the region holds at least one element that IsSolidElement rejects,
                // which ends the loop with false; e.g. one such element among many solids gives
                // false.
                bool issolid = (meshelements.Exists(o => !ElementExtension.IsSolidElement(_analysis.MeshData.ElementById(o))));                
                if (issolid)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        private void AddLoadDisplacement(IBoundaryLoadDataObject simObject)
        {
            // Only unsuppressed objects are stored, and their processing happens later.
            if (!simObject.Suppressed)
                _boundaryPrescribedDisplacements.Add(simObject);
        }

        #endregion

        #region Velocity

        // Function to add a velocity condition
        private void AddLoadVelocityFixedSupport(IBoundaryLoadDataObject simObject)
        {
            // Velocities go into the same list as prescribed displacements, so both are handled
            // together wherever that list is read.
            if (!simObject.Suppressed)
                _boundaryPrescribedDisplacements.Add(simObject);
        }

        #endregion
        #region Remote Displacement

        private void AddRemoteDisplacement(IBoundaryLoadDataObject simObject)
        {
            if (!simObject.Suppressed)
                _remoteDisplacements.Add(simObject);
        }

        #endregion

        /// <summary>
        /// Like the neighbouring Add methods, keeps only unsuppressed objects and appends them, in
        /// call order, to one collection per load kind.
        /// </summary>
        private void AddAcceleration(IBoundaryLoadDataObject simObject)
        {
            if (!simObject.Suppressed)
                _accelerations.Add(simObject);
        }

        private void AddRotation(IBoundaryLoadDataObject simObject)
        {
            if (!simObject.Suppressed)
                _rotations.Add(simObject);
        }

        private void AddPressure(IBoundaryLoadDataObject simObject)
        {
            if (!simObject.Suppressed)
                _pressures.Add(simObject);
        }

        private void AddForce(IBoundaryLoadDataObject simObject)
        {
            if (!simObject.Suppressed)
                _forces.Add(simObject);
        }

        private void AddDetonation(IBoundaryLoadDataObject simObject)
        {
            if (!simObject.Suppressed)
                _detonations.Add(simObject);
        }

        private void AddLinePressure(IBoundaryLoadDataObject simObject)
        {
            if (!simObject.Suppressed)
                _linePressures.Add(simObject);
        }

        private void AddRemoteForce(IBoundaryLoadDataObject simObject)
        {
            if (!simObject.Suppressed)
                _remoteForces.Add(simObject);
        }

        private void AddMoment(IBoundaryLoadDataObject simObject)
        {
            if (!simObject.Suppressed)
                _moments.Add(simObject);
        }

        /// <summary>
        /// Couplings are filtered by Active() rather than by Suppressed.
        /// </summary>
        private void AddCoupling(IDataObject simObject)
        {
            if (simObject.Active())
                _couplings.Add(simObject);
        }

        /// <summary>
        /// Simple supports, transmitting boundaries and hydrostatic pressures are all stored
        /// without any suppression or activity check.
        /// </summary>
        private void AddSimpleSupport(IBoundaryLoadDataObject boundary)
        {
            _simpleSupports.Add(boundary);
        }

        private void AddTransmitBoundaryCondition(IBoundaryLoadDataObject boundary)
        {
            _boundarynonreflectings.Add(boundary);
        }

        private void AddHydrostaticPressure(IBoundaryLoadDataObject boundary)
        {            
            _hydrostaticPressures.Add(boundary);
        }

        #region is Thermal
        /// <summary>
        /// Evaluated anew on each access. It is true if any load name matches Temperature,
        /// Convection, Heat Flux or Radiation exactly, or if GetControlSolutionValue2 returns a
        /// positive value.
        /// </summary>
        protected bool IsThermalModel
        {
            get
            {
                IEnumerable<IUserLoad> thermalLoads = _analysis.LoadObjects.Where(load => load.Name == "Temperature" || load.Name == "Convection" || load.Name == "Heat Flux" || load.Name == "Radiation");

                if (thermalLoads.Any())
                {
                    return true;
                }

                if (GetControlSolutionValue2() > 0)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion

        #region is Transient Thermal
        private bool IsTransientThermalModel
        {
            get
            {
                // Short-circuits, so the analysis type is checked only for thermal models.
                return IsThermalModel && IsTransientThermalAnalysisType();
            }
        }
        #endregion


        protected bool IsSurfacicModel
        {
            get;
            set;
        }

        /// <summary>
        /// Runs a command through the jscript engine of the Mechanical application, reached from
        /// the solver's extension. If any cast or lookup along that chain yields null, nothing runs
        /// and no error is reported.
        /// </summary>
        static void ExecuteJscriptCommand(IUserSolver solver, string cmd)
        {
            Extension ext = solver.Extension as Extension;

            if (ext != null)
            {
                MechanicalExtensionAPI main = ext.ExtensionAPI as MechanicalExtensionAPI;
                
                if (main != null)
                {
                    MechanicalApplication mexapp = main.Application as MechanicalApplication;
                    
                    Dictionary<string, object> outputs = new Dictionary<string, object>();
                    if (mexapp != null)
                    {
                        // Get the ACT script engine for Double click functions
                        JScriptEngine engine = mexapp.ScriptByName("jscript") as JScriptEngine;
                        
                        if (engine != null)
                            engine.ExecuteCommand(cmd, null, outputs);
                    }
                }


            }
        }


        /// <summary>
        /// Follows the same chain as the solver overload, starting from the load's extension.
        /// </summary>
        static void ExecuteJscriptCommand(IUserLoad load, string cmd)
        {
            Extension ext = load.Extension as Extension;

            if (ext != null)
            {
                MechanicalExtensionAPI main = ext.ExtensionAPI as MechanicalExtensionAPI;
                if (main != null)
                {
                    // Get the ACT script engine for Double click functions
                    MechanicalApplication mexapp = main.Application as MechanicalApplication;
                    Dictionary<string, object> outputs = new Dictionary<string, object>();
                    if (mexapp != null)
                    {
                        JScriptEngine engine = mexapp.ScriptByName("jscript") as JScriptEngine;
                    
                        if (engine != null)
                            engine.ExecuteCommand(cmd, null, outputs);
                    }
                }
                
            }
        }
        #region Material

        /// <summary>
        /// Finds a material by its source name first and, failing that, by its display name; the
        /// first match wins, and null is returned when neither matches. The list is built once, so
        /// both searches see the same materials.
        /// </summary>
        private Melmedex.EngineeringData.Material.IMaterial MaterialByName(string name)
        {
            var mats = Access.Materials.ToList();
            IMaterial mat = mats.OfType<IMaterial>().FirstOrDefault(edaMat => edaMat.NameInSource == name);
            if (mat == null)
                mat = mats.OfType<IMaterial>().FirstOrDefault(edaMat => edaMat.DisplayName == name);
            return mat;
        }
        #endregion
        /// <summary>
        /// Joins the name and the id with a NUL character, e.g. name Bolt and id 42 give Bolt, then
        /// NUL, then 42; GetIdFromDecoratedName reverses this.
        /// </summary>
        public static string DecorateName(IDataObject obj)
        {
            return obj.Name + '\0' + obj.Id;
        }

        public static int GetIdFromDecoratedName(string name)
        {
            // Splits at the first NUL, so the text after it must be an integer or Convert.ToInt32
            // throws; a name without any NUL returns -1.
            int sep = name.IndexOf('\0');
            if (sep != -1)
                return Convert.ToInt32(name.Remove(0, sep + 1));
            else
                return -1;
        }

        /// <summary>
        /// Logs an error through the Mechanical application reached from the extension of Solver,
        /// doing nothing if a step of that chain is missing.
        /// </summary>
        protected void WriteMechanicalErrorMessage(string errorMessage)
        {
            Extension ext = Solver.Extension as Extension;

            if (ext != null)
            {
                IMechanicalExtAPI main = ext.ExtensionAPI as MechanicalExtensionAPI;
                if (main != null)
                {
                    MechanicalApplication mexapp = main.Application as MechanicalApplication;
                    if (mexapp != null)
                    {
                        mexapp.LogError(errorMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Variant for callers that already hold the extension API; it logs only when the
        /// application is a MechanicalApplication.
        /// </summary>
        protected static void WriteMechanicalErrorMessage(string errorMessage, IMechanicalExtAPI main)
        {
            MechanicalApplication mexapp = main.Application as MechanicalApplication;
            if (mexapp != null)
            {
                mexapp.LogError(errorMessage);
            }
        }

        /// <summary>
        /// Logs a warning through the analysis solver, silently doing nothing when the solver or
        /// any cast along the way is null.
        /// </summary>
        private static void WriteMechanicalWarningMessage(string warningMessage, IAnalysis analysis)
        {
            IUserSolver solver = analysis.Solver;
            if (solver != null)
            {
                Extension ext = solver.Extension as Extension;

                if (ext != null)
                {
                    IMechanicalExtAPI main = ext.ExtensionAPI as MechanicalExtensionAPI;
                    if (main != null)
                    {
                        MechanicalApplication mexapp = main.Application as MechanicalApplication;
                        if (mexapp != null)
                        {
                            mexapp.LogWarning(warningMessage);
                        }
                    }
                }
            }
        }

    }

}
