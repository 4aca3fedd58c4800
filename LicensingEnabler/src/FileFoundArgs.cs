/*
 * Declares a handler signature taking the sender and a FileFoundEventArgs instance.
 */
namespace EnableLicensing 
{
	public delegate void FileFoundDelegate(object sender, FileFoundEventArgs args);
}
