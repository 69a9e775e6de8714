/*
 * Registers the Design Exploration cell (component) templates and system templates in the add-in's
 * template repository, and recognises systems built from them. RegisterTemplates first adds each
 * component template, with its commands, required input categories and output categories. It then
 * adds system templates whose component groups refer to those templates by their exact name
 * strings. The chain works through categories: the DOE cell outputs ParametricContext and
 * DOEModel, the response surface cell requires them and outputs ResponseSurfaceModel, and the
 * optimization and six sigma cells require that. ErrorInterceptor brackets a region of work with
 * popup-suppress and popup-restore events.
 */
using System;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Queries;
using Melmedex.Utilities;
using DModel = Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary> DX Templates implementation </summary>
    internal static class DXTemplates
    {
        /// <summary>
        /// Runs once per add-in load against context.TemplateRepository, which every template here
        /// is added to. The order matters only in that a system template's component group names
        /// templates by string, so renaming a component template means editing each group that
        /// lists it. The two feature-gated regions at the end read the feature state only at this
        /// call, so toggling a feature later does not add or remove templates.
        /// </summary>
        internal static void RegisterTemplates(AddinLoadContext context)
        {
            #region Sub Templates
            // Gates both demo registrations below. They have to be switched together, because the
            // demo system's component group names "DXDemoDOECellTemplate", which is registered
            // only by the first gated block.
            bool enableDemoDOE = false;
            // The strings from here to SixSigmaAnalysis are the localized default system names and
            // toolbox texts for the system templates. RSOptimization is reused by the visible RSO
            // system, the hidden GDO system and the demo system.
            string RSOptimization = Message.Format("Response Surface Optimization");
            // Used as both the default name and the toolbox text of the "Correlation Matrix"
            // system.
            string Correlation = Message.Format("Parameters Correlation");
            // Used as both the default name and the toolbox text of the "Direct Optimization"
            // system.
            string DirectOptimization = Message.Format("Direct Optimization");
            // Names the "Response Surface" system. The cell label resSurText below carries the
            // same text but is a separate value, used only inside component groups.
            string ResponseSurface = Message.Format("Response Surface");
            // Names the "Six Sigma Analysis" system. The SSA cell labels are separate strings
            // further down.
            string SixSigmaAnalysis = Message.Format("Six Sigma Analysis");

            ////###################### 1.> Subsystem Templates ####################
            
            #region DOE Cell
            //DOE Templatates
            string doeText = Message.Format("Design of Experiments");
            // Cell labels for component groups. Each label is paired with the template name at the
            // same position in the second array of AddComponentGroup.
            string resSurText = Message.Format("Response Surface");
            // Shared by the optimization cell of the RSO and GDO systems and by the single cell of
            // the Direct Optimization system.
            string optText = Message.Format("Optimization");
            // Label for the only cell in the correlation matrix system.
            string corrCelltext = Message.Format("Parameters Correlation");
            // Label for the last cell of the six sigma system, after its DOE and response surface
            // cells.
            string sixSigmaText = Message.Format("Six Sigma Analysis");
            // The six sigma system uses these SSA-suffixed labels for its DOE and response surface
            // cells, so they read differently from the cells of the other systems.
            string ssDoe = Message.Format("Design of Experiments (SSA)");
            // Paired with "DXResponseSurfaceCellForSixSigmaTemplate" in the six sigma component
            // group.
            string ssRespSur = Message.Format("Response Surface (SSA)");
            
            //DataChannel 
            string rsDataTransferText = Message.Format("Response Surface Data");
            // Display text of every DesignPointsDataTransfer transfer component added below: DOE,
            // response surface, correlation and ROM builder DOE cells. The response surface cells
            // also add a second transfer component labelled rsDataTransferText.
            string dpDataTransferText = Message.Format("Design Points Data");


            // Converted once to a string and passed to SetValidationCodes on each component
            // template that calls it. The demo DOE template is registered without any validation
            // code.
            int validationCodeValue = 10128;
            // Uses the current culture's integer formatting, which for this positive value gives
            // plain digits.
            string validationCode = validationCodeValue.ToString();

            // Standard DOE cell. It has no required inputs, so it can be created from an empty
            // cell. It outputs ParametricContext and DOEModel, which the response surface and
            // ROM-less downstream cells require, plus a DesignPointsDataTransfer exposed as a
            // transfer component. The six sigma DOE template that follows is identical except for
            // its name and its creating and duplicate commands.
            ComponentTemplateRecord doeCellTemplate = context.TemplateRepository
                .AddComponentTemplate("DXDOECellTemplate")
                .SetComponentTypeAbbreviation("Design of Experiment")
                .SetComponentImageName("DXDOE")
                .SetValidationCodes(validationCode)
                .SetCreatingCommand(typeof(CreateDOECellCommand))
                .SetUpdateCommand(typeof(UpdateComponentSuspendableCommand))
                .SetDuplicateContainerCommand(typeof(DuplicateDOECellCommand))
                .SetComponentStatusQuery(typeof(GetCellStateQuery))
                .SetReportContentCreationCommand(typeof(Reporting.GenerateDesignOfExperimentsReportCommand))

                //Required Input
                .SetRequiredInputTypes() //No required input for create DOE cell from empty cell.
                .SetOutputTypes(DesignXplorerDataRepositoryCategory.ParametricContext.ToString(),
                                DesignXplorerDataRepositoryCategory.DOEModel.ToString(),
                                DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString())
                .SetIsShareable(true)

                //Output types
                .AddTransferComponent(DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString(),
                                      dpDataTransferText,
                                      new[] { DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString() })
                //RefreshCommand 
                .SetRefreshCommand(typeof(RefreshCellCommand))
                .SetCleanCommand(typeof(CleanCellCommand))
                .SetDeletingCommand(typeof(DeleteCellCommand));
                
             //Design of Experiment Cell Type template for Six Sigma Analysis
            //Same template and Output type as of DOE cell
            ComponentTemplateRecord doeCellTemplateForSixSigma = context.TemplateRepository
                .AddComponentTemplate("DXDOECellForSixSigmaTemplate")
                .SetComponentTypeAbbreviation("Design of Experiment")
                .SetComponentImageName("DXDOE")
                .SetValidationCodes(validationCode)
                .SetCreatingCommand(typeof(CreateDOECellForSixSigmaCommand))
                .SetUpdateCommand(typeof(UpdateComponentSuspendableCommand))
                .SetDuplicateContainerCommand(typeof(DuplicateDOECellForSixSigmaCommand))
                .SetComponentStatusQuery(typeof(GetCellStateQuery))
                .SetReportContentCreationCommand(typeof(Reporting.GenerateDesignOfExperimentsReportCommand))

                //Required Input
                .SetRequiredInputTypes() //No required input for create DOE cell from empty cell.
                .SetOutputTypes(DesignXplorerDataRepositoryCategory.ParametricContext.ToString(),
                                DesignXplorerDataRepositoryCategory.DOEModel.ToString(),
                                DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString())
                .SetIsShareable(true)

                //Output types
                .AddTransferComponent(DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString(),
                                      dpDataTransferText,
                                      new[] { DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString() })
                //RefreshCommand 
                .SetRefreshCommand(typeof(RefreshCellCommand))
                .SetCleanCommand(typeof(CleanCellCommand))
                .SetDeletingCommand(typeof(DeleteCellCommand));

            #endregion

            #region ResponseSufaceCell
            //Response Surface With Six Sigma
            ComponentTemplateRecord responseSurfaceCellTemplateForSixSigma = context.TemplateRepository
                .AddComponentTemplate("DXResponseSurfaceCellForSixSigmaTemplate")
                .SetComponentTypeAbbreviation("Response Surface")
                .SetComponentImageName("DXResponseChart")
                .SetValidationCodes(validationCode)
                .SetCreatingCommand(typeof(CreateCellCommand))
                .SetUpdateCommand(typeof(UpdateComponentSuspendableCommand))
                .SetDuplicateContainerCommand(typeof(DuplicateCellCommand))
                .SetComponentStatusQuery(typeof(GetCellStateQuery))
                .SetDataSourceListChangedCommand(typeof(CellSourcesChangedCommand))
                .SetReportContentCreationCommand(typeof(Reporting.GenerateResponseSurfaceReportCommand))

                //Required Input
                .SetRequiredInputTypes(DesignXplorerDataRepositoryCategory.ParametricContext.ToString(), DesignXplorerDataRepositoryCategory.DOEModel.ToString())

                //Output types
                .SetOutputTypes(DesignXplorerDataRepositoryCategory.ResponseSurfaceModel.ToString(),
                                DesignXplorerDataRepositoryCategory.ResponseSurfaceDataTransfer.ToString(),
                                DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString())
                .SetIsShareable(true)
                //ResponseSurface DataTransferObj
                .AddTransferComponent(DesignXplorerDataRepositoryCategory.ResponseSurfaceDataTransfer.ToString(),
                                      rsDataTransferText,
                                      new[] { DesignXplorerDataRepositoryCategory.ResponseSurfaceDataTransfer.ToString() })
                //DesignPoint DataTransferObj
                .AddTransferComponent(DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString(),
                                      dpDataTransferText,
                                      new[] { DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString() })
                //RefreshCommand 
                .SetRefreshCommand(typeof(RefreshCellCommand))
                .SetCleanCommand(typeof(CleanCellCommand))
                .SetDeletingCommand(typeof(DeleteCellCommand))
                .SetCanUseTransferDataQuery(typeof(DefaultCanUseTransferDataQuery));


            //Response Surface
            ComponentTemplateRecord responseSurfaceCellTemplate = context.TemplateRepository
                .AddComponentTemplate("DXResponseSurfaceCellTemplate")
                .SetComponentTypeAbbreviation("Response Surface")
                .SetComponentImageName("DXResponseChart")
                .SetValidationCodes(validationCode)
                .SetCreatingCommand(typeof(CreateCellCommand))
                .SetUpdateCommand(typeof(UpdateComponentSuspendableCommand))
                .SetDuplicateContainerCommand(typeof(DuplicateCellCommand))
                .SetComponentStatusQuery(typeof(GetCellStateQuery))
                .SetDataSourceListChangedCommand(typeof(CellSourcesChangedCommand))
                .SetReportContentCreationCommand(typeof(Reporting.GenerateResponseSurfaceReportCommand))

                //Required Input
                .SetRequiredInputTypes(DesignXplorerDataRepositoryCategory.ParametricContext.ToString(), DesignXplorerDataRepositoryCategory.DOEModel.ToString())

                //Output types
                .SetOutputTypes(DesignXplorerDataRepositoryCategory.ResponseSurfaceModel.ToString(),
                                DesignXplorerDataRepositoryCategory.ResponseSurfaceDataTransfer.ToString(),
                                DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString())
                .SetIsShareable(true)
                //ResponseSurface DataTransferObj
                .AddTransferComponent(DesignXplorerDataRepositoryCategory.ResponseSurfaceDataTransfer.ToString(),
                                      rsDataTransferText,
                                      new[] { DesignXplorerDataRepositoryCategory.ResponseSurfaceDataTransfer.ToString() })
                //DesignPoint DataTransferObj
                .AddTransferComponent(DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString(),
                                      dpDataTransferText,
                                      new[] { DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString() })
                //RefreshCommand 
                .SetRefreshCommand(typeof(RefreshCellCommand))
                .SetCleanCommand(typeof(CleanCellCommand))
                .SetDeletingCommand(typeof(DeleteCellCommand))
                .SetCanUseTransferDataQuery(typeof(DefaultCanUseTransferDataQuery));

            #endregion

            #region Optimization Cell
            //GDO
            ComponentTemplateRecord goalDCellTemplate = context.TemplateRepository
                .AddComponentTemplate("DXOptimizationCellTemplate_GDO")
                .SetComponentTypeAbbreviation("Optimization")
                .SetComponentImageName("GoalDrivenOptimization")
                .SetValidationCodes(validationCode)
                .SetCreatingCommand(typeof(CreateCellCommand))
                .SetUpdateCommand(typeof(UpdateCellCommand))
                .SetDuplicateContainerCommand(typeof(DuplicateCellCommand))
                .SetComponentStatusQuery(typeof(GetCellStateQuery))
                .SetDataSourceListChangedCommand(typeof(CellSourcesChangedCommand))
                .SetReportContentCreationCommand(typeof(Reporting.GenerateOptimizationReportCommand))

                //Required Input
                .SetRequiredInputTypes(DesignXplorerDataRepositoryCategory.ParametricContext.ToString(), DesignXplorerDataRepositoryCategory.ResponseSurfaceModel.ToString())

                //Output types
                .SetOutputTypes(DesignXplorerDataRepositoryCategory.OptimizationModel.ToString())
                .SetIsShareable(false)
                //RefreshCommand 
                .SetRefreshCommand(typeof(RefreshCellCommand))
                .SetCleanCommand(typeof(CleanCellCommand))
                .SetDeletingCommand(typeof(DeleteCellCommand))
                .SetCanUseTransferDataQuery(typeof(DefaultCanUseTransferDataQuery));
            #endregion

            //Demo DOE
            if (enableDemoDOE)
            {
                // Demo variant of the DOE cell. Unlike the standard one it sets no validation
                // code, uses CreateGDODemoCellCommand, and outputs only ParametricContext and
                // DOEModel. With no DesignPointsDataTransfer output or transfer component, only
                // cells that need those two categories can follow it.
                ComponentTemplateRecord demoDOECellTemplate = context.TemplateRepository
                .AddComponentTemplate("DXDemoDOECellTemplate")
                .SetComponentTypeAbbreviation("Design of Experiment")
                .SetComponentImageName("DXDOE")
                .SetCreatingCommand(typeof(CreateGDODemoCellCommand))
                .SetUpdateCommand(typeof(UpdateComponentSuspendableCommand))
                .SetDuplicateContainerCommand(typeof(DuplicateDOECellCommand))
                .SetComponentStatusQuery(typeof(GetCellStateQuery))
                .SetReportContentCreationCommand(typeof(Reporting.GenerateDesignOfExperimentsReportCommand))

                //Required Input
                .SetRequiredInputTypes() //No required input for create DOE cell from empty cell.
                .SetOutputTypes(DesignXplorerDataRepositoryCategory.ParametricContext.ToString(), DesignXplorerDataRepositoryCategory.DOEModel.ToString())
                .SetIsShareable(true)
                //RefreshCommand 
                .SetRefreshCommand(typeof(RefreshCellCommand))
                .SetCleanCommand(typeof(CleanCellCommand))
                .SetDeletingCommand(typeof(DeleteCellCommand));
            }

            #region Correlation

            // Correlation cell. Its required inputs are given as two groups rather than a flat
            // list. The first holds a single RequiredInput for ResponseSurfaceDataTransfer with
            // count 1, the second is empty. It outputs CorrelationModel and
            // DesignPointsDataTransfer.
            ComponentTemplateRecord parameterCorrelationTemplate = context.TemplateRepository
                .AddComponentTemplate("DXCorrelationCellTemplate")
                .SetComponentTypeAbbreviation("Correlation")
                .SetComponentImageName("DXCorrelationChart")
                .SetValidationCodes(validationCode)
                .SetCreatingCommand(typeof(CreateCorrelationCellCommand))
                .SetUpdateCommand(typeof(UpdateComponentSuspendableCommand))
                .SetDuplicateContainerCommand(typeof(DuplicateCellCommand))
                .SetComponentStatusQuery(typeof(GetCellStateQuery))
                .SetDataSourceListChangedCommand(typeof(CellSourcesChangedCommand))
                .SetReportContentCreationCommand(typeof(Reporting.GenerateCorrelationReportCommand))

                //Required Input
                .SetRequiredInputTypes(new[]
                                             {
                                                 new[] { new RequiredInput(DesignXplorerDataRepositoryCategory.ResponseSurfaceDataTransfer.ToString(), 1) },
                                                 new RequiredInput[0]
                                             })
                //Output types
                .SetOutputTypes(DesignXplorerDataRepositoryCategory.CorrelationModel.ToString(),
                                DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString());

            // The chain resumes on the saved record rather than continuing the builder expression.
            // AddTransferComponent exposes the design points output, and the rest of the settings
            // are applied to what that call returns. The cell is not shareable and uses its own
            // CorrelationCanUseTransferDataQuery in place of the default query used by the
            // response surface and GDO cells.
            parameterCorrelationTemplate.AddTransferComponent(DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString(), dpDataTransferText,
                new[] { DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString() }).SetIsShareable(false)
                //RefreshCommand 
                .SetRefreshCommand(typeof(RefreshCellCommand))
                .SetCleanCommand(typeof(CleanCellCommand))
                .SetDeletingCommand(typeof(DeleteCellCommand))
                .SetCanUseTransferDataQuery(typeof(CorrelationCanUseTransferDataQuery));


            #endregion

            #region DirectOptimization

            // Direct optimization cell. It takes a DesignPointsDataTransfer input (count -1, first
            // group, beside an empty second group) instead of a response surface model. That lets
            // it chain from any cell exposing design points, such as DOE, response surface or
            // correlation cells. It uses UpdateCellCommand rather than the suspendable update
            // command, sets no data-source-changed command, and queries transfer data through
            // DirectOptimCanUseTransferDataQuery.
            ComponentTemplateRecord directOptimizationCellTemplate = context.TemplateRepository
                .AddComponentTemplate("DXDirectOptimizationCellTemplate")
                .SetComponentTypeAbbreviation("Optimization")
                .SetComponentImageName("GoalDrivenOptimization")
                .SetValidationCodes(validationCode)
                .SetCreatingCommand(typeof(CreateDirectOptimizationCellCommand))
                .SetUpdateCommand(typeof(UpdateCellCommand))
                .SetDuplicateContainerCommand(typeof(DuplicateDirectOptimizationCellCommand))
                .SetComponentStatusQuery(typeof(GetCellStateQuery))
                .SetReportContentCreationCommand(typeof(Reporting.GenerateOptimizationReportCommand))
                //Required Input
                .SetRequiredInputTypes(new[]
                                             {
                                                 new[] { new RequiredInput(DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString(), -1) },
                                                 new RequiredInput[0]
                                             })
                //Output types
                .SetOutputTypes(DesignXplorerDataRepositoryCategory.OptimizationModel.ToString())
                .SetIsShareable(false)
                //RefreshCommand 
                .SetRefreshCommand(typeof(RefreshCellCommand))
                .SetCleanCommand(typeof(CleanCellCommand))
                .SetDeletingCommand(typeof(DeleteCellCommand))
                .SetCanUseTransferDataQuery(typeof(DirectOptimCanUseTransferDataQuery));

            #endregion

            #region Six Sigma Templates

            #region Six Sigma Analysis (DX SixSigma Subsystem)

            // Six sigma cell. Like the GDO optimization cell, it requires ParametricContext and
            // ResponseSurfaceModel, so in the SSA system it sits after the six sigma response
            // surface cell. It outputs only SixSigmaModel, has no transfer component and is not
            // shareable.
            ComponentTemplateRecord sixSigmaCellTemplate = context.TemplateRepository
                 .AddComponentTemplate("DXSixSigmaCellTemplate")
                 .SetComponentTypeAbbreviation("Six Sigma Analysis")
                 .SetComponentImageName("DXSixSigma")
                 .SetValidationCodes(validationCode)
                 .SetCreatingCommand(typeof(CreateCellCommand))
                 .SetUpdateCommand(typeof(UpdateCellCommand))
                 .SetDuplicateContainerCommand(typeof(DuplicateCellCommand))
                 .SetComponentStatusQuery(typeof(GetCellStateQuery))
                 .SetDataSourceListChangedCommand(typeof(CellSourcesChangedCommand))
                 .SetReportContentCreationCommand(typeof(Reporting.GenerateSixSigmaReportCommand))

                 //Required Input
                 .SetRequiredInputTypes(DesignXplorerDataRepositoryCategory.ParametricContext.ToString(), DesignXplorerDataRepositoryCategory.ResponseSurfaceModel.ToString())

                 //Output types
                 .SetOutputTypes(DesignXplorerDataRepositoryCategory.SixSigmaModel.ToString())
                 .SetIsShareable(false)
                 //RefreshCommand 
                 .SetRefreshCommand(typeof(RefreshCellCommand))
                 .SetCleanCommand(typeof(CleanCellCommand))
                 .SetDeletingCommand(typeof(DeleteCellCommand))
                 .SetCanUseTransferDataQuery(typeof(DefaultCanUseTransferDataQuery));

            #endregion
                    
            #endregion
            
            ////###################### 2.> System Templates ####################

            //DX_Subsystem
            SystemTemplateRecord rsoSystemTemplate = context.TemplateRepository
                .AddSystemTemplate("Response Surface Optimization")
                .SetDefaultSystemName(RSOptimization)
                .SetToolboxDisplayText(RSOptimization)
                .SetImage("ResponseSurfaceOptimization")
                .AddComponentGroup(new[] { doeText, resSurText, optText }, new[] { "DXDOECellTemplate", "DXResponseSurfaceCellTemplate", "DXOptimizationCellTemplate_GDO" })
                .SetToolboxGroup("Design Exploration")
                .SetIsParametric(true)
                .SetSystemTypeAbbreviation("RSO")
                .SetSystemHelpId("wb2sb_dxgdo")
                .SetToolTipText(Message.Format("Create multi-objective optimization based on a response surface"));

            // Built with the same three-cell group and display name as the RSO system but with
            // abbreviation "GDO" and no tooltip. IsDXSystem still treats "GDO" systems as DX
            // systems.
            SystemTemplateRecord gdoSystemTemplate = context.TemplateRepository
                .AddSystemTemplate("Goal-Driven Optimization")
                .SetDefaultSystemName(RSOptimization)
                .SetToolboxDisplayText(RSOptimization)
                .SetImage("GoalDrivenOptimization")
                .AddComponentGroup(new[] { doeText, resSurText, optText }, new[] { "DXDOECellTemplate", "DXResponseSurfaceCellTemplate", "DXOptimizationCellTemplate_GDO" })
                .SetToolboxGroup("Design Exploration")
                .SetIsParametric(true)
                .SetSystemTypeAbbreviation("GDO")
                .SetSystemHelpId("wb2sb_dxgdo");
            // Set after the builder chain because Visible is a property on the returned record,
            // not a builder call. The template stays registered, and only its visibility flag is
            // turned off.
            gdoSystemTemplate.Visible = false;

            // The second half of the demo switch. This system's first cell is
            // "DXDemoDOECellTemplate", which exists only if the demo block above ran.
            if (enableDemoDOE)
            {
                // The " -Demo" suffix is appended to the already localized name. The abbreviation
                // "GDO -Demo" is not among those IsDXSystem matches, so systems built from this
                // template return false there.
                context.TemplateRepository
                .AddSystemTemplate("Goal-Driven Optimization -Demo")
                .SetDefaultSystemName(RSOptimization + " -Demo")
                .SetToolboxDisplayText(RSOptimization + " -Demo")
                .SetImage("GoalDrivenOptimization")
                .AddComponentGroup(new[] { doeText, resSurText, optText }, new[] { "DXDemoDOECellTemplate", "DXResponseSurfaceCellTemplate", "DXOptimizationCellTemplate_GDO" })
                .SetToolboxGroup("Design Exploration")
                .SetIsParametric(true)
                .SetSystemHelpId("wb2sb_dxgdo")
                .SetSystemTypeAbbreviation("GDO -Demo"); //Demo Template
            }


            // Single-cell system built on "DXCorrelationCellTemplate". Its abbreviation "CMT" is
            // one of those IsDXSystem recognises.
            SystemTemplateRecord parameterCorrelationSystemTemplate = context.TemplateRepository
                .AddSystemTemplate("Correlation Matrix")
                .SetDefaultSystemName(Correlation)
                .SetToolboxDisplayText(Correlation)
                .SetImage("DXCorrelationChart")
                .AddComponentGroup(new[] { corrCelltext }, new[] { "DXCorrelationCellTemplate" })
                .SetToolboxGroup("Design Exploration")
                .SetIsParametric(true)
                .SetSystemTypeAbbreviation("CMT")
                .SetSystemHelpId("wb2sb_dxpc")
                .SetToolTipText(Message.Format("Create correlation matrix to identify major design parameters"));

            // Single-cell system using the direct optimization template. It shares the image and
            // help id of the RSO and GDO systems but has its own "DOP" abbreviation.
            context.TemplateRepository
                .AddSystemTemplate("Direct Optimization")
                .SetDefaultSystemName(DirectOptimization)
                .SetToolboxDisplayText(DirectOptimization)
                .SetImage("GoalDrivenOptimization")
                .AddComponentGroup(new[] { optText }, new[] { "DXDirectOptimizationCellTemplate" })
                .SetToolboxGroup("Design Exploration")
                .SetIsParametric(true)
                .SetSystemTypeAbbreviation("DOP")
                .SetSystemHelpId("wb2sb_dxgdo")
                .SetToolTipText(Message.Format("Create multi-objective optimization based on direct solutions"));

            // Reuses the same DOE and response surface component templates as the RSO system,
            // without the optimization cell.
            context.TemplateRepository
                .AddSystemTemplate("Response Surface")
                .SetDefaultSystemName(ResponseSurface)
                .SetToolboxDisplayText(ResponseSurface)
                .SetImage("DXResponseChart")
                .AddComponentGroup(new[] { doeText, resSurText }, new[] { "DXDOECellTemplate", "DXResponseSurfaceCellTemplate" })
                .SetToolboxGroup("Design Exploration")
                .SetIsParametric(true)
                .SetSystemTypeAbbreviation("RSR")
                .SetSystemHelpId("wb2sb_dxrs")
                .SetToolTipText(Message.Format("Build a continuous function of output vs. input parameters"));

            // Uses the six sigma variants of the DOE and response surface templates, then the six
            // sigma cell. Its group labels come from ssDoe, ssRespSur and sixSigmaText.
            context.TemplateRepository
                 .AddSystemTemplate("Six Sigma Analysis")
                 .SetDefaultSystemName(SixSigmaAnalysis)
                 .SetToolboxDisplayText(SixSigmaAnalysis)
                 .SetImage("DXSixSigma")
                 .AddComponentGroup(new[] { ssDoe, ssRespSur, sixSigmaText }, new[] { "DXDOECellForSixSigmaTemplate", "DXResponseSurfaceCellForSixSigmaTemplate", "DXSixSigmaCellTemplate" })
                 .SetToolboxGroup("Design Exploration")
                 .SetIsParametric(true)
                 .SetSystemTypeAbbreviation("SSA")
                 .SetSystemHelpId("wb2sb_dxssa")
                 .SetToolTipText(Message.Format("Run statistical analysis to quantify reliability/quality of design"));


            #region RED Order Model
            // The ROM component and system templates are added only when this feature is enabled
            // at load. When it is off, the "DXROMComponentTemplate" name is never registered and
            // neither is the system that refers to it.
            if (Features.Current.GetFeatureState("DesignXplorer.ExportRomDatabase").IsEnabled)
            {
                // Used as the default system name, and with " (Beta)" appended as the toolbox
                // text.
                var rosm = Message.Format("Reduced Order Model");
                // Serves both as the component's display name and as its label in the system's
                // component group.
                var rombAnalysisText = Message.Format("Analysis");
                // ROM analysis component. It has no required inputs and outputs
                // RomProcess.RomDataCategory.ROModel rather than a DesignXplorer category. It uses
                // its own create, update, status, reset and delete commands plus a property data
                // query, and sets no duplicate, refresh, clean or report commands.
                ComponentTemplateRecord romComponentTemplate = context.TemplateRepository
                        .AddComponentTemplate("DXROMComponentTemplate")
                        .SetComponentTypeAbbreviation("Analysis")
                        .SetDisplayName(rombAnalysisText)
                        .SetComponentImageName("DXResponseChart")
                        .SetValidationCodes(validationCode)
                        .SetCreatingCommand(typeof(CreateROMComponentCommand))
                        .SetUpdateCommand(typeof(UpdateROMComponentCommand))
                        .SetComponentStatusQuery(typeof(GetROMComponentStatusQuery))

                        //Required Input
                        .SetRequiredInputTypes() //No required inputs.
                        .SetOutputTypes(RomProcess.RomDataCategory.ROModel.ToString())
                        .SetIsShareable(false)

                        .SetResetCommand(typeof(ResetROMComponentCommand))
                        .SetDeletingCommand(typeof(DeleteROMComponentCommand))
                        .SetComponentPropertyDataQuery(typeof(GetPropertyDataCellQuery));

                // Placed under "Component Systems" in both toolbox group and category, not
                // parametric, and flagged beta. Its abbreviation "ROMS" is not in the IsDXSystem
                // list, so such systems return false there.
                SystemTemplateRecord romSystemTemplate = context.TemplateRepository
                .AddSystemTemplate("Reduced Order Model")
                .SetDefaultSystemName(rosm)
                .SetToolboxDisplayText(rosm + " (Beta)")
                .SetImage("DXResponseChart")
                .AddComponentGroup(
                                    new[] { rombAnalysisText },
                                    new[] { "DXROMComponentTemplate" }
                                  )
                .SetToolboxGroup("Component Systems")
                .SetCategory("Component Systems")
                .SetIsParametric(false)
                .SetSystemTypeAbbreviation("ROMS")
                .SetSystemHelpId("wb2sb_dxrs")
                .SetToolTipText(Message.Format("Use Reduced Order Model database"))
                .SetIsBeta(true);
            }

            #endregion

            #region ROM Builder

            // ROM builder templates are registered only when this feature is enabled at load. The
            // DOE cell, the builder cell and the system that links them are added together.
            if (Features.Current.GetFeatureState("DesignXplorer.RomBuilder").IsEnabled)
            {
                // Label for the first cell of the ROM builder system, distinct from the plain DOE
                // label used elsewhere.
                var designExplorationText = Message.Format("Design of Experiments (RB)");
                // Cell label for the builder cell in the component group.
                var ROMBuilderText = Message.Format("ROM Builder");
                // Same text as ROMBuilderText, but used for the system's default name and toolbox
                // text.
                var systemROMBuilderText = Message.Format("ROM Builder");

                //Creating ROM Builder 
                ComponentTemplateRecord doeCellForRomBuilderTemplate = context.TemplateRepository
                .AddComponentTemplate("DXDOECellForRomBuilderTemplate")
                .SetComponentTypeAbbreviation("Design of Experiment")
                .SetComponentImageName("DXDOE")
                .SetValidationCodes(validationCode)
                .SetCreatingCommand(typeof(CreateDOECellForRomBuilderCommand))
                .SetUpdateCommand(typeof(UpdateComponentSuspendableCommand))
                .SetDuplicateContainerCommand(typeof(DuplicateDOECellForRomBuilderCommand))
                .SetComponentStatusQuery(typeof(GetCellStateQuery))
                .SetReportContentCreationCommand(typeof(Reporting.GenerateDesignOfExperimentsReportCommand))

                //Required Input
                .SetRequiredInputTypes() //No required input for create DOE cell from empty cell.
                .SetOutputTypes(DesignXplorerDataRepositoryCategory.SelectableFieldContext.ToString(),
                                DesignXplorerDataRepositoryCategory.ParametricContext.ToString(),
                                DesignXplorerDataRepositoryCategory.DOEModel.ToString(),
                                DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString())
                .SetIsShareable(true)

                //Output types
                .AddTransferComponent(DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString(),
                                      dpDataTransferText,
                                      new[] { DesignXplorerDataRepositoryCategory.DesignPointsDataTransfer.ToString() })
                //RefreshCommand 
                .SetRefreshCommand(typeof(RefreshCellCommand))
                .SetCleanCommand(typeof(CleanDOECellForRomBuilderCommand))
                .SetDeletingCommand(typeof(DeleteCellCommand));

                // Requires SelectableFieldContext, ParametricContext and DOEModel. Only the ROM
                // builder DOE cell above outputs SelectableFieldContext, so the standard DOE cell
                // does not satisfy this cell's inputs. It outputs the RomBuilder category, is not
                // shareable, and uses its own clean and delete commands.
                ComponentTemplateRecord romBuilderCellTemplate = context.TemplateRepository
                    .AddComponentTemplate("DXRomBuilderCellTemplate")
                    .SetComponentTypeAbbreviation("Rom Builder")
                    .SetComponentImageName("DXResponseChart")
                    .SetValidationCodes(validationCode)
                    .SetCreatingCommand(typeof(CreateCellCommand))
                    .SetUpdateCommand(typeof(UpdateComponentSuspendableCommand))
                    .SetDuplicateContainerCommand(typeof(DuplicateCellCommand))
                    .SetComponentStatusQuery(typeof(GetCellStateQuery))
                    .SetDataSourceListChangedCommand(typeof(CellSourcesChangedCommand))
                    .SetReportContentCreationCommand(typeof(Reporting.GenerateRomBuilderReportCommand))

                    //Required Input
                    .SetRequiredInputTypes(DesignXplorerDataRepositoryCategory.SelectableFieldContext.ToString(),
                    DesignXplorerDataRepositoryCategory.ParametricContext.ToString(),
                    DesignXplorerDataRepositoryCategory.DOEModel.ToString())

                    //Output types
                    .SetOutputTypes(DesignXplorerDataRepositoryCategory.RomBuilder.ToString())
                    .SetIsShareable(false)
                    //RefreshCommand 
                    .SetRefreshCommand(typeof(RefreshCellCommand))
                    .SetCleanCommand(typeof(CleanRomBuilderCellCommand))
                    .SetDeletingCommand(typeof(DeleteRomBuilderCellCommand));

                //Creating ROM Builder System Template
                context.TemplateRepository.AddSystemTemplate("Rom Builder")
                .SetDefaultSystemName(systemROMBuilderText)
                .SetToolboxDisplayText(systemROMBuilderText)
                .SetImage("solution")
                .AddComponentGroup(new[] { designExplorationText, ROMBuilderText }, new[] { "DXDOECellForRomBuilderTemplate", "DXRomBuilderCellTemplate" })
                .SetToolboxGroup("Design Exploration")
                .SetIsParametric(true)
                .SetSystemTypeAbbreviation("RBU")
                .SetSystemHelpId("wb2sb_dxrs")
                .SetToolTipText(Message.Format("Build reduced order model of solver's solution defined on space-parameter domain"));
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Decides whether a data reference is a system made from one of the DX system templates,
        /// by matching its BaseName against a fixed list of type abbreviations.
        /// </summary>
        internal static bool IsDXSystem(DModel.DataReference system)
        {
            // A null reference or any reference whose Type is not exactly "System" (ordinal,
            // case-sensitive comparison) is rejected before BaseName is read.
            if (system == null ||
                system.Type != "System")
            {
                // Covers null and non-system references alike, so callers can pass any reference
                // without checking first.
                return false;
            }

            // BaseName is what is compared with the type abbreviations set on the system templates
            // above. A system with BaseName "RSR" returns true, one with "ROMS" returns false.
            var systemTypeAbbreviation = system.BaseName;
            // The list holds RSO, GDO, CMT, DOP, RSR, SSA and RBU. Adding a system template with a
            // new abbreviation needs a matching entry here for it to count.
            if (systemTypeAbbreviation == "RSO" || systemTypeAbbreviation == "GDO" ||
                systemTypeAbbreviation == "CMT" || systemTypeAbbreviation == "DOP" ||
                systemTypeAbbreviation == "RSR" || systemTypeAbbreviation == "SSA" ||
                systemTypeAbbreviation == "RBU")
            {
                // Reached only for a system reference whose BaseName exactly equals one of the
                // seven listed strings.
                return true;
            }

            // Any other abbreviation, including "ROMS" and "GDO -Demo", falls through to here.
            return false;
        }
    }

    /// <summary> Wrap and Suppress error </summary>
    internal class ErrorInterceptor : IDisposable
    {
        /// <summary>
        /// The publisher for both the suppress event in the constructor and the restore event in
        /// Dispose. It is fixed at construction so both events go to the same publisher.
        /// </summary>
        private readonly IEventPublisher _eventManager;
        /// <summary>
        /// Suppression starts as soon as the object is built, so the intended use is a using block
        /// whose end restores popups through Dispose. A null publisher makes this constructor throw
        /// a NullReferenceException at the first publish.
        /// </summary>
        public ErrorInterceptor(IEventPublisher eventManager)
        {
            // Stored before SuppressErrorPopup runs, since that method reads the field.
            _eventManager = eventManager;
            // If this publish throws, the constructor fails, no instance is returned, and Dispose
            // is never called.
            SuppressErrorPopup(true);
        }

        /// <summary>
        /// Publishes one StandardEvent whose name selects suppress or restore. The other two
        /// values, "MessageControl" and "ErrorInterceptor", are the same in both cases.
        /// </summary>
        private void SuppressErrorPopup(bool suppress)
        {
            // true gives "SuppressPopupMessages", false gives "RestorePopupMessages".
            var eventname = suppress ? "SuppressPopupMessages" : "RestorePopupMessages";
            var e = new StandardEvent(eventname, "MessageControl", "ErrorInterceptor");
            // PublishAndWait is used rather than a plain publish, so the caller does not go on
            // until the event has been handled. That keeps the work inside the using block from
            // starting before suppression is in place.
            _eventManager.PublishAndWait(e);
        }

        /// <summary>
        /// Each call publishes the restore event again. Nothing records whether it already ran, so
        /// disposing twice sends two restore events.
        /// </summary>
        public void Dispose()
        {
            // Sends the restore event that ends the suppression begun in the constructor.
            SuppressErrorPopup(false);
        }
    }
}
