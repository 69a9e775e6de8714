using System;

using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserObject
{
    /// <summary>
    /// Enumeration which describes the type of object.
    /// </summary>
	[PublishedAttribute]
	[PublishedApplication("All")]
	public enum ObjectTypeEnum
	{
        /// <summary>
        /// Object is of an unknown type.
        /// </summary>
		[PublishedAttribute]
        Unknown,
        /// <summary>
        /// Object is a user-defined object.
        /// </summary>
		[PublishedAttribute]
        UserObject,
        /// <summary>
        /// Object is an Analysis-specific object.
        /// </summary>
		[PublishedAttribute]
        Analysis,
        /// <summary>
        /// Object is a DataModel-specific object.
        /// </summary>
		[PublishedAttribute]
        DataModel,
		[PublishedAttribute]
        None,
		[PublishedAttribute]
        Application,
		[PublishedAttribute]
        System,
		[PublishedAttribute]
        UserDataType,
		[PublishedAttribute]
        Part,
		[PublishedAttribute]
        Body,
		[PublishedAttribute]
        Face,
		[PublishedAttribute]
        Edge,
		[PublishedAttribute]
        Post,
		[PublishedAttribute]
        Solver,
		[PublishedAttribute]
        OT_Loads,
        UserCommand,
        UserLoad,
        UserSolver,
        Rom,
        Output,
    }
    /// <summary>
    /// Enumeration which describes the location (in the tree) of this object.
    /// </summary>
	[PublishedAttribute]
	[PublishedApplication("All")]
	public enum ObjectLocationEnum
	{
        /// <summary>
        /// The object location is unknown and/or unable to be determined.
        /// </summary>
		[PublishedAttribute]
        Unknown,
        /// <summary>
        /// The object location is the default or "setup" location.
        /// </summary>
		[PublishedAttribute]
        Default,
        /// <summary>
        /// The object is a pre-solve or pre-process object.
        /// </summary>
		[PublishedAttribute]
        Pre,
        /// <summary>
        /// The object is located after the solve step.
        /// </summary>
		[PublishedAttribute]
        Post,
		[PublishedAttribute]
        MainObject,
		[PublishedAttribute]
        SubObject,
		[PublishedAttribute]
        Self,
		[PublishedAttribute]
        DataModel,
		[PublishedAttribute]
        ProjectTree,
		[PublishedAttribute]
        ApplicationChild,
		[PublishedAttribute]
        Input,
		[PublishedAttribute]
        Output,
		[PublishedAttribute]
        Result,
		[PublishedAttribute]
        System,
		[PublishedAttribute]
        Definition,
        Analysis,
        Environment,
        Child,
        Block,
    }
    /// <summary>
    /// Enumeration which describes the arrangement (verticle/horizontal/grouped) of properties
    /// within a property group or table object.
    /// </summary>
	[PublishedAttribute]
	[PublishedApplication("All")]
	public enum PropertyDisplayEnum
	{
        /// <summary>
        /// The property/properties are to be non-visible
        /// </summary>
		[PublishedAttribute]
        None,
        /// <summary>
        /// The property/properties are to be non-visible
        /// </summary>
		[PublishedAttribute]
        Hidden,
        /// <summary>
        /// The property/properties are to be displayed as a plain string/value
        /// (i.e. no input/visible area)
        /// </summary>
		[PublishedAttribute]
        Caption,
        /// <summary>
        /// The property/properties are to be displayed as a standard editable
        /// property (as in any surface body e.g. density, specific heat etc.).
        /// </summary>
		[PublishedAttribute]
        Property,
        /// <summary>
        /// The property/properties are to be displayed as a worksheet-based spreadsheet
        /// using the cells described by the internal items.
        /// </summary>
		[PublishedAttribute]
        Worksheet,
		[PublishedAttribute]
        Body,
		[PublishedAttribute]
        Header,
		[PublishedAttribute]
        Children,
		[PublishedAttribute]
        Expanded,
		[PublishedAttribute]
        Horizontal,
		[PublishedAttribute]
        MainPanel,
		[PublishedAttribute]
        NameAndBody,
		[PublishedAttribute]
        Never,
		[PublishedAttribute]
        OnlyActive,
        // Collapsed under its group (the workbench add-in, 088).
        Collapse,
        Hide = Hidden,
        /// <summary>
        /// Always shown: the group's caption over its properties in the panel, as MainPanel (the ROM viewer's
        /// input, result and tool groups).
        /// </summary>
		[PublishedAttribute]
        REQUIRED = MainPanel
    }
    /// <summary>
    /// Enumeration which describes the frequency in which an object should be set to
    /// invalid or dirty.
    /// </summary>
	[PublishedAttribute]
	[PublishedApplication("All")]
	public enum UpdateStateFreqEnum
	{
        /// <summary>
        /// A forced update will be made when clicking the Refresh link in the GUI.
        /// </summary>
		[PublishedAttribute]
        UpdateOnApply,
        /// <summary>
        /// Update is made any time a change is detected.
        /// </summary>
		[PublishedAttribute]
        UpdateEachTime,
    }
    /// <summary>
    /// Enumeration describing various validity states of an object.  Contained within each interface
    /// is a reference pointing to which method must be called to query the validity of that object.
    /// </summary>
    [PublishedAttribute]
    [PublishedApplication("All")]
    public enum ValidStateEnum
    {
        /// <summary>
        /// The state of this object is unknown.  This is to be used with the method 
        /// ICompoundProperty.IsDataValidStateUnknown
        /// </summary>
		[PublishedAttribute]
        StateUnknown,
        /// <summary>
        /// The state of the object is known and is considered valid.  I.e. this object is
        /// up to date.  This is to be used with the method ICompoundProperty.IsDataValid.
        /// </summary>
		[PublishedAttribute]
        StateValid,
        /// <summary>
        /// The state of the object is known and is considered invalid (i.e. dirty).  This would
        /// prompt the user with a check prompt that a problem exists.  This is to be used with
        /// the method ICompoundProperty.IsDataValid.
        /// </summary>
		[PublishedAttribute]
        StateInvalid,
    }
}
