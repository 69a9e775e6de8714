// Stand-in of the EKM client's Connection: a session on the store.
namespace com.melmedex.ingress.client.api
{
    public class Connection
    {
        private readonly string _root;

        internal Connection(string root, string user)
        {
            _root = root;
            User = user;
        }

        public string User { get; private set; }

        public DataManager GetDataManager()
        {
            return new DataManager(_root);
        }
    }
}
