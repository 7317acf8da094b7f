/*
 * Builds a SAF-T/FAIA XML file by walking a format document as a template and filling it from one
 * company's host tables for one year. The caller sets CountryCode and ParametersPath, loads the
 * field types and the format, then runs WriteSaftResult as the export thread. ReadHost needs the
 * format already loaded, and the country and parameters path feed the account-type lookup.
 * WriteElement and WriteOne recurse over the template while m_rows holds the stack of current
 * rows, which LinkedRows, getValue, Balance and FieldOfRows read innermost first. Output goes to a
 * temporary file that is copied over the target only when the run was not stopped, and collected
 * errors go to a separate error XML file. Progress and the final state are pushed to the form
 * through BeginInvoke and Invoke.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using FAIA;
using SaftExport;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Writes one company's year as a SAF-T/FAIA file. The format file is the output tree itself:
    /// its elements and text are copied, table="X" repeats an element once per row of host table X
    /// (rows with a DATE outside the period are left out), link="COL[,COL]" keeps the rows that
    /// match the enclosing row, condition="..." must hold (isValue) for the element to be written
    /// and field="F" gives the element's text (getValue; no value, no element).
    /// </summary>
    class SafTXML : WBCObject
    {
        /// <summary>
        /// Final output path; its file name after the last slash or backslash also names the
        /// temporary file under m_strTempPath.
        /// </summary>
        private string m_strXMLFile = null;
        /// <summary>
        /// Written only when at least one error was collected, and named in the final message in
        /// that case.
        /// </summary>
        private string m_strXMLErrorFile = null;
        private string m_strLogin = null;
        private string m_strPwd = null;
        /// <summary>
        /// Host folder opened in ReadHost; m_strYear is parsed as an integer for a civil year, or
        /// matched against BOOKYEAR.NAME for a fiscal year.
        /// </summary>
        private string m_strCompany = null;
        private string m_strYear = null;
        private bool m_bCivilYear = false;
        private string m_strTempPath = null;
        private Form1 m_form = null;

        private string m_strCountryCode = null;
        private string m_strParametersPath = null;
        /// <summary>
        /// Volatile because the form sets it through STOPTHREAD from its own thread while the
        /// export loops poll it between rows and child elements.
        /// </summary>
        private volatile bool m_bStopThread = false;

        /// <summary>
        /// Maps field names to .NET types, ignoring case; getValue formats a field by this type
        /// when one is mapped, otherwise by the runtime type of its value.
        /// </summary>
        private Dictionary<string, Type> m_fieldTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Template tree; null until LoadFAIAXML, and ReadHost refuses to run without it.
        /// </summary>
        private XmlDocument m_format = null;
        /// <summary>
        /// Account-type lookup built in ReadHost; getValue treats a null lookup as no type found.
        /// </summary>
        private WBCBalanceInternalXML m_balance = null;
        /// <summary>
        /// Host tables by name, ignoring case; an entry may hold null, so each reader checks for
        /// it.
        /// </summary>
        private Dictionary<string, DataTable> m_tables = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// The rows being written, outermost first.
        /// </summary>
        private List<DataRow> m_rows = new List<DataRow>();
        /// <summary>
        /// Cache for LinkedRows, keyed by table name and raw link text; each entry maps a joined
        /// column-value key to the in-period rows that carry it and is not rebuilt later in the
        /// run.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<DataRow>>> m_linkIndex = new Dictionary<string, Dictionary<string, List<DataRow>>>();
        /// <summary>
        /// Errors from every stage land here: exception messages, missing tables, accounts without
        /// a type and failed login or year lookup.
        /// </summary>
        private List<string> m_listErrors = new List<string>();
        /// <summary>
        /// Inclusive period bounds at day precision, set by SetPeriod; InPeriod, Balance, Total and
        /// the STARTDATE/ENDDATE fields depend on them.
        /// </summary>
        private DateTime m_dtStart;
        private DateTime m_dtEnd;
        /// <summary>
        /// m_nProgressMax is summed before writing from the in-period rows of every table-bound
        /// template element, m_nProgressDone grows by one per iterated row, and m_nProgressShown
        /// holds the last percent sent so the form is updated only when it changes.
        /// </summary>
        private int m_nProgressMax = 0;
        private int m_nProgressDone = 0;
        private int m_nProgressShown = -1;

        public SafTXML(string strXMLFile, string strXMLErrorFile, string strLogin, string strPwd, string strCompany, string strYear, bool bCivilYear, string strTempPath, Form1 form)
        {
            m_strXMLFile = strXMLFile;
            m_strXMLErrorFile = strXMLErrorFile;
            m_strLogin = strLogin;
            m_strPwd = strPwd;
            m_strCompany = strCompany;
            m_strYear = strYear;
            m_bCivilYear = bCivilYear;
            m_strTempPath = strTempPath;
            m_form = form;
        }

        /// <summary>
        /// Must be set before WriteSaftResult, because ReadHost passes it, together with
        /// ParametersPath, to ReadParamXML.
        /// </summary>
        public string CountryCode
        {
            set { m_strCountryCode = value; }
        }

        public string ParametersPath
        {
            set { m_strParametersPath = value; }
        }

        /// <summary>
        /// Setting it to true cancels the run: the writer loops stop, the output is not copied and
        /// WriteSaftResult returns without touching the form.
        /// </summary>
        public bool STOPTHREAD
        {
            get { return m_bStopThread; }
            set { m_bStopThread = value; }
        }

        /// <summary>
        /// Reads the field types: &lt;SAFTTypes&gt;&lt;Field Name="AMOUNT" Type="System.Decimal"/&gt;...
        /// </summary>
        public void LoadSaftTTypeXML(string strPath)
        {
            // Unlike LoadFAIAXML, a missing file is reported with its path before any parsing; a
            // malformed file throws from Load.
            if (!File.Exists(strPath))
                throw new FileNotFoundException("File not found: " + strPath, strPath);

            XmlDocument xml = new XmlDocument();
            xml.Load(strPath);
            foreach (XmlNode node in xml.GetElementsByTagName("Field"))
            {
                XmlElement field = (XmlElement)node;
                // Type.GetType accepts a core-library name such as System.Decimal; an unknown name
                // gives null, and that entry is skipped, as is one without a Name. A later entry
                // with the same name replaces an earlier one.
                Type type = Type.GetType(field.GetAttribute("Type"));
                if (field.GetAttribute("Name") != "" && type != null)
                    m_fieldTypes[field.GetAttribute("Name")] = type;
            }
        }

        /// <summary>
        /// No existence check: a missing or malformed file throws from Load, and m_format keeps its
        /// previous value.
        /// </summary>
        public void LoadFAIAXML(string strPath)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(strPath);
            m_format = xml;
        }

        /// <summary>
        /// The export thread.
        /// </summary>
        public void WriteSaftResult()
        {
            // isValue converts numbers with the thread culture, and the values are written invariant.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            // Takes the part after the last backslash or slash; with neither, both searches give
            // -1 and the whole path is kept. Example: C:\out\faia.xml gives faia.xml, so the
            // temporary file is the temp path plus \faia.xml.
            string strName = m_strXMLFile.Substring(Math.Max(m_strXMLFile.LastIndexOf('\\'), m_strXMLFile.LastIndexOf('/')) + 1);
            string strTempFile = m_strTempPath + "\\" + strName;
            Log.LogTime("Export " + m_strCompany + " " + m_strYear + " to " + m_strXMLFile);

            try
            {
                // Short-circuit: the period is only set once the host data is read, and both steps
                // report failure through m_listErrors instead of throwing.
                if (ReadHost() && SetPeriod())
                {
                    // Each table-bound element adds its table's in-period row count, so a table
                    // named by two elements counts twice; the sum is the denominator Step divides
                    // by.
                    foreach (XmlNode node in m_format.SelectNodes("//*[@table]"))
                        m_nProgressMax += CountRows(((XmlElement)node).GetAttribute("table"));

                    // The writer is disposed, closing the file, before the copy below reads it.
                    using (XmlTextWriter writer = new XmlTextWriter(strTempFile, Encoding.UTF8))
                    {
                        writer.Formatting = Formatting.Indented;
                        writer.WriteStartDocument();
                        WriteElement(m_format.DocumentElement, writer);
                        writer.WriteEndDocument();
                    }

                    // On cancel the partial file is not copied, so an existing target is left as
                    // it was; otherwise the target is overwritten.
                    if (!m_bStopThread)
                    {
                        File.Copy(strTempFile, m_strXMLFile, true);
                    }
                    // The temporary file is removed whether or not it was copied.
                    File.Delete(strTempFile);
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the host or from file access, ends the export, but the error
                // file and message below still follow unless the run was cancelled.
                m_listErrors.Add(ex.Message);
                Log.LogTime(ex.ToString());
                // Cleanup is best effort, so a failure here cannot replace the error already
                // recorded.
                try
                {
                    if (File.Exists(strTempFile))
                        File.Delete(strTempFile);
                }
                catch { }
            }

            // The form is waiting for this thread to end: it is not called any more.
            if (m_bStopThread)
            {
                Log.LogTime("Export stopped");
                return;
            }

            // Errors can exist even when the output was written, for example accounts with no
            // type, so both files may result from one run.
            if (m_listErrors.Count > 0)
                WriteErrors();
            Log.LogTime("Export finished, " + m_listErrors.Count + " error(s)");

            // Invoke below blocks until the form has run EnableControl, which is reached only when
            // the form is not waiting on this thread.
            Form1.HideControl(m_form.ProgressBar);
            Form1.HideControl(m_form.LabelExporting);
            m_form.Invoke(new Action<bool>(m_form.EnableControl), true);
            Form1.ShowMessageDlg(m_form, m_listErrors.Count == 0 ? "Export finished." : "Export finished with errors, see " + m_strXMLErrorFile);
        }

        /// <summary>
        /// Logs in with the form's user, opens the company and takes its tables and account types.
        /// </summary>
        private bool ReadHost()
        {
            // Checked first so no host login happens without a template.
            if (m_format == null)
            {
                m_listErrors.Add("No format file loaded");
                return false;
            }

            CObdalinAPI wbc = new CObdalinAPI();
            wbc.Init("");
            if (!wbc.Login(m_strLogin, m_strPwd))
            {
                m_listErrors.Add(wbc.getLastErrorMessage());
                return false;
            }
            // A non-zero result means the folder was not opened; the host's last message is kept.
            if (wbc.openFolder(m_strCompany) != 0)
            {
                m_listErrors.Add(wbc.getLastErrorMessage());
                return false;
            }

            // BOOKYEAR is needed by SetPeriod, ENTRY by Balance and Total and DOCUMENT by
            // NUMBEROFENTRIES, whether or not the template names them; a table named more than
            // once is fetched again and overwrites the same entry.
            List<string> listTables = new List<string> { "BOOKYEAR", "ENTRY", "DOCUMENT" };
            foreach (XmlNode node in m_format.SelectNodes("//*[@table]"))
                listTables.Add(((XmlElement)node).GetAttribute("table"));
            foreach (string strTable in listTables)
                m_tables[strTable] = wbc.getTable(strTable);
            // Every table is fetched before the folder is closed; later code only reads the
            // returned DataTables.
            wbc.closeFolder();

            m_balance = new WBCBalanceInternalXML();
            // Built from the host program path plus ParametersPath and CountryCode; getValue
            // queries it for ACCOUNTTYPE= fields.
            m_balance.ReadParamXML(wbc.getProgramPath(), m_strParametersPath, m_strCountryCode);
            return true;
        }

        /// <summary>
        /// Civil year: 1 January to 31 December. Fiscal year: the dates of the host's book year.
        /// </summary>
        private bool SetPeriod()
        {
            // A civil year N runs from 1 January N to 31 December N; a fiscal year takes STARTDATE
            // and ENDDATE of the first BOOKYEAR row whose trimmed NAME equals the trimmed year.
            int nYear;
            if (m_bCivilYear)
            {
                // A year that does not parse as an integer fails here without trying BOOKYEAR.
                if (int.TryParse(m_strYear, out nYear))
                {
                    m_dtStart = new DateTime(nYear, 1, 1);
                    m_dtEnd = new DateTime(nYear, 12, 31);
                    return true;
                }
            }
            else if (m_tables["BOOKYEAR"] != null)
            {
                foreach (DataRow row in m_tables["BOOKYEAR"].Rows)
                {
                    // Both sides are trimmed and a null year compares as empty; the first matching
                    // row wins.
                    if (Convert.ToString(row["NAME"]).Trim() == (m_strYear ?? "").Trim())
                    {
                        // Time parts are dropped so the inclusive comparisons work on whole days;
                        // a cell that is not a DateTime throws and is caught in WriteSaftResult.
                        m_dtStart = ((DateTime)row["STARTDATE"]).Date;
                        m_dtEnd = ((DateTime)row["ENDDATE"]).Date;
                        return true;
                    }
                }
            }
            m_listErrors.Add("Year " + m_strYear + " not found");
            return false;
        }

        /// <summary>
        /// Without a table the template is written at most once in the current row context; with
        /// one it is written once per linked row that passes its condition, with that row pushed on
        /// m_rows meanwhile.
        /// </summary>
        private void WriteElement(XmlElement template, XmlWriter writer)
        {
            string strTable = template.GetAttribute("table");
            if (strTable == "")
            {
                if (isValue(template.GetAttribute("condition")))
                    WriteOne(template, writer);
                return;
            }

            DataTable table;
            // Reported each time this element is visited, so under a repeating parent the same
            // message is added once per parent row.
            if (!m_tables.TryGetValue(strTable, out table) || table == null)
            {
                m_listErrors.Add("Table " + strTable + " not found");
                return;
            }

            // The condition is evaluated with the row already on the stack, so it can test that
            // row's fields.
            foreach (DataRow row in LinkedRows(table, template.GetAttribute("link")))
            {
                if (m_bStopThread)
                    return;

                m_rows.Add(row);
                try
                {
                    if (isValue(template.GetAttribute("condition")))
                        WriteOne(template, writer);
                }
                finally
                {
                    // Keeps m_rows balanced even when a nested write throws.
                    m_rows.RemoveAt(m_rows.Count - 1);
                }
                // Progress counts every iterated row, including rows whose condition failed.
                Step(template.LocalName);
            }
        }

        /// <summary>
        /// A field element becomes one text element and its template children are ignored;
        /// otherwise the children are copied in order, elements recursing and text or CDATA written
        /// as escaped text. No template attribute, including table, link, condition or field, is
        /// copied to the output.
        /// </summary>
        private void WriteOne(XmlElement template, XmlWriter writer)
        {
            string strField = template.GetAttribute("field");
            if (strField != "")
            {
                // The condition is passed again so DEBIT or CREDIT can pick the side of the
                // amount; a null value drops the element instead of writing it empty.
                string strValue = getValue(strField, template.GetAttribute("condition"));
                if (strValue != null)
                    writer.WriteElementString(template.LocalName, template.NamespaceURI, strValue);
                return;
            }

            // Name and namespace come from the template, so output elements keep the format file's
            // namespaces.
            writer.WriteStartElement(template.LocalName, template.NamespaceURI);
            foreach (XmlNode child in template.ChildNodes)
            {
                // On cancel the loop stops, but the element is still closed below.
                if (m_bStopThread)
                    break;
                if (child is XmlElement)
                    WriteElement((XmlElement)child, writer);
                else if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.CDATA)
                    writer.WriteString(child.Value);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Example: with 400 rows counted, row 4 gives 1%, rows 5 to 7 also give 1% so nothing is
        /// posted, and row 8 gives 2%. With nothing counted, every step reports 100%.
        /// </summary>
        private void Step(string strWhat)
        {
            m_nProgressDone++;
            int nPercent = m_nProgressMax > 0 ? m_nProgressDone * 100 / m_nProgressMax : 100;
            if (nPercent != m_nProgressShown && !m_bStopThread)
            {
                // Posted, not sent: the worker never waits for the form here, so a Cancel that
                // blocks the form in Join cannot hold the worker.
                m_nProgressShown = nPercent;
                // Both updates are posted with the values computed now, so later steps do not
                // change what they show.
                m_form.BeginInvoke(new Action<Control, int[]>(Form1.SetProgress), m_form.ProgressBar, new int[] { m_nProgressMax, 0, m_nProgressDone });
                m_form.BeginInvoke(new Action<Control, string>(Form1.SetLabelProgress), m_form.LabelExporting, "Exporting " + strWhat + " " + nPercent + "%");
            }
        }

        /// <summary>
        /// Also gives NUMBEROFENTRIES; a missing or null table counts 0.
        /// </summary>
        private int CountRows(string strTable)
        {
            DataTable table;
            int nCount = 0;
            if (m_tables.TryGetValue(strTable, out table) && table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    if (InPeriod(row))
                        nCount++;
                }
            }
            return nCount;
        }

        /// <summary>
        /// A row with no DATE column, or whose DATE is DBNull or not a DateTime, counts as in the
        /// period; both bounds are inclusive at day precision.
        /// </summary>
        private bool InPeriod(DataRow row)
        {
            if (row.Table.Columns.Contains("DATE") && row["DATE"] is DateTime)
            {
                DateTime dt = ((DateTime)row["DATE"]).Date;
                return m_dtStart <= dt && dt <= m_dtEnd;
            }
            return true;
        }

        /// <summary>
        /// The rows of the period whose linked columns hold the same values as the nearest
        /// enclosing rows that have them. The rows are indexed once per table and link.
        /// </summary>
        private List<DataRow> LinkedRows(DataTable table, string strLink)
        {
            // An empty link means no columns: every in-period row gets the empty key and all of
            // them are returned.
            string[] arrayColumns = strLink == "" ? new string[0] : strLink.Split(',');
            for (int i = 0; i < arrayColumns.Length; i++)
                arrayColumns[i] = arrayColumns[i].Trim();

            Dictionary<string, List<DataRow>> index;
            // The cache key uses the untrimmed link text, so "A,B" and "A, B" are indexed
            // separately but give the same rows.
            if (!m_linkIndex.TryGetValue(table.TableName + "|" + strLink, out index))
            {
                index = new Dictionary<string, List<DataRow>>();
                foreach (DataRow row in table.Rows)
                {
                    // Rows outside the period never enter the index, so a link returns only rows
                    // of the period.
                    if (!InPeriod(row))
                        continue;
                    string strRowKey = "";
                    foreach (string strColumn in arrayColumns)
                        strRowKey += (table.Columns.Contains(strColumn) ? Convert.ToString(row[strColumn], CultureInfo.InvariantCulture) : null) + "\u0001";
                    if (!index.ContainsKey(strRowKey))
                        index[strRowKey] = new List<DataRow>();
                    index[strRowKey].Add(row);
                }
                m_linkIndex[table.TableName + "|" + strLink] = index;
            }

            string strKey = "";
            // The lookup key is built the same way from the row stack, so a column found in no
            // stack row matches rows whose value is empty or whose table lacks that column.
            foreach (string strColumn in arrayColumns)
                strKey += FieldOfRows(strColumn) + "\u0001";
            List<DataRow> rows;
            // A matched key returns the cached list itself, which callers only iterate; an
            // unmatched one returns a new empty list.
            return index.TryGetValue(strKey, out rows) ? rows : new List<DataRow>();
        }

        /// <summary>
        /// Searches the row stack from the innermost row outward, so an inner table's column hides
        /// an outer one with the same name; null when no row has the column.
        /// </summary>
        private string FieldOfRows(string strField)
        {
            for (int i = m_rows.Count - 1; i >= 0; i--)
            {
                if (m_rows[i].Table.Columns.Contains(strField))
                    return Convert.ToString(m_rows[i][strField], CultureInfo.InvariantCulture);
            }
            return null;
        }

        /// <summary>
        /// The value of a field of the current rows (innermost first) or of a computed name, as
        /// text. strCondition DEBIT keeps a value &gt;= 0, CREDIT a value &lt; 0 as its absolute value;
        /// the other side gives null.
        /// </summary>
        public override string getValue(string strFieldName, string strCondition, int nFieldPos = -1)
        {
            // ACCOUNTTYPE=F first resolves F as a plain field, then asks the balance lookup; an
            // account without a type is reported once per account number, and the element is left
            // out.
            if (strFieldName.ToUpper().StartsWith("ACCOUNTTYPE="))
            {
                string strNumber = getValue(strFieldName.Substring("ACCOUNTTYPE=".Length).Trim(), "", nFieldPos);
                if (strNumber == null)
                    return null;

                string strType = m_balance != null ? m_balance.Find("ACCOUNTTYPE=" + strNumber) : null;
                if (strType == null && !m_listErrors.Contains("Account " + strNumber + " has no account type"))
                    m_listErrors.Add("Account " + strNumber + " has no account type");
                return strType;
            }

            object value = null;
            // Computed names take precedence over columns of the same name; for example a BOOKYEAR
            // row's STARTDATE column is hidden by the period start.
            switch (strFieldName.ToUpper())
            {
                case "STARTDATE":
                    value = m_dtStart;
                    break;
                case "ENDDATE":
                    value = m_dtEnd;
                    break;
                case "DATECREATED":
                    // The local date of the run.
                    value = DateTime.Today;
                    break;
                case "OPENING":
                    value = Balance(false);
                    break;
                case "CLOSING":
                    value = Balance(true);
                    break;
                case "NUMBEROFENTRIES":
                    // Counts in-period DOCUMENT rows, not ENTRY rows.
                    value = CountRows("DOCUMENT");
                    break;
                case "TOTALDEBIT":
                    value = Total(true);
                    break;
                case "TOTALCREDIT":
                    value = Total(false);
                    break;
                default:
                    // Innermost row first, as in FieldOfRows; with no matching column, value stays
                    // null.
                    for (int i = m_rows.Count - 1; i >= 0; i--)
                    {
                        if (m_rows[i].Table.Columns.Contains(strFieldName))
                        {
                            value = m_rows[i][strFieldName];
                            break;
                        }
                    }
                    break;
            }

            // A missing field and a DBNull cell both give null, so the element is left out.
            if (value == null || value == DBNull.Value)
                return null;

            // Example, with no other type mapped: CREDIT on -12.5 gives 12.50 and on 3 gives null;
            // DEBIT on 0 gives 0.00, while CREDIT on 0 gives null.
            string strSide = strCondition == null ? "" : strCondition.Trim().ToUpper();
            if (strSide == "DEBIT" || strSide == "CREDIT")
            {
                // A value that is not numeric throws here and ends the export through the catch in
                // WriteSaftResult.
                decimal dValue = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                if (strSide == "DEBIT" ? dValue < 0 : dValue >= 0)
                    return null;
                value = Math.Abs(dValue);
            }

            // The mapped type wins; without one the runtime type decides, so a decimal such as
            // 1234.5 prints as 1234.50 with no grouping, and a DateTime prints as yyyy-MM-dd
            // without its time.
            Type type = getTypeOfField(strFieldName) ?? value.GetType();
            if (type == typeof(decimal))
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString("0.00", CultureInfo.InvariantCulture);
            if (type == typeof(DateTime))
                return Convert.ToDateTime(value, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Null for an unmapped name lets getValue fall back to the value's own type.
        /// </summary>
        public override Type getTypeOfField(string strFielName)
        {
            Type type;
            return m_fieldTypes.TryGetValue(strFielName, out type) ? type : null;
        }

        /// <summary>
        /// The balance of the innermost account (ENTRY.ACCOUNT) or customer/supplier
        /// (ENTRY.PARTNER) before the period, or at its end. Null outside such a row.
        /// </summary>
        private object Balance(bool bClosing)
        {
            // Takes the innermost ACCOUNT or CUSTSUPP row and sums ENTRY.AMOUNT over entries whose
            // ACCOUNT or PARTNER equals that row's NUMBER as text; entries with a non-date DATE or
            // a null AMOUNT are skipped. Opening takes dates before the period start, closing
            // takes every date up to the period end. Example: 100 before the period and -30 inside
            // give opening 100 and closing 70.
            for (int i = m_rows.Count - 1; i >= 0; i--)
            {
                string strTable = m_rows[i].Table.TableName.ToUpper();
                if (strTable != "ACCOUNT" && strTable != "CUSTSUPP")
                    continue;

                string strColumn = strTable == "ACCOUNT" ? "ACCOUNT" : "PARTNER";
                // Converted with the current culture, which WriteSaftResult set to invariant.
                string strNumber = Convert.ToString(m_rows[i]["NUMBER"]);
                decimal dSum = 0;
                DataTable entries;
                if (m_tables.TryGetValue("ENTRY", out entries) && entries != null)
                {
                    foreach (DataRow entry in entries.Rows)
                    {
                        if (Convert.ToString(entry[strColumn]) != strNumber || !(entry["DATE"] is DateTime) || entry["AMOUNT"] == DBNull.Value)
                            continue;
                        DateTime dt = ((DateTime)entry["DATE"]).Date;
                        if (bClosing ? dt <= m_dtEnd : dt < m_dtStart)
                            dSum += Convert.ToDecimal(entry["AMOUNT"]);
                    }
                }
                // An account without entries returns 0, not null, so its element is still written.
                return dSum;
            }
            return null;
        }

        /// <summary>
        /// Sums in-period amounts by sign: positive amounts for debit, negative amounts as absolute
        /// values for credit, and zero on neither side. Example: 50, -20 and -5 give debit 50 and
        /// credit 25.
        /// </summary>
        private decimal Total(bool bDebit)
        {
            decimal dSum = 0;
            DataTable entries;
            if (m_tables.TryGetValue("ENTRY", out entries) && entries != null)
            {
                foreach (DataRow entry in entries.Rows)
                {
                    if (!InPeriod(entry) || entry["AMOUNT"] == DBNull.Value)
                        continue;
                    decimal dAmount = Convert.ToDecimal(entry["AMOUNT"]);
                    if (bDebit ? dAmount > 0 : dAmount < 0)
                        dSum += Math.Abs(dAmount);
                }
            }
            return dSum;
        }

        /// <summary>
        /// Overwrites the error file with one Error element per collected message; a failure here
        /// is only logged, so the form still gets its final message.
        /// </summary>
        private void WriteErrors()
        {
            try
            {
                using (XmlTextWriter writer = new XmlTextWriter(m_strXMLErrorFile, Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    writer.WriteStartElement("Errors");
                    foreach (string strError in m_listErrors)
                        writer.WriteElementString("Error", strError);
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                Log.LogTime(ex.Message);
            }
        }
    }
}
