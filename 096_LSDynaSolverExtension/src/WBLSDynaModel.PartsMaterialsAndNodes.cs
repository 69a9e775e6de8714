/*
 * Turns the mechanical model into an LS-DYNA keyword deck. WriteInputFile sets a number-formatting
 * culture and writes the deck section by section in a fixed order; WriteModel and WriteElements
 * set the order of the model keywords. Parts are written with their section, hourglass, material,
 * equation of state, damping and part card, and material writing is routed through factories that
 * build keyword objects. Nodes get a fixed-width format whose decimals shrink when the assembly's
 * coordinates are too long for the field. Side outputs include a stress-initialization text file
 * read from a results file, a part-mapping file and part identifier lines.
 */
using System;
using System.Linq;
using Melmedex.Common.Interop;

using LSDynaSolverExtension.FEM;
using System.Collections.Generic;
using LSDynaSolverExtension.KeyWords.Define;
using LSDynaSolverExtension.KeyWords.Damping;
using System.IO;
using LSDynaSolverExtension.KeyWords;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Math;
using Melmedex.Math;
using Melmedex.ACTLSDYNA.Interfaces;
using Melmedex.EngineeringData.Material;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.Core.Units;
using System.Globalization;
using Melmedex.ACT.Common.Mesh;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Post;

namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        /// <summary>
        /// Returns true whenever it returns at all. If any writer throws, the exception propagates,
        /// the main writer is not closed by this method, the side files stay open and Generated
        /// stays false.
        /// </summary>
        public bool WriteInputFile(StreamWriter file)
        {
            // The culture is switched for writing so that number formatting is consistent. It is
            // reset after the main file is closed and before the side files are closed, or when
            // writing throws.
            SetCulture();
            try
            {

            // Takes no writer and runs before anything is written to the deck.
            WriteSolverUnits();

            // Sections are written in this fixed order, so *KEYWORD comes first and WriteEnd comes
            // last.
            WriteHeader(file);
            WriteDataBaseFormat(file);
            WriteControlSettings(file);
            WriteModel(file);
            WriteTimeHistoriesFile(file);
            WriteDatabaseSettings(file);
            WriteInterfaceSpringBack(file);
            WriteIncludes(file);
            WriteCommandSnippets(file);
            WriteEnd(file);
            // The main writer is closed inside the try, so the culture is reset only after all
            // deck text has been flushed with it still in effect.
            file.Close();
            }
            finally
            {
                ResetCulture();
            }

            // The contact and part side writers are closed only after the main deck is finished;
            // either may be null when that output was not opened.
            if (_contactFile != null)
            {
                _contactFile.Close();
            }

            if (_partFile != null)
            {
                _partFile.Close();
            }

            // This flag is set only on the path where every write step completed without throwing.
            Generated = true;
            return true;
        }

        /// <summary>
        /// Writes one fixed-width line per node with the displacement and rotation read from a
        /// results file. It only acts when prestress comes from an analysis that exists and the
        /// solver extension exposes the mechanical extension API; otherwise it only sets and resets
        /// the culture and writes no file.
        /// </summary>
        private void CreateStressInitializationFile()
        {
            SetCulture();

            if (_isprestressbyMelmedex && _melmedexAnalysis != null)
            {
                var melmedexWorkingDir = _melmedexAnalysis.WorkingDir;

                var coreExtension = _analysis.Solver.Extension as Melmedex.ACT.Core.Extension;
                var prestressTime = Access.GetPrestressTime();
                var prestressMethod = Access.GetPrestressMode();
                if (coreExtension != null)
                {
                    if (coreExtension.ExtensionAPI is Melmedex.ACT.Mechanical.MechanicalExtensionAPI extensionApi)
                    {
                        var tools = extensionApi.Tools;

                        // The results file is expected in the other analysis's working directory
                        // under the fixed name file.rst.
                        var resultsDataPath = Path.Combine(melmedexWorkingDir, "file.rst");

                        // A missing results file is reported as an error and the method returns
                        // early. The culture is reset before returning, because the reset at the
                        // end is skipped.
                        if (!File.Exists(resultsDataPath))
                        {
                            var errorMsg = LSDynaSolverExtension.ID_CannotFoundMelmedexResultFile;
                            this.WriteMechanicalErrorMessage(errorMsg);
                            ResetCulture();
                            return;
                        }

                        var resultReader = tools.GetResultsDataFromFile(resultsDataPath);

                        // A prestress time near zero selects the last result set; any other time
                        // selects the set at that time value.
                        if (prestressTime < Epsilon)
                        {
                            resultReader.CurrentResultSet = resultReader.ResultSetCount;
                        }
                        else
                        {
                            resultReader.CurrentTimeFreq = prestressTime;
                        }

                        // The output goes to StressInitializationFileName inside the solver files
                        // directory, and any existing file there is overwritten.
                        var original = Path.Combine(SolverFilesDirectory, StressInitializationFileName);
                        var itemsFile = new StreamWriter(original);
                        try
                        {
                        var normDisp = resultReader.GetResult("U");
                        var normRot = resultReader.GetResult("R");
                        var bfe = resultReader.GetResult("BFE");

                        var dispUnit = normDisp.GetComponentInfo("X").Unit;
                        var rotUnit = normRot.GetComponentInfo("X").Unit;
                        var bfeUnit = bfe.GetComponentInfo("BFE").Unit;

                        // Converting 1 from the displacement result's unit gives a scale factor
                        // for the solver unit system. For example, if the result is in metres and
                        // the deck uses millimetres, the factor is 1000, so a displacement of
                        // 0.0025 is written as 2.5.
                        var lengthBasedFactor = Melmedex.Core.Units.UnitsManager.ConvertToUnitSystem(1, dispUnit, UnitSystem,
                            "Length");
                        var rotBasedFactor = Melmedex.Core.Units.UnitsManager.ConvertToUnitSystem(1, rotUnit, UnitSystem,
                            "Angle");


                        var ids = _melmedexAnalysis.MeshData.NodeIds;
                        foreach (var id in ids)
                        {
                            var vals = normDisp.GetNodeValues(id);
                            var rotVals = normRot.GetNodeValues(id);
                            var x = vals[0] * lengthBasedFactor;
                            var y = vals[1] * lengthBasedFactor;
                            var z = vals[2] * lengthBasedFactor;
                            // A rotation component whose magnitude is within Epsilon of
                            // double.MaxValue is written as 0. Every other rotation value is
                            // written as read, without scaling.
                            var rx = Math.Abs(Math.Abs(rotVals[0]) - double.MaxValue) < Epsilon ? 0 : rotVals[0];
                            var ry = Math.Abs(Math.Abs(rotVals[1]) - double.MaxValue) < Epsilon ? 0 : rotVals[1];
                            var rz = Math.Abs(Math.Abs(rotVals[2]) - double.MaxValue) < Epsilon ? 0 : rotVals[2];
                            var ep = 0.0;
 
                            // Each line holds the node id right-aligned in 8 characters, then
                            // seven values in 15-character fields with 8 decimals: x, y and z
                            // displacement, three rotations, and a last field that is always 0.
                            // The id uses the invariant culture; the values use the culture set at
                            // the start of the method.
                            var text = id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                                       x.ToString("F8").PadLeft(15) +
                                       y.ToString("F8").PadLeft(15) +
                                       z.ToString("F8").PadLeft(15) +
                                       rx.ToString("F8").PadLeft(15) +
                                       ry.ToString("F8").PadLeft(15) +
                                       rz.ToString("F8").PadLeft(15) +
                                       ep.ToString("F8").PadLeft(15);

                            itemsFile.WriteLine(text);
                        }
                        }
                        catch
                        {
                            ResetCulture();
                            throw;
                        }
                        finally
                        {
                            itemsFile.Close();
                        }
                    }
                }
            }

            ResetCulture();
        }

        /// <summary>
        /// Writes a binary include line that names dynain.bin. The stream argument is the only
        /// input used.
        /// </summary>
        private void CreateStressInitializationFileDyna(StreamWriter file)
        {
            file.WriteLine("**INCLUDE_BINARY");
            file.WriteLine("dynain.bin");
        }

        /// <summary>
        /// Writes every model keyword group in a fixed order. Parts, materials, nodes and elements
        /// come before the contacts, loads and constraints.
        /// </summary>
        protected void WriteModel(StreamWriter file)
        {
            WriteParts(file);
            WriteConstrainedRigidBodies(file);
            WriteMergeRigidBodies(file);
            WriteConstrainedExtraNodeSets(file);
            WriteNodes(file);
            WriteElements(file);
            WriteCoordinateSystems(file);
            WriteComponents(file);
            WriteRemotePoints(file);
            WriteInitialVelocitiesStartTime(file);
            WriteInitialVelocities(file);

            // The contact identifier counter is prepared before either contact writer runs, so
            // both the 3D and the 2D paths start from the same base.
            SetMaxContactIdentifier();

            // 3D models get contacts, drawbeads and a check for unsupported contacts. 2D models
            // get only the 2D contact writer.
            if (!Is2DAnalysis)
            {
                WriteContacts(file);
                WriteDrawbeads(file);
                CheckUnsupportedContacts();
            }
            else
            {
                Write2DContacts(file);
            }
            WriteBodyInteractions(file);
            WriteSpotWelds(file);
            WriteDistributedMasses(file);
            WriteAccelerationGravity(file);
            WriteBoundarySpc(file);
            WriteBoundaryPrescribedDisplacement(file);
            WriteRemoteDisplacement(file);
            WriteForces(file);
            WriteRemoteForces(file);
            WriteRigidBodyForces(file);
            WriteRigidBodiesAngularMotions(file);
            WritePressures(file);
            WriteHydrostaticPressures(file);
            WriteDetonations(file);
            WriteMoments(file);
            WriteRotations(file);
            WriteSimplySupported(file);
            WriteCouplings(file);
            WriteJoints(file);
            WriteSprings(file);
            WriteBeamConnections(file);
            WriteBoltPretensions(file);
            WriteBoundaryNonReflecting(file);
            WriteSymmetries(file);

            WriteAirbags(file);
            WriteSlidingPlanes(file);
            WriteRigidWalls(file);

            WriteEulerianDomain(file);
            WriteDeformableToRigidSwitches(file);
            WriteExternalLoads(file);
            WriteLinePressures(file);

            // Thermal
            WriteTemperatures(file);
            WriteConvections(file);
            WriteRadiations(file);
            WriteHeatFlux(file);
            WriteGlobalInitialTemperature(file);

            WriteTimeHistoriesSet(file);
            WriteCustomizations(file);
        }

        /// <summary>
        /// The first line is a comment line (it starts with $); *KEYWORD then opens the keyword
        /// deck.
        /// </summary>
        protected void WriteHeader(StreamWriter file)
        {
            file.WriteLine("$# LS-DYNA Keyword file");
            file.WriteLine("*KEYWORD");
        }

        /// <summary>
        /// Keyword objects are passed to StreamWriter.Write, which writes their text form. Here the
        /// output format code comes from SolverOutputFormat.
        /// </summary>
        private void WriteDataBaseFormat(StreamWriter file)
        {
            KeyWords.Database.DatabaseFormat dataBaseFormatObj = new KeyWords.Database.DatabaseFormat();
            dataBaseFormatObj.iform = SolverOutputFormat;
            file.Write(dataBaseFormatObj);
        }

        /// <summary>
        /// For each part it writes, in order, the section, hourglass, material, equation of state,
        /// part card, damping and identifier line. The eosid and tmid values are set before the
        /// part card is written, so that card carries them.
        /// </summary>
        private void WriteParts(StreamWriter file)
        {
            foreach (var part in _parts)
            {
                part.WriteSection(file);

                // A hourglass keyword object attached to the part is written as is; otherwise the
                // part writes its own hourglass data.
                if ((part.Hourglass != null))
                {
                    file.Write(part.Hourglass);
                }
                else
                {
                    part.WriteHourglass(file);
                }

                // A material keyword attached to the part wins. Otherwise a material is built from
                // the part's engineering material: flexible parts get a full material oriented by
                // the part's coordinate system, and every other stiffness type gets a rigid
                // material with the part's constraint codes.
                if (part.Material != null)
                {
                    file.Write(part.Material);
                }
                else
                {
                    var cs = GetCoordinateSystemForPart(part);

                    if (part.StiffnessBehavior == MechanicalTools.StiffnessTypeEnum.Flexible)
                        WriteMaterialForPart(file, part.WBMaterial, part.mid, cs);

                    else
                    {

                        var transConstraint = part.GetTranslationalConstraint();
                        var rotConstraint = part.GetRotationalConstraint();

                        WriteRigidMaterialForPart(file, part.WBMaterial, part.mid, transConstraint, rotConstraint);
                    }
                }

                // An attached equation of state takes the part ID as its eosid. An equation of
                // state built from the material instead takes the material ID, so the part card
                // and the EOS keyword it refers to share the same number.
                if (part.EquationOfState != null)
                {
                    file.Write(part.EquationOfState);
                    part.eosid = part.ID;
                }
                else if (part.WBMaterial is IMaterial material)
                {
                    if (material.HasEos())
                    {
                        part.eosid = part.mid;
                        WriteEosForPart(file, part.WBMaterial, part.eosid);
                    }
                }

                // In thermal models the thermal material ID is the same as the mechanical material
                // ID, matching the ID that WriteThermalMaterialForPart writes.
                if (IsThermalModel)
                {
                    part.tmid = part.mid;
                }

                // Inertia parts are written as a part-inertia keyword in place of the plain part
                // card.
                if (!part.IsInertia)
                {
                    file.Write(part);
                }
                else
                {
                    WritePartInertia(file, part);
                }

                //Damping
                WriteMaterialDampingForPart(file, part);

                // Adds a line for the part to the part side file; nothing is written when that
                // writer is null.
                WritePartIdentifier(part, _partFile);
            }
        }

        /// <summary>
        /// Writes one comma-separated line per part, linking model identifiers, the geometry body,
        /// the part ID and the part's element ID range. The file is named after the analysis system
        /// ID, so a system ID of 3 gives parts3.mapping in the solver files directory. Nothing is
        /// written when the analysis is not a Mechanical automation analysis.
        /// </summary>
        private void WritePartsMappings()
        {
            if (Analysis is Melmedex.ACT.Automation.Mechanical.Analysis analysis)
            {
                var userSystemId = analysis.SystemID;

                var mappingFilePath = "parts" + (userSystemId) + ".mapping";

                var file = new StreamWriter(Path.Combine(SolverFilesDirectory, mappingFilePath));
                try
                {
                foreach (var part in _parts)
                {
                    // This direct cast throws InvalidCastException for any part whose Body is not
                    // an IGeoBody.
                    var geoBody = (IGeoBody)part.Body;


                    var identifier = Access.ModelIdealizationByBody(geoBody);

                    var tranferId = identifier.TransferId;
                    var geoBodyId = geoBody.Id;

                    var meshRegion = Mesh.MeshRegionById(geoBodyId);

                    var elemIds = meshRegion.ElementIds;


                    var tranferIdentifier = identifier.ID;

                    var text = string.Concat(tranferId, ",", tranferIdentifier, ",", geoBodyId, ",", part.ID, ",",
                        elemIds.Min(), ",", elemIds.Max(), ",", elemIds.Count);

                    file.WriteLine(text);
                }
                }
                finally
                {
                    // The finally block closes the mapping file even when a lookup throws partway
                    // through the parts.
                    file.Close();
                }
            }
        }

        /// <summary>
        /// Damping is written only when a writer exists and the part's engineering material is an
        /// IMaterial. Alpha damping goes first and beta damping second.
        /// </summary>
        private void WriteMaterialDampingForPart(StreamWriter file, LsDynaPart part)
        {
            if (file != null && part.WBMaterial is IMaterial)
            {
                var material = part.WBMaterial as IMaterial;
                WriteAlphaDamping(file, material, part.ID);
                WriteBetaDamping(file, material, part.ID);
            }
        }

        /// <summary>
        /// Stiffness-proportional (beta) damping is written as one part-stiffness damping card with
        /// the coefficient taken directly from the material. Nothing is written when the material
        /// has no beta damping.
        /// </summary>
        private static void WriteBetaDamping(StreamWriter file, IMaterial material, long pid)
        {
            var hasBetaDamping = material.HasBetaDamping();

            if (!hasBetaDamping) return;

            var betaCoefficient = material.GetBetaDamping();

            var damping_Part_Stiffness = new DampingPartStiffness
            {
                pid = pid,
                coef = betaCoefficient
            };

            //Write coefficient beta:
            file.Write(damping_Part_Stiffness);
        }

        /// <summary>
        /// Mass-proportional (alpha) damping needs a load curve, so a constant curve is written
        /// first and the part-mass damping card then refers to it by ID with a scale factor of 1.
        /// </summary>
        private void WriteAlphaDamping(StreamWriter file, IMaterial material, long pid)
        {
            var hasAlphaDamping = material.HasAlphaDamping();

            if (!hasAlphaDamping) return;

            var alphaCoefficient = material.GetAlphaDamping();

            // create curve for constant damping over time
            var definedCurveAlphaDamping = new DefineCurve();
            // A fresh curve ID is taken from the shared counter, so this curve does not clash with
            // the material curves numbered by the same counter.
            var curveId = GetNewCurveId();
            definedCurveAlphaDamping.ID = curveId;

            var endTime = 0.0;
            endTime = Endtime;

            var pointFirst = new CurvePoint();
            var pointLast = new CurvePoint();

            pointFirst.X = 0.0;
            pointFirst.Y = alphaCoefficient;

            var timeUnit = GetCurrentConsistentUnitFromQuantityName("Time");
            // The curve runs from time 0 to ten times Endtime, after converting that value from
            // the current time unit into the solver unit system. For example, an end time of 0.01
            // gives a last point at 0.1 in converted units, and both points hold the alpha
            // coefficient.
            pointLast.X = ConvertToUnitSystem(endTime * 10, timeUnit, "Time");
            pointLast.Y = alphaCoefficient;

            definedCurveAlphaDamping.AddPoint(pointFirst);
            definedCurveAlphaDamping.AddPoint(pointLast);

            //Write curve:
            file.Write(definedCurveAlphaDamping);

            // mass-proportional damping:
            var damping_Part_Mass = new DampingPartMass
            {
                pid = pid,
                sf = 1,
                lcid = definedCurveAlphaDamping.ID
            };

            //Write coefficient alpha:
            file.Write(damping_Part_Mass);

        }

        /// <summary>
        /// Same damping output as the part overload, but it takes the material and part ID directly
        /// and does not check the material type.
        /// </summary>
        private void WriteMaterialDampingForPart(StreamWriter file, IMaterial material, long pid)
        {
            if (file != null)
            {
                WriteAlphaDamping(file, material, pid);
                WriteBetaDamping(file, material, pid);
            }
        }

        /// <summary>
        /// The line is the part name, ID and RefId separated by spaces, with a trailing space; for
        /// example, "Body1 3 12 ". Nothing is written when either the part or the writer is null.
        /// </summary>
        private void WritePartIdentifier(LsDynaPart part, StreamWriter file)
        {
            if (part != null)
            {
                var text = part.Name + " " + part.ID + " " + part.RefId + " ";
                if (file != null)
                {
                    file.WriteLine(text);
                }
            }
        }

        /// <summary>
        /// Builds a part-inertia keyword by copying the part's fields, then overwrites the centre,
        /// total mass and six inertia tensor terms with values converted to the user unit system.
        /// </summary>
        private void WritePartInertia(StreamWriter file, LsDynaPart part)
        {
            if (file != null)
            {
                var inertia = new KeyWords.Part.PartInertia();
                inertia.DeepCloneFields(part);

                // WriteParts calls this method only for inertia parts, so on that path this check
                // always passes.
                if (part.IsInertia)
                {
                    var inert = part.Inertia;

                    var originX = UnitConverter.ConvertToUserUnitSystem(inert.OriginX);
                    var originY = UnitConverter.ConvertToUserUnitSystem(inert.OriginY);
                    var originZ = UnitConverter.ConvertToUserUnitSystem(inert.OriginZ);
                    var mass = UnitConverter.ConvertToUserUnitSystem(inert.Mass);
                    var ixx = UnitConverter.ConvertToUserUnitSystem(inert.Ixx);
                    var iyy = UnitConverter.ConvertToUserUnitSystem(inert.Iyy);
                    var izz = UnitConverter.ConvertToUserUnitSystem(inert.Izz);
                    var ixy = UnitConverter.ConvertToUserUnitSystem(inert.Ixy);
                    var iyz = UnitConverter.ConvertToUserUnitSystem(inert.Iyz);
                    var ixz = UnitConverter.ConvertToUserUnitSystem(inert.Ixz);

                    inertia.xc = originX;
                    inertia.yc = originY;
                    inertia.zc = originZ;
                    inertia.tm = mass;
                    inertia.ixx = ixx;
                    inertia.iyy = iyy;
                    inertia.izz = izz;
                    inertia.ixy = ixy;
                    inertia.iyz = iyz;
                    inertia.ixz = ixz;

                    file.Write(inertia);
                }
            }
        }

        /// <summary>
        /// Passing no coordinate system means any oriented material keyword keeps its coordinate
        /// system ID unset.
        /// </summary>
        private void WriteMaterialForPart(StreamWriter file, IMaterial material, long id)
        {
            WriteMaterialForPart(file, material, id, null);
        }

        /// <summary>
        /// Builds the material keyword through the factory, numbers and writes its curves before
        /// the card that uses them, writes the card and then any erosion card. Thermal material and
        /// instantaneous thermal expansion cards follow. Inputs that are not IMaterial are ignored.
        /// </summary>
        private void WriteMaterialForPart(StreamWriter file, object material, long id, ICoordinateSystem system)
        {
            if (material is IMaterial)
            {
                var aMaterial = material as IMaterial;

                try
                {
                    IMaterialKeyWord aMaterialKeyWord = MaterialFactory.CreateMaterial(aMaterial);
                    if (aMaterialKeyWord is Material)
                    {
                        var aMat = aMaterialKeyWord as Material;
                        aMat.ID = id;
                        // Each curve gets a new ID and is assigned by its position in the list, so
                        // the card refers to every curve by the ID written just before it.
                        if (aMat.Curves.Any())
                        {
                            var counter = 0;
                            foreach (var curve in aMat.Curves)
                            {
                                aMaterialKeyWord.SetCurveId(GetNewCurveId(), counter);
                                file.Write(curve);
                                counter++;
                            }
                        }
                    }

                    // An orientation coordinate system is set only when the keyword supports it
                    // and a system was passed.
                    if ((aMaterialKeyWord is IOrientedMaterialKeyWord) && (system!=null))
                    {
                        var sysID = system.Id;
                        ((IOrientedMaterialKeyWord)aMaterialKeyWord).setCoordinateSystemId(sysID);
                            
                    }

                    file.Write(aMaterialKeyWord);
                    WriteErosionForMaterial(file, aMaterial, aMaterialKeyWord, id);
                }
                catch (MaterialException me)
                {
                    this.WriteMechanicalErrorMessage(me.Message);
                }
                // The thermal material is attempted in its own try block, so a failure of the
                // mechanical material does not stop it.
                try
                {
                    if (IsThermalModel)
                    {
                        WriteThermalMaterialForPart(file, material, id);
                    }
                }
                catch (MaterialException me)
                {
                    this.WriteMechanicalErrorMessage(me.Message);
                }
                // Thermal expansion is added only for the Instantaneous coefficient method. This
                // check lies outside both try blocks.
                if (aMaterial.HasThermalCoefficient() && aMaterial.GetThermalCoefficientMethod() == "Instantaneous")
                {
                    WriteThermalCoefficientForPart(file, material, id);
                }
            }
        }

        /// <summary>
        /// Same steps as the general material writer, but the keyword is always built as
        /// *MAT_SPOTWELD. There is no orientation or thermal expansion, and the thermal material
        /// write is not guarded by a try block.
        /// </summary>
        private void WriteSpotWeldMaterialForPart(StreamWriter file, object material, long id)
        {
            if (material is IMaterial)
            {
                var aMaterial = material as IMaterial;

                try
                {
                    IMaterialKeyWord aMaterialKeyWord =
                        MaterialFactory.CreateMaterial("*MAT_SPOTWELD", aMaterial);
                    if (aMaterialKeyWord is Material)
                    {
                        var aMat = aMaterialKeyWord as Material;
                        aMat.ID = id;
                        if (aMat.Curves.Any())
                        {
                            var counter = 0;
                            foreach (var curve in aMat.Curves)
                            {
                                aMaterialKeyWord.SetCurveId(GetNewCurveId(), counter);
                                file.Write(curve);
                                counter++;
                            }
                        }
                    }
                    file.Write(aMaterialKeyWord);
                    WriteErosionForMaterial(file, aMaterial, aMaterialKeyWord, id);
                }
                catch (MaterialException me)
                {
                    this.WriteMechanicalErrorMessage(me.Message);
                }

                if (IsThermalModel)
                {
                    WriteThermalMaterialForPart(file, material, id);
                }
            }
        }

        /// <summary>
        /// The equation of state is written only when the factory returns an EquationOfState. It is
        /// given the ID passed in, which WriteParts makes equal to the part's eosid.
        /// </summary>
        private void WriteEosForPart(StreamWriter file, object material, long id)
        {
            if (material is IMaterial)
            {
                var aMaterial = material as IMaterial;
                IEosKeyWord anEos = EosFactory.CreateEos(aMaterial);
                if (anEos is EquationOfState)
                {
                    var aEquationOfState = anEos as EquationOfState;
                    aEquationOfState.ID = id;

                    file.Write(anEos);
                }
            }
        }

        /// <summary>
        /// Always builds *MAT_RIGID. In LS-DYNA, CMO = 1 means CON1 and CON2 are read as global
        /// translational and rotational constraint codes, which here come from the part.
        /// </summary>
        private void WriteRigidMaterialForPart(StreamWriter file, object material, long id, long tc, long rc)
        {
            if (material is IMaterial)
            {
                var aMaterial = material as IMaterial;

                IMaterialKeyWord aMaterialKeyWord =
                    MaterialFactory.CreateMaterial("*MAT_RIGID", aMaterial);

                if (aMaterialKeyWord is Material)
                {
                    var aMat = aMaterialKeyWord as Material;
                    aMat.ID = id;
                }
                (aMaterialKeyWord as KeyWords.Mat.MatRigid).cmo = 1;
                (aMaterialKeyWord as KeyWords.Mat.MatRigid).con1 = tc;
                (aMaterialKeyWord as KeyWords.Mat.MatRigid).con2 = rc;

                file.Write(aMaterialKeyWord);

                if (IsThermalModel)
                {
                    WriteThermalMaterialForPart(file, material, id);
                }
            }
        }

        /// <summary>
        /// Writes the thermal material keyword with the same ID as the mechanical material. Curves
        /// are written before the card that uses them, each after a new curve ID is set on the
        /// keyword.
        /// </summary>
        private void WriteThermalMaterialForPart(StreamWriter file, object material, long id)
        {
            if (material is IMaterial)
            {
                var aMaterial = material as IMaterial;

                IThermalMaterialKeyWord aMaterialKeyWord = MaterialFactory.CreateThermalMaterial(aMaterial);
                if (aMaterialKeyWord is Material)
                {
                    var aMat = aMaterialKeyWord as Material;
                    aMat.ID = id;
                    if (aMat.Curves.Any())
                    {
                        foreach (var curve in aMat.Curves)
                        {
                            aMaterialKeyWord.SetCurveId(GetNewCurveId());
                            file.Write(curve);
                        }
                    }
                }

                file.Write(aMaterialKeyWord);
            }
        }

        /// <summary>
        /// A separate erosion card is skipped when the material has exactly one failure model and
        /// the factory keyword already holds that same non-empty model. For example, models {X}
        /// with keyword model X write nothing, while two models always write an erosion card with
        /// the material ID.
        /// </summary>
        private void WriteErosionForMaterial(StreamWriter file, IMaterial material,
            IMaterialKeyWord factorymat, long id)
        {
            if (material.HasFailureModel())
            {
                var models = material.GetFailureModels();
                if (models.Count == 1 && models.Contains(factorymat.FailureModel) && factorymat.FailureModel != "")
                {
                    return;
                }
                var theMaterialErosion = material.CreateErosion();
                theMaterialErosion.ID = id;
                file.Write(theMaterialErosion);
            }
        }

        /// <summary>
        /// Builds *MAT_ADD_THERMAL_EXPANSION with the material ID and writes its curves before it.
        /// A MaterialException is reported and the card is skipped.
        /// </summary>
        private void WriteThermalCoefficientForPart(StreamWriter file, object material, long id)
        {
            if (material is IMaterial)
            {
                var aMaterial = material as IMaterial;

                try
                {
                    IMaterialKeyWord aMaterialKeyWord =
                        MaterialFactory.CreateMaterial("*MAT_ADD_THERMAL_EXPANSION", aMaterial);
                    if (aMaterialKeyWord is Material)
                    {
                        var aMat = aMaterialKeyWord as Material;
                        aMat.ID = id;
                        if (aMat.Curves.Any())
                        {
                            var counter = 0;
                            foreach (var curve in aMat.Curves)
                            {
                                aMaterialKeyWord.SetCurveId(GetNewCurveId(), counter);
                                file.Write(curve);
                                counter++;
                            }
                        }
                    }
                    file.Write(aMaterialKeyWord);
                }
                catch (MaterialException me)
                {
                    this.WriteMechanicalErrorMessage(me.Message);
                }
            }
        }

        /// <summary>
        /// Returns the length of the longer text among the largest and smallest bounding box values
        /// (in user units) when formatted with 8 decimals; the smallest value can be the longer one
        /// because of a minus sign. It returns 0 when Access is null. For example, 12345678.9
        /// formats as 12345678.90000000, which is 17 characters.
        /// </summary>
        private int GetBoundingBoxMaxStringLength()
        {
            if (Access != null)
            {
                var boundingBoxValues = Access.GetAssemblyBoundingBox();
                var boundingBoxListValues = boundingBoxValues.Select(UnitConverter.ConvertToUserUnitSystem).ToList();

                var max = boundingBoxListValues.Max();
                var min = boundingBoxListValues.Min();

                var maxvalueStringLength = (uint)max.ToString("F8").Length;
                var minvalueStringLength = (uint)min.ToString("F8").Length;

                var maxStringLength = Math.Max(maxvalueStringLength, minvalueStringLength);
                return (int)maxStringLength;
            }
            return 0;
        }

        private bool NeedsNodalPrecisionAdjustement()
        {
            var maxChars = GetBoundingBoxMaxStringLength();
            // Node coordinates go into 16-character fields, so an adjustment is needed only when
            // an 8-decimal value would not fit.
            return maxChars > 16;
        }

        private string GetNodeFormat()
        {
            if (NeedsNodalPrecisionAdjustement())
            {
                var maxChars = GetBoundingBoxMaxStringLength();

                // Each character over 16 removes one decimal, so the number again fits in 16
                // characters. For example, a length of 18 gives F6, and 12345678.9 then formats as
                // 12345678.900000, which is 15 characters.
                if (16 - maxChars == -1)
                {
                    return "F7";
                }

                if (16 - maxChars == -2)
                {
                    return "F6";
                }

                if (16 - maxChars == -3)
                {
                    return "F5";
                }

                if (16 - maxChars == -4)
                {
                    return "F4";
                }

                if (16 - maxChars == -5)
                {
                    return "F3";
                }

                if (16 - maxChars == -6)
                {
                    return "F2";
                }
            }
            return "F8";
        }

        /// <summary>
        /// The node IDs are copied into a new list, so removing orientation nodes in the overload
        /// does not change the mesh's own ID collection.
        /// </summary>
        private void WriteNodes(StreamWriter file)
        {
            var ids = Mesh.NodeIds.ToList();

            WriteNodes(file, ids);
        }

        /// <summary>
        /// Writes *NODE, then one fixed-width line per mesh node, then the orientation nodes at
        /// computed positions. The list passed in is modified: orientation node IDs are removed
        /// from it.
        /// </summary>
        private void WriteNodes(StreamWriter file, List<int> nodeids)
        {
            file.WriteLine("*NODE");

            var needsPrecisionAdjustement = NeedsNodalPrecisionAdjustement();
            var format = "F8";
            if (needsPrecisionAdjustement)
            {
                format = GetNodeFormat();
            }

            // Orientation nodes are taken out of the plain node loop because their coordinates are
            // computed separately and written after all other nodes.
            var ochnodesids = _orientationNodesDict.Keys.ToList();
            if (ochnodesids.Any())
            {
                foreach (var ochnodesid in ochnodesids)
                {
                    nodeids.Remove(ochnodesid);
                }
            }

            // When there is no mesh, only the *NODE header is written.
            IMeshData meshData = Mesh;
            if (meshData != null)
            {
                foreach (var nodeid in nodeids)
                {
                    var xyz = meshData.NodeXYZById(nodeid);

                    // Coordinates are scaled by the length factor. For example, x = 0.5 with a
                    // factor of 1000 is written as 500.00000000, right-aligned in 16 characters.
                    var x = xyz[0] * _lengthfac;
                    var y = xyz[1] * _lengthfac;
                    var z = xyz[2] * _lengthfac;

                    // Line layout: ID in 8 characters, x, y and z in 16 characters each, then
                    // three empty 8-character fields.
                    var text = nodeid.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                               x.ToString(format).PadLeft(16) + y.ToString(format).PadLeft(16) +
                               z.ToString(format).PadLeft(16) + "".PadLeft(8) +
                               "".PadLeft(8) + "".PadLeft(8);

                    file.WriteLine(text);
                }

                if (ochnodesids.Any())
                {
                    WriteOrientationNodes(file, _orientationNodesDict, format);
                }
            }
        }

        /// <summary>
        /// Places each orientation node by offsetting from the start node along the cross product
        /// of the element direction and the node's direction from the start node, with the Y offset
        /// sign reversed. If that point lies on the start-to-end line, it uses the node's own
        /// scaled coordinates instead.
        /// </summary>
        private void WriteOrientationNodes2(StreamWriter file, Dictionary<int, PartElement> nodesDict, string format)
        {
            if (Mesh is MeshWrapper mesh)
            {
                foreach (var entry in nodesDict)
                {
                    var nid = entry.Key;
                    var pairInfo = nodesDict[nid];
                    var nid0 = pairInfo.NodeIds[0]; //start node
                    var nid1 = pairInfo.NodeIds[1]; //end node
                    var xyz0 = mesh.NodeXYZById(nid0);
                    var xyz1 = mesh.NodeXYZById(nid1);
                    var xyz = mesh.NodeXYZById(nid);
                    var p0 = new Vector3f(xyz0);
                    var p1 = new Vector3f(xyz1);
                    var p = new Vector3f(xyz);

                    //nodal normals approximation as vector cross product
                    var n1 = (p1 - p0).CrossProduct(p - p0);
                    var paux = -1.0;
                    var x = (paux * n1.X + xyz0[0]) * _lengthfac;
                    var y = (-paux * n1.Y + xyz0[1]) * _lengthfac;
                    var z = (paux * n1.Z + xyz0[2]) * _lengthfac;

                    // Avoid Equal Points
                    var o = new Vector3f(new double[] { x, y, z });
                    var n2 = (o - p0).CrossProduct(p1 - p0);
                    // A near-zero cross product means the computed point is collinear with the
                    // element, so it would give no usable orientation.
                    if ((n2.Magnitude) < Epsilon)
                    {
                        x = p.X * _lengthfac;
                        y = p.Y * _lengthfac;
                        z = p.Z * _lengthfac;
                    }

                    var text = nid.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                               x.ToString(format).PadLeft(16) + y.ToString(format).PadLeft(16) +
                               z.ToString(format).PadLeft(16) + "".PadLeft(8) +
                               "".PadLeft(8) + "".PadLeft(8);

                    file.WriteLine(text);
                }
            }
        }

        /// <summary>
        /// Moves each orientation node a quarter turn about the axis from the element's start node
        /// to its end node. It rotates the node's offset from the start node and adds the result
        /// back to the start node, so the node keeps its distance from the axis and its position
        /// along it.
        /// </summary>
        private void WriteOrientationNodes(StreamWriter file, Dictionary<int, PartElement> nodesDict, string format)
        {
            if (Mesh is MeshWrapper mesh)
            {
                foreach (var entry in nodesDict)
                {
                    var nid = entry.Key;
                    var pairInfo = nodesDict[nid];
                    var nid0 = pairInfo.NodeIds[0]; //start node
                    var nid1 = pairInfo.NodeIds[1]; //end node
                    var xyz0 = mesh.NodeXYZById(nid0);
                    var xyz1 = mesh.NodeXYZById(nid1);
                    var xyz = mesh.NodeXYZById(nid);
                    var p0 = new Vector3D(xyz0);
                    var p1 = new Vector3D(xyz1);
                    var p = new Vector3D(xyz);

                    var vz = new Vector3D(p1 - p0);
                    // The rotation is applied to p minus p0, so it acts about an axis through the
                    // start node. For example, with the start node at the origin, the end node on
                    // the x axis and p at (0,1,0), the result lies on the z axis at distance 1.
                    var rotateTransformMatrix = Matrix4D.CreateRotate(vz, Math.PI / 2);
                    var vInTransform = rotateTransformMatrix.Transform(p - p0);

                    var x = ((p0 + vInTransform).X) * _lengthfac;
                    var y = ((p0 + vInTransform).Y) * _lengthfac;
                    var z = ((p0 + vInTransform).Z) * _lengthfac;

                    var text = nid.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                               x.ToString(format).PadLeft(16) + y.ToString(format).PadLeft(16) +
                               z.ToString(format).PadLeft(16) + "".PadLeft(8) +
                               "".PadLeft(8) + "".PadLeft(8);

                    file.WriteLine(text);
                }
            }
        }


        /// <summary>
        /// Writes nothing and returns at once.
        /// </summary>
        private void WriteRemotePointsNodes(StreamWriter file)
        {
            return;
        }


        /// <summary>
        /// Element keyword groups are written in this fixed order, with beams last.
        /// </summary>
        private void WriteElements(StreamWriter file)
        {
            writeSolidElements(file);
            WriteShellElements(file);
            WriteShellThicknessElements(file);
            writeShellCompositeElements(file);
            writeACPCompositeElements(file);
            writeACPSolidCompositeElements(file);
            WriteBeamElements(file);
        }

        /// <summary>
        /// The *ELEMENT_BEAM header is written only when there is at least one beam element. Each
        /// line begins with the element ID and part ID in 8 characters each, so element 501 in part
        /// 3 begins "     501       3", and formatBeamNodes then adds the node fields.
        /// </summary>
        private void WriteBeamElements(StreamWriter file)
        {
            if (_elementsBeam.Count > 0)
            {
                file.WriteLine("*ELEMENT_BEAM");

                foreach (var element in _elementsBeam)
                {
                    var id = element.Id;
                    var pid = element.PartId;

                    var text = id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                               pid.ToString("D", CultureInfo.InvariantCulture).PadLeft(8);

                    text = formatBeamNodes(text, element);

                    file.WriteLine(text);
                }
            }
        }
    }
}
