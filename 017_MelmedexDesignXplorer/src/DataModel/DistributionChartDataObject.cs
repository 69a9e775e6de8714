namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Melviren.TabularData;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Events;
    using Melmedex.Core.Locale;
    using Melmedex.DesignXplorer.API.Common;
    using Melmedex.Graphics.Commands;
    using static Melmedex.Graphics.Data.RenderStyle;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using Melmedex.Utilities.FormatWriter;

    /// <summary>
    /// Class DistributionChartDataObject.
    /// </summary>
    // DistributionChartDataObject
    [DXChart(MetaModelManager.enumChartType.DistributionChart)]
    [DataEntity(
        EntityType,
        MemberApplicabilityHandler = typeof (BaseChartDataObjectMemberApplicabilityHandler),
        IsParameterizable = false,
        Label = "Distribution",
        Exposure = ExposureLevel.Disabled)]
    public class DistributionChartDataObject : BaseChartDataObject, IEventObserver
    {
        /// <summary>
        /// The entity type
        /// </summary>
        public const string EntityType = "DistributionChart";

        /// <summary>
        /// The chart type name
        /// </summary>
        public const string ChartTypeName = "Distribution";

        /// <summary>
        /// The parameter
        /// </summary>
        [Spec(Exposure = ExposureLevel.Disabled)]
        public DataReference Parameter;

        /// <summary>
        /// The x axis
        /// </summary>
        [Spec(Exposure = ExposureLevel.Visible)]
        public DataReference XAxis;

        /// <summary>
        /// The y left axis
        /// </summary>
        [Spec(Exposure = ExposureLevel.Visible)]
        public DataReference YLeftAxis;

        /// <summary>
        /// The y right axis
        /// </summary>
        [Spec(Exposure = ExposureLevel.Visible)]
        public DataReference YRightAxis;

        /// <summary>
        /// The probability density function variable
        /// </summary>
        [Spec(Exposure = ExposureLevel.Visible)]
        public DataReference PDF_Variable;

        /// <summary>
        /// The cummalative density function variable
        /// </summary>
        [Spec(Exposure = ExposureLevel.Visible)]
        public DataReference CDF_Variable;

        /// <summary>
        /// The used variables
        /// </summary>
        [Spec(Exposure = ExposureLevel.Visible)]
        public List<DataReference> DataVariables;

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributionChartDataObject" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="owningContainer">The owning container.</param>
        public DistributionChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyChanges">The property changes.</param>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            object propertyValue;
            if (propertyChanges.TryGetValue("Parameter", out propertyValue))
            {
                // Removing the old subscription before adding the new one keeps this observer tied
                // to one parameter, which Receive relies on because it throws for any other
                // entity.
                if (EventManager.FrameworkInstance.IsObserverSubscribed(this))
                {
                    EventManager.FrameworkInstance.Unsubscribe(this);
                }

                // A null value or one that is not a DataReference leaves the chart unsubscribed,
                // but the chart is still marked out of date.
                var newParam = propertyValue as DataReference;
                if (newParam != null)
                {
                    EventManager.FrameworkInstance.SubscribeData(this, newParam.Type, newParam.DataIdentifier.Container, newParam.Name);
                }

                IsUpToDate = false;
            }

            base.HandlePropertyChanges(propertyChanges);
        }

        /// <summary>
        /// Post serialization work.
        /// </summary>
        /// <param name="dataPairs">The data pairs.</param>
        /// <param name="context">The context.</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The base call runs first so any state it restores is in place before Parameter is
            // read. This restores the event subscription for a chart loaded from persisted data.
            base.ProcessAugmentedPersistedData(dataPairs, context);

            if (Parameter != null)
            {
                EventManager.FrameworkInstance.SubscribeData(this, Parameter.Type, Parameter.DataIdentifier.Container, Parameter.Name);
            }
        }

        /// <summary>
        /// Creates the distribution function within the specified container.
        /// </summary>
        /// <param name="context">The context for the command.</param>
        /// <param name="parameter">The parameter.</param>
        public override void Create(IFullContext context, DataReference parameter)
        {
            // A reference that does not bind to an input parameter is rejected here, before the
            // chart subscribes or creates any graphics.
            var input = context.Project.TryBind<InputParameterDataObject>(parameter);
            if (input == null)
            {
                throw new ArgumentNullException("parameter");
            }

            Parameter = parameter;
            if (parameter != null)
            {
                EventManager.FrameworkInstance.SubscribeData(this, parameter.Type, parameter.DataIdentifier.Container, parameter.Name);
            }

            // adding the distribution chart to  ipv ParameterObject.
            input.DistributionChart = GetDataReference();

            _title = Message.Format("Distribution function for {0}", input.GetDisplayName(DisplayParameterFullName));
            var chartName = Container.Name + parameter.BaseName + "_Dist";
            Chart = CreateXYChart.InvokeAndWait(context, chartName,
                _title,
                input.GetDisplayName(DisplayParameterFullName),
                Message.Format("Probability Density"), null);

            // Add new axes to chart here to dispaly the PDF and CDF variables on right axis
            YRightAxis = AddSecondaryAxisToChartXY.InvokeAndWait(context, Chart, Axis.YRight,
                Message.Format("Probability [%]"), null);

            using (context.ContainerWriteLock(Chart.Container))
            {
                //Default to not showing grid lines for yaxis charts since the vertical and horizontal axis have different units in this case
                XAxis = (DataReference)context.Project.GetProperty(Chart, "XAxis");
                YLeftAxis = (DataReference)context.Project.GetProperty(Chart, "YAxis");

                // One dictionary serves both axes. The left axis gets only ShowGrid and its title
                // colour. The right axis then reuses ShowGrid and also gets the 0–100 range that
                // the percent CDF values fit into. Capacity 4 covers every key.
                var properties = new Dictionary<string, object>(4);
                properties.Add("ShowGrid", false);
                properties.Add("TitleBackgroundColor", Palette.PaleVioletRed);
                context.Project.SetProperties(YLeftAxis, properties);

                // To avoid multiple invokes.
                properties["TitleBackgroundColor"] = Palette.PowderBlue;
                properties.Add("RangeMin", 0.0);
                properties.Add("RangeMax", 100.0);
                context.Project.SetProperties(YRightAxis, properties);
            }

            // Position is the contract for these three variables: index 0 holds the parameter
            // values, 1 the PDF and 2 the CDF. Set_InputParameterVariable_ParamVariable fills them
            // in this order, and ExportData reads them by index.
            DataVariables = new List<DataReference>(3);
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                var dxVariable = new DXVariableInfoDataObject(Parameter.Name + "PDF", Container);
                DataVariables.Add(dxVariable.GetDataReference());

                dxVariable = new DXVariableInfoDataObject("PDF", Container);
                DataVariables.Add(dxVariable.GetDataReference());

                dxVariable = new DXVariableInfoDataObject("CDF", Container);
                DataVariables.Add(dxVariable.GetDataReference());
            }

            // The variables are filled before they are added to the chart below.
            Set_InputParameterVariable_ParamVariable(context, input);

            // Add Variables to chart and set PDF and CDF axis
            PDF_Variable = AddVariableXYToChart.InvokeAndWait(context, Chart, DataVariables[0], DataVariables[1], Message.Format("Probability Density"));
            SetRenderStyle.Create()
                .SetLineColors(new[] { Palette.PaleVioletRed })
                .SetLineStyle(LineStyles.All)
                .SetLineWidth(2)
                .SetRenderObject(PDF_Variable)
                .InvokeAndWait(context);

            // The CDF uses the same x data as the PDF (index 0). The link below moves it onto the
            // right axis so its percentages use the 0–100 range, while the PDF stays on the left
            // axis.
            CDF_Variable = AddVariableXYToChart.InvokeAndWait(context, Chart, DataVariables[0], DataVariables[2], Message.Format("Cumulative Distribution"));
            SetRenderStyle.Create()
                .SetLineColors(new[] { Palette.PowderBlue })
                .SetLineWidth(2)
                .SetRenderObject(CDF_Variable)
                .InvokeAndWait(context);

            // Setting CDF axis
            LinkVariableToChartXYAxes.InvokeAndWait(context, Chart, XAxis, YRightAxis, CDF_Variable);

            if (Chart != null)
            {
                // Pushes the chart changes made above to the graphics layer.
                FlushGraphicsOperations.InvokeAndWait(context, Chart);
            }
        }

        /// <summary>
        /// Updates the specified context.
        /// </summary>
        /// <param name="context">The context for the command.</param>
        /// <param name="modifiedProperties">The modified properties.</param>
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            try
            {
                var input = context.Project.TryBind<InputParameterDataObject>(Parameter);
                // Only scattered parameters refresh the data, title and axis label. For any other
                // type the chart is just marked up to date.
                if (input.Type == enumSimulationType.Scattered)
                {
                    Set_InputParameterVariable_ParamVariable(context, input);

                    _title = Message.Format("Distribution function for {0}", input.GetDisplayName(DisplayParameterFullName));
                    using (context.ContainerWriteLock(Chart.Container))
                    {
                        context.Project.SetProperty(Chart, "Title", _title);
                        context.Project.SetProperty(XAxis, "Label", input.GetDisplayName(DisplayParameterFullName));
                    }
                }

                IsUpToDate = true;
            }
            catch (Exception e)
            {
                // Any failure marks the chart out of date with the error, traces it and rethrows,
                // so the flush below is skipped.
                SetErrorState(UpdatableEntityState.OutOfDateWithError, e);
                TraceWriter.WriteLine(e.ToString());
                throw;
            }

            // Flushes out all the previous chart updates changes
            if (Chart != null)
            {
                // This is reached only when the update succeeded.
                FlushGraphicsOperations.InvokeAndWait(context, Chart);
            }
        }

        /// <summary>
        /// Deletes the specified context.
        /// </summary>
        /// <param name="context">The context in which the command is executed</param>
        /// <returns>System.Collections.Generic.IEnumerable`1[Melmedex.Core.DataModel.DataObjects.DataObject].</returns>
        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            // Unsubscribing first stops parameter events from triggering an update while the chart
            // is being torn down.
            EventManager.FrameworkInstance.Unsubscribe(this);

            // Deleting base chart and date object.
            var deletedObjects = new List<DataObject>(base.Delete(context));

            using (context.ContainerReadLock(Container.ContainerReference))
            {
                // Add the variables to the list of deleted objects
                if (DataVariables != null)
                {
                    // Variables that no longer bind are dropped instead of being added as null
                    // entries.
                    deletedObjects.AddRange(
                        DataVariables
                            .Select(dataref => context.Project.Bind<DXVariableInfoDataObject>(dataref))
                            .Where(paramVar => paramVar != null));

                    // Nulling the list makes a repeated Delete skip this block.
                    DataVariables.Clear();
                    DataVariables = null;
                }
            }

            return deletedObjects;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="context">The context in whioch data is being exported.</param>
        /// <returns>a collection of LineFields instances that represent the exported data</returns>
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            // Rows are emitted in this order: chart title, parameter display text, column headers,
            // then one data row per parameter value.
            var contents = new List<LineFields>();

            // Adding header information.
            // 1. Chart name.
            // 2. Parameter that x-axis represents
            // 3. in the order 
            //      a. parameter identifier
            //      b. Y-left axis label
            //      c. Y-right axis label
            var lineFields0 = new LineFields();

            var parameter = context.Project.TryBind<DXParameterDataObject>(Parameter);
            // Column headers line up with the data rows: the parameter identifier over the x
            // values, the left axis label over the PDF and the right axis label over the CDF.
            lineFields0.Add(parameter.IMID);

            string parameterDisplayText = parameter.DisplayText;

            // Units are appended when present, e.g. "Length" with units "mm" becomes "Length
            // (mm)".
            if (!string.IsNullOrEmpty(parameter.DataUnits))
            {
                parameterDisplayText += " (" + parameter.DataUnits + ")";
            }

            var lineFields1 = new CommentedLineFields
            {
                parameterDisplayText
            };

            var lineFields2 = new CommentedLineFields(1);

            using (context.ContainerReadLock(Chart.Container))
            {
                lineFields2.Add((string)context.Project.GetProperty(Chart, "Title"));
                lineFields0.Add((string)context.Project.GetProperty(YLeftAxis, "Label"));
                lineFields0.Add((string)context.Project.GetProperty(YRightAxis, "Label"));
            }

            // Adding to header of csv export
            contents.Add(lineFields2);
            contents.Add(lineFields1);
            contents.Add(lineFields0);

            using (context.ContainerReadLock(Container.ContainerReference))
            {
                var dxVariable0 = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[0]);
                var dxVariable1 = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[1]);
                var dxVariable2 = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[2]);

                var paramTimes = dxVariable0.Variable as InputParameterVariable<double>;
                var PdfValues = dxVariable1.Variable as InputParameterVariable<double>;
                var CdfValues = dxVariable2.Variable as InputParameterVariable<double>;

                var xAxis = paramTimes.Data;
                List<double> pdfValues = PdfValues.Data;
                List<double> cdfValues = CdfValues.Data;

                // Data rows are written only when all three series have the same length. Otherwise
                // the export holds only the header lines. CDF values are exported as stored,
                // already in percent.
                if ((xAxis.Count == pdfValues.Count) && (xAxis.Count == cdfValues.Count))
                {
                    contents.AddRange(
                        xAxis.Select((t, i) => new LineFields()
                        {
                            { t },
                            { pdfValues[i] },
                            { cdfValues[i] },
                        }));
                }
            }

            return contents;
        }

        /// <summary>
        /// Copies the distribution data of the given parameter into the chart variables.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="input">The input.</param>
        private void Set_InputParameterVariable_ParamVariable(IFullContext context, InputParameterDataObject input)
        {
            // For non-scattered parameters the chart variables keep whatever data they already
            // hold.
            if (input.Type != enumSimulationType.Scattered)
            {
                return;
            }

            // Locking data object and set data for PDF and CDF.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                // Loop on  variables.
                var sheetIter = input.GetSheetInfoIter();
                // Only the first sheet is read. An input with no sheets leaves the variables
                // unchanged.
                if (sheetIter.MoveNext())
                {
                    ISheetInfo sheet = sheetIter.Current;

                    IVariableInfoIter dataIter = input.GetVariableInfoIter(sheet);
                    // Variables are assigned by position, so the input's variable order must match
                    // DataVariables: values, PDF, CDF.
                    int count = 0;
                    foreach (var variableInfo in dataIter.ToEnumerable())
                    {
                        var input_IV = variableInfo as InputParameterVariable<double>;
                        var dxVariable = context.Project.Bind<DXVariableInfoDataObject>(DataVariables[count++]);

                        // Count has already moved past the current variable, so 3 means the third
                        // one, the CDF. Its fractions are scaled to percent for the 0–100 right
                        // axis, e.g. 0.25 becomes 25.0. A new variable holds the scaled values, so
                        // the input parameter's own data is not scaled.
                        if (count == 3)
                        {
                            // Converting the CDF values to percentages from 0 to 100.
                            var valuesPercentage = new List<double>(input_IV.Data.Select(val => 100.0 * val));
                            input_IV = new InputParameterVariable<double>("noname")
                            {
                                Data = valuesPercentage
                            };
                        }

                        dxVariable.Variable = input_IV;
                    }
                }
            }
        }

        /// <summary>
        /// This method will be invoked by various events like data container save, specific data save events.
        /// </summary>
        /// <param name="eventInfo">The event information.</param>
        public void Receive(IEvent eventInfo)
        {
            var modificationEvent = eventInfo as StandardDataEvent;
            if (modificationEvent != null)
            {
                var context = (IFullContext)modificationEvent.GetData("CommandContext");
                // Events without a command context are ignored, because Update needs the context
                // for its locks.
                if (context == null)
                {
                    return;
                }

                // Events with other names are ignored.
                if (modificationEvent.Name == "EntityModified")
                {
                    // This second check is for double-protection of the integrity of this object.
                    // If the behavior below is to change, then this check should be removed.  Everything
                    // above is still appropriate however to ensure you have the right context data.
                    var parameterReference = (DataReference)modificationEvent.GetData("Entity");
                    // Events are matched by value. An event for any other parameter throws
                    // instead of refreshing the chart.
                    if (!Equals(parameterReference, Parameter))
                    {
                        throw new InvalidOperationException("Unexpected parameter entity");
                    }

                    // Update does not read the modified-property list, so an empty one is enough.
                    // Exceptions from Update propagate out of Receive.
                    Update(context, new List<string>());
                }
            }
        }

        /// <summary>
        /// Disposes any resources held by this instance
        /// </summary>
        public override void Dispose()
        {
            // Repeated calls return at once.
            if (_isdisposed)
            {
                return;
            }

            base.Dispose();

            // Checked first because Delete may already have unsubscribed this observer.
            if (EventManager.FrameworkInstance.IsObserverSubscribed(this))
            {
                EventManager.FrameworkInstance.Unsubscribe(this);
            }

            Parameter = null;
        }
    }
}
