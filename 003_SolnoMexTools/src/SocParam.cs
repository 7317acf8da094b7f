using System;

namespace SolnoMex.Tools
{
    /// <summary>
    /// Parameters of the open dossier, as the caller hands them in: folder, file prefix, table
    /// password, installed options, registered modules, user zones of the general-account ("GEN")
    /// and customer/supplier ("CLIFOU") files and the analytical section names.
    /// </summary>
    public class SocParam
    {
        private readonly long m_ModulesHigh;
        private readonly long m_ModulesLow;
        private readonly string[,] m_GlZones;
        private readonly string[,] m_CsZones;
        private readonly string[] m_AnalyticalSections;

        /// <param name="glZones">one row per general-account zone: NAME, TIT1</param>
        /// <param name="csZones">one row per customer/supplier zone: NAME, TIT1</param>
        /// <param name="analyticalSections">names of sections 1, 2, ...</param>
        public SocParam(long registeredModulesHigh = 0, long registeredModulesLow = 0, string[,] glZones = null, string[,] csZones = null, string[] analyticalSections = null)
        {
            m_ModulesHigh = registeredModulesHigh;
            m_ModulesLow = registeredModulesLow;
            m_GlZones = glZones ?? new string[0, 2];
            m_CsZones = csZones ?? new string[0, 2];
            m_AnalyticalSections = analyticalSections ?? new string[0];
        }

        public string PathName { get; set; } = "";
        public string Name { get; set; } = "";
        public string SocShortName { get; set; } = "";
        public string ProtectBy { get; set; } = "";
        public bool IsInvoice { get; set; }
        public bool IsAsset { get; set; }
        public bool IsAnalytical { get; set; }

        public int SigGlParamZoneCount
        {
            get { return m_GlZones.GetLength(0); }
        }

        public int SigCSParamZoneCount
        {
            get { return m_CsZones.GetLength(0); }
        }

        /// <summary>
        /// True when any bit of the masks is among the registered modules.
        /// </summary>
        public bool IsModuleRegistered(long maskHigh, long maskLow)
        {
            return (maskHigh & m_ModulesHigh) != 0 || (maskLow & m_ModulesLow) != 0;
        }

        /// <summary>
        /// NAME or TIT1 of a user zone: "GEN" zones count from 0, "CLIFOU" zones from 1.
        /// Anything unknown gives "".
        /// </summary>
        public string GetSigParamItemValue(string section, string item, int index)
        {
            string[,] zones;
            switch ((section ?? "").ToUpper())
            {
                case "GEN":
                    zones = m_GlZones;
                    break;
                case "CLIFOU":
                    zones = m_CsZones;
                    index -= 1;
                    break;
                default:
                    return "";
            }

            int column;
            switch ((item ?? "").ToUpper())
            {
                case "NAME":
                    column = 0;
                    break;
                case "TIT1":
                    column = 1;
                    break;
                default:
                    return "";
            }

            if (index < 0 || index >= zones.GetLength(0)) return "";
            return zones[index, column] ?? "";
        }

        /// <summary>
        /// Name of analytical section n ("1" is the first), or "" when there is none.
        /// </summary>
        public string AnalyticalSectionName(string section)
        {
            int n;
            if (!int.TryParse(section, out n) || n < 1 || n > m_AnalyticalSections.Length) return "";
            return m_AnalyticalSections[n - 1] ?? "";
        }
    }
}
