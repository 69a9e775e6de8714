using System.Collections.Generic;
using System.IO;
using Melmedex.ACT.Interfaces.Geometry;
using LSDynaSolverExtension.KeyWords.Integration;
using LSDynaSolverExtension.KeyWords.Mat;
using LSDynaSolverExtension.KeyWords.Section;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Writes the section card, and where needed the integration card, for a beam body; which cards
    /// are written depends on IsCustomized and on Formulation.
    /// </summary>
    public class LsDynaBeamPart : LsDynaPart
    {
        #region Fields

        /// <summary>
        /// Replaced by the constructor argument when one is given, so it is null if a caller passes
        /// a null cross section.
        /// </summary>
        private readonly BeamSection _section = new BeamSection();
        private BeamSectionTypeEnum _beamSolverCrossSectionType;

        #endregion

        #region Constructor

        public LsDynaBeamPart(IGeoBody body, int id)
            : base(body, id)
        {
        }

        public LsDynaBeamPart(IGeoBody body, int id, BeamSection crossSection)
            : base(body, id)
        {
            _section = crossSection;
        }

        public LsDynaBeamPart(IGeoBody body, int id, BeamSection crossSection, BeamSectionTypeEnum beamSolverCrossSectionType)
            : base(body, id)
        {
            _section = crossSection;
            _beamSolverCrossSectionType = beamSolverCrossSectionType;
        }

        #endregion

        /// <summary>
        /// Writes nothing when customized and Formulation is none of 1, 2, 3, 4, 5, 6, 11 or 12.
        /// </summary>
        public override void WriteSection(StreamWriter file)
        {
            if (!IsCustomized)
            {
                var dynaSection = _section.GetDynaSection();
                dynaSection.ID = secid;

                // A negative qr points the solver at an integration card with the same ID, so the
                // section and integration must share secid and both be written.
                if (dynaSection.elform == 1)
                {
                    //This is a special case -> we must set qr=-ID so DYNA takes the cross section information from the section which is linked to this part.
                    dynaSection.qr = -dynaSection.ID;
                    //in this case we need to write an integration rule as well.
                    var integration = _section.GetIntegration();
                    integration.ID = secid;
                    file.Write(dynaSection);
                    file.Write(integration);
                }
                else
                {
                    //All other usual cases: Elementform != 1 ->write section only
                    file.Write(dynaSection);
                }
            }
            else //LS DYNA BEAM SECTION WHEN ELEMENT HAS BEEN CUSTOMIZED
            {
                // Formulations 1, 11, 4 and 5 are written like the uncustomized elform 1 case: a
                // section with qr = -secid plus a matching integration card.
                if (Formulation == 1 || Formulation == 11 || Formulation == 4 || Formulation == 5)
                {
                    var dynaSection = _section.GetDynaSection();
                    // The ID must be secid, because the integration card below is given the same
                    // value and qr is derived from it.
                    dynaSection.ID = secid;     // -> check WriteBeamCrossSections()
                    dynaSection.qr = -dynaSection.ID;
                    dynaSection.elform = Formulation;
                    var integration = _section.GetIntegration();
                    if (Formulation == 4 || Formulation == 5)
                    {
                        // Only an integrated section carries nsloc and ntloc, so any other section
                        // type is written unchanged.
                        var sectionIntegrated = dynaSection as SectionBeamIntegrated;
                        if (sectionIntegrated != null)
                        {
                            //set shear center displacement to 0
                            sectionIntegrated.nsloc = 0;
                            sectionIntegrated.ntloc = 0;
                        }
                    }
                    integration.ID = secid;
                    file.Write(dynaSection);
                    file.Write(integration);
                }
                else if (Formulation == 2 || Formulation == 12)
                {
                    // GetIntegration is called twice here, once for the icst type and once for the
                    // CST dimensions.
                    var integrationType = _section.GetIntegration().icst;
                    // If the integration is not CST, nothing is written for this part, not even a
                    // section card.
                    var integration = _section.GetIntegration() as IntegrationBeamCst;
                    if (integration != null)
                    {
                        // Same cross section properties are used for CST and moment integration point calculation
                        // The mechanical beam profile class uses different notation
                        // Rename the variables for clear referencing them in the section card
                        var t1 = integration.D1;
                        var t2 = integration.D2;
                        var tf1 = integration.D3;
                        var tf2 = integration.D4;
                        var h1 = integration.D5;
                        var h2 = integration.D6;

                        // The resultant section takes its stype and its six dimensions from the
                        // CST integration and is written alone, with no integration card.
                        var alternativeSection = new SectionResultantAlternative
                        {
                            elform = Formulation,
                            // The value 0.833 is used for the current beam cross section implementation of the mapper
                            shrf = 0.833,
                            stype = integrationType,
                            D1 = t1,
                            D2 = t2,
                            D3 = tf1,
                            D4 = tf2,
                            D5 = h1,
                            D6 = h2,
                            ID = secid
                        };
                        file.Write(alternativeSection);
                    }
                }
                else if (Formulation == 3)
                {
                    //prepare a truss section -> in this context, we don't need the user defined cross section and therefore only write basic values to LS-DYNA
                    var truss = new SectionTruss
                    {
                        ID = secid,
                        elform = Formulation,
                        shrf = 0.833,
                        A = _section.CrossSectionArea
                    };
                    file.Write(truss);
                }
                else if (Formulation == 6)
                {
                    // scoor is fixed at 2 and the area is copied from the cross section; vol, iner
                    // and cid are filled in only for the discrete beam option.
                    var cable = new SectionDiscreteCable
                    {
                        ID = secid,
                        elform = Formulation,
                        // The value 0.833 is used for the current beam cross section implementation of the mapper
                        shrf = 0.833,
                        ca = _section.CrossSectionArea,
                        scoor = 2
                    };

                    //Section for the elementary variables like density, stiffness and diameter is added to element
                    //In this case, the material has already be written in global context -> we can reuse it.
                    if (CustomizedSection != null)
                    {
                        // Without this group or with any other option, only the cable section is
                        // written and Material is left unchanged.
                        var controlGroup = CustomizedSection.Properties.GetByName("Discrete and Cable Controls") as Melmedex.ACT.Interfaces.UserObject.ISimPropertyGroup;
                        if (controlGroup != null)
                        {
                            var option = controlGroup.Properties.GetByName("Option");
                            // Only this branch and the cable branch replace Material, so it must
                            // be set before the material card is written.
                            if (option.ValueString == LSDynaSolverExtension.ID_DiscreteBeam)
                            {
                                var tr = GetValue(controlGroup, "Longitudinal Stiffness X");
                                var ts = GetValue(controlGroup, "Longitudinal Stiffness Y");
                                var tt = GetValue(controlGroup, "Longitudinal Stiffness Z");

                                var rr = GetValue(controlGroup, "Torsional Stiffness X");
                                var rs = GetValue(controlGroup, "Torsional Stiffness Y");
                                var rt = GetValue(controlGroup, "Torsional Stiffness Z");

                                var ri = GetValue(controlGroup, "Mass Moment of Inertia");
                                var ca = GetValue(controlGroup, "Volume");
                                var cs = controlGroup.Properties.GetByName("Coordinate System")
                                    .Value as Melmedex.ACT.Interfaces.Analysis.ICoordinateSystem;

                                // FOR MESHLESS APPROACH:
                                // WRITE VOLUME INTO SECTION CARD ATTRIBUTE VOL
                                cable.vol = ca;
                                cable.iner = ri;
                                // Without a coordinate system, cid keeps its default.
                                if (cs != null)
                                    cable.cid = cs.Id;

                                //the material stays the same as in the body and its ID is transferred to the material card ID
                                var material = this.Body.Material as Melmedex.EngineeringData.Material.IMaterial;
                                //pass body-density to stiffness material
                                var density = material.GetDensity();

                                var materialProperties = new MatLinearElasticDiscreteBeam
                                {
                                    ID = ID,
                                    ro = density,
                                    tkr = tr,
                                    tks = ts,
                                    tkt = tt,
                                    rkr = rr,
                                    rks = rs,
                                    rkt = rt,
                                };

                                Material = materialProperties;

                            }
                            else if (option.ValueString == LSDynaSolverExtension.ID_Cable)
                            {
                                //write a material card
                                var cMaterial = new MatCableDiscreteBeam();
                                // Material is set only if Create returns a MatCableDiscreteBeam;
                                // otherwise the previous material stays.
                                var cMat = cMaterial.Create(Body.Material as Melmedex.EngineeringData.Material.IMaterial);

                                var cMatProps = cMat as MatCableDiscreteBeam;
                                if (cMatProps != null)
                                {
                                    cMatProps.ID = ID;
                                    Material = cMatProps;
                                }
                            }
                        }
                    }

                    file.Write(cable);
                }
            }
        }
        #region Methods

        /// <summary>
        /// Used as the element formulation when none is customized.
        /// </summary>
        protected override int GetDefaultElementFormulation()
        {
            return 1;
        }

        public override void RegisterElement(PartElement element)
        {
        }

        public override void UnRegisterElement(PartElement element)
        {
        }

        #endregion

        #region Properties

        public BeamSection CrossSection { get { return _section; } }

        public BeamSectionTypeEnum BeamSolverCrossSectionType { get { return _beamSolverCrossSectionType; } }

        #endregion

        /// <summary>
        /// Installs an integration rule built from mesh cells and nodes and switches the reported
        /// type to GeneralBeam, whatever type was given in the constructor.
        /// </summary>
        public void SetUserDefinedIntegration(Dictionary<uint, List<int>> cells, Dictionary<uint, double[]> nodes, string unitSystem)
        {
            _section.SetUserIntegrationRule(cells, nodes, unitSystem);
            _beamSolverCrossSectionType = BeamSectionTypeEnum.GeneralBeam;
        }

    }
}
