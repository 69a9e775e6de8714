using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melviren.TabularData;
using Melmedex.EngineeringData.Core;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Material
{
	[Guid("095E33B0-9A85-4cbc-A5A4-A90A7B7F8DBA")]
	[Serializable]
	public class MaterialClass : EDBaseClass, IMaterial, IComparable
	{
		/// <summary>
		/// Taken around GUID creation in both constructors, so every new instance gets its transfer
		/// ID under the same class-wide lock.
		/// </summary>
		protected static readonly object classLock = new Object(); // To control the start up
		protected static readonly object IdCounterLock = new Object();// To control IdCounter
		/// <summary>
		/// Shared by all instances. It starts at 1, and CounterConstruct wraps it back to 1, so
		/// this counter never hands out 0.
		/// </summary>
		private static uint _idCounter = 1; // The unique ID of this class for each instance
		protected String _name = String.Empty;
		protected String _description = String.Empty;
		protected String _nameInSource = String.Empty;
		protected String _glossary = String.Empty;
		protected String _source = String.Empty;
		protected MaterialPropertyCollClass _properties;
		// If this flag is true, the material is created by the reader and it requires ref temp
		// material property to be saved. Otherwise, it is not. 
		protected bool _refTempAddedByReader = false;
		/// <summary>
		/// Both constructors replace this with a new GUID string. ResetDataTransferID can replace
		/// it later.
		/// </summary>
		protected String _dataTransferID = String.Empty;	// This ID will be generated in the constructor.
		/// <summary>
		/// Stays null until the first AddPreviousTransferId call. GetPreviousTransferIDsCount
		/// reports 0 while it is null.
		/// </summary>
		protected List<String> _previousTransferIds;	// List of previous transfer IDs.
		/// <summary>
		/// Clone can share this set by reference with another MaterialClass, so a later
		/// AddLookUpData on either material is seen by both.
		/// </summary>
		protected HashSet<LookUpId> _lookUpIds;
		private bool _disposed;


		/// <summary>
		/// Constructor of MaterialClass
		/// </summary>
		public MaterialClass()
		{
			lock (classLock)
			{
				_dataTransferID = Guid.NewGuid().ToString();	// This ID will be generated in the constructor.
			}
			// Runs after the ID is set, because initialize resets only names and properties and
			// leaves the transfer ID alone.
			this.initialize();
		}

		/// <summary>
		/// Constructor of MaterialClass
		/// </summary>
		/// <param name="anotherMaterial">Material object to copy from.</param>

		public MaterialClass(IMaterial anotherMaterial)
		{
			lock (classLock)
			{
				_dataTransferID = Guid.NewGuid().ToString();	// This ID will be generated in the constructor.
			}
			this.initialize();
			// Clone starts from the freshly initialized, empty state. Passing null leaves the
			// material empty.
			this.Clone(anotherMaterial);
		}

		/// <summary>
		/// Resets every text field to empty and creates a new, unwatched property collection. It
		/// does not dispose the old collection, so callers that replace a live one must dispose it
		/// first, as Clone does.
		/// </summary>
		private void initialize()
		{
			_name = String.Empty;
			_glossary = String.Empty;
			_description = string.Empty;
			_nameInSource = string.Empty;
			_source = String.Empty;
			_properties = new MaterialPropertyCollClass();
		}

		#region Construct and dispose

		/// <summary>
		/// Derived class should override this method to implement the destruction on managed and unmanaged objects.
		/// Here, _properties should be dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!this._disposed)
			{
				if (disposing)
				{
					DisposeManagedObjects();
				}
				// Drops one level of the watch count. This detaches _properties only when that
				// level was the last one.
				WatchChildren = false;
			}
			// Set outside the check, so a second Dispose call skips DisposeManagedObjects and
			// still reaches the base.
			this._disposed = true;
			base.Dispose(disposing);
		}

		private void DisposeManagedObjects()
		{
			_properties.Dispose();
		}
		/// <summary>
		/// IDs wrap to 1 after 4294967294 is handed out. UInt32.MaxValue itself is never assigned,
		/// and after a wrap IDs can repeat.
		/// </summary>
		protected override void CounterConstruct()
		{
			lock (IdCounterLock)
			{
				if (_idCounter == UInt32.MaxValue)
				{
					_idCounter = 1;
					TraceWrapper.WriteLine("\n MaterialClass ID reached MaxValue");
				}
				ID = _idCounter++;
			}
		}

		/// <summary>
		/// A nesting count, not a flag. Each true adds one and each false removes one, so nested
		/// suspend/restore pairs such as the one in Clone balance out.
		/// </summary>
		private uint _watchChildren = 0;

		/// <summary>
		/// Whether to watch on the child class:_properties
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
					_watchChildren++;
				}
				else
				{
					// Setting false at zero does nothing and raises no watch change, so extra
					// false calls cannot underflow the count.
					if (_watchChildren == 0)
					{
						return;
					}
					_watchChildren--;
				}
                // The child is attached only on the move from 0 to 1 and detached only on the move
                // from 1 to 0. Further nesting levels do not register it again.
                if (value && _watchChildren == 1)
                {
                    this.AddChildDataMemberToWatch(this._properties);
                }
                if (_watchChildren == 0)
                {
                    this.RemoveChildDataMemberFromWatchList(this._properties);
                }
			}
		}


		/// <summary>
		/// Get called when child data member has changed and raise an event to parent.
		/// </summary>
		protected override void ChildDataMemberModified(Object sender, DataModifiedEventArgs args)
		{
			// Only direct changes to the property collection are re-raised under the collection's
			// name. Changes passed up from deeper children go to the base handler.
			if (object.ReferenceEquals(sender, _properties) && !args.CausedByChildModification)
			{
				DataModifiedEventArgs newArgs = new DataModifiedEventArgs((sender as object).ToString(), args);
                OnDataModified(newArgs);
				return;
			}
            base.ChildDataMemberModified(sender, args);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Indicate whether it is created by the Reader and it requires a ref temp to save.
		/// Otherwise, the ref temp if added by the reader is not needed to be saved. 
		/// </summary>
		public bool RefTempAddedByReader
		{
			get
			{
				return _refTempAddedByReader;
			}
			set
			{
				_refTempAddedByReader = value;
			}
		}

        /// <summary>
        /// Get/Set name of the Material
        /// </summary>
        public String DisplayName
		{
			get
			{
				return _name;
			}
			set
			{
				if (this.DisplayName != value)
				{
					_name = value;
					// The first display name also fills an empty NameInSource. Later renames leave
					// NameInSource alone once it has a value.
					if (_nameInSource == null || _nameInSource == string.Empty)
						_nameInSource = value;
					OnDataModified(new DataModifiedEventArgs("DisplayName", null));
				}
			}
		}

		/// <summary>
		/// Get/Set glossary of the Material
		/// </summary>
		public String Glossary
		{
			get
			{
				return _glossary;
			}
			set
			{
				// If this method is called when the _glossary is null
				// this.Glossary == value will be automatically interpreted as string.Empty == null
				// So that the dirty flag will not be raised.
				if (this.Glossary != value)
				{
					// Null is stored as empty, so Glossary never returns null once it has been set
					// through this property.
					if (value == null)
					{
						_glossary = string.Empty;
					}
					else
					{
						_glossary = value;
					}
					OnDataModified(new DataModifiedEventArgs("Glossary", null));
				}
			}
		}

		/// <summary>
		/// Get/Set description of the Material
		/// </summary>
		public String Description
		{
			get
			{
				return _description;
			}
			set
			{
				if (Description != value)
				{
					_description = value;
					OnDataModified(new DataModifiedEventArgs("Description", null));
				}
			}
		}

        /// <summary>
        /// Get/Set name of the Material in the Source
        /// </summary>
        public String NameInSource
		{
			get
			{
				return _nameInSource;
			}
			set
			{
				if (this.NameInSource != value)
				{
					_nameInSource = value;
					OnDataModified(new DataModifiedEventArgs("NameInSource", null));
				}
			}
		}

		/// <summary>
		/// Get/Set name of the Material Source
		/// </summary>
		public String Source
		{
			get
			{
				return _source;
			}
			set
			{
				if (this.Source != value)
				{
					_source = value;
					OnDataModified(new DataModifiedEventArgs("Source", null));
				}
			}
		}
		
		/// <summary>
		/// Get Material Properties
		/// </summary>
		public IMaterialPropertyColl MaterialProperties
		{
			get
			{
				return _properties;
			}
		}

		/// <summary>
		/// Get/Set the ID used for data transfer between client and service.
		/// </summary>
        public String DataTransferID
        {
            get
            {
                return _dataTransferID;
            }
            set
            {
				// Null or empty skips the GUID check and is stored as is. Any other value must
				// parse as a GUID.
				if (!string.IsNullOrEmpty(value))
				{
					try
					{
						// Used only for its parse exception. The parsed value is discarded.
						Guid loi = new Guid(value);
					}
					catch
					{
						StandardMessageEvent newMessage = new StandardMessageEvent(MessageType.Error, Melmedex.Core.Locale.Message.Format("Invalid material datatransfer ID"), Message.Format("EngineeringData"),
							  this.DisplayName + Message.Format(" material has invalid datatransfer ID. This may cause problem with material assignment for part and layered sections in Mechanical. Please reassign the material to fix the problem."));
						EventManager.FrameworkInstance.PublishAndWait(newMessage);
						// A value that is not a GUID is reported and rejected. The previous ID
						// stays in place and no modification event is raised.
						return;
					}
				}
                if (this.DataTransferID != value)
                {
                    _dataTransferID = value;
                    OnDataModified(new DataModifiedEventArgs("DataTransferID", null));
                }
            }
        }
		
        /// <summary>
        /// Resets the transfer id to a new value.
        /// </summary>
        public void ResetDataTransferID()
        {
            // Unlike the setter, this changes the ID without raising a DataModified event.
            this._dataTransferID = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Get the count of previous transfer IDs.
		/// </summary>
		public int GetPreviousTransferIDsCount()
		{
			  if (_previousTransferIds != null)
				  return _previousTransferIds.Count;
			  return 0;
		}
		
        /// <summary>
		/// Get previous transfer IDs based on the index.
		/// </summary>
		public string GetPreviousTransferID(int index)
		{
			  return _previousTransferIds[index];
		}
		
		/// <summary>
		/// Reset the previous transfer ids to default vale (null).
		/// </summary>
		public void ResetPreviousTransferIds()
		{
			 _previousTransferIds = null;
		}
		
		/// <summary>
		/// Add the id to the list of previous transfer ids.
		/// </summary>
		public void AddPreviousTransferId(string transferId)
		{
			 // Null or empty IDs are ignored. Duplicate IDs are kept.
			 if (String.IsNullOrEmpty(transferId)) return;
			 if (_previousTransferIds == null)
				 _previousTransferIds = new List<string>();
			 _previousTransferIds.Add(transferId);
		}
		#endregion 
		
		
		/// <summary>
		/// Clear field values and copy values from another IMaterial object.
		/// </summary>
		/// <param name="anotherMaterial">Material object to copy from.</param>
		public void Clone(IMaterial anotherMaterial)
		{
			// Copying from itself would clear its own properties in RemoveAll before reading them.
			if (anotherMaterial == this)
			{
				return;
			}

			bool savedState = this.WatchChildren;
			// Watching is suspended so the bulk changes below do not raise an event for each
			// child. The saved state is restored on both exit paths.
			WatchChildren = false;
			// Clear values reinitialize
			if (anotherMaterial == null)
			{
				// The null path never starts a batch update, so EndBatchUpdate must not be called
				// here.
				this.DisposeManagedObjects();
				this.initialize();
				WatchChildren = savedState;
				return;
			}
			base.BeginBatchUpdate();
			MaterialClass matObj = anotherMaterial as MaterialClass;
			if (matObj != null)
			{
				// The lookup set is shared, not copied. A non-MaterialClass source leaves the
				// current set untouched.
				_lookUpIds = matObj.LookUpData;
			}
			DisplayName = anotherMaterial.DisplayName;
			Source = anotherMaterial.Source;
			NameInSource = anotherMaterial.NameInSource;
			Description = anotherMaterial.Description;
			Glossary = anotherMaterial.Glossary;
			this.RefTempAddedByReader = anotherMaterial.RefTempAddedByReader;

			// Existing properties are removed, not disposed, before the source properties are
			// copied into new entries in the same order.
			if (this._properties != null)
			{
				this._properties.RemoveAll();
			}
			else // should be null
			{
				this._properties = new MaterialPropertyCollClass();
			}
			for (int count = 0; count < anotherMaterial.MaterialProperties.Count; count++)
			{
				IMaterialProperty matPropObj = anotherMaterial.MaterialProperties.Get(count);
				IMaterialProperty newMatProp = this._properties.AddNew();
				newMatProp.Clone(matPropObj);
			}
			WatchChildren = savedState;
			EndBatchUpdate();
		}

		/// <summary>
		/// provide a more defined comparison of MaterialObj
		/// and the calling object.
		/// </summary>
		/// <param name="MaterialObj">object to compare against (the input)</param>
		/// <returns>if true, the two objects are the same, if false, the two object can not be interchanged because there is a difference between them</returns>
		public bool EqualsTo(IMaterial MaterialObj)
		{
			// The result is also kept for GetLastState. Every return path sets EDChangedType and
			// EDChangedTypeName.
			EDChangedType = EnumEDChangedType.NOTCHANGED;
			EDChangedTypeName = string.Empty;

			if (null == MaterialObj || null == MaterialObj)
			{
				EDChangedType = EnumEDChangedType.RECEIVEDNULLPOINT;
				EDChangedTypeName = string.Empty;
				return false;
			}

			MaterialClass compareObj = MaterialObj as MaterialClass;
			if (null == compareObj || null == compareObj)
			{
				EDChangedType = EnumEDChangedType.RECEIVEDNULLPOINT;
				EDChangedTypeName = string.Empty;
				return false;
			}

			bool isEqual = true;

			// Property differences are checked first and prefixed with this material's name, for
			// example "Steel::Density". The name check is reached only when the properties match.
			if (!_properties.EqualsTo(compareObj._properties))
			{
				string changedTypeName;
				isEqual = _properties.GetLastState(out EDChangedType, out changedTypeName);
				EDChangedTypeName = _name + "::" + changedTypeName;
				return isEqual;
			}

			if (_name != compareObj._name)
			{
				EDChangedType = EnumEDChangedType.CHANGENAME;
				EDChangedTypeName = _name;
				return false;
			}

			return isEqual;
		}
		
		/// <summary>
		/// Two materials match when one's display name equals the other's NameInSource, or when
		/// either glossary holds "&lt;&lt;name&gt;&gt;" for the other's NameInSource. Failing that,
		/// they match when both glossaries share any "&lt;&lt;token&gt;&gt;".
		/// </summary>
		public static bool IsSameGlossaryName(IMaterial left, IMaterial right)
		{
			if ((left == null) || (right == null))
				return false;

			if ((left.DisplayName == right.NameInSource) ||
				(left.Glossary.Contains("<<" + right.NameInSource + ">>")) ||
				(right.Glossary.Contains("<<" + left.NameInSource + ">>")))
				return true;

			// Splitting "<<A>><<B>>" on "<<" gives "A>>" and "B>>". Each of these is searched in
			// the right glossary with "<<" put back in front.
			foreach (string s in left.Glossary.Split(new string[]{"<<"}, StringSplitOptions.RemoveEmptyEntries))
			{
				if (s.EndsWith(">>"))
				{
					if (right.Glossary.Contains("<<" + s))
						return true;
      }
			}
			return false;
    }
    
        /// <summary>
        /// Get the last state of a MaterialObj after a call to the EqualsTo function.
        /// </summary>
        /// <param name="Status">can be of any of the following value:
        /// 				EnumEDChangedType.NOTCHANGED
        ///					EnumEDChangedType.RECEIVEDNULLPOINT
        ///					EnumEDChangedType.CHANGENAME
        ///					EnumEDChangedType.NORMALADDPROPERTIES
        ///					EnumEDChangedType.UNNORMALADDPROPERTIES
        ///					EnumEDChangedType.DELETEDPROPERTIES
        ///					EnumEDChangedType.DELETEALLPROPERTIES
        ///					EnumEDChangedType.MODIFIEDPROPERTIES
        /// </param>
        /// <param name="StatusText">the name of the item in which a difference was found</param>
        /// <returns>true if the last state is not a difference</returns>
        public bool GetLastState(out EnumEDChangedType Status, out String StatusText)
		{
			Status = EDChangedType;
			StatusText = EDChangedTypeName;

      // Codes that are whole multiples of 100 mean no difference. For example, 200 gives true and
      // 201 gives false.
      return (((int)EDChangedType % 100) == 0);
		}
    
        /// <summary>
        /// Looks up the property only to fail early with a clear message. With addAllPropertyData
        /// set, no qualifiers are built, so every property data is copied.
        /// </summary>
        public IMaterialProperty IncludeProperty(IMaterial masterMaterial, string name, string definitionMethod, string behavior, bool addAllPropertyData)
		{
			if (masterMaterial == null)
				throw new System.ArgumentNullException("The master material is null.");

			IMaterialProperty matProperty = masterMaterial.MaterialProperties.GetByType(name);

			if (matProperty == null)
				throw new System.ArgumentException("The specified property - " + name + " does not exist.");

			IQualifierColl reqdQualifierColl = null;
			if (addAllPropertyData == false)
				reqdQualifierColl = QualifierConsolidation(null, definitionMethod, behavior, null);

			return this.IncludeProperty2(masterMaterial, name, reqdQualifierColl, addAllPropertyData);
		}

		/// <summary>
		/// Returns a new collection and never changes qualifierColl. Existing Definition and
		/// Behavior entries are overwritten only by non-empty arguments. Missing entries are
		/// created from the resolved values.
		/// </summary>
		public static IQualifierColl QualifierConsolidation(IMaterialProperty materialProperty, string definitionMethod, string behavior,
			IQualifierColl qualifierColl)
		{
			IQualifierColl mergedQualifierColl = (qualifierColl == null) ? new QualifierCollClass() :
				QualifierCollHelper.CreateQualifierColl(qualifierColl.Iterator);

			String tempDefinitionMethod = definitionMethod;
			String tempBehavior = behavior;

			// Without a property, null arguments become empty strings, so the created qualifiers
			// never hold null.
			if (materialProperty == null)
			{
				if (tempDefinitionMethod == null)
					tempDefinitionMethod = string.Empty;
				if (tempBehavior == null)
					tempBehavior = string.Empty;
			}
			else
			{
				// Include the specified property with the specified qualifications.
				tempDefinitionMethod = (string.IsNullOrEmpty(tempDefinitionMethod)) ? materialProperty.DefinitionMethod : tempDefinitionMethod;
				tempBehavior = (string.IsNullOrEmpty(tempBehavior)) ? materialProperty.Behavior : tempBehavior;

				// A single property data overrides both the arguments and the property-level
				// values.
				if (materialProperty.MaterialPropertyDatas.Count == 1)
				{
					// There is only one property data. The qualifications for it can be used
					// as the final value.
					IVariableTable pd = materialProperty.MaterialPropertyDatas.Get(0);
					tempDefinitionMethod = pd.DefinitionMethod;
					tempBehavior = pd.Behavior;
				}
			}

			QualifierClass definitionQC = mergedQualifierColl.GetByName("Definition") as QualifierClass;
			if (definitionQC == null)
			{
				definitionQC = mergedQualifierColl.AddNew() as QualifierClass;
				definitionQC.Name = "Definition";
				definitionQC.Qualification = tempDefinitionMethod;
			}
			else
			{
				if (!string.IsNullOrEmpty(definitionMethod))
				{
					definitionQC.Qualification = definitionMethod;
				}
			}

			QualifierClass behaviorQC = mergedQualifierColl.GetByName("Behavior") as QualifierClass;
			if (behaviorQC == null)
			{
				behaviorQC = mergedQualifierColl.AddNew() as QualifierClass;
				behaviorQC.Name = "Behavior";
				behaviorQC.Qualification = tempBehavior;
			}
			else
			{
				if (!string.IsNullOrEmpty(behavior))
				{
					behaviorQC.Qualification = behavior;
				}
			}

			// Remove some hidden qualifiers.
			foreach (String hidden in QualifierCollClass.GetHiddenQualifierNames())
			{
				IQualifier qualifier = mergedQualifierColl.GetByName(hidden);
				if (qualifier != null)
				{
					mergedQualifierColl.Remove(qualifier);
				}
			}

			return mergedQualifierColl;
		}

		/// <summary>
		/// Adds a copy of the named property from masterMaterial to this material. It then narrows
		/// the copy's property data to those matching reqQualColl, or to those with
		/// Definition/Behavior qualifiers when no qualifiers are given.
		/// </summary>
		public IMaterialProperty IncludeProperty2(IMaterial masterMaterial, string name, IQualifierColl reqQualColl, bool addAllPropertyData)
		{
			if (masterMaterial == null)
				throw new System.ArgumentNullException("The master material is null.");

			// Asking for all data and for a qualifier filter at the same time is contradictory, so
			// it is rejected.
			if (addAllPropertyData && reqQualColl != null && reqQualColl.Count > 0)
				throw new System.ArgumentException("The request to add all property data with a qualifier is not valid.");

			IMaterialProperty matProperty = masterMaterial.MaterialProperties.GetByType(name);

			if (matProperty == null)
				throw new System.ArgumentException("The specified property - " + name + " does not exist.");

			IMaterialProperty newMaterialProperty = MaterialProperties.AddNew();

			newMaterialProperty.Clone(matProperty);

			if (addAllPropertyData)
				return newMaterialProperty;
            
			bool isSameQualifiers = false;
			bool deleteAllPropertyData = false;


			if (reqQualColl != null && reqQualColl.Count > 0)
			{

				List<IMaterialPropertyData> nonMatchingPropertyData = new List<IMaterialPropertyData>();
				// Non-matching data are removed only if at least one item matched or carried
				// UserMat. If nothing matched, every item is kept.
				foreach (IMaterialPropertyData pd in newMaterialProperty.MaterialPropertyDatas)
				{
					// Ignore the material property data that contains the UserMat because it
					// is not supported at this time. This branch will be removed once 'USERMAT' is supported in Mechanical.
					if (pd.GetQualifierByName("UserMat") != null)
					{
						deleteAllPropertyData = true;
						continue;
					}

					bool isIgnorePropertyData = false;
					IQualifierIter iter = reqQualColl.Iterator;
					while (iter.MoveNext())
					{
						IQualifier requestQualifier = iter.Current;

						IQualifier localQualifier = pd.QualifierColl.GetByName(requestQualifier.Name);
						if (localQualifier == null)
						{
							isIgnorePropertyData = true;
							break;
						}
						// A mismatched value is accepted when the local qualifier lists it as an
						// option, or when the local value is "int" and the request parses as an
						// integer. The local qualifier is then rewritten to the requested value.
						if (localQualifier.Qualification != requestQualifier.Qualification)
						{
							if (localQualifier.QualificationOptions.Contains(iter.Current.Qualification))
							{
								(localQualifier as QualifierClass).Qualification = requestQualifier.Qualification;
							}
							else
							{
								int convetedToInt;
								if (int.TryParse(requestQualifier.Qualification, out convetedToInt) && localQualifier.Qualification == "int")
								{
									(localQualifier as QualifierClass).Qualification = requestQualifier.Qualification;
								}
								else
								{
									isIgnorePropertyData = true;
								}
							}
						}
					}
					if (isIgnorePropertyData == true)
					{
						nonMatchingPropertyData.Add(pd);
					}
					else
					{
						deleteAllPropertyData = true;
						continue;
					}
				}



				if (deleteAllPropertyData == true)
				{
					foreach (IMaterialPropertyData pd in nonMatchingPropertyData)
					{
						newMaterialProperty.MaterialPropertyDatas.Remove(pd);
					}
				}
			} 
			else
			{
				// With no filter, data carrying Definition or Behavior are removed only when some
				// data carry neither of them.
				QualifierCollClass refQualColl = null;
				isSameQualifiers = true;

				List<IMaterialPropertyData> propertyDatasToDelete = new List<IMaterialPropertyData>();
				foreach (IMaterialPropertyData pd in newMaterialProperty.MaterialPropertyDatas)
				{
					IQualifier definition = pd.QualifierColl.GetByName("Definition");
					IQualifier behavior = pd.QualifierColl.GetByName("Behavior");

					if (definition == null && behavior == null)
					{
						deleteAllPropertyData = true;
						isSameQualifiers = false;
					}
					else
					{
						propertyDatasToDelete.Add(pd);
					}

					if (isSameQualifiers == true)
					{
						// Keep copy of the first completion as the comparer.

						if (refQualColl == null)
						{
							refQualColl = pd.QualifierColl as QualifierCollClass;
						}
						else
						{
							// Every item is compared with the first item's qualifiers. One
							// mismatch keeps isSameQualifiers false for the rest of the loop.
							isSameQualifiers = refQualColl.Equals2(pd.QualifierColl);
						}
					}
				}

				// if there are PD in "propertyDatasToDelete", then delete them.
				if (deleteAllPropertyData == true)
				{
					foreach (IMaterialPropertyData pd in propertyDatasToDelete)
					{
						newMaterialProperty.MaterialPropertyDatas.Remove(pd);
					}
				}

			}

			// Copies the first remaining data's qualifiers up to the property level. This assumes
			// at least one property data remains.
			if ((deleteAllPropertyData == true) || (isSameQualifiers == true))
			{
				// Replicate the qualifiers of the first property data on the material property level.
				foreach (IQualifier q in newMaterialProperty.MaterialPropertyDatas.Get(0).QualifierColl)
				{
					IQualifier newPropertyQualifier = newMaterialProperty.QualifierColl.GetByName(q.Name);
					if (newPropertyQualifier == null)
					{
						newPropertyQualifier = newMaterialProperty.QualifierColl.AddNew();
						(newPropertyQualifier as QualifierClass).Name = q.Name;
					}
					(newPropertyQualifier as QualifierClass).Qualification = q.Qualification;
					(newPropertyQualifier as QualifierClass).QualificationOptions.Add(q.QualificationOptions);
				}
			}

			// Clean up all the property data of minOccurrences 0.
			// That should be deleted.
			List<IMaterialPropertyData> nonRequiredPropertyData = new List<IMaterialPropertyData>();
			foreach (IMaterialPropertyData pd in newMaterialProperty.MaterialPropertyDatas)
			{
				// Data that need no occurrences now or later are set aside. They are removed after
				// the renaming pass so that pass still sees them.
				if (pd.MinOccurrences == 0 && pd.InitialOccurrences == 0)
				{
					nonRequiredPropertyData.Add(pd);
					continue;
				}

				// If the min occurrence and max occurrence are not the same and append format is provided.
				if (pd.MinOccurrences != pd.MaxOccurrences && !string.IsNullOrEmpty(pd.AppendFormat))
				{
					string typeNameStarting = pd.TypeName;
					// start checking the type name name with the given appending format.
					int start = 1;
					bool isEscapedCharactersFound = false;
					String appendPattern = Util.GetAppendFormat(pd.AppendFormat, out isEscapedCharactersFound);
					// Numbering starts at 1 and increases until no data with that type name
					// exists. For example, with a format giving "Name 1" and "Name 1" taken, the
					// item becomes "Name 2".
					if (isEscapedCharactersFound == false)
					{
						while (true)
						{
							String cmbText = string.Format(typeNameStarting + appendPattern, start++);
							IVariableTable vtObj = newMaterialProperty.MaterialPropertyDatas.GetByQualifier(cmbText, reqQualColl, false, true);
							if (vtObj == null)
							{
								pd.TypeName = cmbText;
								break;
							}
						}
					}
				}
			}

			// If every remaining item is non-required, items whose qualifiers equal the property's
			// qualifiers survive, so the property is not left empty.
			bool completeRemovalOfNonRequiredPropertyData =
				(nonRequiredPropertyData.Count == newMaterialProperty.MaterialPropertyDatas.Count);
            foreach (var item in nonRequiredPropertyData)
            {

                // When all property data are non-required, keep those whose qualifiers
                // match the qualifiers of the material property.
                if (!completeRemovalOfNonRequiredPropertyData ||
                    !item.QualifierColl.Equals(newMaterialProperty.QualifierColl))
                {
                    newMaterialProperty.MaterialPropertyDatas.Remove(item);
                }
            }

			foreach (IMaterialPropertyData pd in newMaterialProperty.MaterialPropertyDatas)
			{
				Utility.RemoveVariables(pd);
			}

			// Create extra copies of the MaterialProperty for each Data Set instance.
			int numOfDataSets = 1;
			IQualifier dataSetInfoQualifier = newMaterialProperty.QualifierColl.GetByName("Data Set Information");
			if (dataSetInfoQualifier != null)
				numOfDataSets = Util.DataSetInformation.MinimumOccurrences(dataSetInfoQualifier);
			// The property already holds data set 1. Copies of that snapshot are appended with
			// "Data Set" set to 2 through numOfDataSets. For example, a minimum of 3 adds two
			// copies of each data.
			if (numOfDataSets > 1)
			{
				IMaterialProperty tempProperty = new MaterialPropertyClass();
				tempProperty.Clone(newMaterialProperty);

				for (int propertyCopyCount = 2; propertyCopyCount <= numOfDataSets; propertyCopyCount++)
				{
					foreach (IMaterialPropertyData pd in tempProperty.MaterialPropertyDatas)
					{
						IMaterialPropertyData pdCopy = (IMaterialPropertyData)new MaterialPropertyDataClass();
						pdCopy.Clone(pd);
						IQualifier propertyDataCopyQualifier = pdCopy.QualifierColl.GetByName("Data Set");
						(propertyDataCopyQualifier as QualifierClass).Qualification = propertyCopyCount.ToString();
						newMaterialProperty.MaterialPropertyDatas.Add(pdCopy);
					}
				}
			}

			return newMaterialProperty;
		}
		
		public void AddToIsLockedBy(String consumerName)
		{
		}

		/// <summary>
		/// Membership depends on LookUpId equality over the three IDs. Returns false while no
		/// lookup set exists.
		/// </summary>
		public bool HasLookUpData(string containerId, string fileId, string matId)
		{
			LookUpId lookId = new LookUpId();
			lookId.ContainerId = containerId;
			lookId.FileId = fileId;
			lookId.MatId = matId;

			return (_lookUpIds != null && _lookUpIds.Contains(lookId));
		}

		public void AddLookUpData(string containerId, string fileId, string matId)
		{
			LookUpId lookId = new LookUpId();
			lookId.ContainerId = containerId;
			lookId.FileId = fileId; 
			lookId.MatId = matId;

			if (_lookUpIds == null)
			{
				_lookUpIds = new HashSet<LookUpId>();
			}
			_lookUpIds.Add(lookId);
		}

		public void RemoveFromIsLockedBy(String consumerName)
		{
		}
		
        public HashSet<LookUpId> LookUpData
		{
			get { return _lookUpIds; }
		}

		
        public IMaterialProperty GetPropertyByType(String type) // eg: type is "Elasticity"
		{
			return _properties.GetByType(type);
		}

		protected EnumEDChangedType EDChangedType;
		protected String EDChangedTypeName;

		/// <summary>
		/// Get the hash code for the IMaterial.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Set extra data to the material property
		/// </summary>
		/// <param name="material">Material whose property of the same type supplies the data.</param>
		/// <param name="targetProperty">Property that receives the data.</param>
		/// <returns>true if a property of the same type was found</returns>
		public static bool SetExtraMetaData(IMaterial material, IMaterialProperty targetProperty)
		{
			if (material == null || targetProperty == null)
			{
				return false;
			}

			foreach (IMaterialProperty matProp in material.MaterialProperties)
			{
				if (MaterialPropertyClass.IsSameTypeName(matProp, targetProperty))
				{
					MaterialPropertyClass.SetExtraMetaData(matProp, targetProperty);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Set extra data to the material property.
		/// </summary>
		/// <param name="material">Material whose property of the same type supplies the data.</param>
		/// <param name="targetProperty">Property that receives the data.</param>
		public void SetExtraMetaDataNonStatic(IMaterial material, IMaterialProperty targetProperty)
		{
			SetExtraMetaData(material, targetProperty);
		}

		/// <summary>
		/// Returns the first property whose layout matches, or null. material must not be null.
		/// </summary>
		public static IMaterialProperty GetMatchedProperty(IMaterial material, IMaterialProperty targetProperty)
		{
			for (int i = 0; i < material.MaterialProperties.Count; i++)
			{
				if (MaterialPropertyClass.IsLayoutMatched(material.MaterialProperties.Get(i), targetProperty))
				{
					return material.MaterialProperties.Get(i);
				}
			}
			return null;
		}
        
        /// <summary>
		/// Get the datum for the given type, unit and interpolation temperature
		/// All inputs are mandatory. Currently supports only Young's Modulus, Poisson's Ratio, Shear Modulus
		/// and Bulk Modulus.
		/// </summary>
		/// <param name="type">Name of the type. Valid entries are Young's Modulus, Poisson's Ratio, Shear Modulus
		/// and Bulk Modulus</param>
		/// <param name="unit">Unit in which the output is needed.</param>
		/// <param name="interpolationTemperature">Interpolation Temperature of the datum to be extracted.</param>
		/// <returns>the datum, or null if it cannot be determined</returns>
		public IDatum GetIsotropicLinearElasticDatum(String type, String unit, IDatum interpolationTemperature)
        {
			String typeName = type;

			if (typeName != "Young's Modulus" && typeName != "Poisson's Ratio" && typeName != "Shear Modulus" && typeName != "Bulk Modulus")
				throw new System.ArgumentException("Not a valid istotropic linear elastic request");

			IMaterialProperty mpElasticity = this.GetPropertyByType("Elasticity");

			// The empty definition argument leaves definition unconstrained here, while Behavior
			// must be "Isotropic".
			IDatum ymDatum = ExtractDatum(mpElasticity, "Elasticity", "", "Isotropic", "Young's Modulus", "SI", interpolationTemperature);
			bool isYmDatumOk = (ymDatum != null);

			IDatum prDatum = ExtractDatum(mpElasticity, "Elasticity", "", "Isotropic", "Poisson's Ratio", "SI", interpolationTemperature);
			bool isPrDatumOk = (prDatum != null);

			IMaterialProperty mpBulkModulus = this.GetPropertyByType("Bulk Modulus");

			IDatum bmDatum = ExtractDatum(mpBulkModulus, "Bulk Modulus", "", "", "Bulk Modulus", "SI", interpolationTemperature);
			bool isBmDatumOk = (bmDatum != null);

			IMaterialProperty mpShearModulus = this.GetPropertyByType("Shear Modulus");

			IDatum smDatum = ExtractDatum(mpShearModulus, "Shear Modulus", "", "", "Shear Modulus", "SI", interpolationTemperature);
			bool isSmDatumOk = (smDatum != null);

			switch (type)
			{
				case "Young's Modulus":
					double outputYm;
					if (isYmDatumOk)
					{
						outputYm = ymDatum.Value;
					}
					else if (isBmDatumOk && isSmDatumOk)
					{
						// Example: K=166.67e9 Pa and G=76.92e9 Pa give E=9KG/(3K+G)=200e9 Pa.
						outputYm = (9 * bmDatum.Value * smDatum.Value) / (3 * bmDatum.Value +
							smDatum.Value);
					}
					else if (isSmDatumOk && isPrDatumOk)
					{
						outputYm = (2 * smDatum.Value * (1 + prDatum.Value));
					}
                    else if (isBmDatumOk && isPrDatumOk)
					{
						outputYm = (3 * bmDatum.Value * (1 - (2 * prDatum.Value)));
					}
					else
					{
						return null;
					}
					return new DatumClass(outputYm, "Pa").GetConvertedDatum(unit);

				case "Poisson's Ratio":
					double outputPr;
					if (isPrDatumOk)
					{
						outputPr = prDatum.Value;
					}
					else if (isYmDatumOk && isSmDatumOk)
					{
						// Example: E=200e9 and G=76.92e9 give ν=E/(2G)-1=0.3.
						outputPr = (ymDatum.Value / (2 * smDatum.Value)) - 1;
					}
					else if (isBmDatumOk && isSmDatumOk)
					{
						outputPr = (3 * bmDatum.Value - 2 * smDatum.Value) /
							(2 * (3 * bmDatum.Value + smDatum.Value));
					}
					else if (isBmDatumOk && isYmDatumOk)
					{
						outputPr = (3 * bmDatum.Value - ymDatum.Value) /
							(6 * bmDatum.Value);
					}
					else
					{
						return null;
					}
					return new DatumClass(outputPr, "").GetConvertedDatum(unit);

				case "Shear Modulus":
					double outputSm;
					if (isSmDatumOk)
					{
						outputSm = smDatum.Value;
					}
					else if (isYmDatumOk && isPrDatumOk)
					{
						// Example: E=200e9 and ν=0.3 give G=200e9/2.6=76.92e9 Pa.
						outputSm = (ymDatum.Value / (2 + (2 * prDatum.Value)));
					}
					else if (isBmDatumOk && isPrDatumOk)
					{
						outputSm = (3 * bmDatum.Value * ((1 - (2 * prDatum.Value)) /
							(2 + (2 * prDatum.Value))));
					}
					else if (isBmDatumOk && isYmDatumOk)
					{
						outputSm = (3 * bmDatum.Value * ymDatum.Value) /
							(9 * bmDatum.Value - ymDatum.Value);
					}
					else
					{
						return null;
					}
					return new DatumClass(outputSm, "Pa").GetConvertedDatum(unit);

				case "Bulk Modulus":
					double outputBm;
					if (isBmDatumOk)
					{
						outputBm = bmDatum.Value;
					}
					else if (isYmDatumOk && isSmDatumOk)
					{
						outputBm = (ymDatum.Value * smDatum.Value) / (3 *
							(3 * smDatum.Value - ymDatum.Value));
					}
					else if (isSmDatumOk && isPrDatumOk)
					{
						outputBm = (2 * smDatum.Value * (1 + prDatum.Value) / (3 * (1 - (2 * prDatum.Value))));
					}
                    else if (isYmDatumOk && isPrDatumOk)
					{
                        // Example: E=200e9 and ν=0.3 give K=200e9/(3×0.4)=166.67e9 Pa. ν=0.5 makes
                        // the divisor zero.
                        outputBm = ymDatum.Value / (3 * (1 - 2 * prDatum.Value));
					}
					else
					{
						return null;
					}
					return new DatumClass(outputBm, "Pa").GetConvertedDatum(unit);

				default:
					throw new System.ArgumentException("Not a valid istotropic linear elastic request");
			}
		}

		/// <summary>
		/// interpolationTemperature must not be null whenever matching property data exist. A null
		/// property, no matching data, or no interpolated value all give null.
		/// </summary>
		internal IDatum ExtractDatum(IMaterialProperty objMaterialProperty, String propertyDataName, String propertyDataDefinition, String propertyDataBehavior,
					 String variableName, String unit, IDatum interpolationTemperature)
		{
			if (objMaterialProperty == null)
				return null;

			IMaterialPropertyData materialPropertyDataItem = objMaterialProperty.GetMaterialPropertyDataByQualifier(
				propertyDataName, QualifierCollHelper.CreateQualifierColl(propertyDataDefinition, propertyDataBehavior));

			if (materialPropertyDataItem != null)
			{
				IDatum resultDatum =
					materialPropertyDataItem.GetInterpolatedDatum(interpolationTemperature.Value,
																 interpolationTemperature.Unit,
																 variableName,
																 unit);
				if (resultDatum != null)
					return resultDatum;
			}
			return null;
		}

		#region IMaterial Members

        uint IMaterial.ID
        {
            get { return this.ID; }
            set
            {
                this.ID = value;
            }
        }

		#endregion


        /// <summary>
        /// Orders materials by name with culture-sensitive string comparison. Null sorts before any
        /// material, and other types throw.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            if (!(obj is MaterialClass))
                throw new ArgumentException("Object is not a MaterialClass.");

            if (this == obj)
                return 0;

            MaterialClass materialObj = obj as MaterialClass;
            return _name.CompareTo(materialObj._name);
        }
	}
}
