/*
 * Tests how springs between remote points reach the LSDYNA deck, using the LSDynaModel fixture.
 * Each test first registers two remote points with AddRemotePoints. The springs then name those
 * points by ids 21 and 22. After that, a test either calls the solver's OnBeforeSolve and reads
 * input.k from the working folder, or calls IsAnalysisValid and reads the application's messages.
 * Fields lets the deck assertions compare a card's columns by position. Column width and the
 * card's `$` comment lines do not affect the result.
 */
using System.IO;
using System.Linq;
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop.AAPWBAddin;
using Melmedex.Common.Interop.DSObjects;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.MelvirenStdObjects;
using MechanicalTools;
using Xunit;

namespace Melmedex.Tests.P096
{
    public class ConnectionTests
    {
        /// <summary>The fields of the first data line of the card at the index given (its comment lines skipped).</summary>
        private static string[] Fields(string[] deck, int card)
        {
            return deck.Skip(card + 1).First(l => !l.StartsWith("$")).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>A remote point on nothing (the ground, 21) and one on the body (22), each with its node (11 and 12).</summary>
        private static void AddRemotePoints(LSDynaModel model)
        {
            // The analysis is in the editor's data model (whose units the connection nodes are placed in).
            model.Analysis.Parent = model.DataModel;
            // The editor's tree finds remote points by id; its independent mesh has a node for each (11 and 12).
            var tree = new DSTreeRoot();
            // The tree is stored under the "tree" key of the data model's internal objects. The
            // loop below fills tree.Objects with each remote point, keyed by its ID as a uint.
            model.DataModel.InternalObject["tree"] = tree;
            var assemblyMesh = new AssemblyMesh();
            // Reference 1 maps to node 11 and reference 2 to node 12. These reference numbers are
            // the MeshNodeReferenceId values given to the ground point and the body point below.
            assemblyMesh.IndependentMesh.NodeIdsByReference[1] = 11;
            assemblyMesh.IndependentMesh.NodeIdsByReference[2] = 12;
            ((MechanicalExtensionAPI)model.Extension.ExtensionAPI).InternalObject = new AAPWBAddin
            {
                CurrentBranch = new DSBranch { MeshControlGroup = new DSMeshControlGroup { AssemblyMesh = assemblyMesh } },
            };
            // The independent mesh holds the two connection nodes at z = 2 and z = 1. These match
            // the LocationZ of the ground point (21, node 11) and the body point (22, node 12).
            var independent = new MeshWrapper();
            independent.AddNode(11, 0, 0, 2);
            independent.AddNode(12, 0, 0, 1);
            model.Mesh.IndependentMesh = independent;
            // A remote point on nothing (the ground) and one on the body.
            var ground = new DSRemotePoint(21) { Name = "Ground", LocationZ = 2.0, MeshNodeReferenceId = 1 };
            var onBody = new DSRemotePoint(22) { Name = "Block", LocationZ = 1.0, MeshNodeReferenceId = 2 };
            // Only the body point gets a geometry id (the fixture's body). The ground point keeps
            // an empty GeometryIds, so it is scoped to nothing.
            onBody.GeometryIds.Add(model.Body.Id);
            foreach (var point in new[] { ground, onBody })
            {
                // Each point goes both into the model's remote point list and into the tree keyed
                // by id. So each point is reachable through the model and through the tree lookup.
                model.Model.RemotePoints.Add(point);
                tree.Objects[(uint)point.ID] = point;
            }
        }

        [Fact]
        public void ASpringWithDampingFromAGroundedRemotePointToTheBodyIsWrittenAsDiscreteElements()
        {
            using (var model = new LSDynaModel())
            {
                AddRemotePoints(model);
                // One spring carries both a stiffness (1000) and a damping (5). From ground point
                // 21 to body point 22, it yields two materials and two discrete elements on nodes
                // 11 and 12.
                model.Model.Springs.Add(new DSSpring(31)
                {
                    SpringType = SpringTypeEnum.LongitudinalSpring,
                    SpringBehavior = SpringBehaviorEnum.LinearSpring,
                    SpringLongStiffness = 1000.0,
                    SpringLongDamping = 5.0,
                    SpringLength = 1.0,
                    ReferenceRemotePointSelection = 21,
                    MobileRemotePointSelection = 22,
                });

                // Writes input.k into the model's working folder, and the assertions below read it
                // back.
                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                // The spring: its material (the stiffness), section and discrete element from the ground's node to the
                // body's remote point, whose node is tied to the body's nodes.
                int spring = System.Array.IndexOf(deck, "*MAT_SPRING_ELASTIC");
                Assert.True(spring > 0, "no spring material");
                // Column 1 of the elastic spring card is the stiffness, parsed invariantly so the
                // decimal point does not depend on the culture. Column 0, the card's id, is kept
                // for the element check.
                Assert.Equal(1000.0, double.Parse(Fields(deck, spring)[1], System.Globalization.CultureInfo.InvariantCulture));
                string springId = Fields(deck, spring)[0];
                Assert.Contains("*SECTION_DISCRETE", deck);
                int element = System.Array.IndexOf(deck, "*ELEMENT_DISCRETE");
                // Skip(1) drops the element's own id. The next three columns must be the spring
                // card's id, then node 11 (ground point) and node 12 (body point), in that order.
                Assert.Equal(new[] { springId, "11", "12" }, Fields(deck, element).Skip(1).Take(3));
                Assert.Contains("*CONSTRAINED_NODAL_RIGID_BODY", deck);
                // The damping: a viscous damper between the same nodes.
                int damper = System.Array.IndexOf(deck, "*MAT_DAMPER_VISCOUS");
                Assert.True(damper > spring, "no damper material");
                Assert.Equal(5.0, double.Parse(Fields(deck, damper)[1], System.Globalization.CultureInfo.InvariantCulture));
                // LastIndexOf finds the second discrete element. The next assertion requires it to
                // be a later card than the spring's, so the damper has its own element.
                int damperElement = System.Array.LastIndexOf(deck, "*ELEMENT_DISCRETE");
                Assert.True(damperElement > element, "no damper element");
                // The damper element uses the damper card's id and the same two nodes, 11 then 12.
                Assert.Equal(new[] { Fields(deck, damper)[0], "11", "12" }, Fields(deck, damperElement).Skip(1).Take(3));
            }
        }

        [Fact]
        public void ATensionOnlySpringsMaterialActsInTensionOnly()
        {
            using (var model = new LSDynaModel())
            {
                AddRemotePoints(model);
                // A tension-only behaviour with no damping. The material is then written as an
                // inelastic spring card instead of the elastic one.
                model.Model.Springs.Add(new DSSpring(31)
                {
                    SpringType = SpringTypeEnum.LongitudinalSpring,
                    SpringBehavior = SpringBehaviorEnum.TensionOnlySpring,
                    SpringLongStiffness = 1000.0,
                    SpringLength = 1.0,
                    ReferenceRemotePointSelection = 21,
                    MobileRemotePointSelection = 22,
                });

                model.Solver.OnBeforeSolve();

                // Its CTF: -1 for tension only.
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*MAT_SPRING_INELASTIC");
                Assert.True(card > 0, "no spring material");
                // Column 3 of the inelastic card's data line is parsed and must be -1.
                Assert.Equal(-1.0, double.Parse(Fields(deck, card)[3], System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        [Fact]
        public void OfTwoSpringsOnTheSameRemotePointsOnlyTheBodyToGroundOneMakesTheModelInvalid()
        {
            using (var model = new LSDynaModel())
            {
                AddRemotePoints(model);
                // Steel with density, isotropic elasticity and bilinear hardening (both values) is
                // given to the body. With it, the validity check is expected to produce exactly
                // one Error message, which names the body-to-ground spring.
                var steel = new Melmedex.EngineeringData.Material.MaterialClass { NameInSource = "Steel" };
                InputFileTests.AddProperty(steel, "Density", "", "", "Density", 7850.0, "kg m^-3");
                InputFileTests.AddProperty(steel, "Elasticity", "Isotropic", "", "Young's Modulus", 2e11, "Pa", "Poisson's Ratio", 0.3, "");
                InputFileTests.AddProperty(steel, "Isotropic Hardening", "", "Bilinear", "Yield Strength", 2.5e8, "Pa", "Tangent Modulus", 1.45e9, "Pa");
                model.Model.Materials.Add(steel);
                model.Body.Material = steel;
                // A body-to-body spring and a body-to-ground one between the same two remote points: the solver writes
                // no body-to-ground connection.
                foreach (var scoping in new[] { DualConnectionScopingType.BodyToBody, DualConnectionScopingType.BodyToGround })
                {
                    // Adding the enum value to 31 gives each spring a distinct id. Naming each
                    // spring after its scoping puts "BodyToGround" into the message that the last
                    // assertion reads.
                    model.Model.Springs.Add(new DSSpring(31 + (int)scoping)
                    {
                        Name = scoping.ToString(),
                        SpringScopingType = scoping,
                        SpringType = SpringTypeEnum.LongitudinalSpring,
                        SpringBehavior = SpringBehaviorEnum.LinearSpring,
                        SpringLongStiffness = 1000.0,
                        SpringLength = 1.0,
                        ReferenceRemotePointSelection = 21,
                        MobileRemotePointSelection = 22,
                    });
                }

                // IsAnalysisValid returns 0 for an invalid analysis here. Both springs join the
                // same points 21 and 22.
                Assert.Equal(0, model.Solver.IsAnalysisValid(true));
                var application = (MechanicalApplication)((MechanicalExtensionAPI)model.Extension.ExtensionAPI).Application;
                // Single demands exactly one Error message, and its text must end with the
                // body-to-ground spring's name. So only that spring is reported.
                Assert.EndsWith(": BodyToGround", application.Messages.Single(m => m.Key == "Error").Value);
            }
        }
    }
}
