/*
 * Wraps a DataReference of type ContainerConnections together with an IReadDataModel and reads its
 * Connections property through the model. The constructor rejects references of any other type.
 * The static GetConnections builds such a reader, so the same check applies. SetConnections
 * instead hands the value to a ContainerConnectionsEntityWriter built from the entity and a
 * Project.
 */
using System;
using Scripting = Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.DataModel {
    // Compiled Type: ContainerConnections
    /// Provides read only access to attributes of the corresponding ContainerConnections entity.
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ContainerConnectionsEntityReader {
    protected readonly DataReference _entity;
    private readonly IReadDataModel _project;

    public const string TypeString = "ContainerConnections";

    // Constructor
    public ContainerConnectionsEntityReader(DataReference entityReference, IReadDataModel project) {
        // Exact, case-sensitive string comparison with TypeString; a mismatch throws
        // ArgumentException naming the received type.
        if (entityReference.Type != ContainerConnectionsEntityReader.TypeString)
            throw new System.ArgumentException("Expected entity of type ContainerConnections, got " + entityReference.Type, "entityReference");
        this._entity = entityReference;
        this._project = project;
    }

    public object Connections {
        // Not cached: each get calls GetProperty on the model again.
        get { return _project.GetProperty(_entity, "Connections"); }
    }
    
    public static object GetConnections(DataReference entity, IReadDataModel project) {
        // Constructing the reader enforces the type check before the property is read.
        ContainerConnectionsEntityReader entityReader = new ContainerConnectionsEntityReader(entity, project);
        return entityReader.Connections;
    }
    public static void SetConnections(DataReference entity, object Connections, Project project) {
        // Writing goes through the writer type, not through the read-only IReadDataModel this
        // reader holds.
        ContainerConnectionsEntityWriter entityWriter = new ContainerConnectionsEntityWriter(entity, project);
        entityWriter.Connections = Connections;
    }
    }
}
