/*
 * Flag values for box sides; All combines all four, giving 15.
 */
using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer.Style
{
	[Flags]
	public enum StyleDirection
	{
		Top = 1,
		Bottom = 2,
		Left = 4,
		Right = 8,
		All = Top | Bottom | Left | Right
	}
}
