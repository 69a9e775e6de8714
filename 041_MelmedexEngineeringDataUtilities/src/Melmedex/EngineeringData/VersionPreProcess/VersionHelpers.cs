/*
 * Converts between calendar dates stored as YYYYMMDD longs, day-count revision numbers and
 * System.Version values. A revision is the number of days since the zero date of a framework
 * version. GetCurrentVersion passes today's date through GetRevisionFromDate, which checks it
 * against the configured major.minor.build and counts days with CalculateRevision, then attaches
 * the configured version numbers. GetDateFromVersion reverses this through
 * CalculateDateFromRevision. StringToVersion parses version text, and FindDirectory resolves a
 * relative folder.
 */
using System;
using Melmedex.Utilities;
using System.IO;

namespace Melmedex.EngineeringData.VersionPreProcess
{
    /// <summary>
    /// The zero-date constants, both switches in GetRevisionFromDate and the switch in
    /// GetDateFromVersion are keyed by the same major.minor.build strings, so a new framework
    /// version needs a constant and a case in all three.
    /// </summary>
    internal static class VersionHelpers
    {

        // A build version and revision define a unique date

        // the first released date for 12.1.0
        internal const long ZERO_DATE_121 = 20090727;


        // internal 12.1.1 dates
        internal const long ZERO_DATE_1211 = 0;

        // the first internal released date for 13.0.0
        internal const long ZERO_DATE_130 = 20091120;


        // the first released date for 14.0.0
        internal const long ZERO_DATE_140 = 20101010;


        // the first released date for 14.5.0
        internal const long ZERO_DATE_145 = 20111020;


        // the first released date for 15.0.0
        internal const long ZERO_DATE_150 = 20120530;


        // the first released date for 15.1.0
        internal const long ZERO_DATE_151 = 20130629;

        // First released for 16.0.0
        internal const long ZERO_DATE_160 = 20130930;

        // the first released date for 16.1.0
        internal const long ZERO_DATE_161 = 20141106;

        // the first released date for 17.0.0
        internal const long ZERO_DATE_170 = 20141119;

        // the first released date for 17.1.0
        internal const long ZERO_DATE_171 = 20151116;

        // the first released date for 17.2.0
        internal const long ZERO_DATE_172 = 20160321;

        // the first released date for 18.0.0
        internal const long ZERO_DATE_180 = 20160630;

        // the first released date for 18.1.0
        internal const long ZERO_DATE_181 = 20161026;
 
        // the first released date for 18.2.0
        internal const long ZERO_DATE_182 = 20170322;


        /// <summary>
        /// Returns the path as given when it exists; otherwise it tries the path beneath three
        /// parent levels, so the same relative name works when the process runs three folders below
        /// the folder that holds it.
        /// </summary>
        internal static DirectoryInfo FindDirectory(string directoryPathFromRoot)
        {
            // if we are in a deployed app then just return the directory.  This method is used to handle the case in which the
            // app is one folder above the Project or Demo dir and we have to go into the dir one folder above.  In a deployed
            // app, this isn't necessary.
            if (!Directory.Exists(directoryPathFromRoot))
            {
                // Relative paths resolve against the process's current working directory, not the
                // assembly location.
                if (Directory.Exists(@".." + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + ".." +
                                     Path.DirectorySeparatorChar + directoryPathFromRoot))
                {
                    return new DirectoryInfo(@".." + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + ".." +
                                         Path.DirectorySeparatorChar + directoryPathFromRoot);
                }
                else
                {
                    // Failure is an exception rather than null, so callers never receive a
                    // DirectoryInfo for a missing folder.
                    throw new Exception("Could not find the " + directoryPathFromRoot + " directory.");
                }
            }

            return new DirectoryInfo(directoryPathFromRoot);

        }

        // gets the current framework version with the revision of today's date
        internal static Version GetCurrentVersion()
        {
            // The revision is today's day count from the configured version's zero date, so this
            // throws whenever GetRevisionFromDate does, for example when today precedes that zero
            // date.
            return GetCurrentVersionForRevision(GetCurrentRevision());
        }

        internal static Version GetCurrentVersionForRevision(int revision)
        {
            // Major, minor and build always come from the default application configuration; only
            // the revision comes from the caller, and the Version constructor rejects a negative
            // one.
            VersionInfo versionInfo = ApplicationConfiguration.DefaultConfiguration.VersionInfo;
            return new Version(versionInfo.MajorVersion, versionInfo.MinorVersion, versionInfo.BuildVersion, revision);
        }

