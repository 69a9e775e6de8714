// Stand-in of the RSM client's submission factory.
namespace Melmedex.Rsm.Client.Core
{
    public interface ISubmissionFactory
    {
        ISubmissionClient CreateSubmissionClient();
    }

    public class SubmissionFactory : ISubmissionFactory
    {
        private readonly Requirements _requirements;

        private SubmissionFactory(Requirements requirements)
        {
            _requirements = requirements;
        }

        public static ISubmissionFactory CreateAuto(Requirements requirements)
        {
            return new SubmissionFactory(requirements);
        }

        public ISubmissionClient CreateSubmissionClient()
        {
            return new SubmissionClient();
        }
    }
}
