namespace Melmedex.DesignXplorer.GUI
{
	using System;
	using EventArgs = System.EventArgs;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.Locale;
	using Melmedex.DesignXplorer.DataModel;
	using Melmedex.DesignXplorer.Queries;
	using Melmedex.UI;
	using Melmedex.UI.Views;
	using Melmedex.Utilities.Collections;
	using Melmedex.Utilities.Table;

	// The other half of the partial class (not in the first commit), written from its callers: the table's rows,
	// columns and cells built from the optimization's candidate points, and its event subscriptions.
	partial class CandidatesTableModel
	{
		/// <summary>
		/// Builds the table: column 0 the variation reference check box, column 1 the name, then one column a
		/// parameter (its tag the parameter); one row a candidate point (its cells tagged with the point and the
		/// source of its values), and a last empty row where a new custom candidate is typed.
		/// </summary>
		private void SetData()
		{
			if (_metaModelRef == null)
				return;

			IQueryContext context = CurrentContext.AsQueryContext;
			EvaluationContainer evalCont = Commands.Addin.GetEvaluationContainerObject(context, _metaModelRef);
			if (evalCont == null)
				return;

			if (_candidatesEventFilter == null)
				_candidatesEventFilter = new CandidatesEventFilter(evalCont.ContainerReference);
			if (!UIManager.Instance.EventManager.IsObserverSubscribed(this, _candidatesEventFilter))
				UIManager.Instance.EventManager.Subscribe(this, _candidatesEventFilter);
			if (_linkEventFilter == null)
				_linkEventFilter = new DXLinkEventFilter();
			if (!UIManager.Instance.EventManager.IsObserverSubscribed(this, _linkEventFilter))
				UIManager.Instance.EventManager.Subscribe(this, _linkEventFilter);
			if (_relationshipsVisibilityEventFilter == null)
				_relationshipsVisibilityEventFilter = new DXRelationshipsVisibilityEventFilter();
			if (!UIManager.Instance.EventManager.IsObserverSubscribed(this, _relationshipsVisibilityEventFilter))
				UIManager.Instance.EventManager.Subscribe(this, _relationshipsVisibilityEventFilter);
			if (_evalContainer == null)
			{
				_evalContainer = evalCont;
				_evalContainer.CandidateVariationsCalculated += new EventHandler(CandidateVariationsCalculatedDelegate);
			}

			// The optimization's candidates, then the custom candidates.
			IEnumerable<DataReference> candidateRefs = GetCandidatePointsQuery.InvokeAndWait(context, _metaModelRef)
				.Concat(GetCustomCandidatePointsQuery.InvokeAndWait(context, _metaModelRef));

			using (context.ContainerReadLock(_metaModelRef.Container))
			{
				List<DataReference> parameters = new List<DataReference>(Commands.Addin.GetInputsFromContainerNoLock(context, _metaModelRef.Container));
				parameters.AddRange(Commands.Addin.GetOutputsFromContainerNoLock(context, _metaModelRef.Container));

				_columns = new List<Column>(parameters.Count + 2);
				_columns.Add(new Column(Message.Format("Reference"), 0));
				_columns.Add(new Column(Message.Format("Name"), 1));
				foreach (DataReference parameter in parameters)
				{
					DXParameterDataObject paramDO = context.Project.TryBind<DXParameterDataObject>(parameter);
					_columns.Add(new Column(paramDO != null ? paramDO.GetDisplayNameWithUnit(false) : parameter.Name, _columns.Count) { Tag = parameter });
				}

				List<PointDataObject> points = new List<PointDataObject>();
				List<DataReference> pointRefs = new List<DataReference>();
				foreach (DataReference candidateRef in candidateRefs)
				{
					PointDataObject point = context.Project.TryBind<PointDataObject>(candidateRef);
					if (point != null)
					{
						points.Add(point);
						pointRefs.Add(candidateRef);
					}
				}

				int nRows = points.Count + 1;
				_rows = new List<Row>(nRows);
				for (int i = 0; i < nRows; i++)
					_rows.Add(new Row(i.ToString(CultureInfo.InvariantCulture), i));
				_cells = new TableCellInfo[nRows, _columns.Count];
				_rowsCanBePromoted = new List<int>();

				for (int r = 0; r < points.Count; r++)
				{
					PointDataObject point = points[r];
					List<OutputSource> sources = point.GetUpToDateOutputValuesSource();
					OutputSource source = sources.Count > 0 ? sources[0] : OutputSource.ResponseSurface;
					DXPointTag tag = new DXPointTag(pointRefs[r], source);
					bool isCustom = pointRefs[r].Type == "CustomCandidatePoint";

					_cells[r, 0] = new CheckBoxTableCellInfo(point.IsVariationReference(source), false, string.Empty) { Tag = tag };
					_cells[r, 1] = new TableCellInfo(point.GetDisplayText(source), !isCustom) { Tag = tag };
					OrderedDictionary<DataReference, object> values = point.GetAllParameterValuesOrdered(source, ParameterValueType.Reference);
					for (int c = 0; c < parameters.Count; c++)
					{
						object value;
						values.TryGetValue(parameters[c], out value);
						_cells[r, c + 2] = new TableCellInfo(value, !isCustom) { Tag = tag };
					}
					if (sources.Count > 0)
						_rowsCanBePromoted.Add(r);
				}

				// The entry row of a new custom candidate.
				for (int c = 0; c < _columns.Count; c++)
					_cells[nRows - 1, c] = new TableCellInfo(string.Empty, c == 0);
			}
		}
	}
}
