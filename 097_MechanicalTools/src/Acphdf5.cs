/*
 * Reads an ACP composite definition HDF5 file into an AcpModel. ImportAcpCompositeDefinitionFile
 * opens the /composite_cae group and takes the length and angle units from its attributes. It then
 * fills the model in a fixed order: mesh element labels, the global layer table, coordinate
 * systems, the nested section groups, and the material names. Sections depend on the earlier
 * steps, because each section's element indices are looked up in the model's ElementLabels and its
 * layer ids in the model's Layers. Groups are walked through H5GExt.iterate callbacks, which
 * receive the model or a per-group section list as their object parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melviren.HDF5.Interop;
using Melmedex.Core.Units;

namespace MechanicalTools
{
    /// <summary>
    /// Acp wrappers over H* wrappers
    /// </summary>
    public static class Acphdf5
    {
        /// <summary>
        /// Walks each child of the Sections group under compositeId, and IterateOnSectionGroup
        /// appends one section list per child to model.Sections. Must run after GetElements and
        /// GetLayers, whose results the sections index into.
        /// </summary>
        static void CreateSections(H5FileId fileId, H5GroupId compositeId, AcpModel model)
        {
            H5GroupId sectionsParentGroup = H5G.Open(compositeId, "Sections");
            int idx = 0;
            H5GExt.iterate(compositeId, "Sections", IterateOnSectionGroup, model, ref idx);
            H5G.Close(sectionsParentGroup);
        }

        /// <summary>
        /// Reads a single double, so the attribute is expected to hold one scalar value.
        /// </summary>
        static double GetAttributeDoubleValue(H5AttributeId attributeId)
        {
            H5DataTypeId stringTypeID = H5AExt.GetDataType(attributeId);
            double[] data = new double[1];
            H5AExt.Read(attributeId, stringTypeID, data);
            return data[0];
        }

        static string GetAttributeStringValue(H5AttributeId attributeId)
        {
            string outVal = "";

            // The buffer length is the attribute's stored size in bytes, and the bytes are then
            // decoded according to the declared character set.
            long strLen = (long)H5AExt.GetInfo(attributeId).DataSize; // Length name of string
            H5DataTypeId stringTypeID = H5AExt.GetDataType(attributeId);

            byte[] szLine = new byte[strLen];
            H5AExt.Read(attributeId, stringTypeID, szLine);
            // Only ASCII and UTF-8 are decoded; any other character set returns the empty string.
            switch (H5AExt.GetInfo(attributeId).CharacterSet)
            {
                case H5T.CSET.ASCII:
                    return Encoding.ASCII.GetString(szLine);
                case H5T.CSET.UTF8:
                    outVal = Encoding.UTF8.GetString(szLine);
                    break;
            }
            return outVal;
        }

        /// <summary>
        /// Builds one coordinate system per row of a three-dimensional dataset. Row i holds three
        /// axis vectors, read as dDouble[i,0,*], [i,1,*] and [i,2,*], and gets id i, so dimensions
        /// {2,3,3} give systems 0 and 1. An HDF5Exception is written to the console, and the
        /// systems read so far are returned.
        /// </summary>
        static List<AcpCoordinateSystem> GetCoordinateSystems(H5FileId fileId, H5GroupId compositeId)
        {
            List<AcpCoordinateSystem> ret = new List<AcpCoordinateSystem>();
            H5GroupId coorGroup = null;
            H5DatasetId baseDataSetId = null;
            try
            {
                // -- Open Acp group CoordSystems of the file
                coorGroup = H5G.Open(compositeId, "Coordinate_Systems");
                baseDataSetId = H5D.Open(coorGroup, "Coordinate_Systems");
                H5DataTypeId TypeRdID;
                // Read the data using the default properties.
                long[] ddims = GetSizeAndType(baseDataSetId, out TypeRdID);
                // The buffer is sized from the dataset's own dimensions, and indexing ddims[2]
                // requires the dataset to have at least three dimensions.
                Double[,,] dDouble = new Double[ddims[0], ddims[1], ddims[2]];

                H5DExt.Read(baseDataSetId, TypeRdID, dDouble);

                for (int i = 0; i < ddims[0]; i++)
                {
                    double[] x = new double[] { dDouble[i, 0, 0], dDouble[i, 0, 1], dDouble[i, 0, 2] };
                    double[] y = new double[] { dDouble[i, 1, 0], dDouble[i, 1, 1], dDouble[i, 1, 2] };
                    double[] z = new double[] { dDouble[i, 2, 0], dDouble[i, 2, 1], dDouble[i, 2, 2] };

                    AcpCoordinateSystem acsys = new AcpCoordinateSystem(x, y, z,i);
                    ret.Add(acsys);
                }
            }
            catch (HDF5Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                // Close datasets and groups.
                if (baseDataSetId != null)
                    H5D.Close(baseDataSetId);
                if (coorGroup != null)
                    H5G.Close(coorGroup);
            }
            return ret;
        }

        /// <summary>
        /// Visits each child of the Meshes group with IterateOnMesh, which stores that mesh's
        /// element labels on the model.
        /// </summary>
        static void GetElements(H5FileId fileId, H5GroupId compositeId, AcpModel model)
        {
            H5GroupId meshesGroup = H5G.Open(compositeId, "Meshes");
            int idx = 0;
            H5GExt.iterate(compositeId, "Meshes", IterateOnMesh, model, ref idx);
            H5G.Close(meshesGroup);
        }

        /// <summary>
        /// Reads the global layer table from three parallel datasets: Angles, Materials and
        /// Thicknesses. Entry i becomes one Layer with material name i, angle i in angleunit,
        /// thickness i in lengthunit and a zero offset. The count comes from Thicknesses, so Angles
        /// and Materials need at least as many entries.
        /// </summary>
        static List<Layer> GetLayers(H5FileId fileId, H5GroupId compositeId, string lengthunit, string angleunit)
        {
            List<Layer> ret = new List<Layer>();
            // -- Open Acp group Layers of the file
            H5GroupId layersGroup = H5G.Open(compositeId, "Layers");
            H5DatasetId anglesDatasetId = H5D.Open(layersGroup, "Angles");
            H5DatasetId materialsDatasetId = H5D.Open(layersGroup, "Materials");
            H5DatasetId thicknessDatasetId = H5D.Open(layersGroup, "Thicknesses");
            H5DataTypeId TypeRdID;
            // Read the data using the default properties.
            long[] adims = GetSizeAndType(anglesDatasetId, out TypeRdID);
            Double[] angleDouble = new Double[adims[0]];
            H5DExt.Read(anglesDatasetId, TypeRdID, angleDouble);

            GetSizeAndType(materialsDatasetId, out TypeRdID);

            // Strings are read as native pointers, one per element, and converted with
            // PtrToStringAnsi.
            int numElems = H5S.GetSimpleExtentNPoints(H5DExt.GetSpace(materialsDatasetId));

            IntPtr[] materialRead = new IntPtr[numElems];
            H5DExt.Read(materialsDatasetId, TypeRdID, materialRead);

            List<string> materialList = new List<string>();
            for (int i = 0; i < numElems; i++)
            {
                materialList.Add(System.Runtime.InteropServices.Marshal.PtrToStringAnsi(materialRead[i]));
            }
            
            long[] tdims = GetSizeAndType(thicknessDatasetId, out TypeRdID);
            Double[] thicknessDouble = new Double[tdims[0]];
            H5DExt.Read(thicknessDatasetId, TypeRdID, thicknessDouble);
            
            int numMat = thicknessDouble.Length;
            for (int i = 0; i < numMat; i++)
            {
                Layer layer = new Layer(materialList[i], new Quantity(0.0, lengthunit), new Quantity(angleDouble[i], angleunit), new Quantity(thicknessDouble[i], lengthunit));
                ret.Add(layer);
            }
            // Close datasets and groups.
            H5G.Close(layersGroup);
            H5D.Close(anglesDatasetId);
            H5D.Close(materialsDatasetId);
            H5D.Close(thicknessDatasetId);
            return ret;
        }

        /// <summary>
        /// Reads the material names from Layers/Materials in the same way as GetLayers, keeping
        /// every entry, duplicates included, in dataset order.
        /// </summary>
        static List<string> GetMaterials(H5FileId fileId, H5GroupId compositeId)
        {
            List<string> ret = new List<string>();
            H5GroupId layersGroup = H5G.Open(compositeId, "Layers");
            H5DatasetId materialsDatasetId = H5D.Open(layersGroup, "Materials");
            
            H5DataTypeId TypeRdID;
            GetSizeAndType(materialsDatasetId, out TypeRdID);

            int numElems = H5S.GetSimpleExtentNPoints(H5DExt.GetSpace(materialsDatasetId));

            IntPtr[] materialRead = new IntPtr[numElems];
            H5DExt.Read(materialsDatasetId, TypeRdID, materialRead);

            for (int i = 0; i < numElems; i++)
            {
                ret.Add(System.Runtime.InteropServices.Marshal.PtrToStringAnsi(materialRead[i]));
            }            

            H5D.Close(materialsDatasetId);
            H5G.Close(layersGroup);
            return ret;
        }

        /// <summary>
        /// Returns the dataspace dimensions as longs and the dataset's type through the out
        /// parameter; a 4 by 3 dataset gives {4, 3}. Callers size their read buffers from the first
        /// dimension.
        /// </summary>
        static long[] GetSizeAndType(H5DatasetId dataSetId, out H5DataTypeId type)
        {
            type = H5D.GetDataType(dataSetId);
            ulong[] dims = H5SExt.GetSimpleExtentDims(H5DExt.GetSpace(dataSetId));
            int rank = dims.Length;
            long[] ddims = new long[rank];
            for (int i = 0; i < rank; i++)
            {
                ddims[i] = (long)dims[i];
            }

            return ddims;
        }

        /// <summary>
        /// Opens the file read-only and closes every handle it opened in the finally block, whether
        /// the import succeeds or throws. Exceptions from missing groups, datasets or attributes
        /// reach the caller, and H5Ext.Close runs last on every exit.
        /// </summary>
        public static AcpModel ImportAcpCompositeDefinitionFile(string acpFile)
        {
            H5FileId fileId = null;
            H5GroupId compositeId = null;
            H5GroupId coordSystypesGroup = null;
            H5AttributeId attr4 = null;
            H5AttributeId attr5 = null;
            H5GroupId groupMesh = null;
            try
            {
                fileId = H5F.Open(acpFile, H5F.OpenMode.READ_ONLY);
                compositeId = H5G.Open(fileId, "/composite_cae");
                coordSystypesGroup = H5G.Open(compositeId, "Coordinate_System_Types");

                AcpModel acpModel = new AcpModel();

                // Both units come from attributes of /composite_cae and are passed on to the layer
                // quantities and to the section offsets.
                attr4 = H5A.Open(compositeId, "Length_Unit");
                string units = GetAttributeStringValue(attr4);

                attr5 = H5A.Open(compositeId, "Angles");
                string angles = GetAttributeStringValue(attr5);

                acpModel.LengthUnit = units;
                acpModel.AngleUnit = angles;

                groupMesh = H5G.Open(compositeId, "Meshes");

                // Must come before CreateSections, which maps section element indices through
                // model.ElementLabels.
                GetElements(fileId,compositeId,acpModel);

                // Must also come before CreateSections, because composite sections pick their
                // layers by index from this list.
                List<Layer> layersInModel = GetLayers(fileId,compositeId, units, angles);
                acpModel.Layers = layersInModel;

                List<AcpCoordinateSystem> coords = GetCoordinateSystems(fileId, compositeId);
                acpModel.CoordinateSystems = coords;

                // Section offsets use acpModel.LengthUnit, which is set above.
                CreateSections(fileId, compositeId, acpModel);

                List<string> materials = GetMaterials(fileId, compositeId);
                acpModel.Materials = materials;

                return acpModel;
            }
            finally
            {
                if (attr4 != null)
                    H5A.Close(attr4);
                if (attr5 != null)
                    H5A.Close(attr5);
                if (groupMesh != null)
                    H5G.Close(groupMesh);
                if (coordSystypesGroup != null)
                    H5G.Close(coordSystypesGroup);
                if (compositeId != null)
                    H5G.Close(compositeId);
                if (fileId != null)
                    H5F.Close(fileId);
                H5Ext.Close();
            }
        }


        /// <summary>
        /// Reads the Element_Labels dataset of one mesh group into the model passed as param. Each
        /// mesh replaces ElementLabels, so when there are several meshes the labels of the last one
        /// visited remain.
        /// </summary>
        static int IterateOnMesh(H5GroupId id, string objectName, object param)
        {
            H5GroupId meshGroup = H5G.Open(id, objectName);
            H5DatasetId elementsDatasetId = H5D.Open(meshGroup, "Element_Labels");
            H5DataTypeId TypeRdID;
            // Read the data using the default properties.
            long[] ddims = GetSizeAndType(elementsDatasetId, out TypeRdID);
            Int32[] elemLables = new Int32[ddims[0]];
            H5DExt.Read(elementsDatasetId, TypeRdID, elemLables);
            AcpModel model = param as AcpModel;
            if(model != null)
                model.ElementLabels = elemLables;
            // Close datasets and groups.
            H5D.Close(elementsDatasetId);
            H5G.Close(meshGroup);
            return 0;
        }

        /// <summary>
        /// Builds one AcpSection from a section group and adds it to the List&lt;AcpSection&gt;
        /// passed as param. The Type attribute decides the kind: "layered" keeps a plain composite
        /// section, and anything else makes a HomegenousAcpSection whose material transfer ID is
        /// read from the Material dataset. Elements, element coordinate systems and the offset are
        /// read for every section, while layers are read only for composite sections.
        /// </summary>
        static int IterateOnSection(H5GroupId id, string objectName, object param, AcpModel acpModel)
        {
            AcpSection section = new AcpSection();

            H5GroupId sec = H5G.Open(id, objectName);
            H5AttributeId attr2 = null;
            H5DatasetId materialsString = null;

            try
            {
                attr2 = H5A.Open(sec, "Type");
                var atVal = GetAttributeStringValue(attr2);
                // This is an exact, case-sensitive comparison against the decoded attribute
                // string.
                if (atVal == "layered")
                    section.SectionType = ShellSectionTypeEnum.Composite;
                else
                {

                    section = new HomegenousAcpSection();

                    materialsString = H5D.Open(sec, "Material");

                    section.SectionType = ShellSectionTypeEnum.Homogenous;

                    H5DataTypeId type = H5D.GetDataType(materialsString);
                    H5DataSpaceId space = H5DExt.GetSpace(materialsString);
                    H5DExt.GetStorageSize(materialsString);

                    H5DataTypeId materialTypeId = H5D.GetDataType(materialsString);

                    int numElems = H5S.GetSimpleExtentNPoints(space);

                    IntPtr[] materialRead = new IntPtr[numElems];
                    H5DExt.Read(materialsString, materialTypeId, materialRead);
                    string materialTransferId = "";
                    // All entries are concatenated without a separator, so entries "ab" and "cd"
                    // give "abcd".
                    for (int i = 0; i < numElems; i++)
                    {
                        materialTransferId += System.Runtime.InteropServices.Marshal.PtrToStringAnsi(materialRead[i]);
                    }

                    ((section as HomegenousAcpSection)).MaterialDataTransferID = materialTransferId;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the type or the material marks the section Composite,
                // so its Layers dataset is read below.
                section.SectionType = ShellSectionTypeEnum.Composite;
            }
            finally
            {
                // Close datasets and groups.
                if (materialsString != null)
                    H5D.Close(materialsString);
                if (attr2 != null)
                    H5A.Close(attr2);
            }

            H5DatasetId coordDatasetId = H5D.Open(sec, "Element_Coordinate_Systems");

            H5DatasetId elementsDatasetId = H5D.Open(sec, "Elements");
            
            H5AttributeId attr6 = H5A.Open(sec, "Offset_Value");
            double offsetval = GetAttributeDoubleValue(attr6);
            H5A.Close(attr6);

            H5DataTypeId TypeRdID;
            // Read the data using the default properties.
            long[] ddims = GetSizeAndType(coordDatasetId, out TypeRdID);
            // Holds one coordinate system id per element, in the file's element order.
            // CoordinateSystemIdByElementId pairs these ids by position with Unorderedelements.
            Int32[] elemcoords = new Int32[ddims[0]];
            H5DExt.Read(coordDatasetId, TypeRdID, elemcoords);
            section.ElementsCoords = elemcoords;

            //Work out elements
            long[] ddelems = GetSizeAndType(elementsDatasetId, out TypeRdID);
            Int32[] elems = new Int32[ddelems[0]];
            H5DExt.Read(elementsDatasetId, TypeRdID, elems);

            // The Elements dataset stores positions into ElementLabels. With labels {101, 205,
            // 307} and positions {2, 0}, newelems becomes {307, 101}.
            List<int> newelems = new List<int>();
            for (int i = 0; i < elems.Count(); i++)
            {
                int idx = elems[i];
                newelems.Add(acpModel.ElementLabels[idx]);
            }
            // The array is copied before sorting, so Unorderedelements keeps file order {307,
            // 101}. Elements is the same list sorted in place below and becomes {101, 307}.
            section.Unorderedelements = newelems.ToArray();
            var newelems2 = newelems;
            newelems2.Sort();
            
            section.Elements =  newelems2;
            section.Offset = new Quantity(offsetval, acpModel.LengthUnit);

            H5DatasetId layersDataSetId = null;
            if (section.SectionType == ShellSectionTypeEnum.Composite)
            {
                layersDataSetId = H5D.Open(sec, "Layers");

                // Read the data using the default properties.
                long[] ddimsl = GetSizeAndType(layersDataSetId, out TypeRdID);
                // Layer ids are positions in the model's global layer table: ids {2, 0} select
                // Layers[2] then Layers[0], keeping the section's own order.
                Int32[] layerIds = new Int32[ddimsl[0]];
                H5DExt.Read(layersDataSetId, TypeRdID, layerIds);
                section.LayersIds = layerIds.ToList();

                int numLayers = layerIds.Length;
                Layer[] layers = new Layer[numLayers];
                for (int i = 0; i < numLayers; i++)
                {
                    int index = layerIds[i];
                    layers[i] = acpModel.Layers[index];
                }
                section.Layers = layers;
            }

            List<AcpSection> acpSec  = param as List<AcpSection>;
            if (acpSec != null)
                acpSec.Add(section);

            H5D.Close(coordDatasetId);
            H5D.Close(elementsDatasetId);
            
            if(layersDataSetId !=null)
                H5D.Close(layersDataSetId);

            H5G.Close(sec);
            return 0;
        }

        /// <summary>
        /// Handles one child of Sections by iterating its children with IterateOnSection. A fresh
        /// list is passed as the per-section parameter and the model travels through the lambda.
        /// That list is then appended to model.Sections, even when it is empty.
        /// </summary>
        static int IterateOnSectionGroup(H5GroupId id, string objectName, object param)
        {
            List<AcpSection> element = new List<AcpSection>();
            H5GroupId sectionGroup = H5G.Open(id, objectName);
            int idx = 0;
            H5GExt.iterate(id, objectName, (H5GroupId id1, string objectName1, object param1) => IterateOnSection(id1, objectName1, param1, param as AcpModel), element, ref idx);
            H5G.Close(sectionGroup);
            AcpModel model  = param as AcpModel;
            if (model != null)
            {
                List<List<AcpSection>> sectionsInModel = model.Sections;
                if (sectionsInModel != null)
                    sectionsInModel.Add(element);
            }
            return 0;
        }
    }
}
