// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    /// <summary>Deletes a curve fit and the table that holds its coefficients.</summary>
    [Command("DeleteCurveFitting")]
    public class DeleteCurveFitting : ICommand
    {
        [Parameter] public DataReference CurveFit;

        public void Execute(IFullContext context)
        {
            var curveFit = (CurveFitDataObject)context.Project.GetDataObject(CurveFit);
            curveFit.PrepareForDeletion(curveFit.Container);
            DataModel.Addin.RemoveParentRelation(CurveFit);
            curveFit.Container.DeleteDataObject(context.Project.GetDataObject(curveFit.CurveFitData));
            curveFit.Container.DeleteDataObject(curveFit);
        }

        public static void InvokeAndWait(DataReference curveFit)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, curveFit);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference curveFit)
        {
            context.InvokeAsync(new DeleteCurveFitting { CurveFit = curveFit }).Wait();
        }
    }
}
