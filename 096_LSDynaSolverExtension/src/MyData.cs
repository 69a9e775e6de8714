/*
 * Pairs a name with a list of doubles for IGstData; the list passed in is kept by reference, so
 * later changes to it show through Datas.
 */
using System.Collections.Generic;

namespace LSDynaSolverExtension
{
    public class MyData : IGstData
    {
        private string _name;
        private List<double> _datas;

        public MyData(string name, List<double> datas)
        {
            _name = name;
            _datas = datas;
        }

        public string Name
        {
            get { return _name; }
        }

        public List<double> Datas
        {
            get { return _datas; }
        }
    }
}
