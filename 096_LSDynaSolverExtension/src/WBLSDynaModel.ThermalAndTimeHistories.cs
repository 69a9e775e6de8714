/*
 * Writes the thermal loads, imported external pressures and temperatures, time-history output
 * requests and several control cards of an LS-DYNA keyword deck to an open StreamWriter. Most
 * writers follow one pattern. WriteSingleComponentForDataObject first writes a node or segment set
 * and hands back its id. Load curves then get fresh ids from GetNewCurveId, and each curve is
 * written before the boundary or load card that points to it, so every referenced id already
 * exists above its user in the deck. Load values are converted into the user unit system through
 * UnitConverter. Ambient temperature comes from GetEnvironmentTemperature, and
 * WriteControlSettings fixes the order of the control keywords.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using LSDynaSolverExtension.KeyWords;
using KWDefine = LSDynaSolverExtension.KeyWords.Define;
using KWBndry = LSDynaSolverExtension.KeyWords.Boundary;
using KWLoadBody = LSDynaSolverExtension.KeyWords.Load.LoadBody;
using KWInitial = LSDynaSolverExtension.KeyWords.Initial;
using Melmedex.ACTLSDYNA.Interfaces;
using Melmedex.Core.Units;
using Melmedex.Units;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords.Database;
using LSDynaSolverExtension.KeyWords.Load;
using LSDynaSolverExtension.Constants;
using KWDyna = LSDynaSolverExtension.KeyWords.Control;
using ControlTimestep = LSDynaSolverExtension.KeyWords.Control.ControlTimestep;
using KWDB = LSDynaSolverExtension.KeyWords.Database;

namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        #region Methods

        #region WriteExternalPressures

        /// <summary>
        /// Turns an imported pressure into one load curve plus one LOAD_SEGMENT card per mesh
        /// segment, so each segment follows its own pressure history.
        /// </summary>
        void WriteExternalPressures(StreamWriter file, IExternalLoad pressure)
        {
            // Keys are load times and values map an element or segment id to its pressure at that
            // time; an empty result writes nothing.
            Dictionary<double, Dictionary<long, Quantity>> DicOfTimesLoads = pressure.GetVariableData();
            if (DicOfTimesLoads.Any())
            {
                // Maps each load id to the node ids of its loaded face, which become the segment
                // corners below.
                Dictionary<long, List<int>> idLs = GetElegmentSegmentsDictionary(pressure);
                // The first time step decides which ids get a curve; every later time step must
                // also hold each such id, or the indexer inside the time loop throws.
                Dictionary<long, Quantity> loads = DicOfTimesLoads.First().Value;
                // Only mesh scoping writes cards; the Mechanical branch walks the ids without
                // writing anything.
                if (pressure.ScopingType == ExternalLoadScopingType.Mesh)
                {
                    foreach (KeyValuePair<long, List<int>> idLsInfo in idLs)
                    {
                        if (loads.ContainsKey(idLsInfo.Key))
                        {
                            // Each segment gets its own curve id, so n segments consume n new
                            // curve ids.
                            KWDefine.DefineCurve curve = new KWDefine.DefineCurve() { ID = GetNewCurveId() };
                            //initial
                            FEM.CurvePoint initialLoad = new FEM.CurvePoint();

                            CurvePoint finalLoad = new CurvePoint();
                            initialLoad.X = 0.0;
                            Quantity pressureUnitLess = loads[idLsInfo.Key];

                            double pressureInMPa = UnitConverter.ConvertToUserUnitSystem(pressureUnitLess);
                            // With stepped data the curve starts at time 0 already at the first
                            // pressure, a step at the start. Otherwise it starts from 0.0 and
                            // ramps up to the first tabulated value.
                            double pressureInMPaStepped = pressure.TabularLoading == ExternalLoadSteppingTypeEnum.SteppedData ? pressureInMPa : 0.0;
                            initialLoad.Y = pressureInMPaStepped;
                            curve.AddPoint(initialLoad);

                            // One point per imported time, in the dictionary's enumeration order,
                            // with the pressure for this id converted to user units.
                            foreach (var singleLoad in DicOfTimesLoads)
                            {
                                CurvePoint curvePoint = new CurvePoint() { X = singleLoad.Key, Y = UnitConverter.ConvertToUserUnitSystem(singleLoad.Value[idLsInfo.Key]) };
                                curve.AddPoint(curvePoint);
                            }

                            //final load
                            double finalTime = (Endtime < DicOfTimesLoads.Last().Key ? DicOfTimesLoads.Last().Key : Endtime) * 10;
                            // The last point sits at ten times the later of Endtime and the last
                            // load time, with the last pressure held, so the curve covers the
                            // whole run. Example: Endtime 2.0 and last time 1.5 give X = 20, while
                            // a last time of 3.0 would give 30.
                            finalLoad.X = finalTime;
                            finalLoad.Y = UnitConverter.ConvertToUserUnitSystem(DicOfTimesLoads.Last().Value[idLsInfo.Key]);
                            curve.AddPoint(finalLoad);
                            file.Write(curve);

                            // Node ids stay 0 when the face has fewer than three nodes.
                            long nodeId1 = 0, nodeId2 = 0, nodeId3 = 0, nodeId4 = 0;
                            List<int> sectionNodeIds = idLsInfo.Value;
                            if (sectionNodeIds.Count >= 3)
                            {
                                nodeId1 = sectionNodeIds[0];
                                nodeId2 = sectionNodeIds[1];
                                nodeId3 = sectionNodeIds[2];

                                // A triangular face repeats its third node as the fourth, so the
                                // segment is written as a collapsed quadrilateral. Extra nodes
                                // beyond the fourth are ignored.
                                if (sectionNodeIds.Count == 3)
                                    nodeId4 = sectionNodeIds[2];
                                else if (sectionNodeIds.Count >= 4)
                                    nodeId4 = sectionNodeIds[3];
                            }
                            // sf = 1.0 leaves the curve values unscaled, so the curve alone
                            // carries the pressure magnitude.
                            LoadSegment loadSegment = new LoadSegment() { n1 = nodeId1, n2 = nodeId2, n3 = nodeId3, n4 = nodeId4, sf = 1.0, lcid = curve.ID };
                            file.Write(loadSegment);
                        }
                    }
                }
                else if (pressure.ScopingType == ExternalLoadScopingType.Mechanical)
                {
                    foreach (KeyValuePair<long, List<int>> idLsInfo in idLs)
                    {
                    }
                }
            }
        }
        #endregion

        #region WriteExternalTemperatures

        /// <summary>
        /// Writes imported nodal temperatures. A node with a single stepped value becomes a
        /// constant thermal load; any other node becomes a variable thermal load whose curve holds
        /// offsets from the ambient temperature.
        /// </summary>
        void WriteExternalTemperatures(StreamWriter file, IExternalLoad externalload)
        {
            // Node id to (time to temperature in user units); both levels are SortedDictionary, so
            // nodes are written in ascending id order and curve points in ascending time order.
            SortedDictionary<long, SortedDictionary<double, double>> mapInNode = new SortedDictionary<long, SortedDictionary<double, double>>();
            var envTempInUserUnit = GetEnvironmentTemperature();
            var temperatures = externalload.GetVariableData();
            if (temperatures.Any())
            {
                // Only nodes present in the first time step are tracked; a node missing at a later
                // time simply gets no point for that time.
                List<long> nodeIds = temperatures.First().Value.Keys.ToList();
                foreach (var temperature in temperatures)
                {
                    double time = temperature.Key;
                    Dictionary<long, Quantity> loads = temperature.Value;
                    foreach (long nid in nodeIds)
                    {
                        if (loads.ContainsKey(nid))
                        {
                            Quantity temp = loads[nid];
                            double tempInUserUnit = UnitConverter.ConvertToUserUnitSystem(temp);
                            if (mapInNode.ContainsKey(nid))
                            {
                                // Times come from dictionary keys, so each time is added once per
                                // node and Add does not meet a duplicate key.
                                mapInNode[nid].Add(time, tempInUserUnit);
                            }
                            else
                            {
                                SortedDictionary<double, double> mapInTime = new SortedDictionary<double, double>();
                                mapInTime[time] = tempInUserUnit;
                                mapInNode[nid] = mapInTime;
                            }
                        }
                    }
                }
            }

            foreach (var mapLevel1 in mapInNode)
            {
                var methodEnum = externalload.TabularLoading;
                List<KeyValuePair<double, double>> info = mapLevel1.Value.ToList();
                // Constant load only when the data is stepped and the node has exactly one time;
                // stepped data with several times, and every other stepping type, fall through to
                // the curve branch.
                if (methodEnum == ExternalLoadSteppingTypeEnum.SteppedData && info.Count == 1)
                {
                    KeyWords.Load.LoadThermalConstantNode temperatureDefinition =
                        new KeyWords.Load.LoadThermalConstantNode
                        {
                            nid = mapLevel1.Key,
                            ts = info[0].Value
                        };
                    file.Write(temperatureDefinition);
                }
                else
                {
                    // The curve id is taken before the points are added because the variable-node
                    // card below must reference the same id.
                    KWDefine.DefineCurve curve = new KWDefine.DefineCurve();
                    int lcid = GetNewCurveId();
                    curve.ID = lcid;

                    CurvePoint initialTemp = new CurvePoint();
                    if (methodEnum == ExternalLoadSteppingTypeEnum.RampedData
                        || methodEnum == ExternalLoadSteppingTypeEnum.LinearyInterpolate
                        || methodEnum == ExternalLoadSteppingTypeEnum.StepFunction)
                    {
                        initialTemp.X = 0;
                        initialTemp.Y = 0;
                    }
                    else
                    {
                        initialTemp.X = 0;
                        initialTemp.Y = 0;
                    }

                    // Points store temperature minus ambient. Example: ambient 22 and 100 at t = 1
                    // give the point (1, 78); with tb = 22 and ts = 1.0 on the card, the node is
                    // driven back to 100.
                    foreach (KeyValuePair<double, double> singleContent in info)
                    {
                        CurvePoint curvePoint = new CurvePoint
                        {
                            X = singleContent.Key,
                            Y = singleContent.Value - envTempInUserUnit
                        };
                        curve.AddPoint(curvePoint);
                    }

                    // tb carries the ambient base temperature and ts = 1.0 applies the curve
                    // offsets unscaled.
                    KeyWords.Load.LoadThermalVariableNode temperatureDefinition =
                        new KeyWords.Load.LoadThermalVariableNode
                        {
                            lcid = lcid,
                            nid = mapLevel1.Key,
                            tb = envTempInUserUnit,
                            ts = 1.0
                        };
                    // Curve before the card, so the lcid is defined where it is first used.
                    file.Write(curve);
                    file.Write(temperatureDefinition);
                }
            }
        }

        #endregion

        #region WriteTemperatures

        /// <summary>
        /// Writes prescribed temperatures from the non-suppressed temperature loads as
        /// BOUNDARY_TEMPERATURE_SET cards on a node set.
        /// </summary>
        void WriteTemperatures(StreamWriter file)
        {
            foreach (var temperature in _temperatures)
            {
                if (temperature.Suppressed)
                    continue;
                int writenTempSetId;
                // Writes the node set first and returns its id through the out parameter, for the
                // sid of every card below.
                WriteSingleComponentForDataObject(temperature, file, ComponentType.NodalComponent, out writenTempSetId);

                // One card is written per curve returned, all sharing the same node set; an empty
                // sequence leaves just the set in the deck.
                IEnumerable<KWDefine.DefineCurve> curves = GetLoadVariation(temperature, "Temperature");
                foreach (var curve in curves)
                {
                    KWBndry.BoundaryTemperature temperatureDefinition = new KWBndry.BoundaryTemperature
                    {
                        lcid = curve.ID,
                        sid = writenTempSetId
                    };
                    // The SET option makes sid name a node set rather than a single node.
                    temperatureDefinition.Options.Add("SET");
                    file.Write(curve);
                    file.Write(temperatureDefinition);
                }
            }
        }

        #endregion

        #region WriteConvections

        /// <summary>
        /// Writes one BOUNDARY_CONVECTION_SET per convection load, driven by two time curves. This
        /// loop has no Suppressed check.
        /// </summary>
        void WriteConvections(StreamWriter file)
        {
            foreach (IUserLoad convection in _convections)
            {
                int writenConvSetId;

                WriteSingleComponentForDataObject(convection, file, ComponentType.NodalComponent, out writenConvSetId);

                // Property name and quantity name select the tabular data for each curve; both
                // curves get their own ids.
                KWDefine.DefineCurve hc = GetCurve(convection, "Film Coefficient", "Heat Transfer Coefficient");
                KWDefine.DefineCurve hambient = GetCurve(convection, "Ambient Temperature", "Temperature");


                // Both curve ids are referenced here, so both curves are written just before this
                // card.
                KWBndry.BoundaryConvectionSet convectionSet = new KWBndry.BoundaryConvectionSet
                {
                    hlcid = hc.ID,   //	Load Curve ID or Table ID describing film coefficient as a function of time
                    tlcid = hambient.ID,  //	Load Curve or Table ID describing sink temperature as a function of time.
                    sid = writenConvSetId
                };

                file.Write(hc);
                file.Write(hambient);
                file.Write(convectionSet);
            }
        }

        #endregion

        #region WriteRadiations

        /// <summary>
        /// Writes radiation on a segment set. The Correlation property chooses radiation to ambient
        /// or surface-to-surface radiation in an enclosure.
        /// </summary>
        void WriteRadiations(StreamWriter file)
        {
            int typeValue = 0;
            foreach (var radiation in _radiations)
            {
                typeValue = 0;
                int writenRadSetId;
                WriteSingleComponentForDataObject(radiation, file, ComponentType.SegmentComponent,
                    out writenRadSetId);

                // Emissivity is read as a plain number and used as a constant multiplier, without
                // a curve.
                double surfaceEmissivity = Convert.ToDouble(radiation.Properties.GetByName("Emissivity").Value);

                double ambientInUserUnit = GetEnvironmentTemperature();
                string correlationMethodID = radiation.Properties.GetByName("Correlation").ValueString;
                // Radiation to ambient: type 0, with the ambient temperature as the temperature
                // multiplier and the emissivity as the radiation factor multiplier.
                if (correlationMethodID == LSDynaSolverExtension.ID_To_Ambient)
                {
                    typeValue = 0;
                    KWBndry.BoundaryRadiationSet radiationSet = new KWBndry.BoundaryRadiationSet
                    {
                        ssid = writenRadSetId,
                        type = typeValue,
                        timult = ambientInUserUnit,
                        rfmult = surfaceEmissivity
                    };

                    file.Write(radiationSet);
                }
                // Surface to surface: type 1 with selcid = 0, so emissivity is the constant
                // semult. rad_grp groups segments that radiate to each other. A Correlation
                // matching neither ID leaves only the segment set in the deck.
                if (correlationMethodID == LSDynaSolverExtension.ID_Surface_to_Surface)
                {
                    typeValue = 1;
                    // Convert.ToInt16 throws OverflowException for enclosure numbers outside the
                    // short range.
                    int enclosureId = Convert.ToInt16(radiation.Properties.GetByName("Enclosure").Value);
                    KWBndry.BoundaryRadiationSetEfCalculate radiationSet = new KWBndry.BoundaryRadiationSetEfCalculate
                    {
                        ssid = writenRadSetId,
                        type = typeValue,
                        selcid = 0,
                        semult = surfaceEmissivity,
                        rad_grp = enclosureId
                    };
                    file.Write(radiationSet);
                }
            }
        }

        #endregion

        #region WriteHeatFlux

        /// <summary>
        /// Writes one BOUNDARY_FLUX_SET per heat-flux load, with the magnitude taken from a time
        /// curve on a segment set.
        /// </summary>
        void WriteHeatFlux(StreamWriter file)
        {
            foreach (var flux in _heatflux)
            {
                int writenFluxSetId;
                WriteSingleComponentForDataObject(flux, file, ComponentType.SegmentComponent, out writenFluxSetId);

                KWDefine.DefineCurve hf = GetCurve(flux, "Magnitude", "Heat Flux");
                // The four node multipliers are 1, so the curve value applies unchanged at every
                // segment corner.
                KWBndry.BoundaryFluxSet fluxSet = new KWBndry.BoundaryFluxSet()
                {
                    ssid = writenFluxSetId,
                    lcid = hf.ID,  //	    Load curve ID defining the heat flux as a function of time
                    mlc1 = 1,
                    mlc2 = 1,
                    mlc3 = 1,
                    mlc4 = 1,
                    nhisv = 0,  //	Number of history variables to output. Rarely used.
                };

                file.Write(hf);
                file.Write(fluxSet);
            }
        }

        #endregion

        #region WriteGlobalInitialTemperature

        /// <summary>
        /// Only a transient thermal model gets an initial temperature, equal to the environment
        /// temperature; steady-state models write nothing here.
        /// </summary>
        void WriteGlobalInitialTemperature(StreamWriter file)
        {
            if (IsTransientThermalModel)//Transient Thermal
            {
                KWInitial.InitialTemperature initialTemperature = new KWInitial.InitialTemperature
                {
                    temp = GetEnvironmentTemperature()
                };
                // With the SET option the card applies to a node set; no set id is assigned here,
                // so the card keeps its default for that field.
                initialTemperature.Options.Add("SET");
                file.Write(initialTemperature);
            }
        }

        #endregion

        #region WriteTimeHistories
        /// <summary>
        /// Writes a node set and a DATABASE_HISTORY_NODE_SET card for each non-suppressed history
        /// load, one set per load.
        /// </summary>
        void WriteTimeHistories(StreamWriter file)
        {
            int writenHistorySetId;
            foreach (IUserLoad historyResult in _histories)
            {
                if (historyResult.Suppressed)
                    continue;

                // The out value is overwritten on every pass, so each history card references the
                // set just written.
                WriteSingleComponentForDataObject(historyResult, file, ComponentType.NodalComponent, out writenHistorySetId);

                KWDB.DatabaseHistory dbhist = new DatabaseHistory()
                {
                    MainOption = "NODE_SET",
                    id1 = writenHistorySetId
                };

                file.Write(dbhist);
            }
        }

        /// <summary>
        /// Like WriteTimeHistories, but driven by result charts of the history types and by fast
        /// probe charts. Nothing is written when Access is null.
        /// </summary>
        void WriteTimeHistoriesTrackers(StreamWriter file)
        {
            if (Access == null)
                return;

            var allCharts = ResultCharts;
            // Fast probe charts are filtered by Suppressed here; the other history types are
            // filtered by the check inside the loop.
            var tracks=allCharts.FindAll(o=> o.ResultChartType== ResultChartTypeEnum.History_BeamForce ||
                                               o.ResultChartType == ResultChartTypeEnum.History_BeamMoment ||
                                               o.ResultChartType == ResultChartTypeEnum.History_BeamShear ||
                                               o.ResultChartType == ResultChartTypeEnum.History_RelForceContact ||
                                               o.ResultChartType == ResultChartTypeEnum.History_RelForceTargets ||
                                               o.ResultChartType == ResultChartTypeEnum.History_RelHeatContact ||
                                               o.ResultChartType == ResultChartTypeEnum.History_SlidingContact ||
                                               o.ResultChartType == ResultChartTypeEnum.History_SlidingTargets ||
                                               o.ResultChartType == ResultChartTypeEnum.History_StickingContact ||
                                               (o.ResultChartType == ResultChartTypeEnum.ProbeFastResultChart && !o.Suppressed));
            int writenHistorySetId;
            foreach (var historyResult in tracks)
            {
                if (historyResult.Suppressed)
                    continue;

                WriteSingleComponentForDataObject(historyResult, file, ComponentType.NodalComponent, out writenHistorySetId);

                KWDB.DatabaseHistory dbhist = new DatabaseHistory()
                {
                    MainOption = "NODE_SET",
                    id1 = writenHistorySetId
                };

                file.Write(dbhist);
            }
        }

        /// <summary>
        /// Gathers the nodes of every history load and history chart into one HashSet, so a node
        /// named by several sources is listed once, then writes them as a single history node set.
        /// </summary>
        private void WriteTimeHistoriesSet(StreamWriter file)
        {
            HashSet<int> nodeIs = new HashSet<int>();
            foreach (IUserLoad historyResult in _histories)
            {
                if (historyResult.Suppressed)
                    continue;

                // A history load without a Geometry property, or whose value is not an
                // ISelectionInfo, adds no nodes.
                ISimProperty geometrySel = historyResult.Properties.GetByName("Geometry");
                if (geometrySel != null)
                {
                    SelectionType componentType;
                    int[] ids = GetComponentIds(historyResult, out componentType);
                    ISelectionInfo selectionInfo = geometrySel.Value as ISelectionInfo;
                    if (selectionInfo != null)
                    {
                        var idset = GetNodeSet(ids, selectionInfo.SelectionType);
                        nodeIs.UnionWith(idset);
                    }
                }
            }

            // Without Access the result charts are skipped, and only the nodes from the history
            // loads are written.
            if (Access == null)
            {

                WriteTimeHistoriesSet(file, nodeIs);
                return;
            }

            var allCharts = ResultCharts;
            var tracks = allCharts.FindAll(o => o.ResultChartType == ResultChartTypeEnum.History_BeamForce ||
                                               o.ResultChartType == ResultChartTypeEnum.History_BeamMoment ||
                                               o.ResultChartType == ResultChartTypeEnum.History_BeamShear ||
                                               o.ResultChartType == ResultChartTypeEnum.History_RelForceContact ||
                                               o.ResultChartType == ResultChartTypeEnum.History_RelForceTargets ||
                                               o.ResultChartType == ResultChartTypeEnum.History_RelHeatContact ||
                                               o.ResultChartType == ResultChartTypeEnum.History_SlidingContact ||
                                               o.ResultChartType == ResultChartTypeEnum.History_SlidingTargets ||
                                               o.ResultChartType == ResultChartTypeEnum.History_StickingContact ||
                                               (o.ResultChartType == ResultChartTypeEnum.ProbeFastResultChart));
            // Charts contribute their GeometrySelection ids; a null or empty selection adds
            // nothing.
            foreach (var historyResult in tracks)
            {
                if (historyResult.Suppressed)
                    continue;

                ISelectionInfo selectionInfo = historyResult.GeometrySelection;
                if (selectionInfo != null && selectionInfo.Ids != null && selectionInfo.Ids.Any())
                {
                    var idset = GetNodeSet(selectionInfo.Ids, selectionInfo.SelectionType);
                    nodeIs.UnionWith(idset);
                }
            }

            WriteTimeHistoriesSet(file, nodeIs);
        }

        /// <summary>
        /// Writes nothing for an empty set, so no empty node set and no dangling history card
        /// appear in the deck.
        /// </summary>
        void WriteTimeHistoriesSet(StreamWriter file, HashSet<int> nodeIds)
        {

            if (nodeIds.Any())
            {
                // A fresh component id is taken only when there are nodes, and the set is written
                // before the history card that references it.
                int nSetId = GetNewComponentId();
                fWriteNodeSet(file, nSetId, nodeIds, SelectionTypeEnum.ScopingIds);

                KWDB.DatabaseHistory dbhist = new DatabaseHistory()
                {
                    MainOption = "NODE_SET",
                    id1 = nSetId
                };

                file.Write(dbhist);
            }
        }

        /// <summary>
        /// Resolves selection ids to mesh node ids: geometry entities go through
        /// GetNodesIdsFromRegionIds, scoping ids are already node ids and are copied, and any other
        /// selection type returns an empty set.
        /// </summary>
        HashSet<int> GetNodeSet(IEnumerable<int> ids, SelectionTypeEnum type)
        {
            HashSet<int> nodeIds = new HashSet<int>();
            List<int> inSelection = ids.ToList();
            // The two checks exclude each other, so at most one branch fills the result.
            if (type == SelectionTypeEnum.GeometryEntities)
            {
                nodeIds = GetNodesIdsFromRegionIds(inSelection);
            }
            if (type == SelectionTypeEnum.ScopingIds)
            {
                nodeIds.UnionWith(inSelection);
            }
            return nodeIds;
        }

        /// <summary>
        /// Writes DATABASE_&lt;output&gt; cards for the outputs chosen in the solver's Time History
        /// Output Controls, then adds each of seven standard outputs that was not chosen. Nothing
        /// is written if that property group is absent.
        /// </summary>
        void WriteTimeHistoriesFile(StreamWriter file)
        {
            var timehistOutputSettings = Solver.Properties.GetByName("Time History Output Controls") as ISimPropertyGroup;
            if (timehistOutputSettings != null)
            {
                ISimProperty outputs = timehistOutputSettings.Properties.GetByName("--- Value");
                // A zero count means 1000 intervals; a non-numeric value makes Convert.ToInt64
                // throw. The output interval is Endtime / numberOfIntervals, for example 0.01 /
                // 1000 = 1e-5.
                long numberOfIntervals = Convert.ToInt64(outputs.ValueString);
                if (numberOfIntervals == 0)
                    numberOfIntervals = 1000;

                Boolean containMatsum = false, containElout = false, containRcforc = false, containSpcforc = false, containGlstat = false,
                    containBndout=false, containNodout = false;
                // Reads at most ten slots, Output1 to Output10, and stops at the first slot
                // holding the no-value marker, so later slots are ignored.
                for (int i = 1; i <= 10; i++)
                {
                    String outVal = timehistOutputSettings.Properties.GetByName("Output" + i).ValueString;
                    // The break also skips the card for this slot, so only real selections are
                    // written.
                    if (outVal == LSDynaSolverExtension.ID_NoPropertyValue)
                        break;
                    // is there glstat in output
                    TimeHistoryOutput outEnum = outVal.ToEnum(TimeHistoryOutput.Glstat);

                    if (outEnum == TimeHistoryOutput.Glstat)
                        containGlstat = true;

                    if (outEnum == TimeHistoryOutput.Rcforc)
                        containRcforc = true;

                    if (outEnum == TimeHistoryOutput.Spcforc)
                        containSpcforc = true;


                    if (outEnum == TimeHistoryOutput.Nodout)
                        containNodout = true;

                    if (outEnum == TimeHistoryOutput.Elout)
                        containElout = true;
                    if (outEnum == TimeHistoryOutput.Matsum)
                        containMatsum = true;

                    if (outEnum == TimeHistoryOutput.Bndout)
                        containBndout = true;

                    // The enum name in upper case becomes the keyword option, for example Nodout
                    // gives DATABASE_NODOUT. A name picked in two slots is written twice.
                    string setformat = outEnum.ToString().ToUpper();
                    KWDB.DatabaseOption optBlock = new DatabaseOption
                    {
                        dt = Endtime / numberOfIntervals,
                        MainOption = setformat
                    };

                    file.Write(optBlock);
                }

                // Each of the seven standard outputs not picked above is still written with the
                // same interval. Example: picking only Nodout adds Glstat, Spcforc, Rcforc,
                // Bndout, Matsum and Elout.
                if (!containGlstat)
                {
                    string setformat = TimeHistoryOutput.Glstat.ToString().ToUpper();
                    KWDB.DatabaseOption optBlock = new DatabaseOption
                    {
                        dt = Endtime / numberOfIntervals,
                        MainOption = setformat
                    };

                    file.Write(optBlock);
                }
                if (!containSpcforc)
                {
                    string setformat = TimeHistoryOutput.Spcforc.ToString().ToUpper();
                    KWDB.DatabaseOption optBlock = new DatabaseOption
                    {
                        dt = Endtime / numberOfIntervals,
                        MainOption = setformat
                    };

                    file.Write(optBlock);
                }
                if (!containRcforc)
                {
                    string setformat = TimeHistoryOutput.Rcforc.ToString().ToUpper();
                    KWDB.DatabaseOption optBlock = new DatabaseOption
                    {
                        dt = Endtime / numberOfIntervals,
                        MainOption = setformat
                    };

                    file.Write(optBlock);
                }
                if (!containBndout)
                {
                    string setformat = TimeHistoryOutput.Bndout.ToString().ToUpper();
                    KWDB.DatabaseOption optBlock = new DatabaseOption
                    {
                        dt = Endtime / numberOfIntervals,
                        MainOption = setformat
                    };

                    file.Write(optBlock);
                }
                if (!containNodout)
                {
                    string setformat = TimeHistoryOutput.Nodout.ToString().ToUpper();
                    KWDB.DatabaseOption optBlock = new DatabaseOption
                    {
                        dt = Endtime / numberOfIntervals,
                        MainOption = setformat
                    };

                    file.Write(optBlock);
                }
                if (!containMatsum)
                {
                    string setformat = TimeHistoryOutput.Matsum.ToString().ToUpper();
                    KWDB.DatabaseOption optBlock = new DatabaseOption
                    {
                        dt = Endtime / numberOfIntervals,
                        MainOption = setformat
                    };

                    file.Write(optBlock);
                }
                if (!containElout)
                {
                    string setformat = TimeHistoryOutput.Elout.ToString().ToUpper();
                    KWDB.DatabaseOption optBlock = new DatabaseOption
                    {
                        dt = Endtime / numberOfIntervals,
                        MainOption = setformat
                    };

                    file.Write(optBlock);
                }
            }
        }

        /// <summary>
        /// Restart variant: ignores the solver settings and always writes the same seven DATABASE
        /// outputs.
        /// </summary>
        protected void WriteTimeHistoriesFileRestart(StreamWriter file)
        {
            // A fixed 1000 intervals, so each output is written every Endtime / 1000.
            long numberOfIntervals = 1000;

            string setformat = TimeHistoryOutput.Glstat.ToString().ToUpper();
            KWDB.DatabaseOption optBlockGlstat = new DatabaseOption
            {
                dt = Endtime / numberOfIntervals,
                MainOption = setformat
            };

            file.Write(optBlockGlstat);
            string setformatSpc = TimeHistoryOutput.Spcforc.ToString().ToUpper();
            KWDB.DatabaseOption optBlockSpcorc = new DatabaseOption
            {
                dt = Endtime / numberOfIntervals,
                MainOption = setformatSpc
            };

            file.Write(optBlockSpcorc);

            string setformatRcf = TimeHistoryOutput.Rcforc.ToString().ToUpper();
            KWDB.DatabaseOption optBlockRcf = new DatabaseOption
            {
                dt = Endtime / numberOfIntervals,
                MainOption = setformatRcf
            };

            file.Write(optBlockRcf);

            string setformatBnd = TimeHistoryOutput.Bndout.ToString().ToUpper();
            KWDB.DatabaseOption optBlockBnd = new DatabaseOption
            {
                dt = Endtime / numberOfIntervals,
                MainOption = setformatBnd
            };

            file.Write(optBlockBnd);

            string setformatNod = TimeHistoryOutput.Nodout.ToString().ToUpper();
            KWDB.DatabaseOption optBlockNod = new DatabaseOption
            {
                dt = Endtime / numberOfIntervals,
                MainOption = setformatNod
            };

            file.Write(optBlockNod);

            string setformatMat = TimeHistoryOutput.Matsum.ToString().ToUpper();
            KWDB.DatabaseOption optBlockMat = new DatabaseOption
            {
                dt = Endtime / numberOfIntervals,
                MainOption = setformatMat
            };

            file.Write(optBlockMat);

            string setformatElou = TimeHistoryOutput.Elout.ToString().ToUpper();
            KWDB.DatabaseOption optBlockElout = new DatabaseOption
            {
                dt = Endtime / numberOfIntervals,
                MainOption = setformatElou
            };

            file.Write(optBlockElout);
        }
        #endregion

        #region WriteControlSettings
        /// <summary>
        /// Writes the control keywords in a fixed order; overrides can change the set or order. The
        /// three thermal control cards appear only in thermal models.
        /// </summary>
        protected virtual void WriteControlSettings(StreamWriter file)
        {
            WriteControlTermination(file);
            WriteControlTimeStep(file);
            writeControlContact(file);
            writeControlEnergy(file);
            WriteControlAccuracy(file);
            WriteControlBulkViscosity(file);
            WriteControlSolid(file);
            WriteControlShell(file);
            WriteControlOutput(file);
            WriteControlParallel(file);
            WriteControlSolution(file, Solver);
            WriteControlDamping(file);
            WriteControlHourglass(file);
            writeControlALE(file);
            WriteControlAdaptive(file);

            // Thermal step, solver and nonlinear controls go between the adaptive and dynamic
            // relaxation cards.
            if (IsThermalModel)
            {
                WriteControlThermalSteps(file);
                WriteControlThermalSolver(file);
                WriteControlNonlinearThermal(file);
            }
            WriteControlDynamicRelaxation(file);
            WriteControlImplicit(file);
            WriteControlRigid(file);
        }

        /// <summary>
        /// Writes CONTROL_TERMINATION from the end time and the maximum cycle count, with fixed
        /// values for the energy and mass limits.
        /// </summary>
        protected void WriteControlTermination(StreamWriter file)
        {

            double endTime = Endtime;
            const double deltaTimeIfNoDynamicRelaxation = 0.001;

            var endCycle = MaximumNumberOfCycles;

            double timeStep = deltaTimeIfNoDynamicRelaxation;
            // With dynamic relaxation, dtmin becomes 0 instead of 0.001, and the shared
            // _containsDynamicRelaxation field is set. WriteControlSettings calls this writer
            // first, so the field is already set when the later control writers run.
            if (SolverController.ContainsDynamicRelaxation(_analysis))
            {
                timeStep = 0;
                _containsDynamicRelaxation = true;
            }

            // endeng = 0 and endmas = 100000 are fixed here and are not taken from user settings.
            KWDyna.ControlTermination controlTermination = new KWDyna.ControlTermination()
            {
                endtim = endTime,
                endcyc = endCycle,
                dtmin = timeStep,
                endeng = 0,
                endmas = 100000
            };

            file.Write(controlTermination);
        }

        /// <summary>
        /// Writes CONTROL_ENERGY with hgen, rwen, rylen and slnten all fixed at 2, whatever the
        /// analysis settings.
        /// </summary>
        protected void writeControlEnergy(StreamWriter file)
        {
            KWDyna.ControlEnergy controlEnergy = new KWDyna.ControlEnergy()
            {
                hgen = 2,
                rwen = 2,
                rylen = 2,
                slnten = 2
            };
            file.Write(controlEnergy);
        }

        /// <summary>
        /// Writes CONTROL_CONTACT with constant settings only; no user or analysis property changes
        /// any field.
        /// </summary>
        protected void writeControlContact(StreamWriter file)
        {
            KWDyna.ControlContact controlContact = new KWDyna.ControlContact()
            {
                islchk = 1,
                shlthk = 1,
                penopt = 1,
                orien = 2,
                ignore = 2,
                outseg = 1,
                spotdel = 1,
                spothin = 0.5,
                shledg = 1,
                ftall = 1,
                frceng = 1
            };
            file.Write(controlContact);
        }

        /// <summary>
        /// Returns true here; derived models can override it to give a different answer.
        /// </summary>
        protected virtual bool CanWriteMassScaling()
        {
            return true;
        }
        #endregion
        #endregion
    }
}
