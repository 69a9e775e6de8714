/*
 * Works out which Setup members apply to one entity instance by building an ordered list of member
 * names. It uses two inputs: the named sources that feed the entity's container, found by a
 * blocking query, and the current values in data. Geometry sources decide the machine type
 * members. A VistaTFPhysics source with ConditionsFromUpstream set hides the locally entered flow,
 * inlet and fluid choice members. The flow, reference diameter and fluid options each add their
 * dependent inputs. Every value read from data is unboxed, so each key consulted must be present
 * with a matching type.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities.Collections;

namespace Melmedex.VistaTF.DataModel.Data
{
    public class SetupMemberApplicabilityHandler
    {
        /// <summary>
        /// Gets the applicable members for an instance of the Setup entity class.
        /// </summary>
        /// <param name="typeSpec">The static spec of the entity class.</param>
        /// <param name="obj">The instance of the entity class.</param>
        /// <param name="data">Together with <paramref name="context"/> provides access to the 
        /// data model. This may be used to determine which data is not possible/valid to set for 
        /// this entity, and therefore which members to apply.</param>
        /// <returns>An array containing the names of all applicable member attributes.</returns>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            List<string> members = new List<string>();
            DataReference dataReference = (DataReference)obj;
            // Blocks until the query returns the sources for the entity's container, keyed by
            // name; only key presence is checked below.
            SourceContainerDictionary dep = GetSourcesForContainerQuery.InvokeAndWait(context, dataReference.Container);

            if (!dep.ContainsKey("Geometry") && !dep.ContainsKey("VistaGeometry"))
            {
                members.Add("MachineTypeOption");
                members.Add("NumBladeRows");
            }
            else if ((bool)data["UnknownMachineType"])
            {
                // With a geometry source the blade row count is not offered, and machine type is
                // offered only while data flags it as unknown; UnknownMachineType is read only in
                // this case.
                members.Add("MachineTypeOption");
            }

            members.Add("NumStreamlines");
            members.Add("MaxIterations");

            // The && short-circuits, so ConditionsFromUpstream is read from data only when a
            // VistaTFPhysics source exists; without that source the flag has no effect.
            bool hasUpstreamConditions = dep.ContainsKey("VistaTFPhysics") && (bool)data["ConditionsFromUpstream"];

            if (dep.ContainsKey("VistaTFPhysics")) 
            {
                members.Add("ConditionsFromUpstream");
            }
             
            if (!hasUpstreamConditions) // No upstream VistaTF physics data
            {
                members.Add("RotationalDirection");
                members.Add("RotationalSpeed");
                members.Add("FlowOption");

                // Each flow option adds its own driving value plus MassFlow; for example,
                // PressureRatio yields PressureRatio then MassFlow. A value outside the three
                // cases adds nothing.
                switch ((Setup.FlowType)data["FlowOption"])
                {
                    case Setup.FlowType.MassFlow:
                        members.Add("MassFlow");
                        break;
                    case Setup.FlowType.PressureRatio:
                        members.Add("PressureRatio");
                        members.Add("MassFlow");
                        break;
                    case Setup.FlowType.PressureDifference:
                        members.Add("PressureDifference");
                        members.Add("MassFlow");
                        break;
                }

                members.Add("InletPt");
                members.Add("InletTt");
                members.Add("InletSwirlAngle");
            }
            members.Add("RefDiameterOption");
            if ((Setup.RefDiameterType)data["RefDiameterOption"] == Setup.RefDiameterType.User)
            {
                members.Add("RefDiameter");
            }

            members.Add("PolytropicEfficiency");
            if (!hasUpstreamConditions) // No upstream VistaTF physics data
            {
                members.Add("FluidOption");
            }

            // This switch runs even with upstream conditions, using the stored FluidOption
            // although that member is then hidden. For IdealGas from upstream, only
            // DynamicViscosity is added and CpGas and GammaGas are skipped.
            switch ((Setup.FluidType)data["FluidOption"])
            {
                case Setup.FluidType.IdealGas:
                    if(!hasUpstreamConditions)  // No upstream VistaTF physics data
                    {
                        members.Add("CpGas");
                        members.Add("GammaGas");
                    }
                    members.Add("DynamicViscosity");
                    break;
                case Setup.FluidType.RealGas:
                    members.Add("RealGasOption");
                    // RealGasOption is read only for real gas, and only its Custom value exposes
                    // the gas property inputs.
                    if ((Setup.RealGas)data["RealGasOption"] == Setup.RealGas.Custom)
                    {
                        members.Add("RGas");
                        members.Add("CriticalPressure");
                        members.Add("CriticalTemp");
                        members.Add("CriticalVol");
                        members.Add("Acentric");
                        members.Add("CpMin");
                        members.Add("CpMax");
                        members.Add("CpCoeff");
                    }
                    members.Add("DynamicViscosity");
                    break;
                case Setup.FluidType.Liquid:
                    members.Add("RhoFluid");
                    members.Add("CwFluid");
                    members.Add("DynamicViscosity");
                    break;
            }
            members.Add("InitialCmUref");

            
            return members.ToArray();
        }
    }
}
