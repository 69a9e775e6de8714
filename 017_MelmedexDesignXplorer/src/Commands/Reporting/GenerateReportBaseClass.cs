namespace Melmedex.DesignXplorer.Commands.Reporting
{
    #region Using Directives
    using Melmedex.ReportUtility.Interop;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using Melviren.ParameterManager.Unmanaged;
    using Melviren.TabularData;
    using Melmedex.DesignXplorer.Queries;
    using Melmedex.Graphics.Commands;
    using Melmedex.ParameterManager.Data;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Units.Queries;
    using Core.Commands;
    using Core.DataModel;
    using Core.DataModel.DataObjects;
    using Core.DataModel.ProjectSystem;
    using Core.DataSpecs;
    using Core.Locale;
    using DataModel;
    using ParameterManager;
    using Utilities;
    using Utils;
    #endregion

    /// <summary>
    /// Common base class for Response Surface, Optimization, Six Sigma Analysis, Goodness of Fit and Sensitivities generation
    /// </summary>
    public abstract class GenerateReportBaseClass
    {
        /// <summary>
        /// Qualified name of the system that owns the component. Execute builds it from the
        /// system's display text followed by its name qualifier, and AdjustAppendixTitle appends it
        /// to every appendix title. It stays an empty string until Execute reaches that step, so an
        /// appendix added earlier would get the suffix " ( system)".
        /// </summary>
        private string _qualifiedSystemName = string.Empty;
        /// <summary>
        /// Appendix section found under the report root during Execute. Both AddAppendix overloads
        /// quietly do nothing while this is null, which is the case before Execute runs or when the
        /// lookup under the root finds no appendix section.
        /// </summary>
        private ReportSection _appendicesSection;
        /// <summary>
        /// Red caution text that AddWarningReasons shows next to the approved icon. It is a
        /// protected instance field rather than a constant, so a subclass may assign a different
        /// message before AddWarningReasons runs.
        /// </summary>
        protected string _approvedGeneratedDataMsg = Message.Format("This component relies on user-approved data. Some design points may include non-parametric changes to the model.");
        /// <summary>
        /// Icon file names that table cells refer to by name only. InitDesignPointImages copies the
        /// three design point icons from the add-in images directory into the report images
        /// directory, so a renamed icon must match a file that exists in the source directory, or
        /// the copy throws.
        /// </summary>
        private const string _failedDesignPointIcon = "updateFailed-UpdateRequired.png";
        private const string _outOfDateDesignPointIcon = "lightningYellow.png";
        protected const string _approvedDesignPointIcon = "ApprovedStatusIcon.png";

        /// <summary>
        /// Path helper for the report being built. It is null until Execute creates it, so every
        /// method that reads it (AddWarningReasons, BuildDesignPointLink, BuildChartReportItem and
        /// the two image initialisers) must run after Execute has created it.
        /// </summary>
        protected ReportFilesHelper _reportFilesHelper;

        #region Command Parameters
        /// <summary>
        /// Construct the report object
        /// </summary>
        [Parameter]
        public object ReportObject;

        /// <summary>
        /// The context
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        #endregion

        #region Abstract methods

        /// <summary>
        /// Initialize the componenet section with type specific information
        /// </summary>
        /// <param name="context"></param>
        /// <param name="component"></param>
        /// <param name="modelObject">Model Data Object</param>
        /// <param name="section">The report section, the component section</param>
        protected abstract void PopulateComponentSection(IFullContext context, DataReference component, ModelDataObject modelObject, ReportSection section);

        #endregion

        #region Execute

        /// <summary>
        /// Perform the command
        /// </summary>
        /// <param name="context">The context for performing the command</param>
        public void Execute(IFullContext context)
        {
            // When the default application configuration reports IsRunningAsRSMJob, generation is
            // skipped entirely: no images are copied, no sections are added and no XML file is
            // written.
            if (Utilities.ApplicationConfiguration.DefaultConfiguration.IsRunningAsRSMJob)
            {
                return;
            }

            // ReportObject is declared as object and set as a command parameter. A value that is
            // not a Report makes this cast throw InvalidCastException before any work is done.
            Report report = (Report)ReportObject;

            // The metamodel reference is resolved from the Container parameter and bound with
            // TryBind. A null result ends the command without touching the report.
            DataReference dataReferenceMetamodel = Addin.GetMetaModelFromContainer(context, Container);
            ModelDataObject modelDataObject = context.Project.TryBind<ModelDataObject>(dataReferenceMetamodel);
            if (modelDataObject == null)
            {
                return;
            }

            // Only the UpToDate and UpdateRequired solve states produce a section. Every other
            // state returns here silently, before the file helper exists, so no icons are copied
            // and no XML is written.
            if (modelDataObject.SolveStatus != DesignXplorer.MetaModelManager.enumMMSolveStatus.UpToDate &&
                modelDataObject.SolveStatus != DesignXplorer.MetaModelManager.enumMMSolveStatus.UpdateRequired)
            {
                return;
            }
            // The helper has to exist before InitDesignPointImages and before any builder that
            // PopulateComponentSection calls, because they all take their directory and file paths
            // from it.
            _reportFilesHelper = new ReportFilesHelper(report);
            
            // Copies only the failed, out-of-date and approved icons. The rating icons used by
            // goodness-of-fit tables are not copied here; a subclass that shows ratings must call
            // InitRatingsImages itself.
            InitDesignPointImages();

            // Get the component
            DataReference component = GetMasterComponentForContainerQuery.InvokeAndWait(context, Container);

            // Get the metamodel display text
            string metamodelDisplayText;
            DataReference inSystem;
            // DisplayText and InSystem are read under a read lock on the component's own
            // container. The system reference obtained here belongs to its own container, so its
            // display text is read under a second lock on that container.
            using (context.ContainerReadLock(component.Container))
            {
                metamodelDisplayText = (string)context.Project.GetProperty(component, "DisplayText");
                inSystem = (DataReference)context.Project.GetProperty(component, "InSystem");
            }

            using (context.ContainerReadLock(inSystem.Container))
            {
                // The display text and name qualifier are concatenated with no separator. For
                // example, a system with DisplayText "Response Surface" and NameQualifier "1"
                // gives "Response Surface1", and appendix titles then end in " (Response Surface1
                // system)".
                _qualifiedSystemName = (string)context.Project.GetProperty(inSystem, "DisplayText")+ inSystem.NameQualifier;
            }
            
            // Report Items
            ReportSection reportRootSection = report.GetRootSection();
            // Looked up once and cached in _appendicesSection. A null result here makes every
            // later AddAppendix call, and the appendix part of AddParametricTableToAppendix and
            // AddLogFileToAppendix, a no-op.
            _appendicesSection = ProjectReporting.Utilities.GetAppendixSection(reportRootSection);

            // Containing Component
            ReportSection componentContainerSection = new ReportSection();
            // The outer section carries only an id and is added straight under the report root.
            // The inner section below, titled with the component's display text, gets the same id,
            // and it is the inner one that the subclass fills.
            componentContainerSection.SetId(component.Name);
            reportRootSection.AddChild(componentContainerSection);

            
            // Type Specific Item
            ReportSection section = new ReportSection(metamodelDisplayText);
            section.SetId(component.Name);
            componentContainerSection.AddChild(section);
            // The subclass hook runs only after the file helper, icons, appendix section and
            // system name are all in place, which is what lets it call AddAppendix,
            // BuildChartReportItem and the other protected builders.
            PopulateComponentSection(context, component, modelDataObject, section);


            // Report Xml File Creation 
            XmlDocument xmlDoc = new XmlDocument();
            // With XmlResolver set to null, the XmlDocument does not resolve external resources
            // such as DTDs or external entities while it parses the generated report XML.
            xmlDoc.XmlResolver = null;
            // The XML comes from the report object as a whole, and it is parsed into the document
            // so it can be saved with XmlDocument.Save.
            xmlDoc.InnerXml = report.GenerateReportXml();

            // The file is named after the report's path without extension, plus ".xml".
            // XmlDocument.Save replaces any earlier file with that name.
            string fileName = string.Format("{0}.xml", _reportFilesHelper.ReportFilePathWithoutExtension);
            xmlDoc.Save(fileName);

            // When the TB_WORKING_DIRECTORY environment variable is set and non-empty, a second
            // copy named debug.xml is saved in that directory. An unset or empty variable skips
            // this copy.
            string runningDirectory = Environment.GetEnvironmentVariable("TB_WORKING_DIRECTORY");
            if (!string.IsNullOrEmpty(runningDirectory))
            {
                fileName = Path.Combine(runningDirectory, "debug.xml");
                xmlDoc.Save(fileName);
            }
        }

        #endregion

        #region Utils methods

        /// <summary>
        /// Adds a caution block only when the model's state has the GeneratedDataApproved warning
        /// reason; otherwise the section is unchanged. The block is raw HTML: an img tag that
        /// points at the approved icon's source path from the helper, followed by the message
        /// inside a red font tag.
        /// </summary>
        protected void AddWarningReasons(DataReference component, ModelDataObject modelObject, ReportSection section)
        {
            if (modelObject.State.WarningReason(WarningReasons.GeneratedDataApproved))
            {
                string imgApprovedSource = _reportFilesHelper.GenerateImageSourcePathWithoutExtension(_approvedDesignPointIcon);
                string innerText = string.Format("<img alt=\"\" src=\"{0}\" border=\"0\"></img>", imgApprovedSource);
                innerText += string.Format("<font color=\"red\">{0}</font>", _approvedGeneratedDataMsg);
                
                ReportText reportText = new ReportText(string.Empty, innerText);
                // Marked as inner HTML because the content built above is markup (an img and a
                // font tag) rather than plain text.
                reportText.SetIsInnerHtml(true);
                // The anchor id is the fixed string "Caution", and the item id is the component
                // name, the same id that Execute gives the component sections.
                reportText.SetAnchorId("Caution");
                reportText.SetId(component.Name);
                section.AddChild(reportText);
            }
        }

        /// <summary>
        /// Adds an item to the cached appendix section after adding the system name to its title. A
        /// null item or a missing appendix section makes the call do nothing, without raising an
        /// error, so callers can pass builder results straight through.
        /// </summary>
        protected void AddAppendix(ReportItem appendix)
        {
            if (appendix != null && _appendicesSection != null)
            {
                AdjustAppendixTitle(ref appendix);
                _appendicesSection.AddChild(appendix);
            }
        }

        /// <summary>
        /// Same as the other overload, but the item is placed at insertionIndex among the appendix
        /// section's children instead of at the end.
        /// </summary>
        protected void AddAppendix(ReportItem appendix, int insertionIndex)
        {
            if (appendix != null && _appendicesSection != null)
            {
                AdjustAppendixTitle(ref appendix);
                _appendicesSection.AddChild(appendix, insertionIndex);
            }
        }

        /// <summary>
        /// Add the parametric table to the report
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="model">The Model</param>
        /// <param name="tableName">The Table Name</param>
        /// <param name="tableTitle">The Table Title</param>
        /// <param name="hasReportColumn">Indicates whether or not the Report column should be created</param>
        protected ReportItem AddParametricTableToAppendix(IQueryContext context, DataReference model, string tableName, string tableTitle, bool hasReportColumn)
        {
            // Looks up the model's parametric table by name. If the table is missing, does not
            // bind as an IDXSheetInfo, or yields no report item because the sheet has no rows,
            // nothing is appended and null is returned. On success the item is both appended and
            // returned, so the caller can link to it.
            DataReference dataReference = Addin.GetParametricTable(context, model, tableName, null);
            if (dataReference != null)
            {
                IDXSheetInfo dxSheet = context.Project.TryBind<IDXSheetInfo>(dataReference);
                if (dxSheet != null)
                {
                    ReportItem reportItem = BuildParametricSheetReportItem(context, model, dxSheet, tableTitle, hasReportColumn);
                    if (reportItem != null)
                    {
                        AddAppendix(reportItem);
                        return reportItem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Build the report item for a parametric sheet
        /// </summary>
        /// <param name="context"></param>
        /// <param name="tabularDataReference"></param>
        /// <param name="dxSheet"></param>
        /// <param name="title"></param>
        /// <param name="hasReportColumn"></param>
        /// <returns></returns>
        protected ReportItem BuildParametricSheetReportItem(IQueryContext context, DataReference tabularDataReference, IDXSheetInfo dxSheet, string title, bool hasReportColumn)
        {
            // A null sheet or a sheet with zero rows yields null, which AddAppendix and the other
            // callers treat as nothing to add.
            if (dxSheet == null || dxSheet.RowCount == 0)
            {
                return null;
            }
            // tabularData is used below without a null check, so the reference must bind as
            // ITabularData whenever the sheet has rows.
            ITabularData tabularData = context.Project.TryBind<ITabularData>(tabularDataReference);

            // Is the Model (if any) approved and the sheet eligible?
            ModelDataObject modelDataObject = context.Project.TryBind<ModelDataObject>(tabularDataReference);

            // Create ReportTable
            // Table Columns, Now the last column is a column that will contain the design point reports links
            ReportTable reportTable = new ReportTable(string.Empty);
            bool manuallyEditedValues = false; 
            // Column
            int column = 0;
            // Holds one entry per row of a header column, filled in step with that column so that
            // the optional Report column lines up with the table row for row. Both
            // BuildDesignPointLink and the blank branch below add exactly one entry per row.
            List<ReportTableValue> reportLinks = new List<ReportTableValue>();

            // Columns follow the order of the variable iterator. Update-order and report-image
            // variables are left out. Header variables become text columns with approval icons and
            // drive the design point links. All other variables become value columns with units
            // and status decorations.
            foreach (IVariableInfo variableInfo in Coerce.ToEnumerable(tabularData.GetVariableInfoIter(dxSheet)))
            {
                if (variableInfo is ParametricTableUpdateOrderVariable || variableInfo is ParametricTableReportImageVariable)
                {
                    continue;
                }

                if (variableInfo is ParametricTableHeaderVariable)
                {
                    List<ReportTableValue> reportTableValues = new List<ReportTableValue>();
                    // Each header value becomes a text cell. The cell gets the approved icon when
                    // the model approved the row's design set, and the row also gets one entry in
                    // reportLinks.
                    IVariableDataIter iterData = tabularData.GetVariableDataIter(dxSheet, variableInfo);

                    ParameterSetDataBaseObserver parameterSetObserver = Addin.ParameterSetObserver;
                    IDesignSet designSet = null;

                    while (iterData.MoveNext())
                    {
                        ReportTableValue dataValue = new ReportTableValue(iterData.GetAsString(), string.Empty, string.Empty);
                        reportTableValues.Add(dataValue);
                        // The design set comes from the iterator only when it is a
                        // DXVariableDataIter. It feeds both the approval check and the choice
                        // between a real link and a blank one.
                        var dvIter = iterData as DXVariableDataIter;
                        if (dvIter != null)
                            designSet = dvIter.GetDesignSet();
                        if (modelDataObject != null)
                        {
                            if (modelDataObject.IsApprovedDesignSet(designSet))
                            {                                
                                dataValue.SetIconSourceLocation(_approvedDesignPointIcon); 
                            }
                        }

                        // Fill the links for design points
                        if (parameterSetObserver != null && designSet != null)
                        {
                            // With both an observer and a design set, BuildDesignPointLink adds
                            // either a hyperlink or a blank cell. Without either of them, a blank
                            // is added here instead, so reportLinks still grows by one per row.
                            BuildDesignPointLink(context, parameterSetObserver, designSet, reportLinks);
                        }
                        else
                        {
                            ReportTableValue blankDesignPointValue = new ReportTableValue("", string.Empty, string.Empty);
                            reportLinks.Add(blankDesignPointValue);
                        }
                    }

                    // The post-increment gives this column the current index and leaves the next
                    // index free for the following column. The Report column later takes whatever
                    // index remains.
                    reportTable.AddColumn(column++, variableInfo.Name, reportTableValues);
                }
                else
                {
                    // The parametric table is used only by the goodness-of-fit branch below, which
                    // reads its DimRow to choose the row layout.
                    ParametricTableDataObject parametricTable = null;
                    var variableInfoBase = variableInfo as DXVariableInfoBase;
                    if (variableInfoBase != null)
                    {
                        parametricTable = variableInfoBase.ParametricTable;
                    }

                    ParametricTableVariable parametricTableVariable = variableInfo as ParametricTableVariable;
                    
                    List<ReportTableValue> reportTableValues = new List<ReportTableValue>();

                    int currentRow = 0;

                    IVariableDataIter iterData = tabularData.GetVariableDataIter(dxSheet, variableInfo);

                    // The header's unit starts as the variable's own unit and is replaced only
                    // when the parameter's units differ.
                    string unit = variableInfo.Unit;
                                       
                    bool changeUnit = false;
                    var pv = variableInfo as ParametricTableVariable;
                    // When the variable holds parameter values and the bound parameter object has
                    // different units, each double is converted and the header shows the
                    // parameter's units. Example: variable unit "m" and parameter unit "mm", so a
                    // stored 0.25 is shown as 250 and the header reads "Name (mm) ".
                    if (pv != null && pv.DataAreParameterValues)
                    {
                        var dxPar = context.Project.TryBind<DXParameterDataObject>(pv.Parameter);
                        if (dxPar != null && dxPar.Units != unit)
                        {
                            changeUnit = true;
                            unit = dxPar.Units;
                        }
                    }
                    
                    while (iterData.MoveNext())
                    {
                        // A null value gives an empty cell. A double is optionally converted and
                        // then formatted by Addin.GetDisplayString. Any other type is shown
                        // through ToString.
                        object currentValue = iterData.Current;
                        string sCurrentValue = string.Empty;

                        if (currentValue != null)
                        {
                            if (currentValue is double)
                            {
                                double dCurrentValue = (double)currentValue;
                                if (changeUnit)
                                {
                                    // The conversion always starts from variableInfo.Unit, the
                                    // unit the data is stored in, and not from the local unit
                                    // variable, which already holds the target units at this
                                    // point.
                                    dCurrentValue = Core.Units.UnitsManager.ConvertUnit(dCurrentValue, variableInfo.Unit, unit);
                                }
                                sCurrentValue = Addin.GetDisplayString(dCurrentValue);
                            }
                            else
                            {
                                sCurrentValue = currentValue.ToString();
                            }
                        }

                        // Main data value
                        ReportTableValue dataValue = new ReportTableValue(sCurrentValue, string.Empty, string.Empty);

                        // Decorations apply only to ParametricTableVariable columns.
                        // Goodness-of-fit tables get rating icons; all other tables get status
                        // icons or an asterisk based on each row's design set.
                        if (parametricTableVariable != null)
                        {
                            // If the model is a GoodnessOfFit Model
                            // add Rating icon
                            if (tabularDataReference.Type == "GoodnessOfFit")
                            {
                                // DimRow selects a layout in which one row gets no icon: row 3 of
                                // 7, row 2 of 6, or row 1 of 5. Any other row count gets no rating
                                // icons at all. CalculateCoefDetRating applies to row 0 when there
                                // are 6 or 7 rows, and to row 1 when there are 7. Every other row
                                // that gets an icon uses CalculateMaxRelResRating.
                                int nRow = parametricTable.DimRow;
                                if (((nRow == 7 && currentRow != 3) ||
                                ((nRow == 6 && currentRow != 2) ||
                                (nRow == 5 && currentRow != 1))))
                                {
                                    // Worked cases: with 7 rows, rows 0 and 1 use
                                    // CalculateCoefDetRating, row 3 is skipped, and rows 2, 4, 5
                                    // and 6 use CalculateMaxRelResRating. With 5 rows, row 1 is
                                    // skipped and rows 0, 2, 3 and 4 use CalculateMaxRelResRating.
                                    // The cell value is unboxed as a double, so every row that
                                    // gets an icon must hold a double.
                                    double value = (double)currentValue;

                                    int rating;
                                    if ((currentRow == 0 && nRow != 5) || (nRow == 7 && currentRow == 1))
                                    {
                                        rating = GoodnessOfFitDataObject.CalculateCoefDetRating(value);
                                    }
                                    else
                                    {
                                        rating = GoodnessOfFitDataObject.CalculateMaxRelResRating(value);
                                    }
                                    // GetRatingImage maps -3 to 3 to an icon file name. The file
                                    // exists in the report folder only when InitRatingsImages has
                                    // copied it.
                                    dataValue.SetIconSourceLocation(GetRatingImage(rating));
                                }
                            }
                            else
                            {
                                DXVariableDataIter dataValueIter = iterData as DXVariableDataIter;
                                if (dataValueIter != null)
                                {
                                    IDesignSet dataValueDesignSet = dataValueIter.GetDesignSet();
                                    if (dataValueDesignSet != null)
                                    {
                                        // Each output parameter cell gets at most one decoration,
                                        // checked in this order. An editable output on a
                                        // non-derived parameter in a writable sheet gets an
                                        // asterisk and triggers the footnote. Otherwise, a failed
                                        // design set replaces the value with the failed icon.
                                        // Otherwise, unsolved direct outputs replace it with the
                                        // out-of-date icon.
                                        if (parametricTableVariable.Parameter != null && parametricTableVariable.Parameter.Type == "OutputParameter")
                                        {
                                            // The bound output parameter object is read without a
                                            // null check, but only after the first test of the
                                            // condition below (editable outputs) has passed.
                                            OutputParameterDataObject dxOutputParameter = context.Project.TryBind<OutputParameterDataObject>(parametricTableVariable.Parameter);

                                            // Manually edited/imported
                                            if (dataValueDesignSet.OutputValuesEditable && !dxOutputParameter.IsDerived && !dxSheet.IsReadOnly)
                                            {
                                                string sText = dataValue.GetContent() + " *";
                                                dataValue.SetContent(sText);
                                                manuallyEditedValues = true;
                                            }
                                            else if (dataValueDesignSet.Failed)
                                            {
                                                dataValue.SetIconSourceLocation(_failedDesignPointIcon);
                                                dataValue.SetContent(string.Empty);
                                            }
                                            else if (!dataValueDesignSet.DirectOutputsSolved)
                                            {
                                                dataValue.SetIconSourceLocation(_outOfDateDesignPointIcon);
                                                dataValue.SetContent(string.Empty);
                                            }
                                        }
                                        else if (parametricTableVariable.Parameter == null && modelDataObject != null)
                                        {
                                            // A column with no parameter gets the approved icon on
                                            // rows whose design set the model approved; it is
                                            // checked only when the table belongs to a model.
                                            if (modelDataObject.IsApprovedDesignSet(dataValueDesignSet))
                                            {
                                                dataValue.SetIconSourceLocation(_approvedDesignPointIcon); 
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        reportTableValues.Add(dataValue);
                         
                        // currentRow is used only by the goodness-of-fit layout checks above. It
                        // counts every row that the iterator yields.
                        currentRow++;
                    }

                    string sVariableName = variableInfo.Name;
                    // When a unit is known, the header becomes "Name (unit) " with a trailing
                    // space; an empty unit leaves the bare variable name.
                    if (!string.IsNullOrEmpty(unit))
                    {
                        sVariableName = sVariableName + " (" + unit + ") ";
                    }
                    reportTable.AddColumn(column++, sVariableName, reportTableValues);
                   
                    
                }
            }

            // Add the report column
            if (reportLinks.Count > 0)
            {
                // The Report column is added only when at least one header row produced an entry
                // and the caller asked for it. It takes the next free column index, after all data
                // columns.
                if (hasReportColumn)
                {
                    reportTable.AddColumn(column, "Report", reportLinks);
                }
            }

            // Add the Table
            string reportTitle = title ?? dxSheet.Description;
            // A null title falls back to the sheet description, while an empty string is kept as
            // given. When any output cell got an asterisk, the table is wrapped in a section with
            // a footnote, and the title and anchor move to that section, so the caller receives a
            // ReportSection rather than a ReportTable.
            if (manuallyEditedValues)
            {
                ReportSection section = new ReportSection();
                section.AddChild(reportTable);
                ReportText reportText = new ReportText(string.Empty, Message.Format("* The output parameter values marked with an asterisk are manually edited or imported from a CSV file."));
                section.AddChild(reportText);
                section.SetName(reportTitle);
                BuildAndSetAnchorId(section, dxSheet.Entity, string.Empty);
                return section;
            }
            else
            {
                reportTable.SetName(reportTitle);
                // The anchor comes from the sheet's entity with no suffix. Links to the item, such
                // as the link to the first distribution appendix, target this id.
                BuildAndSetAnchorId(reportTable, dxSheet.Entity, string.Empty);
                return reportTable;
            }
        }

        
        /// <summary>
        /// Build the design point link in the report corresponding to a design set
        /// </summary>
        /// <param name="context"></param>
        /// <param name="parameterSetObserver">Holds the association between a design set and a design point report</param>
        /// <param name="dset">The design set</param>
        /// <param name="reportLinks">Array of String (File Names as in the file path without the directory used for link in the report)</param>
        protected void BuildDesignPointLink(IQueryContext context, ParameterSetDataBaseObserver parameterSetObserver, IDesignSet dset, List<ReportTableValue> reportLinks)
        {
            // Every call appends exactly one value to reportLinks, either a named hyperlink or an
            // empty cell, which keeps the Report column aligned with the header rows.
            DataReference designPointReportLink = parameterSetObserver.GetLink(dset);

            // Design Point is associated
            if (designPointReportLink != null)
            {
                string reportFilePath = _reportFilesHelper.ReportFilePath;
                // The design point report path is first resolved relative to this report's path
                // and then made absolute under the report directory. A link is made only when that
                // file already exists on disk, so a design point report written after this table
                // is shown as a blank cell.
                string relatedReportFilePath = ProjectReporting.Utilities.GetDesignPointReportFileRelativePath(designPointReportLink, reportFilePath);
                string absoluteReportFilePath = Path.Combine(_reportFilesHelper.ReportDirectoryPath, relatedReportFilePath);
                string absoluteReportFilePathNoWhiteSpaces = "file://" + absoluteReportFilePath;
                if (File.Exists(absoluteReportFilePath))
                {
                    DesignPointEntity designPoint = context.Project.TryBind<DesignPointEntity>(designPointReportLink);
                    string designPointName = designPoint.DisplayText;
                    ReportTableValue reportTableValue = new ReportTableValue(designPointName, string.Empty, string.Empty);
                    reportTableValue.SetHyperLink(absoluteReportFilePathNoWhiteSpaces);
                    reportLinks.Add(reportTableValue);
                }
                else
                {
                    ReportTableValue blankReportTableValue = new ReportTableValue("", string.Empty, string.Empty);
                    reportLinks.Add(blankReportTableValue);
                }
            }
            else
            {
                ReportTableValue blankReportTableValue = new ReportTableValue("", string.Empty, string.Empty);
                reportLinks.Add(blankReportTableValue);
            }
        }

        /// <summary>
        /// Build the report item for a chart
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dxChart"></param>
        /// <returns></returns>
        protected ReportItem BuildChartReportItem(IProtectedContext context, DataReference dxChart)
        {
            // No chart -> no node
            if (dxChart == null)
            {
                return null;
            }

            // A chart is reported only when the reference is non-null, binds as a chart object,
            // has a chart entity and is up to date. Every other case returns null, which callers
            // skip.
            BaseChartDataObject chartObj = context.Project.TryBind<BaseChartDataObject>(dxChart);

            if (chartObj != null && chartObj.Chart != null && chartObj.IsUpToDate)
            {
                // History charts are only reported when the criterion is defined
                HistoryChartDataObject historyChart = context.Project.TryBind<HistoryChartDataObject>(dxChart);
                // History charts have an extra rule. The criterion's parameter must be an
                // IParameterItf that is not disabled, and when that parameter is not an input, the
                // criterion must also be defined; otherwise the chart is left out.
                if (historyChart != null)
                {
                    OptimizationCriterionDataObject optimizationCriterion = context.Project.Bind<OptimizationCriterionDataObject>(historyChart.OptimizationCriterion);

                    IParameterItf criterionParameter = optimizationCriterion.Parameter as IParameterItf;
                    if (criterionParameter == null || criterionParameter.Disabled || (!UnmanagedParameterHelper.IsInput(criterionParameter) && !optimizationCriterion.IsDefined))
                    {
                        return null;
                    }
                }

                DataReference chartEntityResultsDataReference = chartObj.Chart;

                // Save chart as image
                string imageFilePath = _reportFilesHelper.GenerateImageFilePath("DX", "png");
                string imageFileName = Path.GetFileName(imageFilePath);

                string unitsDisplayString = GetUnitsDisplaySettingsQuery.InvokeAndWait(context);
                // valuesDisplayed is true only when the units display setting is exactly
                // "DisplayValuesInProjectUnits". It is passed to PrintChart together with the
                // fixed 580 by 480 size, the PNG format and the beige palette.
                bool valuesDisplayed = unitsDisplayString == "DisplayValuesInProjectUnits";

                PrintChart.InvokeAndWait(context, chartEntityResultsDataReference, imageFilePath, 580, 480, PrintChart.FileFormat.Png, valuesDisplayed, Palette.Beige);

                // The chart's label comes from the DataEntityAttribute on the chart object's
                // runtime type. A type without that attribute makes the method throw
                // InvalidOperationException, and by then the image file has already been written.
                object[] attributes = chartObj.GetType().GetCustomAttributes(typeof(DataEntityAttribute), false);
                if (attributes.Length == 0)
                {
                    throw new System.InvalidOperationException(SystemMessage.Format("DataEntityAttribute Expected"));
                }

                DataEntityAttribute attribute = (DataEntityAttribute)attributes[0];
                // The attribute's label is localized in the "Melviren.DesignXplorer.Commands"
                // context and then shown as "<label> Chart".
                string localizedName = Message.FormatWithContext("Melviren.DesignXplorer.Commands", attribute.Label);
                string chartTypeLabel = Message.Format("{0} Chart", localizedName);

                ReportItem chartReportItem;
                List<string> createChartReportText = chartObj.GetReportText(context);
                // A null or empty report text list gives a plain image titled with the chart
                // label. Otherwise the result is a section with that title, holding one text item
                // per string and then an untitled image of the same file.
                if (createChartReportText == null || createChartReportText.Count == 0)
                {
                    // Common Node for all charts
                    chartReportItem = new ReportImage(chartTypeLabel, imageFileName);
                }
                else
                {
                    // Node with a list of non null text messages and an image of same name
                    ReportSection section = new ReportSection(chartTypeLabel);

                    foreach (string text in createChartReportText)
                    {
                        ReportText reportText = new ReportText(string.Empty, text);
                        section.AddChild(reportText);
                    }

                    // Dummy Name not reported
                    ReportItem reportItem = new ReportImage(string.Empty, imageFileName);
                    section.AddChild(reportItem);

                    chartReportItem = section;
                }

                // The anchor comes from the chart reference with no suffix, so both the image form
                // and the section form can be linked the same way.
                BuildAndSetAnchorId(chartReportItem, dxChart, string.Empty);
                return chartReportItem;
            }
            return null;
        }

        /// <summary>
        /// Build model info report item
        /// </summary>
        /// <param name="context">Context for building the report</param>
        /// <param name="model">The model</param>
        /// <param name="method">The method</param>
        /// <param name="title">The title for the report item - if null, the title of the model will be used</param>
        /// <returns>The report item</returns>
        protected static ReportItem BuildModelStatusReportItem(IQueryContext context, ModelDataObject model, DataReference method, string title)
        {
            // The model's output properties with their current values. The same list is passed to
            // both lookups below, one for the model and one for the method.
            List<Pair<string, string>> propertyNameValues = model.GetOutputPropertiesCurrentValues(context);

            // A null result from the lookup means there is nothing to show, so null is returned
            // and no section is built.
            IEnumerable<Pair<string, string>> propertyNamesAndValues = Addin.GetUserReadablePropertiesNamesAndValues(context, model.GetDataReference(), propertyNameValues, true);
            if (propertyNamesAndValues == null)
            {
                return null;
            }
            ReportSection section = new ReportSection(title);
            ReportTable table = new ReportTable(string.Empty);

            table.AddColumn(0, "Property", new List<ReportTableValue>());
            table.AddColumn(1, "Value", new List<ReportTableValue>());
            List<string> propertiesAdded = new List<string>();
            int i = 0;
            // Rows start with the model's properties, followed by the method's properties whose
            // display name is not already in the table. Example: the model gives "A" and "B" and
            // the method gives "B" and "C"; the table ends up with rows A, B and C, and the
            // method's B is dropped.
            foreach (var nameValue in propertyNamesAndValues)
            {
                var row = new List<ReportTableValue>(2) { new ReportTableValue(nameValue.First, string.Empty, string.Empty),
                                                          new ReportTableValue(nameValue.Second, string.Empty, string.Empty) };
                propertiesAdded.Add(nameValue.First);
                table.AddRow(i++, row);
            }

            // method may be null if model is not solved.
            if (method != null)
            {
                IEnumerable<Pair<string, string>> methodPPropertiesNamesAnValues = Addin.GetUserReadablePropertiesNamesAndValues(context, method, propertyNameValues, true);
                if(methodPPropertiesNamesAnValues != null)
                {
                    foreach (var nameValue in methodPPropertiesNamesAnValues)
                    {
                        if (!propertiesAdded.Contains(nameValue.First))
                        {
                            var row = new List<ReportTableValue>(2) { new ReportTableValue(nameValue.First, string.Empty, string.Empty),
                                                          new ReportTableValue(nameValue.Second, string.Empty, string.Empty) };
                            propertiesAdded.Add(nameValue.First);
                            table.AddRow(i++, row);
                        }
                    }
                }
            }

            section.AddChild(table);

            // The "props" suffix gives an id such as "<container><name><qualifier>_props".
            // BuildModelPropertiesReportItem uses the same suffix for the same model reference.
            BuildAndSetAnchorId(section, model.GetDataReference(), "props");
            return section;
        }

        /// <summary>
        /// Build model properties report element
        /// </summary>
        /// <param name="context">Context for building the report</param>
        /// <param name="model">The model</param>
        /// <param name="method">The method</param>
        /// <param name="title">The title for the report item - if null, the title of the model will be used</param>
        /// <returns>The report item</returns>
        protected static ReportItem BuildModelPropertiesReportItem(IQueryContext context, ModelDataObject model, DataReference method, string title)
        {
            // Same two-column layout, name-based merge and "props" anchor as
            // BuildModelStatusReportItem, but it starts from the model's active properties instead
            // of its output properties.
            List<Pair<string, string>> propertyNameValues = model.GetActivePropertiesCurrentValues(context);

            IEnumerable<Pair<string, string>> propertyNamesAndValues = Addin.GetUserReadablePropertiesNamesAndValues(context, model.GetDataReference(), propertyNameValues, true);
            if (propertyNamesAndValues == null)
            {
                return null;
            }
            ReportSection section = new ReportSection(title);
            ReportTable table = new ReportTable(string.Empty);

            table.AddColumn(0, "Property", new List<ReportTableValue>());
            table.AddColumn(1, "Value", new List<ReportTableValue>());
            List<string> propertiesAdded = new List<string>();
            int i = 0;
            foreach (var nameValue in propertyNamesAndValues)
            {
                var row = new List<ReportTableValue>(2) { new ReportTableValue(nameValue.First, string.Empty, string.Empty),
                                                          new ReportTableValue(nameValue.Second, string.Empty, string.Empty) };
                propertiesAdded.Add(nameValue.First);
                table.AddRow(i++, row);
            }

            // method may be null if model is not solved.
            if (method != null)
            {
                IEnumerable<Pair<string, string>> methodPPropertiesNamesAnValues = Addin.GetUserReadablePropertiesNamesAndValues(context, method, propertyNameValues, true);
                if (methodPPropertiesNamesAnValues != null)
                {
                    foreach (var nameValue in methodPPropertiesNamesAnValues)
                    {
                        if (!propertiesAdded.Contains(nameValue.First))
                        {
                            var row = new List<ReportTableValue>(2) { new ReportTableValue(nameValue.First, string.Empty, string.Empty),
                                                          new ReportTableValue(nameValue.Second, string.Empty, string.Empty) };
                            propertiesAdded.Add(nameValue.First);
                            table.AddRow(i++, row);
                        }
                    }
                }
            }

            section.AddChild(table);

            BuildAndSetAnchorId(section, model.GetDataReference(), "props");
            return section;
        }

        /// <summary>
        /// Build the input parameters report item
        /// </summary>
        /// <param name="context">The quey context</param>
        /// <param name="model">The model</param>
        /// <returns>The report item</returns>
        protected ReportItem BuildParametersReportItem(IFullContext context, ModelDataObject model)
        {
            List<DataReference> inputDataReferences;
            // Inputs are read under a read lock on the command's Container. The first input's type
            // spec supplies the Nature and bound column labels, so the container must hold at
            // least one input; indexing an empty list would throw ArgumentOutOfRangeException.
            using (context.ContainerReadLock(Container))
            {
                inputDataReferences = Addin.GetInputsFromContainerNoLock(context, Container);
            }
            ReportSection section = new ReportSection();

            DataEntitySpec inputParameterSpec = inputDataReferences[0].GetTypeSpec(context);

            // These counters count enabled inputs, continuous ones, discrete ones and continuous
            // ones that use levels. They choose the introductory sentence below and do not change
            // the table.
            int nTotalContinuousInputParameters = 0;
            int nTotalInputParameters = 0;
            int nDiscreteInputParameters = 0;
            int nTotalPointButons = 0;

            ReportTable reportTable = new ReportTable(string.Empty);
            int rowIndex = 0;
            int columnIndex = 0;

            reportTable.AddColumn(columnIndex++, Message.Format("ID"), new ReportTableValue[] { });
            reportTable.AddColumn(columnIndex++, Message.Format("Name"), new ReportTableValue[] { });
            reportTable.AddColumn(columnIndex++, inputParameterSpec.GetMember("Nature").Label, new ReportTableValue[] { });
            reportTable.AddColumn(columnIndex++, inputParameterSpec.GetMember("LowerBound").Label, new ReportTableValue[] { });
            reportTable.AddColumn(columnIndex++, inputParameterSpec.GetMember("UpperBound").Label, new ReportTableValue[] { });
            reportTable.AddColumn(columnIndex++, Message.Format("Allowed Values"), new ReportTableValue[] { });

            // If Optimization
            OptimizationModelDataObject optimizationModel = model as OptimizationModelDataObject;

            // ID and Name cells are built for every bound input, but only enabled inputs become
            // rows. Disabled inputs appear in the separate table from
            // BuildDisabledParametersReportItem.
            foreach (DataReference inputDataRef in inputDataReferences)
            {
                InputParameterDataObject inputParameter = context.Project.TryBind<InputParameterDataObject>(inputDataRef);
                if (inputParameter != null)
                {
                    List<ReportTableValue> reportRow = new List<ReportTableValue>(columnIndex);
                    // ID
                    reportRow.Add(new ReportTableValue(inputParameter.IMID, string.Empty, string.Empty));
                    // Name
                    reportRow.Add(new ReportTableValue(inputParameter.ProjectDisplayText, string.Empty, string.Empty));
                    if (inputParameter.Enabled)
                    {
                        nTotalInputParameters++;

                        OptimizationCriterionDataObject ocDataObject = null;
                        // For optimization models, the input's criterion is looked up only to read
                        // its allowed-values setting. If the query throws ArgumentException, the
                        // input is treated as having no criterion, and its cell shows "Any".
                        if (optimizationModel != null)
                        {
                            DataReference ocDataRef = null;
                            try
                            {
                                ocDataRef = GetOptimizationCriterionQuery.InvokeAndWait(context, inputDataRef);
                            }
                            catch (ArgumentException)
                            {
                                ocDataRef = null;
                            }
                            if (ocDataRef != null)
                            {
                                ocDataObject = context.Project.TryBind<OptimizationCriterionDataObject>(ocDataRef);
                            }
                        }

                        DataEntitySpec refSpec = inputDataRef.GetTypeSpec(context);
                        // Nature (manually/Continuous/Discrete)
                        reportRow.Add(new ReportTableValue(refSpec.GetLabelOfOptionSpecValue("Nature", inputParameter.Nature.ToString()), string.Empty, string.Empty));

                        // Discrete inputs show "n/a" for both bounds and list their levels as the
                        // allowed values. Continuous inputs show both bounds with their units,
                        // then their levels when they use levels, else "Snap to Grid (interval)"
                        // when the criterion asks for it, else "Any".
                        if (inputParameter.IsDiscrete)
                        {
                            reportRow.Add(new ReportTableValue(Message.Format("n/a"), string.Empty, string.Empty));
                            reportRow.Add(new ReportTableValue(Message.Format("n/a"), string.Empty, string.Empty));
                            
                            reportRow.Add(new ReportTableValue(inputParameter.GetLevelsAsCompoundString(), string.Empty, string.Empty));
                            nDiscreteInputParameters++;
                        }
                        else
                        {
                            // Upper/Lower bounds only relevant for continuous parameters
                            Core.Units.Quantity lowerBound = new Core.Units.Quantity(inputParameter.LowerBound, inputParameter.Units);
                            reportRow.Add(new ReportTableValue(lowerBound.ToString(), string.Empty, string.Empty));
                            Core.Units.Quantity upperBound = new Core.Units.Quantity(inputParameter.UpperBound, inputParameter.Units);
                            reportRow.Add(new ReportTableValue(upperBound.ToString(), string.Empty, string.Empty));

                            nTotalContinuousInputParameters++;

                            // define allowed values/SnapToGridFields
                            if (inputParameter.IsContinuousUsingLevels)
                            {
                                reportRow.Add(new ReportTableValue(inputParameter.GetLevelsAsCompoundString(), string.Empty, string.Empty));
                                nTotalPointButons++;
                            }
                            else
                            {
                                if (ocDataObject != null && ocDataObject.AllowedValues == DesignXplorer.API.Optimization.enumAllowedContinuousValues.SnapToGrid)
                                {
                                    reportRow.Add(new ReportTableValue(Message.Format("Snap to Grid ({0})", ocDataObject.GridInterval), string.Empty, string.Empty));
                                }
                                else
                                {
                                    reportRow.Add(new ReportTableValue(Message.Format("Any"), string.Empty, string.Empty));
                                }
                            }
                        }
                        reportTable.AddRow(rowIndex++, reportRow);
                    }
                }
            }

            // Example: three enabled inputs that are all discrete give the allowed-values-only
            // sentence with 3. Any continuous input, or no enabled input at all, gives the
            // range-and-allowed-values sentence. The post-processing note is added only for
            // non-optimization models with at least one continuous input that uses levels.
            if (nDiscreteInputParameters > 0 && nTotalContinuousInputParameters == 0)
            {
                // Only discrete
                string sInputParameters = Message.Format("The explored design space is defined by the allowed values of the following {0} input parameters.", nTotalInputParameters);
                ReportText reportTextDesignSpace = new ReportText(string.Empty, sInputParameters);
                section.AddChild(reportTextDesignSpace);
            }
            else
            {
                string sInputParameters = Message.Format("The explored design space is defined by the range of variation and the allowed values of the following {0} input parameters.", nTotalInputParameters);
                if (nTotalPointButons > 0 && optimizationModel == null)
                {
                    sInputParameters = sInputParameters + " ";
                    sInputParameters = sInputParameters + Message.Format("Note that Allowed Values of continuous parameters are only used for post-processing.");
                }
                ReportText reportTextDesignSpace = new ReportText(string.Empty, sInputParameters);
                section.AddChild(reportTextDesignSpace);
            }

            section.AddChild(reportTable);

            // The disabled-inputs table, when there is one, follows the main table inside the same
            // section.
            ReportItem disabledParametersSection = BuildDisabledParametersReportItem(context, model);
            if (disabledParametersSection != null)
            {
                section.AddChild(disabledParametersSection);
            }

            // The anchor "params" is set before the relationship and custom property tables are
            // added, and it identifies the whole section.
            BuildAndSetAnchorId(section, model.GetDataReference(), "params");

            // Add all of the defined parameter relationships
            var parameterRelationshipDataRefs = GetParameterRelationshipsQuery.InvokeAndWait(context, model.GetDataReference(), true);
            // Relationships come from GetParameterRelationshipsQuery for the model. The
            // four-column table is built and added only when there is at least one relationship.
            if (parameterRelationshipDataRefs.Count > 0)
            {
                ReportTable parameterRelationshipsReportTable = new ReportTable("Parameter Relationships");
                int parameterRelationshipRowIndex = 0;

                int parameterRelationshipPropertyColumnIndex = 0;

                parameterRelationshipsReportTable.AddColumn(parameterRelationshipPropertyColumnIndex++, Message.Format("Name"), new ReportTableValue[] { });
                parameterRelationshipsReportTable.AddColumn(parameterRelationshipPropertyColumnIndex++, Message.Format("Left Expression"), new ReportTableValue[] { });
                parameterRelationshipsReportTable.AddColumn(parameterRelationshipPropertyColumnIndex++, Message.Format("Operator"), new ReportTableValue[] { });
                parameterRelationshipsReportTable.AddColumn(parameterRelationshipPropertyColumnIndex++, Message.Format("Right Expression"), new ReportTableValue[] { });

                DataReference optimizationMethodDataReference;
                using (context.ContainerReadLock(model.GetDataReference().Container))
                {
                    // The model's Method property is read under a read lock on the model's
                    // container. It is bound as an IOptimizationMethodFeature and used without a
                    // null check, and HasStartingPoint decides whether each relationship gets a
                    // second row.
                    optimizationMethodDataReference = (DataReference)context.Project.GetProperty(model.GetDataReference(), "Method");
                }
                IOptimizationMethodFeature optimizationMethod = context.Project.TryBind<IOptimizationMethodFeature>(optimizationMethodDataReference);
                bool hasStartingPoint = optimizationMethod.HasStartingPoint();

                foreach (DataReference parameterRelationshipDataRef in parameterRelationshipDataRefs)
                {
                    ParameterRelationshipDataObject parameterRelationship = context.Project.TryBind<ParameterRelationshipDataObject>(parameterRelationshipDataRef);
                    if (parameterRelationship != null)
                    {
                        List<ReportTableValue> parameterRelationshipRowValues = new List<ReportTableValue>(parameterRelationshipPropertyColumnIndex);
                        // Name
                        parameterRelationshipRowValues.Add(new ReportTableValue(parameterRelationship.DisplayText, string.Empty, string.Empty));
                        // Left Expression
                        parameterRelationshipRowValues.Add(new ReportTableValue(parameterRelationship.LeftExpression, string.Empty, string.Empty));
                        // The UpperBound type is shown as "<="; every other relationship type is
                        // shown as ">=".
                        var relationshipTypeValue = parameterRelationship.RelationshipType == DesignXplorer.API.Common.enumParameterRelationshipType.UpperBound ? "<=" : ">=";
                        parameterRelationshipRowValues.Add(new ReportTableValue(relationshipTypeValue, string.Empty, string.Empty));
                        // Right Expression
                        parameterRelationshipRowValues.Add(new ReportTableValue(parameterRelationship.RightExpression, string.Empty, string.Empty));

                        parameterRelationshipsReportTable.AddRow(parameterRelationshipRowIndex++, parameterRelationshipRowValues);

                        // With a starting point, each relationship gets a second row that leaves
                        // Name and Operator blank and shows the evaluated left and right
                        // expression values under their expressions.
                        if (hasStartingPoint)
                        {
                            parameterRelationshipRowValues = new List<ReportTableValue>(parameterRelationshipPropertyColumnIndex);
                            parameterRelationshipRowValues.Add(new ReportTableValue(string.Empty, string.Empty, string.Empty));
                            parameterRelationshipRowValues.Add(new ReportTableValue(parameterRelationship.LeftExpressionValue, string.Empty, string.Empty));
                            parameterRelationshipRowValues.Add(new ReportTableValue(string.Empty, string.Empty, string.Empty));
                            parameterRelationshipRowValues.Add(new ReportTableValue(parameterRelationship.RightExpressionValue, string.Empty, string.Empty));
                            parameterRelationshipsReportTable.AddRow(parameterRelationshipRowIndex++, parameterRelationshipRowValues);
                        }
                    }
                }

                section.AddChild(parameterRelationshipsReportTable);
            }

            // A second pass over all bound inputs, enabled or not, adds one custom properties
            // table for each input whose definition list is non-null and yields at least one
            // reportable row.
            foreach (DataReference inputDataRef in inputDataReferences)
            {
                InputParameterDataObject inputParameter = context.Project.TryBind<InputParameterDataObject>(inputDataRef);
                if (inputParameter != null)
                {
                    if (inputParameter.CustomDefinitionList != null)
                    {
                        var title = Message.Format("Custom Properties ({0})", inputParameter.DisplayText);
                        var customPropertiesTable = BuildCustomPropertiesReport(context, title, inputParameter.CustomDefinitionList);
                        if (customPropertiesTable != null)
                        {
                            section.AddChild(customPropertiesTable);
                        }
                    }
                }
            }

            return section;
        }

        /// <summary>
        /// Build the report table for a group of custom properties.
        /// Builds a table with two columns:
        ///  - name of the property
        ///  - user-entered value of the property
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <param name="customPropTitle">The location for the report.</param>
        /// <param name="customProperties">The component that contains the custom properties.</param>
        /// <returns>The report table if there is anything to report; otherwise returns null.</returns>
        protected static ReportTable BuildCustomPropertiesReport(IFullContext context, 
                    string customPropTitle, 
                    List<DataReference> customProperties)
        {
            // Verify that there are custom properties to report.
            if (customProperties == null)
            {
                // A null list gives null right away. An empty list, or one where nothing
                // qualifies, also ends with null through the row count check at the end.
                return null;
            }

            ReportTable cpTable = new ReportTable(customPropTitle);
            int rowIndex = 0;
            int columnIndex = 0;
            cpTable.AddColumn(columnIndex++, Message.Format("Property"), new ReportTableValue[] { });
            cpTable.AddColumn(columnIndex, Message.Format("Value"), new ReportTableValue[] { });

            foreach (var customProperty in customProperties)
            {
                // Each custom property object is bound and used without a null check. Its current
                // properties are read as one snapshot under a read lock on its own container.
                var dataModelParameter = context.Project.TryBind<CustomPropertiesBaseDataObject>(customProperty);
                var customPropDefinition = dataModelParameter.GetDataReference().GetTypeSpec(context);

                Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> parameterProperties;
                using (context.ContainerReadLock(dataModelParameter.GetDataReference().Container))
                {
                    parameterProperties = context.Project.GetProperties(dataModelParameter.GetDataReference());
                }
                foreach (var propertyName in dataModelParameter.GetApplicableMembersToDisplay(context))
                {
                    var parameterSpec = customPropDefinition.GetMember(propertyName);
                    // Internal members and null values are skipped. Option members hold a string
                    // array and show only its first element; all other members are shown through
                    // ToString.
                    if ((parameterSpec.Usage != SpecUsage.Internal) && (parameterProperties[propertyName] != null))
                    {
                        var optionSpec = parameterSpec as OptionSpec;
                        string value;
                        if (optionSpec == null)
                        {
                            value = parameterProperties[propertyName].ToString();
                        }
                        else
                        {
                            var customLabels = (string[])parameterProperties[propertyName];
                            value = customLabels[0];
                        }
                                              
                        var row = new List<ReportTableValue>(2) { new ReportTableValue(parameterSpec.Label, string.Empty, string.Empty),
                                                                  new ReportTableValue(value, string.Empty, string.Empty) };
                        cpTable.AddRow(rowIndex++, row);
                    }
                }
            }

            // rowIndex counts the rows actually added, so a table without rows is discarded and
            // callers skip the null.
            if (rowIndex > 0)
            {
                return cpTable;
            }
            return null;
        }

        /// <summary>
        /// Build the report section for uncertainty parameters
        /// </summary>
        /// <param name="context">The quey context</param>
        /// <param name="model">The model</param>
        /// <returns>The report item</returns>
        protected ReportItem BuildUncertaintyParametersReportItem(IFullContext context, ModelDataObject model)
        {
            List<DataReference> inputDataReferences;
            using (context.ContainerReadLock(Container))
            {
                // Same lock and same precondition as BuildParametersReportItem: the first input's
                // spec supplies the bound labels, so at least one input must exist.
                inputDataReferences = Addin.GetInputsFromContainerNoLock(context, Container);
            }
            ReportSection section = new ReportSection();

            DataEntitySpec inputParameterSpec = inputDataReferences[0].GetTypeSpec(context);

            ReportTable reportTableInputParameterBoundaries = new ReportTable(string.Empty);
            int columnIndex = 0;
            reportTableInputParameterBoundaries.AddColumn(columnIndex++, Message.Format("ID"), new ReportTableValue[] { });
            reportTableInputParameterBoundaries.AddColumn(columnIndex++, Message.Format("Name"), new ReportTableValue[] { });
            reportTableInputParameterBoundaries.AddColumn(columnIndex++, Message.Format("Distribution Type"), new ReportTableValue[] { });
            reportTableInputParameterBoundaries.AddColumn(columnIndex++, Message.Format("Units"), new ReportTableValue[] { });
            reportTableInputParameterBoundaries.AddColumn(columnIndex++, Message.Format("Attributes"), new ReportTableValue[] { });
            
            int rowIndex = 0;

            int nTotalContinuousInputParameters = 0;

            // Distribution charts of enabled inputs are collected here and built only after the
            // tables and links, so they come last in the section. firstDistributionAppendix keeps
            // the first non-null appendix for the link below.
            List<DataReference> charts = new List<DataReference>();
            ReportItem firstDistributionAppendix = null;
            foreach (DataReference inputDataRef in inputDataReferences)
            {
                InputParameterDataObject inputParameter = context.Project.TryBind<InputParameterDataObject>(inputDataRef);
                if (inputParameter != null)
                {
                    List<ReportTableValue> reportTableInputParameterBoundariesRow = new List<ReportTableValue>(columnIndex);

                    // ID
                    reportTableInputParameterBoundariesRow.Add(new ReportTableValue(inputParameter.IMID, string.Empty, string.Empty));
                    // Name
                    reportTableInputParameterBoundariesRow.Add(new ReportTableValue(inputParameter.ProjectDisplayText, string.Empty, string.Empty));

                    // Distribution type
                    if (inputParameter.Enabled)
                    {
                        nTotalContinuousInputParameters++;

                        // The chart reference is added even when it is null; BuildChartReportItem
                        // returns null for it, and the loop at the end then skips it.
                        charts.Add(inputParameter.DistributionChart);

                        DataEntitySpec refSpec = inputDataRef.GetTypeSpec(context);
                        reportTableInputParameterBoundariesRow.Add(new ReportTableValue(refSpec.GetLabelOfOptionSpecValue("DistributionType", inputParameter.DistributionType.ToString()), string.Empty, string.Empty));
                        // Units
                        reportTableInputParameterBoundariesRow.Add(new ReportTableValue(inputParameter.Units ?? string.Empty, string.Empty, string.Empty));
                        
                        string sLower = inputParameterSpec.GetMember("DistributionLowerBound").Label;
                        string sUpper = inputParameterSpec.GetMember("DistributionUpperBound").Label;
                        string sDistributionAttributes = string.Empty;

                        // The attribute text depends on the distribution type, with the bound
                        // labels taken from the first input's spec. A type with no case leaves the
                        // cell empty. Example: Uniform with lower 1 and upper 5 gives "<lower
                        // label>=1 and <upper label>=5.".
                        switch (inputParameter.DistributionType)
                        {
                            case DesignXplorer.API.Common.enumDistributionType.TruncatedNormal:
                            case DesignXplorer.API.Common.enumDistributionType.Beta:
                                sDistributionAttributes = Message.Format("{0}={1}, {2}={3}, {4}={5} and {6}={7}.", sLower, inputParameter.DistributionLowerBound, sUpper, inputParameter.DistributionUpperBound, inputParameter.GetAttribute1Label(), inputParameter.Attribute1, inputParameter.GetAttribute2Label(), inputParameter.Attribute2);
                                break;

                            case DesignXplorer.API.Common.enumDistributionType.Exponential:
                                sDistributionAttributes = Message.Format("{0}={1} and {2}={3}.", sLower, inputParameter.DistributionLowerBound , inputParameter.GetAttribute1Label(), inputParameter.Attribute1);
                                break;

                            case DesignXplorer.API.Common.enumDistributionType.Normal:
                            case DesignXplorer.API.Common.enumDistributionType.Lognormal:
                                sDistributionAttributes = Message.Format("{0}={1} and {2}={3}.", inputParameter.GetAttribute1Label(), inputParameter.Attribute1, inputParameter.GetAttribute2Label(), inputParameter.Attribute2);                                
                                break;

                            case DesignXplorer.API.Common.enumDistributionType.Triangular:
                                sDistributionAttributes = Message.Format("{0}={1}, {2}={3} and {4}={5}.", sLower, inputParameter.DistributionLowerBound, sUpper, inputParameter.DistributionUpperBound, inputParameter.GetAttribute1Label(), inputParameter.Attribute1, inputParameter.GetAttribute2Label(), inputParameter.Attribute2);
                                break;

                            case DesignXplorer.API.Common.enumDistributionType.Uniform:
                                sDistributionAttributes = Message.Format("{0}={1} and {2}={3}.", sLower, inputParameter.DistributionLowerBound, sUpper, inputParameter.DistributionUpperBound);
                                break;

                            case DesignXplorer.API.Common.enumDistributionType.Weibull:
                                sDistributionAttributes = Message.Format("{0}={1}, {2}={3} and {4}={5}", sLower, inputParameter.DistributionLowerBound, inputParameter.GetAttribute1Label(), inputParameter.Attribute1, inputParameter.GetAttribute2Label(), inputParameter.Attribute2);
                                break;
                        }

                        reportTableInputParameterBoundariesRow.Add(new ReportTableValue(sDistributionAttributes, string.Empty, string.Empty));

                        reportTableInputParameterBoundaries.AddRow(rowIndex++, reportTableInputParameterBoundariesRow);
                        
                        // Build independent appendix for the distribution only for enabled properties
                        IDXSheetInfo sheet = context.Project.TryBind<IDXSheetInfo>(inputDataRef);
                        string title = Message.Format("Distribution for parameter {0}", inputParameter.IMID);
                        ReportItem inputParameterDistribution = BuildParametricSheetReportItem(context, inputDataRef, sheet, title, false);
                        AddAppendix(inputParameterDistribution);

                        // Keeps the first non-null distribution appendix. A null from an earlier
                        // input does not block a later one from being chosen.
                        if (firstDistributionAppendix == null)
                        {
                            firstDistributionAppendix = inputParameterDistribution;
                        }
                    }                    
                }
            }

            // The count here is of enabled inputs, and when no input is enabled the sentence is
            // left out.
            if (nTotalContinuousInputParameters > 0)
            {
                ReportText reportTextDesignSpace = new ReportText(string.Empty, Message.Format("The explored design space is defined by the range of variation of the following {0} input parameters.", nTotalContinuousInputParameters));
                section.AddChild(reportTextDesignSpace);
            }

            // Table of inputs
            section.AddChild(reportTableInputParameterBoundaries);

            // Link to appendixes
            if (firstDistributionAppendix != null)
            {
                // The link target is the anchor that BuildParametricSheetReportItem set from the
                // sheet entity. AddAppendix has already added the system name to the title, but
                // that does not change the anchor.
                ReportLink reportLink = BuildLinkToItem(Message.Format("The distribution values for each input parameter are provided in the Appendices."), firstDistributionAppendix);
                section.AddChild(reportLink);
            }

            // Ignored Input Parameters
            ReportItem inputParameterIgnoredSection = BuildDisabledParametersReportItem(context, model);
            if (inputParameterIgnoredSection != null)
            {
                section.AddChild(inputParameterIgnoredSection);
            }

            foreach (var chart in charts)
            {
                // Each chart is built through BuildChartReportItem, so charts that are missing,
                // not bound or not up to date are left out without error.
                var chartReportItem = BuildChartReportItem(context, chart);
                if (chartReportItem != null)
                {
                    section.AddChild(chartReportItem);
                }
            }

            // The "uncertparams" suffix keeps this section's id separate from the "params" and
            // "disabled" ids built from the same model reference.
            BuildAndSetAnchorId(section, model.GetDataReference(), "uncertparams");

            return section;
        }

        /// <summary>
        /// Builds the requested report Item for all non active/disabled input parameters
        /// </summary>
        /// <param name="context"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        private ReportItem BuildDisabledParametersReportItem(IQueryContext context, ModelDataObject model)
        {
            // Collecting the disabled input parameters
            List<DataReference> inputDataReferences;
            using (context.ContainerReadLock(Container))
            {
                // The inputs are read again under a read lock on Container, and the first input's
                // spec supplies the ConstantValue label, so at least one input must exist here
                // too.
                inputDataReferences = Addin.GetInputsFromContainerNoLock(context, Container);
            }
            DataEntitySpec spec = inputDataReferences[0].GetTypeSpec(context);
            ReportTable reportTable = null;

            #region Defining table columns

            int rowIndex = 0;
            foreach (DataReference inputDataRef in inputDataReferences)
            {
                InputParameterDataObject inputParameter = context.Project.TryBind<InputParameterDataObject>(inputDataRef);
                if (inputParameter != null)
                {
                    // ID and Name cells are built for every bound input, but they are used only
                    // when the input is disabled; for enabled inputs they are discarded.
                    List<ReportTableValue> reportRowValues = new List<ReportTableValue>(5);
                    // ID
                    reportRowValues.Add(new ReportTableValue(inputParameter.IMID, string.Empty, string.Empty));
                    // Name
                    reportRowValues.Add(new ReportTableValue(inputParameter.ProjectDisplayText, string.Empty, string.Empty));

                    if (!inputParameter.Enabled)
                    {
                        // The table is created on the first disabled input. When every input is
                        // enabled it stays null, and the method returns null.
                        if (reportTable == null)
                        {
                            reportTable = new ReportTable(string.Empty);
                            reportTable.AddColumn(0, Message.Format("ID"), new ReportTableValue[] { });
                            reportTable.AddColumn(1, Message.Format("Name"), new ReportTableValue[] { });
                            reportTable.AddColumn(2, spec.GetMember("ConstantValue").Label, new ReportTableValue[] { });
                        }
                        // A double constant is shown as a Quantity with the input's units. Any
                        // other value is shown through ToString, so a null constant would throw
                        // here.
                        if (inputParameter.ConstantValue is double)
                        {
                            Core.Units.Quantity qvalue = new Core.Units.Quantity((double)inputParameter.ConstantValue, inputParameter.Units);                            
                            reportRowValues.Add(new ReportTableValue(qvalue.ToString(), string.Empty, string.Empty));
                        }
                        else
                        {
                            reportRowValues.Add(new ReportTableValue(inputParameter.ConstantValue.ToString(), string.Empty, string.Empty));
                        }
                        reportTable.AddRow(rowIndex++, reportRowValues);
                    }
                }
            }
            #endregion

            // The result is a heading text explaining that disabled inputs keep their initial
            // value, followed by the table, anchored with the "disabled" suffix.
            if (reportTable != null)
            {
                ReportSection _section = new ReportSection();
                ReportText _reportTextDisabledIP = new ReportText(Message.Format("Disabled Input Parameters"), Message.Format("The following input parameters have been disabled; they remain equal to their initial value."));
                _section.AddChild(_reportTextDisabledIP);
                _section.AddChild(reportTable);
                BuildAndSetAnchorId(_section, model.GetDataReference(), "disabled");
                return _section;
            }
            return null;
        }

        /// <summary>
        /// Builds a link to an Item
        /// </summary>
        /// <param name="linkText"></param>
        /// <param name="linkedItem"></param>
        /// <returns></returns>
        protected static ReportLink BuildLinkToItem(string linkText, ReportItem linkedItem)
        {
            // The target is "#" followed by the item's current anchor id. The item needs its id
            // set, for example through BuildAndSetAnchorId, before this call, because the id is
            // read now and not when the report is rendered.
            var originalItemLink = new ReportLink(linkText, "#" + linkedItem.GetAnchorId());
            return originalItemLink;
        }

        /// <summary>
        /// Copy the needed design point images to the right directory
        /// </summary>
        protected void InitDesignPointImages()
        {
            // Set
            CopyImage(_failedDesignPointIcon, _reportFilesHelper.AddinsImagesDirectoryPath, _reportFilesHelper.ReportImagesDirectoryPath);
            // Each of the three icons is copied into the report images directory, replacing any
            // copy left there by an earlier report.
            CopyImage(_outOfDateDesignPointIcon, _reportFilesHelper.AddinsImagesDirectoryPath, _reportFilesHelper.ReportImagesDirectoryPath);
            CopyImage(_approvedDesignPointIcon, _reportFilesHelper.AddinsImagesDirectoryPath, _reportFilesHelper.ReportImagesDirectoryPath);
        }

        /// <summary>
        /// Copy the needed rating images to the right directory
        /// </summary>
        protected void InitRatingsImages()
        {
            // Set
            for (int i = -3; i < 4; i++)
            {
                // The loop runs i from -3 to 3, which is seven files and exactly the range that
                // GetRatingImage maps. Execute does not call this method, so a subclass that shows
                // ratings must call it after the file helper exists.
                CopyImage(GetRatingImage(i), _reportFilesHelper.AddinsImagesDirectoryPath, _reportFilesHelper.ReportImagesDirectoryPath);
            }
        }

        private static void CopyImage(string strImage, string sourceDirectoryPath, string targetDirectoryPath)
        {
            // The source path is built from the directory and the image name. FileInfo.Name then
            // drops any folder part, so the copy always lands directly in the target directory. A
            // missing source file makes CopyTo throw.
            string path = Path.Combine(sourceDirectoryPath, strImage);
            FileInfo fileInfo = new FileInfo(path);
            string sFileName = fileInfo.Name;
            string sTargetPath = Path.Combine(targetDirectoryPath, sFileName);
            // Overwrite is enabled so repeated reports replace earlier copies. Clearing the
            // read-only flag keeps a later overwrite of this file from being refused.
            FileInfo targetFileInfo = fileInfo.CopyTo(sTargetPath, true);
            targetFileInfo.IsReadOnly = false;
        }

        /// <summary>
        /// GetRatingImage
        /// </summary>
        /// <param name="rating"></param>
        /// <returns></returns>
        protected static string GetRatingImage(int? rating)
        {
            // Null and any value outside -3 to 3 give an empty string. Example: 2 gives
            // "MorePositive.png", -3 gives "MostNegative.png", and 5 gives "".
            string sDesignRating = string.Empty;
            if (rating != null)
            {
                switch (rating)
                {
                    case 0:
                        sDesignRating = "Neutral.png";
                        break;
                    case 1:
                        sDesignRating = "Positive.png";
                        break;
                    case 2:
                        sDesignRating = "MorePositive.png";
                        break;
                    case 3:
                        sDesignRating = "MostPositive.png";
                        break;
                    case -1:
                        sDesignRating = "Negative.png";
                        break;
                    case -2:
                        sDesignRating = "MoreNegative.png";
                        break;
                    case -3:
                        sDesignRating = "MostNegative.png";
                        break;
                }
            }
            return sDesignRating;
        }

        /// <summary>
        /// Builds and sets anchor id (required for references from other parts of the report to an item)
        /// </summary>
        /// <param name="item">The report item</param>
        /// <param name="entity">The entity</param>
        /// <param name="optionalSuffix">Optional suffix to add to the id</param>
        /// <returns></returns>
        protected static string BuildAndSetAnchorId(ReportItem item, DataReference entity, string optionalSuffix)
        {
            // An anchor id that is already set is kept and returned, so repeated calls never
            // rename an item. Otherwise the container, name and qualifier are joined, spaces are
            // removed and "_" plus the suffix is added when the suffix is non-empty. Example: "DX
            // 1", "Sheet A", "" and "props" give "DX1SheetA_props".
            string anchorId = item.GetAnchorId();
            if (string.IsNullOrEmpty(anchorId))
            {
                anchorId = entity.DataIdentifier.Container + entity.DataIdentifier.Name + entity.DataIdentifier.NameQualifier;
                anchorId = anchorId.Replace(" ", string.Empty);
                if (!string.IsNullOrEmpty(optionalSuffix))
                {
                    anchorId = anchorId + "_" + optionalSuffix;
                }
                item.SetAnchorId(anchorId);
            }
            return anchorId;
        }

        /// <summary>
        /// Add the optimization log file
        /// </summary>
        protected void AddLogFileToAppendix(IFullContext context, ReportSection section, DataReference model, DataReference method)
        {
            // The log is added only when the file exists, a method is given, the content is
            // non-empty and the method binds as IMethodFeature. The whole file is read into one
            // preformatted text titled "<caption> Log File".
            string logFilePath = Addin.GetLogFileFullName(context, Container);
            if (File.Exists(logFilePath) && method!= null)
            {
                string logContent = File.ReadAllText(logFilePath);
                IMethodFeature methodFeature = context.Project.TryBind<IMethodFeature>(method);
                if (!string.IsNullOrEmpty(logContent) && methodFeature != null)
                {
                    ReportText logText = new ReportText(Message.Format("{0} Log File", methodFeature.Caption()), logContent);
                    logText.SetIsPreformatted(true);

                    // The anchor must be set before BuildLinkToItem reads it. The link goes into
                    // the caller's section, and the log itself goes into the appendix when that
                    // section exists.
                    AddAppendix(logText);

                    BuildAndSetAnchorId(logText, model, "logfile");
                    ReportLink originalItemLink = BuildLinkToItem(Message.Format("The Log File is provided in the Appendices."), logText);
                    section.AddChild(originalItemLink);
                }
            }
        }

        /// <summary>
        /// Adjust the title by the querying system
        /// </summary>
        private void AdjustAppendixTitle(ref ReportItem item)
        {
            // Example: an item named "Distribution for parameter P1" in system "Optimization1"
            // becomes "Distribution for parameter P1 (Optimization1 system)". The name is changed
            // on the item itself, so the new title also shows wherever else the item is used.
            string title = item.GetName() + Message.Format(" ({0} system)", _qualifiedSystemName);
            item.SetName(title);
        }
        #endregion

    }
}
