/*
 * Duplicates a cell as a public DOE model whose inputs are switched to uncertainty. After the base
 * command adds the new container, the hook creates discrete levels and reads the container's
 * inputs under a read lock. Then, for each input that allows uncertainty, it sets the input's Type
 * to Uncertainty and registers a distribution chart in the container's chart features. It finishes
 * by copying the method from the source container's first "DOEModel" reference and running the
 * base post-add step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;

namespace Melmedex.DesignXplorer.Commands
{
    [Command("DuplicateDOECellForSixSigma",Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Public,Namespace="Parameters")]
    public class DuplicateDOECellForSixSigmaCommand : BaseDuplicateCellCommand
    {
        protected override Type ModelType
        {
            get { return typeof (DOEModelDataObject);}
        }

        protected override enumMetaModelNature Nature
        {
            get
            {
                return enumMetaModelNature.PublicDOE;
            }
        }

        protected override bool AllowUncertainty
        {
            get
            {
                return true;
            }
        }

        internal override void PostAddContainerToProject(IFullContext context)
        {
            BaseCreateCellCommand.CreateDiscreteLevels(context, this.NewContainerObj);
            //Change Input type to Uncertainty
            List<DataReference> lstParameters;
            // Inputs are collected into a list under a read lock, so the loop below can take write
            // locks without holding the read lock.
            using (NewContainerObj.LockForReads(context))
            {
                lstParameters = NewContainerObj.InputsFromContainerNoLock(context);
            }

            foreach (DataReference di in lstParameters)
            {
                InputParameterDataObject input = context.Project.TryBind<InputParameterDataObject>(di);
                if (input.AllowUncertainty)
                {
                    DistributionChartDataObject chart;
                    // The write lock covers only the property change and the chart construction;
                    // Create and the addition to ChartFeatures run after it is released.
                    using (NewContainerObj.LockForWrites(context))
                    {
                        context.Project.SetProperty(di, "Type", enumSimulationType.Uncertainty);
                        // For an input named P1 the chart is named "DistributionP1".
                        chart = new DistributionChartDataObject(("Distribution" + (di).Name), NewContainerObj);//create a distribution chart data object
                    }
                    chart.Create(context, di);
                    NewContainerObj.ChartFeatures.Add(chart.GetDataReference());
                }
            }
            DataReference dataContext;
            using (((IReadLockContainer)context).ContainerReadLock(this.Container))
            {
                dataContext = context.Project.GetDataReferencesByType(this.Container, "DOEModel").First();
            }

            var doeModel = (DOEModelDataObject)this.MMObj;
            doeModel.SetMethod(context, dataContext);

            base.PostAddContainerToProject(context);
        }
    }
}
