/*
 * Tests the LSDYNA deck that OnBeforeSolve writes for the LSDynaModel fixture (one quadratic
 * tetrahedron in its own temporary folder). Each test first adds materials, elements, bodies,
 * command snippets, loads or solver settings. It then either reads input.k and checks lines at
 * fixed offsets from a keyword, or calls IsAnalysisValid and checks the application's Error
 * messages. AddProperty builds an engineering-data property from flat name, value and unit
 * triples; ConnectionTests also uses it. Fields splits a deck line into its space-separated
 * columns. Offsets such as card + 2 tie the assertions to the exact number of lines the writer
 * puts between a keyword and its data.
 */
using System.IO;
using System.Linq;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Xunit;

namespace Melmedex.Tests.P096
{
    public class InputFileTests
    {
        [Fact]
        public void BeforeTheSolveTheDeckOfTheModelIsWritten()
        {
            using (var model = new LSDynaModel())
            {
                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                // Index 1 must hold *KEYWORD and the last line must be *END. So the deck is a
                // complete keyword file with one line before the keyword header.
                Assert.Equal("*KEYWORD", deck[1]);
                Assert.Equal("*END", deck[deck.Length - 1]);
                // The end time of the solver's step controls.
                int termination = System.Array.IndexOf(deck, "*CONTROL_TERMINATION");
                // The data line two below the keyword starts with the end time right-aligned in a
                // 10-character column: five spaces, then 0.001.
                Assert.StartsWith("     0.001", deck[termination + 2]);
                // The body is a part; its nodes and its element are written.
                int nodes = System.Array.IndexOf(deck, "*NODE");
                // The third line after *NODE is node 3, the fixture's corner at (0, 1, 0). It has
                // an 8-character id and 16-character coordinates with eight decimals. TrimEnd
                // ignores any trailing padding.
                Assert.Equal("       3      0.00000000      1.00000000      0.00000000", deck[nodes + 3].TrimEnd());
                int elements = System.Array.IndexOf(deck, "*ELEMENT_SOLID");
                // The header line is element 1 in part 1, in 8-character columns.
                Assert.Equal("       1       1", deck[elements + 1]);
                // The fixture gives mid-edge nodes 8, 9 and 10 as the middles of edges 1-4, 2-4
                // and 3-4, but the deck orders them 9, 10, 8. Corners 1-4 and mid-nodes 5-7 keep
                // their order, so only the last three mid-edge nodes are reordered for the solid
                // element.
                Assert.Equal("       1       2       3       4       5       6       7       9      10       8", deck[elements + 2]);
                // Besides input.k, the writer puts a part.definition file in the same working
                // folder.
                Assert.True(File.Exists(Path.Combine(model.WorkingDir, "part.definition")));
            }
        }

        [Fact]
        public void ALinearTetrahedronOfTheBodyIsWrittenAsASolidElement()
        {
            // The element added below is element 2 of the fixture's body. Its fourth argument, 1,
            // is the same value the fixture passes for that body.
            using (var model = new LSDynaModel())
            {
                // A second element of the body: a 4-node tetrahedron on the corners of the first.
                model.Mesh.AddElement(2, Melmedex.ACT.Interfaces.Mesh.ElementTypeEnum.kTet4, new[] { 1, 2, 3, 4 }, 1, model.Body);

                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                // The search starts at the *ELEMENT_SOLID index, so only a header for element 2 in
                // part 1 below that keyword is found. If it is missing, the failure message prints
                // the whole deck.
                int element = System.Array.IndexOf(deck, "       2       1", System.Array.IndexOf(deck, "*ELEMENT_SOLID"));
                Assert.True(element > 0, string.Join("\n", deck));
                // A 4-node tetrahedron fills the eight node columns of the solid format. Its
                // corners 1-4 come first, then node 4 is repeated in columns 5 to 8.
                Assert.Equal("       1       2       3       4       4       4       4       4", deck[element + 1]);
            }
        }

