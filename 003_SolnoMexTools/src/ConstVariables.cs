namespace SolnoMex.Tools
{
    public static class ConstVariables
    {
        /// <summary>
        /// Name of the system user in USERS.DBF.
        /// </summary>
        public const string USERSYSTEM = "SYSTEM";

        /// <summary>
        /// Field holding the fiscal year.
        /// </summary>
        public const string FISCANNUS = "FISCANNUS";
    }
}
