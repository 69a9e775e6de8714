using System;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;
using Melmedex.Math;

namespace Melmedex.EngineeringData.Material
{
	/// <summary>
	///Concrete class for tabular data variables with all items "MaterialItemVariable". This kind of variable is used for the multichoice of multiple decimal typed variable whose items can vary according to the selection. 
	/// </summary>
	/// <remarks>This concrete Class Extends the MaterialVariableClass</remarks>
	/// <seealso cref="MaterialVariableClass"/>
	/// <seealso cref="IDataVariable"/>
	[Serializable]
	public class MaterialItemVariableClass : MaterialVariableClass, IDataVariable, IVariableInfo
	{
		private const string UndefinedUnit = "[undefval]";
		private const double UndefinedValue = 7.888609052210118e-31;
		private const string PronyName = "Prony";
		private const string TemperatureName = "Temperature";
		private const string IndexIName = "Index i";

		public MaterialItemVariableClass() : base()
		{
		}

		public MaterialItemVariableClass(IDataVariable anotherVariable) : base(anotherVariable)
		{
		}

		public override void SetDatum(uint index, double value, string unit, Boolean sortedIndex)
		{

			// Row expansion applies only when setting the Temperature column of a Prony table that
			// has a "Number of Terms" qualifier and a defined unit. Every other case is a plain
			// write.
			IQualifier Term = (Owner != null) ? Owner.GetQualifierByName("Number of Terms") : null;

			// First Call, Or Undefined value , Or Not Prony Or the variable in not in Temperature
			if ((Term == null) || (unit == UndefinedUnit) ||
				((Owner.TypeName != PronyName) ||
				 ((Owner.TypeName == PronyName) && (this.TypeName != TemperatureName))))
			{
				base.SetDatum(index, value, unit, sortedIndex);
			}
			else
			{
				// The qualifier text must parse as an integer, or Int32.Parse throws.
				int TermNumber = Int32.Parse(Term.Qualification);

				IMaterialPropertyData propData = Owner as IMaterialPropertyData;

				//Logic for adding new terms, if set temperature more than qualifier
				ISortedVariableTable Phi = propData.GetSortedRowSet(TemperatureName);
				Boolean AddPhi = true;
				foreach (ISortedVariableTable svt in Phi.UniqueSet)
				{
					// No new rows are needed when this row already begins a full group of terms,
					// or when the temperature matches an existing group.
					if ((svt.GetOriginalIndex(0) == index) && (svt.Count == TermNumber))
					{
						AddPhi = false;
						break;
					}
					if (Compare.EqualRelative(value, svt.GetDatum(0, TemperatureName, unit).Value))
					{
						AddPhi = false;
						break;
					}
				}
				ISortedVariableTable IndexI = propData.GetSortedRowSet(IndexIName);

				Boolean AddIndx = true;
				int ColectionCount = (IndexI.UniqueSet.Count > 0) ? IndexI.UniqueSet.Get(0).Count : 0;
				foreach (ISortedVariableTable svt in IndexI.UniqueSet)
				{
					// Index rows are added only when every group is complete and none holds the
					// undefined marker.
					if (Compare.EqualRelative(UndefinedValue, svt.GetDatum(0, IndexIName, "").Value))
					{
						AddIndx = false;
						break;
					}
					if (svt.Count != ColectionCount)
					{
						AddIndx = false;
						break;
					}
				}
				base.SetDatum(index, value, unit, sortedIndex);
				if (AddPhi && AddIndx)
				{
					// With 3 terms, a new temperature gets 2 extra rows, with Index i set to 2 and
					// 3. The other columns in those rows are filled with the undefined marker
					// value.
					for (int count = 1; count < TermNumber; count++)
					{
						(propData as ISheet).AddRow(-1);
						int RowsCount = propData.RowsCount;
						uint iiIndex = (uint)(RowsCount - 1);
						foreach (Variable var in propData.Variables)
						{
							if (var.TypeName == TemperatureName)
								base.SetDatum(iiIndex, value, unit, sortedIndex);
							else if (var.TypeName == IndexIName)
								((IDataVariable)var).SetDatum(iiIndex, count + 1, " ", sortedIndex);
							else
								((IDataVariable)var).SetDatum(iiIndex, UndefinedValue, var.DefaultUnits, sortedIndex);
						}
					}
				}
			}
		}
	}
}
