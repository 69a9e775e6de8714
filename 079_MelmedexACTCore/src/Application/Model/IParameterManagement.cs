using System.Linq;
using Melmedex.ACT.Core.SimData;

namespace Melmedex.ACT.Core.Application.Model
{
	/// <summary>
	/// interface for publish changing of input or output prameters values
	/// </summary>
	public interface IParameterManagement 
	{
		/// <summary>
		/// publish changing of output parameter
		/// </summary>
		void OutputParameterNotifyChange(SimProperty property);

		/// <summary>
		/// publish remove a paramter from a datamodel
		/// </summary>
		void RemoveParameter(SimProperty property);
	}
}
