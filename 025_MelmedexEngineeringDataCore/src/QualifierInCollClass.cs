/*
 * A list of qualifiers with lookup by exact name or by regex, plus several equality tests of
 * differing strictness. Equals checks count and containment. Equals2 matches by name, skips hidden
 * names and accepts "int" for integer text. EqualsWithoutOptions checks both directions and can
 * skip qualifiers that carry options. ShouldIgnoreQualifier decides which names the looser tests
 * skip, and QualifierIterator walks any IQualifierColl by index.
 */
using System;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Utilities;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Text;

namespace Melmedex.EngineeringData.Core
{
	[Guid("4FFFE6EF-57C3-40c9-A46A-1DBCF02C1658"), Serializable()]
	public class QualifierCollClass : GenericCollectionImpl<IQualifier>, IQualifierColl, ICollectionCpp
	{
		protected static readonly object IdCounterLock = new object();
		private static uint _idCounter = 1;
		protected override void CounterConstruct()
		{
			bool lockwasTaken = false;
			try
			{
				System.Threading.Monitor.Enter(IdCounterLock, ref lockwasTaken);
				if (_idCounter == System.UInt32.MaxValue)
				{
					_idCounter = 1;
                    TraceWrapper.WriteLine("\n QualifierCollClass ID reached MaxValue");
				}
				ID = _idCounter++;	
			}
			finally
			{
				if (lockwasTaken)
				{
					System.Threading.Monitor.Exit(IdCounterLock);
				}
			}
		}

		/// <summary>
		/// Three names are always skipped; the five limit, default-data, units and resolution names
		/// are skipped only when ignoreOptions is true.
		/// </summary>
		public static bool ShouldIgnoreQualifier(IQualifier qualifier, bool ignoreOptions)
		{
			string qualifierName = qualifier.Name;
			return (qualifierName == "BETA") || (qualifierName == "Localized Name") || (qualifierName == "Field Variable Compatible")
				|| (ignoreOptions &&
					((qualifierName == "Upper Limit") || (qualifierName == "Lower Limit") ||
					(qualifierName == "Default Data") || (qualifierName == "Field Units") || 
					(qualifierName == "Resolution")));
		}

		/// <summary>
		/// Builds a new list on each call. It includes "Symbol", which ShouldIgnoreQualifier does
		/// not skip.
		/// </summary>
		public static IEnumerable<string> GetHiddenQualifierNames()
		{
			List<string> hiddenQualifierNames = new List<string>();
			hiddenQualifierNames.Add("BETA");
			hiddenQualifierNames.Add("Localized Name");
			hiddenQualifierNames.Add("Field Variable Compatible");
			hiddenQualifierNames.Add("Symbol");
			return hiddenQualifierNames;
		}

		public override IQualifier AddNew()
		{
			IQualifier qualifier = new QualifierClass();
			base.Add(qualifier);
			return qualifier;
		}

		/// <summary>
		/// Linear search that returns the first qualifier with that exact name, or null.
		/// </summary>
		public override IQualifier GetByName(string nameOfQualifier)
		{
			foreach (IQualifier qualifier in this)
			{
				if (qualifier.Name == nameOfQualifier)
					return qualifier;
			}
			return null;
		}

		public IQualifierColl GetByRegex(Regex nameExpression)
		{
			QualifierCollClass qualifierCollection= new QualifierCollClass();
			foreach (IQualifier qualifier in this)
			{
				// A zero-length match counts as no match: "x*" matches the empty text at the start
				// of "abc", so that qualifier is left out. The result holds the same qualifier
				// objects, not copies.
				if (nameExpression.Match(qualifier.Name).Value != String.Empty)
				{
					qualifierCollection.Add(qualifier);
				}
			}
			return qualifierCollection;
		}

        public override void Add(IQualifier item)
        {
            base.Add(item);
        }
        public override bool Contains(IQualifier item)
        {
            return base.Contains(item);
        }
        public override IQualifier Get(int index)
        {
            return base.Get(index);
        }
        public override void Remove(IQualifier item)
        {
            base.Remove(item);
        }


		#region Equals Methods

		/// <summary>
		/// Order is ignored; each item of the other collection must be found by this collection's
		/// Contains.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is IQualifierColl))
				return false;

			IQualifierColl qualifierCollection = obj as IQualifierColl;

			if (this.Count != qualifierCollection.Count)
				return false;

