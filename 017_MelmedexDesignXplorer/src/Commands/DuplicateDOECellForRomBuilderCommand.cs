/*
 * Duplicates a cell as a public DOE model for RomBuilder use. ModelType and Nature tell the base
 * duplicate command which model to build. After the new container is added, the post-add hook
 * creates discrete levels on it, copies the method from the source container's DOE model, updates
 * the DOE type, enables the RomBuilder setting and finally runs the base post-add step.
 */
using System;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;

namespace Melmedex.DesignXplorer.Commands
{
    [Command("DuplicateDOECellForRomBuilder",Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Public,Namespace="Parameters")]
    public class DuplicateDOECellForRomBuilderCommand : BaseDuplicateCellCommand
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

        internal override void PostAddContainerToProject(IFullContext context)
        {
            BaseCreateCellCommand.CreateDiscreteLevels(context, this.NewContainerObj);
            DataReference dataContext;
            using (((IReadLockContainer)context).ContainerReadLock(this.Container))
            {
                // First throws if the source container holds no "DOEModel" reference; the read
                // lock covers only this lookup.
                dataContext = context.Project.GetDataReferencesByType(this.Container, "DOEModel").First();
            }
            var doeModel = (DOEModelDataObject)this.MMObj;

            doeModel.SetMethod(context, dataContext);
            doeModel.ChangeDOEType(context);

            doeModel.AllowRomBuilderSetting();
            base.PostAddContainerToProject(context);
        }
    }
}
