/*
 * Settings group for RSM launches, holding the cluster and queue names, which default to
 * "localhost" and "Local"; both are shown as text fields.
 */
using Melmedex.ACT.Interfaces.UserObject;
using System.Collections.Generic;
using Newtonsoft.Json;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.Products
{
	public class RSMSettings : Settings
	{
		public RSMSettings() : base("RSM", "RSM")
		{
			Cluster = "localhost";
			Queue = "Local";
		}

		[SimProperty(Name = "Cluster", Caption = "Cluster", Control = "text", Visible = true)]
		public string Cluster { get; set; }

		[SimProperty(Name = "Queue", Caption = "Queue", Control = "text", Visible = true)]
		public string Queue { get; set; }
	}
}
