/*
 * Keeps a user-editable map from expert parameter names to string values and checks it against a
 * static catalogue read once from a colon-separated text file in the add-in metadata folder. The
 * catalogue lists every allowed name and, for each name, an optional set of allowed values.
 * AllParameterOptions and GetValueOptions build the catalogue lazily and share it across all
 * instances. Each add, set or remove checks the name and value against the catalogue, writes
 * Settings, and then revalidates the container's first AnalysisSettingsEntity.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Units;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	/// <summary />
	[DataEntity("ExpertSettings", Exposure = ExposureLevel.Advanced)]
	public class ExpertSettingsEntity : DataObject
	{
		#region Data Fields
		/// <summary />
		[Spec]
		public Dictionary<string, string> Settings;
		#endregion

		/// <summary>
		/// Shared by all instances and filled by BuildPrametersList; null means the catalogue is
		/// not built yet or the last build failed, and empty means no file was found.
		/// </summary>
		private static Set<string> allParameters;
		private static Dictionary<string, Set<string>> valueOptions;

		#region Constructors and Finalizers
		/// <summary />
		public ExpertSettingsEntity(string name, DataObjectContainer container)
			: base(name, container)
		{

		}

		#endregion

		#region Methods

		/// <summary />
		public static Set<string> AllParameterOptions
		{
			get
			{
				if (allParameters == null)
				{
					BuildPrametersList();
				}
				return allParameters;
			}
		}

		/// <summary />
		public Set<string> AvailableParameterOptions
		{
			get
			{
				Set<string> avail = AllParameterOptions;
				Set<string> usedParameters = new Set<string>(Settings.Keys);
				// Example: a catalogue of {A, B, C} with Settings holding A gives {B, C}.
				return avail.Difference(usedParameters);
			}
		}

		/// <summary />
		public static Set<string> GetValueOptions(string parameter)
		{
			if (valueOptions == null)
			{
				BuildPrametersList();
			}

			// An unknown parameter gets a new empty set, and so does a known parameter whose file
			// line listed no values.
			if (valueOptions != null && valueOptions.ContainsKey(parameter))
			{
				return valueOptions[parameter];
			}

			return new Set<string>();
		}

		/// <summary />
		public void AddParameter(string parameter)
		{
			ValidateParameter(parameter);

			string value = string.Empty;
			Set<string> options = GetValueOptions(parameter);
			// The default value is the first element the set yields; a parameter without listed
			// values is added with an empty string.
			if (options != null && options.Count != 0)
			{
				string[] vals = options.ToArray();
				value = vals[0];
			}
			AddParameter(parameter, value);

			AnalysisSettingsEntity analysisSettings = ListOperations.First(Container.GetDataObjectsByType<AnalysisSettingsEntity>());
			SCRulesManager.GetInstance().Validate(analysisSettings.GetDataReference());
		}

		/// <summary />
		public void AddParameter(string parameter, string value)
		{
			ValidateParameter(parameter);

			// Dictionary.Add throws ArgumentException if the parameter is already present;
			// SetParameter is the way to change an existing value.
			Settings.Add(parameter, value);

			AnalysisSettingsEntity analysisSettings = ListOperations.First(Container.GetDataObjectsByType<AnalysisSettingsEntity>());
			SCRulesManager.GetInstance().Validate(analysisSettings.GetDataReference());
		}

		/// <summary />
		public void RemoveParameter(string parameter)
		{
			// Names that are not in Settings are ignored without error, but the analysis settings
			// are still revalidated.
			if (Settings.ContainsKey(parameter))
			{
				Settings.Remove(parameter);
			}

			AnalysisSettingsEntity analysisSettings = ListOperations.First(Container.GetDataObjectsByType<AnalysisSettingsEntity>());
			SCRulesManager.GetInstance().Validate(analysisSettings.GetDataReference());
		}

		/// <summary />
		public void SetParameter(string parameter, string value)
		{
			ValidateParameterValue(parameter, value);
			if (Settings.ContainsKey(parameter))
			{
				Settings[parameter] = value;
			}
			else
			{
				// A new name goes through AddParameter, which revalidates the analysis settings
				// itself, so this path validates them twice.
				AddParameter(parameter, value);
			}

			AnalysisSettingsEntity analysisSettings = ListOperations.First(Container.GetDataObjectsByType<AnalysisSettingsEntity>());
			SCRulesManager.GetInstance().Validate(analysisSettings.GetDataReference());
		}

		/// <summary />
		public string GetParameterValue(string parameter)
		{
			return Settings[parameter];
		}

		#endregion

		#region DataEntity Method Overrides

		/// <summary />
		protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
		{
			AnalysisSettingsEntity analysisSettings = ListOperations.First(Container.GetDataObjectsByType<AnalysisSettingsEntity>());
			SCRulesManager.GetInstance().Validate(analysisSettings.GetDataReference());
		}

		private static void BuildPrametersList()
		{
			if (allParameters != null)
			{
				return;
			}

			string fileName = "ExpertSettingParameters.txt";
			// The engine check picks which of the two catalogue files is read, and the first
			// successful build fixes that choice for the life of the process.
			if (InternalUtilities.RunNewPhysicsCouplingEngine())
			{
				fileName = "ExpertSettingsPCEngine.txt";
			}
			string configFile = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/MultiphysicsCoupling/Metadata") + "/" + fileName;

			if (!File.Exists(configFile))
			{
				// Running from Vis Dev Env, so fix path to ../../../Metadata/...
				configFile = Path.Combine(Directory.GetCurrentDirectory(), "../../../Metadata/" + fileName);
			}

			allParameters = new Set<string>();
			valueOptions = new Dictionary<string, Set<string>>();
			if (File.Exists(configFile))
			{
				StreamReader infile = new StreamReader(configFile);
				try
				{
					string line;
					while ((line = infile.ReadLine()) != null)
					{
						// Each line has the form name:value,value. For example, "Mode:Fast,Slow"
						// gives key "Mode" with options {Fast, Slow}, a line without a colon gives
						// a key with no options, and blank lines split to nothing and are skipped.
						// Only the key is trimmed, so "Mode:Fast, Slow" stores " Slow" with its
						// leading space.
						string[] vals = line.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
						if (vals.Length > 0)
						{
							string key = vals[0].Trim(new char[] { ' ', '\n' });
							allParameters.Add(key);

							Set<string> options = new Set<string>();
							// A repeated name makes Dictionary.Add throw, and the catch below
							// handles it.
							valueOptions.Add(key, options);
							if (vals.Length > 1)
							{
								options.AddMany(vals[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
							}
						}
					}
				}
				catch
				{
					// Resetting both fields to null lets a later access retry the build instead of
					// using a half-filled catalogue.
					allParameters = null;
					valueOptions = null;
					throw;
				}
				finally
				{
					infile.Close();
				}
			}
		}

		private static void ValidateParameter(string parameter)
		{
			if (!AllParameterOptions.Contains(parameter))
			{
				throw new ArgumentException("Unrecognized Property : " + parameter);
			}
		}

		private static void ValidateParameterValue(string parameter, string value)
		{
			ValidateParameter(parameter);
			// This lookup cannot miss, because ValidateParameter has just built the catalogue and
			// confirmed the name, and every name added to allParameters also gets a valueOptions
			// entry.
			Set<string> options = valueOptions[parameter];
			// An empty option set accepts any value.
			if (options == null || options.Count == 0)
			{
				return;
			}

			if (!options.Contains(value))
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Unrecognized Value \"{0}\" for Parameter {1}", value, parameter));
			}
		}
		#endregion
	}
}