        internal static Version StringToVersion(string version)
        {
            if (String.IsNullOrEmpty(version))
            {
                return new Version(0, 0, 0, 0);
            }

            // The placeholder token is matched case-insensitively and resolved to the configured
            // version with today's revision, so it can throw like GetCurrentVersion.
            if (String.Compare(version, "TMP_CURRENT_VERSION_STR", true) == 0)
            {
                return VersionHelpers.GetCurrentVersion();
            }


            string[] versions = version.Split('.');
            switch (versions.Length)
            {
                case 4:
                    return new Version(Int32.Parse(versions[0]), Int32.Parse(versions[1]), Int32.Parse(versions[2]), Int32.Parse(versions[3]));
                case 3:
                    return new Version(Int32.Parse(versions[0]), Int32.Parse(versions[1]), Int32.Parse(versions[2]), 0);
                case 2:
                    if (versions[0] == "12" && versions[1] == "0")
                    {
                        return new Version(Int32.Parse(versions[0]), Int32.Parse(versions[1]), 1, 0);
                    }
                    else
                    {
                        return new Version(Int32.Parse(versions[0]), Int32.Parse(versions[1]), 0, 0);
                    }
                case 1:
                    return new Version(Int32.Parse(versions[0]), 0, 0, 0);
                // Five or more dot-separated parts, such as "1.2.3.4.5", are rejected here; a
                // count of zero cannot occur because Split always returns at least one element.
                default:
                    throw new Exception("Invalid version string : " + version);
            }

        }

        /// <summary>
        /// Finds out the framework version number as a string
        /// </summary>
        /// <returns></returns>
        internal static string GetFrameworkVersionAsString()
        {
            // Produces text such as "17.2.0", which must exactly match the case labels in
            // GetRevisionFromDate, or the lookup there throws.
            return ApplicationConfiguration.DefaultConfiguration.VersionInfo.MajorVersion + "." +
                      ApplicationConfiguration.DefaultConfiguration.VersionInfo.MinorVersion + "." +
                      ApplicationConfiguration.DefaultConfiguration.VersionInfo.BuildVersion;
        }

        internal static ulong GetCurrentDateWithTimeAsUnsignedLong()
        {
            // Gives YYYYMMDDHHMM, for example 2016-03-21 14:05 becomes 201603211405. The date and
            // time come from a single DateTime.Now call.
            DateTime currentDate = DateTime.Now;
            // Multiplying the YYYYMMDD value by 10000 shifts it four decimal places to make room
            // for HHMM; the 12-digit result needs a 64-bit type.
            ulong tmpDate = (ulong)DateTimeToLong(currentDate) * 10000;
            // Hour runs 0 to 23 and Minute 0 to 59, so hours times 100 plus minutes fills the last
            // four digits without carrying into the day.
            ulong hours = (ulong)currentDate.Hour * 100;
            ulong minutes = (ulong)currentDate.Minute;
            return tmpDate + hours + minutes;
        }

        internal static long DateTimeToLong(DateTime dateTime)
        {
            // Year times 10000 is computed in int before widening; because DateTime years stop at
            // 9999, the product stays below int.MaxValue. A month of at most 12 and a day of at
            // most 31 never spill into the neighbouring field.
            Int64 year = dateTime.Year * 10000;
            Int64 month = dateTime.Month * 100;
            Int64 day = dateTime.Day;

            return year + month + day;
        }

        // convert the current date into the long format YYYYMMDD
        internal static long GetCurrentDateAsLong()
        {
            // DateTime.Now is local time, so the date, and any revision built from it, follows the
            // machine's time zone.
            return DateTimeToLong(DateTime.Now);
        }

        // convert the long format date in YYYYMMDD into a DateTime type
        internal static DateTime LongDateToDateTime(long date)
        {
            // Reads fixed positions of the decimal text, so the value needs exactly four year
            // digits. A short value such as 0 makes Substring throw ArgumentOutOfRangeException,
            // and an impossible month or day makes the DateTime constructor throw.
            string strDate = date.ToString();
            return new DateTime(Int32.Parse(strDate.Substring(0, 4)), Int32.Parse(strDate.Substring(4, 2)), Int32.Parse(strDate.Substring(6, 2)));
        }

        // convert the DateTime into a string
        internal static string DateTimeToString(DateTime date)
        {
            // DateTime.ToString() uses the current culture's general format; the text before the
            // first space is kept as the date part, so the output varies by culture.
            string strDate = date.ToString();
            int indexOfSpace = strDate.IndexOf(' ');
            return strDate.Substring(0, indexOfSpace);
        }

        // convert the long format date in YYYYMMDD into a string
        internal static string LongDateToString(long date)
        {
            return DateTimeToString(LongDateToDateTime(date));
        }

