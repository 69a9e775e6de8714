using System;
using System.IO;
using System.Text;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.Commands
{
    [CommandAttribute("ImportDataFromFile", Namespace = "Parameters", Exposure = ExposureLevel.Public)]
    public class ImportDataFromFileCommand : ICommand
    {
        private IDXMetaModel _metamodel;
        private IDXContext _dxcontext;
        private DesignSetHelper _designsethelper;
        private ParametersInfo _parInfo;
        private int _linesToImportCount;
        private int _outofrangePointsIgnored;
        // if false, the model does not allow expanding ranges
        private bool _modelSupportsExpandRanges = true;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [Parameter]
        public DataReference Model;
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string FileName;
        [Parameter]
        public enumPointTypes PointType;
        [Parameter(IsOptional = true, Default = false)]
        public bool ExpandRanges;

        /// <summary>
        /// Run the command.
        /// </summary>
        public void Execute(IFullContext context)
        {
            ModelDataObject model = null;
            try
            {
                // arguments checking
                if (String.IsNullOrEmpty(this.FileName))
                    throw new ArgumentNullException("FileName");
                if (!Utilities.FileSystem.DoesFileExist(this.FileName))
                    throw new ArgumentException(Message.Format("File {0} does not exist.", this.FileName), "FileName");
                if (this.Model == null)
                    throw new ArgumentNullException("Model");
                model = context.Project.TryBind<ModelDataObject>(this.Model);
                if (model == null)
                    throw new ArgumentNullException("Model");
                if (this.PointType != enumPointTypes.DesignPoint &&
                    this.PointType != enumPointTypes.RefinementPoint &&
                    this.PointType != enumPointTypes.VerificationPoint)
                    throw new ArgumentException(Message.Format("PointType value is not supported by the command yet."), "PointType");
                            
                _metamodel = model.AdaptedObject;
                
                // check the model parametric study for an active RV 
                DataReference sourceStudy = Addin.GetSourceEntity(context, this.Model.Container, "ParametricContext");
                ParametricContextDataObject parContext = context.Project.TryBind<ParametricContextDataObject>(sourceStudy);
                _dxcontext = parContext.AdaptedObject;
                ParameterDataCache parDataCache = parContext.ParameterDataCache;
                if (parDataCache != null && parDataCache.HasRandomVariable)
                    _modelSupportsExpandRanges = false;

                _parInfo = new ParametersInfo();
                _parInfo.Initialize(context, Model);
                _designsethelper = new DesignSetHelper(context, Model);
                _designsethelper.EnableParametersCache();
                
                string message;
                switch (this.PointType)
                {
                    case enumPointTypes.DesignPoint:
                        message = Message.Format("Importing Design Points");
                        break;
                    case enumPointTypes.RefinementPoint:
                        message = Message.Format("Importing Refinement Points");
                        break;
                    case enumPointTypes.VerificationPoint:
                        message = Message.Format("Importing Verification Points");
                        break;
                    default:
                        throw new ArgumentException("PointType");
                }
                using (ProgressHelper progress = new ProgressHelper(context.ProgressMonitor, message, _metamodel))
                {
                    progress.BeginTask("ImportDataFromFile", Message.Format("Preparing to import..."), 100);
                    
                    // parse the file and check if everything is ok
                    CSVDataParser parser = new CSVDataParser(_parInfo);
                    _linesToImportCount = ParseFile(context, parser, true, PointType, null);
                    if (_linesToImportCount < 0)
                        return;

                    progress.UpdateTask(message, null, 5);
                    if (!progress.CancelledOrInterrupted)
                    {
                        progress.OpenSubProgress("ImportDataFromFile:ParseFile:ProcessingPass", Message.Format("Importing..."), 85);
                        progress.BeginTask(message, null, 100);
                        ParseFile(context, parser, false, PointType, progress);
                        progress.EndTask(message, null);
                        progress.CloseSubProgress();
                    }
                  
                    // emit warning message, if any
                    if (_outofrangePointsIgnored > 0)
                    {
                        context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(MessageType.Warning,
                            "DataFromFileImported", ToString(), Message.Format("{0} points have not been imported because they do not fall inside the variation range of the input parameters.",
                            _outofrangePointsIgnored), Model.Container));
                    }

                    // update results and status
                    var container = Addin.GetEvaluationContainerObject(context, this.Model);
                    DataReference resultTable = null;
                    switch (this.PointType)
                    {
                        case enumPointTypes.DesignPoint:
                        case enumPointTypes.RefinementPoint:
                            resultTable = Addin.GetDesignPointsTable(context, this.Model, container);
                            break;
                        case enumPointTypes.VerificationPoint:
                            resultTable = Addin.GetVerificationPointsTable(context, this.Model, container);
                            break;
                    }
                    if (resultTable != null)
                    {
                        Addin.UpdateResultsAndStatus(context, resultTable, null, true);
                    }

                    // Quality program - collect information regarding the imported data from file
                    if (context.ApipService.ShouldCollectData &&
                        !BackgroundTaskDataObject.UseRemote(context))
                    {
                        try
                        {
                            ModelDataObject mdataObj = context.Project.TryBind<ModelDataObject>(Model);
                            string modelKey = Apip.DataKeys.BuildDesignXplorerKey(mdataObj.KeyTypeSpec(),
                                Singleton<Apip.DataAccumulator>.Instance.GetModelID(mdataObj), "ImportDataFromFileCount");
                            Singleton<Apip.DataAccumulator>.Instance.IncrementCounter(modelKey, 1);
                        }
                        catch (Exception ex)
                        {
                            TraceWriter.WriteLine("DesignXplorer APIP data collection failed: {0}", ex.Message);
                        }
                    }
                                        
                    progress.EndTask(message, Message.Format("Importing..."));
                }
            }
            finally
            {
                // add the file to the MRU
                if (!String.IsNullOrEmpty(this.FileName))
                    RecentlyUsedFilesManager.AddFile(System.IO.Path.GetFullPath(this.FileName), "CSVFileType");

                if (model != null)
                    model.RefreshState_ProcessUnmanagedDataChanges(context);
            }
        }

        /// <summary>
        /// parse the file and store the parsed values.
        /// if the validation pass is set to true, then the parser will generate a list of errors, 
        /// otherwise it will throw an exception
        /// </summary>
        private int ParseFile(IFullContext context, CSVDataParser parser, bool validationPass, enumPointTypes pointType, ProgressHelper progressHelper)
        {
            using (var p = new HierarchicalProfileEntry(context.ProfileId, "ParseFile"))
            {
                bool createPoint = !validationPass;

                parser.Rewind();
                int importDPCount = 0;
                int progress = 0;
                _outofrangePointsIgnored = 0;
                List<string> errors = new List<string>();

                using (Stream s = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader sr = new StreamReader(s, Encoding.UTF8))
                {
                    string line;
                    bool dataHeaderParsed = false;

                    while ((line = sr.ReadLine()) != null)
                    {
                        if (!parser.ParseLine(line))
                        {
                            if (validationPass)
                            {
                                // store error(s)
                                foreach (string error in parser.Errors)
                                {
                                    if (!errors.Contains(error))
                                        errors.Add(error);
                                }

                                // if the file does not have header, stop parsing
                                if (parser.HeaderLineIsMissing)
                                    break;

                                continue;
                            }
                            else
                            {
                                var sw = new StringWriter();
                                sw.WriteLine(Message.Format("The command cannot execute because of the following errors:"));
                                foreach (var error in parser.Errors)
                                    sw.WriteLine("- " + error);
                                throw new UserReadableFailureException(sw.ToString());
                            }
                        }
                        else if (parser.LineIsComment || parser.LineIsEmpty)
                        {
                            continue;
                        }
                        else if (parser.LineIsDataHeader)
                        {
                            if (dataHeaderParsed)
                                break;
                            else
                                dataHeaderParsed = true;
                        }
                        else
                        {
                            if (!dataHeaderParsed)
                            {
                                string error = Message.Format("line {0}: a header line is expected before data lines.", parser.LineNumber);
                                if (validationPass)
                                {
                                    errors.Add(error);
                                    break;
                                }
                                else
                                {
                                    throw new UserReadableFailureException(error);
                                }
                            }
                            else
                            {
                                importDPCount++;
                                if (createPoint)
                                {
                                    // If the user wants to expand the ranges, ExpandParamRanges will try to expand them and return true if no error occurred.
                                    // When the option to expand the ranges is not selected, just check if the point would be in bounds
                                    if (ExpandParamRanges(context, _modelSupportsExpandRanges && ExpandRanges, parser))
                                        // only import point if we are sure that point respects the bounds of the parameters
                                        CreatePoint(context, parser, pointType);
                                    else
                                        _outofrangePointsIgnored++;
                                    
                                    if (progressHelper != null)
                                    {
                                        if (progressHelper.CancelledOrInterrupted)
                                            return importDPCount;
                                        int pourcentage = (100 * importDPCount) / _linesToImportCount;
                                        if (pourcentage > progress)
                                        {
                                            progressHelper.UpdateTask("ParseFile",
                                               Message.Format("Importing {0}/{1} ...", importDPCount, _linesToImportCount), 1);
                                            progress = pourcentage;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (validationPass && errors.Count > 0)
                {
                    string reason = Message.Format("Cannot import design points because the file is not valid. Click the 'Show Details' button to review the parsing errors.");

                    var sw = new StringWriter();
                    sw.WriteLine(Message.Format("The file is not valid because of the following reasons:"));
                    foreach (string error in errors)
                        sw.WriteLine("- " + error);

                    context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(
                        MessageType.Error, typeof(UserReadableFailureException).ToString(), "Message", reason, sw.ToString(), this.Model.Container));

                    return -1;
                }
                return importDPCount;
            }
        }

        private bool ExpandParamRanges(IFullContext context, bool doExpandRanges, CSVDataParser parser)
        {
            using (var p = new HierarchicalProfileEntry(context.ProfileId, "ExpandParamRanges"))
            {
                bool withinInputParamRange;
                Dictionary<DataReference, Pair<string, object>> partiallyOutOfRangeInputParameters;
                bool rangeOK = _designsethelper.CheckEnabledInputValues(parser.GetInputValuesDictionary(), out withinInputParamRange, out partiallyOutOfRangeInputParameters);

                if (doExpandRanges)
                {
                    if (rangeOK)
                    {
                        if (!withinInputParamRange && partiallyOutOfRangeInputParameters.Count > 0)
                        {
                            foreach (var kvp in partiallyOutOfRangeInputParameters)
                                ParameterCommandHelper.ExpandInputParameterRange(context, kvp.Key, kvp.Value.First, kvp.Value.Second);

                            _designsethelper.ClearParametersCache();
                            withinInputParamRange = true;
                        }
                    }
                }
                return withinInputParamRange;
            }
        }

        /// <summary>
        /// try to create a point.
        /// returns false if the point could not be inserted
        /// </summary>
        private bool CreatePoint(IQueryContext context, CSVDataParser parser, enumPointTypes pointType)
        {
            using (var p = new HierarchicalProfileEntry(context.ProfileId, "CreatePoint"))
            {
                // serialize the creation of a new design point
                lock (Addin.Locker)
                {
                    IParameterSetItf parSet = this._dxcontext.ParameterSet;
                    enumDesignGroupType groupType = enumDesignGroupType.AllDesignPoints;
                    if (pointType == enumPointTypes.VerificationPoint)
                        groupType = enumDesignGroupType.VerificationPoints;
                    IDesignSet newDesignPoint = this._dxcontext.DesignSetManager.InsertDesignSet(parSet, groupType, _metamodel);
                    if (newDesignPoint != null)
                    {
                        // Set the input values
                        foreach (var kvp in parser.InputParameterData)
                        {
                            var parInfo = _parInfo.CachedProperties(kvp.Key);
                            IParameterItf par = parSet[parInfo["ID"]];
                            if (par != null && !par.Disabled)
                            {
                                string valueString = kvp.Value;
                                InputParameterDataObject.enumParameterNature nature = (InputParameterDataObject.enumParameterNature)parInfo["Nature"];
                                object value;
                                if (nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                                {
                                    var discreteType = (InputParameterDataObject.enumDiscreteType)parInfo["DiscreteType"];
                                    if (discreteType == InputParameterDataObject.enumDiscreteType.eDiscreteContinuous)
                                        value = Convert.ToInt32(valueString, System.Globalization.CultureInfo.InvariantCulture);
                                    else
                                        value = valueString;
                                }
                                else
                                {
                                    value = Convert.ToDouble(valueString, System.Globalization.CultureInfo.InvariantCulture);
                                }

                                newDesignPoint.SetParameterValue(par.ID, value);
                            }
                        }

                        // Set the output values, if available
                        if (parser.OutputParameterData.Count > 0)
                        {
                            newDesignPoint.OutputValuesEditable = true;
                            foreach (var kvp in parser.OutputParameterData)
                            {
                                string ID = (string)_parInfo.CachedProperty(kvp.Key, "ID");
                                IParameterItf par = parSet[ID];
                                if (par != null)
                                {
                                    object value = Convert.ToDouble(kvp.Value, System.Globalization.CultureInfo.InvariantCulture);
                                    newDesignPoint.SetParameterValue(par.ID, value);
                                }
                            }
                            newDesignPoint.DirectOutputsSolved = newDesignPoint.AllEditableOutputValuesSet;
                            if (newDesignPoint.DerivedCount > 0)
                                newDesignPoint.DerivedOutputsSolved = false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Model, string FileName, enumPointTypes PointType, bool ExpandRanges)
        {
            ImportDataFromFileCommand command = Create(Model, FileName, PointType, ExpandRanges);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Model, string FileName, enumPointTypes PointType, bool ExpandRanges)
        {
            ImportDataFromFileCommand command = Create(Model, FileName, PointType, ExpandRanges);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Model, string FileName, enumPointTypes PointType, bool ExpandRanges)
        {
            ImportDataFromFileCommand command = Create(Model, FileName, PointType, ExpandRanges);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Model, string FileName, enumPointTypes PointType, bool ExpandRanges)
        {
            ImportDataFromFileCommand command = Create(Model, FileName, PointType, ExpandRanges);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, string FileName, enumPointTypes PointType, bool ExpandRanges)
        {
            ImportDataFromFileCommand command = Create(Model, FileName, PointType, ExpandRanges);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, string FileName, enumPointTypes PointType, bool ExpandRanges)
        {
            ImportDataFromFileCommand command = Create(Model, FileName, PointType, ExpandRanges);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Model, string FileName, enumPointTypes PointType, bool ExpandRanges)
        {
            ImportDataFromFileCommand command = Create(Model, FileName, PointType, ExpandRanges);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Model, string FileName, enumPointTypes PointType, bool ExpandRanges)
        {
            ImportDataFromFileCommand command = Create(Model, FileName, PointType, ExpandRanges);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model, string FileName, enumPointTypes PointType, bool ExpandRanges)
        {
            ImportDataFromFileCommand command = Create(Model, FileName, PointType, ExpandRanges);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model, string FileName, enumPointTypes PointType, bool ExpandRanges)
        {
            ImportDataFromFileCommand command = Create(Model, FileName, PointType, ExpandRanges);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ImportDataFromFileCommand Create()
        {
            return new ImportDataFromFileCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ImportDataFromFileCommand Create(DataReference Model, string FileName, enumPointTypes PointType)
        {
            return new ImportDataFromFileCommand()
                .SetModel(Model)
                .SetFileName(FileName)
                .SetPointType(PointType);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ImportDataFromFileCommand Create(DataReference Model, string FileName, enumPointTypes PointType, bool ExpandRanges)
        {
            return Create(Model, FileName, PointType).SetExpandRanges(ExpandRanges);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportDataFromFileCommand SetModel(DataReference new_Model)
        {
            Model = new_Model;
            _arguments_.Add("Model");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportDataFromFileCommand SetFileName(string new_FileName)
        {
            FileName = new_FileName;
            _arguments_.Add("FileName");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportDataFromFileCommand SetPointType(enumPointTypes new_PointType)
        {
            PointType = new_PointType;
            _arguments_.Add("PointType");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportDataFromFileCommand SetExpandRanges(bool new_ExpandRanges)
        {
            ExpandRanges = new_ExpandRanges;
            _arguments_.Add("ExpandRanges");
            return this;
        }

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
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "Model":
                    return "The Model";
                case "FileName":
                    return "The imported file name.";
                case "ExpandRanges":
                    return "If true, the command expands the range of variation of the input parameters based on the imported \r\n design points. This is done by modifying automatically the upper and lower bounds of the input parameters. \r\n If false, the design points which are not contained in the actual variation ranges are not imported.\r\n This option is not supported in the context of a DOE for a Six Sigma Analysis.";
                default:
                    return null;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
    }
}
