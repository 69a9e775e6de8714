/*
 * Per-product settings holding the launch method, which defaults to Local, and a nested RSM
 * settings group. The RSM group starts hidden and is shown only while the launch method is RSM,
 * toggled whenever the property named "LauncherMethod" changes.
 */
using Melmedex.ACT.Core.Utilities;
using System.Dynamic;
using Newtonsoft.Json;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.SimData;

namespace Melmedex.ACT.Core.Products
{
    public class ProductSettings : Settings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="product">product reference</param>
        public ProductSettings(Product product)
            : base(product.Name, product.Name)
        {
            LaunchMethod = LaunchMethodType.Local;
			RSMSettings = new RSMSettings();
        }

        [SimProperty(Name = "LauncherMethod", Caption = "Launcher Method", Visible = true, Control = "select")]
        public LaunchMethodType LaunchMethod { get; set; }

        [SimPropertyGroup(Name = "RSMSettings", Caption = "RSM", Visible = false)]
		public RSMSettings RSMSettings { get; set; }

		public override void OnPropertyChanged(string name)
		{
			base.OnPropertyChanged(name);
			switch (name)
			{
				case "LauncherMethod":
					if(LaunchMethod == LaunchMethodType.RSM)
					{
						// Only records the flag; the Settings change handler that called this
						// method then copies it onto the displayed properties.
						SetPropertyVisibility("RSMSettings", true);
					}
					else
					{
						SetPropertyVisibility("RSMSettings", false);
					}
					break;
			}
		}
	}
}
