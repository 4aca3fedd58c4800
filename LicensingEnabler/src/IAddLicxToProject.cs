/*
 * Declares a contract with one method, ModifyProject, that takes a project file name.
 */
namespace EnableLicensing
{
	public interface IAddLicxToProject
	{
		void ModifyProject(string fileName);
	}
}
