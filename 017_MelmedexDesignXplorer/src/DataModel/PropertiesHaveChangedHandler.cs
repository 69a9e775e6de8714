/*
 * Delegate type for handlers receiving a sender and PropertiesChangedEventArgs.
 */
namespace Melmedex.DesignXplorer.DataModel
{
	public delegate void PropertiesHaveChangedHandler(object sender, PropertiesChangedEventArgs args);
}
