using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalLoad.Core.Commands
{
	#region ScanForFileChangesInvoker Class

	/// <summary>
	/// Invoker for comamnd ScanForFileChanges
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ScanForFileChangesInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "ScanForFileChanges";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command ScanForFileChanges.
		/// ScanForFileChanges
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			ScanForFileChangesInvoker builder = new ScanForFileChangesInvoker();
			builder.SetContainer(Container);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command ScanForFileChanges and wait for it to finish.
        /// ScanForFileChanges
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            ScanForFileChangesInvoker builder = new ScanForFileChangesInvoker();
            builder.SetContainer(Container);
            context.InvokeAsync(ScanForFileChangesInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a ScanForFileChangesInvoker object on which to set required arguments.
		/// </summary>
		public static ScanForFileChangesInvoker Create()
		{
			return new ScanForFileChangesInvoker();
		}

		/// <summary>
		/// Set the value for argument Container.
		/// </summary>
		public ScanForFileChangesInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;

			return this;
		}

		/// <summary>
		/// Invoke command ScanForFileChanges and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command ScanForFileChanges asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetAsMasterInvoker Class

	/// <summary>
	/// Invoker for comamnd SetAsMaster
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetAsMasterInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetAsMaster";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetAsMaster.
		/// SetAsMaster
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileData, bool Master)
		{
			SetAsMasterInvoker builder = new SetAsMasterInvoker();
			builder.SetFileData(FileData);
			builder.SetMaster(Master);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetAsMaster and wait for it to finish.
        /// SetAsMaster
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileData, bool Master)
        {
            SetAsMasterInvoker builder = new SetAsMasterInvoker();
            builder.SetFileData(FileData);
            builder.SetMaster(Master);
            context.InvokeAsync(SetAsMasterInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetAsMasterInvoker object on which to set required arguments.
		/// </summary>
		public static SetAsMasterInvoker Create()
		{
			return new SetAsMasterInvoker();
		}

		/// <summary>
		/// Set the value for argument FileData.
		/// </summary>
		public SetAsMasterInvoker SetFileData(DataReference FileData)
		{
			_args["FileData"] = FileData;

			return this;
		}

		/// <summary>
		/// Set the value for argument Master.
		/// </summary>
		public SetAsMasterInvoker SetMaster(bool Master)
		{
			_args["Master"] = Master;

			return this;
		}

		/// <summary>
		/// Invoke command SetAsMaster and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetAsMaster asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetAXDTTypeInvoker Class

	/// <summary>
	/// Invoker for comamnd SetAXDTType
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetAXDTTypeInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetAXDTType";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetAXDTType.
		/// SetAXDTType
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileData)
		{
			SetAXDTTypeInvoker builder = new SetAXDTTypeInvoker();
			builder.SetFileData(FileData);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetAXDTType and wait for it to finish.
        /// SetAXDTType
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileData)
        {
            SetAXDTTypeInvoker builder = new SetAXDTTypeInvoker();
            builder.SetFileData(FileData);
            context.InvokeAsync(SetAXDTTypeInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetAXDTTypeInvoker object on which to set required arguments.
		/// </summary>
		public static SetAXDTTypeInvoker Create()
		{
			return new SetAXDTTypeInvoker();
		}

		/// <summary>
		/// Set the value for argument FileData.
		/// </summary>
		public SetAXDTTypeInvoker SetFileData(DataReference FileData)
		{
			_args["FileData"] = FileData;

			return this;
		}

		/// <summary>
		/// Invoke command SetAXDTType and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetAXDTType asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetCdbTypeInvoker Class

	/// <summary>
	/// Invoker for comamnd SetCdbType
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetCdbTypeInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetCdbType";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetCdbType.
		/// SetCdbType
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty)
		{
			SetCdbTypeInvoker builder = new SetCdbTypeInvoker();
			builder.SetFileDataProperty(FileDataProperty);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetCdbType and wait for it to finish.
        /// SetCdbType
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty)
        {
            SetCdbTypeInvoker builder = new SetCdbTypeInvoker();
            builder.SetFileDataProperty(FileDataProperty);
            context.InvokeAsync(SetCdbTypeInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetCdbTypeInvoker object on which to set required arguments.
		/// </summary>
		public static SetCdbTypeInvoker Create()
		{
			return new SetCdbTypeInvoker();
		}

		/// <summary>
		/// Set the value for argument FileDataProperty.
		/// </summary>
		public SetCdbTypeInvoker SetFileDataProperty(DataReference FileDataProperty)
		{
			_args["FileDataProperty"] = FileDataProperty;

			return this;
		}

		/// <summary>
		/// Invoke command SetCdbType and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetCdbType asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetColumnDataTypeInvoker Class

	/// <summary>
	/// Invoker for comamnd SetColumnDataType
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetColumnDataTypeInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetColumnDataType";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetColumnDataType.
		/// SetColumnDataType
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty, DataReference ColumnData, string DataType)
		{
			SetColumnDataTypeInvoker builder = new SetColumnDataTypeInvoker();
			builder.SetFileDataProperty(FileDataProperty);
			builder.SetColumnData(ColumnData);
			builder.SetDataType(DataType);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetColumnDataType and wait for it to finish.
        /// SetColumnDataType
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty, DataReference ColumnData, string DataType)
        {
            SetColumnDataTypeInvoker builder = new SetColumnDataTypeInvoker();
            builder.SetFileDataProperty(FileDataProperty);
            builder.SetColumnData(ColumnData);
            builder.SetDataType(DataType);
            context.InvokeAsync(SetColumnDataTypeInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetColumnDataTypeInvoker object on which to set required arguments.
		/// </summary>
		public static SetColumnDataTypeInvoker Create()
		{
			return new SetColumnDataTypeInvoker();
		}

		/// <summary>
		/// Set the value for argument FileDataProperty.
		/// </summary>
		public SetColumnDataTypeInvoker SetFileDataProperty(DataReference FileDataProperty)
		{
			_args["FileDataProperty"] = FileDataProperty;

			return this;
		}

		/// <summary>
		/// Set the value for argument ColumnData.
		/// </summary>
		public SetColumnDataTypeInvoker SetColumnData(DataReference ColumnData)
		{
			_args["ColumnData"] = ColumnData;

			return this;
		}

		/// <summary>
		/// Set the value for argument DataType.
		/// </summary>
		public SetColumnDataTypeInvoker SetDataType(string DataType)
		{
			_args["DataType"] = DataType;

			return this;
		}

		/// <summary>
		/// Invoke command SetColumnDataType and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetColumnDataType asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetDimensionLengthUnitInvoker Class

	/// <summary>
	/// Invoker for comamnd SetDimensionLengthUnit
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetDimensionLengthUnitInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetDimensionLengthUnit";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetDimensionLengthUnit.
		/// SetDimensionLengthUnit
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty, string Unit, string Coordinate)
		{
			SetDimensionLengthUnitInvoker builder = new SetDimensionLengthUnitInvoker();
			builder.SetFileDataProperty(FileDataProperty);
			builder.SetUnit(Unit);
			builder.SetCoordinate(Coordinate);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetDimensionLengthUnit and wait for it to finish.
        /// SetDimensionLengthUnit
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty, string Unit, string Coordinate)
        {
            SetDimensionLengthUnitInvoker builder = new SetDimensionLengthUnitInvoker();
            builder.SetFileDataProperty(FileDataProperty);
            builder.SetUnit(Unit);
            builder.SetCoordinate(Coordinate);
            context.InvokeAsync(SetDimensionLengthUnitInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetDimensionLengthUnitInvoker object on which to set required arguments.
		/// </summary>
		public static SetDimensionLengthUnitInvoker Create()
		{
			return new SetDimensionLengthUnitInvoker();
		}

		/// <summary>
		/// Set the value for argument FileDataProperty.
		/// </summary>
		public SetDimensionLengthUnitInvoker SetFileDataProperty(DataReference FileDataProperty)
		{
			_args["FileDataProperty"] = FileDataProperty;

			return this;
		}

		/// <summary>
		/// Set the value for argument Unit.
		/// </summary>
		public SetDimensionLengthUnitInvoker SetUnit(string Unit)
		{
			_args["Unit"] = Unit;

			return this;
		}

		/// <summary>
		/// Set the value for argument Coordinate.
		/// </summary>
		public SetDimensionLengthUnitInvoker SetCoordinate(string Coordinate)
		{
			_args["Coordinate"] = Coordinate;

			return this;
		}

		/// <summary>
		/// Invoke command SetDimensionLengthUnit and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetDimensionLengthUnit asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetCoordinateSystemTypeInvoker Class

	/// <summary>
	/// Invoker for comamnd SetCoordinateSystemType
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetCoordinateSystemTypeInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetCoordinateSystemType";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetCoordinateSystemType.
		/// SetCoordinateSystemType
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty, object Type)
		{
			SetCoordinateSystemTypeInvoker builder = new SetCoordinateSystemTypeInvoker();
			builder.SetFileDataProperty(FileDataProperty);
			builder.SetType(Type);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetCoordinateSystemType and wait for it to finish.
        /// SetCoordinateSystemType
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty, object Type)
        {
            SetCoordinateSystemTypeInvoker builder = new SetCoordinateSystemTypeInvoker();
            builder.SetFileDataProperty(FileDataProperty);
            builder.SetType(Type);
            context.InvokeAsync(SetCoordinateSystemTypeInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetCoordinateSystemTypeInvoker object on which to set required arguments.
		/// </summary>
		public static SetCoordinateSystemTypeInvoker Create()
		{
			return new SetCoordinateSystemTypeInvoker();
		}

		/// <summary>
		/// Set the value for argument FileDataProperty.
		/// </summary>
		public SetCoordinateSystemTypeInvoker SetFileDataProperty(DataReference FileDataProperty)
		{
			_args["FileDataProperty"] = FileDataProperty;

			return this;
		}

		/// <summary>
		/// Set the value for argument Type.
		/// </summary>
		public SetCoordinateSystemTypeInvoker SetType(object Type)
		{
			_args["Type"] = Type;

			return this;
		}

		/// <summary>
		/// Invoke command SetCoordinateSystemType and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetCoordinateSystemType asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetDelimiterCharacterInvoker Class

	/// <summary>
	/// Invoker for comamnd SetDelimiterCharacter
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetDelimiterCharacterInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetDelimiterCharacter";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetDelimiterCharacter.
		/// SetDelimiterCharacter
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileData, DataReference FileDataProperty, string Delimiter)
		{
			SetDelimiterCharacterInvoker builder = new SetDelimiterCharacterInvoker();
			builder.SetFileData(FileData);
			builder.SetFileDataProperty(FileDataProperty);
			builder.SetDelimiter(Delimiter);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetDelimiterCharacter and wait for it to finish.
        /// SetDelimiterCharacter
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileData, DataReference FileDataProperty, string Delimiter)
        {
            SetDelimiterCharacterInvoker builder = new SetDelimiterCharacterInvoker();
            builder.SetFileData(FileData);
            builder.SetFileDataProperty(FileDataProperty);
            builder.SetDelimiter(Delimiter);
            context.InvokeAsync(SetDelimiterCharacterInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetDelimiterCharacterInvoker object on which to set required arguments.
		/// </summary>
		public static SetDelimiterCharacterInvoker Create()
		{
			return new SetDelimiterCharacterInvoker();
		}

		/// <summary>
		/// Set the value for argument FileData.
		/// </summary>
		public SetDelimiterCharacterInvoker SetFileData(DataReference FileData)
		{
			_args["FileData"] = FileData;

			return this;
		}

		/// <summary>
		/// Set the value for argument FileDataProperty.
		/// </summary>
		public SetDelimiterCharacterInvoker SetFileDataProperty(DataReference FileDataProperty)
		{
			_args["FileDataProperty"] = FileDataProperty;

			return this;
		}

		/// <summary>
		/// Set the value for argument Delimiter.
		/// </summary>
		public SetDelimiterCharacterInvoker SetDelimiter(string Delimiter)
		{
			_args["Delimiter"] = Delimiter;

			return this;
		}

		/// <summary>
		/// Invoke command SetDelimiterCharacter and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetDelimiterCharacter asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetDelimiterTypeInvoker Class

	/// <summary>
	/// Invoker for comamnd SetDelimiterType
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetDelimiterTypeInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetDelimiterType";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetDelimiterType.
		/// SetDelimiterType
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileData, DataReference FileDataProperty, object Delimiter, string DelimiterString)
		{
			SetDelimiterTypeInvoker builder = new SetDelimiterTypeInvoker();
			builder.SetFileData(FileData);
			builder.SetFileDataProperty(FileDataProperty);
			builder.SetDelimiter(Delimiter);
			builder.SetDelimiterString(DelimiterString);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetDelimiterType and wait for it to finish.
        /// SetDelimiterType
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileData, DataReference FileDataProperty, object Delimiter, string DelimiterString)
        {
            SetDelimiterTypeInvoker builder = new SetDelimiterTypeInvoker();
            builder.SetFileData(FileData);
            builder.SetFileDataProperty(FileDataProperty);
            builder.SetDelimiter(Delimiter);
            builder.SetDelimiterString(DelimiterString);
            context.InvokeAsync(SetDelimiterTypeInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetDelimiterTypeInvoker object on which to set required arguments.
		/// </summary>
		public static SetDelimiterTypeInvoker Create()
		{
			return new SetDelimiterTypeInvoker();
		}

		/// <summary>
		/// Set the value for argument FileData.
		/// </summary>
		public SetDelimiterTypeInvoker SetFileData(DataReference FileData)
		{
			_args["FileData"] = FileData;

			return this;
		}

		/// <summary>
		/// Set the value for argument FileDataProperty.
		/// </summary>
		public SetDelimiterTypeInvoker SetFileDataProperty(DataReference FileDataProperty)
		{
			_args["FileDataProperty"] = FileDataProperty;

			return this;
		}

		/// <summary>
		/// Set the value for argument Delimiter.
		/// </summary>
		public SetDelimiterTypeInvoker SetDelimiter(object Delimiter)
		{
			_args["Delimiter"] = Delimiter;

			return this;
		}

		/// <summary>
		/// Set the value for argument DelimiterString.
		/// </summary>
		public SetDelimiterTypeInvoker SetDelimiterString(string DelimiterString)
		{
			_args["DelimiterString"] = DelimiterString;

			return this;
		}

		/// <summary>
		/// Invoke command SetDelimiterType and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetDelimiterType asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetDimensionTypeInvoker Class

	/// <summary>
	/// Invoker for comamnd SetDimensionType
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetDimensionTypeInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetDimensionType";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetDimensionType.
		/// SetDimensionType
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty, object Dimensions)
		{
			SetDimensionTypeInvoker builder = new SetDimensionTypeInvoker();
			builder.SetFileDataProperty(FileDataProperty);
			builder.SetDimensions(Dimensions);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetDimensionType and wait for it to finish.
        /// SetDimensionType
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty, object Dimensions)
        {
            SetDimensionTypeInvoker builder = new SetDimensionTypeInvoker();
            builder.SetFileDataProperty(FileDataProperty);
            builder.SetDimensions(Dimensions);
            context.InvokeAsync(SetDimensionTypeInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetDimensionTypeInvoker object on which to set required arguments.
		/// </summary>
		public static SetDimensionTypeInvoker Create()
		{
			return new SetDimensionTypeInvoker();
		}

		/// <summary>
		/// Set the value for argument FileDataProperty.
		/// </summary>
		public SetDimensionTypeInvoker SetFileDataProperty(DataReference FileDataProperty)
		{
			_args["FileDataProperty"] = FileDataProperty;

			return this;
		}

		/// <summary>
		/// Set the value for argument Dimensions.
		/// </summary>
		public SetDimensionTypeInvoker SetDimensions(object Dimensions)
		{
			_args["Dimensions"] = Dimensions;

			return this;
		}

		/// <summary>
		/// Invoke command SetDimensionType and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetDimensionType asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetFormatStringInvoker Class

	/// <summary>
	/// Invoker for comamnd SetFormatString
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetFormatStringInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetFormatString";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetFormatString.
		/// SetFormatString
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty, string Format)
		{
			SetFormatStringInvoker builder = new SetFormatStringInvoker();
			builder.SetFileDataProperty(FileDataProperty);
			builder.SetFormat(Format);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetFormatString and wait for it to finish.
        /// SetFormatString
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty, string Format)
        {
            SetFormatStringInvoker builder = new SetFormatStringInvoker();
            builder.SetFileDataProperty(FileDataProperty);
            builder.SetFormat(Format);
            context.InvokeAsync(SetFormatStringInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetFormatStringInvoker object on which to set required arguments.
		/// </summary>
		public static SetFormatStringInvoker Create()
		{
			return new SetFormatStringInvoker();
		}

		/// <summary>
		/// Set the value for argument FileDataProperty.
		/// </summary>
		public SetFormatStringInvoker SetFileDataProperty(DataReference FileDataProperty)
		{
			_args["FileDataProperty"] = FileDataProperty;

			return this;
		}

		/// <summary>
		/// Set the value for argument Format.
		/// </summary>
		public SetFormatStringInvoker SetFormat(string Format)
		{
			_args["Format"] = Format;

			return this;
		}

		/// <summary>
		/// Invoke command SetFormatString and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetFormatString asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetFormatTypeInvoker Class

	/// <summary>
	/// Invoker for comamnd SetFormatType
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetFormatTypeInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetFormatType";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetFormatType.
		/// SetFormatType
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileData, DataReference FileDataProperty, object Type)
		{
			SetFormatTypeInvoker builder = new SetFormatTypeInvoker();
			builder.SetFileData(FileData);
			builder.SetFileDataProperty(FileDataProperty);
			builder.SetType(Type);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetFormatType and wait for it to finish.
        /// SetFormatType
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileData, DataReference FileDataProperty, object Type)
        {
            SetFormatTypeInvoker builder = new SetFormatTypeInvoker();
            builder.SetFileData(FileData);
            builder.SetFileDataProperty(FileDataProperty);
            builder.SetType(Type);
            context.InvokeAsync(SetFormatTypeInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetFormatTypeInvoker object on which to set required arguments.
		/// </summary>
		public static SetFormatTypeInvoker Create()
		{
			return new SetFormatTypeInvoker();
		}

		/// <summary>
		/// Set the value for argument FileData.
		/// </summary>
		public SetFormatTypeInvoker SetFileData(DataReference FileData)
		{
			_args["FileData"] = FileData;

			return this;
		}

		/// <summary>
		/// Set the value for argument FileDataProperty.
		/// </summary>
		public SetFormatTypeInvoker SetFileDataProperty(DataReference FileDataProperty)
		{
			_args["FileDataProperty"] = FileDataProperty;

			return this;
		}

		/// <summary>
		/// Set the value for argument Type.
		/// </summary>
		public SetFormatTypeInvoker SetType(object Type)
		{
			_args["Type"] = Type;

			return this;
		}

		/// <summary>
		/// Invoke command SetFormatType and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetFormatType asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
	#region SetLengthUnitInvoker Class

	/// <summary>
	/// Invoker for comamnd SetLengthUnit
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetLengthUnitInvoker
	{
		/// <summary>
		/// The command name
		/// </summary>
		public static string Name = "SetLengthUnit";

		readonly ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke command SetLengthUnit.
		/// SetLengthUnit
		/// </summary>
		public static new CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty, string Unit)
		{
			SetLengthUnitInvoker builder = new SetLengthUnitInvoker();
			builder.SetFileDataProperty(FileDataProperty);
			builder.SetUnit(Unit);

			return context.InvokeAsync(Name, builder._args);
        }

        /// <summary>
        /// Invoke command SetLengthUnit and wait for it to finish.
        /// SetLengthUnit
        /// </summary>
        public static new void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty, string Unit)
        {
            SetLengthUnitInvoker builder = new SetLengthUnitInvoker();
            builder.SetFileDataProperty(FileDataProperty);
            builder.SetUnit(Unit);
            context.InvokeAsync(SetLengthUnitInvoker.Name, builder._args).Wait();
        }

		/// <summary>
		/// Create a SetLengthUnitInvoker object on which to set required arguments.
		/// </summary>
		public static SetLengthUnitInvoker Create()
		{
			return new SetLengthUnitInvoker();
		}

		/// <summary>
		/// Set the value for argument FileDataProperty.
		/// </summary>
		public SetLengthUnitInvoker SetFileDataProperty(DataReference FileDataProperty)
		{
			_args["FileDataProperty"] = FileDataProperty;

			return this;
		}

		/// <summary>
		/// Set the value for argument Unit.
		/// </summary>
		public SetLengthUnitInvoker SetUnit(string Unit)
		{
			_args["Unit"] = Unit;

			return this;
		}

		/// <summary>
		/// Invoke command SetLengthUnit and wait for it to finish.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke command SetLengthUnit asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	};

	#endregion
}
