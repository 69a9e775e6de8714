// Missing from the first commit (the EngineeringData command assembly): the commands the GUI add-in (031) runs when a
// property of test data is checked or unchecked under a response function, written from its calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    /// <summary>Makes a property of test data one the response function depends on.</summary>
    [Command("AddResponseTestData")]
    public class AddResponseTestData : ICommand
    {
        [Parameter] public DataReference ResponseFunction;
        [Parameter] public DataReference TestData;

        public void Execute(IFullContext context)
        {
            context.Project.TryBind<IMaterialProperty>(ResponseFunction).AddDependency(context.Project.TryBind<IMaterialProperty>(TestData));
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference responseFunction, DataReference testData)
        {
            context.InvokeAsync(new AddResponseTestData { ResponseFunction = responseFunction, TestData = testData }).Wait();
        }
    }

    /// <summary>Takes a property of test data out of those the response function depends on.</summary>
    [Command("RemoveResponseTestData")]
    public class RemoveResponseTestData : ICommand
    {
        [Parameter] public DataReference ResponseFunction;
        [Parameter] public DataReference TestData;

        public void Execute(IFullContext context)
        {
            context.Project.TryBind<IMaterialProperty>(ResponseFunction).RemoveDependency(context.Project.TryBind<IMaterialProperty>(TestData));
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference responseFunction, DataReference testData)
        {
            context.InvokeAsync(new RemoveResponseTestData { ResponseFunction = responseFunction, TestData = testData }).Wait();
        }
    }
}
