using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI.Views;
using Melviren.TabularData;
using System;
using System.CodeDom;

namespace Melmedex.EngineeringData.GUI.Models
{
    #region BaseClass OptionDataProvider
    /// <summary>
    /// Based class which defines common members for all OptionDataProviders
    /// </summary>
    internal abstract class OptionDataProvider
    {
        protected OptionDataProvider(IDataVariable variable, string property)
        {
            Variable = variable;
            Property = property;
        }

        /// <summary>
        /// Virtual class method to set the values based on the provider.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual bool SetValue(string value)
        {
            // Locks are suspended only for this write and come back when the using block ends,
            // even if the write throws.
            using (LockHelper.SuspendLocks(CurrentContext.AsCommandContext))
            {
                SetOption.InvokeAndWait(CurrentContext.AsCommandContext, Variable.GetVariableDataReference(), Property, value);
            }

            // Returns true whenever SetOption returns without throwing.
            return true;
        }

        public abstract TableCellInfo GetCellInfo();

        protected IDataVariable Variable;
        protected string Property;
    }
    #endregion  // BaseClass OptionDataProvider

    internal class DataProviderFactory
    {

        /// <summary>
        /// Constructor for factory
        /// </summary>
        /// <param name="variable">Variable</param>
        /// <param name="property">Property of type Qualifier</param>
        /// <param name="row">row of options variables/properties grid</param>
        public DataProviderFactory(IDataVariable variable, string property, int row)
        {
            // The header row always gets a header provider, whatever the qualifier type.
            if (row == 0)
            {
                Provider = new HeaderOptionsDataProvider(variable, property);
                return;
            }
            // Assumes the property names a qualifier of the variable; a null result throws below.
            IQualifier qualifier = variable.GetQualifierByName(property);
            bool flag;
            // Check whether qualification type supports BoolOptions
            if (bool.TryParse(qualifier.Qualification, out flag))
            {
                bool qualifications_okay = true;

                // Check each of the qualification options to ensure they are Boolean, if not the qualifier is not treated as Boolean
                foreach (var qualification in qualifier.QualificationOptions)
                {
                    if (!bool.TryParse(qualification.ToString(), out flag))
                    {
                        qualifications_okay = false;
                        break;
                    }
                }

                if (qualifications_okay)
                {
                    Provider = new BoolOptionDataProvider(variable, property);
                    return;
                }
            }

            // A non-Boolean qualifier with options gets a choice editor; with none it falls back
            // to free text.
            if (qualifier.QualificationOptions.Count > 0)
            {
                Provider = new OptionsOptionDataProvider(variable, property);
                return;
            }

            Provider = new TextOptionsDataProvider(variable, property);
        }

        public OptionDataProvider Provider { get; private set; }
    }
}