        [Fact]
        public void AnIncludeWhoseFileCannotBeReadIsReportedAsAnError()
        {
            using (var model = new LSDynaModel())
            {
                // Adds the extension's "Include" load to the analysis. Its FileName property is
                // set to a file in the test's fresh working folder that no step of the test
                // creates.
                SimLoad include = model.Application.AddLoad(model.Extension, "Include", model.Analysis);
                string missing = Path.Combine(model.WorkingDir, "missing.k");
                ((ISimPropertyGroup)include.Properties.GetByName("File Controls")).Properties.GetByName("FileName").Value = missing;

                // The include is not readable, yet the call returns, so the problem surfaces only
                // as a message.
                model.Solver.OnBeforeSolve();

                var application = (Melmedex.ACT.Mechanical.MechanicalApplication)((Melmedex.ACT.Mechanical.MechanicalExtensionAPI)model.Extension.ExtensionAPI).Application;
                // The Error message has to name the file, so the check looks for "missing.k" in
                // its text.
                Assert.Contains(application.Messages, m => m.Key == "Error" && m.Value.Contains("missing.k"));
            }
        }

        /// <summary>One property of the material, with one row of the named values (value and unit pairs).</summary>
        internal static void AddProperty(IMaterial material, string type, string behavior, string method, params object[] values)
        {
            // Each call adds one new property to the material, typed and described by the three
            // strings.
            IMaterialProperty property = material.MaterialProperties.AddNew();
            property.TypeName = type;
            property.Behavior = behavior;
            property.DefinitionMethod = method;
            // One data table with a single row (index 0) holds every value of the property.
            IVariableTable data = property.MaterialPropertyDatas.AddNew();
            data.TypeName = type;
            data.AddRows(1);
            // Values are read in triples: name, value, unit. For example, "Young's Modulus", 2e11,
            // "Pa", "Poisson's Ratio", 0.3, "" makes two variables, at i = 0 and i = 3. The
            // (double) cast needs a boxed double, so an integer literal such as 7850 throws
            // InvalidCastException. The count of values must be a multiple of three.
            for (int i = 0; i < values.Length; i += 3)
                data.Variables.AddNew((string)values[i], true).SetDatum(0, (double)values[i + 1], (string)values[i + 2]);
        }

