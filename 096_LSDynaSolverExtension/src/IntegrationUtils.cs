/*
 * Converts beam cross-section descriptions into IntegrationBeamCst records, with one
 * GetIntegrationBeamCst overload per section interface, chosen by the argument's compile-time
 * type. Every overload starts a record with sref and tref at zero. The shape-specific overloads
 * also fix an integer icst code for the shape and, when the section is not null, fill D1 onward
 * with dimensions converted by UnitConverter.ConvertToUserUnitSystem. A null section still yields
 * a record with its code set but no dimensions. Callers reach the methods through the lazily
 * created shared Instance.
 */
using MechanicalTools;
using LSDynaSolverExtension.KeyWords.Integration;

namespace LSDynaSolverExtension
{
    public class IntegrationUtils
    {

        /// <summary>
        /// Backing store for Instance; stays null until the first read of Instance.
        /// </summary>
        private static IntegrationUtils instance;
        public static IntegrationUtils Instance
        {
            get
            {
                // The first access creates and stores the object, and every later access returns
                // that same object.
                return instance ?? (instance = new IntegrationUtils());
            }
        }

        /// <summary>
        /// Fallback for the general section type and the only overload that can be overridden. It
        /// assigns no icst and no dimensions, so the record carries only the zero sref and tref.
        /// </summary>
        public virtual IntegrationBeamCst GetIntegrationBeamCst(IAAPBeamSection section)
        {
            IntegrationBeamCst Beamcssttable = new IntegrationBeamCst
            {
                sref = 0,
                tref = 0
            };
            return Beamcssttable;
        }

        public IntegrationBeamCst GetIntegrationBeamCst(IIShapedSection isection)
        {
            IntegrationBeamCst Beamcssttable = new IntegrationBeamCst
                {
                    sref = 0,
                    tref = 0,
                    icst = 10
                };
            // With a null section the record keeps icst 10 from the initializer, with D1 to D6
            // left unset.
            if (isection != null)
            {
                Beamcssttable.D1 = UnitConverter.ConvertToUserUnitSystem(isection.Height);
                // The section arrays must be long enough for the indices read: here Width needs
                // two entries and Thickness three. Index order is deliberate: Width[1] goes to D2
                // before Width[0] to D3, and thicknesses are taken as 2, 0, 1.
                Beamcssttable.D2 = UnitConverter.ConvertToUserUnitSystem(isection.Width[1]);
                Beamcssttable.D3 = UnitConverter.ConvertToUserUnitSystem(isection.Width[0]);
                Beamcssttable.D4 = UnitConverter.ConvertToUserUnitSystem(isection.Thickness[2]);
                Beamcssttable.D5 = UnitConverter.ConvertToUserUnitSystem(isection.Thickness[0]);
                Beamcssttable.D6 = UnitConverter.ConvertToUserUnitSystem(isection.Thickness[1]);
            }
            return Beamcssttable;
        }

        public IntegrationBeamCst GetIntegrationBeamCst(IChannelShapedSection channelsection)
        {
            IntegrationBeamCst Beamcssttable = new IntegrationBeamCst
                {
                    sref = 0,
                    tref = 0
                };
            if (channelsection != null)
            {
                Beamcssttable.D1 = UnitConverter.ConvertToUserUnitSystem(channelsection.Width[0]);
                Beamcssttable.D2 = UnitConverter.ConvertToUserUnitSystem(channelsection.Thickness[1]);
                Beamcssttable.D3 = UnitConverter.ConvertToUserUnitSystem(channelsection.Height);
                Beamcssttable.D4 = UnitConverter.ConvertToUserUnitSystem(channelsection.Thickness[2]);
            }
            // icst is assigned after the null check, so it is set whether or not the section was
            // supplied.
            Beamcssttable.icst = 2;
            return Beamcssttable;
        }

        public IntegrationBeamCst GetIntegrationBeamCst(ILShapedSection lsection)
        {
            IntegrationBeamCst Beamcssttable = new IntegrationBeamCst
                {
                    sref = 0,
                    tref = 0
                };
            if (lsection != null)
            {
                // Width and Height are single values here, while Thickness needs at least two
                // entries.
                Beamcssttable.D1 = UnitConverter.ConvertToUserUnitSystem(lsection.Width);
                Beamcssttable.D2 = UnitConverter.ConvertToUserUnitSystem(lsection.Thickness[0]);
                Beamcssttable.D3 = UnitConverter.ConvertToUserUnitSystem(lsection.Height);
                Beamcssttable.D4 = UnitConverter.ConvertToUserUnitSystem(lsection.Thickness[1]);
            }
            Beamcssttable.icst = 3;
            return Beamcssttable;
        }

        public IntegrationBeamCst GetIntegrationBeamCst(ITShapedSection tsection)
        {
            IntegrationBeamCst Beamcssttable = new IntegrationBeamCst
                {
                    sref = 0,
                    tref = 0,
                    icst = 18
                };
            if (tsection != null)
            {
                // Unlike the I-section, width comes before height, and both thicknesses follow in
                // array order.
                Beamcssttable.D1 = UnitConverter.ConvertToUserUnitSystem(tsection.Width);
                Beamcssttable.D2 = UnitConverter.ConvertToUserUnitSystem(tsection.Height);
                Beamcssttable.D3 = UnitConverter.ConvertToUserUnitSystem(tsection.Thickness[0]);
                Beamcssttable.D4 = UnitConverter.ConvertToUserUnitSystem(tsection.Thickness[1]);

            }
            return Beamcssttable;
        }

