/*
 * Exposes a record's long ID together with its list of double values.
 */
using System.Collections.Generic;

namespace ASCII
{
    public interface INlhData
    {
        long ID { get; }
        List<double> Datas { get; }
        
    }
}
