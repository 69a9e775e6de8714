using System.Collections.Generic;
using Newtonsoft.Json;
using System;

namespace Melmedex.ACT.Interfaces.UserInterface
{

	/// <summary>
	/// Define an item of check tree view
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public interface ITreeGridModel
	{
		/// <summary>
		/// Root
		/// </summary>
        [JsonProperty]
		ITreeGridRow Root { get; }

		/// <summary>
		/// With opt-in serialization, only members marked JsonProperty go into the JSON, so any new
		/// member needs the attribute to be sent.
		/// </summary>
		[JsonProperty]
		IList<ITreeGridHeader> Headers { get; }

		/// <summary>
		/// ColumnCount is serialized on its own, next to Headers.
		/// </summary>
		[JsonProperty]
		int ColumnCount { get; }
		/// <summary>
		/// ItemById carries no JsonProperty, so it plays no part in serialization; it looks a row
		/// up by the ID each row serializes.
		/// </summary>
		ITreeGridRow ItemById(int id);
    }

	[JsonObject(MemberSerialization.OptIn)]
	public interface ITreeGridHeader 
	{
		/// <summary>
		/// The explicit lowercase names "text" and "width" fix the JSON keys, so renaming the C#
		/// properties leaves the keys unchanged.
		/// </summary>
		[JsonProperty("text")]
		string Text { get; set;}

		[JsonProperty("width")]
		int Width { get; set; }

		/// <summary>
		/// Editable, Resizable and Align carry no JsonProperty, so under opt-in serialization they
		/// are left out of the header JSON.
		/// </summary>
		bool Editable { get; set; }

		bool Resizable { get; set; }

		Alignment Align { get; set; }
	}

	/// <summary>
	/// Parent is marked JsonIgnore, which keeps the child-to-parent back link out of the JSON;
	/// Children already carries the tree downward.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public interface ITreeGridRow
	{
		/// <summary>
		/// Unique Id
		/// </summary>
		[JsonProperty]
		int ID { get; }

		/// <summary>
		/// Parent item
		/// </summary>
		[JsonIgnore]
		ITreeGridRow Parent { get; }

		/// <summary>
		/// list of children
		/// </summary>
		[JsonProperty]
		IList<ITreeGridRow> Children { get; }

		/// <summary>
		/// Columns is serialized through ITreeGridColumns, which itself carries no JsonObject
		/// attribute.
		/// </summary>
		[JsonProperty]
		ITreeGridColumns Columns { get; }

		/// <summary>
		/// child items are read only
		/// </summary>
		[JsonProperty]
		bool IsLocked { get; }
	}

	/// <summary>
	/// The cells of a row are listed in column order and read or written by zero-based index; a
	/// write through the indexer is expected to raise CellChanged.
	/// </summary>
	public interface ITreeGridColumns : IEnumerable<object>
	{
		event EventHandler<CellChangedEventArgs> CellChanged;
		object this[int index] { get; set; }
	}

	/// <summary>
	/// A cell serializes only its Value, which is read-only here.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public interface ITreeGridCell
	{
		[JsonProperty]
		object Value { get; }
	}
}
