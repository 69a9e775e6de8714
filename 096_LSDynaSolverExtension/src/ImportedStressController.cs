/*
 * Writes solver input that imports stresses from an earlier explicit result into the bodies chosen
 * in the "Source" property. getcommands defines an element component named "RImport" as a CMBLOCK
 * over the meshes of those bodies, and adds keyopt commands for bodies meshed wholly with
 * SOLID185. getsolvecommandsimp copies the source's intermediate result file into the analysis
 * working directory under the subclass's ResultFile name, then writes an RIMPORT command; one
 * overload limits it to the component, so getcommands output must come first. onshow and onhide
 * share a list of removal actions, so geometry drawn for the selected bodies can later be taken
 * off the scene. Two subclasses differ only in the result file name, and two small controllers
 * supply the Yes/No options and visibility for stabilization.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using MechanicalTools;
using System.IO;
using System.Text;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Interfaces.Post;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Subclasses supply ResultFile, the name and extension under which the copied result is stored
    /// and which RIMPORT is told to read.
    /// </summary>
    public abstract class ImportedStressController
    {
        protected internal abstract string ResultFile { get; }

        private Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI _extApi;
        private Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserObject _entity;

        /// <summary>
        /// Shared name: getcommands defines the component under it and the first
        /// getsolvecommandsimp overload selects elements by it.
        /// </summary>
        string _componentName = "RImport";

        /// <summary>
        /// Removal callbacks are registered by onshow and run by onhide; they belong to this
        /// instance, so onhide removes only what this instance drew.
        /// </summary>
        private List<Action> _shownRemovals = new List<Action>();
        protected ImportedStressController(IMechanicalExtAPI api, IMechanicalUserObject entity)
        {
            _extApi = api;
            _entity = entity;
        }

        /// <summary>
        /// The as-cast yields null when load is not an IMechanicalUserLoad, and reading Analysis
        /// then throws a NullReferenceException.
        /// </summary>
        public void onadd(IUserObject load)
        {
            IAnalysis Analysis = (load as IMechanicalUserLoad).Analysis;
        }



        /// <summary>
        /// Only the comment line is written unless the "Source" property's controller is a
        /// SelectSource; body ids are cast from uint to int for the mesh lookup.
        /// </summary>
        public void getcommands(IUserLoad load, ISolverData solverData, StringWriter writer)
        {
            writer.WriteLine("/COM, Convert Full Integration Brick Elements to Reduced Integration Elements");
            
            // The component block is built in a StringBuilder and written in one piece, before the
            // keyopt lines that follow it.
            StringBuilder sb = new StringBuilder();
            var prop = _entity.Properties.GetByName("Source");

            if (prop.Controller is SelectSource selSource)
            {
                List<uint> bodyIds = selSource.GetBodiesIds();
                List<int> body_ids = bodyIds.Select(source => (int)source).ToList();
                // fromGeoIds true means the ids are body ids, each expanded into the element ids
                // of its mesh region.
                createElementComponent(body_ids, this._componentName, _entity.Analysis.MeshData, sb, true);
                writer.WriteLine(sb.ToString());

                WriteReducedIntegrationConversion(writer);
            }
        }

        /// <summary>
        /// For each selected body whose elements are all SOLID185, reads the type attribute of the
        /// first element into the parameter etyp, then sets keyopt 2 of that type to 1. Example: a
        /// first element with id 1021 gives "*get, etyp, elem,1021, attr, type, , " followed by
        /// "keyopt,etyp,2,1".
        /// </summary>
        private void WriteReducedIntegrationConversion(StringWriter writer)
        {
            var prop = _entity.Properties.GetByName("Source");
            if (prop.Controller is SelectSource selSource)
            {
                List<uint> bodyIds = selSource.GetBodiesIds();

                if (bodyIds.Any())
                {
                    foreach (var bodyId in bodyIds)
                    {
                        var mesh = _entity.Analysis.MeshData.MeshRegionById((int)bodyId);
                        var elements = mesh.Elements;

                        if (elements.Any())
                        {
                            // All() requires every element of the region to be SOLID185, so a
                            // mixed mesh writes nothing for that body.
                            var full_integration_element = elements.All(element => element.Type == ElementTypeEnum.SOLID185);

                            if (full_integration_element)
                            {
                                var element_first = elements.First();
                                if (element_first != null)
                                {
                                    // Invariant culture keeps the id free of culture-specific
                                    // formatting in the command text.
                                    var element_first_id = element_first.Id.ToString(CultureInfo.InvariantCulture);
                                    var element_variable_get_solid_229_mode = string.Format("*get, {0}, elem,{1}, attr, type, , ", "etyp", element_first_id);

                                    writer.WriteLine(element_variable_get_solid_229_mode);
                                    writer.WriteLine("keyopt,{0},2,1", "etyp");
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The copy runs only when the intermediate file exists and the load is an
        /// IMechanicalUserLoad, and File.Copy overwrites an existing target. The RIMPORT line is
        /// written either way.
        /// </summary>
        public void getsolvecommandsimp(IUserLoad load, StringWriter writer)
        {
            // an intermediateFile is saved per datamode. Here we need to copy the internal file to the final one since there is always the same input file for the RecalculateStress.
            SelectSource selSource = load.Properties["Source"].Controller as SelectSource;
            var resultFile = ResultFile;
            if (selSource != null)
            {
                var intermediateDynaPath = selSource.GetInternalSolutionFileName();
                if (File.Exists(intermediateDynaPath))
                {
                    if (load is IMechanicalUserLoad importedLoad)
                    {
                        var finalDynaPath = System.IO.Path.Combine(importedLoad.Analysis.WorkingDir, resultFile);
                        File.Copy(intermediateDynaPath, finalDynaPath, true);
                    }
                }
            }
            writer.WriteLine("/COM, Import Stresses from Explicit Calculation");
            
            // Mode 1: Stress based only on a time
            string Lstep = "";
            // Lstep is always empty here. Sbstep stays empty when Time is the end-time option or
            // no matching time index is found.
            string Sbstep = "";
            //
            string Time = load.Properties["Time"].ValueString;

            if (Time != LSDynaSolverExtension.ID_End_Time)
            {
                double dtime = Convert.ToDouble(Time);
                // 2021 R2 switches to StandaLone result Reader for better performance
                _extApi.UsesStandaloneResultReaderImplementation = true;
                if (_extApi is MechanicalExtensionAPI mechanicalExtensionAPI)
                {
                    // Reads the file under ResultFile in the working directory, which is the file
                    // the copy above writes when it runs.
                    var dynaPath = Path.Combine((load as IMechanicalUserLoad).Analysis.WorkingDir, ResultFile);
                    using (IResultReader result = mechanicalExtensionAPI.GetResultsData(dynaPath))
                    {
                        List<double> TimeList = result.ListTimeFreq.ToList();
                        // Picks the stored time nearest the requested one; First throws if the
                        // result holds no times. Example: times [0.1, 0.2, 0.3] and Time 0.24 give
                        // closest 0.2, index 1 and Sbstep "2".
                        var closest = TimeList.OrderBy(item => Math.Abs(dtime - item)).First();
                        int index = TimeList.FindIndex(o => Math.Abs(o - closest) < double.Epsilon);
                        // Index erhöhen weil bei der Übergabe an RImport die Zählung bei 1 beginnt:
                        if (index != -1)
                        {
                            Sbstep = (index + 1).ToString(CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
            //

            string FlagInput = Path.GetFileNameWithoutExtension(resultFile);
            // Example: "input.rst" gives FlagInput "input" and FlagRst "rst"; "dynain.bin" gives
            // "dynain" and "bin".
            string FlagRst = Path.GetExtension(resultFile).TrimStart('.');
            
            // Stabilization
            var stab = load.Properties["Stabilization"] as ISimPropertyGroup;
            string stabFactor = "";
            string stabStiffness = "";
            // Factor and stiffness are filled only when the group's value equals the Yes option;
            // otherwise both RIMPORT fields stay empty. A null Value converts to 0.
            if (stab != null && stab.ValueString == LSDynaSolverExtension.ID_YesPropertyValue)
            {
                var factor = Convert.ToDouble(stab.Properties["Stabilization factor"].Value);
                stabFactor = factor.ToString(CultureInfo.InvariantCulture);
                var stiffness = Convert.ToDouble(stab.Properties["Stabilization Stiffness"].Value);
                stabStiffness = stiffness.ToString(CultureInfo.InvariantCulture);

            }
            
            // Einschränkung auf selektiertes Element
            var localMeshRegionId = _componentName;
            // Selects the elements of the "RImport" component and their nodes, so RIMPORT acts
            // only on the source bodies; allsel afterwards restores the full selection.
            writer.WriteLine(string.Format("esel, s, elem, , {0}, , , ", localMeshRegionId));
            writer.WriteLine("nsle,s,1");

            // Example without stabilization, Sbstep "2" and "input.rst": "RIMPORT, DYNA, STRESS,
            // ELEM, , 2, input, rst, , , ".
            writer.WriteLine(string.Format("RIMPORT, DYNA, STRESS, ELEM, {0}, {1}, {2}, {3}, , {4}, {5}", Lstep, Sbstep, FlagInput, FlagRst, stabFactor, stabStiffness));
            writer.WriteLine("allsel");
        }


        /// <summary>
        /// With fromGeoIds, each id is a mesh region id and its element ids are appended in order;
        /// otherwise the given list is used directly as element ids.
        /// </summary>
        private void createElementComponent(List<int> ids, string groupName, IMeshData mesh,
                StringBuilder builder, bool fromGeoIds = true)
        {
            List<int> elementIds = new List<int>();
            if (fromGeoIds)
            {
                foreach (var geoId in ids)
                {
                    elementIds.AddRange(mesh.MeshRegionById(geoId).ElementIds);
                }
            }
            else
            {
                elementIds = ids;
            }
            createMeshComponent(elementIds, groupName, "ELEM", builder);
        }

        /// <summary>
        /// Writes a CMBLOCK in (8i10) fixed format: a header line with the name, type and count,
        /// then ids right-aligned in 10-character fields, eight per line.
        /// </summary>
        public void createMeshComponent(List<int> ids, string groupName, string groupType,
                                    StringBuilder builder)
        {
            builder.AppendFormat("CMBLOCK,{0},{1},      {2}\n", groupName, groupType, ids.Count);
            builder.Append("(8i10)\n");
            
            // The HashSet drops repeated ids, and the ids are written in whatever order the set
            // enumerates them.
            HashSet<int> int_set = new HashSet<int>();
          
            int_set.UnionWith(ids);
            var exta = int_set.ToList<int>();

            int counter = 0;
            foreach (var id in exta)
            {
                counter++;
                var numstr = id.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
                // Example: 10 ids give one full line of eight ending in a newline, then two ids
                // closed by the AppendLine below; with exactly 8 ids, that AppendLine adds an
                // empty line.
                if (counter % 8 == 0)
                {
                    builder.Append(numstr + "\n");
                }
                else
                {
                    builder.Append(numstr);
                }
            }

            builder.AppendLine();
        }

        /// <summary>
        /// Copies the result file the same way as the other overload. The RIMPORT line uses the
        /// literal tokens LSTEP and SBSTEP rather than numbers and "--" in the flag field, makes no
        /// element selection, and is followed by a /COM line carrying step.
        /// </summary>
        public void getsolvecommandsimp(IUserObject load, int step, StringWriter writer)
        {
            // an intermediateFile is saved per datamode. Here we need to copy the internal file to the final one since there is always the same input file for the RecalculateStress.
            SelectSource selSource = load.Properties["Source"].Controller as SelectSource;
            if (selSource != null)
            {
                var intermediateDynaPath = selSource.GetInternalSolutionFileName();
                if (File.Exists(intermediateDynaPath))
                {
                    if (load is IMechanicalUserLoad importedLoad)
                    {
                        var finalDynaPath = System.IO.Path.Combine(importedLoad.Analysis.WorkingDir, this.ResultFile);
                        File.Copy(intermediateDynaPath, finalDynaPath, true);
                    }
                }
            }

            writer.WriteLine("/COM, Import Stresses from Explicit Calculation");
            string Lstep = "LSTEP";
            string Sbstep = "SBSTEP";
            string FlagInput = Path.GetFileNameWithoutExtension(this.ResultFile);
            string FlagRst = Path.GetExtension(this.ResultFile).TrimStart('.');

            // Stabilization
            var stab = load.Properties["Stabilization"] as ISimPropertyGroup;
            string stabFactor = "";
            string stabStiffness = "";
            if (stab != null && stab.ValueString == LSDynaSolverExtension.ID_YesPropertyValue)
            {
                var factor = Convert.ToDouble(stab.Properties["Stabilization factor"].Value);
                stabFactor = factor.ToString(CultureInfo.InvariantCulture);
                var stiffness = Convert.ToDouble(stab.Properties["Stabilization Stiffness"].Value);
                stabStiffness = stiffness.ToString(CultureInfo.InvariantCulture);

            }
            
            // Example with "dynain.bin" and no stabilization: "RIMPORT, DYNA, STRESS, ELEM, LSTEP,
            // SBSTEP, dynain, bin, --, , ".
            writer.WriteLine(string.Format("RIMPORT, DYNA, STRESS, ELEM, {0}, {1}, {2}, {3}, --, {4}, {5}", Lstep, Sbstep, FlagInput, FlagRst, stabFactor, stabStiffness));
            writer.WriteLine("/COM  :" + step);
        }

        /// <summary>
        /// Source bodies come from the constructor's entity, while the color comes from the entity
        /// argument, and only when it is an IUserLoad. Scene updates are suspended until the using
        /// block disposes the controller.
        /// </summary>
        public void onshow(IUserObject entity)
        {
            var prop = _entity.Properties.GetByName("Source");

            using (ISuspendController suspendController = this._extApi.Graphics.Suspend())
            {
                if (prop.Controller is SelectSource selSource)
                {
                    List<uint> bodyIds = selSource.GetBodiesIds();

                    foreach (var bodyId in bodyIds)
                    {
                        var geometry3DFactory = this._extApi.Graphics.Scene.Factory3D.CreateGeometry(this._extApi.DataModel.GeoData.GeoEntityById((int)bodyId));
                        // The lambda captures this geometry, so onhide removes exactly what was
                        // added here.
                        _shownRemovals.Add(() => this._extApi.Graphics.Scene.Remove(geometry3DFactory));
                        if (entity is IUserLoad userLoad)
                        {
                            int userloadColor = userLoad.Color;
                            geometry3DFactory.Color = userloadColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs every stored removal, then clears the list so a second onhide finds nothing left to
        /// remove.
        /// </summary>
        public void onhide(IUserObject load)
        {
            IGraphics graphics = this._extApi.Graphics;
            IGraphicsCollection scene = graphics.Scene;
            foreach (var remove in _shownRemovals)
            {
                remove();
            }
            _shownRemovals.Clear();
        }
    }

    public class MelmedexImportedStressController : ImportedStressController
    {
        protected internal override string ResultFile { get { return "input.rst"; } }
    
        public MelmedexImportedStressController(IMechanicalExtAPI api, IMechanicalUserObject entity) : base(api,entity)
        {
            
        }
    }

    public class DynaImportedStressController : ImportedStressController
    {
        protected internal override string ResultFile { get { return "dynain.bin"; } }

        public DynaImportedStressController(IMechanicalExtAPI api, IMechanicalUserObject entity) : base(api,entity)
        {
            
        }
    }

    /// <summary>
    /// Offers the Yes and No options for Stabilization; getsolvecommandsimp compares the group's
    /// value with the Yes option.
    /// </summary>
    public class ImportedStressStabilizationController : SelectPropertyControllerBase
    {
        
        
        public ImportedStressStabilizationController(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
        {
            
        }

        public override IEnumerable<string> getOptions()
        {
            return new List<string> { LSDynaSolverExtension.ID_YesPropertyValue, LSDynaSolverExtension.ID_NoPropertyValue };
        }
    }
	
    /// <summary>
    /// getisvisibleon supplies the Yes option value to VisibleOnPropertyControllerBase, which
    /// decides the visibility of the stabilization fields from it.
    /// </summary>
    public class ImportedStressPropsStabilizationController : VisibleOnPropertyControllerBase
    {
        
        public ImportedStressPropsStabilizationController(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property)
        {
            
        }

        public override string getisvisibleon()
        {
            return LSDynaSolverExtension.ID_YesPropertyValue;
        }
    }
}
