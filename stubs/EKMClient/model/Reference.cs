// Stand-in of the EKM connector model's Reference: what kind of object a path names.
namespace com.melmedex.ingress.connector.model
{
    public class Reference
    {
        public enum ReferenceType
        {
            FOLDER,
            FILE
        }
    }
}
