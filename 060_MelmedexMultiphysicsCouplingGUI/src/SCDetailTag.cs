namespace Melmedex.MultiphysicsCoupling.GUI
{
	using Melmedex.Core.DataModel;

	/// <summary>
	/// Defines a render tag for entities in Mechanical
	/// </summary>
	public class SCDetailTag
	{
		/// <summary>
		/// Encapsulated member.
		/// </summary>
		public DataReference ObjectReference;

		/// <summary>
		/// Encapsulated member.
		/// </summary>
		public ESelectionType SelectionType;

		/// <summary>
		/// Encapsulated member.
		/// </summary>
		public int OptionalIndex;

		/// <summary>
		/// Encapsulated member.
		/// </summary>
		public string OptionalKey;

		/// <summary>
		/// Initializes a new instance of the <see cref="SCDetailTag" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="selectionType">The selection Type.</param>
		public SCDetailTag(DataReference entity, ESelectionType selectionType)
		{
			// Stores through the properties, which write the public fields directly; the
			// properties and fields are the same data.
			this.Reference = entity;
			this.Selection = selectionType;
			// The two-argument form always resets the index to zero; the optional key is left
			// unset.
			this.OptionalIndex = 0;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SCDetailTag" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="selectionType">The selection Type.</param>
		/// <param name="index">Index.</param>
		public SCDetailTag(DataReference entity, ESelectionType selectionType, int index)
		{
			this.Reference = entity;
			this.Selection = selectionType;
			this.OptionalIndex = index;
		}

		/// <summary>
		/// Gets or sets the entity of this tag.
		/// </summary>
		public DataReference Reference
		{
			// Property and field alias each other, so writing either changes both views.
			get { return this.ObjectReference; }
			set { this.ObjectReference = value; }
		}

		/// <summary>
		/// Gets or sets the selection type of this tag.
		/// </summary>
		public ESelectionType Selection
		{
			get { return this.SelectionType; }
			set { this.SelectionType = value; }
		}

		/// <summary>
		/// Gets or sets the optional variable index.
		/// </summary>
		public int Index
		{
			// Index exposes OptionalIndex; OptionalKey has no matching property and is set only
			// through the field.
			get { return this.OptionalIndex; }
			set { this.OptionalIndex = value; }
		}
	}
}
