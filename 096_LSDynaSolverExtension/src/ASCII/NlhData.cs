/*
 * Holds a tracker id and its value list behind getter-only properties for NlHist; the list is kept
 * by reference, so changes the caller makes to it show through Datas.
 */
namespace ASCII
{
   
    using System.Collections.Generic;
    
    public class NlhData : INlhData
    {
        private readonly long _id;
        private List<double> _datas;

        public NlhData(long id,List<double> datas)
        {
            this._id = id;
            this._datas = datas;
        }

        public long ID
        {
            get
            {
                return _id;
            }
        }

         public List<double> Datas
        {
            get
            {
                return _datas;
            }
        }

    }
}
