using System;

namespace Melmedex.AQWA.RemoteItf
{
	/// <summary>
	/// A separate type from the one of the same name in the aqwbremote namespace, so implementing
	/// one does not satisfy the other.
	/// </summary>
	public interface IAQWAParameterEventHandlers
	{
		// Called when the user adds a new parameter
		void OnCreateParameter(object sender, EventArgs eventArgs);

		// Called when an output parameter changes
		void OnOutputParameterChanged(object sender,  EventArgs eventArgs);

		// Called when the user removes a parameter
		void OnRemoveParameter(object sender,  EventArgs eventArgs);

		// Called when the value of parameter for 
		// CAD geometry is changed
		void OnCADParameterValueChanged(object sender,  EventArgs eventArgs);
	}

	[Serializable]
	public enum AQWAParameterAccess {eAQWAParameterInput,eAQWAParameterOutput}
}
