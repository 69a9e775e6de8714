namespace Melmedex.Simulation.Core.DataModel
{
	using System;
	using System.Collections.Generic;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Implementation of the LegacyDataBaseResumeDataEntityWriter class for Setting the <see cref="global::Melmedex.Simulation.Core.DataModel.LegacyDataBaseResumeDataEntityReader" /> entity type. </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class LegacyDataBaseResumeDataEntityWriter : global::Melmedex.Simulation.Core.DataModel.LegacyDataBaseResumeDataEntityReader
	{
		private readonly Project _project;

		/// <summary>Initializes a new instance of the <see cref="LegacyDataBaseResumeDataEntityWriter"/> class.</summary>
		/// <param name="entityReference">A DataReference for the LegacyDataBaseResumeData Entity.</param>
		public LegacyDataBaseResumeDataEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
		this._project = project;
		}
		/// <summary>Gets or sets the NameDictionary.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new Dictionary<System.String, System.String> NameDictionary
		{
			get
			{
				return base.NameDictionary;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "NameDictionary", value } });
			}
		}
		/// <summary>Gets or sets the createdMasterSystems.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new List<DataReference> createdMasterSystems
		{
			get
			{
				return base.createdMasterSystems;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "createdMasterSystems", value } });
			}
		}
		/// <summary>Gets or sets the createdSlaveSystems.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new List<DataReference> createdSlaveSystems
		{
			get
			{
				return base.createdSlaveSystems;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "createdSlaveSystems", value } });
			}
		}
		/// <summary>Gets or sets the processedContainers.</summary>
		/// <value>Setting the property calls the SetProperties method of the underlying project.</value>
		public new List<DataContainerReference> processedContainers
		{
			get
			{
				return base.processedContainers;
			}
			set
			{
				_project.SetProperties(_entity, new Dictionary<string, object>() { { "processedContainers", value } });
			}
		}
		}
	} // Generated namespace block.
