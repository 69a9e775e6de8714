using System;

using Melviren.TabularData;
using Melmedex.Core.DataModel;

using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;

using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.Gui.Operations
{
	/// <summary>
	/// Deletes the selected Data Set of the MatProp
	/// </summary>
	[GuiOperation("Delete Data Set")]
	[ContextMenuEntry(Priority = 10.2f)]
	[Visibility(AttributeOptions.ViewBasedWithin | AttributeOptions.HostCheck | AttributeOptions.ProductCheck)]
	[ApplicableView("Property")]
	public class DeleteDataSet : IGuiOperation, IGuiOperationContainer

	{

		#region Implement IGuiOperation

		/// <summary>
		/// Interface IGuiOperation Implementation.
		/// </summary>
		/// <param name="context">IGuiOperation Context.</param>
		public void Invoke(GuiOperationContext context)
		{
			// Relies on the Property view holding a single selection, which CanInvokeGuiItem
			// checks before the item is enabled.
			DataReference propertyDRef = null;
			int selectedDataSetIndex = 0;

			PropertyView pv = context.Workspace.GetView("Property") as PropertyView;
			SelectionTag singleUiSelection = pv.GetSingleUISelection<SelectionTag>();

			propertyDRef = singleUiSelection.PropertyDataReference;
			selectedDataSetIndex = singleUiSelection.DataSetIndex;

			if (Commands.Addin.MasterMaterial == null)
			{
				return;
			}

			IMaterialProperty propertyToBeDeleted = context.Project.TryBind<IMaterialProperty>(propertyDRef);
			if (propertyToBeDeleted != null)
			{
				// Keyed by data name, so the sorted order fixes the deletion order below. A
				// duplicate name would throw on Add.
				System.Collections.Generic.SortedDictionary<string, DataReference> dataSetdRefs = new System.Collections.Generic.SortedDictionary<string, DataReference>();
				foreach (IMaterialPropertyData matPropData in propertyToBeDeleted.MaterialPropertyDatas)
				{
					IQualifier dataSetQualifier = matPropData.QualifierColl.GetByName("Data Set");
					if (dataSetQualifier != null)
					{
						int dataSetQ = 0;
						// Data whose Data Set qualifier is not an integer is neither deleted nor
						// renumbered.
						if (int.TryParse(dataSetQualifier.Qualification, out dataSetQ))
						{
							if (dataSetQ == selectedDataSetIndex)
							{
								dataSetdRefs.Add(matPropData.Name, matPropData.GetPropertyDataDataReference());
							}
							else
							{
								if (matPropData.PrimaryIndependent != null)
								{
									// if the dataset is constant table, it may be queued for validation even though it is not connected to anything. remove
									// it from the validation cache so that the validation caches for the dependents can be removed.
									if (matPropData.Independents.Count == 0 && matPropData.Dependents.Count == 0)
									{
										Commands.ValidationUtil.RemoveCachedValidationResult(matPropData.GetPropertyDataDataReference(), matPropData.ID);
									}
								}
							}
						}
					}
				}

				// check if this is the only dataset. If so, it cannot be deleted
				if (dataSetdRefs.Count == propertyToBeDeleted.MaterialPropertyDatas.Count)
				{
					MessageBox.Show(UIManager.Instance.MainWindow.Window, Locale.CannotDeleteDataSet, Locale.InvalidOperation, MessageBoxType.ERROR, MessageBoxButtons.OK);
					return;
				}

				// dataset commands are currently not undoable. instead of trying to undo these commands, delete matprop datas in reverse order
				// so that the dataset graph will be valid at each step, rather than invalid at each step as it would be deleting them in the 
				// forward order.
				System.Collections.Generic.List<DataReference> sortedMatPropDatas = new System.Collections.Generic.List<DataReference>();
				foreach (string matPropDataName in dataSetdRefs.Keys)
				{
					sortedMatPropDatas.Add(dataSetdRefs[matPropDataName]);
				}
				// Deletes in reverse name order. For example, names A, B, C are deleted as C, B,
				// A.
				sortedMatPropDatas.Reverse();

				foreach (DataReference matPropData in sortedMatPropDatas)
				{
					Commands.DeleteMaterialPropertyData.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, matPropData);
				}

				// Sets numbered above the deleted one move down by one to close the gap. For
				// example, deleting set 2 of 1..4 turns 3 and 4 into 2 and 3.
				foreach (IMaterialPropertyData pData in propertyToBeDeleted.MaterialPropertyDatas)
				{
					int currentDataSetIndex = 0;
					IQualifier dataSetQualifier = pData.QualifierColl.GetByName("Data Set");
					if (dataSetQualifier != null && int.TryParse(dataSetQualifier.Qualification, out currentDataSetIndex) &&
						currentDataSetIndex > selectedDataSetIndex)
					{
						// A new qualifier collection is built and assigned, rather than one
						// qualifier being edited in place.
						QualifierCollClass newQC = new QualifierCollClass();
						foreach (IQualifier q in pData.QualifierColl)
						{
							QualifierClass newQ = new QualifierClass();
							newQ.Name = q.Name;
							if (q.Name.Equals("Data Set"))
							{
								newQ.Qualification = Convert.ToString(currentDataSetIndex - 1);
							}
							else
							{
								newQ.Qualification = q.Qualification;
							}

							foreach (object name in q.QualificationOptions)
							{
								newQ.QualificationOptions.Add(name);
							}

							newQC.Add(newQ);
						}
						pData.QualifierColl = newQC;
					}
				}
			}
		}

		/// <summary>
		/// Interface IGuiOperation Implementation.
		/// </summary>
		/// <param name="context">IGuiItemDeterminator Context.</param>
		public void GuiItemCallBack(GuiInformationContext context)
		{
			if (!CanInvokeGuiItem(context.View))
			{
				context.Visible = context.Enabled = false;
				return;
			}

			context.Visible = context.Enabled = true;
		}

		#endregion

		/// <summary>
		/// Only Enable when data set selected in the Property View such that deleting the dataset 
		/// does not make the material property unusable (i.e. every property has at least n number 
		/// of datasets selected, where n is the minimum OCCURS of all data)
		/// </summary>
		public static bool CanInvokeGuiItem(Melmedex.UI.Views.View selectedView)
		{
			if (!Addin.HasInitialized ||
				!EditEngineeringData.IsEditingED(selectedView.Workspace))
			{
				return false;
			}

			if (selectedView.Name != "Property")
			{
				return false;
			}

			DataView dv = selectedView.Workspace.GetView("Data") as DataView;

			if (dv != null)
			{
				DataReference materialDRef = dv.GetSingleUISelection<DataReference>();
				if (materialDRef != null && materialDRef.Type == "Material")
				{
					using (LockHelper.ContainerReadLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, materialDRef.Container))
					{
						if (!Commands.Util.IsEntitySuppressedForEditing(Melmedex.Core.Commands.CurrentContext.AsQueryContext, materialDRef) &&
							Util.IsEDContainerEditable(Melmedex.Core.Commands.CurrentContext.AsQueryContext, materialDRef.Container))
						{
							PropertyView pv = selectedView.Workspace.GetView("Property") as PropertyView;
							if (pv != null)
							{
								SelectionTag singleUiSelection = pv.GetSingleUISelection<SelectionTag>();

								// Data set index below 1 means no data set row is selected.
								if (singleUiSelection != null && singleUiSelection.DataSetIndex < 1)
								{
									return false;
								}

								if (singleUiSelection != null && singleUiSelection.PropertyDataReference != null &&
									singleUiSelection.PropertyDataReference != null)
								{
									DataReference propertyDRef = singleUiSelection.PropertyDataReference;
									if (propertyDRef != null)
									{
										IMaterial mat = dv.Project.Bind<IMaterial>(materialDRef);
										IMaterialProperty propertyToBeDeleted = pv.Project.Bind<IMaterialProperty>(propertyDRef);

										int maxDataSetQ = 0;
										int minOccurrences = int.MaxValue;
										foreach (IMaterialPropertyData matPropData in propertyToBeDeleted.MaterialPropertyDatas)
										{
											IQualifier dataSetQualifier = matPropData.QualifierColl.GetByName("Data Set");
											if (dataSetQualifier != null)
											{
												IQualifier dataSetInformationQualifier =
													matPropData.QualifierColl.GetByName("Data Set Information");
												if (dataSetInformationQualifier != null)
												{
													// Keeps the smallest minimum occurrence over the
													// qualifier information and each
													// data.
													minOccurrences = System.Math.Min(System.Math.Min(Core.Util.DataSetInformation.MinimumOccurrences(dataSetInformationQualifier), minOccurrences), matPropData.MinOccurrences);
												}

												int currentDataSetIndex = 0;
												if (int.TryParse(dataSetQualifier.Qualification, out currentDataSetIndex) &&
													currentDataSetIndex > maxDataSetQ)
												{
													maxDataSetQ = currentDataSetIndex;
												}
											}
										}
										if (minOccurrences == int.MaxValue)
										{
											minOccurrences = 1;
										}
										// The highest data set number less one is the count left
										// after a deletion. For example, sets 1..3 leave 2, and
										// that is compared against the minimum.
										maxDataSetQ = maxDataSetQ - 1;

										// Refuses when the deletion would leave fewer sets than
										// the smallest minimum occurrence.
										if (maxDataSetQ < minOccurrences)
										{
											return false;
										}

										if (mat != null && propertyToBeDeleted != null)
										{
											return true;
										}
									}
								}
							}
						}
					}
				}
			}

			return false;
		}
	}
}
