/*
 * Checks that the file named in the entity's File Controls group exists on disk, and writes the
 * found or not-found status text into that group's File Status property.
 */
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;

namespace LSDynaSolverExtension
{
    public class 
    IncludeController
    {
      IMechanicalExtAPI _extApi;
      IMechanicalUserObject _entity;

      public IncludeController(IMechanicalExtAPI api, IMechanicalUserObject entity)
      {
        _extApi = api; 
        _entity=entity;
      }

      public bool isvalid(IUserObject entity)
      {
        ISimPropertyGroup IncludeFile_Grp = ((IUserObject)_entity).Properties.GetByName("File Controls") as ISimPropertyGroup;
		if (IncludeFile_Grp != null ) 
		{
		  string strIncludeFilename = IncludeFile_Grp.Properties.GetByName("FileName").ValueString;
		  ISimProperty modelfileStatus = IncludeFile_Grp.Properties.GetByName("File Status");
		
		  // File.Exists returns false for a null, empty or missing path, so all of these take the
		  // not-found branch.
		  if( System.IO.File.Exists(strIncludeFilename) )
		  {
			string strStatus = LSDynaSolverExtension.ID_FileFound;
			modelfileStatus.ValueString = strStatus;
			return true;
		  } 
		  else 
		  {
			string strStatus = LSDynaSolverExtension.ID_FileNotFound;
			modelfileStatus.ValueString = strStatus;
			return false;
		  }
	    }
		// With no File Controls group, File Status is left unchanged.
		return false;
      }
    }
}
