/*
 * Builds input matrices for response charts, sends them to a metamodel and returns the predicted
 * response along with the axis coordinates. Each public method creates a DXMatrix2D with one
 * 1-based column per entry of the shared current-value list and one row per evaluation point.
 * Columns whose ID matches a charted input are swept over grid values, levels or level indexes,
 * and every other column repeats its entry's current value. EvaluateMatrix runs the metamodel on
 * that matrix and reads column 1 of the result as the response. GetColumn reads the swept input
 * columns back as axis coordinates and turns discrete level indexes into level values.
 */
using System;
using System.Collections.Generic;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Holds one metamodel, one output ID and one ordered list of ID/value pairs for the lifetime
    /// of the instance; the list order fixes the column order of every matrix built here, so column
    /// i+1 always belongs to entry i.
    /// </summary>
    public class ResponseChartEvaluator
    {
        private readonly IDXMetaModel _metaModel;
        private readonly string _outputID;
        /// <summary>
        /// Only read here: its Count sets the matrix column count, and each First is compared with
        /// input IDs using Equals, so a charted input that is absent from the list leaves its axis
        /// list empty.
        /// </summary>
        private readonly List<Pair<string, double>> _currentValues;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="mm"> metamodel associated with ResponseSurface</param>
        /// <param name="currentValues"> current values for graphing</param>
        /// <param name="outputID">Response ID</param>
        public ResponseChartEvaluator(IDXMetaModel mm, List<Pair<string, double>> currentValues, string outputID)
        {
            _metaModel = mm;
            _outputID = outputID;
            // The list is stored by reference, so changes the caller makes to it after
            // construction show up in later evaluations.
            _currentValues = currentValues;
        }


        /// <summary>
        /// Communicate with metamodel to evaluate response matrix
        /// </summary>
        /// <param name="matIn"> Input Matrix</param>
        /// <returns></returns>
        private List<double> EvaluateMatrix(IDXMatrix2D matIn)
        {
            // The evaluation object carries the input matrix, the requested output ID and the
            // return options; after Evaluate, the matrix it holds is read as the result.
            IEvaluationObject eval = new EvaluationObject();

            //Set up for Evaluation
            eval.EvaluationType = enumEvaluatorAddlFlag.WriteBackMatrix;
            // The evaluation uses the WriteBackMatrix flag and a RealSingle return type, and the
            // response is then taken from the evaluation object's matrix, not from a return value.
            eval.ReturnType = enumEvaluatorReturnType.RealSingle;
            eval.MatrixObject = matIn;
            // Only the stored output ID is requested, and the result is read from column 1 below.
            eval.OutputParameterID= (_outputID);


            //evaluateMM
            lock (Addin.Locker)
            {
                // Evaluate runs while holding the shared Addin.Locker object, so only one thread
                // at a time evaluates through code that takes this lock.
                _metaModel.Evaluate(eval);
            }


            //retrive the matrix values
            IDXMatrix2D mat;
            // If reading MatrixObject back throws InvalidCastException, the error is traced and
            // the result is copied into a fresh DXMatrix2D through GetMatrixObject.
            try
            {
                mat = eval.MatrixObject;
            }
            catch (InvalidCastException e)
            {
                TraceWriter.WriteLine("ResponseChartDataObject.Update: {0}", e.ToString());
                mat = new DXMatrix2D();
                eval.GetMatrixObject(mat);
            }
            // Dimension 2 is used as the row count, as in GetColumn; one response per row is taken
            // from column 1, so a 6-row input gives 6 values in row order, lined up with the axis
            // lists the callers build.
            int numRows = mat.get_UBound(2);
            List<double> results = new List<double>(numRows);
            for (int i = 1; i <= numRows; i++)
            {
                results.Add(mat.get_Value(i, 1));
            }
            return results;
        }




        /// <summary>
        /// Evaluate matrix streamlined for two dimension 
        /// </summary>
        /// <param name="input1">Input parameter</param>
        /// <param name="numGridLines1">Number of grid lines</param>
        /// <param name="xvalues">X coordinates</param>
        /// <param name="yvalues">Y coordinates</param>       
        public void Evaluate2DSuppport(InputParameterInfo input1, int numGridLines1, out List<double> xvalues, out List<double> yvalues)
        {          
            IDXMatrix2D evalMatrix = new DXMatrix2D();
            int resolution;
            List<double> gridValues = null;
            //Compute resolution and generate grid matrix
            if (input1.Nature == ParameterNature.Discrete)
            {
                // A discrete input is sampled at every level and numGridLines1 is ignored; any
                // other nature uses numGridLines1 values from BuildGridValues.
                resolution = input1.Levels.Count;
            }
            else
            {
                resolution = numGridLines1;
                // BuildGridValues must return at least numGridLines1 values, because rows 1 to
                // resolution index into the list.
                gridValues = input1.BuildGridValues(numGridLines1);
            }


            //Building matrix
            //populate X axis with allowed values
            //populate current values for fixed Y axis
            evalMatrix.Create(resolution, _currentValues.Count);
            // xvalues exists before the loop, so it is returned empty rather than unassigned when
            // no entry matches input1.
            xvalues = new List<double>(resolution);
            for (int i = 0; i < _currentValues.Count;i++ )
            {
                Pair<string, double > curValueEntry = _currentValues[i];
                if (curValueEntry.First.Equals(input1.ID))
                {
                    if (input1.Nature == ParameterNature.Discrete)
                    {
                        for (int j = 0; j < resolution; j++)
                        {
                            // The matrix gets the 0-based level index while xvalues gets the level
                            // value: with levels 10, 20, 40, rows 1 to 3 hold 0, 1, 2 and xvalues
                            // is 10, 20, 40.
                            evalMatrix.put_Value(j + 1, (i + 1), j);
                            xvalues.Add(input1.Levels[j]);
                        }
                    }
                    else
                    {
                        for (int j = 0; j < resolution; j++)
                        {
                            evalMatrix.put_Value(j + 1, (i + 1), gridValues[j]);
                            xvalues.Add(gridValues[j]);
                        }
                    }
                    
                }
                else
                {
                    // The row index is pre-incremented inside put_Value, so rows 1 through
                    // resolution are filled; with resolution 3 the calls write rows 1, 2 and 3.
                    for (int j = 0; j < resolution; )
                    {
                        evalMatrix.put_Value(++j, (i + 1), curValueEntry.Second);
                    }
                }
               
                
            }
            
            
            // yvalues has one entry per row in the same order as xvalues; if input1.ID matches no
            // entry, xvalues stays empty while yvalues is still filled.
            yvalues= EvaluateMatrix(evalMatrix);

            return;

        }




        /// <summary>
        /// Build X-Values for ResposeSurface streamlined for Slices2D mode
        /// </summary>
        /// <param name="input1"> Input Parameter 1</param>
        /// <param name="numGridLines1"> 1st input number of gridlines</param>
        /// <param name="input2"> Input parameter 2</param>
        /// <param name="numGridLines2">2nd input number of gridlines</param>
        /// <param name="xvalues"> X coordinates</param>
        /// <param name="yvalues">Y coordinates</param>
        /// <param name="zvalues">Z coordinates</param>
        public void EvaluateSlices2DSuppport(InputParameterInfo input1, int numGridLines1, InputParameterInfo input2, int numGridLines2, out List<double> xvalues, out List<double> yvalues, out List<double> zvalues)
        {
            //setup for evaluation
            IDXMatrix2D evalMatrix = new DXMatrix2D();

            // Rows form a resolution1 by resolution2 grid with input1 varying fastest: row
            // j*resolution1 + k + 1 pairs input2 point j with input1 point k.
            int resolution1, resolution2;
            List<double> gridValues1 = null;
            List<double> gridValues2 = null;
            //compute resolution and generate grid matrix
            if (input1.Nature == ParameterNature.Discrete)
            {
                resolution1 = input1.Levels.Count;
            }
            else
            {
                resolution1 = numGridLines1;
                gridValues1 = input1.BuildGridValues(numGridLines1);
            }

            //n1=y
            if (input2.Nature == ParameterNature.Continuous)
            {
                // Only a Continuous second input gets grid values; Discrete and Level natures both
                // use one block of rows per level.
                resolution2 = numGridLines2;
                gridValues2 = input2.BuildGridValues(numGridLines2);
            }
            else
            {
                resolution2 = input2.Levels.Count;
            }


            //Building matrix
            //populate X axis with allowed values
            //populate current values for all input/outputs (used by active grid)
            evalMatrix.Create(resolution1 * resolution2, _currentValues.Count);
            int indexXAxis = 0;
            int indexYAxis = 0;
           
            for (int i = 0; i < _currentValues.Count; i++)
            {
               
                Pair<string, double> currentValueEntry = _currentValues[i];
                // Because of the else-if, an ID equal to both inputs fills only the input1 column.
                if (currentValueEntry.First.Equals(input1.ID))
                {
                   
                    if (input1.Nature == ParameterNature.Discrete)
                    {
                        for (int j = 0, index = 0; j < resolution2; j++)
                        {
                            for (int k = 0; k < resolution1; k++)
                            {
                           
                                // For a discrete input1 the 0-based level index k is stored;
                                // GetColumn maps it back to a level value.
                                evalMatrix.put_Value(++index, (i + 1), (k));
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0, index = 0; j < resolution2; j++)
                        {
                            for (int k = 0; k < resolution1; k++)
                            {
                              
                                evalMatrix.put_Value(++index, (i + 1), gridValues1[k]);
                            }
                        }
                    }

                    // The 1-based column of each swept input is kept so its coordinates can be
                    // read back after the loop; it stays 0 if the ID never matches, and GetColumn
                    // then returns an empty list.
                    indexXAxis = (i + 1);
                }
                else if (currentValueEntry.First.Equals(input2.ID))
                {

                    

                      if (input2.Nature == ParameterNature.Discrete)
                    {
                        for (int j =0, index=0; j < resolution2; j++)
                        {
                            for (int k = 0; k < resolution1; k++)
                            {

                                // Layout with resolution1 3 and resolution2 2: rows 1 to 3 carry
                                // input2 point 0 and rows 4 to 6 carry point 1, while the input1
                                // column cycles through points 0, 1, 2 twice.
                                evalMatrix.put_Value(++index, (i + 1), j);
                            }
                        }
                    }
                    else if (input2.Nature == ParameterNature.Level)
                    {
                        for (int j = 0, index = 0; j < resolution2; j++)
                        {
                            for (int k = 0; k < resolution1; k++)
                            {

                                // A Level-nature input stores the level value itself, not its
                                // index; GetColumn translates indexes only for Discrete inputs, so
                                // both natures read back as level values.
                                evalMatrix.put_Value(++index, (i + 1),input2.Levels[j]);
                            }
                        }
                    }
                    else
                    {
                        for (int j =0 , index=0; j < resolution2; j++)
                        {
                            for (int k = 0; k < resolution1; k++)
                            {

                                evalMatrix.put_Value(++index, (i + 1), gridValues2[j]);
                            }
                        }
                    }
                    //used to retrieve the YAxis assumes X values are already populated
                    indexYAxis = (i + 1);
                }
                else
                {
                    // Entries that are neither charted input repeat their current value on all
                    // resolution1*resolution2 rows.
                    for (int j = 0, index=0; j < resolution2; j++)
                    {
                        for (int k = 0; k < resolution1; k++)
                        {

                            evalMatrix.put_Value(++index, (i + 1), currentValueEntry.Second);
                        }
                    }
                }

            }
            // Coordinates are read from the matrix before EvaluateMatrix runs, so xvalues, yvalues
            // and zvalues follow the same row order.
            xvalues = GetColumn(evalMatrix, indexXAxis, input1);
            yvalues = GetColumn(evalMatrix, indexYAxis, input2);
            zvalues=EvaluateMatrix(evalMatrix);
        }


        /// <summary>
        /// Build X-Values for ResposeSurface
        /// </summary>
        /// <param name="input1"> Input Parameter 1</param>
        /// <param name="numGridLines1">1st input number of gridlines</param>
        /// <param name="input2"> Input parameter 2</param>
        /// <param name="numGridLines2"> 2nd input number of gridlines </param>
        /// <param name="xvalues"> X coordinates</param>
        /// <param name="yvalues">Y coordinates</param>
        /// <param name="zvalues">Z coordinates</param>
        public void Evaluate3DSuppport(InputParameterInfo input1, int numGridLines1, InputParameterInfo input2, int numGridLines2, out List<double> xvalues, out List<double> yvalues, out List<double> zvalues)
        {
            //setup for evaluation
            IDXMatrix2D evalMatrix = new DXMatrix2D();

            // Uses the same grid layout as the slices method, with input1 varying fastest, but
            // continuous columns are written at computed row positions instead of a running
            // counter.
            int resolution1, resolution2;
            List<double> gridValues1 = null;
            List<double> gridValues2 = null;
            //compute resolution and generate grid matrix
            if (input1.Nature == ParameterNature.Discrete)
            {
                resolution1 = input1.Levels.Count;
            }
            else
            {
                resolution1 = numGridLines1;
                gridValues1 = input1.BuildGridValues(numGridLines1);
            }
            
            //n1=y
            if (input2.Nature == ParameterNature.Discrete)
            {
                resolution2 = input2.Levels.Count;
            }
            else
            {
                resolution2 = numGridLines2;
                // Unlike the slices method, a Level-nature second input is gridded here, because
                // only Discrete skips BuildGridValues.
                gridValues2 = input2.BuildGridValues(numGridLines2);
            }


            //Building matrix
            //populate X axis with allowed values
            //populate current values for all input/outputs (used by active grid)
            evalMatrix.Create(resolution1 * resolution2, _currentValues.Count);
            int indexXAxis = 0;
            int indexYAxis = 0;

            for (int i = 0; i < _currentValues.Count; i++)
            {

                Pair<string, double> curValueEntry = _currentValues[i];
                if (curValueEntry.First.Equals(input1.ID))
                {

                    if (input1.Nature == ParameterNature.Discrete)
                    {
                        for (int j = 0, index = 0; j < resolution2; j++)
                        {
                            for (int k = 0; k < resolution1; k++)
                            {

                                // A discrete input1 again stores level index k in each block of
                                // resolution1 rows.
                                evalMatrix.put_Value(++index, (i + 1), (k));
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < resolution1; j++)
                        {
                            double  gridValue = gridValues1[j];
                            for (int k = 0; k < resolution2; k++)
                            {
                                // The computed row matches the counter-based layout: with
                                // resolution1 3, grid point j 1 and input2 point k 1 land on row
                                // 3*1 + 2 = 5, the row the other loops use for that pair.
                                evalMatrix.put_Value(((resolution1 * k) + (j + 1)), (i + 1), gridValue);
                            }
                        }
                    }

                    indexXAxis = (i + 1);
                }
                else if (curValueEntry.First.Equals(input2.ID))
                {



                    if (input2.Nature == ParameterNature.Discrete)
                    {
                        for (int j = 0, index = 0; j < resolution2; j++)
                        {
                            for (int k = 0; k < resolution1; k++)
                            {

                                // A discrete input2 stores its level index j, constant across each
                                // block of resolution1 rows.
                                evalMatrix.put_Value(++index, (i + 1), j);
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < resolution2; j++)
                        {
                            for (int k = 0; k < resolution1; k++)
                            {

                                // Row resolution1*j + k + 1 equals the running index of the other
                                // loops, so all columns line up row by row.
                                evalMatrix.put_Value((resolution1 * j) + (k + 1), (i + 1), gridValues2[j]);
                            }
                        }
                    }
                    //used to retrieve the YAxis assumes X values are already populated
                    indexYAxis = (i + 1);
                }
                else
                {
                    for (int j = 0, index = 0; j < resolution2; j++)
                    {
                        for (int k = 0; k < resolution1; k++)
                        {

                            evalMatrix.put_Value(++index, (i + 1), curValueEntry.Second);
                        }
                    }
                }

            }

            // Both axis columns are read before evaluation, so when both inputs are found all
            // three lists have resolution1*resolution2 entries.
            xvalues = GetColumn(evalMatrix, indexXAxis,input1);
            yvalues = GetColumn(evalMatrix, indexYAxis,input2);
            zvalues=EvaluateMatrix(evalMatrix);
    }



        /// <summary>
        /// Evaluates the response only at the listed levels of input1, one row per level, with
        /// every other entry held at its current value; no grid line count is involved.
        /// </summary>
        public void Evaluate2DFeasiblePoints(InputParameterInfo input1, out List<double> xvalues, out List<double> yvalues)
        {
            //setup for evaluation
            xvalues = new List<double>();
            yvalues = new List<double>();
            // With no levels there is nothing to evaluate, so both lists are returned empty and
            // the metamodel is not called.
            if (input1.Levels == null || input1.Levels.Count == 0)
                return;

            IDXMatrix2D evalMatrix = new DXMatrix2D();

            evalMatrix.Create(input1.Levels.Count, _currentValues.Count);
            // Recreated with capacity for one entry per level once the level list is known to be
            // non-empty.
            xvalues = new List<double>(input1.Levels.Count);
            for (int i = 0; i < _currentValues.Count; i++)
            {
                Pair<string, double> curValueEntry = _currentValues[i];
                if (curValueEntry.First.Equals(input1.ID))
                {
                        if (input1.Nature == ParameterNature.Discrete)
                        {
                            for (int j = 0; j < input1.Levels.Count; j++)
                            {
                                evalMatrix.put_Value(j + 1, (i + 1), j);
                                // For a discrete input, xvalues holds the level value, while the
                                // matrix holds the level index.
                                xvalues.Add(input1.Levels[j]);
                            }
                        }
                        else
                        {
                            for (int j = 0; j < input1.Levels.Count; j++)
                            {
                                // A non-discrete input stores the level values directly, so the
                                // matrix and xvalues hold the same numbers.
                                evalMatrix.put_Value(j + 1, (i + 1), input1.Levels[j]);
                                xvalues.Add(input1.Levels[j]);
                            }
                        }
                    

                }
                else
                {
                    for (int j = 0; j < input1.Levels.Count; ) 
                    {
                        evalMatrix.put_Value(++j, (i + 1), curValueEntry.Second);
                    }
                }

            }
            yvalues = EvaluateMatrix(evalMatrix);
            
        }			

        /// <summary>
        /// Evaluate feasible points on the slice plane
        /// </summary>
        /// <param name="input1"> Input1 : For Vectors the first dimension.  For Response Curve 2D, the X axes input. For Response Surface, the X axes.</param>
        /// <param name="numGridLines1"> Grid lines for input 1</param>
        /// <param name="input2">Input2 : For vectors the second dimension.  For Response Surface, the Y axes </param>
        /// <param name="numGridLines2">Grid lines for input 2</param>
        /// <param name="xvalues"> X coordinates</param>
        /// <param name="yvalues">Y coordinates</param>
        /// <param name="zvalues">Z coordinates</param>
        public void Evaluate3DFeasiblePoints(InputParameterInfo input1, int numGridLines1, InputParameterInfo input2, int numGridLines2, out List<double> xvalues, out List<double> yvalues, out List<double> zvalues)
        {
            //setup for evaluation
            xvalues = new List<double>();
            yvalues = new List<double>();
            zvalues = new List<double>();
            // Points are built only when at least one input has Level nature; otherwise all three
            // lists are returned empty.
            if (input1.Nature != ParameterNature.Level && input2.Nature != ParameterNature.Level)
                return;

            int resolutionCol, resolutionRow;
            // Interval and lower bound stay 0 for non-Continuous inputs, where the grid formula is
            // not used.
            double gridIntervalcol=0.0, gridIntervalrow=0.0;
            double parameter1LowerBound=0.0, parameter2LowerBound=0.0;
            //compute resolution and generate grid matrix
            if (input1.Nature == ParameterNature.Continuous)
            {
                resolutionCol = numGridLines1;
                // The grid is computed inline as LowerBound + j*interval with interval (UpperBound
                // - LowerBound)/(numGridLines1 - 1); bounds 0 and 10 with 5 lines give 0, 2.5, 5,
                // 7.5, 10.
                gridIntervalcol = (input1.UpperBound - input1.LowerBound) / ((double)numGridLines1 - 1);
                parameter1LowerBound = input1.LowerBound;

            }
            else
            {
                // Any non-Continuous nature, Level or Discrete, takes one point per level and
                // ignores the grid line count.
                resolutionCol = input1.Levels.Count;
            }

            if (input2.Nature == ParameterNature.Continuous)
            {
                resolutionRow = numGridLines2;
                gridIntervalrow = (input2.UpperBound - input2.LowerBound) / ((double)numGridLines2 - 1);
                parameter2LowerBound = input2.LowerBound;
            }
            else
            {
                resolutionRow = input2.Levels.Count;
            }


            IDXMatrix2D evalMatrix = new DXMatrix2D();

            //Building matrix
            //populate X axis with allowed values
            //populate current values for fixed Y axis
            evalMatrix.Create(resolutionCol * resolutionRow, _currentValues.Count);
            int indexXAxis = 0;
            int indexYAxis = 0;

            for (int i = 0; i < _currentValues.Count; i++)
            {

                Pair<string, double> curValueEntry = _currentValues[i];
                if (curValueEntry.First.Equals(input1.ID))
                {

                    if (input1.Nature == ParameterNature.Discrete)
                    {
                        for (int j = 0, index = 0; j < resolutionRow; j++)
                        {
                            for (int k = 0; k < resolutionCol; k++)
                            {

                                // A Discrete input1 stores the level index k, which GetColumn
                                // turns back into a level.
                                evalMatrix.put_Value(++index, (i + 1), (k));
                            }
                        }
                    }
                    else if (input1.Nature == ParameterNature.Level)
                    {
                        for (int j = 0, index = 0; j < resolutionRow; j++)
                        {
                            for (int k = 0; k < resolutionCol; k++)
                            {

                                // A Level input1 stores the value Levels[k] directly.
                                evalMatrix.put_Value(++index, (i + 1), input1.Levels[k]);
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < resolutionCol; j++)
                        {
                            double gridValue = parameter1LowerBound + (j * gridIntervalcol);
                            for (int k = 0; k < resolutionRow; k++)
                            {
                                // Row resolutionCol*k + j + 1 puts grid point j of input1 where
                                // the running index would, so input1 varies fastest.
                                evalMatrix.put_Value(((resolutionCol * k) + (j + 1)), (i + 1), gridValue);
                            }
                        }
                    }

                    indexXAxis = (i + 1);
                }
                else if (curValueEntry.First.Equals(input2.ID))
                {



                    if (input2.Nature == ParameterNature.Discrete)
                    {
                        for (int j = 0, index = 0; j < resolutionRow; j++)
                        {
                            for (int k = 0; k < resolutionCol; k++)
                            {

                                evalMatrix.put_Value(++index, (i + 1), j);
                            }
                        }
                    }
                    else if (input2.Nature == ParameterNature.Level)
                    {
                        for (int j = 0, index = 0; j < resolutionRow; j++)
                        {
                            for (int k = 0; k < resolutionCol; k++)
                            {

                                evalMatrix.put_Value(++index, (i + 1), input2.Levels[j]);
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < resolutionRow; j++)
                        {
                            double gridValue = parameter2LowerBound + (j * gridIntervalrow);
                            for (int k = 0; k < resolutionCol; k++)
                            {
                                // Each input2 grid value fills one block of resolutionCol
                                // consecutive rows; with resolutionCol 4, point j 2 fills rows 9
                                // to 12.
                                evalMatrix.put_Value((resolutionCol * j) + (k + 1), (i + 1), gridValue);
                            }
                        }
                    }
                    //used to retrieve the YAxis assumes X values are already populated
                    indexYAxis = (i + 1);
                }
                else
                {
                    // The fill loop runs to resolutionCol*resolutionRow in a single pass and
                    // reaches the same rows as the nested loops.
                    for (int j = 0; j < (resolutionCol* resolutionRow); )
                    {

                        evalMatrix.put_Value(++j, (i + 1), curValueEntry.Second);
                    }
                }

            }
            // Axis lists are read before evaluation; a Level input's column already holds level
            // values, which GetColumn copies unchanged.
            xvalues = GetColumn(evalMatrix, indexXAxis, input1);
            yvalues = GetColumn(evalMatrix, indexYAxis, input2);
            zvalues=EvaluateMatrix(evalMatrix);

        }

        /// <summary>
        /// Get Column values from Matrix
        /// </summary>
        /// <param name="mat">Matrix</param>
        /// <param name="index1Based"> Column to retrieve</param>
        /// <param name="input"> Input associated with column</param>
        /// <returns></returns>
        private static List<double> GetColumn(IDXMatrix2D mat, int index1Based, InputParameterInfo input)
        {
            // An empty list is returned when the column index is outside 1 to the column count,
            // which covers the 0 that callers keep when an input ID was not found.
            List<double> values = new List<double>();
            int numRows = mat.get_UBound(2);
            int numCols = mat.get_UBound(1);
            if (index1Based < 1 || index1Based > numCols)
                return values;

            values = new List<double>(numRows);
            if (input.Nature == ParameterNature.Discrete)
            {
                for (int i = 1; i <= numRows; i++)
                {
                    // Discrete columns hold level indexes written by the builders; each is
                    // truncated to int and used to look up the level value, and reading stops,
                    // returning the values gathered so far, once an index exceeds the level count.
                    int index = (int)(mat.get_Value(i, index1Based));
                    if (index > input.Levels.Count)
                        return values;

                    values.Add(input.Levels[index]);
                }
            }
            else
            {
                // Non-discrete columns are copied unchanged, starting at row 1.
                for (int i = 1; i <= numRows; i++)
                {
                    values.Add(mat.get_Value(i, index1Based));
                }
            }
            return values;
        }

    }

}
