namespace Melviren.MSExcel.ExcelDriver
{
    /// <summary>
    /// The installed office suite version; each value is the major version number that the
    /// registry's CurVer entry carries. The OfficeExcel... names are the ones the add-in uses.
    /// </summary>
    public enum MicrosoftOfficeVersion
    {
        NotInstalled = 0,
        MicrosoftOffice2003 = 11,
        MicrosoftOffice2007 = 12,
        MicrosoftOffice2010 = 14,
        MicrosoftOffice2013 = 15,
        MicrosoftOffice2016 = 16,
        OfficeExcel2007 = MicrosoftOffice2007,
        OfficeExcel2010 = MicrosoftOffice2010,
        OfficeExcel2013 = MicrosoftOffice2013,
        OfficeExcel2016 = MicrosoftOffice2016
    }
}
