// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using Melmedex.Core.Locale;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Texts of the Engineering Data commands.</summary>
    public static class Locale
    {
        public static string DataSet { get { return Message.Format("Data Set", new object[0]); } }
    }
}