        internal static int GetRevisionFromDate(long date)
        {
            // The first switch only validates and the second computes. Each switch calls
            // GetFrameworkVersionAsString, so the configuration is read again for each one, and
            // both must list the same versions.
            switch (GetFrameworkVersionAsString())
            {
                case "12.1.0":
                    if (date < ZERO_DATE_121)
                    {
                        throw new Exception("Invalid date for version 12.1.0.  The date " + date + " is before the zero date of " + ZERO_DATE_121);
                    }
                    break;
                case "12.1.1":
                    // 12.1.1 always throws here, before the date is checked or any revision is
                    // computed.
                    throw new Exception("A Zero date for 12.1.1 has not been entered.");
                case "13.0.0":
                    if (date < ZERO_DATE_130)
                    {
                        throw new Exception("Invalid date for version 13.0.0.  The date " + date + " is before the zero date of " + ZERO_DATE_130);
                    }
                    break;
                case "14.0.0":
                    if (date < ZERO_DATE_140)
                    {
                        throw new Exception("Invalid date for version 14.0.0.  The date " + date + " is before the zero date of " + ZERO_DATE_140);
                    }
                    break;
                case "14.5.0":
                    if (date < ZERO_DATE_145)
                    {
                        throw new Exception("Invalid date for version 14.5.0.  The date " + date + " is before the zero date of " + ZERO_DATE_145);
                    }
                    break;
                case "15.0.0":
                    if (date < ZERO_DATE_150)
                    {
                        throw new Exception("Invalid date for version 15.0.0.  The date " + date + " is before the zero date of " + ZERO_DATE_150);
                    }
                    break;
                case "15.1.0":
                    if (date < ZERO_DATE_151)
                    {
                        throw new Exception("Invalid date for version 15.1.0.  The date " + date + " is before the zero date of " + ZERO_DATE_151);
                    }
                    break;
                case "16.0.0":
                    if (date < ZERO_DATE_160)
                    {
                        throw new Exception("Invalid date for version 16.0.0.  The date " + date + " is before the zero date of " + ZERO_DATE_160);
                    }
                    break;
                case "16.1.0":
                    if (date < ZERO_DATE_161)
                    {
                        throw new Exception("Invalid date for version 16.1.0.  The date " + date + " is before the zero date of " + ZERO_DATE_161);
                    }
                    break;
                case "17.0.0":
                    if (date < ZERO_DATE_170)
                    {
                        throw new Exception("Invalid date for version 17.0.0.  The date " + date + " is before the zero date of " + ZERO_DATE_170);
                    }
                    break;
                case "17.1.0":
                    if (date < ZERO_DATE_171)
                    {
                        throw new Exception("Invalid date for version 17.1.0.  The date " + date + " is before the zero date of " + ZERO_DATE_171);
                    }
                    break;
                case "17.2.0":
                    if (date < ZERO_DATE_172)
                    {
                        throw new Exception("Invalid date for version 17.2.0.  The date " + date + " is before the zero date of " + ZERO_DATE_172);
                    }
                    break;
                case "18.0.0":
                    if (date < ZERO_DATE_180)
                    {
                        throw new Exception("Invalid date for version 18.0.0.  The date " + date + " is before the zero date of " + ZERO_DATE_180);
                    }
                    break;
                case "18.1.0":
                    if (date < ZERO_DATE_181)
                    {
                        throw new Exception("Invalid date for version 18.1.0.  The date " + date + " is before the zero date of " + ZERO_DATE_181);
                    }
                    break;
                case "18.2.0":
                    if (date < ZERO_DATE_182)
                    {
                        throw new Exception("Invalid date for version 18.2.0.  The date " + date + " is before the zero date of " + ZERO_DATE_182);
                    }
                    break;
                default:
                    throw new Exception("Need to update VersionPreProcess.  There is no zero date for framework version : " + GetFrameworkVersionAsString());
            }

            // get the revision of the date relative to the zero date of the framework version.
            switch (GetFrameworkVersionAsString())
            {
                // Dates that reach this point are on or after the zero date, so the revision is
                // zero or more, and the zero date itself gives 0.
                case "12.1.0":
                    return CalculateRevision(date, ZERO_DATE_121);
                case "13.0.0":
                    return CalculateRevision(date, ZERO_DATE_130);
                case "14.0.0":
                    return CalculateRevision(date, ZERO_DATE_140);
                case "14.5.0":
                    return CalculateRevision(date, ZERO_DATE_145);
                case "15.0.0":
                    return CalculateRevision(date, ZERO_DATE_150);
                case "15.1.0":
                    return CalculateRevision(date, ZERO_DATE_151);
                case "16.0.0":
                    return CalculateRevision(date, ZERO_DATE_160);
                case "16.1.0":
                    return CalculateRevision(date, ZERO_DATE_161);
                case "17.0.0":
                    return CalculateRevision(date, ZERO_DATE_170);
                case "17.1.0":
                    return CalculateRevision(date, ZERO_DATE_171);
                case "17.2.0":
                    return CalculateRevision(date, ZERO_DATE_172);
                case "18.0.0":
                    return CalculateRevision(date, ZERO_DATE_180);
                case "18.1.0":
                    return CalculateRevision(date, ZERO_DATE_181);
                case "18.2.0":
                    return CalculateRevision(date, ZERO_DATE_182);
                default:
                    throw new Exception("Need to update VersionPreProcess.  There is no zero date for framework version : " + GetFrameworkVersionAsString());

            }
        }

