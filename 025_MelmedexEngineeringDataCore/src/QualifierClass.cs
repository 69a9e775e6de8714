/*
 * Represents a qualifier: a name, a qualification string and a QualificationOptions set, each with
 * change events. The options object is registered as a watched child, so its edits surface as this
 * object's data changes, and WatchChildren keeps a count of enable requests. Equals compares
 * exactly, Equals2 also lets "int" match any integer text, and CompareTo orders by name and then
 * qualification only. IDs come from a locked static counter that wraps back to 1.
 */
using System;
using Melviren.TabularData;
using Melviren.ComponentSystem;
using System.Runtime.InteropServices;

namespace Melmedex.EngineeringData.Core
{
	[Guid("46712645-DF21-4b33-9216-6013BF1F3484"), Serializable()]
	public class QualifierClass : EDBaseClass, IQualifier, IComparable
	{
		protected static readonly object IdCounterLock = new object();
		private static uint _idCounter = 1;
		/// <summary>
		/// This class has its own counter; at UInt32.MaxValue it restarts at 1, so MaxValue is
		/// never assigned.
		/// </summary>
		protected override void CounterConstruct()
		{
			bool lockwasTaken = false;
			try
			{
				System.Threading.Monitor.Enter(IdCounterLock, ref lockwasTaken);
				if (_idCounter == System.UInt32.MaxValue)
				{
					_idCounter = 1;
					TraceWrapper.WriteLine("\n QualifierClass ID reached MaxValue");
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
	
		private string _name;
		private string _qualification;
		private QualificationOptions _options;

		public QualifierClass()
		{
			_name = String.Empty;
			_qualification = String.Empty;
			_options = new QualificationOptions();

			AddChildDataMemberToWatch(_options);
		}

		/// <summary>
		/// Fields are set directly, so no Name or Qualification event fires, but each copied option
		/// goes through Add and raises the options' own event. A null source leaves the empty
		/// defaults.
		/// </summary>
		public QualifierClass(IQualifier anotherQualifier) : this()
		{
			if (anotherQualifier == null)
				return;

			this._name = anotherQualifier.Name;
			this._qualification = anotherQualifier.Qualification;

			if (this._options != null)
				this._options.Clear();

			foreach (object v in anotherQualifier.QualificationOptions)
				this.QualificationOptions.Add(v);
		}
	
		private bool _disposed = false;
		protected override void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					this._options.Dispose();
				}
				this.WatchChildren = false;
			}
			_disposed = true;
			base.Dispose(disposing);
		}

		private uint _watchChildren = 0;
		/// <summary>
		/// Counts true assignments. The first true (0 to 1) registers the options as watched, each
		/// false decrements, reaching 0 unregisters, and a false at 0 is ignored. Two true
		/// assignments therefore need two false ones before watching stops.
		/// </summary>
		public override bool WatchChildren
		{
			get
			{
				return _watchChildren != 0;
			}
			set
			{
				if (value)
				{
					++_watchChildren;
				}
				else
				{
					if (_watchChildren == 0)
					{
						return;
					}

					--_watchChildren;
				}
				if (value && _watchChildren == 1)
				{
					AddChildDataMemberToWatch(this._options);
				}
				if (_watchChildren == 0)
				{
					RemoveChildDataMemberFromWatchList(this._options);
				}
			}
		}

		#region IQualifier Members

		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				if (Name != value)
				{
					_name = value;
					OnDataModified(new DataModifiedEventArgs("Name", null, false));
				}
			}
		}

		/// <summary>
		/// Name and qualification must match exactly, and options are compared through the other
		/// qualifier's Equals, which for QualificationOptions ignores order.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is IQualifier))
				return false;

			IQualifier anotherQualifier =
				obj as IQualifier;

			if (anotherQualifier.Name != this._name)
				return false;
			if (anotherQualifier.Qualification != this._qualification)
				return false;
			if (!anotherQualifier.QualificationOptions.Equals(this.QualificationOptions))
				return false;
			
			return true;
		}

		public bool Equals2(object obj)
		{
			if (obj == null || !(obj is IQualifier))
				return false;

			IQualifier anotherQualifier =
				obj as IQualifier;

			if (anotherQualifier.Name != this._name)
				return false;
			// A differing qualification returns here, before options are compared. "int" on one
			// side matches integer text on the other: "int" against "42" is true, and "int"
			// against "4.2" is false.
			if (anotherQualifier.Qualification != this._qualification)
			{
				int value;
				if ("int" == anotherQualifier.Qualification)
					return int.TryParse(_qualification, out value);
				if ("int" == _qualification && int.TryParse(anotherQualifier.Qualification, out value))
					return true;

				return false;
			}
			if (!anotherQualifier.QualificationOptions.Equals(this.QualificationOptions))
				return false;
			
			return true;
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}	

		/// <summary>
		/// The options text comes sorted from QualificationOptions, so option order changes neither
		/// this text nor the hash built from it.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder toString = new System.Text.StringBuilder();

			toString.Append(Util.Separator.EncodeString(this.Name));
			toString.Append("::");

			toString.Append(Util.Separator.EncodeString(this.Qualification));

			object options = this.QualificationOptions;
			string optionsString = options.ToString();

			if (!string.IsNullOrEmpty(optionsString))
			{
				toString.Append("::");
				toString.Append(optionsString);
			}

			return toString.ToString();
		}

		/// <summary>
		/// Copies the same way as the copy constructor, but raises one event for the whole change,
		/// named by the new ToString text.
		/// </summary>
		public void Clone(IQualifier anotherQualifier)
		{
			if (anotherQualifier == null)
				return;

			this._name = anotherQualifier.Name;
			this._qualification = anotherQualifier.Qualification;

			this.QualificationOptions.Clear();
			foreach (object v in anotherQualifier.QualificationOptions)
				this.QualificationOptions.Add(v);

			OnDataModified(new DataModifiedEventArgs(this.ToString(), null, false));
		}

		public string Qualification
		{
			get
			{
				return this._qualification;
			}
			set
			{
				if (this.Qualification != value)
				{
					_qualification = value;
					// The event is named "Qualifier", not after the property.
					OnDataModified(new DataModifiedEventArgs("Qualifier", null, false));
				}
			}
		}

		public IListCpp QualificationOptions
		{
			get
			{
				return this._options;
			}
		}

		#endregion

		#region IComparable Members

		/// <summary>
		/// Options are ignored, so two qualifiers that differ only in options compare as 0 while
		/// Equals is false. string.CompareTo is culture-sensitive, and an argument that is not a
		/// QualifierClass throws even if it implements IQualifier.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj == null)
			{
				// A null value means that this object is greater.
				return 1;
			}
			else if (!(obj is Melmedex.EngineeringData.Core.QualifierClass))
				throw new ArgumentException("Object is not a Qualifier.");

			if (this == obj)
				return 0;

			QualifierClass compareToiQual =
				obj as QualifierClass;

			int compareVal = this._name.CompareTo(compareToiQual._name);

			if (compareVal == 0)
			{
				compareVal = this._qualification.CompareTo(compareToiQual._qualification);
			}
			return compareVal;
		}

		#endregion
	}
}
