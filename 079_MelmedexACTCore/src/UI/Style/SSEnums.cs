/*
 * Defines enums whose members mirror CSS keyword values for text alignment, display, font style,
 * cursor, font weight, border style, border-radius corners and overflow. The Initial and Inherit
 * members correspond to the CSS keywords of the same names.
 */
using System;

namespace Melmedex.ACT.Core.UI.Style
{	
	public enum TextAlignType
	{
		Left,
		Right,
		Center,
		Justify,
		Initial,
		Inherit
	}

	public enum DisplayType
	{
		Inline,
		Block,
		Flex,
		InlineBlock,
		InlineFlex,
		InlineTable,
		ListItem,
		RunIn,
		Table,
		TableCaption,
		TableColumnGroup,
		TableHeaderGroup,
		TableFooterGroup,
		TableRowGroup,
		TableCell,
		TableColumn,
		TableRow,
		None,
		Initial,
		Inherit
	}

	public enum FontStyle
	{
		Normal,
		Italic,
		Oblique
	}

	public enum CursorType
	{
		Alias,
		AllScroll,
		Auto,
		Cell,
		ContextMenu,
		ColResize,
		Copy,
		Crosshair,
		Default,
		EResize,
		EwResize,
		Grab,
		Grabbing,
		Help,
		Move,
		NResize,
		NeResize,
		NeswResize,
		NsResize,
		NwResize,
		NwseResize,
		NoDrop,
		None,
		NotAllowed,
		Pointer,
		Progress,
		RowResize,
		SResize,
		SeResize,
		SwResize,
		Text,
		VerticalText,
		WResize,
		Wait,
		ZoomIn,
		ZoomOut,
		Initial
	}

	public enum FontWeightType
	{
		Normal,
		Bold,
		Bolder,
		Lighter,
		Initial,
		Inherit
	}

	/// <summary>
	/// BorderType has both None and Hidden, matching two distinct CSS border-style keywords.
	/// </summary>
	public enum BorderType
	{
		Dotted,
		Dashed,
		Solid,
		Double,
		Groove,
		Ridge,
		Inset,
		Outset,
		None,
		Hidden		
	}

	/// <summary>
	/// Corner flags run clockwise from the top left; All combines them into 15.
	/// </summary>
	[Flags]
	public enum BorderRadiusDirection
	{
		TopLeft = 1,
		TopRight = 2,
		BottomRight = 4,
		BottomLeft = 8,
		All = TopLeft | TopRight | BottomRight | BottomLeft
	}

	public enum OverflowType
	{
		Visible,
		Hidden,
		Scroll,
		Auto,
		Initial,
		Inherit
	}
}
