/*
 * Builds a chart relating failure fraction and probability for a stochastic failure model; the
 * fixed- and random-seed subclasses add only an ImportGraphData attribute. UpdateChartedProperty
 * reads the variance γ and a minimum failure fraction, then steps a probability P from 0 in 1000
 * steps of 0.001. For each step it computes (1/γ)·ln((γ/σ)·ln(1/(1 - P))), with σ = ln2·γ/e^γ.
 * Only points where that value is at least zero and at least the minimum are written, packed into
 * consecutive rows starting at row 0.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    /// <summary> Creates a stochastic failure  graph object.</summary>
    public abstract class StochasticFailureGraphObject : AUTODYNGraphObject2
    {
        /// <summary> Create an instance of the StochasticFailureGraphObject graph class. </summary>
        public StochasticFailureGraphObject()
        {
            _name = "Stochastic Failure Chart";
            _title = "Stochastic Failure";
            _xAxisLabel = "Failure Fraction";
            _yAxisLabel = "Probability";
        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey,
            IMaterialProperty newChartedProperty)
        {
            IVariableTable vsdList = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);
            IDataVariable var = vsdList.Variables.AddNew("Failure Fraction", false, "");
            var.DefaultUnits = "";
            var = vsdList.Variables.AddNew("Probability Of Failure", true, "");
            var.DefaultUnits = "";
        }

        /// <summary> Using the source itabletwrapper to update the charted itabletwrapper. </summary>
        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey,
            IMaterialProperty chartedProperty)
        {
            if (chartedProperty == null || sourceKey == null)
                return;

            IMaterialPropertyData materialData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            if (materialData == null)
                return;

            IVariableTable chartVarTable = chartedProperty.MaterialPropertyDatas.Get(0);
            if (chartVarTable == null)
                return;

            double varGama = 0.0, varMinFailFfrac = 0.0;
            IDataVariable failureFractionVar = null, probabilityVar = null;

            failureFractionVar = chartVarTable.GetVariableByType("Failure Fraction");
            probabilityVar = chartVarTable.GetVariableByType("Probability Of Failure");

            try
            {
                varGama = GetVariableValue(materialData, "Stochastic Variance " + Greek.lower_gamma, _unitSystem);
                varMinFailFfrac = GetVariableValue(materialData, "Minimum Failure Fraction", _unitSystem);
            }
            catch (Exception) { return; }

            // For example, γ = 1 gives σ = 0.693 / 2.718 ≈ 0.255. The value turns non-negative
            // once ln(1/(1 - P)) ≥ 0.255, that is P ≥ about 0.225, so the first written row comes
            // near the 226th step.
            double sigma = Math.Log(2.0) * varGama / Math.Exp(varGama);
            double varFfracOne = 0.0;
            const int numberPointsToCreate = 1000;

            int startPoint = -1;
            for (int i = 0; i < numberPointsToCreate; ++i)
            {
                // At P = 0 the inner logarithm is 0 and the outer one is negative infinity, so the
                // first step is never written.
                double varPofOne = (1.0 / varGama) * Math.Log(varGama / sigma * Math.Log(1.0 / (1.0 - varFfracOne)));

                if (varPofOne >= varMinFailFfrac && varPofOne >= 0.0)
                {
                    if (startPoint == -1)
                        startPoint = i;

                    // set the values
                    probabilityVar.SetDatum((uint)(i - startPoint), varFfracOne, "", false);
                    // The stepped probability goes into the Probability Of Failure column and the
                    // computed value into Failure Fraction, both at row i - startPoint.
                    failureFractionVar.SetDatum((uint)(i - startPoint), varPofOne, "", false);
                }
                varFfracOne += (1.0 / numberPointsToCreate);
            }
        }
    }
}
