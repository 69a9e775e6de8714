/*
 * Lists notification kinds, from info and error to mail and time.
 */
namespace Melmedex.ACT.Core.UI
{
	public enum TypeNotification
	{
		Info,
		Warning,
		Success,
		Error,
		Mail,
		Time
	}
}
