using Melmedex.EngineeringData.Core;
using Melviren.TabularData;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Material
{
	/// <summary>
	/// MaterialPropertyDataSheetInfoIterator is used by the ITabularDataSource implementation to 
	/// traverse the MaterialPropertyClass and determine the Sheets in it.
	/// </summary>
	/// <remarks>
	/// <para><b>Tip!</b> To implement a data structure with interface ITabularData source, 
	/// one needs to create a iterator class like this and use it in the GetSheets() method of the ITabularDataSource interface.
	/// </para>
	/// <para>
	/// Sheet== a prtion of data want to manipulate with 'Shame of unified form'.
	///      Means it is a subset of the whole data.
	/// Worksheet provides the interface for data manipulation.
	/// </para>
	/// <para>
	/// For Material Data, the iterator is not very complicated, because the group sheet 
	/// needs the structure be &gt;=2 level.
	/// </para>
	/// </remarks>

	internal class SheetInfoIterator : ISheetInfoIter
	{
		/// <summary>
		/// Iterator over the tables as sheets. It visits the table that matches the property's
		/// active definition method and behavior first, then the rest in order, skipping that
		/// table.
		/// </summary>
		private MaterialPropertyDataCollClass _propDataColl;
		int position = -1;
		int _activeIndex = -1;

		internal SheetInfoIterator (MaterialPropertyClass prop, MaterialPropertyDataCollClass propDataColl)
		{
			_propDataColl = propDataColl;
			string behavior = prop.Behavior ?? string.Empty;
			string defMethod = prop.DefinitionMethod ?? string.Empty;

			// With neither a definition method nor a behavior set, no active table is chosen and
			// the order is plain index order.
			if (!string.IsNullOrEmpty(defMethod) || !string.IsNullOrEmpty(behavior))
			{
				int i = -1;

				foreach(MaterialPropertyDataClass md in _propDataColl)
				{
					i++;
					if (md.DefinitionMethod == defMethod && md.Behavior == behavior)
					{
						_activeIndex = i;
						break;
					}
				}
			}
		}

		public ISheetInfo Current
		{
			get
			{
				return _propDataColl.Get(position);
			}
		}

		/// <summary>
		/// Example with active index 2 and 4 tables: the order is 2, 0, 1, 3. With active index 0
		/// it is 0, 1, 2, 3.
		/// </summary>
		public bool MoveNext()
		{
			if (_activeIndex > -1)
			{
                // When the active table is not first, the walk goes back to 0 after visiting it.
                if (position == -1)
                    position = _activeIndex;
                else if (position == _activeIndex && _activeIndex != 0)
                    position = 0;
                else
                    position += (position + 1) == _activeIndex ? 2 : 1;
			}
			else position++;
			// The end test comes only after the move. With active index 3 and 4 tables, the step
			// from 2 jumps to 4 and ends the walk.
			return position < _propDataColl.Count;
		}

		public void Reset()
		{
			position = -1;
		}
	}

}
