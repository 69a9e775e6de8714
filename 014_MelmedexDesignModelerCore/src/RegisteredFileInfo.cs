using System;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignModeler.Utilities.CAD;

/// <summary>
/// Helps us identify filepath and whether it was repaired or not. Accepts DM filePath.
/// 
/// This class previously remain in DM Server code, another one was created to match the DM code.  Hoowever, when 
/// the journal command was updated for repair, data was update in only one class in SCDM but with two classes, there
/// is inconsitency between the two.  Thus, to simplify the code, this class duplicate code is removed from DM server
/// </summary>
[TypeSpec]
public class RegisteredFileInfo
{
    private string _DMFilePath;
    private string _repairedFilePath;
    private bool _repaired;
    private string _cadSourceType;

    /// <summary>
    /// Both paths start equal and the repaired flag is false, so FilePathAfterRepair holds the
    /// original path until a repair sets it.
    /// </summary>
    public RegisteredFileInfo(string filePath)
        : this()
    {
        // Ensure all \ or / are used consistantly
        filePath = Melmedex.DesignModeler.Core.Addin.EnsureCorrectOSPathSeparators(filePath);

        _DMFilePath = filePath;
        _repairedFilePath = filePath;
        _repaired = false;
        updateSourceType();
    }

    /// <summary>
    /// Runs the lookup only when a path is present and no source type is known yet, so an existing
    /// value is never overwritten.
    /// </summary>
    public void updateSourceType()
    {
        if (!String.IsNullOrEmpty(_DMFilePath) && String.IsNullOrEmpty(_cadSourceType))
        {
            // A failed lookup leaves the source type as it was, normally empty, rather than
            // failing construction.
            try
            {
                _cadSourceType = CadUtilities.GetCADSourceType(_DMFilePath);
            }
            catch (Exception)
            {
                // things will work if source type is empty, but will run slowly - otherwise just ignore
            }
        }
    }

    public RegisteredFileInfo()
    {
        _DMFilePath = "";
        _repairedFilePath = "";
        _repaired = false;
        _cadSourceType = "";
    }

    [Spec(Access = SpecAccess.ReadWrite, Default = "")]
    public string FilePathInDM
    {
        get { return _DMFilePath; }
        set
        {
            // Ensure \ or / are used appropriately
            this._DMFilePath = Melmedex.DesignModeler.Core.Addin.EnsureCorrectOSPathSeparators(value);
        }
    }

    /// <summary>
    /// Assigning this path always marks the file repaired, even if the value equals the original
    /// path.
    /// </summary>
    [Spec(Access = SpecAccess.ReadWrite, Default = "")]
    public string FilePathAfterRepair
    {
        get { return _repairedFilePath; }
        set
        {
            // This setter does not normalise separators, unlike FilePathInDM.
            _repairedFilePath = value;
            _repaired = true;
        }
    }

    [Spec(Access = SpecAccess.ReadWrite, Default = false)]
    public bool IsFileRepaired
    {
        get { return _repaired; }
        set { _repaired = value; }
    }

    [Spec(Access = SpecAccess.ReadWrite, Default = "")]
    public string CadSourceType
    {
        get { return _cadSourceType; }
        set { _cadSourceType = value; }
    }
}
