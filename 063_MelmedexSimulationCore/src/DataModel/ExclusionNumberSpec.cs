/*
 * Number spec for doubles that rejects zero with a user-readable validation error and passes any
 * other value on to base validation; for example, 0 throws, while 2.5 goes on.
 */
using System;
using static Melmedex.Simulation.Core.Addin;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.DataModel
{
    public class ExclusionNumberSpec : NumberSpec<double>
    {
        const double Zero = 0.0f;
        public override object Validate(object value, IExecutionContext context)
        {
            if (Compare(Convert.ToDouble(value), Zero) == 0)
            {
                throw new UserReadableValidationException(Message.Format("Value {0} is invalid.", value));
            }

            return base.Validate(value, context);
        }

    }
}
