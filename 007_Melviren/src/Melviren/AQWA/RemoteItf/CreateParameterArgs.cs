/*
 * Serializable event arguments that describe one parameter, using the access and type enums from
 * this namespace, and sort by id.
 */
using System;

namespace Melviren.AQWA.RemoteItf
{
	[Serializable]
	public class CreateParameterArgs : EventArgs, System.IComparable<CreateParameterArgs>
	{
		public string Name;
		public string id;
		public string folderDSId;
		public AQWAParameterAccess access;
		public AQWAParameterType type;
		public object Value;
		public string Unit;
		public string QuantityName;
		public string Expression;
		public string ExpressionID;
		public string UnitSystemName;
		public double MaxVal;
		public double MinVal;

        public CreateParameterArgs()
        {
            folderDSId = "";
        }
		/// <summary>
		/// Orders by id using string comparison, so this instance's id must be non-null or the call
		/// throws.
		/// </summary>
		public int CompareTo(CreateParameterArgs other)
		{
			return id.CompareTo(other.id);
		}
	}
}