			for (int i = 0; i < this.Count; i++)
			{
				if (!this.Contains(qualifierCollection.Get(i)))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Ignored qualifiers still count toward the size check but are not compared. Each
		/// remaining qualifier of obj is looked up here by name and compared with
		/// QualifierClass.Equals2, so the check runs in one direction only.
		/// </summary>
		public bool Equals2(object obj)
		{
			if (obj == null || !(obj is IQualifierColl))
				return false;

			IQualifierColl qualifierCollection = obj as IQualifierColl;

			if (this.Count != qualifierCollection.Count)
				return false;

			foreach (IQualifier o_qual in qualifierCollection)
			{
				if (!ShouldIgnoreQualifier(o_qual, false))
				{
					IQualifier m_qual = this.GetByName(o_qual.Name);
					if (m_qual == null || !(m_qual as QualifierClass).Equals2(o_qual))
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Unlike Equals2, sizes are not compared; both directions are checked instead, so every
		/// name that is not skipped must exist on both sides. With bIgnoreQualifierWithOptions set,
		/// qualifiers that have options and the five optional names are skipped.
		/// </summary>
		public bool EqualsWithoutOptions(object obj, bool bIgnoreQualifierWithOptions)
		{
			if (obj == null || !(obj is QualifierCollClass))
				return false;
			QualifierCollClass qualifierCollection = obj as QualifierCollClass;

			for (int i = 0; i < this.Count; ++i)
			{
				IQualifier m_qual = this.Get(i);
				if (bIgnoreQualifierWithOptions && m_qual.QualificationOptions.Count > 0)
					continue;
				if (!ShouldIgnoreQualifier(m_qual, bIgnoreQualifierWithOptions))
				{
					IQualifier o_qual = qualifierCollection.GetByName(m_qual.Name);
					if (o_qual == null)
					{
						return false;
					}
					if (bIgnoreQualifierWithOptions && o_qual.QualificationOptions.Count > 0)
						continue;
					// A mismatch passes only when an integer is paired with "int": this "8"
					// against the other's "int" continues, while "8" against "9" returns false.
					if (o_qual.Qualification != m_qual.Qualification)
					{
						int value;
						if (int.TryParse(m_qual.Qualification, out value))
						{
							IQualifier newQualifier = qualifierCollection.GetByName(m_qual.Name);
							if ((newQualifier != null) && (newQualifier.Qualification == "int"))
								continue;
						}
						else if (m_qual.Qualification == "int")
						{
							IQualifier newQualifier = qualifierCollection.GetByName(m_qual.Name);
							if ((newQualifier != null) && int.TryParse(newQualifier.Qualification, out value))
								continue;
						}

						return false;
					}
				}
			}
			for (int i = 0; i < qualifierCollection.Count; ++i)
			{
				IQualifier o_qual = qualifierCollection.Get(i);
				if (bIgnoreQualifierWithOptions && o_qual.QualificationOptions.Count > 0)
					continue;
				if (!ShouldIgnoreQualifier(o_qual, bIgnoreQualifierWithOptions))
				{
					IQualifier m_qual = this.GetByName(o_qual.Name);
					if (m_qual == null)
					{
						return false;
					}
					if (bIgnoreQualifierWithOptions && m_qual.QualificationOptions.Count > 0)
						continue;
					if (m_qual.Qualification != o_qual.Qualification)
					{
						int value;
						if (int.TryParse(o_qual.Qualification, out value))
						{
							IQualifier newQualifier = this.GetByName(o_qual.Name);
							if ((newQualifier != null) && (newQualifier.Qualification == "int"))
								continue;
						}
						else if (o_qual.Qualification == "int")
						{
							IQualifier newQualifier = this.GetByName(o_qual.Name);
							if ((newQualifier != null) && int.TryParse(newQualifier.Qualification, out value))
								continue;
						}

						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Uses Count alone, so collections that are equal under the order-free Equals get the same
		/// hash.
		/// </summary>
		public override int GetHashCode()
		{
			return this.Count;
		}

		public override string ToString()
		{
            StringBuilder toString = new StringBuilder();

			foreach (IQualifier qualifier in this)
			{
				// "$$" separates qualifiers, keeping collection order, so equal collections in
				// different order have different text.
				if (toString.Length > 0)
					toString.Append("$$");

				toString.Append(qualifier.ToString());
			}

			return toString.ToString();
		}

		#region IQualifierColl Members

		public IQualifierIter Iterator
		{
			get
			{
                // Each read returns a new iterator positioned before the first item.
                return (new QualifierIterator(this));
			}
		}

		#endregion

		#endregion		
	}

	/// <summary>
	/// QualifierIterator
	///
	/// Provides iteration (thru IQualifierIter) over any IQualifierColl 
	/// which will be passed into the constructor.
	/// </summary>
	internal class QualifierIterator : IQualifierIter
		{
            private IQualifierColl _qualifiers;
            /// <summary>
            /// -1 means before the first item, so MoveNext must be called before Current.
            /// </summary>
            private int position = -1;

			// constructor
            internal QualifierIterator (IQualifierColl qualifiers)
            {
                _qualifiers = qualifiers;
            }

			public IQualifier Current
			{
                // Reads the collection at call time, so items added or removed during iteration
                // shift what Current returns. After MoveNext returns false, Get receives an index
                // past the end.
                get { return _qualifiers.Get(position); }
			}

			public bool MoveNext()
			{
				position++;
                // Past the end, further calls keep incrementing and keep returning false.
                return (position < _qualifiers.Count);
			}

			public void Reset()
			{
				position = -1;
			}
		}
}
