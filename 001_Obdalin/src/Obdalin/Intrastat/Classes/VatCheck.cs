using System.Net;
using System.Text.RegularExpressions;

namespace Obdalin.Intrastat.Classes;

/// <summary>
/// VAT numbers of the counterparts, checked against the EU VIES service and remembered for the
/// session. The service address comes from Config.ini (viesurl).
/// </summary>
internal class VatCheck
{
    /// <summary>
    /// The code that stands for a counterpart whose number is not known.
    /// </summary>
    internal const string K_UNKNOWN_COUNTERPARTY = "QV999999999999";
    internal const string K_VIES_URL = "https://ec.europa.eu/taxation_customs/vies/rest-api";
    private readonly string viesUrl;
    private readonly Dictionary<string, bool> checkedVat = new();

    internal VatCheck(string viesUrl)
    {
        this.viesUrl = string.IsNullOrEmpty(viesUrl) ? K_VIES_URL : viesUrl.TrimEnd('/');
    }

    internal string CleanVat(string vat)
    {
        return vat.ToUpper().Replace(" ", "").Replace(".", "").Replace("-", "");
    }

    internal bool IsCounterPartyUnknownForIntrastat(string vat)
    {
        return vat.Equals(K_UNKNOWN_COUNTERPARTY);
    }

    /// <summary>
    /// null when the number has not been checked yet.
    /// </summary>
    internal bool? CheckVatInMemory(string vat)
    {
        return checkedVat.TryGetValue(vat, out bool valid) ? valid : null;
    }

    /// <summary>
    /// Asks VIES for the number, whose first two letters are the member state. An answer is
    /// remembered; a service that cannot be reached gives false and is asked again next time.
    /// </summary>
    internal bool VatIsValid(string vat)
    {
        try
        {
            using WebClient client = new();
            string answer = client.DownloadString($"{viesUrl}/ms/{Uri.EscapeDataString(vat.Substring(0, 2))}/vat/{Uri.EscapeDataString(vat.Substring(2))}");
            bool valid = Regex.IsMatch(answer, "\"isValid\"\\s*:\\s*true");
            checkedVat[vat] = valid;
            return valid;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
