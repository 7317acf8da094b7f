namespace SolnoMex.Tools
{
    /// <summary>
    /// Parameters of the analytical module of the dossier, as the caller hands them in.
    /// </summary>
    public class SocParamAnalytical
    {
        private readonly bool m_Installed;

        public SocParamAnalytical(bool installed = false)
        {
            m_Installed = installed;
        }

        public bool IsInstalled()
        {
            return m_Installed;
        }
    }
}
