/*
 * Binds a COM result chart interface so managed code can read and fill chart data. Nearly every
 * method hands back its output through a ref parameter rather than a return value, and
 * boolean-like flags travel as sbyte or Int32. Point counts come from getNumX, getNumY and
 * getNumZ, while single values are read by index through getXVal, getYVal, getYValImg and getZVal.
 */
using System;

using System.Runtime.InteropServices;

using Melmedex.Common.Interop.DSObjectTypes;
using Melmedex.Common.Interop.WBUnitTypes;
using Melmedex.Common.Interop.idlDSLibrary;

namespace MechanicalTools
{
    /// <summary>
    /// With ComImport, this Guid and an IUnknown layout, calls go through the vtable in declaration
    /// order, so methods must not be reordered, removed or inserted.
    /// </summary>
    [ComImport]
    [Guid("b0953d08-4bfa-4da9-b151-ae2939d835f0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface MyIDSResultChart
    {
        void getResultChartType(ref DSResultType type);
        void setResultChartType(DSResultType type);
        void getParentType(ref uint pulClsid);
        void getXVal(Int32 index, ref double pVal);
        void getYVal(Int32 index, ref double pVal);
        void getYValImg(Int32 index, ref double pVal);
        void getZVal(Int32 xindex, Int32 yindex, ref double pVal);
        void getNumX(ref Int32 pVal);
        void getNumY(ref Int32 pVal);
        void getNumZ(ref Int32 pVal);
        void getMinX(ref double pVal);
        void getMaxX(ref double pVal);
        void getMinY(ref double pVal);
        void getMaxY(ref double pVal);
        void getMinZ(ref double pVal);
        void getMaxZ(ref double pVal);
        void getChartType(ref DSResultChartGraphType type);
        void getScopedPrototypeList(Melmedex.Common.Interop.idlDSLibrary.IDSListWrapper dsidList, sbyte returnZeroIfNoScoped);
        void getScalarControlValue(ref double icontrol);
        void setScalarControlValue(double icontrol);
        void setHasResults(sbyte bFlag);
        void getHasResults(ref sbyte bFlag);
        /// <summary>
        /// Both the object state and an error code come back through the two ref parameters.
        /// </summary>
        void getDefinedState(ref eObjectState pVal, ref uint error);
        void IsSolved(ref Int32 bIsSolved);
        void IsSolvedAndUpToDate(ref Int32 bOk);
        void getSensitivityFor(ref DSResultType type);
        void getLowerVariation(ref Int32 pVal);
        void getUpperVariation(ref Int32 pVal);
        void getNumFillPoints(ref Int32 pVal);
        void getScopedSurfaceList(Melmedex.Common.Interop.idlDSLibrary.IDSListWrapper topoList);
        void getXAxisSelection(ref uint pVal);
        void getYAxisSelection(ref uint pVal);
        /// <summary>
        /// BStr marshaling lets the COM side allocate a BSTR and return it as a managed string
        /// through the ref argument.
        /// </summary>
        void getXAxisUniqueID([MarshalAs(UnmanagedType.BStr)] ref string pVal);
        void getYAxisUniqueID([MarshalAs(UnmanagedType.BStr)] ref string pVal);
        void getMinFrequency(ref double pVal);
        void getMaxFrequency(ref double pVal);
        void getDeformationType(ref DSDeformationHeatFluxType pVal);
        void getNormalOrientation(ref NormalOrientationType pVal);
        void getShearOrientation(ref ShearOrientationType pVal);
        void clearResultData();
        /// <summary>
        /// The three value buffers are raw IntPtr arguments, so the caller must keep that memory
        /// valid, either pinned or unmanaged, for the whole call.
        /// </summary>
        void addResults([In] Int32 numVals, IntPtr XVal, IntPtr YVal, IntPtr YValImg);
        /// <summary>
        /// ZVal is passed by ref, which gives the native side the address of a double; the ranges
        /// and the numX and numY counts travel alongside it.
        /// </summary>
        void addHistogramResults(double xMin, double xMax, double yMin, double yMax, Int32 numX, Int32 numY, ref double ZVal);
        void setMultipleNodeType(DSMultipleNodeType pVal);
        void getMultipleNodeType(ref DSMultipleNodeType pVal);
        void getScopedType(ref DSScopingType type);
        void setResponseType(Int32 lVal);
        void getResponseType(ref Int32 lVal);
        void setContactRegionID(uint lVal);
        void getContactRegionID(ref uint lVal);
        void setZVals(Int32 numVals, ref double ZVal);
        void checkResultChartValidity(ref sbyte bFlag);
        void getTimeVal(Int32 index, ref double pVal);
        void isResultOnFile(ref sbyte bFlag);
        void getLocation(WBUnitSystemType unitType, ref double pX, ref double pY, ref double pZ);
        void MigrateDataTo130();
        void setCampbellWhirlUKeyData(Int32 iNumMode, ref Int32 iCampbellWhirl, ref Int32 iCampbellUKey);
        void setCampbellWhirlDataNumRotVel(Int32 iNumRotVel);
        void setCampbellFreqStabData(ref double dCampbellFreq, ref double dCampbellStab);
        void setupCampbellChartData(sbyte bEvaluateStabilityKEYsinOldWay);
        void isSuppressed(ref sbyte pbIsSuppressed);
        void getComponentSelection(ref uint ComponentSelectionID);
        void setComponentSelection(uint ComponentSelectionID);
        void updateDefaultLabel();
        void getCoordinateSystemSelection(ref uint CSSystemSelectionID);
        /// <summary>
        /// These selection setters take the same uint ids that their matching getters return.
        /// </summary>
        void setCoordinateSystemSelection(uint CSSystemSelectionID);
    }
}
