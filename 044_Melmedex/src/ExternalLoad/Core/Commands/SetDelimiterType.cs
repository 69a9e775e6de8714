using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// Changes the DelimiterType on the FileDataProperty
    /// </summary>
    /// <example>
    /// <code>
    ///     solution1.SetDelimiterType(
    ///     FileData=fileData, 
    ///     FileDataProperty=fileDataProperty,
    ///     Delimiter=DelimiterType.Comma,
    ///     DelimiterString=",")
    /// </code>
    /// </example>
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileData", "SetDelimiterType")]
    [Command("SetDelimiterType", Namespace = "ExternalLoad", Exposure = default(Melmedex.Core.DataSpecs.ExposureLevel))]
    public class SetDelimiterType : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Reference to the FileData that contains the FileDataProperty
        /// </summary>
        [Parameter]
        public DataReference FileData;

        /// <summary>
        /// FileDataProperty that needs to be modified
        /// </summary>
        [Parameter]
        public DataReference FileDataProperty;

        /// <summary>
        /// New DelimiterType for the FileDataProperty
        /// </summary>
        [Parameter]
        public Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter;

        /// <summary>
        /// New Delimiter string for the FileDataProperty
        /// </summary>
        [Parameter]
        public String DelimiterString;

        #region Generated Code 

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Boolean _IsArgListProcessed_ = false;

        /// <summary>
        /// Returns an enumerable of string containing the names of the arguments
        /// specified in the command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { get { return _argumentsList_ ?? (_argumentsList_ = new List<string>()); } }

        #region Command Methods

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileData, DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter, String DelimiterString)
        {
            var command = new SetDelimiterType();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            command.SetDelimiterString( DelimiterString );
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference FileData, DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter, String DelimiterString)
        {
            var command = new SetDelimiterType();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            command.SetDelimiterString( DelimiterString );
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference FileData, DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter, String DelimiterString)
        {
            var command = new SetDelimiterType();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            command.SetDelimiterString( DelimiterString );
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference FileData, DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter, String DelimiterString)
        {
            var command = new SetDelimiterType();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            command.SetDelimiterString( DelimiterString );
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference FileData, DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter, String DelimiterString)
        {
            var command = new SetDelimiterType();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            command.SetDelimiterString( DelimiterString );
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference FileData, DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter, String DelimiterString)
        {
            var command = new SetDelimiterType();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            command.SetDelimiterString( DelimiterString );
            invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference FileData, DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter, String DelimiterString)
        {
            var command = new SetDelimiterType();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            command.SetDelimiterString( DelimiterString );
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference FileData, DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter, String DelimiterString)
        {
            var command = new SetDelimiterType();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            command.SetDelimiterString( DelimiterString );
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference FileData, DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter, String DelimiterString)
        {
            var command = new SetDelimiterType();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            command.SetDelimiterString( DelimiterString );
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference FileData, DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter, String DelimiterString)
        {
            var command = new SetDelimiterType();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            command.SetDelimiterString( DelimiterString );
            invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetDelimiterType Create()
        {
            return new SetDelimiterType();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetDelimiterType Create(DataReference FileData, DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.DelimiterType Delimiter, String DelimiterString)
        {
            var command = new SetDelimiterType();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            command.SetDelimiterString( DelimiterString );
            return command;
        }

        #endregion

        #region Argument Methods

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetDelimiterType SetFileData(DataReference new_FileData)
        {
            FileData = new_FileData;
            _arguments_.Add("FileData");
            return this;
        }        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetDelimiterType SetFileDataProperty(DataReference new_FileDataProperty)
        {
            FileDataProperty = new_FileDataProperty;
            _arguments_.Add("FileDataProperty");
            return this;
        }        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetDelimiterType SetDelimiter(Melmedex.ExternalLoad.Core.DataModel.DelimiterType new_Delimiter)
        {
            Delimiter = new_Delimiter;
            _arguments_.Add("Delimiter");
            return this;
        }        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetDelimiterType SetDelimiterString(String new_DelimiterString)
        {
            DelimiterString = new_DelimiterString;
            _arguments_.Add("DelimiterString");
            return this;
        }

        

        #endregion

        #region Context Invoke Helpers

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion

        #region Generated Code - Documentation

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) return @"<summary>
 Changes the DelimiterType on the FileDataProperty
 </summary>
 <example>
 <code>
     solution1.SetDelimiterType(
     FileData=fileData, 
     FileDataProperty=fileDataProperty,
     Delimiter=DelimiterType.Comma,
     DelimiterString="","")
 </code>
 </example>";
            if (paramName == "FileData") return @"Reference to the FileData that contains the FileDataProperty";
            if (paramName == "FileDataProperty") return @"FileDataProperty that needs to be modified";
            if (paramName == "Delimiter") return @"New DelimiterType for the FileDataProperty";
            if (paramName == "DelimiterString") return @"New Delimiter string for the FileDataProperty";
            return null;
        }
        #endregion

        #endregion

        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            if (Delimiter == Melmedex.ExternalLoad.Core.DataModel.DelimiterType.Tab)
            {
                DelimiterString = "\\t";
            }

            Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty(
                context, FileDataProperty, "DelimiterType", Delimiter);
            SetDelimiterCharacter.InvokeAndWait(context, FileData, FileDataProperty, DelimiterString);
        }

        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
        }
    }
}
