/*
 * A plain value type that carries a coordinate system's numeric id together with scope and type
 * strings, with no checks on set.
 */
namespace MechanicalTools
{
    public struct CoordinateSystemConfig
    {
        private ulong _id;
        private string _scope;
        private string _type;

        public ulong Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string Scope
        {
            get
            {
                return _scope;
            }
            set
            {
                _scope = value;
            }
        }

        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// A default-constructed instance has Id 0 and null Scope and Type; only this constructor
        /// sets all three at once.
        /// </summary>
        public CoordinateSystemConfig(ulong id, string scope, string type)
        {
            _id = id;
            _scope = scope;
            _type = type;
        }

    }
}
