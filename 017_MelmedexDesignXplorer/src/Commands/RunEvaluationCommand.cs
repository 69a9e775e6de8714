/*
 * Validates an Evaluation entity, wires the entity's input data into its adapted evaluator object
 * according to the return type and evaluation type, has the bound model evaluate it, and returns
 * the entity's resulting OutputData reference. Execute runs in a fixed order: check references,
 * prepare inputs (possibly reusing or creating a per-evaluation parametric table), mark an output
 * parametric table out of date, evaluate, copy design-point results back, then signal property
 * changes under container write locks. The private static helpers each bind one project object by
 * reference and move settings, tables or design sets between it and the adapted object. Any
 * failure is traced and rethrown as a CommandFailedException naming the evaluation and return
 * types last read.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Melviren.ComponentSystem;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.DesignXplorer.Commands
{
    [ Melmedex.Core.Commands.Command( "RunEvaluation" , Namespace = "Parameters" , Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Usable ) ]
    public partial class RunEvaluationCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Evaluation)
        {
            // Forwards the context and Evaluation reference unchanged to RunEvaluationInvoker and
            // returns whatever reference it yields.
            return RunEvaluationInvoker.InvokeAndWait(context, Evaluation);
        }

        /// <summary>
        /// Evaluation entity that completely defines what evaluation to perform
        /// and on which Model.
        /// </summary>
        [ Parameter ]
        public DataReference Evaluation;

        /// <summary>
        /// The entity that contains the evaluated results.
        /// </summary>
        [ Parameter( IsReturnValue = true ) ]
        public Output<DataReference> OutputData;

        /// <summary>
        /// Perform evaluation as specified by the passed in Evaluation entity and
        /// return the OutputData of the Evaluation entity.
        /// </summary>
        public void Execute( IFullContext context )
        {
            // These defaults appear in the failure message when an exception is thrown before the
            // entity's own EvaluationType and ReturnType are copied into these locals below.
            enumEvaluatorAddlFlag evaluationType = enumEvaluatorAddlFlag.Cal;
            enumEvaluatorReturnType returnType = enumEvaluatorReturnType.Point;

            // Null is passed to the return value up front; the entity's OutputData is passed only
            // at the end of the try block, after every step has succeeded.
            OutputData.SetIfNotNull( null );

            try
            {
                // verify the Evaluation parameter reference
                if (!Evaluation.IsAlive || Evaluation.Type != "Evaluation")
                {
                    // The reference must be live and typed "Evaluation" before it is bound as a
                    // DXEvaluationDataObject.
                    throw new Exception("Invalid EvaluationObject reference");
                }
                DXEvaluationDataObject dxEval = context.Project.Bind<DXEvaluationDataObject>( Evaluation );

                // varify the model reference
                DataReference metaModelRef = dxEval.Model;
                if( metaModelRef == null || !metaModelRef.IsAlive )
                {
                    throw new Exception( "Invalid MetaModel reference" );
                }

                // containerRef is kept for the write lock taken when completion is signaled after
                // evaluation.
                EvaluationContainer container = dxEval.Container as EvaluationContainer;

                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerRef =
                    container.ContainerReference;

                // Copied into the locals so the catch block can report the real types.
                evaluationType = dxEval.EvaluationType;
                returnType = dxEval.ReturnType;

                // The return type decides how InputData feeds the adapted object; for Table,
                // Settings, Matrix2D and ResponsePoint the input is bound to the matching
                // interface and also becomes OutputData, so for example a Table run evaluates into
                // the same table it was given.
                switch( dxEval.ReturnType )
                {
                    case enumEvaluatorReturnType.Table:
                        dxEval.AdaptedObject.DataTable = context.Project.TryBind<IDXDataTable>( dxEval.InputData );
                        dxEval.OutputData = dxEval.InputData;
                        break;
                    case enumEvaluatorReturnType.Settings:
                        dxEval.AdaptedObject.ParameterValues = context.Project.TryBind<IDXSettings>( dxEval.InputData );
                        dxEval.OutputData = dxEval.InputData;
                        break;
                    case enumEvaluatorReturnType.Matrix2D:
                        dxEval.AdaptedObject.MatrixObject = context.Project.TryBind<IDXMatrix2D>( dxEval.InputData );
                        dxEval.OutputData = dxEval.InputData;
                        break;
                    case enumEvaluatorReturnType.ResponsePoint:
                        SetFromResponsePoint( context , dxEval , dxEval.InputData );
                        dxEval.OutputData = dxEval.InputData;
                        break;
                    // For Output the evaluation type picks the wiring; Cal, Resp, Verification,
                    // Optimization and any unlisted type prepare nothing here and leave OutputData
                    // as it was.
                    case enumEvaluatorReturnType.Output:
                        switch( dxEval.EvaluationType )
                        {
                            case enumEvaluatorAddlFlag.Cal:
                                break;
                            case enumEvaluatorAddlFlag.Resp:
                                break;
                            case enumEvaluatorAddlFlag.Verification:
                                break;
                            case enumEvaluatorAddlFlag.Optimization:
                                break;

                            // Every RSM and ROM particle parametric variant writes into the
                            // evaluation's own parametric table, reused or created by
                            // SetParametricTable.
                            case enumEvaluatorAddlFlag.RSMPar:
                            case enumEvaluatorAddlFlag.RSMParResp:
                            case enumEvaluatorAddlFlag.RSMParOpt:
                            case enumEvaluatorAddlFlag.ROMParticleResponse:
                            case enumEvaluatorAddlFlag.ROMParticleRSMOptimization:
                            case enumEvaluatorAddlFlag.ROMParticleVerification:
                            case enumEvaluatorAddlFlag.ROMParticleOptimization:
                            case enumEvaluatorAddlFlag.RSMParLHSLHS:
                            case enumEvaluatorAddlFlag.RSMParDesignPoints:
                            case enumEvaluatorAddlFlag.ROMParticleDesignPoints:
                                SetParametricTable( context , dxEval , container );
                                break;
                            // Design-point runs give the evaluator the response point's design
                            // set; results are copied back into the response point after Evaluate.
                            case enumEvaluatorAddlFlag.DesignPoints:
                                SetDesignSetFromResponsePoint( context , dxEval , dxEval.InputData );
                                break;
                            // Goodness-of-fit kinds load discrete settings from the
                            // goodness-of-fit object, then bind the OutputData already held by the
                            // entity as the data table; OutputData itself is not changed here.
                            case enumEvaluatorAddlFlag.GoodnessOfFit:
                            case enumEvaluatorAddlFlag.BasicGOF: case enumEvaluatorAddlFlag.VPGOF: case enumEvaluatorAddlFlag.CVGOF:
                            case enumEvaluatorAddlFlag.RSMPostGoodnessOfFit:
                            case enumEvaluatorAddlFlag.ROMParticlePostGoodnessOfFit:
                                SetFromGoodnessOfFit( context , dxEval , dxEval.InputData );
                                dxEval.AdaptedObject.DataTable = context.Project.TryBind<IDXDataTable>( dxEval.OutputData );
                                break;
                            // Sparse data needs both the response point's settings and a prepared
                            // parametric table for its output.
                            case enumEvaluatorAddlFlag.SparseData:                              
                                SetFromResponsePoint( context , dxEval , dxEval.InputData );
                                SetParametricTable( context , dxEval , container );
                                break;
                            // Response point settings are loaded only when the model is a
                            // ResponseSurfaceModel; the parametric table is prepared for any
                            // model.
                            case enumEvaluatorAddlFlag.RspctPts:
                                if( metaModelRef.Type == "ResponseSurfaceModel" )
                                {
                                    SetFromResponsePoint( context , dxEval , dxEval.InputData );
                                }
                                SetParametricTable( context , dxEval , container );
                                break;
                            case enumEvaluatorAddlFlag.RSMRefinement:
                                SetFromResponsePoint( context , dxEval , dxEval.InputData );
                                break;
                            // Correlation and matrix kinds read settings from the goodness-of-fit
                            // object and evaluate into the input matrix, which also becomes
                            // OutputData.
                            case enumEvaluatorAddlFlag.Correlation:
                            case enumEvaluatorAddlFlag.GoodnessOfFitMatrix:
                                SetFromGoodnessOfFit( context , dxEval , dxEval.InputData );
                                dxEval.AdaptedObject.MatrixObject = context.Project.TryBind<IDXMatrix2D>( dxEval.InputData );
                                dxEval.OutputData = dxEval.InputData;
                                break;
                        }
                        break;
                    // Only correlation and matrix kinds are wired here; unlike the Output branch,
                    // OutputData is left unchanged.
                    case enumEvaluatorReturnType.Optimization:
                        var evaluationType1 = dxEval.EvaluationType;
                        if ( evaluationType1 == enumEvaluatorAddlFlag.Correlation 
                            || evaluationType1 == enumEvaluatorAddlFlag.GoodnessOfFitMatrix )
                        {
                            SetFromGoodnessOfFit( context , dxEval , dxEval.InputData );
                            dxEval.AdaptedObject.MatrixObject = context.Project.TryBind<IDXMatrix2D>( dxEval.InputData );
                        }
                        break;
                    // Maximize and any unlisted return type, Point included, are rejected and end
                    // up as a CommandFailedException.
                    case enumEvaluatorReturnType.Maximize:
                    default:
                        throw new Exception( "Unsupported ReturnType value" );
                }

                // A Table run whose output is a parametric table marks it out of date before
                // evaluation; the real state is recomputed from the solved records afterwards.
                if (dxEval.ReturnType == enumEvaluatorReturnType.Table &&
                    dxEval.OutputData != null && dxEval.OutputData.Type == "ParametricTable")
                {
                    ParametricTableDataObject pt = context.Project.Bind<ParametricTableDataObject>( dxEval.OutputData );
                    pt.IsUpToDate = false;
                }

                // evaluate
                ModelDataObject modelData = context.Project.TryBind< ModelDataObject >( metaModelRef );
                // Evaluate runs on the adapted object prepared above, so every wiring step must
                // already be done.
                modelData.Evaluate( dxEval.AdaptedObject );

                // Checked on the adapted object after Evaluate, and the null set here is what the
                // command then returns.
                if (dxEval.AdaptedObject.ReturnType == enumEvaluatorReturnType.Point)
                {
                    dxEval.OutputData = null; // no overall scalars/quantities for the model.
                }

                // Runs after Evaluate so the response point receives the design set's computed
                // values.
                if ( dxEval.EvaluationType == enumEvaluatorAddlFlag.DesignPoints )
                {
                    SetToResponsePointFromDesignSet( context , dxEval.InputData );
                }

                // Completion is signaled before the parametric table's up-to-date flag is
                // recomputed below.
                using (context.ContainerWriteLock(containerRef))
                {
                    // sending PropertyChanged event notifications for the ReturnType and OutputData properties is mainly to 
                    // signal that the Evaluation has "completed".
                    dxEval.SignalPropertyChanges(new[] { "ReturnType", "OutputData" });
                }

                // The table counts as up to date only if no record that is an IDesignSet is
                // unsolved; records of other types, or an InitialObject that is not an IListCpp,
                // leave it true. For example, three design sets with one unsolved give false.
                if ( dxEval.ReturnType == enumEvaluatorReturnType.Table &&
                    dxEval.OutputData != null && dxEval.OutputData.Type == "ParametricTable" )
                {
                    var pt = context.Project.TryBind< ParametricTableDataObject >( dxEval.OutputData );
                    pt.TriggerRefreshPropertyValues();
                    var outputTable = pt.InitialObject as IListCpp;
                    bool up2date = true;
                    if ( outputTable != null )
                    {
                        foreach ( var rec in outputTable )
                        {
                            IDesignSet ds = rec as IDesignSet;
                            if ( ds != null && ds.IsSolved == false )
                            {
                                up2date = false;
                                break;
                            }
                        }
                    }
                    SignalTablePropChanges( context , dxEval.OutputData , up2date );

                    // Update order is reinitialized only when the table reports having one.
                    if ( pt.HasUpdateOrder )
                        pt.InitializeUpdateOrder();
                }

                // Reached only when every step above succeeded.
                OutputData.SetIfNotNull( dxEval.OutputData );
            }
            catch(Exception ex)
            {
                // The message uses the locals, so it shows Cal and Point if the failure came
                // before they were read from the entity; the full exception is traced and kept as
                // the inner exception.
                var exMsg = String.Format("Failed to evaluate for EvaluationType={0}, ReturnType={1}", evaluationType, returnType);
                Trace.WriteLine(exMsg + ": " + ex.ToString());
                throw new CommandFailedException(exMsg, ex);
            }
        }

        /// <summary>
        /// Reuses the table named after the evaluation plus "_ParametricTable" in the given
        /// container after clearing it, or creates one for the evaluation's model; an evaluation
        /// named Eval1 uses Eval1_ParametricTable. A bound table becomes both the adapted object's
        /// data table and the evaluation's OutputData; if binding yields null, both stay unchanged.
        /// </summary>
        private static void SetParametricTable( IFullContext context , DXEvaluationDataObject evalDataObject , EvaluationContainer container )
        {
            string ptTableName = evalDataObject.Name + "_ParametricTable";
            TypeNamePair typeNamePair = new TypeNamePair("ParametricTable", ptTableName );
            DataObject existingObject;
            ParametricTableDataObject pt;
            if (container.TryGetDataObject(typeNamePair, out existingObject))
            {
                // Clearing drops rows from a previous run before this evaluation fills the table
                // again.
                pt = (ParametricTableDataObject)existingObject;
                pt.Clear();
            }
            else
            {
                DataReference ptRef = CreateParametricTableCommand.InvokeAndWait( context, evalDataObject.Model, ptTableName );
                pt = context.Project.TryBind< ParametricTableDataObject >( ptRef );
            }

            if( pt != null )
            {
                evalDataObject.AdaptedObject.DataTable = pt.AdaptedObject;
                evalDataObject.OutputData = pt.GetDataReference();
            }
        }

        /// <summary>
        /// Sets IsUpToDate through the project under the write lock of the table's own container;
        /// references that are null or not parametric tables are ignored.
        /// </summary>
        private static void SignalTablePropChanges( IFullContext context , DataReference outputData , bool isUpToDate )
        {
            if ( outputData != null && outputData.Type == "ParametricTable" )
            {
                using ( context.ContainerWriteLock( outputData.Container ) )
                {
                    context.Project.SetProperty( outputData , "IsUpToDate" , isUpToDate );
                }
            }
        }

        /// <summary>
        /// Throws ArgumentException when the reference does not bind to a response point; otherwise
        /// replaces the adapted object's parameter values with the point's expressions as settings.
        /// </summary>
        private static void SetFromResponsePoint(IFullContext context, DXEvaluationDataObject evalDataObject, DataReference responsePoint)
        {
            ResponsePointDataObject spDO = context.Project.TryBind<ResponsePointDataObject>(responsePoint);
            if (spDO == null)
            {
                throw new ArgumentException("ResponsePoint");
            }
            evalDataObject.AdaptedObject.ParameterValues = spDO.GetExpressionsAsDXSettings( context );
        }

        /// <summary>
        /// Same pattern as SetFromResponsePoint, but takes the goodness-of-fit object's discrete
        /// expressions as the parameter values.
        /// </summary>
        private static void SetFromGoodnessOfFit(IFullContext context, DXEvaluationDataObject evalDataObject, DataReference goodnessOfFit)
        {
            GoodnessOfFitDataObject gofDO = context.Project.TryBind<GoodnessOfFitDataObject>(goodnessOfFit);
            if (gofDO == null)
            {
                throw new ArgumentException("GoodnessOfFit");
            }
            evalDataObject.AdaptedObject.ParameterValues = gofDO.GetDiscreteExpressionsAsDXSettings(context);
        }

        /// <summary>
        /// Assigns the response point's adapted design set to the evaluator; after Evaluate,
        /// SetToResponsePointFromDesignSet copies the adapted object back into the response point.
        /// </summary>
        private static void SetDesignSetFromResponsePoint(IFullContext context, DXEvaluationDataObject evalDataObject, DataReference responsePoint)
        {
            ResponsePointDataObject spDO = context.Project.TryBind<ResponsePointDataObject>(responsePoint);
            if (spDO == null)
            {
                throw new ArgumentException("ResponsePoint");
            }
            evalDataObject.AdaptedObject.DesignSet = spDO.AdaptedObject;
        }

        /// <summary>
        /// Copies results from the adapted object into the response point first, then marks it up
        /// to date under its container's write lock, so the flag is set only after the copy
        /// succeeded.
        /// </summary>
        private static void SetToResponsePointFromDesignSet(IFullContext context, DataReference responsePoint)
        {
            ResponsePointDataObject spDO = context.Project.TryBind<ResponsePointDataObject>(responsePoint);
            if (spDO == null)
            {
                throw new ArgumentException("ResponsePoint");
            }
            spDO.CopyFromAdaptedObject(context);

            using (context.ContainerWriteLock(responsePoint.Container))
            {
                spDO.SetProperty("IsUpToDate", true);
            }
        }

    }
}
