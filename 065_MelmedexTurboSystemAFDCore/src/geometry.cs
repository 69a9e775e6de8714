using System.Drawing;

namespace Melmedex.TurboSystem.AFDCore
{
    /// <summary>
    /// Annulus and blade rows of the fan stage: optional inlet guide vanes, the rotor and optional
    /// outlet guide vanes, each with its vane count, blade height, aspect ratio and tip trim, and
    /// the 12 meridional stations the solver reads. Stations 3 and 4 are the inlet guide vane edges,
    /// 5 and 6 the rotor edges and 7 and 8 the outlet guide vane edges; the others are duct.
    /// </summary>
    internal class geometry
    {
        internal geometry(float outerDiameter, float htrInlet, float htrOutlet, int vanesRotor, float ratioRotor, float trimRotor,
            bool igv, int vanesIGV, float ratioIGV, float trimIGV, bool ogv, int vanesOGV, float ratioOGV, float trimOGV)
        {
            OuterDiameter = outerDiameter;
            HTRInlet = htrInlet;
            HTROutlet = htrOutlet;
            VanesRotor = vanesRotor;
            RatioRotor = ratioRotor;
            TrimRotor = trimRotor;
            IGV = igv;
            VanesIGV = vanesIGV;
            RatioIGV = ratioIGV;
            TrimIGV = trimIGV;
            OGV = ogv;
            VanesOGV = vanesOGV;
            RatioOGV = ratioOGV;
            TrimOGV = trimOGV;

            // Blade heights of the rows in the inlet and outlet annulus.
            BladeHtIGV = outerDiameter * (1f - htrInlet) / 2f;
            BladeHt = BladeHtIGV;
            BladeHtOGV = outerDiameter * (1f - htrOutlet) / 2f;

            // Stations one axial chord apart, with the hub rising across the rotor.
            float chord = BladeHt / ratioRotor;
            int[] flags = { 0, 0, 0, igv ? 1 : 0, igv ? 3 : 0, 6, 8, ogv ? 1 : 0, ogv ? 3 : 0, 0, 0, 0 };
            Hub = new PointF[12];
            Shr = new PointF[12];
            Flags = flags;
            for (int i = 0; i < 12; i++)
            {
                float x = (i - 5) * chord;
                float htr = i <= 5 ? htrInlet : htrOutlet;
                Hub[i] = new PointF(x, outerDiameter * htr / 2f);
                Shr[i] = new PointF(x, outerDiameter / 2f);
            }
        }

        internal float OuterDiameter { get; }
        internal float HTRInlet { get; }
        internal float HTROutlet { get; }
        internal bool IGV { get; }
        internal bool OGV { get; }
        internal int VanesIGV { get; }
        internal int VanesRotor { get; }
        internal int VanesOGV { get; }
        internal float BladeHtIGV { get; }
        internal float BladeHt { get; }
        internal float BladeHtOGV { get; }
        internal float RatioIGV { get; }
        internal float RatioRotor { get; }
        internal float RatioOGV { get; }
        internal float TrimIGV { get; }
        internal float TrimRotor { get; }
        internal float TrimOGV { get; }
        internal PointF[] Hub { get; }
        internal PointF[] Shr { get; }
        internal int[] Flags { get; }
    }
}
