using System.Text;

namespace Melmedex.EngineeringData.GUI.DialogBoxes
{
	/// <summary>
	/// The usual validation is used for on the fly validation during edit, but also for in between steps that are valid. In the dialogbox this can be resolved, but not otherwise.
	/// </summary>
	internal struct ValidationObject
	{
		/// <summary>
		/// The first invalid result wins: fields are taken from the other only while this one is
		/// still valid. Both valid gives the other's fields; both invalid keeps this one's. Being a
		/// struct, this changes the copy it is called on and returns it.
		/// </summary>
		public ValidationObject Combine(ValidationObject other)
		{
			// take reason and fix from the incorrect one, it they are not already filled
			StopChange = IsValid ? other.StopChange : StopChange;
			Message = IsValid ? other.Message : Message;
			Reason = IsValid ? other.Reason : Reason;
			Fix = IsValid ? other.Fix : Fix;
			IsValid = IsValid && other.IsValid;
			return this;
		}
		public bool IsValid { get; set; }

		public bool StopChange { get; set; }

		/// <summary>
		/// will be shown when hovering over the cell
		/// </summary>
		public string Message { get; set; }

		public string Reason { get; set; }

		public string Fix { get; set; }

		public string ErrorMessage
		{
			get
			{
				// Message, then Reason and Fix on their own lines when present.
				StringBuilder builder = new StringBuilder(Message);
				if (!string.IsNullOrEmpty(Reason))
					builder.Append("\n" + Reason);
				if (!string.IsNullOrEmpty(Fix))
					builder.Append("\n" + Fix);
				return builder.ToString();
			}
		}
	}
}
