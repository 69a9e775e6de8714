/*
 * Holds the settings that describe how one external load file is read and placed (format,
 * delimiter, first line, origin, rotation angles and scale expressions), together with references
 * to child column-data and supporting-file objects that it owns. Reset and Delete walk both
 * reference lists, bind each reference to its object, pass the call on to that child, and then
 * remove the child from this object's container under a write lock. DuplicateObject creates a new
 * instance in the destination container, copies the scalar settings through
 * CopyFileDataProperties, and duplicates every child that still binds, collecting the new
 * references. WriteData emits the settings as XML attributes, then nested ColumnsData and
 * SupportFiles elements, and lets each child write its own content. CurrentVersion travels
 * separately through the augmented persisted data pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Utilities.Collections;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.Interfaces;


namespace Melmedex.ExternalLoad.Core.DataModel
{
	/// <summary>
	/// Registered under the same string as the Type constant, which DuplicateObject also uses as
	/// the name of each new instance.
	/// </summary>
	[DataEntity("ExternalLoadFileDataProperty", Exposure = ExposureLevel.Advanced)]
	public sealed class ExternalLoadFileDataProperty : DataObject, IResettable, IDeletable, IDuplicate, IWrite, ICleanable
	{
		public const string Type = "ExternalLoadFileDataProperty";

		/// <summary>
		/// Starts at 4 for new objects, but ProcessAugmentedPersistedData overwrites it with the
		/// stored value, so a loaded object reports the version it was saved with; WriteData also
		/// writes it as an attribute.
		/// </summary>
		public int CurrentVersion = 4;

		/// <summary>
		/// Each Spec Default here matches the value that Reset assigns, so a reset object looks
		/// like a new one; keep the two places in step when changing either.
		/// </summary>
		[Spec(Label = "FileIdentifier", Default = "")] 
		public string FileIdentifier;
		[Spec(Label = "Dimensions", Default = DimensionsType.Dimension3D)] 
		public DimensionsType Dimensions;
		[Spec(Label = "StartImportAtLine", Default = 1)] 
		public int StartImportAtLine;
		[Spec(Label = "FormatType", Default = FormatType.UserDefined)] 
		public FormatType FormatType;
		[Spec(Label = "FormatString", Default = "")] 
		public string FormatString;
		[Spec(Label = "DelimiterType", Default = DelimiterType.Comma)] 
		public DelimiterType DelimiterType;
		[Spec(Label = "DelimiterCharacter", Default = ",")] 
		public string DelimiterCharacter;
		/// <summary>
		/// Read-only in the exposed spec; it is still copied, reset and written to XML like the
		/// editable fields.
		/// </summary>
		[Spec(Label = "SectionName", Default = "", Exposure = ExposureLevel.ReadOnly)]
		public string SectionName;

		[Spec(Label = "LengthUnit", Default = "")]
		public string LengthUnit;
		[Spec(Label = "CoordinateSystemType", Default = CoordinateSystemType.Cartesian)]
		public CoordinateSystemType CoordinateSystemType;

		/// <summary>
		/// The Axdt values use -1 as their default, and Reset restores -1.
		/// </summary>
		[Spec(Label = "AxdtDataSection", Default = -1, Exposure = ExposureLevel.ReadOnly)]
		public int AxdtDataSection;
		[Spec(Label = "AxdtFaceDataSection", Default = -1, Exposure = ExposureLevel.ReadOnly)]
		public int AxdtFaceDataSection;
		[Spec(Label = "AxdtFileSize", Default = -1, Exposure = ExposureLevel.ReadOnly)]
		public int AxdtFileSize;

		[Spec(Label = "OriginX", Default = 0.0)]
		public double OriginX;
		[Spec(Label = "OriginY", Default = 0.0)]
		public double OriginY;
		[Spec(Label = "OriginZ", Default = 0.0)]
		public double OriginZ;
		[Spec(Label = "OriginXUnit", Default = "")]
		public string OriginXUnit;
		[Spec(Label = "OriginYUnit", Default = "")]
		public string OriginYUnit;
		[Spec(Label = "OriginZUnit", Default = "")]
		public string OriginZUnit;

		[Spec(Label = "ThetaXY", Default = 0.0)]
		public double ThetaXY;
		[Spec(Label = "ThetaYZ", Default = 0.0)]
		public double ThetaYZ;
		[Spec(Label = "ThetaZX", Default = 0.0)]
		public double ThetaZX;
		[Spec(Label = "ThetaXYUnit", Default = "")]
		public string ThetaXYUnit;
		[Spec(Label = "ThetaYZUnit", Default = "")]
		public string ThetaYZUnit;
		[Spec(Label = "ThetaZXUnit", Default = "")]
		public string ThetaZXUnit;

		/// <summary>
		/// Each axis has a scale string with a validity flag and tooltip text; WriteData writes
		/// only the three scale strings, under the attribute names MorphX, MorphY and MorphZ.
		/// </summary>
		[Spec(Label = "ScaleX", Default = "x")]
		public string ScaleX;
		[Spec(Label = "ScaleXValid", Default = true)]
		public bool ScaleXValid;
		[Spec(Label = "ScaleXToolTip", Default = "x")]
		public string ScaleXToolTip;
		[Spec(Label = "ScaleY", Default = "y")]
		public string ScaleY;
		[Spec(Label = "ScaleYValid", Default = true)]
		public bool ScaleYValid;
		[Spec(Label = "ScaleYToolTip", Default = "y")]
		public string ScaleYToolTip;
		[Spec(Label = "ScaleZ", Default = "z")]
		public string ScaleZ;
		[Spec(Label = "ScaleZValid", Default = true)]
		public bool ScaleZValid;
		[Spec(Label = "ScaleZToolTip", Default = "z")]
		public string ScaleZToolTip;

		/// <summary>
		/// References to ExternalLoadColumnData objects that this object owns: Reset and Delete
		/// remove them from the container, and DuplicateObject duplicates them rather than sharing
		/// them.
		/// </summary>
		[Spec (Label = "ColumnsData", Default = "")]
		public List<DataReference> ColumnsData;

		/// <summary>
		/// References to owned ExternalLoadSupportingFileData objects, handled the same way as
		/// ColumnsData in Reset, Delete, DuplicateObject and WriteData.
		/// </summary>
		[Spec(Label = "SupportingFiles", Default = "")]
		public List<DataReference> SupportingFiles;

		[Spec(Label = "ConversionOption", Default = VariableConversionOption.NoConversion)]
		public VariableConversionOption ConversionOption;

		[Spec(Label = "Sliver", Default = 0.0)]
		public double Sliver;
		[Spec(Label = "MaterialFieldData", Default = false)]
		public bool MaterialFieldData;

		/// <summary>
		/// DuplicateObject calls this inside the destination container's write lock, passing the
		/// Type constant as the name.
		/// </summary>
		public ExternalLoadFileDataProperty(string name, DataObjectContainer container) : base(name, container)
		{
		}

		/// <summary>
		/// Copies only the scalar settings; the ColumnsData and SupportingFiles lists are left
		/// alone, because a duplicate must reference its own duplicated children, which
		/// DuplicateObject adds afterwards. For example, the destination keeps whatever references
		/// it already held.
		/// </summary>
		public static void CopyFileDataProperties(ExternalLoadFileDataProperty fileDataPropertySource, ExternalLoadFileDataProperty fileDataPropertyDest)
		{
			fileDataPropertyDest.FileIdentifier = fileDataPropertySource.FileIdentifier;
			fileDataPropertyDest.Dimensions = fileDataPropertySource.Dimensions;
			fileDataPropertyDest.StartImportAtLine = fileDataPropertySource.StartImportAtLine;
			fileDataPropertyDest.FormatType = fileDataPropertySource.FormatType;
			fileDataPropertyDest.FormatString = fileDataPropertySource.FormatString;
			fileDataPropertyDest.DelimiterType = fileDataPropertySource.DelimiterType;
			fileDataPropertyDest.DelimiterCharacter = fileDataPropertySource.DelimiterCharacter;
			fileDataPropertyDest.SectionName = fileDataPropertySource.SectionName;
			fileDataPropertyDest.AxdtFaceDataSection = fileDataPropertySource.AxdtFaceDataSection;
			fileDataPropertyDest.AxdtDataSection = fileDataPropertySource.AxdtDataSection;
			fileDataPropertyDest.LengthUnit = fileDataPropertySource.LengthUnit;
			fileDataPropertyDest.CoordinateSystemType = fileDataPropertySource.CoordinateSystemType;
			fileDataPropertyDest.OriginX = fileDataPropertySource.OriginX;
			fileDataPropertyDest.OriginY = fileDataPropertySource.OriginY;
			fileDataPropertyDest.OriginZ = fileDataPropertySource.OriginZ;
			fileDataPropertyDest.OriginXUnit = fileDataPropertySource.OriginXUnit;
			fileDataPropertyDest.OriginYUnit = fileDataPropertySource.OriginYUnit;
			fileDataPropertyDest.OriginZUnit = fileDataPropertySource.OriginZUnit;
			fileDataPropertyDest.ThetaXY = fileDataPropertySource.ThetaXY;
			fileDataPropertyDest.ThetaYZ = fileDataPropertySource.ThetaYZ;
			fileDataPropertyDest.ThetaZX = fileDataPropertySource.ThetaZX;
			fileDataPropertyDest.ThetaXYUnit = fileDataPropertySource.ThetaXYUnit;
			fileDataPropertyDest.ThetaYZUnit = fileDataPropertySource.ThetaYZUnit;
			fileDataPropertyDest.ThetaZXUnit = fileDataPropertySource.ThetaZXUnit;
			fileDataPropertyDest.ScaleX = fileDataPropertySource.ScaleX;
			fileDataPropertyDest.ScaleXValid = fileDataPropertySource.ScaleXValid;
			fileDataPropertyDest.ScaleXToolTip = fileDataPropertySource.ScaleXToolTip;
			fileDataPropertyDest.ScaleY = fileDataPropertySource.ScaleY;
			fileDataPropertyDest.ScaleYValid = fileDataPropertySource.ScaleYValid;
			fileDataPropertyDest.ScaleYToolTip = fileDataPropertySource.ScaleYToolTip;
			fileDataPropertyDest.ScaleZ = fileDataPropertySource.ScaleZ;
			fileDataPropertyDest.ScaleZValid = fileDataPropertySource.ScaleZValid;
			fileDataPropertyDest.ScaleZToolTip = fileDataPropertySource.ScaleZToolTip;
			fileDataPropertyDest.ConversionOption = fileDataPropertySource.ConversionOption;
			fileDataPropertyDest.Sliver = fileDataPropertySource.Sliver;
			fileDataPropertyDest.MaterialFieldData = fileDataPropertySource.MaterialFieldData;
		}

		/// <summary>
		/// IDictionary.Add throws if the key already exists, so "CurrentVersion" must not be added
		/// again by the base implementation or by any other caller on the same dictionary.
		/// </summary>
		public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
		{
			dataPairs.Add("CurrentVersion", CurrentVersion);

			base.AugmentPersistedData(dataPairs, context);
		}

		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
		{
			// The stored value is unboxed straight to int, so it must have been saved as a boxed
			// int; a value saved as 4 reads back as 4 and replaces the initializer.
			CurrentVersion = (int)dataPairs["CurrentVersion"];
			base.ProcessAugmentedPersistedData(dataPairs, context);
		}

		/// <summary>
		/// Each child that still binds is reset first and then deleted from this object's
		/// container. References that no longer bind are skipped. Only after both loops are the
		/// lists cleared and the fields restored to their Spec defaults.
		/// </summary>
		void IResettable.Reset()
		{
			IResettable resettable;
			foreach (DataReference columnDataReference in ColumnsData)
			{
				ExternalLoadColumnData columnData = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadColumnData>(columnDataReference);
				if (columnData != null)
				{
					resettable = columnData;
					resettable.Reset();
					// The write lock is taken separately for each deletion, around the container
					// change only, not around the whole loop or the child's Reset.
					using (CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
					{
						this.Container.DeleteDataObject(columnData);
					}
				}
			}
			ExternalLoadSupportingFileData supportFileData;
			foreach (DataReference supportFileDataReference in SupportingFiles)
			{
				supportFileData = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadSupportingFileData>(supportFileDataReference);
				if (supportFileData != null)
				{
					resettable = supportFileData;
					resettable.Reset();
					using (CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
					{
						this.Container.DeleteDataObject(supportFileData);
					}
				}
			}

			// These values mirror the Spec attribute defaults declared on the fields above.
			FileIdentifier = string.Empty;
			Dimensions = DimensionsType.Dimension3D;
			StartImportAtLine = 1;
			FormatType = FormatType.UserDefined;
			FormatString = string.Empty;
			DelimiterType = DelimiterType.Comma;
			DelimiterCharacter = ",";
			SectionName = string.Empty;
			AxdtDataSection = -1;
			AxdtFaceDataSection = -1;
			AxdtFileSize = -1;
			LengthUnit = string.Empty;
			CoordinateSystemType = CoordinateSystemType.Cartesian;
			OriginX = 0;
			OriginY = 0;
			OriginZ = 0;
			OriginXUnit = string.Empty;
			OriginYUnit = string.Empty;
			OriginZUnit = string.Empty;
			ThetaXY = 0;
			ThetaYZ = 0;
			ThetaZX = 0;
			ThetaXYUnit = string.Empty;
			ThetaYZUnit = string.Empty;
			ThetaZXUnit = string.Empty;
			ScaleX = "x";
			ScaleXValid = true;
			ScaleXToolTip = "x";
			ScaleY = "y";
			ScaleYValid = true;
			ScaleYToolTip = "y";
			ScaleZ = "z";
			ScaleZValid = true;
			ScaleZToolTip = "z";
			// The lists are cleared only here, after both foreach loops, because changing a
			// List<T> while enumerating it makes the enumerator throw InvalidOperationException.
			ColumnsData.Clear();
			SupportingFiles.Clear();
			ConversionOption = VariableConversionOption.NoConversion;
			Sliver = 0.0;
			MaterialFieldData = false;
		}

		/// <summary>
		/// Follows the same pattern as Reset but calls Delete on each child. This object's own
		/// fields and reference lists are left unchanged, and it does not remove itself from the
		/// container.
		/// </summary>
		void IDeletable.Delete()
		{
			// The write context is fetched once and reused for every per-child lock in both loops.
			IFullContext writeContext = CurrentContext.AsWriteContext;

			foreach (DataReference columnDataReference in ColumnsData)
			{
				ExternalLoadColumnData columnData = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadColumnData>(columnDataReference);
				if (columnData != null)
				{
					IDeletable deletable = columnData;
					deletable.Delete();
					using (writeContext.ContainerWriteLock(Container.ContainerReference))
					{
						Container.DeleteDataObject(columnData);
					}
				}
			}

			foreach (DataReference supportFileDataReference in SupportingFiles)
			{
				ExternalLoadSupportingFileData supportFileData = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadSupportingFileData>(supportFileDataReference);
				if (supportFileData != null)
				{
					IDeletable deletable = supportFileData;
					deletable.Delete();
					using (writeContext.ContainerWriteLock(Container.ContainerReference))
					{
						Container.DeleteDataObject(supportFileData);
					}
				}
			}
		}

		/// <summary>
		/// Binding and duplication use args.Context instead of CurrentContext, and children receive
		/// the same args, so they land in the same destination container. The result lists only
		/// children that bind and whose duplicate has the expected type. For example, 3 column
		/// references with one unbound produce a duplicate holding 2 references.
		/// </summary>
		object IDuplicate.DuplicateObject(DuplicateArgs args)
		{
			ExternalLoadFileDataProperty dest = null;
			// The "as" cast gives null when the found container object is not a
			// DataObjectContainer, and that null is then passed to the constructor.
			DataObjectContainer container = args.Context.Project.GetContainerObject(args.ContainerReferenceDestination, ExternalLoadConstants.MagicKey) as DataObjectContainer;
			using (args.Context.ContainerWriteLock(args.ContainerReferenceDestination))
			{
				dest = new ExternalLoadFileDataProperty(Type, container);
			}
			// Scalars are copied after the object has been created and outside the lock; the
			// reference lists are filled by the loops that follow.
			CopyFileDataProperties(this, dest);

			foreach (DataReference columnDataReference in ColumnsData)
			{
				ExternalLoadColumnData columnData = args.Context.Project.Bind<ExternalLoadColumnData>(columnDataReference);
				// References that no longer bind to an object are skipped, as in Reset and Delete.
				if (columnData == null)
				{
					continue;
				}
				// The child is cast to IDuplicate because DuplicateObject is implemented
				// explicitly, as it is on this class.
				IDuplicate iDuplicate = columnData;
				ExternalLoadColumnData duplicatedColumnData = iDuplicate.DuplicateObject(args) as ExternalLoadColumnData;
				if (duplicatedColumnData != null)
				{
					dest.ColumnsData.Add(duplicatedColumnData.GetDataReference());
				}
			}

			foreach (DataReference supportFileDataReference in SupportingFiles)
			{
				ExternalLoadSupportingFileData supportFileData = args.Context.Project.Bind<ExternalLoadSupportingFileData>(supportFileDataReference);
				if (supportFileData == null)
				{
					continue;
				}
				IDuplicate iDuplicate = supportFileData;
				ExternalLoadSupportingFileData duplicatedSupportFileData = iDuplicate.DuplicateObject(args) as ExternalLoadSupportingFileData;
				if (duplicatedSupportFileData != null)
				{
					dest.SupportingFiles.Add(duplicatedSupportFileData.GetDataReference());
				}
			}

			return dest;
		}

		/// <summary>
		/// Numbers are formatted with the invariant culture, so 1.5 is always written as "1.5" and
		/// never "1,5". Dimensions writes "2D" for any value other than Dimension3D, and
		/// CoordinateSystemType writes "Cylindrical" for any value other than Cartesian.
		/// </summary>
		void IWrite.WriteData(WriteDataArgs args)
		{
			XmlElement element = args.Element;
			IFullContext context = args.Context;

			element.SetAttribute("CurrentVersion", CurrentVersion.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute("FileIdentifier", FileIdentifier);
			element.SetAttribute("Dimensions", Dimensions == DimensionsType.Dimension3D ? "3D" : "2D");
			element.SetAttribute("StartImportAtLine", StartImportAtLine.ToString(CultureInfo.InvariantCulture));

			// Maps each known format to its written label; a value not listed falls to default and
			// writes no FormatType attribute at all.
			switch (FormatType)
			{
				case FormatType.UserDefined:
					element.SetAttribute("FormatType", "UserDefined");
					break;
				case FormatType.Delimited:
					element.SetAttribute("FormatType", "Delimited");
					break;
				case FormatType.Cdb:
					element.SetAttribute("FormatType", "MAPDL CDB");
					break;
				case FormatType.Axdt:
					element.SetAttribute("FormatType", "AXDT");
					break;
				case FormatType.Tgz:
					element.SetAttribute("FormatType", "ODB++ TGZ");
					break;
				case FormatType.Anf:
					element.SetAttribute("FormatType", "PRIREZA ANF");
					break;
				case FormatType.Brd:
					element.SetAttribute("FormatType", "Cadence BRD");
					break;
				case FormatType.Mcm:
					element.SetAttribute("FormatType", "Cadence MCM");
					break;
				case FormatType.Sip:
					element.SetAttribute("FormatType", "Cadence SIP");
					break;
				case FormatType.Bool:
					element.SetAttribute("FormatType", "BOOL");
					break;
                case FormatType.Cond:
                    element.SetAttribute("FormatType", "COND");
                    break;
                default:
					break;
			}

			element.SetAttribute("FormatString", FormatString);

			// As with FormatType, an unlisted delimiter value writes no DelimiterType attribute,
			// but DelimiterCharacter is always written next.
			switch (DelimiterType)
			{
				case DelimiterType.Comma:
					element.SetAttribute("DelimiterType", "Comma");
					break;
				case DelimiterType.Semicolon:
					element.SetAttribute("DelimiterType", "Semicolon");
					break;
				case DelimiterType.Space:
					element.SetAttribute("DelimiterType", "Space");
					break;
				case DelimiterType.Tab:
					element.SetAttribute("DelimiterType", "Tab");
					break;
				case DelimiterType.UserDefined:
					element.SetAttribute("DelimiterType", "UserDefined");
					break;
				default:
					break;
			}

			element.SetAttribute("DelimiterCharacter", DelimiterCharacter);
			element.SetAttribute("SectionName", SectionName);
			element.SetAttribute("LengthUnit", LengthUnit);
			element.SetAttribute("CoordinateSystemType", CoordinateSystemType == CoordinateSystemType.Cartesian ? "Cartesian" : "Cylindrical");

			element.SetAttribute("OriginX", OriginX.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute("OriginXUnit", OriginXUnit);
			element.SetAttribute("OriginY", OriginY.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute("OriginYUnit", OriginYUnit);
			element.SetAttribute("OriginZ", OriginZ.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute("OriginZUnit", OriginZUnit);

			element.SetAttribute("ThetaXY", ThetaXY.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute("ThetaXYUnit", ThetaXYUnit);
			element.SetAttribute("ThetaYZ", ThetaYZ.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute("ThetaYZUnit", ThetaYZUnit);
			element.SetAttribute("ThetaZX", ThetaZX.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute("ThetaZXUnit", ThetaZXUnit);

			element.SetAttribute("MorphX", ScaleX);
			element.SetAttribute("MorphY", ScaleY);
			element.SetAttribute("MorphZ", ScaleZ);

			// Enum.ToString writes the member name, and bool.ToString writes "True" or "False".
			element.SetAttribute("ConversionOption", ConversionOption.ToString());

			element.SetAttribute("MaterialFieldData", MaterialFieldData.ToString());

            //Write column data.
            XmlDocument document = element.OwnerDocument;

            // Without an owner document no child elements can be created, so only the attributes
            // above are written in that case.
            if (document == null) return;

			// Groups the column references by section name. When no groups come back, a single
			// ColumnsData element is written whose Count is the length of the whole list, with no
			// ColumnData children.
			Dictionary<string, List<DataReference>> sectionNameToColumnsData = ColumnsDataHelper.GetSectionNameToColumnsData(ColumnsData);
			int columnsDataCount = 0;

			if (sectionNameToColumnsData.Count == 0)
			{
				XmlElement columnsData = document.CreateElement("ColumnsData");
				element.AppendChild(columnsData);
				columnsDataCount = ColumnsData.Count;
				columnsData.SetAttribute("Count", columnsDataCount.ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				foreach (KeyValuePair<string, List<DataReference>> dataPair in sectionNameToColumnsData)
				{
					XmlElement columnsData = document.CreateElement("ColumnsData");
					element.AppendChild(columnsData);
					columnsDataCount = dataPair.Value.Count;
					columnsData.SetAttribute("Count", columnsDataCount.ToString(CultureInfo.InvariantCulture));
					// Groups with a null or empty section name get no SectionName attribute.
					if (!string.IsNullOrEmpty(dataPair.Key))
					{
						columnsData.SetAttribute("SectionName", dataPair.Key);
					}
					foreach (DataReference dataReference in dataPair.Value)
					{
						// The ColumnData element is appended before binding, so an unbound
						// reference still leaves an empty element behind. For example, 3
						// references with one unbound give Count="3" and three ColumnData
						// elements, one of them empty.
						XmlElement columnData = document.CreateElement("ColumnData");
						columnsData.AppendChild(columnData);
						ExternalLoadColumnData dataObject = context.Project.Bind<ExternalLoadColumnData>(dataReference);
						if (dataObject == null)
						{
							continue;
						}
						// Each child writes into its own ColumnData element, using the same
						// context as this call.
						WriteDataArgs writeDataArgs = new WriteDataArgs(columnData, context, null, false);
						IWrite write = dataObject;
						write.WriteData(writeDataArgs);
					}
				}
			}

            //Write our supporting files.
            {
                // SupportFiles is always written, with Count="0" when the list is empty;
                // columnsDataCount is reused here to hold the supporting file count.
                XmlElement supportFiles = document.CreateElement("SupportFiles");
			    element.AppendChild(supportFiles);
			    columnsDataCount = SupportingFiles.Count;
			    supportFiles.SetAttribute("Count", columnsDataCount.ToString(CultureInfo.InvariantCulture));
                
                if (SupportingFiles.Count > 0)
			    {
				    IWrite write;
				    foreach (DataReference dataReference in SupportingFiles)
				    {
					    // As with columns, the SupportFile element is appended before binding, so
					    // an unbound reference leaves an empty element while Count still includes
					    // it.
					    XmlElement supportFile = document.CreateElement("SupportFile");
					    supportFiles.AppendChild(supportFile);
					    ExternalLoadSupportingFileData dataObject = context.Project.Bind<ExternalLoadSupportingFileData>(dataReference);
					    if (dataObject == null)
					    {
						    continue;
					    }
					    WriteDataArgs writeDataArgs = new WriteDataArgs(supportFile, context, null, false);
					    write = dataObject;
					    write.WriteData(writeDataArgs);
				    }
			    }
            }
		}

		/// <summary>
		/// Part of ICleanable with no body; calling it changes nothing on this object or its
		/// children.
		/// </summary>
		void ICleanable.Clean()
		{
			//No action required.
		}
	}
}
