/*
 * Holds the Revit release as a process-wide static string, defaulting to 2019, and answers
 * at-least-this-release questions that steer every baseLess dispatch.
 */
using System;

using Autodesk.Revit.DB;

namespace RalneFen.Revit20xx
{
    public static class RvtVersion
    {
        private static String m_revitVersionNumber = "2019";

        public static String RevitVersionNumber
        {
            get { return m_revitVersionNumber; }
            set { m_revitVersionNumber = value; }
        }

        public static void SetRevitVersion(String versionNumber)
        {
            m_revitVersionNumber = versionNumber;
        }

        public static bool IsGeT2022()
        {
            // Compares strings, not numbers: for equal-length four-digit years the order matches,
            // so with 2021 stored, 2021 against 2022 is negative and this returns false. A null
            // stored value throws.
            return (m_revitVersionNumber.CompareTo("2022") >= 0);
        }

        public static bool IsGeT2021()
        {
            return (m_revitVersionNumber.CompareTo("2021") >= 0);
        }

        public static bool IsGeT2020()
        {
            return (m_revitVersionNumber.CompareTo("2020") >= 0);
        }

        public static bool IsGeT2019()
        {
            return (m_revitVersionNumber.CompareTo("2019") >= 0);
        }

        public static bool IsGeT2018()
        {
            return (m_revitVersionNumber.CompareTo("2018") >= 0);
        }

        public static bool IsGeT2017()
        {
            return (m_revitVersionNumber.CompareTo("2017") >= 0);
        }
    }
}
