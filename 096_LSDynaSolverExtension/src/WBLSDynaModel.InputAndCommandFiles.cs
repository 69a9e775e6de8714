/*
 * Turns Mechanical model objects into settings on the LsDynaPart entries in _parts, writes the
 * solver input files, and produces the XML job command file and SEC input file that launch the
 * solve. The objects are section, hourglass, adaptivity and rigid-body inertia loads, plus command
 * snippets attached to bodies, springs and contacts. WriteInputFile opens the contact, part and
 * main input writers as fields and empties the stress initialization file. It then delegates the
 * deck to its writer overload and, on non-client solve sites, records the working directory and
 * generates the command files. CleanExit closes whichever of those writers were opened, and
 * several failures are reported through WriteMechanicalErrorMessage. Several file names, paths and
 * read-only rules depend on the application's major version from GetVersion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.Math;
using LSDynaSolverExtension.Constants;
using System.Data;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Core;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Geometry;
using System.IO;
using Melmedex.ACT.Interfaces.Common;
using System.Xml.Serialization;
using LSDynaSolverExtension.KeyWords;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.UserObject;
using LSDynaSolverExtension.KeyWords.Part;
using Melmedex.SolverManager.ServerLib;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Write LS-Dyna Model Template
    /// </summary>
    public partial class WBLSDynaModel
    {
        /// <summary>
        /// Walks from the analysis to its solver, then to the solver's Extension, its
        /// MechanicalExtensionAPI and finally the MechanicalApplication, and logs the message
        /// there. If any link is null or of another type, the message is dropped without notice.
        /// Being static, it needs only an analysis, not a model instance.
        /// </summary>
        internal static void WriteMechanicalErrorMessage(string errorMessage, IAnalysis analysis)
        {
            IUserSolver solver = analysis.Solver;

            if (solver != null)
            {
                Extension extension = ((IUserObject)solver).Extension as Extension;

                if (extension != null)
                {
                    MechanicalExtensionAPI api = extension.ExtensionAPI as MechanicalExtensionAPI;

                    if (api != null)
                    {
                        MechanicalApplication app = ((IApplicationExtAPI<Melmedex.ACT.Interfaces.Common.IMechanicalApplication>)api).Application as MechanicalApplication;

                        if (app != null)
                        {
                            app.LogError(errorMessage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only pyramid elements are checked here: when _hasPyramid is set, the pyramid error is
        /// logged and false is returned, otherwise true.
        /// </summary>
        private bool MeshIsValid()
        {
            bool valid = true;

            string PyramidErrorMsg = Properties.Resources.ID_PyramidDetected_Error;

            if (_hasPyramid)
            {
                WriteMechanicalErrorMessage(PyramidErrorMsg);
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Each non-suppressed command editor on the body's model idealization is parsed, and any
        /// material, EOS or hourglass text it yields is stored on the body's part as a snippet
        /// object tagged with id. Editors run in list order, so when two editors define the same
        /// keyword kind, the later one replaces the earlier one on the part.
        /// </summary>
        private void ProcessCommandObjectsForBody(IGeoBody geoBody, long id)
        {
            string mat;
            string eos;
            string hg;
            List<ICommandEditor> editors = Access.ModelIdealizationByBody(geoBody).CommandEditors;
            foreach (ICommandEditor ed in editors)
            {
                if (!ed.Suppressed)
                {
                    // Encoding.ASCII turns every non-ASCII character into '?', so the parser only
                    // ever sees 7-bit text.
                    byte[] cmdarray = System.Text.Encoding.ASCII.GetBytes(ed.Text);
                    MemoryStream stream = new MemoryStream(cmdarray);
                    StreamReader reader = new StreamReader(stream);
                    Parser cmdparser = new Parser(reader, id, _analysis);
                    mat = cmdparser.MaterialString;
                    eos = cmdparser.EosString;
                    hg = cmdparser.HourglassString;
                    // Precondition: a part wrapping geoBody must already be in _parts. Find
                    // returns null otherwise, and the assignments below dereference part.
                    LsDynaPart part = _parts.Find(o => o.Body == geoBody);
                    // A null or empty string means the snippet did not define that keyword, and
                    // the part keeps its previous value for it.
                    if (!string.IsNullOrEmpty(mat))
                    {
                        MaterialInSnippet m = new MaterialInSnippet(mat, id);
                        part.Material = m;
                    }
                    if (!string.IsNullOrEmpty(eos))
                    {
                        EosInSnippet e = new EosInSnippet(eos, id);
                        part.EquationOfState = e;
                    }
                    if (!string.IsNullOrEmpty(hg))
                    {
                        HourglassInSnippet h = new HourglassInSnippet(hg, id);
                        part.Hourglass = h;
                    }
                    reader.Close();
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Parses the spring's non-suppressed command editors like the body version, but uses only
        /// the material text. Text beginning with *MAT_SPRING becomes the spring material and text
        /// beginning with *MAT_DAMPER becomes the damping material. Any other material keyword is
        /// parsed and then not stored.
        /// </summary>
        private void processCommandObjectsForSpring(ISpringDataObject proto, long id, global::LSDynaSolverExtension.KeyWords.Part.SpringPart part)
        {
            string mat;
            List<ICommandEditor> editors = proto.CommandEditors;
            foreach (ICommandEditor ed in editors)
            {
                if (!ed.Suppressed)
                {
                    byte[] cmdarray = System.Text.Encoding.ASCII.GetBytes(ed.Text);
                    MemoryStream stream = new MemoryStream(cmdarray);
                    StreamReader reader = new StreamReader(stream);
                    Parser cmdparser = new Parser(reader, id, _analysis);
                    mat = cmdparser.MaterialString;
                    if (!string.IsNullOrEmpty(mat))
                    {
                        MaterialInSnippet m = new MaterialInSnippet(mat, id);
                        if (mat.StartsWith("*MAT_SPRING"))
                        {
                            part.Material = m;
                        }
                        else if (mat.StartsWith("*MAT_DAMPER"))
                        {
                            part.DampingMaterial = m;
                        }
                    }
                    reader.Close();
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// ContactParser rebuilds each active editor's text with the given ssid, msid, sstyp and
        /// mstyp values. Every iteration overwrites contactString, so only the last active editor's
        /// result is returned. With no active editor the result is the empty string.
        /// </summary>
        private string GetCommandObjectsForContact(IDualScopedContactDataObject contact, long ssid, long msid, long sstyp, long mstyp)
        {
            string contactString = "";
            List<ICommandEditor> editors = contact.CommandEditors;
            foreach (ICommandEditor ed in editors)
            {
                if (ed.Active())
                {
                    byte[] cmdarray = System.Text.Encoding.ASCII.GetBytes(ed.Text);
                    MemoryStream stream = new MemoryStream(cmdarray);
                    StreamReader reader = new StreamReader(stream);
                    ContactParser contactparser = new ContactParser(reader, ssid, msid, sstyp, mstyp);
                    contactString = contactparser.ContactString;
                    reader.Close();
                    stream.Close();
                }
            }

            return contactString;
        }

        /// <summary>
        /// The coordinate system comes from the body's model idealization, the same object that
        /// supplies the command editors above.
        /// </summary>
        private ICoordinateSystem GetCoordinateSystemForBody(IGeoBody geoBody)
        {
            return Access.ModelIdealizationByBody(geoBody).CoordinateSystem;
        }

        /// <summary>
        /// Equivalent to GetCoordinateSystemForBody(part.Body); the part must have its Body set.
        /// </summary>
        private ICoordinateSystem GetCoordinateSystemForPart(LsDynaPart part)
        {
            IGeoBody body = part.Body;
            return GetCoordinateSystemForBody(body);
        }

        /// <summary>
        /// Returns the Access.ResulCharts list itself when it has entries, and a new empty list
        /// otherwise.
        /// </summary>
        public List<IResulChartDataObject> ResultCharts
        {
            get
            {
                List<IResulChartDataObject> d = Access.ResulCharts;

                if (d.Any())
                {
                    return d;
                }
                else
                {
                    return new List<IResulChartDataObject>();
                }
            }
        }

        /// <summary>
        /// The major version number drives the SEC file names, the python and MPI paths and the
        /// read-only handling below.
        /// </summary>
        public int GetVersion()
        {
            return ApplicationConfiguration.DefaultConfiguration.VersionInfo.MajorVersion;
        }

        /// <summary>
        /// True when _badmesh is set or any of _emptyRemotes, _noncoincidentsjoints,
        /// _unsupportedjoints or _badcontacts holds an entry.
        /// </summary>
        public bool HasCriticalIssues()
        {
            if (_emptyRemotes.Any() || _noncoincidentsjoints.Any() || _badmesh || _unsupportedjoints.Any() || _badcontacts.Any())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Two independent checks can each set _badmesh and log their own error, so one call may
        /// log both messages. This method only ever sets the flag to true.
        /// </summary>
        public void CheckBadMesh()
        {
            if (Access != null)
            {
                //get MeshRigidBody
                MeshRigidBodyBehavior m = Access.GetMeshRigidBodyBehavior();

                // A mesh rigid-body behavior of Error counts as a bad mesh only while block
                // meshing is off.
                if (m == MeshRigidBodyBehavior.Error && Access.BlockMeshing == false)
                {
                    _badmesh = true;

                    string error = Properties.Resources.ID_BadMeshDimensionallyReduced;
                    WriteMechanicalErrorMessage(error);
                }
            }

            //Higher order element check
            if (_parts.Any(part =>
            {
                return part.HasInvalidHighOrderElements;
            }))
            {
                {
                    // One part with invalid higher-order elements is enough to mark the whole mesh
                    // bad.
                    _badmesh = true;

                    string error = Properties.Resources.ID_Unsupported_Higher_order_elements_detected;

                    WriteMechanicalErrorMessage(error);
                }
            }
        }

        /// <summary>
        /// The entity is removed from the scene collection, not merely made invisible, so showing
        /// it again requires adding it back.
        /// </summary>
        static void HideArrow(IGraphicsEntity entity, IMechanicalExtAPI main)
        {
            IGraphics graphics = main.Graphics;
            IGraphicsCollection scene = graphics.Scene;
            scene.Remove(entity);
        }

        #region script files
        /// <summary>
        /// Major version 16 or later writes SecInput.txt and older versions write SecInput2.txt.
        /// WriteSecInputFile uses this name.
        /// </summary>
        string SecinputFileName
        {
            get
            {
                if (GetVersion() >= 16)
                {
                    return "SecInput.txt";
                }
                else
                {
                    return "SecInput2.txt";
                }
            }
        }


        /// <summary>
        /// Uses the same version split to pick the launcher script that GenerateSecCommandsXml puts
        /// on the python command line.
        /// </summary>
        string RunSecScript
        {
            get
            {
                if (GetVersion() >= 16)
                {
                    return "runsec.py";
                }
                else
                {
                    return "runsec2.py";
                }
            }
        }
        #endregion

        /// <summary>
        /// Non-section loads give 0. A program-controlled formulation gives 5 for Section Solid ALE
        /// and 0 for every other type. Otherwise the formulation text is converted to the enum
        /// belonging to the section type, with the named member passed as the fallback, and its
        /// integer value is returned. Types outside the four listed give 0.
        /// </summary>
        long GetSectionFormulation(IUserLoad section)
        {
            if (section.Name != "Section")
            {
                return 0;
            }

            long formulation = 0;

            string formulationString = (string) (section.Properties.GetByName("Formulation").Value);
            string type = (string)(section.Properties.GetByName("Type").Value);

            // The comparison is against the resource text, so the property value must match that
            // string exactly.
            if (formulationString == global::LSDynaSolverExtension.Properties.Resources.ID_ProgramControlled)
            {
                switch (type)
                {
                    case "Section Solid ALE":
                        formulation = 5;
                        break;
                    default:
                        formulation = 0;
                        break;
                }

                return formulation;
            }

            switch (type)
            {
                case "Section Solid":
                    formulation = (int)FormulationExtension.ToEnum<SolidLsDynaFormulation>(formulationString, SolidLsDynaFormulation.SolidConstantStress);
                    break;
                case "Section Solid ALE":
                    formulation = (int)FormulationExtension.ToEnum<SolidAlelsDynaFormulation>(formulationString, SolidAlelsDynaFormulation.SolidAle);
                    break;
                case "Section Shell":
                    formulation = (int)FormulationExtension.ToEnum<ShellLsDynaFormulation>(formulationString, ShellLsDynaFormulation.ShellBelytschkoTsay);
                    break;
                case "Section Beam":
                    formulation = (int)FormulationExtension.ToEnum<BeamLsDynaFormulation>(formulationString, BeamLsDynaFormulation.BeamHughesLiu);
                    break;
                default:
                    break;
            }

            return formulation;
        }

        /// <summary>
        /// For each non-suppressed section, the selected component ids are matched to parts by
        /// RefId; ids without a part are skipped. Each matched part is marked customized with this
        /// section and its formulation. When several sections select one part, the last in
        /// _sections order sets Formulation and CustomizedSection. IsALE, ALE and Nip are only ever
        /// set here, never cleared.
        /// </summary>
        void AssignSections()
        {
            foreach (IUserLoad section in _sections)
            {
                if (!section.Suppressed)
                {
                    SelectionType selectionType;

                    int[] compIds = GetComponentIds(section, out selectionType);
                    long formulation = GetSectionFormulation(section);

                    foreach (int id in compIds)
                    {
                        LsDynaPart part = _parts.Find(o => o.RefId == id);
                        if (part != null)
                        {
                            switch ((string)section.Properties.GetByName("Type").Value)
                            {
                                case "Section Solid":

                                    break;
                                case "Section Beam":

                                    break;
                                case "Section Solid ALE":
                                    part.IsALE = true;

                                    AleDefinition def = new AleDefinition();
                                    def.Afac = Convert.ToDouble(((ISimPropertyGroup)section.Properties.GetByName("ALE Factors")).Properties.GetByName("Simple Average").Value);
                                    def.Bfac = Convert.ToDouble(((ISimPropertyGroup)section.Properties.GetByName("ALE Factors")).Properties.GetByName("Volume Weighting").Value);
                                    def.Cfac = Convert.ToDouble(((ISimPropertyGroup)section.Properties.GetByName("ALE Factors")).Properties.GetByName("Isoparametric Weighting").Value);
                                    def.Dfac = Convert.ToDouble(((ISimPropertyGroup)section.Properties.GetByName("ALE Factors")).Properties.GetByName("Equipotential Weighting").Value);
                                    def.Efac = Convert.ToDouble(((ISimPropertyGroup)section.Properties.GetByName("ALE Factors")).Properties.GetByName("Equilibrium Weighting").Value);
                                    def.Aafac = Convert.ToDouble(((ISimPropertyGroup)section.Properties.GetByName("ALE Factors")).Properties.GetByName("Advection Factor").Value);
                                    def.Start = Convert.ToDouble(((ISimPropertyGroup)section.Properties.GetByName("ALE Time Controls")).Properties.GetByName("start").Value);
                                    def.End = Convert.ToDouble(((ISimPropertyGroup)section.Properties.GetByName("ALE Time Controls")).Properties.GetByName("end").Value);

                                    part.ALE = def;
                                    break;

                                case "Section Shell":
                                    string nipStr = section.Properties.GetByName("NIP").ValueString;

                                    // When NIP is not program controlled, the ID_Point text is
                                    // removed and the rest is parsed as an integer. For example, 5
                                    // followed by that text leaves 5, so Nip becomes 5. Program
                                    // controlled leaves Nip unchanged.
                                    if (nipStr != Properties.Resources.ID_ProgramControlled)
                                    {
                                        string valStr = nipStr.Replace(Properties.Resources.ID_Point, "");
                                        long nip = Convert.ToInt32(valStr);
                                        part.Nip = nip;
                                    }
                                    break;
                                default:
                                    break;

                            }
                            // Formulation is applied for every section type, including Solid and
                            // Beam, whose cases otherwise do nothing.
                            part.Formulation = formulation;
                            part.IsCustomized = true;
                            part.CustomizedSection = section;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each non-suppressed hourglass load, sets the hourglass type and a new
        /// HourglassDefinition on every selected part found by RefId. Qm, Q1 and Q2 come from the
        /// Coefficients group. A program-controlled type leaves ht at 0. Any other text maps to
        /// LsDynaHourglass, with Standard passed as the fallback.
        /// </summary>
        void AssignHourglasses()
        {
            foreach (IUserLoad hg in _hourglasses)
            {
                if (!hg.Suppressed)
                {
                    //find parts
                    SelectionType selectionType;

                    int[] compIds = GetComponentIds(hg, out selectionType);

                    string hgType = (string)(hg.Properties.GetByName("Hourglass Type").Value);

                    long ht = 0;

                    if (hgType != global::LSDynaSolverExtension.Properties.Resources.ID_ProgramControlled)
                    {
                        ht = (int)FormulationExtension.ToEnum<LsDynaHourglass>(hgType, LsDynaHourglass.Standard);
                    }

                    foreach (int id in compIds)
                    {
                        LsDynaPart part = _parts.Find(o => o.RefId == id);
                        if (part != null)
                        {
                            part.HourglassType = ht;
                            HourglassDefinition def = new HourglassDefinition();
                            def.Qm = Convert.ToDouble(((ISimPropertyGroup)hg.Properties.GetByName("Coefficients")).Properties.GetByName("Hourglass").Value);
                            def.Q1 = Convert.ToDouble(((ISimPropertyGroup)hg.Properties.GetByName("Coefficients")).Properties.GetByName("Quadratic Bulk").Value);
                            def.Q2 = Convert.ToDouble(((ISimPropertyGroup)hg.Properties.GetByName("Coefficients")).Properties.GetByName("Linear Bulk").Value);
                            part.HourglassDef = def;
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Sets AdaptivityType on every selected part found by RefId, converting the Adaptivity
        /// Type text to LsDynaAdaptivity with H_Adaptive passed as the fallback. The conversion
        /// runs once per matched part.
        /// </summary>
        void AssignAdaptivity()
        {
            foreach (IUserLoad ad in _adapts)
            {
                if (!ad.Suppressed)
                {
                    //find parts
                    SelectionType selectionType;
                    int[] compIds = GetComponentIds(ad, out selectionType);

                    //AdaptivityType
                    string adType = (string)(ad.Properties.GetByName("Adaptivity Type").Value);

                    foreach (int id in compIds)
                    {
                        LsDynaPart part = _parts.Find(o => o.RefId == id);
                        if (part != null)
                        {
                            long at = (int)FormulationExtension.ToEnum<LsDynaAdaptivity>(adType, LsDynaAdaptivity.H_Adaptive);


                            part.AdaptivityType = at;

                        }

                    }
                }
            }
        }

        Quantity GetQuantityFromProperty(IUserLoad load, string propertyName)
        {
            ISimProperty p = load.Properties.GetByName(propertyName);

            string unitStr = p.UnitString;
            string s = p.Value.ToString();
            double val = Convert.ToDouble(s);
            Quantity q = new Quantity(val, unitStr);

            return q;
        }

        /// <summary>
        /// Same conversion as GetQuantityFromProperty, but the property is looked up in the given
        /// group.
        /// </summary>
        Quantity GetQuantityFromPropertyGroupProperty(IUserLoad load, ISimPropertyGroup group, string propertyName)
        {
            ISimProperty p = group.Properties.GetByName(propertyName);

            string unitStr = p.UnitString;
            string s = p.Value.ToString();
            double val = Convert.ToDouble(s);
            Quantity q = new Quantity(val, unitStr);

            return q;
        }

        /// <summary>
        /// For every non-suppressed inertia load, each selected part receives an Inertia and
        /// IsInertia is set. The origin comes from the load's top-level X, Y and Z Coordinate
        /// properties. The mass and six moment components come from its Inertia group. Values are
        /// read again for each part, so all selected parts of one load get equal values.
        /// </summary>
        void AssignRigidBodiesInertias()
        {
            foreach (IUserLoad i in _inertias)
            {
                if (!i.Suppressed)
                {
                    //find parts
                    SelectionType selectionType;
                    int[] compIds = GetComponentIds(i, out selectionType);

                    //Inertia -> Mass, XCoordinate, YCoordinate, ZCoordinate
                    // , MassMomentOfInertiaX, MassMomentOfInertiaY, MassMomentOfInertiaZ
                    //, MassMomentOfInertiaXY, MassMomentOfInertiaYZ, MassMomentOfInertiaXZ
                    foreach (int id in compIds)
                    {
                        LsDynaPart part = _parts.Find(o => o.RefId == id);
                        if (part != null)
                        {
                            //X,Y,Z Coordinates
                            Quantity XCoordinate = GetQuantityFromProperty(i, "X Coordinate");
                            Quantity YCoordinate = GetQuantityFromProperty(i, "Y Coordinate");
                            Quantity ZCoordinate = GetQuantityFromProperty(i, "Z Coordinate");

                            // Precondition: the Inertia property must be a property group.
                            // Otherwise as yields null, and the group lookups below dereference
                            // it.
                            ISimPropertyGroup group = i.Properties.GetByName("Inertia") as ISimPropertyGroup;

                            Quantity Mass = GetQuantityFromPropertyGroupProperty(i, group, "Mass");
                            Quantity Ixx = GetQuantityFromPropertyGroupProperty(i, group, "Mass Moment of Inertia X");
                            Quantity Iyy = GetQuantityFromPropertyGroupProperty(i, group, "Mass Moment of Inertia Y");
                            Quantity Izz = GetQuantityFromPropertyGroupProperty(i, group, "Mass Moment of Inertia Z");
                            Quantity Ixy = GetQuantityFromPropertyGroupProperty(i, group, "Mass Moment of Inertia XY");
                            Quantity Iyz = GetQuantityFromPropertyGroupProperty(i, group, "Mass Moment of Inertia YZ");
                            Quantity Ixz = GetQuantityFromPropertyGroupProperty(i, group, "Mass Moment of Inertia XZ");

                            Inertia inertia = new Inertia() { OriginX = XCoordinate, OriginY = YCoordinate, OriginZ = ZCoordinate, Mass = Mass, Ixx = Ixx, Iyy = Iyy, Izz = Izz, Ixy = Ixy, Iyz = Iyz, Ixz = Ixz };
                            part.IsInertia = true;
                            part.Inertia = inertia;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exports the deck to file. If the model was already generated, the input file in
        /// SolverFilesDirectory is copied over the target, replacing it. Otherwise the deck is
        /// written through WriteInputFile(writer). Exceptions are logged, not rethrown, and the
        /// method returns true in every case. Afterwards the _inputFile field is closed when set.
        /// </summary>
        public bool WriteExternalInputFile(string file)
        {
            try
            {
                if (file != null)
                {
                    if (Generated)
                    {
                        string inputfile = System.IO.Path.Combine(SolverFilesDirectory, InputFileName);
                        System.IO.File.Copy(inputfile, file, true);
                    }
                    else
                    {
                        StreamWriter writer = new StreamWriter(file);

                        WriteInputFile(writer);
                    }
                }
            }
            catch (Exception e)
            {
                WriteMechanicalErrorMessage(e.Message);
            }

            if (_inputFile != null)
            {
                _inputFile.Close();
            }

            return true;
        }

        /// <summary>
        /// Opens the contact, part and main input writers in SolverFilesDirectory, then empties the
        /// stress initialization file before the deck is written. Returns the overload's result, or
        /// false when an exception is caught first. IOException closes the writers directly, and
        /// keyword, contact and material exceptions close them through CleanExit. Other exceptions
        /// propagate. On success this method does not close the writers.
        /// </summary>
        public bool WriteInputFile()
        {
            bool bRet = false;
            try
            {
                _contactFile = new StreamWriter(System.IO.Path.Combine(SolverFilesDirectory, contactFileName));
                _partFile = new StreamWriter(System.IO.Path.Combine(SolverFilesDirectory, partFileName));

                _inputFile = new StreamWriter(System.IO.Path.Combine(SolverFilesDirectory, InputFileName));

                //empty cs file at first because there are appens in the loads
                CreateStressInitializationFile();

                bRet = WriteInputFile(_inputFile);


                // The working-directory attribute and the command files are produced only when the
                // solve site is not the client.
                MechanicalTools.SolveProcessSiteType site = Access.GetSolveProcessSiteType();

                if (site != SolveProcessSiteType.Client)
                {
                    UserSolver proxySolver = Solver as UserSolver;
                    if (proxySolver != null)
                    {
                        // The analysis working directory is stored on the solver under the
                        // attribute name AnalysisWorkingDir.
                        proxySolver.Attributes.SetValue("AnalysisWorkingDir", _analysis.WorkingDir);
                    }

                    GenerateXmlCommandFile();

                }
            }
            catch (IOException e)
            {
                if (_inputFile != null)
                {
                    _inputFile.Close();
                }
                if (_contactFile != null)
                {
                    _contactFile.Close();
                }
                if (_partFile != null)
                {
                    _partFile.Close();
                }
                Console.WriteLine(e);
                WriteMechanicalErrorMessage(e.Message);
            }
            catch (KeyWordFormatException k)
            {
                WriteMechanicalErrorMessage(k.Message);
                CleanExit();
            }
            catch (ContactException e)
            {
                WriteMechanicalErrorMessage(e.Message);
                CleanExit();
            }
            catch (MaterialException e)
            {
                WriteMechanicalErrorMessage(e.Message);
                CleanExit();
            }
            return bRet;
        }

        /// <summary>
        /// Closes each writer field that is non-null. The fields are not reset to null, and a
        /// second Close on a StreamWriter does nothing.
        /// </summary>
        protected void CleanExit()
        {
            if (_inputFile != null)
            {
                _inputFile.Close();
            }
            if (_contactFile != null)
            {
                _contactFile.Close();
            }
            if (_partFile != null)
            {
                _partFile.Close();
            }
        }

        #region command files
        /// <summary>
        /// Wraps the analysis and this model in a SolverEngine and passes it to the workbench
        /// overload. Being virtual, derived models can supply another command file path.
        /// </summary>
        protected virtual void GenerateXmlCommandFile()
        {
            SolverEngine solverEngine = new SolverEngine(_analysis, this);
            GenerateXmlCommandFile(solverEngine);
        }

        /// <summary>
        /// Create Commnand File for local scenario which includes solve manager folders / this mean NOT workbench environment
        /// </summary>
        protected void GenerateXmlCommandFile2(SolverEngine solverEngine)
        {
            // The read-only flag is cleared first so the StreamWriter can truncate an existing
            // commands.xml. The file is then left empty and closed, and
            // GenericCommands.GenerateCommandFile2 fills it.
            string filePath = System.IO.Path.Combine(SolverFilesDirectory, "commands.xml");
            if (System.IO.File.Exists(filePath))
            {
                new FileInfo(filePath).IsReadOnly = false;
            }
            StreamWriter cmdsfile = new StreamWriter(filePath, false);
            cmdsfile.Close();

            #region old
            //set arguments for solver

            string cs = solverEngine.CommandArguments;
            string solverString = solverEngine.SolverString;

            int cores = (int)NumberOfProcessors;

            // For MPP, the launched executable is the MPI launcher from solverEngine instead of
            // the solver binary, and the solver arguments stay the same.
            if (DistributedSolution == "MPP")
            {
                solverString = solverEngine.MPIRun;
            }

            // for local solution
            Dictionary<String, String> apps = new Dictionary<String, String>();
            Dictionary<String, String> app_args = new Dictionary<String, String>();
            Dictionary<String, String> env = new Dictionary<string, string>();

            //Execution Files

            //win32|winx64 ->solver
            string ex = null;
            // Paths are built from the install root variable name as literal %name% placeholders,
            // together with the RSM_PLATFORM placeholders. None of them is expanded here.
            string env_path = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName;

            // solverString is appended to the format string itself, so a brace in it would be read
            // by string.Format as a placeholder.
            ex = string.Format("%{0}%\\MELMEDEX\\bin\\%RSM_PLATFORM2%\\" + solverString, env_path);

            if (DistributedSolution == "MPP")
            {
                string mppDir = "9.1";

                if (GetVersion() == 16)
                {
                    mppDir = "9.1.2.1";
                }
                ex = string.Format("%{0}%\\commonfiles\\MPI\\Platform\\{1}\\%RSM_PLATFORM2%\\bin\\" + solverString,
                    env_path, mppDir);
            }

            apps["win32|winx64"] = ex;
            app_args["win32|winx64"] = cs;

            //linx64|linia32 -> solver
            ex = string.Format("%{0}%/Framework/bin/%RSM_PLATFORM1%/runwb2", env_path);
            apps["linx64|linia32"] = ex;

            ex = string.Format("%{0}%/melmedex/bin/%RSM_PLATFORM2%/" + solverString,
                        env_path);

            string args = string.Format("-cmd mono {0} {1} {2}", ex, "", cs);

            app_args["linx64|linia32"] = args;


            // The variable from the current process is copied into the job environment only when
            // it is set and not empty.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ANSYSLI_RESERVE_ID")))
            {
                env.Add("ANSYSLI_RESERVE_ID", Environment.GetEnvironmentVariable("ANSYSLI_RESERVE_ID"));
            }

            // Both dictionaries map a platform pattern to the executable or its arguments. The
            // pattern keys use | between platform names, such as win32|winx64.
            GenericCommands.GenerateCommandFile2(filePath, "LS-DYNA Solver", "LS-DYNA Solver", apps, app_args, env, cores, null);

            apps.Clear();
            app_args.Clear();

            //write read only 
            FileInfo fileInfo = new FileInfo(filePath);
            // The file is left read-only. A second call clears the flag before the StreamWriter
            // above truncates the file.
            fileInfo.IsReadOnly = true;

            #endregion
        }

        /// <summary>
        /// Create Commnand File for workbench scenario which includes workbench project folders / this mean NOT local environment
        /// </summary>
        protected void GenerateXmlCommandFile(SolverEngine solverEngine)
        {
            // Nothing is written unless Solver is a UserSolver whose Extension is an Extension. In
            // that case the SEC input file is not written either.
            UserSolver proxySolver = Solver as UserSolver;
            if (proxySolver != null)
            {
                Extension extension = proxySolver.Extension as Extension;
                if (extension != null)
                {
                    string filePath = System.IO.Path.Combine(SolverFilesDirectory, "commands.xml");

                    #region old
                    string env_path = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName;

                    // Writes commands.xml through GenerateSecCommandsXml. filePath names that same
                    // file, so the read-only flag below applies to it.
                    GenerateSecCommandsXml("commands.xml",
                        NumberOfProcessors,
                        "LS-DYNA Solver",
                        env_path);

                    // Before major version 16 the commands file is marked read-only once written.
                    // GenerateSecCommandsXml clears the flag before it reopens the file for
                    // writing.
                    if (GetVersion() < 16)
                    {
                        //write read only 
                        FileInfo fileInfo = new FileInfo(filePath);
                        fileInfo.IsReadOnly = true;
                    }
                    #endregion

                    WriteSecInputFile();

                }
            }
        }

        /// <summary>
        /// Writes the job command XML line by line: the cores count, one command named
        /// rsmCommandName, a python executable per platform, and arguments that run the SEC
        /// launcher script. Each WriteLine adds its own newline after the embedded "\n", so entries
        /// are separated by blank lines.
        /// </summary>
        void GenerateSecCommandsXml(string xmlName, long numberOfProcesses, string rsmCommandName, string installEnvVar)
        {
            string xmlFile = System.IO.Path.Combine(SolverFilesDirectory, xmlName);
            if (System.IO.File.Exists(xmlFile))
            {
                new FileInfo(xmlFile).IsReadOnly = false;
            }
            StreamWriter cmdsfile = new StreamWriter(xmlFile);

            cmdsfile.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8""?>" + "\n");

            cmdsfile.WriteLine(@"<jobCommands version=""2"" wait=""True"">" + "\n");

            cmdsfile.WriteLine("  <cores>" + numberOfProcesses + "</cores>" + "\n");

            cmdsfile.WriteLine("  <command name=\"" + rsmCommandName + "\">" + "\n");

            cmdsfile.WriteLine("    <application>" + "\n");

            // Picks the winx64 python path by version. Below 16 it is commonfiles/CPython/winx64.
            // Exactly 16 keeps the 2_7_3 path. 17 or later uses the 2_7_11 path.
            string cpythonPath = "commonfiles/CPython/2_7_3/winx64/Release";

            if (GetVersion() < 16)
            {
                cpythonPath = "commonfiles/CPython/winx64";
            }

            if (GetVersion() >= 17)
            {
                cpythonPath = "commonfiles/CPython/2_7_11/winx64/Release";
            }

            // Only the winx64 entry uses the version-dependent path; the win32 and Linux entries
            // are fixed.
            cmdsfile.WriteLine("      <app platform=\"winx64\">%" + installEnvVar + string.Format("%/{0}/python/python.exe</app>" + "\n", cpythonPath));
            cmdsfile.WriteLine("      <app platform=\"win32\">%" + installEnvVar + "%/commonfiles/CPython/win32/python/python.exe</app>" + "\n");
            cmdsfile.WriteLine("      <app platform=\"linx64\">%" + installEnvVar + "%/commonfiles/CPython/%RSM_PLATFORM2%/python/runpython</app>" + "\n");
            cmdsfile.WriteLine("      <app platform=\"linia32\">%" + installEnvVar + "%/commonfiles/CPython/%RSM_PLATFORM2%/python/runpython</app>" + "\n");
            cmdsfile.WriteLine("    </application>" + "\n");

            cmdsfile.WriteLine("    <arguments>" + "\n");

            string script = RunSecScript;
            // -E makes python ignore PYTHON* environment variables and -B stops it writing
            // bytecode files. Windows refers to the install root as %name%, while Linux uses
            // $name.
            cmdsfile.WriteLine("      <arg platform=\"win32|winx64\">-E -B " + "\"" + "%" + installEnvVar +
                string.Format("%/SEC/SolverExecutionController/{0}\"</arg>" + "\n", script));
            cmdsfile.WriteLine("      <arg platform=\"linia32|linx64\">-E -B " + "\"" + "$" + installEnvVar +
                string.Format("/SEC/SolverExecutionController/{0}\"</arg>" + "\n", script));

            cmdsfile.WriteLine("    </arguments>" + "\n");

            cmdsfile.WriteLine("  </command>" + "\n");

            cmdsfile.WriteLine("</jobCommands>" + "\n");
            cmdsfile.Close();



        }

        /// <summary>
        /// Writes the SEC input under the version-dependent name. An existing file has its
        /// read-only flag cleared first so the non-appending StreamWriter can overwrite it. The
        /// content comes from WriteSecInputFileImpl, and the writer is closed afterwards.
        /// </summary>
        void WriteSecInputFile()
        {
            string fileName = SecinputFileName;

            string secInputPath = System.IO.Path.Combine(SolverFilesDirectory, fileName);
            FileInfo readOnlyInputFile;

            if (System.IO.File.Exists(secInputPath))
            {
                readOnlyInputFile = new FileInfo(secInputPath);
                readOnlyInputFile.IsReadOnly = false;
            }

            StreamWriter secInput = new StreamWriter(secInputPath, false);

            WriteSecInputFileImpl(secInput);
            secInput.Close();
        }
        #endregion

    }

}