        /// <summary>
        /// Counts whole days from zDate to date by splitting the span into full years plus a
        /// day-of-year gap. Example: the zero date is day 300 of a non-leap year Y and the date is
        /// day 10 of Y+1. Since 10 is before 300, yearDiff drops from 1 to 0 and dayDiff = 10 + 365
        /// − 300 = 75. The loop adds nothing, so the revision is 75.
        /// </summary>
        internal static int CalculateRevision(long date, long zDate)
        {
            DateTime zeroDate = LongDateToDateTime(zDate);
            DateTime dateAsDateTime = LongDateToDateTime(date);
            // get the difference in years
            int yearDiff = dateAsDateTime.Year - zeroDate.Year;

            int dayDiff = 0;
            // get the difference in days

            // if the dates are in the same year then just get the difference of the 
            // day of year
            if (dateAsDateTime.DayOfYear >= zeroDate.DayOfYear)
            {
                // When the date falls on the same or a later day of year, the year loop covers the
                // whole years and this gap adds the rest. For example, days 40 and 100 one year
                // apart give 60 plus that year's 365 or 366.
                dayDiff = dateAsDateTime.DayOfYear - zeroDate.DayOfYear;
            }
            else
            {
                // the day of year of the given date is before the one of the zero date.. subtract 1 from the year diff
                yearDiff--;

                int numDaysInClickedOnYear = 365;
                // The partial year crossed is the one before the date's year, so its length of 365
                // or 366 bridges the wrap in day-of-year numbering.
                if (DateTime.IsLeapYear(dateAsDateTime.Year - 1))
                {
                    numDaysInClickedOnYear++;
                }

                dayDiff = dateAsDateTime.DayOfYear + numDaysInClickedOnYear - zeroDate.DayOfYear;
            }

            // now convert the year diff to day total
            int dayTotal = 0;
            // Adds each full year's length, starting at the zero date's year; for example,
            // yearDiff 2 over a non-leap year then a leap year adds 365 + 366 = 731.
            for (int i = 0; i < yearDiff; i++)
            {
                // a leap year has 366 days
                if (DateTime.IsLeapYear(zeroDate.Year + i))
                {
                    dayTotal += 366;
                }
                else
                {
                    dayTotal += 365;
                }
            }

            // the revision number is the sum of dayDiff and dayTotal
            return dayDiff + dayTotal;
        }

        /// <summary>
        /// Inverse of CalculateRevision: DateTime.AddDays handles month and leap-year rollover, and
        /// the result is re-encoded as YYYYMMDD. A negative revision gives a date before the zero
        /// date.
        /// </summary>
        internal static long CalculateDateFromRevision(int revision, long zDate)
        {
            DateTime zeroDate = LongDateToDateTime(zDate);
            DateTime addedDate = zeroDate.AddDays(revision);
            return DateTimeToLong(addedDate);
        }

        internal static long GetDateFromVersion(Version version)
        {
            // Takes major.minor.build from the argument, not from the configuration, so versions
            // other than the running one can be decoded. A Version built without a revision has
            // Revision -1, which maps to the day before the zero date.
            string versionString = version.Major + "." + version.Minor + "." + version.Build;
            // Each version with a zero date is handled here, and any other version throws.
            switch (versionString)
            {
                case "12.1.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_121);
                case "13.0.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_130);
                case "14.0.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_140);
                case "14.5.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_145);
                case "15.0.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_150);
                case "15.1.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_151);
                case "16.0.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_160);
                case "16.1.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_161);
                case "17.0.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_170);
                case "17.1.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_171);
                case "17.2.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_172);
                case "18.0.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_180);
                case "18.1.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_181);
                case "18.2.0":
                    return CalculateDateFromRevision(version.Revision, ZERO_DATE_182);
                // There is no 12.1.1 case, so that version lands here along with any unlisted
                // version.
                default:
                    throw new Exception("Need to update VersionPreProcess.  There is no zero date for version : " + versionString);

            }
        }

        internal static int GetCurrentRevision()
        {
            return GetRevisionFromDate(GetCurrentDateAsLong());
        }
    }
}
