using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.ParameterManager;
using Melviren.ParameterManager.Unmanaged;
using System.Xml.Serialization;
using System.Globalization;
using System.Collections;


namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Deprecated. InputParameterInfo provides info on an input to allow placement on local sensitivity charts.
    /// </summary>
    public class InputParameterInfo
    {
        /// <summary>
        /// Deprecated. Constructor for InputParameterInfo. 
        /// </summary>
        public InputParameterInfo()
        {
            // Starts with an empty list so a purely continuous parameter has a non-null Levels.
            Levels = new List<Double>();
        }

        /// <summary>
        /// Deprecated. Used to initialize a InputParameterInfo from an InputParameterDataObject reference.
        /// </summary>
        /// <param name="context">Context for the operation.</param>
        /// <param name="input">The data reference to the parameter data object.</param>
        public void Initialize(IProtectedContext context, DataReference input)
        {
            InputParameterDataObject param =
                context.Project.TryBind<InputParameterDataObject>(input);
            // param is not checked for null, so a reference that does not bind throws here.
            ID = param.ID;

            if (param.IsDiscrete)
            {
                Nature = ParameterNature.Discrete;
                // Discrete parameters keep no bounds; the grid comes only from their levels.
                Levels = new List<double>(param.GetIntegerDiscreteLevelsAsDouble());
            }
            else if (param.IsContinuousUsingLevels)
            {
                Nature = ParameterNature.ContinuousWithLevels;
                LowerBound = param.GetLowerBound(false);
                UpperBound = param.GetUpperBound(false);
                Levels = new List<double>(param.ManufacturableValues);
            }
            else
            {
                Nature = ParameterNature.Continuous;
                LowerBound = param.GetLowerBound(false);
                UpperBound = param.GetUpperBound(false);
            }
        }

        /// <summary>
        /// Deprecated. Used to initialize a InputParameterInfo from a ParameterManager parameter.
        /// </summary>
        /// <param name="param">the IParameterItf from Design Exploration.</param>
        public void Initialize(IParameterItf param)
        {
            ID = param.ID;

            // Every call on the unmanaged parameter interfaces below runs under the shared add-in
            // lock.
            lock (Addin.Locker)
            {
                if (param.Nature == ParameterNature.Discrete)
                {
                    Nature = ParameterNature.Discrete;
                    IDiscreteItf discParam = UnmanagedParameterHelper.GetDiscreteItf(param);
                    // An early return leaves Nature set to Discrete but keeps whatever Levels held
                    // before, the empty list from the constructor on a fresh object.
                    if (discParam == null)
                        return;

                    // for a discrete parameter, we determine the valid levels.
                    int numLevels = discParam.get_NumberOfLevels(true);
                    if (numLevels == 0)
                        return;

                    // Levels are read with the same flag passed to the count, so the index range
                    // matches numLevels.
                    Levels = new List<Double>(numLevels);
                    for (int i = 0;i < numLevels;i++)
                    {
                        Levels.Add(
                            Convert.ToDouble(discParam.get_LevelByIndex(i, true), CultureInfo.InvariantCulture)
                            );
                    }
                }
                else if (param.Nature == ParameterNature.Continuous && param.UseLevels)
                {
                    Nature = ParameterNature.ContinuousWithLevels;

                    IContinuousItf continuousParam = UnmanagedParameterHelper.GetContinuousItf(param);

                    // for continuous with levels parameter, we determine the valid levels.
                    if (continuousParam != null)
                    {
                        // If the continuous interface is missing, the levels stay as before but
                        // the bounds are still read.
                        int numLevels = continuousParam.NumberOfLevels;
                        Levels = new List<Double>(numLevels);
                        for (int i = 0; i < numLevels; i++)
                        {
                            Levels.Add(continuousParam.get_LevelByIndex(i));
                        }
                    }

                    LowerBound = (double)UnmanagedParameterHelper.GetParameterLowerBound(param);
                    UpperBound = (double)UnmanagedParameterHelper.GetParameterUpperBound(param);
                }
                else
                {
                    Nature = ParameterNature.Continuous;

                    LowerBound = (double)UnmanagedParameterHelper.GetParameterLowerBound(param);
                    UpperBound = (double)UnmanagedParameterHelper.GetParameterUpperBound(param);
                }
            }
        }

        /// <summary>
        /// Deprecated. Used to initialize a InputParameterInfo from given values.
        /// </summary>
        /// <param name="id">The ID of the parameter.</param>
        /// <param name="nature">The Nature of the parameter.</param>
        /// <param name="lowerbound">The Lower bound of the parameter.</param>
        /// <param name="upperbound">The Upper bound of the parameter.</param>
        /// <param name="levels">The Levels of the parameter if discrete or continuous-with levels.</param>
        public void Initialize(string id, ParameterNature nature, double lowerbound, double upperbound, IEnumerable<double> levels)
        {
            ID = id;
            Nature = nature;
            // Only the fields that apply to the given nature are set; the others keep their
            // earlier values.
            if (Nature == ParameterNature.Discrete)
                Levels = new List<double>(levels);
            else if (Nature == ParameterNature.ContinuousWithLevels)
            {
                LowerBound = lowerbound;
                UpperBound = upperbound;
                Levels = new List<double>(levels);
            }
            else
            {
                LowerBound = lowerbound;
                UpperBound = upperbound;
            }
        }

        /// <summary>
        /// Deprecated. Used to build the grid values along a parameter for "numGridLines" number of lines.
        /// It uses the defaults for the parameter, if continuous; but obeys levels for discrete or continuous-with levels parameters. 
        /// </summary>
        /// <param name="numGridLines">The number of grid-lines.</param>
        /// <returns>List of doubles of the grid values.</returns>
        public List<Double> BuildGridValues(int numGridLines)
        {
            // Callers must handle null for discrete parameters.
            if (Nature == ParameterNature.Discrete)
            {
                // For discrete parameter charts, the grid values are dictated solely by parameter levels.
                return null;
            }

            if (Nature == ParameterNature.Continuous)
            {
                // We take the default bounds, and uniformly subdivide it into the requested number of lines.
                List<Double> gridvalues;

                Double lowerbound = this.LowerBound;
                // numGridLines must be at least 2; 1 divides by zero. Example: bounds 0 and 10
                // with 5 lines give step 2.5 and values 0, 2.5, 5, 7.5, 10.
                Double stepsize = (UpperBound - lowerbound) / (numGridLines - 1);

                gridvalues = new List<Double>(numGridLines);
                for (int i = 0; i < numGridLines; i++)
                    gridvalues.Add(lowerbound + i * stepsize);

                return gridvalues;
            }

            // if we are here, we are dealing with continuous-with-levels.
            double tol = Math.Abs(UpperBound - LowerBound) * 1E-10;
            
            // we check if the parameter default bounds coincide with the first and last levels of the parameter.
            int leftMissing = (Math.Abs(Levels[0] - LowerBound) > tol ? 1 : 0);
            // The tolerance is relative to the range width, so a bound counts as covered when its
            // nearest end level lies within 1e-10 of the range, e.g. 1e-9 for a range of 10. An
            // empty Levels list throws on the access above.
            int rightMissing = (Math.Abs(Levels[Levels.Count - 1] - UpperBound) > tol ? 1 : 0);

            // how many missing lines we have...?
            if (Levels.Count + leftMissing + rightMissing > numGridLines)
            {
                // We create a uniform grid of the requested number of lines.
                List<Double> gridvalues;

                // When the levels plus any missing bounds exceed the requested count, the levels
                // are dropped and a uniform grid is used, as for a continuous parameter.
                Double lowerbound = LowerBound;
                Double stepsize = (UpperBound - lowerbound) / (numGridLines - 1);

                gridvalues = new List<Double>(numGridLines);
                for (int i = 0; i < numGridLines; i++)
                    gridvalues.Add(lowerbound + i * stepsize);

                return gridvalues;
            }

            // Start from the Levels and supply with lines...

            // We need to "generate" the required number of grid values.
            // start by building a copy of the parameter levels.
            List<double> grid = new List<Double>(Levels);
            // Bounds not matched by an end level are added so the grid always spans the full
            // range.
            if (leftMissing > 0)
                grid.Insert(0, LowerBound);
            if (rightMissing > 0)
                grid.Add(UpperBound);

            // We add as many levels into the list as is required, choosing the next gap to split
            while (grid.Count < numGridLines)
            {
                // posLargestStep stays -1 only when the grid has fewer than two values, which the
                // indexing below does not allow for.
                int posLargestStep = -1;
                double largestStep = -1.0;

                // Find the largest remaining gap size
                for (int i = 0; i < grid.Count - 1; i++)
                {
                    double step = grid[i + 1] - grid[i];
                    // The strict comparison picks the leftmost gap when several are equally large.
                    if (step > largestStep)
                    {
                        largestStep = step;
                        posLargestStep = i;
                    }
                }

                // Split the largest gap in 2
                double newLevel = (grid[posLargestStep] + grid[posLargestStep + 1]) * 0.5;
                // Each pass adds one midpoint. Example: grid 0, 4, 10 with 5 lines splits 4..10 at
                // 7, then 0..4 at 2, giving 0, 2, 4, 7, 10.
                grid.Insert(posLargestStep + 1, newLevel);
            }

            // Every original level remains in the result, and its length is never below
            // numGridLines.
            return grid;
        }

        /// <summary>
        /// Deprecated. Gets the ID of this parameter.
        /// </summary>
        public String ID { get; private set; }
        /// <summary>
        /// Deprecated. Gets the nature of this parameter.
        /// </summary>
        public ParameterNature Nature { get; private set; }
        /// <summary>
        /// Deprecated. Gets the lower bound of this parameter.
        /// </summary>
        public Double LowerBound { get; private set; }
        /// <summary>
        /// Deprecated. Gets the upper bound of this parameter.
        /// </summary>
        public Double UpperBound { get; private set; }
        /// <summary>
        /// Deprecated. Gets the levels of this parameter.
        /// </summary>
        public List<Double> Levels { get; private set; }
    }
}
