// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Analysis.Schema
{
    /// <summary>The variables an analysis provides.</summary>
    public class AnalysisInformationSchema
    {
        public IList<VariableInformation> Variables { get; } = new List<VariableInformation>();
    }

    /// <summary>One variable of an analysis, at a location.</summary>
    public class VariableInformation
    {
        public VariableInformation(string name, LocationInformationSchema location)
        {
            Name = name;
            Location = location;
        }

        public string Name { get; private set; }
        public LocationInformationSchema Location { get; private set; }
    }

    /// <summary>How far a definition has been checked.</summary>
    public enum DefinitionDetailLevel
    {
        Unknown,
        Valid
    }

    /// <summary>The schema types an add-in registered.</summary>
    public class SchemaInformation
    {
    }

    /// <summary>Where variables are defined: a named set of locations.</summary>
    public class LocationInformationSchema
    {
        public LocationInformationSchema(string name, DefinitionDetailLevel detailLevel, SchemaInformation schemaInformation)
        {
            Name = name;
            DetailLevel = detailLevel;
            SchemaInformation = schemaInformation;
        }

        public string Name { get; private set; }
        public DefinitionDetailLevel DetailLevel { get; private set; }
        public SchemaInformation SchemaInformation { get; private set; }
    }

    /// <summary>The data model services of an add-in.</summary>
    public class AddInDataModelServices
    {
        public SchemaInformation SchemaInformation { get; } = new SchemaInformation();
    }
}
