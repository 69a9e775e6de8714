/*
 * Reads the materials database shipped beside the gasProps assembly, builds an air model from it
 * and checks its constants and a few property values. It then checks that a database with an
 * unknown viscosity option is refused with a user-readable message.
 */
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaCommonTools;
using Xunit;

namespace Melmedex.Tests.P071
{
    [Collection("TurboSystem")]
    public class GasPropsTests
    {
        private static string Materials
        {
            // CodeBase is a URI, so it is turned into a local path before the directory is taken.
            get { return Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(gasProps).Assembly.CodeBase).LocalPath), "materials.xml"); }
        }

        [Fact]
        public void TheShippedMaterialsDatabaseGivesEachFluidOfTheListItsProperties()
        {
            Dictionary<string, List<object>> materials = gasProps.ReadMaterials(Materials);

            // The comparison is in order, so the dictionary's keys must come out in the enum's
            // declaration order.
            Assert.Equal(System.Enum.GetNames(typeof(GasPropsTypes.MaterialNamesList)), new List<string>(materials.Keys).ToArray());
            gasProps air = new gasProps((int)GasPropsTypes.GasModelType.Real, materials["Air"]);
            Assert.Equal(287.1f, air.R, 1);
            Assert.Equal(GasPropsTypes.ViscosityType.Sutherland, air.ViscosityOption);
            // One Cp range: the upper range repeats the lower one.
            Assert.Equal(air.Cp_A, air.Cp_B);
            // Near the ideal gas at ambient conditions, and the ideal-gas Cp where the fit holds.
            Assert.Equal(287.1 * 300 / 101325, RealGasUtils.SpecVol(air, 300, 101325), 2);
            // Cp at 300 K must round to 1005 J/(kg·K); the line above expects 287.1 × 300 / 101325
            // ≈ 0.850 m³/kg.
            Assert.Equal(1005, RealGasUtils.Cp_Ideal(air, 300), 0);
        }

        [Fact]
        public void AnUnknownViscosityOptionIsReportedToTheUser()
        {
            string file = Path.GetTempFileName();
            // A copy in a temporary file swaps the sutherland option for constant, leaving the
            // shipped file untouched.
            File.WriteAllText(file, File.ReadAllText(Materials).Replace("<viscosityOption>sutherland</viscosityOption>", "<viscosityOption>constant</viscosityOption>"));
            UserReadableFailureException failure = Assert.Throws<UserReadableFailureException>(() => gasProps.ReadMaterials(file));
            Assert.Contains("Unknown viscosity option", failure.Message);
        }
    }
}
