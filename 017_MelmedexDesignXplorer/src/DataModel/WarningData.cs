/*
 * Pairs a message with a count; both values are set only by the constructor and exposed as
 * Spec-marked properties.
 */
using Melmedex.Core.DataSpecs;



namespace Melmedex.DesignXplorer.DataModel

{
    [TypeSpec]

    public class WarningData

    {

        public WarningData(string message, int count)

        {

            Message = message;

            Count = count;

        }



        #region TypeSpec Members



        [Spec] public string Message { get; private set; }



        [Spec] public int Count { get; private set; }



        #endregion

    }

}
