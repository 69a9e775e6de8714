using System;
using Melmedex.EngineeringData.Core;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using Melmedex.Math;
using Melviren.TabularData;
using Melviren.ComponentSystem;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;


namespace Melmedex.EngineeringData.Material
{
	/// <summary>
	/// Two lookup keys are equal when all three ids match by ordinal string comparison; two null
	/// ids count as equal.
	/// </summary>
	[Serializable()]
	public class LookUpId
	{
		public string FileId { get; set; }
		public string MatId { get; set; }
		public string ContainerId { get; set; }

		protected bool Equals(LookUpId other)
		{
			return string.Equals(ContainerId, other.ContainerId) && string.Equals(FileId, other.FileId) && string.Equals(MatId, other.MatId);
		}

		public override int GetHashCode()
		{
			// The multiply-by-397 and XOR chain is allowed to overflow and wrap instead of
			// throwing. It uses the same three fields as Equals, so equal keys always hash alike.
			unchecked
			{
				var hashCode = (ContainerId != null ? ContainerId.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (FileId != null ? FileId.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (MatId != null ? MatId.GetHashCode() : 0);
				return hashCode;
			}
		}

		public override bool Equals(object obj)
		{
			var info = obj as LookUpId;
			if (info != null)
			{
				return this.Equals(info);
			}

			return false;
		}
	}

	/// <summary>
	/// Materials Collection object (List of materials, can contain any category of material items)
	/// </summary>
	/// 
	[Serializable, GuidAttribute("5E90C480-0190-44ec-9173-4698E3A76449")]
	public class MaterialCollClass : GenericCollectionImpl<IMaterial>, IMaterialColl, ICollectionCpp
	{
		protected static readonly Object IdCounterLock = new Object();
		private static uint _idCounter = 1;

		private Dictionary<string, IMaterial> _DefaultMaterials;
		protected EnumEDChangedType EDChangedType;
		protected String EDChangedTypeName;

		/// <summary>
		/// Constructor
		/// </summary>
		public MaterialCollClass()
		{
			_DefaultMaterials = new Dictionary<string, IMaterial>();
		}

		private bool _disposed;

		protected override void Dispose(Boolean disposing)
		{
			if (!_disposed)
			{
				_DefaultMaterials.Clear();
			}
			_disposed = true;
			base.Dispose(disposing);
		}

		protected override void CounterConstruct()
		{
			lock (IdCounterLock)
			{
				// The shared counter wraps back to 1 rather than reaching MaxValue, so 0 is never
				// handed out. After a wrap, IDs can repeat among collections that are still alive.
				if (_idCounter == UInt32.MaxValue)
				{
					_idCounter = 1;
					TraceWrapper.WriteLine("\n MaterialCollClass ID reached MaxValue");
				}
				ID = _idCounter++;
			}
		}

		public IMaterial GetByLookUp(string schematicId, string fileId, string matId)
		{
			// Returns the first match in collection order, or null if nothing matches.
			return _items.FirstOrDefault(mat => mat.HasLookUpData(schematicId, fileId, matId));
		}

		/// <summary>
		/// Create a new Material
		/// </summary>
		/// <returns>Created Material</returns>
		/// 
		public override IMaterial AddNew()
		{
			IMaterial newMaterial = new MaterialClass();
			Add(newMaterial);
			return newMaterial;
		}


		/// <summary>
		/// Gets the material with the specified name
		/// </summary>
		/// <param name="name">Name of the Material</param>
		/// <returns>Material</returns>
		/// <remarks>
		/// Five ways to get a material by name.
		/// 1. Material Title. ex. "Structural Steel"
		/// 2. Material ID. ex. "7c107a8b-8c6a-417f-895c-642c5f3e86ec"
		/// 3. Material Glossary. ex. "<<Structural Steel>>"
		/// 4. Material Internal Name. ex. "@SteelSS" 
		/// 5. Material LookUp::FileId::MatId
		/// </remarks>
		public override IMaterial GetByName(string name)
		{
			// Get if any match in Display Name
			foreach (IMaterial item in _items)
			{
				// The match order matters: an exact display name wins over an ID, glossary, locale
				// or lookup match on another item. The name must not be null, because its Length
				// is read below.
				if (item.DisplayName == name)
					return item;
			}

			// Get the element by DataTransferId
			if (name.Length == Guid.Empty.ToString().Length)
			{
				foreach (IMaterial item in _items)
				{
					if (item.DataTransferID == name)
						return item;
				}

			}
			// Get the element by Glossary name
			foreach (IMaterial item in _items)
			{
				if (item.Glossary.Contains("<<" + name + ">>"))
					return item;
			}
			//Get the element by locale name
			foreach (IMaterial item in _items)
			{
				if (name == Message.Format(item.DisplayName))
					return item;
			}

			// "a::b::c" splits into schematic "a", file "b" and material "c". Any other count of
			// parts gives null.
			string[] lookupIds = name.Split(new[] { "::" }, StringSplitOptions.None);

			if (lookupIds.Count() == 3)
			{
				return GetByLookUp(lookupIds[0], lookupIds[1], lookupIds[2]);
			}

			// Material with the specified name does not exist in the collection.
			return null;
		}

		/// <summary>
		/// Gets all the valid materials with by the specified name
		/// </summary>
		/// <param name="name">Name of the Material</param>
		/// <returns>Material</returns>
		/// <remarks>
		/// Three ways to get a material by name.
		/// 1. Material Title. ex. "Structural Steel"
		/// 2. Material ID. ex. "7c107a8b-8c6a-417f-895c-642c5f3e86ec"
		/// 3. Material Glossary. ex. "<<Structural Steel>>"
		/// </remarks>
		public IMaterialColl GetAllByName(string name)
		{
			// Each test adds its matches independently, so an item that matches in more than one
			// way appears more than once in the result.
			IMaterialColl retList = new MaterialCollClass();

			// Get if any match in Display Name
			foreach (IMaterial item in _items)
			{
				if (item.DisplayName == name)
					retList.Add(item);
			}

			// Get the element by DataTransferId
			if (name.Length == Guid.Empty.ToString().Length)
			{
				foreach (IMaterial item in _items)
				{
					if (item.DataTransferID == name)
						retList.Add(item);
				}

			}
			// Get the element by Glossary name
			foreach (IMaterial item in _items)
			{
				if (item.Glossary.Contains("<<" + name + ">>"))
					retList.Add(item);
			}
			return retList;
		}

		public string GetUniqueName(string name)
		{
			// A free name is returned unchanged. Otherwise the search below tries the base name,
			// then "base 2", "base 3" and so on, and returns the first one GetByName does not
			// find.
			if (GetByName(name) == null)
				return name;

			int num = 1;
			string value;
			string trimmedName = Util.GetTrimmedString(name, " #", out value);
			string oraginalName = Util.GetTrimmedString(trimmedName, " #", out value);
			bool found = false;
			// Find the current maximum material count
			if (trimmedName != oraginalName)
			{
				string trimmedname1;
				foreach (IMaterial item in this)
				{
					trimmedname1 = Util.GetTrimmedString(item.DisplayName, " #", out value);
					if (trimmedname1 == trimmedName)
					{
						found = true;
						// The trimmed suffix must parse as an integer, or int.Parse throws. The
						// search starts from the suffix of the first item whose trimmed name
						// matches.
						num = int.Parse(value);
						break;
					}
				}
			}
			if (!found)
				if (GetByName(trimmedName) == null)
					trimmedName = name;
			string lookForName;
			while (true)
			{
				lookForName = trimmedName;
				// A count of 1 means no suffix, so the bare name is tried first.
				if (num != 1)
					lookForName = lookForName + " " + num;
				if (GetByName(lookForName) == null)
					return lookForName;
				num++;
			}
		}

		/// <summary>
		/// Sets the default material for a given Type
		/// </summary>
		/// <param name="Type">Example : "StructuralSteel" for the defaulf Standard material</param>
		/// <param name="Material">For setting the Default Type</param>
		/// <seealso cref="GetDefault"/>
		public void SetDefault(string Type, IMaterial Material)
		{
			// There is at most one default per type. Passing a null material only clears the
			// current entry.
			if (_DefaultMaterials.ContainsKey(Type))
				_DefaultMaterials.Remove(Type);
			if (Material == null)
				return;
			// A default is always kept as a member of the collection.
			if (!_items.Contains(Material))
				_items.Add(Material);
			_DefaultMaterials.Add(Type, Material);
		}

		/// <summary>
		/// Gets the default material for a given Type
		/// </summary>
		/// <param name="Type">Example : "StructuralSteel" for the default Standard material</param>
		/// <returns>Material</returns>
		/// <seealso cref="SetDefault"/>
		public IMaterial GetDefault(string Type)
		{
			if (_DefaultMaterials.ContainsKey(Type))
			{
				IMaterial material;
				_DefaultMaterials.TryGetValue(Type, out material);
				return material;
			}
			return null;
		}

		/// <summary>
		/// Compares two Material Collection objects and returns the result is Equal (or) unequal.
		/// </summary>
		/// <param name="MaterialCollObj">Material Collection Object to Compare</param>
		/// <returns>Boolean flag, Represents Equal is True. Unequal as False</returns>
		public Boolean EqualsTo(IMaterialColl MaterialCollObj)
		{
			// The change state is reset on every call, so GetLastState reflects only the latest
			// comparison.
			EDChangedType = EnumEDChangedType.Equal;
			EDChangedTypeName = String.Empty;

			if (MaterialCollObj == null)
			{
				EDChangedType = EnumEDChangedType.InvalidObject;
				return false;
			}
			if (this == MaterialCollObj)
			{
				EDChangedType = EnumEDChangedType.Equal;
				return true;
			}

			MaterialCollClass TestMatColl = MaterialCollObj as MaterialCollClass;
			if (TestMatColl == null || !(TestMatColl is MaterialCollClass))
			{
				EDChangedType = EnumEDChangedType.InvalidObject;
				EDChangedTypeName = String.Empty;
				return false;
			}

			Boolean IsEqual = true;
			// A count mismatch is recorded but does not return yet. The defaults are still
			// compared, and the item loop then does not run because IsEqual is already false.
			if (Count > TestMatColl.Count)
			{
				EDChangedType = EnumEDChangedType.MaterialDeleteMaterial;
				IsEqual = false;
			}
			if (Count < TestMatColl.Count)
			{
				EDChangedType = EnumEDChangedType.MaterialAddMaterial;
				IsEqual = false;
			}

			if (_DefaultMaterials.Count != TestMatColl._DefaultMaterials.Count)
			{
				EDChangedType = (_DefaultMaterials.Count > TestMatColl._DefaultMaterials.Count) ? EnumEDChangedType.MaterialDeleteMaterial : EnumEDChangedType.MaterialAddMaterial;
				return false;
			}

			foreach (String key in _DefaultMaterials.Keys)
			{

				IMaterial RefMaterial;
				_DefaultMaterials.TryGetValue(key, out RefMaterial);
				IMaterial TestMaterial;
				// If the other collection has no default for this key, TestMaterial stays null and
				// is passed to EqualsTo.
				TestMatColl._DefaultMaterials.TryGetValue(key, out TestMaterial);
				if (!RefMaterial.EqualsTo(TestMaterial))
				{
					(RefMaterial as MaterialClass).GetLastState(out EDChangedType, out EDChangedTypeName);
					return false;
				}
			}

			List<IMaterial> RefMatList = new List<IMaterial>();
			List<IMaterial> TestMatList = new List<IMaterial>();

			foreach (IMaterial item in this)
				RefMatList.Add(item);

			foreach (IMaterial item in TestMatColl)
				TestMatList.Add(item);

			// Both lists are sorted so items are paired by sort order, not by insertion order.
			// This requires the materials to be comparable.
			RefMatList.Sort();
			TestMatList.Sort();

			for (int index = 0; (index < RefMatList.Count) && IsEqual; index++)
			{
				IsEqual = (IsEqual) ? RefMatList[index].EqualsTo(TestMatList[index]) : false;
				if (!IsEqual)
				{
					// On the first mismatch, the collection's change state is taken from that
					// material's own last comparison.
					IsEqual = (RefMatList[index] as MaterialClass).GetLastState(out EDChangedType, out EDChangedTypeName);
					break;
				}
			}
			return IsEqual;
		}
		///<summary>
		///Gets the last state of the comparison with respect to the reference object.
		///</summary>
		///<param name="Status">Comparison result State.</param>
		///<param name="StatusText">Comparison result State text.</param>
		///<seealso cref="T:EdUtlLib.EnumEDChangedType"/>
		public Boolean GetLastState(out EnumEDChangedType Status, out String StatusText)
		{
			Status = EDChangedType;
			StatusText = EDChangedTypeName;
			// A status code that is a whole multiple of 100 counts as an "equal" state. For
			// example, 200 gives true and 201 gives false.
			return ((int)EDChangedType % 100) == 0;
		}

		///<summary>
		///Add any IMaterial item into this collection.
		///</summary>
		/// <param name="item"> The item to add </param>
		public override void Add(IMaterial item)
		{
			// Null check is done within the base class, no need for it here.
			base.Add(item);
		}

		///<summary>
		///Verifies if a item which is in the IMaterial interface is located within the collection.
		///</summary>
		/// <param name="item">The item to verify can be in any of the included types</param>
		/// <returns><code>True</code> if the item is located inside the collection</returns>
		public override Boolean Contains(IMaterial item)
		{
			return base.Contains(item);
		}

		///<summary>
		///Get the item of the selected type from the collection. The item will be located at the exact place indicated at the index parameter.
		///</summary>
		/// <param name="index">An Integer With the placement of the item inside the collection</param>
		/// <returns>An item for the types which are included at the collection.</returns>
		public override IMaterial Get(int index)
		{
			return base.Get(index);
		}

		///<summary>
		///Deletes a material from the collection.
		///</summary>
		/// <param name="item">Material to be removed</param>
		public override void Remove(IMaterial item)
		{
			base.Remove(item);
		}
	}
}