        private static string[] Fields(string line)
        {
            // Empty entries are removed, so runs of padding between fixed-width columns vanish.
            // Values are then compared as separate tokens.
            return line.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void TheBodysEngineeringDataMaterialIsWrittenAsItsCardWithAnErosionCardForItsFailure()
        {
            using (var model = new LSDynaModel())
            {
                IMaterial steel = new MaterialClass { NameInSource = "Steel" };
                AddProperty(steel, "Density", "", "", "Density", 7850.0, "kg m^-3");
                AddProperty(steel, "Elasticity", "Isotropic", "", "Young's Modulus", 2e11, "Pa", "Poisson's Ratio", 0.3, "");
                AddProperty(steel, "Isotropic Hardening", "", "Bilinear", "Yield Strength", 2.5e8, "Pa", "Tangent Modulus", 1.45e9, "Pa");
                // A principal strain failure property is added on top of the plastic properties.
                // It is what gives the material its erosion card.
                AddProperty(steel, "Principal Strain Failure", "", "", "Maximum Principal Strain", 0.2, "", "Maximum Shear Strain", 0.3, "");
                model.Model.Materials.Add(steel);
                model.Body.Material = steel;

                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*MAT_PLASTIC_KINEMATIC");
                Assert.True(card > 0, "no material card");
                // The data line two below the card gives, in order: the id 1, then density,
                // Young's modulus, Poisson's ratio, yield strength and tangent modulus in SI. The
                // seventh column must read 1. The strings compare the writer's exact number text,
                // such as 2E+11 and 250000000.
                Assert.Equal(new[] { "1", "7850", "2E+11", "0.3", "250000000", "1.45E+09", "1" }, Fields(deck[card + 2]).Take(7));
                int erosion = System.Array.IndexOf(deck, "*MAT_ADD_EROSION");
                // The erosion card must follow the material card; an index of -1 would also fail
                // here.
                Assert.True(erosion > card, "no erosion card");
            }
        }

        [Fact]
        public void AMaterialWithoutAValueItsCardReadsMakesTheModelInvalid()
        {
            using (var model = new LSDynaModel())
            {
                // A bilinear hardening with its yield strength and no tangent modulus.
                IMaterial steel = new MaterialClass { NameInSource = "Steel" };
                AddProperty(steel, "Density", "", "", "Density", 7850.0, "kg m^-3");
                AddProperty(steel, "Elasticity", "Isotropic", "", "Young's Modulus", 2e11, "Pa", "Poisson's Ratio", 0.3, "");
                // Only the yield strength is given for the bilinear hardening. The tangent modulus
                // the card reads is absent.
                AddProperty(steel, "Isotropic Hardening", "", "Bilinear", "Yield Strength", 2.5e8, "Pa");
                model.Model.Materials.Add(steel);
                model.Body.Material = steel;

                // Validation returns 0 for the invalid model, without writing a deck.
                Assert.Equal(0, model.Solver.IsAnalysisValid(true));
                var application = (Melmedex.ACT.Mechanical.MechanicalApplication)((Melmedex.ACT.Mechanical.MechanicalExtensionAPI)model.Extension.ExtensionAPI).Application;
                // The one message has to name the missing variable and end with the material's
                // name, Steel.
                Assert.Contains(application.Messages, m => m.Key == "Error" && m.Value.Contains("Tangent Modulus") && m.Value.EndsWith("Steel"));
            }
        }

        [Theory]
        [InlineData("nmm", 2.7e-09, 1000.0)]
        [InlineData("cgs", 2.7, 100.0)]
        public void TheDeckIsInTheUnitsOfTheUnitSystemChosen(string unitSystem, double density, double x)
        {
            using (var model = new LSDynaModel())
            {
                IMaterial aluminium = new MaterialClass { NameInSource = "Aluminium" };
                AddProperty(aluminium, "Density", "", "", "Density", 2700.0, "kg m^-3");
                AddProperty(aluminium, "Elasticity", "Isotropic", "", "Young's Modulus", 7e10, "Pa", "Poisson's Ratio", 0.33, "");
                AddProperty(aluminium, "Isotropic Hardening", "", "Bilinear", "Yield Strength", 2.8e8, "Pa", "Tangent Modulus", 5e8, "Pa");
                model.Model.Materials.Add(aluminium);
                model.Body.Material = aluminium;
                // The unit system is a property of the solver's "Solver Controls" group, set by
                // name, then validated before the solve.
                var units = (SimProperty)((ISimPropertyGroup)model.Solver.Properties.GetByName("Solver Controls")).Properties.GetByName("Unit System");
                units.Value = unitSystem;
                units.Validate();

                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*MAT_PLASTIC_KINEMATIC");
                Assert.True(card > 0, "no material card");
                // 2700 kg m^-3 is 2.7e-9 in nmm (2.7 t over 1e9 mm^3) and 2.7 in cgs (g cm^-3). It
                // is compared to 15 decimals.
                Assert.Equal(density, double.Parse(Fields(deck[card + 2])[1], System.Globalization.CultureInfo.InvariantCulture), 15);
                // Lines are scanned from *NODE for the first one whose trimmed text starts with "2
                // ". The trailing space keeps ids such as 20 from matching. Node 2 is the
                // fixture's corner at x = 1 m, so x is 1000 in nmm and 100 in cgs.
                string node = deck.Skip(System.Array.IndexOf(deck, "*NODE")).First(l => l.Trim().StartsWith("2 "));
                Assert.Equal(x, double.Parse(Fields(node)[1], System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        [Fact]
        public void ADensityInAUnitOnlyAUnitSystemNamesIsConvertedToTheDecksUnits()
        {
            using (var model = new LSDynaModel())
            {
                // 15.2315 slug ft^-3, a unit of the feet system that no quantity table lists: 7850 kg m^-3.
                IMaterial steel = new MaterialClass { NameInSource = "Steel" };
                // Slug ft^-3 is given directly. 15.2315 × 14.5939 kg / 0.0283168 m^3 is about 7850
                // kg m^-3, in the deck's SI units.
                AddProperty(steel, "Density", "", "", "Density", 15.2315, "slug ft^-3");
                AddProperty(steel, "Elasticity", "Isotropic", "", "Young's Modulus", 2.1e11, "Pa", "Poisson's Ratio", 0.3, "");
                AddProperty(steel, "Isotropic Hardening", "", "Bilinear", "Yield Strength", 2.5e8, "Pa", "Tangent Modulus", 1.45e9, "Pa");
                model.Model.Materials.Add(steel);
                model.Body.Material = steel;

                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*MAT_PLASTIC_KINEMATIC");
                // Precision 0 rounds both sides to whole numbers. Any written density from 7849.5
                // up to just under 7850.5 passes.
                Assert.Equal(7850, double.Parse(Fields(deck[card + 2])[1], System.Globalization.CultureInfo.InvariantCulture), 0);
            }
        }

        [Fact]
        public void AConcreteInInchesHasTheFactorOfItsStressesToMegapascals()
        {
            using (var model = new LSDynaModel())
            {
                IMaterial concrete = new MaterialClass { NameInSource = "Concrete" };
                AddProperty(concrete, "Density", "", "", "Density", 2300.0, "kg m^-3");
                AddProperty(concrete, "Concrete EC2", "", "", "Compressive Strength", 3e7, "Pa", "Tensile Stress to cause Cracking", 3e6, "Pa",
                    "Fraction of Reinforcment in X-Axis", 0.01, "", "Fraction of Reinforcment in Y-Axis", 0.01, "",
                    "Young's Modulus of Reinforcement", 2e11, "Pa", "Poisson's Ratio of Reinforcement", 0.3, "", "Ultimate Stress of Reinforcement", 5e8, "Pa",
                    "Strain to fully open a crack", 0.0025, "", "Maximum friction shear stress on crack planes", 1e6, "Pa",
                    "Maximum through-thickness shear stress after cracking", 1e6, "Pa", "Strain parameter for aggregate interlock", 0.001, "",
                    "Young's Modulus of Concrete", 3e10, "Pa", "Poisson's Ratio of Concrete", 0.2, "");
                // Get(0) is the single data table that AddProperty created for the concrete
                // property. The two qualifiers are added to it.
                IVariableTable data = concrete.GetPropertyByType("Concrete EC2").MaterialPropertyDatas.Get(0);
                foreach (string[] qualifier in new[] { new[] { "Concrete Aggregate Type", "Siliceous" }, new[] { "Type of Reinforcement", "Hot rolled reinforcing steel" } })
                {
                    var added = data.QualifierColl.AddNew();
                    added.Name = qualifier[0];
                    added.Qualification = qualifier[1];
                }
                model.Model.Materials.Add(concrete);
                model.Body.Material = concrete;
                ((ISimPropertyGroup)model.Solver.Properties.GetByName("Solver Controls")).Properties.GetByName("Unit System").Value = "Bin";

                // The solver's unit system was set to "Bin" just above, without calling Validate.
                model.Solver.OnBeforeSolve();

                // UNITC: a psi in MPa (its 10 columns).
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*MAT_CONCRETE_EC2");
                Assert.True(card > 0, "no material card");
                // Column 5 of the data line two below the card must be one psi in MPa: 6894.76 Pa
                // / 1e6 = 0.00689476. Rounded to 7 decimals, that is 0.0068948.
                Assert.Equal(0.0068948, double.Parse(Fields(deck[card + 2])[5], System.Globalization.CultureInfo.InvariantCulture), 7);
            }
        }

        [Fact]
        public void AnIdealGasIsWrittenAsANullMaterialWithItsEquationOfStateWhichItsPartNames()
        {
            using (var model = new LSDynaModel())
            {
                IMaterial air = new MaterialClass { NameInSource = "Air" };
                AddProperty(air, "Density", "", "", "Density", 1.2, "kg m^-3");
                AddProperty(air, "Ideal Gas EOS", "", "", "Adiabatic Exponent γ", 1.4, "", "Specific Internal Energy", 2.5e5, "J kg^-1");
                model.Model.Materials.Add(air);
                model.Body.Material = air;

                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*MAT_NULL");
                // On failure, the whole deck is printed.
                Assert.True(card > 0, string.Join("\n", deck));
                // The gas is a linear polynomial: C4 = C5 = gamma - 1, E0 the internal energy of a unit volume.
                int eos = System.Array.IndexOf(deck, "*EOS_LINEAR_POLYNOMIAL");
                Assert.True(eos > card, string.Join("\n", deck));
                // The line two below the EOS card is its id 1, then seven coefficients. Only
                // columns 5 and 6 are nonzero: 1.4 - 1 = 0.4.
                Assert.Equal(new[] { "1", "0", "0", "0", "0", "0.4", "0.4", "0" }, Fields(deck[eos + 2]));
                // The first column four lines below the EOS card is 1.2 kg m^-3 × 2.5e5 J kg^-1 =
                // 3e5, written as 300000.
                Assert.Equal("300000", Fields(deck[eos + 4])[0]);
                // The part names the material's id as its equation of state's.
                int part = System.Array.IndexOf(deck, "*PART", eos);
                // The first four columns of the part's line, four below its keyword, all read 1.
                Assert.Equal(new[] { "1", "1", "1", "1" }, Fields(deck[part + 4]).Take(4));
            }
        }

        [Fact]
        public void AnIdealGasInMillimetresHasTheInternalEnergyOfAUnitVolumeInMegapascals()
        {
            using (var model = new LSDynaModel())
            {
                IMaterial argon = new MaterialClass { NameInSource = "Argon" };
                AddProperty(argon, "Density", "", "", "Density", 1.6, "kg m^-3");
                AddProperty(argon, "Ideal Gas EOS", "", "", "Adiabatic Exponent γ", 1.67, "", "Specific Internal Energy", 2e5, "J kg^-1");
                model.Model.Materials.Add(argon);
                model.Body.Material = argon;
                ((ISimPropertyGroup)model.Solver.Properties.GetByName("Solver Controls")).Properties.GetByName("Unit System").Value = "nmm";

                // nmm is set without Validate. The density and specific energy are given in SI.
                model.Solver.OnBeforeSolve();

                // 2e5 J kg^-1 times 1.6 kg m^-3: 3.2e5 Pa.
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int eos = System.Array.IndexOf(deck, "*EOS_LINEAR_POLYNOMIAL");
                // Energy per volume is 1.6 × 2e5 = 3.2e5 Pa, which is 0.32 in MPa, compared to 12
                // decimals.
                Assert.Equal(0.32, double.Parse(Fields(deck[eos + 4])[0], System.Globalization.CultureInfo.InvariantCulture), 12);
            }
        }

        [Fact]
        public void ACoupledThermalSteelInMillimetresHasItsThermalCardWithItsHeatCapacityAndConductivity()
        {
            using (var model = new LSDynaModel())
            {
                IMaterial steel = new MaterialClass { NameInSource = "Steel" };
                AddProperty(steel, "Density", "", "", "Density", 7850.0, "kg m^-3");
                AddProperty(steel, "Elasticity", "Isotropic", "", "Young's Modulus", 2.1e11, "Pa", "Poisson's Ratio", 0.3, "");
                AddProperty(steel, "Isotropic Hardening", "", "Bilinear", "Yield Strength", 2.5e8, "Pa", "Tangent Modulus", 1.45e9, "Pa");
                AddProperty(steel, "Specific Heat", "", "", "Specific Heat", 434.0, "J kg^-1 C^-1");
                AddProperty(steel, "Thermal Conductivity", "", "", "Thermal Conductivity", 60.5, "W m^-1 C^-1");
                model.Model.Materials.Add(steel);
                model.Body.Material = steel;
                // The solver type switches to the coupled structural thermal analysis, and the
                // unit system to nmm. Both are properties of the same "Solver Controls" group.
                var controls = (ISimPropertyGroup)model.Solver.Properties.GetByName("Solver Controls");
                controls.Properties.GetByName("Solver Type").Value = "Coupled Structural Thermal Analysis";
                controls.Properties.GetByName("Unit System").Value = "nmm";

                model.Solver.OnBeforeSolve();

                // Its second card: the heat capacity in mJ t^-1 C^-1, the conductivity in mW mm^-1 C^-1.
                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                int card = System.Array.IndexOf(deck, "*MAT_THERMAL_ISOTROPIC");
                Assert.True(card > 0, "no thermal card");
                // All columns of the line four below the card are parsed as doubles.
                double[] second = Fields(deck[card + 4]).Select(f => double.Parse(f, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                // 434 J kg^-1 C^-1 is 434000 mJ per kg, times 1000 kg per t: 4.34e8.
                Assert.Equal(4.34e8, second[0], 0);
                // 60.5 W m^-1 C^-1 is 60500 mW per 1000 mm, so 60.5 is unchanged.
                Assert.Equal(60.5, second[1], 12);
            }
        }

        [Fact]
        public void TheKeywordsTypedUnderABodyGiveItsPartTheirMaterialAndHourglassRenumberedToThePart()
        {
            using (var model = new LSDynaModel())
            {
                // The first prototype is the one the fixture made for its body. The command
                // editors below are attached to it.
                var prototype = (Melmedex.Common.Interop.DSObjects.DSPrototype)model.Model.Prototypes[0];
                // A suppressed commands object is not read; of the others the last card of each kind is kept.
                prototype.CommandEditors.Add(new Melmedex.Common.Interop.DSObjects.DSCommandEditor { Suppressed = true, Text = "*MAT_RIGID\n        77    7850.0\n" });
                // The snippet has an elastic material with id 99 and a `$` comment line, then an
                // hourglass card with id 88.
                prototype.CommandEditors.Add(new Melmedex.Common.Interop.DSObjects.DSCommandEditor
                {
                    Text = "*MAT_ELASTIC\n$      mid        ro         e        pr\n        99    7850.0     2e+11       0.3\n*HOURGLASS\n        88         4       0.1\n",
                });

                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                // Nothing of the suppressed snippet reaches the deck.
                Assert.DoesNotContain("*MAT_RIGID", deck);
                int material = System.Array.IndexOf(deck, "*MAT_ELASTIC");
                Assert.True(material > 0, "no material card");
                // The comment is dropped and the card's id is the part's.
                Assert.Equal("         1    7850.0     2e+11       0.3", deck[material + 1]);
                // As with the material line above, the hourglass line keeps its text. Its id, 88,
                // becomes 1, right-aligned in the same 10-character column.
                int hourglass = System.Array.IndexOf(deck, "*HOURGLASS");
                Assert.Equal("         1         4       0.1", deck[hourglass + 1]);
                int part = System.Array.IndexOf(deck, "*PART");
                // The part names the snippet's material and hourglass.
                Assert.Equal(new[] { "1", "1", "1", "0", "1" }, Fields(deck[part + 4]).Take(5));
            }
        }

        [Fact]
        public void TheRigidBodiesOfAMultibodyPartAreTiedToTheRigidPartOfItsFirstBody()
        {
            using (var model = new LSDynaModel())
            {
                // A second body of the same geometry part (a multibody part), meshed with its own tetrahedron beside the first.
                var part = (Melmedex.ACT.Common.Geometry.GeoPartWrapper)model.Geometry.Assemblies[0].Parts[0];
                // Adds body 3 to the same geometry part as the fixture's body, making it a
                // multibody part.
                var second = part.AddBody(3, "Lid", Melmedex.ACT.Interfaces.Geometry.GeoBodyTypeEnum.GeoBodySolid, null);
                // The same ten nodes as the fixture's tetrahedron, shifted 2 along x. They get ids
                // 11 to 20, so they do not clash with 1 to 10.
                double[][] nodes =
                {
                    new[] { 2.0, 0, 0 }, new[] { 3.0, 0, 0 }, new[] { 2.0, 1, 0 }, new[] { 2.0, 0, 1 },
                    new[] { 2.5, 0, 0 }, new[] { 2.5, 0.5, 0 }, new[] { 2.0, 0.5, 0 },
                    new[] { 2.0, 0, 0.5 }, new[] { 2.5, 0, 0.5 }, new[] { 2.0, 0.5, 0.5 },
                };
                for (int i = 0; i < nodes.Length; i++)
                    model.Mesh.AddNode(i + 11, nodes[i][0], nodes[i][1], nodes[i][2]);
                // The fourth argument, 3, is the new body's id, as the fixture passes 1 for its
                // own body.
                model.Mesh.AddElement(2, Melmedex.ACT.Interfaces.Mesh.ElementTypeEnum.kTet10, new[] { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 }, 3, second);
                model.Model.Prototypes.Add(new Melmedex.Common.Interop.DSObjects.DSPrototype(second.Id));
                // Both bodies rigid.
                foreach (Melmedex.Common.Interop.DSObjects.DSPrototype prototype in model.Model.Prototypes)
                    prototype.StiffnessBehavior = Melmedex.Common.Interop.DSObjectTypes.DSStiffnessBehavior.DSSTIFFBEH_RIGID;

                // Both prototypes were set rigid just above.
                model.Solver.OnBeforeSolve();

                string[] deck = File.ReadAllLines(Path.Combine(model.WorkingDir, "input.k"));
                // The second body's part is tied to the first body's (the part's master), once.
                int card = System.Array.IndexOf(deck, "*CONSTRAINED_RIGID_BODIES");
                Assert.True(card > 0, string.Join("\n", deck));
                // The first non-comment line after the card ties part 2 (the second body) to part
                // 1 (the first body's part).
                Assert.Equal(new[] { "1", "2" }, Fields(deck.Skip(card + 1).First(l => !l.StartsWith("$"))).Take(2));
                // Only one rigid-bodies card is written for the pair.
                Assert.Single(deck, "*CONSTRAINED_RIGID_BODIES");
            }
        }
    }
}
