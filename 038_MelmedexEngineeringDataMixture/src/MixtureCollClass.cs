using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.Core;


namespace Melmedex.EngineeringData.Mixture
{
    #region MixtureCollClass <implementation>

    /// <summary>
    /// The MixtureCollClass stores Mixtures as its collection type.  
    /// 
    /// </summary>

    [GuidAttribute("5C9775AA-56B2-4ee3-823F-AEAE6B97F752")]
    [Serializable()]
    public class MixtureCollClass : GenericCollectionImpl<IMixture>, IMixtureColl
    {
        #region Constructor

        public MixtureCollClass()
        {
            _DefaultMixtures = new Dictionary<string, IMixture>();
        }

        #endregion

        #region ID Handling

        /// <summary>
        /// Separate from the mixture counter, so collection IDs and mixture IDs are numbered on
        /// their own.
        /// </summary>
        static readonly protected object IdCounterLock = new object();
        static uint _idCounter = 1; // 0 is reserved for the Native Object

        // Override
        protected override void CounterConstruct()
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(IdCounterLock, ref lockTaken);
                // When the counter reaches uint.MaxValue it restarts at 1, so collection IDs may
                // repeat.
                if (_idCounter == uint.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n MixtureCollClass ID reached MaxValue");
                }
                ID = _idCounter++;
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(IdCounterLock);
            }
        }

        #endregion

        #region GenericCollectionImpl members

        public override IMixture AddNew()
        {
            // The new mixture is placed in the collection before it is returned.
            IMixture Mixture = new MixtureClass();
            Add(Mixture);
            return Mixture;
        }

        /// <summary>
        /// Matches DisplayName exactly and case-sensitively; the first match wins; returns null
        /// when nothing matches.
        /// </summary>
        public override IMixture GetByName(string name)
        {
            foreach (IMixture Mixture in _items)
            {
                if (Mixture.DisplayName == name) return Mixture;
            }
            return null;
        }

        /// <summary>
        /// returns a unique Mixture name in the format of name (#). Therefore when adding a Mixture to a
        /// Mixture collection this method could be called initially with the Mixture name supplied.
        /// </summary>
        public string GetUniqueName(string name)
        {
        // A name that is still free is returned unchanged.
        if (GetByName(name) == null)
                return name;

            int Inc = 1;
            string incString;
            // The " #" suffix is trimmed twice; when the second pass changes the result, the given
            // name carried a suffix that is stripped again below.
            string tempName = Util.GetTrimmedString(name, " #", out incString);

            string trimmedName = Util.GetTrimmedString(tempName, " #", out incString);

            bool changed = false;
            // if user has attempted to add a non-unique Mixture name
            if (tempName != trimmedName)
            {
                foreach (IMixture currMat in this)
                {
                    string trimmedTempName = Util.GetTrimmedString(currMat.DisplayName, " #", out incString);
                    if (trimmedTempName == tempName)
                    {
                        // The search resumes from the number found on the matching mixture.
                        // int.Parse throws if that suffix is not an integer.
                        Inc = int.Parse(incString);
                        changed = true;
                        break;
                    }
                }
            }

            // If no mixture uses the trimmed base name, the search starts from the name as given.
            if ((!changed) && (GetByName(tempName) == null))
            {
                tempName = name;
            }

            // Count 1 means the bare name. After that " 2", " 3" and so on are tried: when "A" and
            // "A 2" are taken, the result is "A 3".
            while (true)
            {
                string tempName2 = tempName;
                if (Inc != 1)
                    tempName2 += " " + Inc;

                if (GetByName(tempName2) == null)
                    return tempName2;

                Inc++;
            }
        }
        #endregion

        #region Implements IMixtureColl


        /// <summary>
        /// Maps a type key to its default mixture; each key holds one mixture, and one mixture may
        /// serve several keys.
        /// </summary>
        private Dictionary<string, IMixture> _DefaultMixtures;
        protected EnumEDChangedType EDChangedType;
        protected string EDChangedTypeName;

        #region Mixture Default Support

        /// <summary>
        /// If Mixture is not null then the Mixture is set as the default Mixture for the specified Mixture type;
        /// if the specified Mixture is not in the Mixture collection object it will be added to the collection object.
        /// If Mixture is null then no Mixture is set as the default Mixture for the specified Mixture type.
        /// There can be only one default Mixture per Mixture type and a Mixture can be set as the default Mixture for multiple types.
        /// The Mixture's Type property (Mixture.Type = the Mixture type) is NOT the same as the Type parameter (Type = the Mixture type).
        /// </summary>
        /// <param name="Type"> Mixture type: default Mixture. </param>
        /// <param name="Mixture"> Mixture.</param>
        /// 
        public void SetDefault(string Type, IMixture Mixture)
        {
            // A default mixture must be in the collection, so it is added there first if absent.
            if (Mixture != null && !this._items.Contains(Mixture))
            {
                this._items.Add(Mixture);
            }
            // Removing the old entry first lets the later Add replace the default instead of
            // throwing on a duplicate key.
            if (this._DefaultMixtures.ContainsKey(Type))
            {
                this._DefaultMixtures.Remove(Type);
            }
            this._DefaultMixtures.Add(Type, Mixture);
        }

        /// <summary>
        /// GetDefault returns the Mixture object that was set as the default Mixture for the specified Mixture type.
        /// Returns null if no Mixture was set as the default Mixture for the specified Mixture type. The Mixture's Type property
        /// is NOT the same as the Type parameter.
        /// </summary>
        /// <param name="Type"> Mixture type </param>
        public IMixture GetDefault(string Type)
        {
            // Unknown type keys give null instead of throwing.
            if (this._DefaultMixtures.ContainsKey(Type))
            {
                IMixture result;
                this._DefaultMixtures.TryGetValue(Type, out result);
                return result;
            }
            return null;
        }
        #endregion

        #region Object Change member

        /// <summary>
        /// Returns the last change type that was set in the collection and sets the Status and StatusText values.
        /// Returns true if the change type is a multiple of 100.
        /// </summary> 
        public bool GetLastState(out EnumEDChangedType Status, out string StatusText)
        {
            Status = EDChangedType;
            StatusText = EDChangedTypeName;
            // The change type counts as a top-level state when its value is a multiple of 100,
            // e.g. 200 gives true and 201 gives false.
            return ((((int)EDChangedType) % 100) == 0);
        }

        #endregion

        #endregion

        // methods that need to be  implemented because these methids are declared in  the base class GenericCollection
        public override void Add(IMixture item)
        {
            base.Add(item);
        }
        public override bool Contains(IMixture item)
        {
            return base.Contains(item);
        }
        public override IMixture Get(int index)
        {
            return base.Get(index);
        }
        public override void Remove(IMixture item)
        {
            base.Remove(item);
        }
    }
    #endregion
}
