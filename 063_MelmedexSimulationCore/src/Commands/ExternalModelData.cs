/*
 * Serializes external model file data into an XML tree built inside the caller's element.
 * ExternalModelDataWriter sets a version attribute and adds a FilesData child whose Count matches
 * its writer list. It then appends one FileData element per writer and hands it, with the shared
 * context, to that writer. ExternalModelFileDataWriter writes version, description and location
 * attributes, then passes a FileDataProperty child to its property writer, which records import
 * options and rigid transform values as attributes. Children are created through the element's
 * owner document, so elements outside a document get only their attributes.
 */
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.Commands
{
/// <summary>
/// Pairs the element a writer fills with the context; each nesting level wraps the child element it
/// just created while passing the same context down.
/// </summary>
public class WriteDataArgs
{
    public WriteDataArgs(System.Xml.XmlElement element, Melmedex.Core.Commands.IFullContext context)
    {
        this.element = element;
        this.context = context;
    }
    public System.Xml.XmlElement Element
    {
        get
        {
            return element;
        }
    }

    public Melmedex.Core.Commands.IFullContext Context
    {
        get
        {
            return context;
        }
    }
    System.Xml.XmlElement element;
    Melmedex.Core.Commands.IFullContext context;
}

public class ExternalModelDataWriter : IWrite
{
    /// <summary>
    /// Public field, so a caller can change the number stamped into the CurrentVersion attribute
    /// before calling WriteData.
    /// </summary>
    public int CurrentVersion = 1;
    private System.Collections.Generic.List<IWrite>FileDataWriters;
   
    public ExternalModelDataWriter(System.Collections.Generic.List<IWrite> fileDataWriters)
    {
        this.FileDataWriters = fileDataWriters;
    }

    public void WriteData(WriteDataArgs args)
    {
        System.Xml.XmlElement element = args.Element;
        Melmedex.Core.Commands.IFullContext context = args.Context;

        // The version attribute is written before the owner-document check, so it is present even
        // when the method returns early without children.
        element.SetAttribute("CurrentVersion", CurrentVersion.ToString(System.Globalization.CultureInfo.InvariantCulture));

        System.Xml.XmlDocument document;
        document = element.OwnerDocument;
        // CreateElement needs the owning document; without one no FilesData subtree is built.
        if (document == null)
        {
            return;
        }

        System.Xml.XmlElement filesData;
        filesData = document.CreateElement("FilesData");
        element.AppendChild(filesData);
      
        // Count equals the number of FileData children appended below, one per writer, e.g. three
        // writers give Count="3" and three FileData elements.
        int count = FileDataWriters.Count;
        filesData.SetAttribute("Count", count.ToString(System.Globalization.CultureInfo.InvariantCulture));
     
        System.Xml.XmlElement fileData;
        WriteDataArgs writerDataArgs;
      
        // Each FileData element is attached to FilesData before its writer runs, so writers fill
        // elements already in place, in list order.
        foreach (IWrite FileDataWriter in FileDataWriters)
        {
            fileData = document.CreateElement("FileData");
            filesData.AppendChild(fileData);
            writerDataArgs = new WriteDataArgs(fileData, context);
            FileDataWriter.WriteData(writerDataArgs);
        }
    }
}

/// <summary>
/// Writes one file entry: location and description attributes plus a single property child
/// delegated to another writer.
/// </summary>
internal class ExternalModelFileDataWriter : IWrite
{
    /// <summary>
    /// The constructor does not set Description, so callers assign it before WriteData if the
    /// attribute should carry a value.
    /// </summary>
    public string Description;
    public string FileName;
    public int NewVersion = 1;
    public IWrite ExternalModelFileDataPropertyWriter;

    public ExternalModelFileDataWriter(string fileName, IWrite externalModelFileDataPropertyWriter)
    {
        this.FileName = fileName;
        this.ExternalModelFileDataPropertyWriter = externalModelFileDataPropertyWriter;
    }

    public void WriteData(WriteDataArgs args)
    {
        System.Xml.XmlElement element = args.Element;
        Melmedex.Core.Commands.IFullContext context = args.Context;

        // As in the outer writer, these three attributes are set before the owner-document check
        // and survive an early return.
        element.SetAttribute("CurrentVersion", NewVersion.ToString(System.Globalization.CultureInfo.InvariantCulture));
        element.SetAttribute("Description", Description);
        element.SetAttribute("Location", FileName);

        System.Xml.XmlDocument document;
        document = element.OwnerDocument;
        if (document == null)
        {
            return;
        }

        System.Xml.XmlElement fileDataProperties;
        // Exactly one FileDataProperty child is created; the property writer fills its attributes
        // rather than adding its own element.
        fileDataProperties = document.CreateElement("FileDataProperty");
        element.AppendChild(fileDataProperties);

        WriteDataArgs writerDataArgs = new WriteDataArgs(fileDataProperties, context);
        IWrite externalModelFileDataPropertyWriter = this.ExternalModelFileDataPropertyWriter;
        externalModelFileDataPropertyWriter.WriteData(writerDataArgs);   
    }
}

internal class ExternalModelFileDataPropertyWriter : IWrite
{
    /// <summary>
    /// Holds the import options that supply every attribute written by WriteData; set once at
    /// construction.
    /// </summary>
    private Melmedex.Simulation.Core.DataModel.SimulationImportOptionsForResult simulationImportOptionsForResult;
    public int CurrentVersion = 1;

    public ExternalModelFileDataPropertyWriter(Melmedex.Simulation.Core.DataModel.SimulationImportOptionsForResult simulationImportOptionsForResult)
    {
        this.simulationImportOptionsForResult = simulationImportOptionsForResult;
    }
   
    public void WriteData(WriteDataArgs args)
    {
        System.Xml.XmlElement element = args.Element;
  
        element.SetAttribute("CurrentVersion", CurrentVersion.ToString(System.Globalization.CultureInfo.InvariantCulture));

        element.SetAttribute("Id", simulationImportOptionsForResult.id);
        // Source may be null; the null-conditional call skips ToString and passes null as the
        // attribute value.
        element.SetAttribute("ApplicationSource", simulationImportOptionsForResult.Source?.ToString());
        element.SetAttribute("LengthUnit", simulationImportOptionsForResult.LengthUnit);
        element.SetAttribute("NumberOfCopies", simulationImportOptionsForResult.NumberOfCopies.ToString(System.Globalization.CultureInfo.InvariantCulture));
        element.SetAttribute("TransformOriginal", simulationImportOptionsForResult.RigidTransform.TransformOriginal.ToString(System.Globalization.CultureInfo.InvariantCulture));
        // The boolean is stored as one of two enum names: true writes the name of
        // RENUMBERING_GEOMETRY, false the name of RENUMBERING_NODES.
        element.SetAttribute("RenumberMeshElementsAutomatically", simulationImportOptionsForResult.RenumberMeshElementsAutomatically ? Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly.AddinMeshRenumberingType.RENUMBERING_GEOMETRY.ToString() : Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly.AddinMeshRenumberingType.RENUMBERING_NODES.ToString());
        // Each transform value is formatted with the invariant culture, so 1.5 is written as "1.5"
        // under any locale, and its unit goes in the matching Unit attribute.
        element.SetAttribute("OriginX", simulationImportOptionsForResult.RigidTransform.OriginX.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        element.SetAttribute("OriginXUnit", simulationImportOptionsForResult.RigidTransform.OriginX.Unit);
        element.SetAttribute("OriginY", simulationImportOptionsForResult.RigidTransform.OriginY.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        element.SetAttribute("OriginYUnit", simulationImportOptionsForResult.RigidTransform.OriginY.Unit);
        element.SetAttribute("OriginZ", simulationImportOptionsForResult.RigidTransform.OriginZ.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        element.SetAttribute("OriginZUnit", simulationImportOptionsForResult.RigidTransform.OriginZ.Unit);
        element.SetAttribute("ThetaXY", simulationImportOptionsForResult.RigidTransform.ThetaXY.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        element.SetAttribute("ThetaXYUnit", simulationImportOptionsForResult.RigidTransform.ThetaXY.Unit);
        element.SetAttribute("ThetaYZ", simulationImportOptionsForResult.RigidTransform.ThetaYZ.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        element.SetAttribute("ThetaYZUnit", simulationImportOptionsForResult.RigidTransform.ThetaYZ.Unit);
        element.SetAttribute("ThetaZX", simulationImportOptionsForResult.RigidTransform.ThetaZX.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        element.SetAttribute("ThetaZXUnit", simulationImportOptionsForResult.RigidTransform.ThetaZX.Unit);
    }
}
}
