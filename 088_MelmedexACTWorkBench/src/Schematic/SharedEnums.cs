using System;

namespace Melmedex.ACT.WorkBench.Schematic
{
    /// <summary>
    /// Lists possible callback functions for schematic cell
    /// </summary>
    public enum SchematicCallbackName
    {
        /// <summary>
        /// The values are implicit and positional, starting at 0. Inserting or reordering members
        /// changes the numbers of those after them.
        /// </summary>
        Reset,
        Refresh,
        Update,
        Duplicate,
        SourcesChanged,
        Create,
        Delete,
        CanUseTransfer,
        CanDuplicate,
        GetStatus,
        GetProperties,
        Unknown
    }

    /// <summary>
    /// Lists differentes types of entries in the GUI. 
    /// </summary>
    public enum UIEntryType
    {
        ContextMenuEntry,
        ToolbarEntry,
        MenuEntry
    }

#if PARAMETER_ENUMS_IN_SHAREDENUMS // ParameterDataType and ParameterUsage also stand in Parameter.cs; that copy is built.
    /// <summary>
    /// Lists possible data types for parameters
    /// </summary>
    public enum ParameterDataType
    {
        /// <summary>
        /// Float is 1 here and Quantity is 3. TaskParameterType numbers them differently, so only
        /// convert between the two enums by name.
        /// </summary>
        Double,
        Float,
        Long,
        Quantity,
    }

    /// <summary>
    /// Lists possible parameter directions.
    /// </summary>
    public enum ParameterUsage
    {
        Input,
        Output
    }
#endif
}
