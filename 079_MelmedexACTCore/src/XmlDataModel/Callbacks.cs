/*
 * Groups callback elements under one Callbacks tag. Each listed subtype is collected into a single
 * list typed on CallbackBase: Callback, OrderableCallback, the command callbacks, active-object
 * callbacks and Action. The element that owns the group is recorded.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
	[XmlTag("Callbacks")]
	public class Callbacks : Tag
	{		
		/// <summary>
		/// Only these six child types are read into the collection; other child tags are not mapped
		/// here.
		/// </summary>
		[XmlChildrenTags(typeof(Callback))]
		[XmlChildrenTags(typeof(OrderableCallback))]
		[XmlChildrenTags(typeof(CallbackGetPostPreSolveCommands))]
		[XmlChildrenTags(typeof(CallbackGetCommands))]
		[XmlChildrenTags(typeof(CallbackOnActiveObjectChange))]
		[XmlChildrenTags(typeof(Action))]
		public List<CallbackBase> CallbackCollection { get; set; }

		[XmlParentPropertyInfo]
		public object Parent { get; set; }
	}
}
