/*
 * Converts the analysis's contact and drawbead objects into solver keyword records written to an
 * output stream. Each active contact first has its surface components written, which yields the
 * set ids and types the keyword refers to. It then either takes its text from active command
 * editors or becomes a Contact or Contact2D keyword. The main option comes from a user
 * ContactProperty load object linked to the contact, and otherwise from a default chosen by
 * contact type and behavior. Bonded contacts get offset-based thicknesses and may be swapped for a
 * tiebreak or tied single-surface keyword, depending on the mobile geometry's cell type. Each
 * drawbead emits a box, a force curve, an extra node constraint and a drawbead contact, in that
 * order.
 */
using MechanicalTools;
using LSDynaSolverExtension.KeyWords.Contact;

using System;
using System.IO;
using System.Linq;
using System.IO.Compression;
using System.Security;

using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.Utilities;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Common;
using Melmedex.ACTLSDYNA.Interfaces;

using Melmedex.ACT.Interfaces.Common;
using LSDynaSolverExtension.KeyWords;
using LSDynaSolverExtension.KeyWords.Section;
using LSDynaSolverExtension.KeyWords.Control;
using LSDynaSolverExtension.KeyWords.Load;
using LSDynaSolverExtension.KeyWords.Constrained;
using LSDynaSolverExtension.KeyWords.Database;
using LSDynaSolverExtension.KeyWords.Define;
using LSDynaSolverExtension.KeyWords.Mat;

namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        #region Contact Data
        /// <summary>
        /// Picks the 2D main option from type and behavior alone, without consulting contact
        /// property objects or the thermal flag. Bonded types give the one-way tied option for
        /// Asymmetric or Program behavior and the two-way tied option otherwise. Frictional and
        /// frictionless types give node-to-surface, except Program, which gives surface-to-surface.
        /// Any other type leaves the option empty, and Write2DContacts then throws for that contact
        /// before writing a keyword.
        /// </summary>
        private static string GetDefault2DContactMainOption(IDualScopedContactDataObject contact)
        {
            var ctype = contact.ContactType;
            var cbehavior = contact.ContactBehavior;
            var option = "";
            if (ctype == ContactTypeEnum.Bonded || ctype == ContactTypeEnum.BondedAutomatic)
            {
                switch (cbehavior)
                {
                    case ContactBehaviorEnum.Asymmetric:
                        option = "AUTOMATIC_TIED_ONE_WAY";
                        break;
                    case ContactBehaviorEnum.Program:
                        option = "AUTOMATIC_TIED_ONE_WAY";
                        break;
                    default:
                        option = "AUTOMATIC_TIED";
                        break;
                }
            }

            if ((ctype == ContactTypeEnum.Frictionless) || (ctype == ContactTypeEnum.Frictional))
            {
                switch (cbehavior)
                {
                    case ContactBehaviorEnum.Asymmetric:
                        option = "AUTOMATIC_NODE_TO_SURFACE";
                        break;
                    case ContactBehaviorEnum.Program:
                        option = "AUTOMATIC_SURFACE_TO_SURFACE";
                        break;
                    default:
                        option = "AUTOMATIC_NODE_TO_SURFACE";
                        break;
                }
            }

            return option;
        }

        /// <summary>
        /// Convenience overload bound to this model's _analysis. The customization flag is
        /// discarded, so callers get only the formulation string, which stays ID_ProgramControlled
        /// when no property applies.
        /// </summary>
        private string GetCustomFormulation(IDualScopedContactDataObject contact)
        {
            bool b;
            return GetCustomFormulation(contact, _analysis, out b);
        }

        /// <summary>
        /// Builds the first optional card. For Asymmetric or Program behavior the card is returned
        /// exactly as constructed. For every other behavior soft=2, sbopt=3 and depth=5 are set,
        /// and bonded types then reset soft to 0. Example: a Symmetric Bonded contact gets soft 0,
        /// sbopt 3, depth 5, while a Symmetric Frictional one gets soft 2.
        /// </summary>
        private static ContactA GetContactA(IContactDataObject contact)
        {
            var a = new ContactA();
            if (!((contact.ContactBehavior == ContactBehaviorEnum.Asymmetric) || (contact.ContactBehavior == ContactBehaviorEnum.Program)))
            {
                a.soft = 2;
                a.sbopt = 3;
                a.depth = 5;
                if ((contact.ContactType == ContactTypeEnum.Bonded) || (contact.ContactType == ContactTypeEnum.BondedAutomatic))
                {
                    a.soft = 0;
                }
            }

            return a;
        }
        /// <summary>
        /// Returns a fresh second card with the class's own defaults; no field is set here.
        /// </summary>
        private static ContactB GetContactB()
        {
            var b = new ContactB();
            return b;
        }

        /// <summary>
        /// Finds the user load object named ContactProperty that is linked to this contact. The
        /// link is made by passing the object's Contact property value through
        /// GetIdFromDecoratedName and comparing the result with the contact's Id; suppressed
        /// objects are skipped. When several match, Find returns the first in analysis load order.
        /// Returns null if the contact is not an IDataObject or if nothing matches.
        /// </summary>
        private static IUserLoad GetContactProperty(IContactDataObject contact, IAnalysis analysis)
        {
            var LoadCol = analysis.LoadObjects.ToList();
            var PropertyCol = LoadCol.FindAll(o => o.Name == "ContactProperty");
            var dataObject = contact as IDataObject;
            if (dataObject != null)
            {
                var id = dataObject.Id;
                if (PropertyCol.Any())
                {
                    var contactproperty = PropertyCol.Find(o => (GetIdFromDecoratedName((string)o.Properties.GetByName("Contact").Value) == id) && !o.Suppressed);
                    return contactproperty;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps a linked property's Type to a dual-surface formulation, using the mobile geometry's
        /// cell type and the contact behavior. bcustomized becomes true as soon as a property is
        /// found, even when the Type or the cell type matches no branch and the result stays
        /// ID_ProgramControlled. Symmetric and AutoAsymmetric behaviors pick the two-way
        /// surface-to-surface variants; every other behavior picks the one-way or nodes variant.
        /// </summary>
        private static string GetCustomFormulation(IDualScopedContactDataObject contact, IAnalysis analysis, out bool bcustomized)
        {
            var formulation = LSDynaSolverExtension.ID_ProgramControlled;
            var contactproperty = GetContactProperty(contact, analysis);

            bcustomized = false;

            if (contactproperty != null)
            {
                bcustomized = true;
                // The cell type is read only when a property exists, and it decides between the
                // surface and node variants below.
                var celltype = GetGeometryType(contact.MobileGeometry, analysis);
                var type = contactproperty.Properties.GetByName("Type").ValueString;
                if (type == LSDynaSolverExtension.ID_Eroding)
                {
                    // Eroding accepts QuadTet as well as Quad, whereas Forming and Interference
                    // accept only Quad. A Point cell always gets the nodes variant, and any other
                    // cell type leaves the result program controlled.
                    if ((celltype == GeoCellTypeEnum.Quad) || (celltype == GeoCellTypeEnum.QuadTet))
                    {
                        switch (contact.ContactBehavior)
                        {
                            case ContactBehaviorEnum.Symmetric:
                                formulation = "ERODING_SURFACE_TO_SURFACE";
                                break;
                            case ContactBehaviorEnum.AutoAsymmetric:
                                formulation = "ERODING_SURFACE_TO_SURFACE";
                                break;
                            default:
                                formulation = "ERODING_NODES_TO_SURFACE";
                                break;
                        }
                    }
                    if (celltype == GeoCellTypeEnum.Point)
                    {
                        formulation = "ERODING_NODES_TO_SURFACE";
                    }
                }
                else if (type == LSDynaSolverExtension.ID_Rigid)
                {
                    // Rigid-body formulations ignore the cell type; only the behavior chooses
                    // between two-way and one-way.
                    switch (contact.ContactBehavior)
                    {
                        case ContactBehaviorEnum.Symmetric:
                            formulation = "RIGID_BODY_TWO_WAY_TO_RIGID_BODY";
                            break;
                        case ContactBehaviorEnum.AutoAsymmetric:
                            formulation = "RIGID_BODY_TWO_WAY_TO_RIGID_BODY";
                            break;
                        default:
                            formulation = "RIGID_BODY_ONE_WAY_TO_RIGID_BODY";
                            break;
                    }
                }
                else if (type == LSDynaSolverExtension.ID_Drawbead)
                {
                    // Drawbead ignores both the cell type and the behavior.
                    formulation = "DRAWBEAD";
                }
                else if (type == LSDynaSolverExtension.ID_Forming)
                {
                    // A QuadTet mobile geometry matches neither test here, so a Forming property
                    // on it leaves the result program controlled.
                    if (celltype == GeoCellTypeEnum.Quad)
                    {
                        switch (contact.ContactBehavior)
                        {
                            case ContactBehaviorEnum.Symmetric:
                                formulation = "FORMING_SURFACE_TO_SURFACE";
                                break;
                            case ContactBehaviorEnum.AutoAsymmetric:
                                formulation = "FORMING_SURFACE_TO_SURFACE";
                                break;
                            default:
                                formulation = "FORMING_ONE_WAY_SURFACE_TO_SURFACE";
                                break;
                        }
                    }
                    if (celltype == GeoCellTypeEnum.Point)
                    {
                        formulation = "FORMING_NODES_TO_SURFACE";
                    }
                }
                else if (type == LSDynaSolverExtension.ID_Interference)
                {
                    // Uses the same cell-type and behavior rules as Forming, with the interference
                    // keyword names.
                    if (celltype == GeoCellTypeEnum.Quad)
                    {
                        switch (contact.ContactBehavior)
                        {
                            case ContactBehaviorEnum.Symmetric:
                                formulation = "SURFACE_TO_SURFACE_INTERFERENCE";
                                break;
                            case ContactBehaviorEnum.AutoAsymmetric:
                                formulation = "SURFACE_TO_SURFACE_INTERFERENCE";
                                break;
                            default:
                                formulation = "ONE_WAY_SURFACE_TO_SURFACE_INTERFERENCE";
                                break;
                        }
                    }
                    if (celltype == GeoCellTypeEnum.Point)
                    {
                        formulation = "NODES_TO_SURFACE_INTERFERENCE";
                    }
                }
            }

            return formulation;
        }

        /// <summary>
        /// Single-surface counterpart that consults neither cell type nor behavior. Eroding,
        /// General and SingleSurfaceOnly each map to one option, and only SingleSurfaceOnly raises
        /// bSingleSurfaceOnly. As in the dual overload, a found property sets bcustomized even if
        /// its Type matches none of these.
        /// </summary>
        private static string GetCustomFormulation(ISingleScopedContactDataObject contact, IAnalysis analysis, out bool bcustomized, out bool bSingleSurfaceOnly)
        {
            var formulation = LSDynaSolverExtension.ID_ProgramControlled;
            var contactproperty = GetContactProperty(contact, analysis);

            bcustomized = false;
            bSingleSurfaceOnly = false ;

            if (contactproperty != null)
            {
                bcustomized = true;
                var type = contactproperty.Properties.GetByName("Type").ValueString;
                if (type == LSDynaSolverExtension.ID_Eroding)
                {
                    formulation = "ERODING_SINGLE_SURFACE";
                }
                else if (type == LSDynaSolverExtension.ID_General)
                {
                    formulation = "AUTOMATIC_GENERAL";
                }
                else if (type == LSDynaSolverExtension.ID_SingleSurfaceOnly)
                {
                    formulation = "AUTOMATIC_SINGLE_SURFACE";
                    bSingleSurfaceOnly = true;
                }
            }

            return formulation;
        }

        /// <summary>
        /// Instance wrappers that bind this model's _analysis to the static resolvers below.
        /// </summary>
        private string GetContactMainOption(IDualScopedContactDataObject contactObj, out bool bcustomized, bool isthermal)
        {
            return GetContactMainOption(contactObj, out bcustomized, _analysis, isthermal);
        }
        private string GetContactMainOption(ISingleScopedContactDataObject contactObj, out bool bcustomized, bool isthermal, out bool bSingleSurfaceOnly)
        {
            return GetContactMainOption(contactObj, out bcustomized, _analysis, isthermal, out  bSingleSurfaceOnly);
        }

        /// <summary>
        /// Resolves the option in two steps. The custom formulation from a linked property wins,
        /// and GetDefaultContactMainOption is asked only when that step yields
        /// ID_ProgramControlled, with the thermal flag passed through. bcustomized reports whether
        /// a property was found, not which step produced the option. Example: a Forming property on
        /// a QuadTet mobile geometry stays program controlled, so the default option is used while
        /// bcustomized is true.
        /// </summary>
        private static string GetContactMainOption(IDualScopedContactDataObject contactObj, out bool bcustomized, IAnalysis analysis, bool isthermal)
        {
            bcustomized = false;
            var option = GetCustomFormulation(contactObj, analysis, out bcustomized);

            if (option == LSDynaSolverExtension.ID_ProgramControlled)
            {
                option = GetDefaultContactMainOption(contactObj, analysis, isthermal);
            }

            return option;
        }

        /// <summary>
        /// Uses the same two-step resolution for single-scoped contacts. bSingleSurfaceOnly is set
        /// only by the custom step, and it is false whenever the default is used.
        /// </summary>
        private static string GetContactMainOption(ISingleScopedContactDataObject contactObj, out bool bcustomized, IAnalysis analysis, bool isthermal, out bool bSingleSurfaceOnly)
        {
            var option = GetCustomFormulation(contactObj, analysis, out bcustomized, out bSingleSurfaceOnly);

            if (option == LSDynaSolverExtension.ID_ProgramControlled)
            {
                option = GetDefaultContactMainOption(contactObj, analysis, isthermal);
            }

            return option;
        }

        /// <summary>
        /// Appends one line with the object's Name followed by its Id twice, separated by spaces;
        /// for example, Name Frictional with Id 7 gives "Frictional 7 7". An object that is not an
        /// IDataObject, or a null writer, produces nothing.
        /// </summary>
        private void WriteContactIdentifier(IContactDataObject obj, StreamWriter file)
        {
            var dataObject = obj as IDataObject;
            if(dataObject != null)
            {
                var line = dataObject.Name + @" " + dataObject.Id + @" " + dataObject.Id;

                if (file != null)
                    file.WriteLine(line);
            }
        }

        /// <summary>
        /// Writes the 3D contact keywords. For each active contact the order is: its surface
        /// components into file, its identifier line into _contactFile, then either command-editor
        /// text or a Contact keyword. Inactive contacts write nothing. An unsupported type throws
        /// ContactException after its components and identifier line have already been written.
        /// </summary>
        private void WriteContacts(StreamWriter file)
        {
            foreach(var contact in _contacts)
            {
                if (contact.Active())
                {
                    var b = contact.ContactType;

                    // Geometry is single or dual identified
                    int ssid, msid, sstyp, mstyp;
                    // This call must come first because the ids and types it returns are
                    // referenced both by the keyword and by the command-object path below.
                    WriteContactComponentsForDataObject(contact, file, out ssid, out msid, out sstyp, out mstyp);

                    // Contain identifer in contact file
                    WriteContactIdentifier(contact, _contactFile);

                    // Contact with commands
                    var hascommand = contact.CommandEditors.Any() && contact.CommandEditors.FirstOrDefault(o => o.Active()) != null;
                    // One active command editor is enough to replace the generated keyword
                    // entirely; inactive editors are ignored.
                    if (!hascommand)
                    {
                        // Get main option
                        var thermal = IsThermalModel;
                        bool bcustomized;
                        // bcustomized decides later whether the customized fields and the custom
                        // definition are written.
                        var dwmaster = GetContactMainOption(contact, out bcustomized, thermal);

                        // Both cards go on every generated 3D contact. GetBondedContact may
                        // replace the keyword object, but it first calls DeepCloneFields with the
                        // original so that values set here are copied over.
                        var m_contactA = GetContactA(contact);
                        var m_contactB = GetContactB();

                        // Standard associativity and default values
                        Contact k = new Contact
                        {
                            ID = contact.Id,
                            ssid = ssid,
                            sstyp = sstyp,
                            msid = msid,
                            mstyp = mstyp,
                            spr = 1,
                            mpr = 1,
                            MainOption = dwmaster,
                            vdc = 10,
                            ContactA = m_contactA,
                            ContactB = m_contactB
                        };

                        // Set contact parameters
                        switch (b)
                        {
                            // Bonded types are adjusted first and then jump into the shared
                            // Frictionless tail. Frictional sets its static, dynamic and decay
                            // friction values before jumping there, so every supported type ends
                            // at the same write.
                            case ContactTypeEnum.Bonded:
                                k = GetBondedContact(k, contact);
                                goto case ContactTypeEnum.Frictionless;
                            case ContactTypeEnum.BondedAutomatic:
                                k = GetBondedContact(k, contact);
                                goto case ContactTypeEnum.Frictionless;
                            case ContactTypeEnum.Frictional:
                                k.fs = contact.FrictionCoefficient;
                                k.fd = contact.DynamicFrictionCoefficient;
                                k.dc = contact.DecayFrictionConstant;
                                goto case ContactTypeEnum.Frictionless;
                            case ContactTypeEnum.Frictionless:
                                // Because of the fall-through, bonded contacts reach this point
                                // too, and this test keeps the thermal option off them. Frictional
                                // and frictionless contacts get a default ContactThermalOption
                                // only in a thermal model.
                                if (b == ContactTypeEnum.Frictionless || b == ContactTypeEnum.Frictional)
                                {
                                    if (IsThermalModel)
                                    {
                                        k.IsThermal = true;
                                        var thermalOption = new ContactThermalOption();
                                        k.ThermalOption = thermalOption;
                                    }
                                }

                                // Customization runs after the bonded replacement, so it acts on
                                // whichever keyword object GetBondedContact returned. The custom
                                // definition is written before the keyword itself.
                                if (bcustomized)
                                {
                                    k = GetCustomizedContact(k, contact);
                                    WriteContactCustomDefinition(file, k);
                                }

                                file.Write(k);
                                break;
                            // Any contact type other than the four handled above is rejected.
                            default:
                                throw new ContactException(contact, LSDynaSolverExtension.IDUnsupportContactError);
                        }
                    }
                    else
                    {
                        // Deal with command objects
                        var comment = GetCommandObjectsForContact(contact, ssid, msid, sstyp, mstyp);
                        // On the command-editor path, the text built from the editors and the
                        // component ids is written in place of a generated keyword.
                        file.Write(comment);
                    }
                }
            }
        }

        // Write 2D contacts
        private void Write2DContacts(StreamWriter file)
        {
            // Contacts
            foreach (var contact in _contacts)
            {
                // Follows the same per-contact order as WriteContacts but builds a Contact2D. Its
                // option comes from GetDefault2DContactMainOption, so contact properties and the
                // thermal flag are never consulted. It also gets no bonded adjustment, no custom
                // fields and no A or B cards.
                if (contact.Active())
                {
                    // Get contact 
                    var b = contact.ContactType;

                    // Geometry is single or dual identified
                    int ssid, msid, sstyp, mstyp;
                    WriteContactComponentsForDataObject(contact, file, out ssid, out msid, out sstyp, out mstyp);

                    // Contain identifer in contact file
                    WriteContactIdentifier(contact, _contactFile);

                    // Contact with commands
                    var hascommand = contact.CommandEditors.Any() && contact.CommandEditors.FirstOrDefault(o => o.Active()) != null;
                    if (!hascommand)
                    {
                        // Get main option
                        var dwmaster = GetDefault2DContactMainOption(contact);

                        // Standard associativity and default values
                        var k = new Contact2D
                        {
                            ID = contact.Id,
                            sids = -ssid,
                            sidm = -msid,
                            MainOption = dwmaster
                        };

                        // Set contact parameters
                        switch (b)
                        {
                            // Surface ids are negated when copied into sids and sidm, and sstyp
                            // and mstyp are not stored in the 2D keyword. Only Frictional sets
                            // friction values, then every supported type falls through to the same
                            // write.
                            case ContactTypeEnum.Frictional:
                                k.fs = contact.FrictionCoefficient;
                                k.fd = contact.DynamicFrictionCoefficient;
                                k.dc = contact.DecayFrictionConstant;

                                goto case ContactTypeEnum.Frictionless;
                            case ContactTypeEnum.Frictionless:
                                goto case ContactTypeEnum.Bonded;
                            case ContactTypeEnum.Bonded:
                                goto case ContactTypeEnum.BondedAutomatic;
                            case ContactTypeEnum.BondedAutomatic:
                                file.Write(k);
                                break;
                            default:
                                throw new ContactException(contact, LSDynaSolverExtension.IDUnsupportContactError);
                        }
                    }
                    else
                    {
                        // Deal with command objects
                        var comment = GetCommandObjectsForContact(contact, ssid, msid, sstyp, mstyp);
                        file.Write(comment);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one group of records for each unsuppressed drawbead. Scalar inputs and the
        /// bending-force curve are read first. The tooling movement group and its coordinate system
        /// must both be present; otherwise nothing is written for that drawbead. The write order is
        /// component sets, box, curve, extra node constraint, and finally the contact that refers
        /// to the box and curve ids.
        /// </summary>
        private void WriteDrawbeads(StreamWriter @file)
        {
            foreach (var drawbead in _drawbeads)
            {
                if(!drawbead.Suppressed)
                {
                    var depth = GetValue(drawbead, "Drawbead Depth", "Length");
                    // The cast to long truncates NIP toward zero, so 3.9 becomes 3.
                    var nc = (long)GetValue(drawbead, "NIP", "Dimensionless");
                    var fric = GetValue(drawbead, "Friction", "Dimensionless");
                    var radius = GetValue(drawbead, "Radius", "Length");
                    // Get drawbead stiffness
                    DefineCurve cf = GetCustomTabularLoadVariation(drawbead, "Bending Force", "Drawbead Depth", "Bending Force", "Length", "Stiffness");

                    // Get tooling movement
                    var movement = drawbead.Properties.GetByName("Tooling Movement") as ISimPropertyGroup;
                    if (movement != null)
                    {
                        var coord = movement.Properties.GetByName("Coordinate System").Value as ICoordinateSystem;
                        if(coord != null)
                        {
                            var cid = coord.Id;
                            var valuestring = movement.Properties.GetByName("Direction").ValueString;
                            var direction = 1;
                            // Direction text that matches none of the three values keeps the
                            // default of 1, the same as X; Y gives 2 and Z gives 3.
                            if (valuestring == LSDynaSolverExtension.ID_ToolingXDirection)
                                direction = 1;
                            else if (valuestring == LSDynaSolverExtension.ID_ToolingYDirection)
                                direction = 2;
                            else if (valuestring == LSDynaSolverExtension.ID_ToolingZDirection)
                                direction = 3;

                            // Get tool surface
                            var box = new DefineBoxDrawbead();

                            // Get surface
                            var drawbeadlines = drawbead.Properties.GetByName("Draw Bead Lines") as ISimPropertyGroup;
                            var blank = drawbead.Properties.GetByName("Blank") as ISimPropertyGroup;
                            var die = drawbead.Properties.GetByName("Die") as ISimPropertyGroup;

                            int slaveid, slavesid, pid, diepid;
                            // The drawbead lines are written twice. As a part component they give
                            // slaveid, used by the box and as the contact's ssid. As a nodal
                            // component they give slavesid, which is tied to the die below. The
                            // blank gives pid and the die gives diepid.
                            WriteSingleComponentForDataObject(drawbeadlines, file, ComponentType.PartComponent, out slaveid);
                            WriteSingleComponentForDataObject(drawbeadlines, file, ComponentType.NodalComponent, out slavesid);
                            WriteSingleComponentForDataObject(blank, file, ComponentType.Part, out pid);
                            WriteSingleComponentForDataObject(die, file, ComponentType.Part, out diepid);

                            // Write surface for drawbead
                            box.ID = GetNewCurveId();
                            box.pid = pid;
                            box.sid = slaveid;
                            // stype 2 matches the sstyp 2 given to the same slaveid set in the
                            // contact below.
                            box.stype = 2;
                            box.idir = direction;
                            box.cid = cid;
                            box.radius = radius;
                            file.Write(box);

                            // The slave side is the drawbead lines set and the master side is the
                            // blank part. The keyword refers to the curve by cf.ID and to the box
                            // by box.ID, and both are written before it.
                            var contactKeyWord = new ContactDrawbead
                            {
                                ID = drawbead.Id,
                                ssid = slaveid,
                                msid = pid,
                                sstyp = 2,
                                mstyp = 3,
                                lcidrf = cf.ID,
                                dbdth = depth,
                                numint = nc,
                                fs =fric,
                                mboxid = box.ID
                            };

                            // Write constaned extra node set for serface die
                            var cesd = new ConstrainedExtraNodSet
                            {
                                pid = diepid,
                                nsid = slavesid
                            };

                            // Write curve
                            file.Write(cf);

                            // Write constaned extra node set for serface die
                            file.Write(cesd);
                            // The extra node set written just above ties the drawbead line nodes
                            // (slavesid) to the die part (diepid). The contact is written last,
                            // after every record it refers to.
                            file.Write(contactKeyWord);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets bonded thicknesses from the maximum offset and may replace the keyword with a more
        /// specific type chosen by the mobile geometry's cell type. mst is the negated,
        /// unit-converted offset divided by 0.6, and it is halved first in a surfacic model; sst
        /// copies it. Example: an offset of 1.2 gives 1.2/0.6 = 2 before conversion, or 1.2/2/0.6 =
        /// 1 when surfacic, and the stored value is the negative of the converted result.
        /// </summary>
        private Contact GetBondedContact(Contact contactKeyWord, IDualScopedContactDataObject contact)
        {
            var celltype = GetGeometryType(contact.MobileGeometry);
            if (IsSurfacicModel)
            {
                contactKeyWord.mst = -UnitConverter.ConvertToUserUnitSystem(contact.MaximumOffset / 2 / 0.6);
            }
            else
            {
                contactKeyWord.mst = -UnitConverter.ConvertToUserUnitSystem(contact.MaximumOffset / 0.6);
            }

            contactKeyWord.sst = contactKeyWord.mst;

            // Break Option
            var breakcri = contact.BreakabilityCriteria;
            
            // Break limits apply only to stress-controlled breakability whose object is an
            // IStressBreakability. Otherwise Quad and Point cells keep the plain Contact.
            if(breakcri == BreakabilityCriteriaEnum.StressController)
            {
                var stress = contact.ContactBreakability as IStressBreakability;
                if(stress != null)
                {
                    var nst = UnitConverter.ConvertToUserUnitSystem(stress.NormalStressLimit);
                    var sst = UnitConverter.ConvertToUserUnitSystem(stress.ShearStressLimit);

                    // Quad mobile geometry becomes an automatic tiebreak carrying the converted
                    // normal and shear limits. DeepCloneFields is called with the original, then
                    // MainOption is set from it explicitly, so the replacement keeps the
                    // formulation chosen earlier.
                    if (celltype == GeoCellTypeEnum.Quad)
                    {
                        var tie = new ContactAutomaticTiebreak
                        { option = 2, nfls = nst, sfls = sst };

                        // Orginal parameters
                        tie.DeepCloneFields(contactKeyWord);

                        tie.MainOption = contactKeyWord.MainOption;
                        contactKeyWord = tie;
                    }

                    // Point mobile geometry becomes a nodes tiebreak with fixed nflf and sflf of
                    // 1E+10 and nen and mes of 1. As with Quad, MainOption is copied after the
                    // clone.
                    if (celltype == GeoCellTypeEnum.Point)
                    {
                        var tiebreak = new ContactTiebreakNodes
                        {
                            nflf = 1E+10,
                            sflf = 1E+10,
                            nen = 1,
                            mes = 1
                        };

                        // Orginal parameters
                        tiebreak.DeepCloneFields(contactKeyWord);

                        tiebreak.MainOption = contactKeyWord.MainOption;
                        contactKeyWord = tiebreak;
                    }
                }
            }

            // QuadTet geometry becomes a tied single-surface keyword whatever the break criterion,
            // with close set to the converted full offset, which is not divided by 0.6. A cell
            // type matches only one of the three tests, so at most one replacement happens, and
            // this one always starts from the Contact with mst and sst already set.
            if(celltype == GeoCellTypeEnum.QuadTet)
            {
                var sst = new ContactAutomaticSingleSurfaceTied()
                {
                    close = UnitConverter.ConvertToUserUnitSystem(contact.MaximumOffset)
                };

                // Orginal parameters
                sst.DeepCloneFields(contactKeyWord);

                sst.MainOption = contactKeyWord.MainOption;
                contactKeyWord = sst;
            }


            // Callers must use the returned object, because it may differ from the one passed in.
            return contactKeyWord;
        }

        #endregion // Contact Data
    }
}
