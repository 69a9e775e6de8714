/*
 * A combo box that reloads its items from ICUtility's profile names and keeps the previously shown
 * profile selected where it can.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Toolkit;
namespace Melmedex.ICEngine.GUI
{
  public class ProfileCombotBox : ICEComboBox
  {
    public ProfileCombotBox()
    { 

    }
  
    public void RefreshProfiles()
    {
      string olditem = Text;
      int olditemNumber = 0;
      List<String> ProfileList = ICUtility.GetProfileNames();
      Clear();
      for(int i = 0; i < ProfileList.Count; i++)
      {
        // When the old text is missing or is PROFILE EDITOR, index 0 is selected; if a name
        // repeats, the last match wins.
        if(ProfileList[i] == olditem && "PROFILE EDITOR" != ProfileList[i])
        {
          olditemNumber = i;
        }
        AddItem(ProfileList[i]);
      }
      SelectedIndex = olditemNumber;
    }
  }
}
