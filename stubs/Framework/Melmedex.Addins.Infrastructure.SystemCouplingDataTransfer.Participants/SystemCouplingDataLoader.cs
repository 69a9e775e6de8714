// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants
{
    /// <summary>
    /// Reads a participant's coupling setup, as a solver writes it:
    /// &lt;Participant Name= DisplayName= AnalysisType="Steady|Transient" UnitSystem= &gt; with
    /// &lt;Variable Name= DisplayName= QuantityType= /&gt; and &lt;Region Name= DisplayName= Topology= Input="v1,v2" Output="v3" /&gt;.
    /// </summary>
    public static class SystemCouplingDataLoader
    {
        public static SystemCouplingParticipant LoadXml(string xml, DataObjectContainer container, string solutionId)
        {
            XElement root = XDocument.Parse(xml).Root;
            XElement participant = root.Name.LocalName == "Participant" ? root : root.Descendants("Participant").First();
            string name = (string)participant.Attribute("Name") ?? solutionId;
            string display = (string)participant.Attribute("DisplayName") ?? name;
            UnitSystemType unitSystem = UnitSystemType.MKSKelvin;
            Enum.TryParse((string)participant.Attribute("UnitSystem") ?? "MKSKelvin", out unitSystem);

            var variables = participant.Elements("Variable").Select(v => new SystemCouplingVariable(
                (string)v.Attribute("Name"), (string)v.Attribute("DisplayName") ?? (string)v.Attribute("Name"),
                (string)v.Attribute("QuantityType"), DataTypeEnumeration.Series, container)).ToList();
            Func<string, List<SystemCouplingVariable>> named = list => (list ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(n => variables.First(v => v.InternalName == n.Trim())).ToList();
            var regions = participant.Elements("Region").Select(r => new SystemCouplingRegion(
                (string)r.Attribute("Name"), (string)r.Attribute("DisplayName") ?? (string)r.Attribute("Name"),
                (TopologyType)Enum.Parse(typeof(TopologyType), (string)r.Attribute("Topology") ?? "Surface"),
                named((string)r.Attribute("Output")), named((string)r.Attribute("Input")), container)).ToList();

            if (((string)participant.Attribute("AnalysisType") ?? "Steady") == "Transient")
                return new SystemCouplingTransientCoSimulationParticipant(name, display, unitSystem, default(UnitSystemBaseUnitsType), regions, variables, true, new List<double>(), new List<int>(), container);
            return new SystemCouplingSteadyCoSimulationParticipant(name, display, unitSystem, default(UnitSystemBaseUnitsType), regions, variables, true, container);
        }
    }
}
