using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataModel;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.Text;
using Melmedex.Core.ProgressMonitoring;
using System.Globalization;

namespace Melmedex.ExternalLoad.Core.Queries
{
	[Query("GetState", Namespace = "ExternalLoad", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
	public class GetState : IQuery
	{
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        [Parameter(IsOptional = true)]
        public Dictionary<string, object> DefaultState;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

	    public void Execute(IQueryContext context)
	    {
            int elapsedTime = Environment.TickCount;

	        ProjectSchematic.State state = (ProjectSchematic.State) this.DefaultState["State"];

	        if (this.GetAttentionRequired(context))
	        {
                state = ProjectSchematic.State.AttentionRequired;
	        }

	        var quickHelpId = Addin.GetQuickHelpId(this.Container, state);
            var componentState = new Melmedex.ProjectSchematic.Queries.ComponentState(state, quickHelpId);
            this.State.Set(componentState);

            var end = Environment.TickCount;
            var diff = end - elapsedTime;

            Trace("Current State is " + state + " and it took :" + diff.ToString(CultureInfo.CurrentCulture) + " ms", this.Container, null, null, null, null);
	    }

        private static bool HasMaster(IQueryContext context, List<DataReference> filesData)
        {
            foreach (var fileData in filesData)
            {
                var master = DataModelHelper.GetProperty<bool>(context, fileData, FileDataConstants.MasterPropertyName);

                if (master)
                {
                    return true;
                }
            }

            return false;
        }

        private static void Trace(string message, 
                                  DataContainerReference container, 
                                  DataReference externalLoadData,
                                  DataReference fileData, 
                                  DataReference fileDataProperty,
                                  DataReference columnData)
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("*****Melmedex.ExternalLoad.Core.Queries.GetState: ");
            stringBuilder.Append(message);

            if (columnData != null)
            {
                stringBuilder.Append(" ColumnData : ");
                stringBuilder.Append(columnData.Name);
            }

            if (fileDataProperty != null)
            {
                stringBuilder.Append(" FileDataProperty : ");
                stringBuilder.Append(fileDataProperty.Name);
            }

            if (fileData != null)
            {
                stringBuilder.Append(" FileData : ");
                stringBuilder.Append(fileData.Name);
            }

            if (externalLoadData != null)
            {
                stringBuilder.Append(" ExternalLoadData : ");
                stringBuilder.Append(externalLoadData.Name);
            }

            if (container != null)
            {
                stringBuilder.Append(" Container : ");
                stringBuilder.Append(container);
            }

            stringBuilder.Append("*****");

            Console.WriteLine(stringBuilder.ToString());
        }

        private bool GetAttentionRequired(IQueryContext context)
        {
            bool attentionRequired = !this.IsValidExternalLoadSetupContainer(context);
            return attentionRequired;
        }

        private static bool IsUnitValid(string quantityType, string unit)
        {
            return AXDTFormatHelper.IsUnitInQuantityType(quantityType, unit);
        }

        private static bool FormatRequiresSupportFiles(FormatType format)
        {
            if (format == FormatType.Bool || format == FormatType.Cond)
            {
                return true;
            }

            return false;
        }

        private bool IsValidExternalLoadSetupContainer(IQueryContext context)
        {
            DataReference externalLoadData = Melmedex.ExternalLoad.Core.Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalLoadData", context, this.Container);
            var isValidExternalLoad = this.IsValidExternalLoad(context, externalLoadData);      
            
            return isValidExternalLoad;
        }

        private bool IsValidExternalLoad(IQueryContext context, DataReference externalLoad)
        {
            if (externalLoad == null)
            {
                Trace("ExternalLoadData is NULL", this.Container, null, null, null, null);
                return false;
            }

            var filesData = DataModelHelper.GetProperty<List<DataReference>>(context, externalLoad, ExternalLoadDataConstants.FilesDataPropertyName);

            if (filesData == null)
            {
                Trace("FilesData is NULL", this.Container, externalLoad, null, null, null);
                return false;
            }

            if (filesData.Count == 0)
            {
                Trace("FilesData count is 0", this.Container, externalLoad, null, null, null);
                return false;
            }

            // BOOL-COND has a 'Master' checkbox on the File Data
            bool hasMaster = GetState.HasMaster(context, filesData);

            foreach (var fileData in filesData)
            {
                if(!IsValidFileData(context, externalLoad, fileData, hasMaster))
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsValidFileData(IQueryContext context, DataReference externalLoad, DataReference fileData, bool hasMaster)
        {
            if (fileData == null)
            {
                Trace("FilesData is NULL", this.Container, externalLoad, fileData, null, null);
                return false;
            }

            var file = DataModelHelper.GetProperty<DataReference>(context, fileData, FileDataConstants.FilePropertyName);

            if (file == null)
            {
                Trace("File property of the FilesData is NULL", this.Container, externalLoad, fileData, null, null);
                return false;
            }

            if (ExternalDataHelper.IsCdbFormatType(fileData) && !ExternalDataHelper.IsMaster(fileData))
            {
                Trace("CDB format type is not a master", this.Container, externalLoad, fileData, null, null);
                return false;
            }

            var fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, FileDataConstants.FileDataPropertyName);

            if (!this.IsValidFileDataProperty(context, externalLoad, fileData, fileDataProperty, hasMaster))
            {
                return false; 
            }

            return true;
        }

        private bool IsValidFileDataProperty(IQueryContext context, DataReference externalLoad, DataReference fileData, DataReference fileDataProperty, bool hasMaster)
        {
            if (fileDataProperty == null)
            {
                Trace("FileDataProperty property of the FileData is NULL", this.Container, externalLoad, fileData, fileDataProperty, null);
                return false;
            }

            var fileIdentifier = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.FileIdentifierPropertyName);

            if (string.IsNullOrEmpty(fileIdentifier))
            {
                Trace("FileIdentifier is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                return false;
            }

            FormatType formatType = DataModelHelper.GetProperty<FormatType>(context, fileDataProperty, FileDataPropertyConstants.FormatTypePropertyName);

            if (formatType == FormatType.UserDefined)
            {
                string formatString = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.FormatStringPropertyName);

                if (string.IsNullOrEmpty(formatString))
                {
                    Trace("FormatString is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                    return false;
                }
            }
            else if (formatType == FormatType.Delimited)
            {
                DelimiterType delimiterType = DataModelHelper.GetProperty<DelimiterType>(context, fileDataProperty, FileDataPropertyConstants.DelimiterTypePropertyName);

                string delimiterCharacter = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.DelimiterCharacterPropertyName);

                if (delimiterType == DelimiterType.UserDefined)
                {
                    if (string.IsNullOrEmpty(delimiterCharacter))
                    {
                        Trace("DelimiterCharacter is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                        return false;
                    }

                    if (delimiterCharacter.Length != 1)
                    {
                        Trace("DelimiterCharacter Length is not equal to 1", this.Container, externalLoad, fileData, fileDataProperty, null);
                        return false;
                    }
                }
            }
            else if (formatType == FormatType.Cdb ||
                     formatType == FormatType.Tgz ||
                     formatType == FormatType.Axdt ||
                     formatType == FormatType.Anf ||
                     formatType == FormatType.Brd ||
                     formatType == FormatType.Mcm ||
                     formatType == FormatType.Sip ||
                     formatType == FormatType.Bool ||
                     formatType == FormatType.Cond)
            {
                // doesn't require extra case specific checking at this time
            }
            else
            {
                Trace("Unknown FormatType", this.Container, externalLoad, fileData, fileDataProperty, null);
                return false;
            }

            bool hasValidInfoSupportFile = false;

            // If the Format Type of the File Data is BOOL or COND it must have a valid INFO support file defined.
            if (GetState.FormatRequiresSupportFiles(formatType))
            {
                hasValidInfoSupportFile = ExternalDataHelper.HasValidInfoSupportFile(fileData);

                if (!hasValidInfoSupportFile)
                {
                    Trace("Format Type requires INFO support files", this.Container, externalLoad, fileData, fileDataProperty, null);
                    return false;
                }
            }

            string lengthUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.LengthUnitPropertyName);

            if (string.IsNullOrEmpty(lengthUnit) || !GetState.IsUnitValid("Length", lengthUnit))
            { 
                Trace("LengthUnit is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                return false;
            }

            string originXUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.OriginXUnitPropertyName);

            if (string.IsNullOrEmpty(originXUnit) || !GetState.IsUnitValid("Length", originXUnit))
            { 
                Trace("OriginXUnit is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                return false;
            }

            string originYUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.OriginYUnitPropertyName);

            if (string.IsNullOrEmpty(originYUnit) || !GetState.IsUnitValid("Length", originYUnit))
            { 
                Trace("OriginYUnit is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                return false;
            }

            string originZUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.OriginZUnitPropertyName);

            if (string.IsNullOrEmpty(originZUnit) || !GetState.IsUnitValid("Length", originZUnit))
            { 
                Trace("OriginZUnit is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                return false;
            }

            string thetaXYUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.ThetaXYUnitPropertyName);

            if (string.IsNullOrEmpty(thetaXYUnit) || !GetState.IsUnitValid("Angle", thetaXYUnit))
            { 
                Trace("ThetaXYUnit is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                return false;
            }

            string thetaYZUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.ThetaYZUnitPropertyName);

            if (string.IsNullOrEmpty(thetaYZUnit) || !GetState.IsUnitValid("Angle", thetaYZUnit))
            { 
                Trace("ThetaYZUnit is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                return false;
            }

            string thetaZXUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.ThetaZXUnitPropertyName);

            if (string.IsNullOrEmpty(thetaZXUnit) || !GetState.IsUnitValid("Angle", thetaZXUnit))
            { 
                Trace("ThetaZXUnit is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                return false;
            }

            bool validateScaling = true;
            if (hasMaster)
            {
                bool isMaster = DataModelHelper.GetProperty<bool>(context, fileData, FileDataConstants.MasterPropertyName);
                if (!isMaster)
                {
                    validateScaling = false;
                }
            }

            if (validateScaling)
            {
                string scaleX = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.ScaleXPropertyName);

                if (string.IsNullOrEmpty(scaleX))
                {
                    Trace("ScaleX is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                    return false;
                }

                bool scaleXValid = DataModelHelper.GetProperty<bool>(context, fileDataProperty, FileDataPropertyConstants.ScaleXValidPropertyName);

                if (!scaleXValid)
                {
                    string prop = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.ScaleXToolTipPropertyName);
                    Trace("X Expression '" + scaleX + "' is invalid. Reason - " + prop, this.Container, externalLoad, fileData, fileDataProperty, null);
                    return false;
                }

                string scaleY = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.ScaleYPropertyName);

                if (string.IsNullOrEmpty(scaleY))
                {
                    Trace("ScaleY is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                    return false;
                }

                bool scaleYValid = DataModelHelper.GetProperty<bool>(context, fileDataProperty, FileDataPropertyConstants.ScaleYValidPropertyName);

                if (!scaleYValid)
                {
                    string prop = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.ScaleYToolTipPropertyName);
                    Trace("Y Expression '" + scaleY + "' is invalid. Reason - " + prop, this.Container, externalLoad, fileData, fileDataProperty, null);
                    return false;
                }

                DimensionsType dimensions = DataModelHelper.GetProperty<DimensionsType>(context, fileDataProperty, FileDataPropertyConstants.DimensionsPropertyName);

                if (dimensions == DimensionsType.Dimension3D)
                {
                    string scaleZ = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.ScaleZPropertyName);

                    if (string.IsNullOrEmpty(scaleZ))
                    {
                        Trace("Dimensions: 3D - ScaleZ is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, null);
                        return false;
                    }

                    bool scaleZValid = DataModelHelper.GetProperty<bool>(context, fileDataProperty, FileDataPropertyConstants.ScaleZValidPropertyName);

                    if (!scaleZValid)
                    {
                        string prop = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.ScaleZToolTipPropertyName);
                        Trace("Z Expression '" + scaleZ + "' is invalid. Reason - " + prop, this.Container, externalLoad, fileData, fileDataProperty, null);
                        return false;
                    }
                }
            }

            var columnsData = DataModelHelper.GetProperty<List<DataReference>>(context, fileDataProperty, FileDataPropertyConstants.ColumnsDataPropertyName);

            if (formatType == FormatType.Cdb ||
                formatType == FormatType.Tgz ||
                formatType == FormatType.Anf || 
                formatType == FormatType.Brd ||
                formatType == FormatType.Mcm ||
                formatType == FormatType.Sip ||
                formatType == FormatType.Bool ||
                formatType == FormatType.Cond)
            {
                // Do nothing - no additional checking
            }
            else
            {
                if (columnsData == null)
                {
                    Trace("ColumnsData is NULL", this.Container, externalLoad, fileData, fileDataProperty, null);
                    return false;
                }

                if (columnsData.Count == 0)
                {
                    Trace("ColumnsData count is 0", this.Container, externalLoad, fileData, fileDataProperty, null);
                    return false;
                }

                // non-CDB|BOOL|COND formats have a collection of columns
                var identifiers = new List<string>();

                string xCoordinateUnit = string.Empty;
                string yCoordinateUnit = string.Empty;
                string zCoordinateUnit = string.Empty;

                foreach (var columnData in columnsData)
                {
                    identifiers.Add(DataModelHelper.GetProperty<string>(context, columnData, ColumnDataConstants.IdentifierPropertyName));

                    if (!this.IsValidColumnData(context, externalLoad, fileData, fileDataProperty, columnData))
                    {
                        return false;
                    }

                    string dataType = DataModelHelper.GetProperty<string>(context, columnData, ColumnDataConstants.DataTypePropertyName);

                    if (dataType == "X Coordinate")
                    {
                        xCoordinateUnit = DataModelHelper.GetProperty<string>(context, columnData, ColumnDataConstants.UnitPropertyName);
                    }
                    else if (dataType == "Y Coordinate")
                    {
                        yCoordinateUnit = DataModelHelper.GetProperty<string>(context, columnData, ColumnDataConstants.UnitPropertyName);
                    }
                    else if (dataType == "Z Coordinate")
                    {
                        zCoordinateUnit = DataModelHelper.GetProperty<string>(context, columnData, ColumnDataConstants.UnitPropertyName);
                    }
                }

                if (formatType == FormatType.Axdt)
                {
                    DimensionsType dimensions = DataModelHelper.GetProperty<DimensionsType>(context, fileDataProperty, FileDataPropertyConstants.DimensionsPropertyName);

                    bool isXYZSame = false;

                    switch (dimensions)
                    {
                        case DimensionsType.Dimension2D:

                            if (!string.IsNullOrEmpty(xCoordinateUnit) && xCoordinateUnit == yCoordinateUnit)
                            {
                                isXYZSame = true;
                            }

                            break;
                        case DimensionsType.Dimension3D:

                            if (!string.IsNullOrEmpty(xCoordinateUnit) &&
                                xCoordinateUnit == yCoordinateUnit && 
                                xCoordinateUnit == zCoordinateUnit)
                            {
                                isXYZSame = true;
                            }

                            break;
                    }

                    if (!isXYZSame)
                    {
                        return false;
                    }
                }

                // Check for duplicate names
                for (int i = 0; i < identifiers.Count; i++)
                {
                    int countDups = 0;

                    if (!string.IsNullOrEmpty(identifiers[i]))
                    {
                        for (int j = 0; j < identifiers.Count; j++)
                        {
                            if (j != i)
                            {
                                if (identifiers[j] == identifiers[i])
                                {
                                    countDups++;
                                }
                            }
                        }
                    }

                    if (countDups > 0 && !string.IsNullOrEmpty(identifiers[i]))
                    {
                        ErrorHelper.PublishErrorMessage(Melmedex.Core.Locale.Message.Format("Duplicate identifier '{0}' found.  All identifiers must have a unique name.", identifiers[i]));
                        Trace("Duplicate identifier " + identifiers[i] + " found", this.Container, externalLoad, fileData, fileDataProperty, null);
                        return false;
                    }
                }
            }

            return true;
        }

