using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;

namespace Melmedex.IcePak.Queries
{
	/// <command_attribute>
	///  <name>
	///   CanUseTransferDataForGeometry
	///  </name>
	///  <summary>
	///   This callback query forbids the upstream link to any other systems other than Geometry).
	///  </summary>
	/// </command_attribute>
	[Query("CanUseTransferDataForGeometry", Exposure = ExposureLevel.Developer)]
	public class CanUseTransferDataForGeometryQuery :
		IQuery
	{
		/// <parameter_attribute>
		///  <summary>
		///   The template of the upstream component.
		///  </summary>
		/// </parameter_attribute>
		[Parameter()]
		public DataReference SourceComponentTemplate;

		/// <parameter_attribute>
		///  <summary>
		///   The template of our component.
		///  </summary>
		/// </parameter_attribute>
		[Parameter()]
		public DataReference TargetComponentTemplate;

		/// <parameter_attribute>
		///  <summary>
		///   The name of the transfer.
		///  </summary>
		/// </parameter_attribute>
		[Parameter(IsOptional = true)]
		public string TransferName;

		/// <parameter_attribute>
		///  <summary>
		///   The properies of the upstream system.
		///  </summary>
		/// </parameter_attribute>
		[Parameter()]
		public SystemPropertyDictionary SourceSystemProperties;

		/// <parameter_attribute>
		///  <summary>
		///   The properies of the downstream system.
		///  </summary>
		/// </parameter_attribute>
		[Parameter()]
		public SystemPropertyDictionary TargetSystemProperties;

		/// <parameter_attribute>
		///  <summary>
		///   The transfer data types
		///  </summary>
		/// </parameter_attribute>
		[Parameter()]
		public IEnumerable<string> TransferDataTypes;

		/// <parameter_attribute>
		///  <summary>
		///   The result boolean that will indicate whether the link is possible or not.
		///  </summary>
		/// </parameter_attribute>
		[Parameter(IsReturnValue = true)]
		public Output<List<string>> CanUseDataTypes;

		public void Execute(IQueryContext context)
		{
			this.CanUseDataTypes.Set(new List<string>(this.TransferDataTypes));
		}


		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetTransferName(TransferName);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			context.InvokeAsync(query);
			return output;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetTransferName(TransferName);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return output.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<List<string>> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetTransferName(TransferName);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			context.InvokeAsync(progressMonitor, query);
			return output;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static List<string> InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetTransferName(TransferName);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return output.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<List<string>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetTransferName(TransferName);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			context.InvokeAsync(invokeConfiguration, query);
			return output;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static List<string> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetTransferName(TransferName);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return output.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<List<string>> InvokeAsync(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetTransferName(TransferName);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			CurrentContext.AsQueryContext.InvokeAsync(query);
			return output;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static List<string> InvokeAndWait(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetTransferName(TransferName);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return output.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<List<string>> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetTransferName(TransferName);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return output;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static List<string> InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetTransferName(TransferName);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return output.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CanUseTransferDataForGeometryQuery Create()
		{
			return new CanUseTransferDataForGeometryQuery();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CanUseTransferDataForGeometryQuery Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			return query;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CanUseTransferDataForGeometryQuery Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
		{
			CanUseTransferDataForGeometryQuery query = new CanUseTransferDataForGeometryQuery();
			query.SetSourceComponentTemplate(SourceComponentTemplate);
			query.SetTargetComponentTemplate(TargetComponentTemplate);
			query.SetTransferName(TransferName);
			query.SetSourceSystemProperties(SourceSystemProperties);
			query.SetTargetSystemProperties(TargetSystemProperties);
			query.SetTransferDataTypes(TransferDataTypes);
			Output<List<string>> output = new Output<List<string>>();
			query.SetCanUseDataTypes(output);
			return query;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CanUseTransferDataForGeometryQuery SetSourceComponentTemplate(DataReference new_SourceComponentTemplate)
		{
			SourceComponentTemplate = new_SourceComponentTemplate;
			_arguments_.Add("SourceComponentTemplate");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CanUseTransferDataForGeometryQuery SetTargetComponentTemplate(DataReference new_TargetComponentTemplate)
		{
			TargetComponentTemplate = new_TargetComponentTemplate;
			_arguments_.Add("TargetComponentTemplate");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CanUseTransferDataForGeometryQuery SetTransferName(string new_TransferName)
		{
			TransferName = new_TransferName;
			_arguments_.Add("TransferName");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CanUseTransferDataForGeometryQuery SetSourceSystemProperties(SystemPropertyDictionary new_SourceSystemProperties)
		{
			SourceSystemProperties = new_SourceSystemProperties;
			_arguments_.Add("SourceSystemProperties");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CanUseTransferDataForGeometryQuery SetTargetSystemProperties(SystemPropertyDictionary new_TargetSystemProperties)
		{
			TargetSystemProperties = new_TargetSystemProperties;
			_arguments_.Add("TargetSystemProperties");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CanUseTransferDataForGeometryQuery SetTransferDataTypes(IEnumerable<string> new_TransferDataTypes)
		{
			TransferDataTypes = new_TransferDataTypes;
			_arguments_.Add("TransferDataTypes");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CanUseTransferDataForGeometryQuery SetCanUseDataTypes(Output<List<string>> new_CanUseDataTypes)
		{
			CanUseDataTypes = new_CanUseDataTypes;
			_arguments_.Add("CanUseDataTypes");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public List<string> InvokeAndWait(IQueryContext context)
		{
			if((this.CanUseDataTypes == null))
			{
				this.SetCanUseDataTypes(new Output<List<string>>());
			}
			context.InvokeAsync(this).Wait();
			return this.CanUseDataTypes.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<List<string>> InvokeAsync(IQueryContext context)
		{
			if((this.CanUseDataTypes == null))
			{
				this.SetCanUseDataTypes(new Output<List<string>>());
			}
			context.InvokeAsync(this);
			return this.CanUseDataTypes;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public List<string> InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			if((this.CanUseDataTypes == null))
			{
				this.SetCanUseDataTypes(new Output<List<string>>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.CanUseDataTypes.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<List<string>> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			if((this.CanUseDataTypes == null))
			{
				this.SetCanUseDataTypes(new Output<List<string>>());
			}
			context.InvokeAsync(progressMonitor, this);
			return this.CanUseDataTypes;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return this._argumentsList_;
			}
			set
			{
				this._argumentsList_ = new List<string>(value);
			}
		}


		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if((paramName.Length == 0))
			{
				return "<summary>" + System.Environment.NewLine + " This callback query forbids the upstream link to any other systems other than Geometry)." +
					"" + System.Environment.NewLine + " </summary>";
			}
			else
			{
				if((paramName == "SourceComponentTemplate"))
				{
					return "The template of the upstream component.";
				}
				else
				{
					if((paramName == "TargetComponentTemplate"))
					{
						return "The template of our component.";
					}
					else
					{
						if((paramName == "TransferName"))
						{
							return "The name of the transfer.";
						}
						else
						{
							if((paramName == "SourceSystemProperties"))
							{
								return "The properies of the upstream system.";
							}
							else
							{
								if((paramName == "TargetSystemProperties"))
								{
									return "The properies of the downstream system.";
								}
								else
								{
									if((paramName == "TransferDataTypes"))
									{
										return "The transfer data types";
									}
									else
									{
										if((paramName == "CanUseDataTypes"))
										{
											return "The result boolean that will indicate whether the link is possible or not.";
										}
										else
										{
											return null;
										}
									}
								}
							}
						}
					}
				}
			}
		}


		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get
			{
				if((this._argumentsList_ == null))
				{
					this._argumentsList_ = new List<string>();
				}
				return this._argumentsList_;
			}
		}

	}
}
