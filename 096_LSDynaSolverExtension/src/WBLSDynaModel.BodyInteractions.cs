/*
 * Turns the analysis's active body interactions and spot welds into LS-DYNA contact and constraint
 * keywords and writes them to a keyword stream. WriteBodyInteractions drives most of the work: for
 * each interaction it builds a Contact, may pass it to GetCustomizedContact to apply the user's
 * detail properties, writes any attached curves and then the contact, and adds force transducers
 * and, when wire bodies are involved, an extra AUTOMATIC_GENERAL contact. The part-set helpers
 * split a scoping into wire (line) bodies and other bodies; an empty scoping stands for every body
 * in the geometry. Tracker checks decide which bodies get a force transducer, and WriteSpotWelds
 * emits one node-pair spot weld per valid spot-weld object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Units;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords.Boundary;
using LSDynaSolverExtension.KeyWords.Constrained;
using LSDynaSolverExtension.KeyWords.Contact;
using LSDynaSolverExtension.KeyWords.Define;
using LSDynaSolverExtension.KeyWords.Initial;
using LSDynaSolverExtension.KeyWords.Load;
using LSDynaSolverExtension.KeyWords.ALE;
using LSDynaSolverExtension.KeyWords.Part;
using LSDynaSolverExtension.KeyWords.Rigid;
using LSDynaSolverExtension.KeyWords.Section;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        #region Private Methods
        /// <summary>
        /// Applies the user's Common, Advanced, Eroding and Interference control groups to a
        /// contact keyword and returns it, possibly as a different object. Eroding and interference
        /// options replace the keyword with a ContactEroding or ContactInterference that takes a
        /// deep copy of the fields already set, so callers must use the returned value rather than
        /// the one passed in.
        /// </summary>
        private Contact GetCustomizedContact(Contact contactKeyWord, IContactDataObject contact)
        {   
            // Captured before any replacement so that the eroding, forming and interference checks
            // below all test the option the caller chose.
            string mainOption = contactKeyWord.MainOption;
            IUserLoad userObject = GetContactProperty(contact, _analysis);
            ISimPropertyGroup commonControls = userObject.Properties.GetByName("Common Controls") as ISimPropertyGroup;
            ISimPropertyGroup advancedControls = userObject.Properties.GetByName("Advanced Controls") as ISimPropertyGroup;

            //Common Controls
            if (commonControls != null)
            {
                // These five values overwrite what the caller set, including the vdc default of 10
                // from WriteBodyInteractions; when the Common Controls group is absent, those
                // defaults stay.
                var slaveSF = Convert.ToDouble(commonControls.Properties.GetByName("Slave Penalty Scale Factor").Value);
                var masterSF = Convert.ToDouble(commonControls.Properties.GetByName("Master Penalty Scale Factor").Value);
                // Birth time is forced non-negative, while death time is stored as the negative of
                // its magnitude. For example, a death time entered as 0.5 or -0.5 is written as
                // -0.5.
                var birthTime = Math.Abs(Convert.ToDouble(commonControls.Properties.GetByName("Birth Time").Value));
                var deathTime = -Math.Abs(Convert.ToDouble(commonControls.Properties.GetByName("Death Time").Value));
                var viscDam = Convert.ToDouble(commonControls.Properties.GetByName("Viscous damping coefficient").Value);
                contactKeyWord.bt = birthTime;
                contactKeyWord.dt = deathTime;
                contactKeyWord.vdc = viscDam;
                contactKeyWord.sfs = slaveSF;
                contactKeyWord.sfm = masterSF;

                //Advanced controls
                if (contactKeyWord.ContactA != null)
                {
                    if (advancedControls != null)
                    {
                        ISimProperty softConstraintForm = advancedControls.Properties.GetByName("Soft Constraint Formulation");
                        // The formulation choice maps to SOFT values 0, 1, 2 and 4. If the text
                        // matches none of the IDs, soft keeps whatever GetContactA set.
                        if (softConstraintForm.ValueString == LSDynaSolverExtension.ID_Penalty)
                        {
                            contactKeyWord.ContactA.soft = 0;
                        }
                        if (softConstraintForm.ValueString == LSDynaSolverExtension.ID_SoftConstraint)
                        {
                            contactKeyWord.ContactA.soft = 1;
                        }
                        if (softConstraintForm.ValueString == LSDynaSolverExtension.ID_SegmentBased)
                        {
                            contactKeyWord.ContactA.soft = 2;
                            // Segment-based options are read only for SOFT=2. The choices map to
                            // SBOPT 2, 1, 3, 4 and 5 in the order checked, and an unmatched option
                            // leaves sbopt unchanged.
                            ISimProperty segmentBasedOptions = advancedControls.Properties.GetByName("Segment Based Contact Options");
                            if (segmentBasedOptions != null)
                            {
                                if (segmentBasedOptions.ValueString == LSDynaSolverExtension.ID_PlanerSegmentsOption)
                                {
                                    contactKeyWord.ContactA.sbopt = 2;
                                }
                                else if (segmentBasedOptions.ValueString == LSDynaSolverExtension.ID_Pinball_Edge_Edge_Option)
                                {
                                    contactKeyWord.ContactA.sbopt = 1;
                                }
                                else if (segmentBasedOptions.ValueString == LSDynaSolverExtension.ID_WarpedSegmentChecking)
                                {
                                    contactKeyWord.ContactA.sbopt = 3;
                                }
                                else if (segmentBasedOptions.ValueString == LSDynaSolverExtension.ID_SlidingOption)
                                {
                                    contactKeyWord.ContactA.sbopt = 4;
                                }
                                else if (segmentBasedOptions.ValueString == LSDynaSolverExtension.ID_WarpedSegmentCheckingAndSlidingOption)
                                {
                                    contactKeyWord.ContactA.sbopt = 5;
                                }
                            }
                        }
                        if (softConstraintForm.ValueString == LSDynaSolverExtension.ID_ConstraintForForming)
                        {
                            contactKeyWord.ContactA.soft = 4;
                        }

                        // Scale factor and search depth are applied whatever formulation was
                        // chosen, including when none matched.
                        var softConstraintSF = Convert.ToDouble(advancedControls.Properties.GetByName("Soft Constraint Scale Factor").Value);
                        contactKeyWord.ContactA.softscl = softConstraintSF;

                        var searchDepth = Convert.ToInt32(advancedControls.Properties.GetByName("Depth").Value);
                        contactKeyWord.ContactA.depth = searchDepth;
                    }
                }

            }
            if (advancedControls != null)
            {
                // Thicknesses are read with the Length unit through GetValue. A magnitude not
                // above Epsilon is treated as "not set", so a zero entry leaves sst or mst at its
                // existing value.
                var slaveOptionalThickness = GetValue(userObject, advancedControls.Name, "Optional Thickness for Slave Surface", "Length");
                var masterOptionalThickness = GetValue(userObject, advancedControls.Name, "Optional Thickness for Master Surface", "Length");
                if (Math.Abs(slaveOptionalThickness) > Epsilon)
                {
                    contactKeyWord.sst = slaveOptionalThickness;
                }
                if (Math.Abs(masterOptionalThickness) > Epsilon)
                {
                    contactKeyWord.mst = masterOptionalThickness;
                }

                if (contactKeyWord.ContactB != null)
                {
                    // Unlike the surface thicknesses, the solid-element thickness is copied even
                    // when it is zero.
                    var solidElementOptionalThickness = GetValue(userObject, advancedControls.Name, "Optional Solid Element Thickness", "Length");
                    contactKeyWord.ContactB.sldthk = solidElementOptionalThickness;
                }
            }

            //Eroding Controls
            if (mainOption.StartsWith("ERODING"))
            {
                // Each eroding flag defaults to 0 and becomes 1 only when the matching option ID
                // is selected; when the Eroding Controls group is absent, all three stay 0.
                long isym = 0;
                long iadj = 0;
                long erosop = 0;
                ISimPropertyGroup erodingControls = userObject.Properties.GetByName("Eroding Controls") as ISimPropertyGroup;
                if (erodingControls != null)
                {
                    var symmetryPlaneOption = erodingControls.Properties.GetByName("Symmetry Plane Option").ValueString;
                    var interiorErodingNodeOption = erodingControls.Properties.GetByName("Erosion Interior Node Option").ValueString;
                    var solidElementsTreatment = erodingControls.Properties.GetByName("Solid Elements Treatment").ValueString;
                    if (symmetryPlaneOption == LSDynaSolverExtension.ID_SetSymmetryPlaneOptionBoundaryConstraints)
                    {
                        isym = 1;
                    }
                    if (interiorErodingNodeOption == LSDynaSolverExtension.ID_InteriorErodingContactCanOccur)
                    {
                        erosop = 1;
                    }
                    if (solidElementsTreatment == LSDynaSolverExtension.ID_SolidElementFacesAreIncludedIfTheyAreOnTheBoundary)
                    {
                        iadj = 1;
                    }
                }
                var contactEroding = new ContactEroding { isym = isym, iadj = iadj, erosop = erosop };
                // DeepCloneFields carries over every field set so far onto the new eroding
                // keyword; MainOption is then set explicitly so the ERODING option is kept on the
                // replacement.
                contactEroding.DeepCloneFields(contactKeyWord);
                contactEroding.MainOption = contactKeyWord.MainOption;
                contactKeyWord = contactEroding;
            }

            // Because the second prefix includes the first, this holds only for main options
            // beginning with FORMING_ONE_WAY_SURFACE, which get sstyp 0.
            if (mainOption.StartsWith("FORMING") && mainOption.StartsWith("FORMING_ONE_WAY_SURFACE"))
            {
                contactKeyWord.sstyp = 0;
            }

            if (mainOption.EndsWith("INTERFERENCE"))
            {
                var objects = _analysis.UserObjects.ToList();
                // Interference loading is added only when the analysis has at least one
                // unsuppressed user load named DynamicRelaxation; otherwise the INTERFERENCE
                // contact is returned without a curve.
                var dynamicRelaxationObjects = objects.FindAll(o =>
                {
                    var userLoad = o as UserLoad;
                    return userLoad != null && o.Name == "DynamicRelaxation" && !userLoad.Suppressed;
                });
                if (dynamicRelaxationObjects.Any())
                {
                    var interferenceControls = userObject.Properties.GetByName("Interference Controls") as ISimPropertyGroup;
                    if (interferenceControls != null)
                    {
                        // The stiffness scale factor is wrapped with its unit string so that
                        // GetDynamicRelaxationCurve receives a quantity with units rather than a
                        // bare number.
                        var stiffScaleFactorProperty = interferenceControls.Properties.GetByName("Stiffness Scale factor");
                        var unit = stiffScaleFactorProperty.UnitString;
                        var valueAsString = stiffScaleFactorProperty.Value.ToString();
                        var value = Convert.ToDouble(valueAsString);
                        var quantity = new Melmedex.Core.Units.Quantity(value, unit);

                        DefineCurve curve = GetDynamicRelaxationCurve(quantity);

                        // lcid1 points at the new dynamic relaxation curve and lcid2 is set to 0.
                        var contactInterferenceKeyWord = new ContactInterference
                        {
                            lcid1 = curve.ID,
                            lcid2 = 0,
                        };

                        // The curve is attached to the keyword so that
                        // WriteContactCustomDefinition writes it into the same file along with the
                        // contact.
                        contactInterferenceKeyWord.Curves.Add(curve);

                        contactInterferenceKeyWord.DeepCloneFields(contactKeyWord);
                        contactInterferenceKeyWord.MainOption = contactKeyWord.MainOption;
                        contactKeyWord = contactInterferenceKeyWord;
                    }
                }
            }

            return contactKeyWord;
        }

        private void WriteContactCustomDefinition(StreamWriter file, Contact newContact)
        {
            // Writes each curve held by the contact. WriteBodyInteractions calls this before
            // writing the contact itself, so the curve a contact references appears ahead of it in
            // the file.
            var curves = newContact.Curves;
            foreach (var curve in curves)
            {
                file.Write(curve);
            }
        }

        /// <summary>
        /// Writes a copy of the contact as AUTOMATIC_GENERAL under a freshly allocated contact ID.
        /// Nothing is written if the contact already uses that option, but a new ID is still drawn
        /// from GetNewContactId.
        /// </summary>
        private void WriteAutomaticGeneralForLineBodies(StreamWriter file, Contact contact,
            ISingleScopedContactDataObject obj)
        {
            //Contact to be send as AUTOMATIC_GENERAL itself may has "Line Body:Yes", thus contact should be regenerated.
            long contactId2 = GetNewContactId();
            var newContact = new Contact { MainOption = "AUTOMATIC_GENERAL" };
            // DeepCloneFields runs after the initializer, and the ID is assigned afterwards so
            // that the copy does not keep the ID of the source contact.
            newContact.DeepCloneFields(contact);
            newContact.ID = contactId2;
            if (contact.MainOption != "AUTOMATIC_GENERAL")
            {
                file.Write(newContact);
            }
        }

        /// <summary>
        /// True when any model part's body is a wire (line) body.
        /// </summary>
        private bool ModelHasLineBodies()
        {
            var lineBody = _parts.FirstOrDefault(o => (o.Body).BodyType == GeoBodyTypeEnum.GeoBodyWire);
            if (lineBody != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the contact's scoping includes a wire body. An empty scoping counts as true,
        /// because an empty selection stands for the whole model. Ids that do not resolve to an
        /// IGeoBody are skipped.
        /// </summary>
        private bool ContactContainsLineBodies(ISingleScopedContactDataObject contact)
        {
            IList<int> ids = GetComponent(contact).Ids;
            if (ids.Any())
            {
                if (ids.Select(componentid => _analysis.GeoData.GeoEntityById(componentid) as IGeoBody)
                    .Any(body => body != null && body.BodyType == GeoBodyTypeEnum.GeoBodyWire))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets sid to a new component ID and writes a part set of the wire bodies in the contact's
        /// scope. When there are none, sid stays 0 and nothing is written.
        /// </summary>
        private void writeLineBodySetForBodyInteraction(StreamWriter file, ISingleScopedContactDataObject contact, out int sid)
        {
            sid = 0;
            List<int> list = GetBeamSetForBodyInteraction(contact);
            if (list.Any())
            {
                sid = GetNewComponentId();
                WritePartSet(file, sid, list);
            }
        }

        /// <summary>
        /// Counterpart of the method above for non-wire bodies: it writes a part set only when the
        /// list is non-empty, and otherwise returns sid = 0.
        /// </summary>
        private void writeNonLineBodySetForBodyInteraction(StreamWriter file, ISingleScopedContactDataObject contact, out int sid)
        {
            sid = 0;
            List<int> list = GetNonBeamSetForBodyInteraction(contact); ;
            if (list.Any())
            {
                sid = GetNewComponentId();
                WritePartSet(file, sid, list);
            }
        }

        /// <summary>
        /// When the scoping is empty, the ID list is filled with every body of every part in every
        /// assembly. The wire bodies are then taken away. For example, with scoped ids [1, 2, 3]
        /// where 2 is a wire body, the result is [1, 3].
        /// </summary>
        private List<int> GetNonBeamSetForBodyInteraction(ISingleScopedContactDataObject contact)
        {
            IList<int> All = GetComponent(contact).Ids; if (!All.Any())
            {
                IGeoData geoData = _analysis.GeoData;
                foreach (IGeoAssembly assembly in geoData.Assemblies)
                {
                    foreach (IGeoPart part in assembly.Parts)
                    {
                        foreach (IBaseGeoBody body in part.Bodies)
                        {
                            All.Add(body.Id);
                        }
                    }
                }
            }
            List<int> lineBodies = GetBeamSetForBodyInteraction(contact);
            List<int> NonLineBodies = new List<int>();
            foreach (int i in All)
            { NonLineBodies.Add(i); }
            // List.Remove drops only the first match, so an id that appears twice in the scoping
            // keeps one copy.
            foreach (int i in lineBodies)
            { NonLineBodies.Remove(i); }
            return NonLineBodies;
        }

        /// <summary>
        /// Collects the ids in the contact's scope, or in the whole geometry when the scoping is
        /// empty, whose entity resolves to an IGeoBody of wire type.
        /// </summary>
        private List<int> GetBeamSetForBodyInteraction(ISingleScopedContactDataObject contact)
        {
            IList<int> All = GetComponent(contact).Ids;
            if (!All.Any())
            {
                IGeoData geoData = _analysis.GeoData; foreach (IGeoAssembly assembly in geoData.Assemblies)
                {
                    foreach (IGeoPart part in assembly.Parts)
                    {
                        foreach (IBaseGeoBody body in part.Bodies)
                        {
                            All.Add(body.Id);
                        }
                    }
                }
            }
            List<int> LineBodies = new List<int>();
            foreach (int i in All)
            {
                IGeoBody body = _analysis.GeoData.GeoEntityById(i) as IGeoBody;
                if (body != null)
                {
                    if (body.BodyType == GeoBodyTypeEnum.GeoBodyWire)
                    {
                        LineBodies.Add(body.Id);
                    }
                }
            }
            return LineBodies;
        }
        /// <summary>
        /// Writes one contact keyword per active body interaction, in collection order.
        /// Spotweld-type interactions are instead written as reinforcement constraints. Each
        /// contact is followed by its identifier entry and by force transducers for tracked bodies.
        /// </summary>
        private void WriteBodyInteractions(StreamWriter file)
        {
            foreach (ISingleScopedContactDataObject obj in _bodiesinteractions)
            {
                if (!obj.Active()) continue;
                if (obj.ContactType == ContactTypeEnum.Spotweld)
                {
                    WriteBodyInteractionReinforcement(file, obj);
                    continue;
                }
                bool customContactNeeded = false;
                bool sendAutomaticGeneralForLineBodies = false;
                bool isThermal = IsThermalModel;
                bool isTargetBased = false;
                // Besides the main option, this reports whether user customization has to be
                // applied and whether the interaction is target based; target-based contacts never
                // receive the extra line-body contact.
                var mainOption = GetContactMainOption(obj, out customContactNeeded, isThermal, out isTargetBased);
                ContactA contactA = GetContactA(obj);
                ContactB contactB = GetContactB();
                // The contact keeps the interaction's Id, and vdc starts at 10 until
                // GetCustomizedContact replaces it.
                var contact = new Contact()
                {
                    ID = obj.Id,
                    MainOption = mainOption,
                    vdc = 10,
                    ContactA = contactA,
                    ContactB = contactB
                };

                // An empty geometry selection gives sstyp 5. Otherwise the selection is written as
                // a part component, and its ID becomes ssid with both surface types set to 2.
                if (!obj.GeometrySelection.Ids.Any())
                {
                    contact.sstyp = 5;
                }
                else
                {
                    int compId;
                    WriteSingleComponentForDataObject(obj, file, ComponentType.PartComponent, out compId);
                    contact.ssid = compId;
                    contact.sstyp = 2;
                    contact.mstyp = 2;
                }
                // Only frictional and frictionless interactions set friction data and qualify for
                // the extra AUTOMATIC_GENERAL line-body contact; other contact types skip it.
                switch (obj.ContactType)
                {
                    case ContactTypeEnum.Frictional:
                        contact.fs = obj.FrictionCoefficient;
                        contact.fd = obj.DynamicFrictionCoefficient;
                        contact.dc = obj.DecayFrictionConstant;
                        sendAutomaticGeneralForLineBodies = true;
                        break;
                    case ContactTypeEnum.Frictionless:
                        sendAutomaticGeneralForLineBodies = true;
                        break;
                }
                if (customContactNeeded)
                {
                    // The reassignment matters because customization may return a replacement
                    // eroding or interference keyword. Curves are written before the contact.
                    contact = GetCustomizedContact(contact, obj);
                    WriteContactCustomDefinition(file, contact);
                }
                file.Write(contact);
                WriteContactIdentifier(obj, _contactFile);
                WriteContactForceTransducer(file, obj, _contactFile);
                var problemHasLineBodies = false;
                {
                    // The extra contact is needed only when the model has wire bodies, this
                    // contact's scope (or the whole model, for an empty scope) includes one, and
                    // the contact is not target based.
                    problemHasLineBodies = ModelHasLineBodies() && ContactContainsLineBodies(obj)
                                                    && !isTargetBased;
                }

                if (!sendAutomaticGeneralForLineBodies ||
                    !problemHasLineBodies)
                {
                    continue;
                }

                WriteAutomaticGeneralForLineBodies(file, contact, obj);
            }
        }

        /// <summary>
        /// Writes a suppressed-aware Lagrange-in-solid constraint. The reinforcement components are
        /// written first, and their IDs become slave and master with both types set to 0.
        /// </summary>
        private void WriteBodyInteractionReinforcement(StreamWriter file, ISingleScopedContactDataObject obj)
        {
            if (obj.Suppressed)
            {
                return;
            }
            var lagrangeInSolid = new ConstrainedLagarangeInSolid();
            int compSlave;
            int compMaster;
            WriteReinforcementComponentForDataObject(obj, file, out compSlave, out compMaster);
            lagrangeInSolid.slave = compSlave;
            lagrangeInSolid.master = compMaster;
            lagrangeInSolid.sstyp = 0;
            lagrangeInSolid.mstyp = 0;
            file.Write(lagrangeInSolid);
        }

        /// <summary>
        /// Writes a FORCE_TRANSDUCER_PENALTY keyword for a given slave set. When sstyp is 5, it is
        /// replaced by a new part set holding every model part's RefId with sstyp 2, so the keyword
        /// always points at an explicit set.
        /// </summary>
        private void WriteContactForceTransducer(StreamWriter file, long ssid, long sstyp)
        {
            Contact @lock = new Contact { MainOption = "FORCE_TRANSDUCER_PENALTY" };
            @lock.ssid = ssid;
            @lock.sstyp = sstyp;

            if (sstyp == 5)
            {
                var sid = GetNewComponentId();
                @lock.ssid = sid;
                @lock.sstyp = 2;
                var partRefIds = _parts.Select(part => part.RefId).ToList();
                WritePartSet(file, sid, partRefIds);
            }

            file.Write(@lock);
        }

        /// <summary>
        /// For each body in scope (every part when the selection is empty) that a tracker follows,
        /// writes a penalty force transducer. The slave is a part set of all the other scoped
        /// bodies and the master is that body's part. For example, with scope [10, 11, 12] and 11
        /// tracked, the set holds {10, 12} and msid is the part ID of 11.
        /// </summary>
        private void WriteContactForceTransducer(StreamWriter file, ISingleScopedContactDataObject contact, StreamWriter transducerFile)
        {
            IList<int> ids = contact.GeometrySelection.Ids;
            List<int> partRefIds;
            if (ids.Count == 0)
            {
                partRefIds = _parts.Select(part => part.RefId).ToList();
            }
            else
            {
                partRefIds = ids.ToList();
            }

            foreach (var refid in partRefIds)
            {
                if (!BodyBelongsToBodyContactTracker(refid)) continue;

                // A new contact ID and component ID are drawn for every tracked body, even when
                // the keyword is then skipped.
                var keyId = GetNewContactId();
                var newContact = new Contact { ID = keyId, MainOption = "FORCE_TRANSDUCER_PENALTY" };
                var sid = GetNewComponentId();
                newContact.ssid = sid;
                newContact.sstyp = 2;
                var partsList = partRefIds.ToList();
                partsList.Remove(refid);
                if (partsList.Any())
                {
                    WritePartSet(file, sid, partsList);
                    var part = _parts.Find(o => o.RefId == refid);
                    if (part != null)
                    {
                        // mstyp 3 means the master is given by a single part ID; it is set only
                        // when a part with this RefId is found, and otherwise msid and mstyp keep
                        // their defaults.
                        newContact.msid = part.ID;
                        newContact.mstyp = 3;
                    }
                    file.Write(newContact);
                    // Each line records the interaction name and Id, the transducer keyword ID and
                    // the body RefId, so results can later be matched to the transducer.
                    var transducerInfo = $"Transducer {contact.Name} {contact.Id} {keyId} {refid}";
                    if (transducerFile != null)
                    {
                        transducerFile.WriteLine(transducerInfo);
                    }
                }
                else
                {
                    // A body that is the only one in scope has nothing to act as the slave side,
                    // so it gets a warning and no transducer.
                    var message = LSDynaSolverExtension.ID_BodyContactTrackerWithOnePart;
                    WriteMechanicalWarningMessage(message, _analysis);
                }
            }
        }

        /// <summary>
        /// With no analysis, every body is treated as tracked. Otherwise a body counts if a Body
        /// Contact Tracker or a body-interaction result chart selects it.
        /// </summary>
        private bool BodyBelongsToBodyContactTracker(int refid)
        {
            if (_analysis == null)
                return true;

            return BodyBelongsToBodyContactTracker(refid, _analysis) || BodyBelongsToResultChartTracker(refid, Access);
        }

        /// <summary>
        /// Gathers the geometry ids from every unsuppressed load object named "Body Contact
        /// Tracker" whose Geometry property is an ISelectionInfo, then tests whether refid is among
        /// them.
        /// </summary>
        internal static bool BodyBelongsToBodyContactTracker(int refid, IAnalysis analysis)
        {
            List<int> BodyRefIdsInTracker = new List<int>();
            var bodyContactTrackers = analysis.LoadObjects.ToList().FindAll(o => o.Name == "Body Contact Tracker");
            if (bodyContactTrackers.Any())
            {
                foreach (var bodyContactTracker in bodyContactTrackers)
                {
                    if (bodyContactTracker.Suppressed) continue;
                    var selection = bodyContactTracker.Properties.GetByName("Geometry").Value as ISelectionInfo;
                    if (selection == null) continue;
                    IEnumerable<int> ids = selection.Ids;
                    BodyRefIdsInTracker.AddRange(ids);
                }
                if (BodyRefIdsInTracker.Contains(refid))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same test against result charts: only unsuppressed charts that TrackersUtils classes as
        /// body-interaction trackers and that have a geometry selection contribute ids. A null
        /// access returns false.
        /// </summary>
        internal static bool BodyBelongsToResultChartTracker(int refid, ISimulationDataAccess access)
        {
            List<int> BodyRefIdsInTracker = new List<int>();
            if (access != null)
            {
                var resultChartTrackers = access.ResulCharts;
                if (resultChartTrackers.Any())
                {
                    foreach (var rchTracker in resultChartTrackers)
                    {
                        if (rchTracker.Suppressed) continue;

                        if (!TrackersUtils.IsBodyInteractionTracker(rchTracker))
                            continue;

                        var selection = rchTracker.GeometrySelection;
                        if (selection == null) continue;
                        IEnumerable<int> ids = selection.Ids;
                        BodyRefIdsInTracker.AddRange(ids);
                    }

                    if (BodyRefIdsInTracker.Contains(refid))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes one ConstrainedSpotWeldId per active spot weld, joining the first mesh node of
        /// each side. Only the first id of each selection is used, and a spot weld with an empty
        /// selection on either side is silently skipped.
        /// </summary>
        private void WriteSpotWelds(StreamWriter file)
        {
            foreach (IDualScopedContactDataObject spotwd in _spotwelds)
            {
                if (!spotwd.Active()) continue;
                var first = spotwd.MobileGeometry;
                var second = spotwd.ReferenceGeometry;
                var firstType = spotwd.MobileGeometry.GeometrySelectionType();
                var secondType = spotwd.ReferenceGeometry.GeometrySelectionType();
                IList<int> IdsFirst = first.Ids;
                IList<int> IdsSecond = second.Ids;
                var spotweld = new ConstrainedSpotWeldId { ID = spotwd.Id };
                if (IdsFirst.Any() && IdsSecond.Any())
                {
                    int IdFirst = IdsFirst[0];
                    int IdSecond = IdsSecond[0];
                    int NodeIDFirst = 0;
                    int NodeIDSecond = 0;
                    //Point Builder Spot Weld
                    if (firstType == GeometrySelectionTypeEnum.MeshVertex)
                    {
                        var nids = _analysis.MeshData.MeshRegionById(IdFirst).NodeIds;
                        if (nids.Any())
                        {
                            NodeIDFirst = nids[0];
                        }
                    }
                    //Spot Weld By Component
                    if (firstType == GeometrySelectionTypeEnum.NamedSelection)
                    {
                        // For a named selection, the first member id of the component replaces the
                        // selection id before its mesh region is looked up.
                        IdFirst = _analysis.ComponentById(first.Id).Ids[0];
                        var nids = _analysis.MeshData.MeshRegionById(IdFirst).NodeIds;
                        if (nids.Any())
                        {
                            NodeIDFirst = nids[0];
                        }
                    }
                    //Point Builder Spot Weld
                    if (secondType == GeometrySelectionTypeEnum.MeshVertex)
                    {
                        var nids = _analysis.MeshData.MeshRegionById(IdSecond).NodeIds;
                        if (nids.Any())
                        {
                            NodeIDSecond = nids[0];
                        }
                    }
                    //Spot Weld By Component
                    if (secondType == GeometrySelectionTypeEnum.NamedSelection)
                    {
                        IdSecond = _analysis.ComponentById(second.Id).Ids[0];
                        var nids = _analysis.MeshData.MeshRegionById(IdSecond).NodeIds;
                        if (nids.Any())
                        {
                            NodeIDSecond = nids[0];
                        }
                    }
                    // Failure limits are set only for force-based breakability. The normal and
                    // shear limits and exponents are converted to the user unit system; otherwise
                    // sn, ss, n and m keep their defaults.
                    if (spotwd.BreakabilityCriteria == BreakabilityCriteriaEnum.Force)
                    {
                        if (spotwd.ContactBreakability is IForceBreakability breakability)
                        {
                            double snForce = UnitConverter.ConvertToUserUnitSystem(breakability.NormalForceLimit);
                            double ssForce = UnitConverter.ConvertToUserUnitSystem(breakability.ShearForceLimit);
                            double nExp = UnitConverter.ConvertToUserUnitSystem(breakability.NormalForceExponent);
                            double mExp = UnitConverter.ConvertToUserUnitSystem(breakability.ShearForceExponent);
                            spotweld.sn = snForce;
                            spotweld.ss = ssForce;
                            spotweld.n = nExp;
                            spotweld.m = mExp;
                        }
                    }
                    // A node ID of 0 means no node was found on that side, either because the
                    // selection type is neither of the two handled or because the region has no
                    // nodes. The weld is then reported and not written.
                    if (NodeIDSecond == 0 || NodeIDFirst == 0)
                    {
                        var message = "Spotweld (" + spotwd.Name +
                                  ") is not properly defined onto the mesh. It is skipped";
                        WriteMechanicalWarningMessage(message, Analysis);
                    }
                    else
                    {
                        spotweld.n1 = NodeIDFirst;
                        spotweld.n2 = NodeIDSecond;
                        file.Write(spotweld);
                    }
                }
            }
        }
        #endregion

    }
}