        private bool IsValidColumnData(IQueryContext context, DataReference externalLoad, DataReference fileData, DataReference fileDataProperty, DataReference columnData)
        {
            if (columnData == null)
            {
                Trace("ColumnsData is NULL", this.Container, externalLoad, fileData, fileDataProperty, null);
                return false;
            }

            string dataType = DataModelHelper.GetProperty<string>(context, columnData, ColumnDataConstants.DataTypePropertyName);

            if (string.IsNullOrEmpty(dataType) || dataType.ToUpperInvariant() == "Unknown".ToUpperInvariant())
            { 
                Trace("DatType is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, columnData);
                return false;
            }

            DimensionsType dimensions = DataModelHelper.GetProperty<DimensionsType>(context, fileDataProperty, FileDataPropertyConstants.DimensionsPropertyName);

            if (dimensions == DimensionsType.Dimension2D && dataType == "Z Coordinate")
            {
                Trace("ZCoordinate DataType is not valid for 2D", this.Container, externalLoad, fileData, fileDataProperty, columnData);
                return false;
            }

            string unit = DataModelHelper.GetProperty<string>(context, columnData, ColumnDataConstants.UnitPropertyName);

            if (dataType != "Not Used" &&
                dataType != "Node ID" &&
                dataType != "Element ID" &&
                dataType != "Strain" &&
                !FieldVariableDataHelper.IsFieldVariableUnitless(dataType) &&
                string.IsNullOrEmpty(unit))
            { 
                Trace("DataType is '" + dataType + "' and the Unit is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, columnData);
                return false;
            }
            else if (unit != null && unit.ToUpperInvariant() == "Unknown".ToUpperInvariant())
            { 
                // It is invalid if it is 'Unknown'.  This is checked separately above because 'Unknown' is only invalid if one the above datatypes is not being used.
                Trace("Unit cannot be 'Unknown'", this.Container, externalLoad, fileData, fileDataProperty, columnData);
                return false;
            }

            /////// LengthUnit //////////

            string lengthUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, FileDataPropertyConstants.LengthUnitPropertyName);
            FormatType formatType = DataModelHelper.GetProperty<FormatType>(context, fileDataProperty, FileDataPropertyConstants.FormatTypePropertyName);

            if (dataType == "X Coordinate" || dataType == "Z Coordinate")
            {
                if (lengthUnit != unit && formatType != FormatType.Axdt)
                {
                    Trace("For DataType '" + dataType + "' -  the LengthUnit '" + lengthUnit + "' is not equal to '" + unit + "'", this.Container, externalLoad, fileData, fileDataProperty, columnData);
                    return false;
                }
            }
            else if (dataType == "Y Coordinate")
            {
                CoordinateSystemType coordinateSystemType = DataModelHelper.GetProperty<CoordinateSystemType>(context, fileDataProperty, FileDataPropertyConstants.CoordinateSystemTypePropertyName);

                if (coordinateSystemType == CoordinateSystemType.Cartesian && lengthUnit != unit && formatType != FormatType.Axdt)
                {
                    Trace("For DataType '" + dataType + "' & Cartesian CoordianteSystemType - the LengthUnit '" + lengthUnit + "' is not equal to '" + unit + "'", this.Container, externalLoad, fileData, fileDataProperty, columnData);
                    return false;
                }
            }

            /////// Identifier //////////

            string identifier = DataModelHelper.GetProperty<string>(context, columnData, ColumnDataConstants.IdentifierPropertyName);

            if (dataType == "Temperature" ||
                dataType == "Pressure" || 
                dataType == "Heat Transfer Coefficient" ||
                dataType == "Displacement" ||
                dataType == "Thickness" ||
                dataType == "Heat Flux" ||
                dataType == "Heat Generation" ||
                dataType == "Heat Rate" ||
                dataType == "Force" ||
                dataType == "Velocity" ||
                dataType == "Stress" ||
                dataType == "Body Force Density")
            {
                if (string.IsNullOrEmpty(identifier))
                {
                    Trace("For DataType '" + dataType + "' the Identifier is NULL or Empty", this.Container, externalLoad, fileData, fileDataProperty, columnData);
                    return false;
                }
            }

            return true;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = GetState.Create(Container, DefaultState);
            context.InvokeAsync(query);
            return query.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = GetState.Create(Container, DefaultState);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = GetState.Create(Container, DefaultState);
            context.InvokeAsync(progressMonitor, query);
            return query.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = GetState.Create(Container, DefaultState);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return query.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = GetState.Create(Container, DefaultState);
            context.InvokeAsync(invokeConfiguration, query);
            return query.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = GetState.Create(Container, DefaultState);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return query.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = GetState.Create(Container, DefaultState);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return query.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = GetState.Create(Container, DefaultState);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = GetState.Create(Container, DefaultState);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = GetState.Create(Container, DefaultState);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return query.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetState Create()
        {
            return new GetState();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetState Create(DataContainerReference Container)
        {
            return new GetState().SetContainer(Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetState Create(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            return new GetState()
                .SetContainer(Container)
                .SetState(new Output<ComponentState>())
                .SetDefaultState(DefaultState);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetState SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetState SetState(Output<ComponentState> new_State)
        {
            this.State = new_State;
            this._arguments_.Add("State");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetState SetDefaultState(Dictionary<string, object> new_DefaultState)
        {
            this.DefaultState = new_DefaultState;
            this._arguments_.Add("DefaultState");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ComponentState InvokeAndWait(IQueryContext context)
        {
            if (this.State == null)
            {
                this.SetState(new Output<ComponentState>());
            }

            context.InvokeAsync(this).Wait();
            return this.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<ComponentState> InvokeAsync(IQueryContext context)
        {
            if (this.State == null)
            {
                this.SetState(new Output<ComponentState>());
            }

            context.InvokeAsync(this);
            return this.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ComponentState InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.State == null)
            {
                this.SetState(new Output<ComponentState>());
            }

            context.InvokeAsync(progressMonitor, this).Wait();
            return this.State.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<ComponentState> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.State == null)
            {
                this.SetState(new Output<ComponentState>());
            }

            context.InvokeAsync(progressMonitor, this);
            return this.State;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }

            if (paramName == "Container" || paramName == "State" || paramName == "DefaultState")
            {
                return "";
            }

            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }

                return this._argumentsList_;
            }
        }
    }
}
