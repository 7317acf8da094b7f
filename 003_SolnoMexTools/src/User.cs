using System;

namespace SolnoMex.Tools
{
    /// <summary>
    /// The signed-in user as the caller hands it in: name, alternate (duplicate) name and dossier.
    /// </summary>
    public class User
    {
        private readonly string m_Name;
        private readonly string m_AlternateName;
        private readonly string m_Dossier;

        public User(string name, string alternateName = "", string dossier = "")
        {
            m_Name = name ?? "";
            m_AlternateName = alternateName ?? "";
            m_Dossier = dossier ?? "";
        }

        /// <summary>
        /// "alternate name,dossier" for this user, or "" for anyone else or without an alternate
        /// name.
        /// </summary>
        public string GetAlternateUsernameAndDossier(string userName, bool forceRecalculation)
        {
            if (!string.Equals((userName ?? "").Trim(), m_Name.Trim(), StringComparison.OrdinalIgnoreCase)) return "";
            if (m_AlternateName.Trim() == "") return "";
            return m_AlternateName.Trim() + "," + m_Dossier.Trim();
        }
    }
}
