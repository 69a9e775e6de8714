using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// Changes the Delimited Character on the FileDataProperty
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileData", "SetDelimiterCharacter")]
    [Command("SetDelimiterCharacter", Namespace = "ExternalLoad", Exposure = default(Melmedex.Core.DataSpecs.ExposureLevel))]
    public class SetDelimiterCharacter : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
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
        /// New Delimiter for the FileDataProperty
        /// </summary>
        [Parameter]
        public String Delimiter;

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
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileData, DataReference FileDataProperty, String Delimiter)
        {
            var command = new SetDelimiterCharacter();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference FileData, DataReference FileDataProperty, String Delimiter)
        {
            var command = new SetDelimiterCharacter();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference FileData, DataReference FileDataProperty, String Delimiter)
        {
            var command = new SetDelimiterCharacter();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference FileData, DataReference FileDataProperty, String Delimiter)
        {
            var command = new SetDelimiterCharacter();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference FileData, DataReference FileDataProperty, String Delimiter)
        {
            var command = new SetDelimiterCharacter();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference FileData, DataReference FileDataProperty, String Delimiter)
        {
            var command = new SetDelimiterCharacter();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference FileData, DataReference FileDataProperty, String Delimiter)
        {
            var command = new SetDelimiterCharacter();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference FileData, DataReference FileDataProperty, String Delimiter)
        {
            var command = new SetDelimiterCharacter();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference FileData, DataReference FileDataProperty, String Delimiter)
        {
            var command = new SetDelimiterCharacter();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference FileData, DataReference FileDataProperty, String Delimiter)
        {
            var command = new SetDelimiterCharacter();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetDelimiterCharacter Create()
        {
            return new SetDelimiterCharacter();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetDelimiterCharacter Create(DataReference FileData, DataReference FileDataProperty, String Delimiter)
        {
            var command = new SetDelimiterCharacter();
            command.SetFileData( FileData );
            command.SetFileDataProperty( FileDataProperty );
            command.SetDelimiter( Delimiter );
            return command;
        }

        #endregion

        #region Argument Methods

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetDelimiterCharacter SetFileData(DataReference new_FileData)
        {
            FileData = new_FileData;
            _arguments_.Add("FileData");
            return this;
        }        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetDelimiterCharacter SetFileDataProperty(DataReference new_FileDataProperty)
        {
            FileDataProperty = new_FileDataProperty;
            _arguments_.Add("FileDataProperty");
            return this;
        }        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetDelimiterCharacter SetDelimiter(String new_Delimiter)
        {
            Delimiter = new_Delimiter;
            _arguments_.Add("Delimiter");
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
 Changes the Delimited Character on the FileDataProperty
 </summary>";
            if (paramName == "FileData") return @"Reference to the FileData that contains the FileDataProperty";
            if (paramName == "FileDataProperty") return @"FileDataProperty that needs to be modified";
            if (paramName == "Delimiter") return @"New Delimiter for the FileDataProperty";
            return null;
        }
        #endregion

        #endregion

        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty(context, FileDataProperty, "DelimiterCharacter", Delimiter);
            ExternalDataHelper.UpdateColumnsDataForDelimiter(context, FileData);
        }

        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
        }
    }
}
