/*
 * Builds the declaration XML for the selected regime and saves it in saveXmlDir. The constructor
 * fixes the file name from the company code, the regime and CivilPeriodTo. Generate picks the
 * report code and form from three flags: arrival, complete and IsOlderThan2019. It then writes
 * Administration and Report, and adds one Item per row of data.dataTable unless the action is
 * nihil. For any other action, LoadIntrastat must have filled dataTable before Generate runs.
 * Elements are created through AddElement in one namespace, and AddDim writes numbers in invariant
 * form.
 */
using System.Data;
using System.Globalization;
using System.Xml;
using Obdalin.Intrastat.Enumerators;

namespace Obdalin.Intrastat.Classes;

/// <summary>
/// The declaration file for the NBB OneGate: the declarant in Administration, the report code and
/// form of the regime, and one Item per declaration row with a Dim element per value. A nihil
/// declaration has no Item.
/// </summary>
internal class IntrastatXml
{
    /// <summary>
    /// The names are the values of the Report action attribute.
    /// </summary>
    internal enum ActionType { replace, append, nihil }

    /// <summary>
    /// Every element, the root included, is created in this namespace.
    /// </summary>
    private const string K_NAMESPACE = "http://www.onegate.eu/2010-01-01";
    internal SharedProperties properties { get; private set; }
    /// <summary>
    /// Replaced by each Generate call. After a failure it holds the partly built or unsaved
    /// document.
    /// </summary>
    internal XmlDocument xml { get; private set; } = new();
    internal string file { get; private set; }
    private IntrastatData data;
    private ActionType action;

    internal IntrastatXml(IntrastatData data, ActionType action)
    {
        this.data = data;
        this.action = action;
        properties = data.properties;
        // CivilPeriodTo is MMYYYY: CIE_INTRAD_202312.xml for the dispatches of December 2023.
        file = $"{properties.CompagnyCode}_INTRA{properties.Regime}_{properties.CivilPeriodTo.Substring(2, 4)}{properties.CivilPeriodTo.Substring(0, 2)}.xml";
    }

    /// <summary>
    /// Builds the document and writes it in saveXmlDir; any failure is returned, not thrown.
    /// </summary>
    internal (bool success, Exception error) Generate()
    {
        try
        {
            // Arrival takes the 19 forms whatever from2019 says. Otherwise from2019, which holds
            // IsOlderThan2019(), picks INTRASTAT_X over the 29 forms. For example, a complete
            // expedition with from2019 false gives EX29E and EXF29E.
            bool complete = properties.IsCompleteRegime();
            bool arrival = properties.regimeSelected == ComboItemEnum.RegimeEnum.ARRIVAL;
            bool from2019 = properties.IsOlderThan2019();
            bool belgium = properties.Legislation.Equals("BE", StringComparison.InvariantCultureIgnoreCase);
            string code, form;
            if (arrival)
                (code, form) = complete ? ("EX19E", "EXF19E") : ("EX19S", "EXF19S");
            else if (from2019)
                (code, form) = complete ? ("INTRASTAT_X_E", "INTRASTAT_X_EF") : ("INTRASTAT_X_S", "INTRASTAT_X_SF");
            else
                (code, form) = complete ? ("EX29E", "EXF29E") : ("EX29S", "EXF29S");

            xml = new XmlDocument();
            xml.AppendChild(xml.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement root = AddElement(xml, "DeclarationReport", null);
            XmlElement administration = AddElement(root, "Administration", null);
            // The declarant is its company number: the VAT number without its country letters.
            AddElement(administration, "From", new string(properties.vatNr.Where(char.IsDigit).ToArray())).SetAttribute("declarerType", "KBO");
            AddElement(administration, "To", "NBB");
            AddElement(administration, "Domain", "SXX");
            XmlElement report = AddElement(root, "Report", null);
            // The enum member name becomes the attribute text: replace, append or nihil.
            report.SetAttribute("action", action.ToString());
            report.SetAttribute("code", code);
            // A CivilPeriodTo of "122023" gives "2023-12".
            report.SetAttribute("date", properties.CivilPeriodTo.Substring(2, 4) + "-" + properties.CivilPeriodTo.Substring(0, 2));
            XmlElement reportData = AddElement(report, "Data", null);
            reportData.SetAttribute("close", "true");
            reportData.SetAttribute("form", form);

            // A nihil report keeps an empty Data element.
            if (action != ActionType.nihil)
            {
                foreach (DataRow row in data.dataTable.Rows)
                {
                    XmlElement item = AddElement(reportData, "Item", null);
                    AddDim(item, "EXTRF", arrival ? "19" : "29");
                    // The row columns are uppercase (COUNTRY). DataRow lookup falls back to a
                    // case-insensitive match, and a missing column throws, which Generate returns
                    // as an error.
                    AddDim(item, "EXCNT", row["country"]);
                    AddDim(item, "EXTTA", row["transact"]);
                    if (belgium)
                        AddDim(item, "EXREG", row["regio"]);
                    AddDim(item, "EXTGO", row["statid"]);
                    AddDim(item, "EXWEIGHT", row["weight"]);
                    AddDim(item, "EXUNITS", row["qty"]);
                    AddDim(item, "EXTXVAL", row["amount"]);
                    if (complete)
                    {
                        AddDim(item, "EXTPC", row["expedit"]);
                        AddDim(item, "EXDELTRM", row["dlvterm"]);
                    }
                    if (from2019)
                    {
                        // When the table has no origin column, an empty EXCNTORI Dim is still
                        // written.
                        AddDim(item, "EXCNTORI", data.dataTable.Columns.Contains("origin") ? row["origin"] : "");
                        // CleanVat turns "be 0123.456.789" into "BE0123456789".
                        AddDim(item, "PARTNERID", properties.VatCheck.CleanVat(row["vatnumber"].ToString()));
                    }
                }
            }
            // Overwrites any existing file with the same name.
            xml.Save(Path.Combine(properties.saveXmlDir, file));
            return (true, null);
        }
        catch (Exception ex)
        {
            // Errors from a bad period string, a missing column or the file write all end here.
            return (false, ex);
        }
    }

    private XmlElement AddElement(XmlNode parent, string name, string text)
    {
        XmlElement element = xml.CreateElement(name, K_NAMESPACE);
        // A null text leaves the element without content.
        if (text != null) element.InnerText = text;
        parent.AppendChild(element);
        return element;
    }

    private void AddDim(XmlElement item, string prop, object value)
    {
        // Numbers are formatted with the invariant culture, so 12.5 is written "12.5" whatever the
        // user's culture. DBNull gives an empty Dim.
        string text = value is IFormattable number ? number.ToString(null, CultureInfo.InvariantCulture) : value.ToString().Trim();
        AddElement(item, "Dim", text).SetAttribute("prop", prop);
    }
}