        public IntegrationBeamCst GetIntegrationBeamCst(IHollowRectanglar hollowsection)
        {
            IntegrationBeamCst Beamcssttable = new IntegrationBeamCst
                {
                    sref = 0,
                    tref = 0,
                    icst = 19
                };
            if (hollowsection != null)
            {
                Beamcssttable.D1 = UnitConverter.ConvertToUserUnitSystem(hollowsection.Width);
                Beamcssttable.D2 = UnitConverter.ConvertToUserUnitSystem(hollowsection.Height);
                // Thicknesses are read in reverse order, 3 down to 0, so Thickness must hold four
                // entries; D3 receives the last one.
                Beamcssttable.D3 = UnitConverter.ConvertToUserUnitSystem(hollowsection.Thickness[3]);
                Beamcssttable.D4 = UnitConverter.ConvertToUserUnitSystem(hollowsection.Thickness[2]);
                Beamcssttable.D5 = UnitConverter.ConvertToUserUnitSystem(hollowsection.Thickness[1]);
                Beamcssttable.D6 = UnitConverter.ConvertToUserUnitSystem(hollowsection.Thickness[0]);

            }
            return Beamcssttable;
        }

        public IntegrationBeamCst GetIntegrationBeamCst(IZShapedSection zsection)
        {
            IntegrationBeamCst Beamcssttable = new IntegrationBeamCst
                {
                    sref = 0,
                    tref = 0,
                    icst = 6
                };
            if (zsection != null)
            {
                // The two width entries are summed before conversion. For example, widths 40 and
                // 60 give one converted value of 100 in D1.
                Beamcssttable.D1 = UnitConverter.ConvertToUserUnitSystem(zsection.Width[0]+zsection.Width[1]);
                Beamcssttable.D2 = UnitConverter.ConvertToUserUnitSystem(zsection.Thickness[0]);
                Beamcssttable.D3 = UnitConverter.ConvertToUserUnitSystem(zsection.Height);
                Beamcssttable.D4 = UnitConverter.ConvertToUserUnitSystem(zsection.Thickness[1]);
               
            }
            return Beamcssttable;
        }

        public IntegrationBeamCst GetIntegrationBeamCst(ICircularSection csection)
        {
            IntegrationBeamCst Beamcssttable = new IntegrationBeamCst()
                {
                    sref = 0,
                    tref = 0
                };
            if (csection != null)
            {
                // Only one dimension is filled, taken from Radius, and icst 8 is set below
                // regardless of null.
                Beamcssttable.D1 = UnitConverter.ConvertToUserUnitSystem(csection.Radius);
            }
            Beamcssttable.icst = 8;
            return Beamcssttable;
        }

        public IntegrationBeamCst GetIntegrationBeamCst(ITubeShapedSection tubesection)
        {
            IntegrationBeamCst Beamcssttable = new IntegrationBeamCst
                {
                    sref = 0,
                    tref = 0
                };
            if (tubesection != null)
            {
                // Outer radius must go in D1 and inner radius in D2; swapping them changes the
                // meaning of the two slots.
                Beamcssttable.D1 = UnitConverter.ConvertToUserUnitSystem(tubesection.OuterRadius);
                Beamcssttable.D2 = UnitConverter.ConvertToUserUnitSystem(tubesection.InnerRadius);
            }
            Beamcssttable.icst = 9;
            return Beamcssttable;
        }

        public IntegrationBeamCst GetIntegrationBeamCst(IHatShapedSection hatsection)
        {
            IntegrationBeamCst Beamcssttable = new IntegrationBeamCst
                {
                    sref = 0,
                    tref = 0
                };
            if (hatsection != null)
            {
                Beamcssttable.D1 = UnitConverter.ConvertToUserUnitSystem(hatsection.Height);
                Beamcssttable.D2 = UnitConverter.ConvertToUserUnitSystem(hatsection.Thickness[0]);
                // Width is read at indices 2 and 0, so it needs three entries; Width[1] is not
                // used.
                Beamcssttable.D3 = UnitConverter.ConvertToUserUnitSystem(hatsection.Width[2]);
                Beamcssttable.D4 = UnitConverter.ConvertToUserUnitSystem(hatsection.Width[0]);
            }
            Beamcssttable.icst = 21;
            return Beamcssttable;
        }

        public IntegrationBeamCst GetIntegrationBeamCst(IRectangularSection rectsection)
        {
            IntegrationBeamCst Beamcssttable = new IntegrationBeamCst
                {
                    sref = 0,
                    tref = 0
                };
            if (rectsection != null)
            {
                // Only two dimensions are filled: width into D1 and height into D2, both converted
                // to the user unit system.
                Beamcssttable.D1 = UnitConverter.ConvertToUserUnitSystem(rectsection.Width);
                Beamcssttable.D2 = UnitConverter.ConvertToUserUnitSystem(rectsection.Height);
            }
            Beamcssttable.icst = 11;
            return Beamcssttable;
        }
    }
}
