namespace Obdalin.Database.Core.Sql.SafT
{
    /// <summary>
    /// One account number range of a SAF-T account type.
    /// </summary>
    public class SafTAccountType
    {
        public string Name { get; set; }
        public string AccountNumberFrom { get; set; }
        public string AccountNumberTo { get; set; }
    }
}
