using System;
using System.Windows.Markup;
using System.Windows;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.Windows.Input;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands{
public interface IExpandable
{
    string ExpandableType { get; }
}

public interface IIterableForExpandables
{
    string IterableType { get; }
}

/// <summary>
/// None is 0, so an unset DuplicateType field or default(DuplicateType) reads as None.
/// </summary>
internal enum DuplicateType
{
    None,
    DuplicateModel,
    ReplaceWith,
    DuplicateWithResults,
    DuplicateWithoutResults,
    // A plain copy of the model (DuplicateModelBase checks for it).
    COPY,
}

public interface IDuplicateOperation
{
    void Duplicate();
    void CloseMechanicalEditor();
}

public interface IUnaryFunction
{
    System.Type InputType { get; }
    System.Type ReturnType { get; }
    object InvokeUnaryFunction(object input);
}

public interface IWrite
{
    void WriteData(WriteDataArgs args);
}

/// <summary>
/// Members take 0, 1 and 2 in declaration order, so reordering or inserting one changes what any
/// stored or cast number maps to.
/// </summary>
public enum MeshFileType
{
    CFX,
    ICEM_CFD,
    FLUENT,
}

/// <summary>
/// Normal is 0, the value an uninitialized SimulationStartMode holds.
/// </summary>
public enum SimulationStartMode
{
    Normal,
    BatchMode,
    NinjaMode,
    // The names other callers give the same modes; a read-only start is a UI start with StartAsReadOnly (Addin.IsReadOnlyMode).
    UI = Normal,
    Batch = BatchMode,
    READONLY = Normal,
}
}
