using System;
using Melmedex.Meshing.Core.DataModel;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// An interface that makes a context command enabled or disabled.
    /// </summary>
    public interface IExpandable
    {
        string ExpandableType { get; }
    }

    /// <summary>
    /// An interface that identifies an entity type for ForEach command.
    /// </summary>
    public interface IIterableForExpandables
    {
        string IterableType { get; }
    }

    /// <summary>
    /// The type of the mesh file to be imported/exported.
    /// </summary>
    public enum MeshFileType
    {
        /// <summary>
        /// The CFX mesh type.
        /// </summary>
        CFX = 0,

        /// <summary>
        /// The ICEM mesh type.
        /// </summary>
        ICEM_CFD = 1,

        /// <summary>
        /// The Fluent mesh type.
        /// </summary>
        FLUENT = 2,

        /// <summary>
        /// The Polyflow mesh type.
        /// </summary>
        POLYFLOW = 3,

        /// <summary>
        /// The mesh type is unknown.
        /// </summary>
        Unknown = 4,

        /// <summary>
        /// The names the GUI add-in gives the same types: a cell's solver (Fluent, Any when the cell
        /// takes any mesh) and a file's kind by its extension (a solved CFX mesh is a CFX mesh, a
        /// common mesh one of no known kind).
        /// </summary>
        Fluent = FLUENT,
        Any = Unknown,
        CFXMesh = CFX,
        CFXSOLVEDMesh = CFX,
        FluentMesh = FLUENT,
        POLYFLOWMesh = POLYFLOW,
        CommonMesh = Unknown
    }

    /// <summary>
    /// The way Meshing is started. Permissible values are "Normal", "BatchMode",
    /// "Ninja".
    /// </summary>
    public enum MeshingStartMode
    {
        /// <summary>
        /// Each mode has an explicit value, so reordering the members keeps its integer unchanged.
        /// </summary>
        Normal = 0,
        BatchMode = 1,
        NinjaMode = 2
    }

    public interface IDuplicateOperation
    {
        void Duplicate();

        void CloseMechanicalEditor();
    }

    /// <summary>
    /// None is the first member, so an unset field or default(DuplicateType) reads as None.
    /// </summary>
    enum DuplicateType
    {
        None,
        DuplicateModel,
        ReplaceWith
    };

    public interface IUnaryFunction
    {
        System.Type InputType { get; }
        System.Type ReturnType { get; }
        /// <summary>
        /// The call takes and returns object, so InputType and ReturnType are how a caller can
        /// check the input and cast the result.
        /// </summary>
        object InvokeUnaryFunction(object input);
    }
}
