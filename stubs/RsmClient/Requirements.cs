// Stand-in of the RSM client's Requirements: what a submission asks of the job manager.
namespace Melmedex.Rsm.Client.Core
{
    public class Requirements
    {
        private Requirements(string manager)
        {
            Manager = manager;
        }

        public string Manager { get; private set; }

        public static Requirements CreateRsm()
        {
            return new Requirements("RSM");
        }
    }
}
