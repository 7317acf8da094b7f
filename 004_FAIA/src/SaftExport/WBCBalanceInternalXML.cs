/*
 * Builds a per-country table that maps account-number ranges to account-type names from two XML
 * files, and looks an account number up in that table. CParameters reads a parameter file that
 * links each account-type name to an order-page number, keeping a name only when its Country
 * element matches the given code. WBCBalanceInternalXML then reads
 * Resources\Org\BalanceInternal_<code>.xml under a base folder. Each entry there gives an
 * OrderPage and ranges: the page is turned into a name through CParameters, and the ranges become
 * included or excluded intervals of a CAccountType, with each included one also copied into a
 * SafTAccountType row. ReadParamXML must run before Find or AccountTypeSaft, since both lists stay
 * null until then.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using Obdalin;

namespace SaftExport
{
    /// <summary>
    /// One named account type. An account number belongs to it when the number falls in an
    /// AccountInInterval and in no AccountOutInterval, as WBCBalanceInternalXML.Find checks. The
    /// constructor leaves Name empty and both lists empty but never null.
    /// </summary>
    public class CAccountType
    {
        /// <summary>
        /// Bounds are held as digit strings, padded towards eight characters when they are parsed.
        /// An empty AccountNumberTo makes the interval the single number AccountNumberFrom. An
        /// empty AccountNumberFrom matches nothing in Find.
        /// </summary>
        public class Interval
        {
            private string strAccountNumberFrom = null;
            private string strAccountNumberTo = null;

            /// <summary>
            /// Both bounds start empty, so a part written "from/" with nothing after the slash
            /// keeps AccountNumberTo empty and stands for one number.
            /// </summary>
            public Interval()
            {
                strAccountNumberFrom = "";
                strAccountNumberTo = "";
            }
            public string AccountNumberFrom
            {
                set
                {
                    strAccountNumberFrom = value;
                }
                get
                {
                    return strAccountNumberFrom;
                }
            }
            public string AccountNumberTo
            {
                set
                {
                    strAccountNumberTo = value;
                }
                get
                {
                    return strAccountNumberTo;
                }
            }
        }

        public string Name
        {
            set
            {
                strName = value;
            }
            get
            {
                return strName;
            }
        }
        /// <summary>
        /// Filled from an entry's Interval element. In Find these intervals are consulted only when
        /// no excluded interval has matched.
        /// </summary>
        public System.Collections.Generic.List<Interval> AccountInInterval = null;
        /// <summary>
        /// Filled from an entry's IntervalOut element. A match here keeps the number out of this
        /// type even when an included interval also covers it.
        /// </summary>
        public System.Collections.Generic.List<Interval> AccountOutInterval = null;

        private string strName = null;

        public CAccountType()
        {
            AccountInInterval = new System.Collections.Generic.List<Interval>();
            AccountOutInterval = new System.Collections.Generic.List<Interval>();
            strName = "";
        }
    }

    /// <summary>
    /// Holds the name-to-order-page links read from the parameter file. ReadParamXML adds the links
    /// and FindNameFromOrderPage reads them.
    /// </summary>
    class CParameters
    {
        /// <summary>
        /// One link. An nOrderPage of -1 marks a page that was never set, and FindNameFromOrderPage
        /// skips such links as well as links with an empty name.
        /// </summary>
        public class CAccounTypeLinkedToOrder
        {
            public string strName;
            public int nOrderPage;

            public CAccounTypeLinkedToOrder()
            {
                strName = "";
                nOrderPage = -1;
            }
        }

        internal System.Collections.Generic.List<CAccounTypeLinkedToOrder> AccountType
        {
            set { m_accountType = value; }
            get { return m_accountType; }
        }

        /// <summary>
        /// Null until ReadParamXML finds its file. Until then FindNameFromOrderPage fails inside
        /// its try and returns null.
        /// </summary>
        private System.Collections.Generic.List<CAccounTypeLinkedToOrder> m_accountType = null;
        /// <summary>
        /// Name from the latest Name element, waiting for its OrderPage. It is cleared once linked,
        /// or when a Country element does not match, so an old name does not attach to a later
        /// OrderPage.
        /// </summary>
        private string m_strAccountName = null;
        
        /// <summary>
        /// Does nothing when the file does not exist, which leaves the list null. A second call
        /// adds to the list already built, and a name that is already linked keeps its first page.
        /// </summary>
        public void ReadParamXML(string strPath, string strCountryCode)
        {
            if (System.IO.File.Exists(strPath) == true)
            {
                System.Xml.XmlDocument XML = new System.Xml.XmlDocument();
                XML.Load(strPath);
                if (m_accountType == null)
                {
                    m_accountType = new System.Collections.Generic.List<CAccounTypeLinkedToOrder>();
                }


                CreateParam(XML, strCountryCode, null, 0);
            }
        }

        /// <summary>
        /// Returns the name of the first link whose page equals nOrder, or null when nOrder is -1,
        /// when nothing matches or when the list was never created. Example: once a name is linked
        /// to page 12, FindNameFromOrderPage(12) returns that name and FindNameFromOrderPage(13)
        /// returns null.
        /// </summary>
        public string FindNameFromOrderPage(int nOrder)
        {
            string strFoundName = null;

            if (nOrder != -1)
            {
                try
                {
                    CAccounTypeLinkedToOrder clt = m_accountType.Find(account => {
                        if (account.nOrderPage != -1 && account.strName != null && account.strName != "")
                            return account.nOrderPage == nOrder;

                        return false;
                    });


                    if (clt != null)
                        strFoundName = clt.strName;


                }
                catch
                {
                }
            }
            return strFoundName;
        }

        /// <summary>
        /// Walks the nodes from nStart onward and, for each node other than the XML declaration,
        /// scans its direct children in order. m_strAccountName carries its state across elements
        /// and recursive calls. A name is linked to the first valid OrderPage "value" attribute
        /// read after it. The Country check cancels only a name already read, so a Name that comes
        /// after Country in the same element is not filtered.
        /// </summary>
        private void CreateParam(System.Xml.XmlDocument XML, string strCountryCode, System.Xml.XmlNodeList nodelist = null, int nStart = 0)
        {

            if (nodelist == null)
            {
                if (XML == null)
                    return;

                // The top call starts from the document's own children. The declaration, named
                // "xml", is passed over by the test below.
                nodelist = XML.ChildNodes;
            }


            // nStart lets a recursive call begin at the child position it was called from instead
            // of at the first node.
            for (int nIndex = nStart; nIndex < nodelist.Count; ++nIndex)
            {
                System.Xml.XmlNode node = nodelist[nIndex];

                if (node.Name.CompareTo("xml") != 0)
                {
                    for (int nIndexItem = 0; nIndexItem < node.ChildNodes.Count; ++nIndexItem)
                    {
                        System.Xml.XmlNode item = node.ChildNodes[nIndexItem];
                        switch (item.Name)
                        {
                            case "Name":
                                m_strAccountName = item.InnerText;
                                break;

                            case "Country": // vérifie qu'on ai le code alpha du pays comme spécifié dans les attributs
                                // A Country that differs from strCountryCode drops the pending
                                // name, so the OrderPage that follows it is ignored.
                                if (item.InnerText != strCountryCode)
                                {
                                    m_strAccountName = null;
                                }
                                else
                                {
                                    // On a match, the walk continues over this node's children
                                    // starting at the Country element itself. Each of them is
                                    // treated as a node whose own children are scanned.
                                    if (node.ChildNodes != null && node.ChildNodes.Count > 0)
                                    {
                                        CreateParam(null, strCountryCode, node.ChildNodes, nIndexItem); // appelle à soi même afin de récupérer les infos en dessous
                                    }
                                }
                                break;

                            case "OrderPage":
                                // Needs a pending name and a "value" attribute. Any other
                                // attribute is ignored.
                                if (m_strAccountName != null && item.Attributes != null && item.Attributes.Count > 0)
                                {
                                    for (int nIndexOrder = 0; nIndexOrder < item.Attributes.Count; ++nIndexOrder)
                                    {

                                        switch (item.Attributes[nIndexOrder].Name)
                                        {
                                            case "value":
                                                CParameters.CAccounTypeLinkedToOrder accountLinkedToOrder = new CParameters.CAccounTypeLinkedToOrder();

                                                try
                                                {
                                                    // A value that is not an integer throws before the
                                                    // link is filled. The catch below drops the link,
                                                    // and the pending name stays for the next OrderPage.
                                                    accountLinkedToOrder.nOrderPage = System.Convert.ToInt32(item.Attributes[nIndexOrder].InnerText);
                                                    accountLinkedToOrder.strName = m_strAccountName;

                                                    // An existing link with the same name wins: the new
                                                    // page is discarded, but the pending name is still
                                                    // cleared. Example: Name A with page 5, then Name A
                                                    // with page 7, keeps page 5.
                                                    CParameters.CAccounTypeLinkedToOrder account = m_accountType.Find(x => {
                                                        if (x.strName != null)
                                                            return x.strName.CompareTo(m_strAccountName) == 0;

                                                        return false;
                                                    });

                                                    if (account == null)
                                                        m_accountType.Add(accountLinkedToOrder);

                                                    m_strAccountName = null;
                                                    accountLinkedToOrder = null;
                                                }
                                                catch { }
                                                accountLinkedToOrder = null;
                                                break;
                                        }
                                    }
                                }

                                break;

                            default:
                                // Any other child makes the walk recurse over this node's children
                                // from the current position. Nested elements are reached this way,
                                // and siblings can be visited more than once. The same-name check
                                // above stops repeated visits from adding links twice.
                                CreateParam(null, strCountryCode, node.ChildNodes, nIndexItem);
                                break;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Reads the balance file into account types and answers which type an account number belongs
    /// to. m_param must be loaded first, because every entry takes its name from its order page.
    /// </summary>
    class WBCBalanceInternalXML
    {
        /// <summary>
        /// Account types in order of last update. Find searches them in this order.
        /// </summary>
        private System.Collections.Generic.List<CAccountType> m_accountType = null;
        /// <summary>
        /// One row for each included interval, in the order the intervals were added. Excluded
        /// intervals never appear here.
        /// </summary>
        private System.Collections.Generic.List<Obdalin.Database.Core.Sql.SafT.SafTAccountType> m_accountTypeSafT = null;
        /// <summary>
        /// Created and loaded only on the first ReadParamXML call. Later calls keep it, whatever
        /// parameter path or country code they pass.
        /// </summary>
        private CParameters m_param = null;

        public WBCBalanceInternalXML()
        {
        }

        /// <summary>
        /// Example: strWBCPath "C:\App" with code "FR" gives
        /// C:\App\Resources\Org\BalanceInternal_FR.xml, and code "LU" gives
        /// BalanceInternal_LUX.xml. A missing balance file leaves both lists as they were, which is
        /// null on a first call, and Find then returns null.
        /// </summary>
        public void ReadParamXML(string strWBCPath, string strParametersPath, string strCountryCode)
        {
            if (m_param == null)
            {
                m_param = new CParameters();
                m_param.ReadParamXML(strParametersPath, strCountryCode);
            }

            // The separator is appended only when it is missing, so "C:\App" and "C:\App\" build
            // the same path.
            if(strWBCPath.EndsWith("\\") == false)
            {
                strWBCPath += "\\";
            }

            if (strCountryCode == "LU")
                strCountryCode += "X"; // 2022-10-08 car un Luxembourg on sélectionne le fichier d'équilibre BalanceInternal_LUX

            strWBCPath = strWBCPath + "Resources\\Org\\BalanceInternal_" + strCountryCode + ".xml";


            if (System.IO.File.Exists(strWBCPath) == true)
            {
                System.Xml.XmlDocument XML = new System.Xml.XmlDocument();
                XML.Load(strWBCPath);
                // Later calls that find a file add to the lists already built, still using the
                // parameters loaded on the first call.
                if (m_accountType == null)
                {
                    m_accountType = new System.Collections.Generic.List<CAccountType>();
                }

                if (m_accountTypeSafT == null)
                {
                    m_accountTypeSafT = new System.Collections.Generic.List<Obdalin.Database.Core.Sql.SafT.SafTAccountType>();
                }
                CreateParam(XML, strCountryCode, null, 0);
            }
        }

        /// <summary>
        /// Accepts "ACCOUNTTYPE=&lt;number&gt;", with the key in any case, and returns the Name of
        /// the first account type that claims the number. It returns null when there is no "=",
        /// when nothing follows it, when the key differs, when the number is not an integer, when
        /// no type claims the number, or when no file was loaded.
        /// </summary>
        public string Find(string strParamToSearch)
        {
            string strName = null;
            string strParam;

            int nIndex = strParamToSearch.IndexOf("=");
            if(nIndex != -1)
            {
                strParam = strParamToSearch.Substring(0, nIndex);
                CAccountType accountType = null;
                if (nIndex + 1 < strParamToSearch.Length)
                {
                    switch (strParam.ToUpper())
                    {
                        case "ACCOUNTTYPE":
                            string value = strParamToSearch.Substring(nIndex + 1);
                            try
                            {
                                // Quotes are dropped, and a six-digit number gets "00" to match
                                // the eight-digit bounds CreateParam builds. For example,
                                // "'601500'" becomes 60150000, which lies inside "601000/601999"
                                // stored as 60100000 to 60199999. Numbers of any other length are
                                // compared as they stand.
                                value = value.Replace("'", "");
                                if (value.Length == 6)
                                    value += "00";

                                int nValue = System.Convert.ToInt32(value);

                                // Account types are tried in list order, and the first one that
                                // claims the number wins.
                                accountType = m_accountType.Find(accounttocheck => {
                                    if (accounttocheck.Name != null && accounttocheck.AccountInInterval != null)
                                    {
                                        // Excluded intervals are checked first. A match here makes
                                        // this type refuse the number even when an included
                                        // interval covers it.
                                        CAccountType.Interval intervalFound = accounttocheck.AccountOutInterval.Find(intervaltocheck => {
                                            try
                                            {
                                                // An interval with an empty upper bound matches its
                                                // lower bound exactly; otherwise both ends are
                                                // inclusive. A bound that does not parse makes that
                                                // interval fail to match.
                                                if (intervaltocheck.AccountNumberFrom != "")
                                                {
                                                    int nValueFrom = System.Convert.ToInt32(intervaltocheck.AccountNumberFrom);
                                                    int nValueTo = -1;

                                                    if (intervaltocheck.AccountNumberTo != "")
                                                        nValueTo = System.Convert.ToInt32(intervaltocheck.AccountNumberTo);

                                                    if (nValueTo != -1)
                                                        return nValueFrom <= nValue && nValue <= nValueTo;
                                                    else
                                                        return nValueFrom == nValue;
                                                }
                                            }
                                            catch { }

                                            return false;
                                        });

                                        if (intervalFound == null)
                                        {
                                            intervalFound = accounttocheck.AccountInInterval.Find(intervaltocheck => {
                                                try
                                                {
                                                    if (intervaltocheck.AccountNumberFrom != "")
                                                    {
                                                        int nValueFrom = System.Convert.ToInt32(intervaltocheck.AccountNumberFrom);
                                                        int nValueTo = -1;

                                                        if (intervaltocheck.AccountNumberTo != "")
                                                            nValueTo = System.Convert.ToInt32(intervaltocheck.AccountNumberTo);

                                                        if (nValueTo != -1)
                                                            return nValueFrom <= nValue && nValue <= nValueTo;
                                                        else
                                                            return nValueFrom == nValue;
                                                    }
                                                }
                                                catch { }

                                                return false;
                                            });

                                            // True only when an included interval covers the
                                            // number.
                                            return intervalFound != null;
                                        }                                       
                                    }

                                    // Reached when an excluded interval matched or when the type
                                    // has no name.
                                    return false;
                                });

                                if (accountType != null)
                                    strName = accountType.Name;
                            }
                            catch
                            {
                            }
                            break;
                    }
                }
            }

            return strName;
        }

        /// <summary>
        /// Reads one entry from each scanned element: its direct OrderPage, Interval and
        /// IntervalOut children, with the last of each kind winning. Only the root element and the
        /// Heading elements reached through Headings are scanned, and children of any other name
        /// are never descended into. An entry needs both OrderPage and Interval, and an order page
        /// that CParameters links to a non-empty name; otherwise it adds nothing.
        /// </summary>
        private void CreateParam(System.Xml.XmlDocument XML, string strCountryCode, System.Xml.XmlNodeList nodelist = null, int nStart = 0)
        {

            if (nodelist == null)
            {
                if (XML == null)
                    return;

                nodelist = XML.ChildNodes;
            }


            for (int nIndex = nStart; nIndex < nodelist.Count; ++nIndex)
            {
                System.Xml.XmlNode node = nodelist[nIndex];

                if (node.Name.CompareTo("xml") != 0)
                {
                    string OrderPage = null;
                    string Interval = null;
                    string IntervalOut = null;

                    // The three values are reset for each element, so an entry never takes values
                    // from a sibling element.
                    for (int nIndexItem = 0; nIndexItem < node.ChildNodes.Count; ++nIndexItem)
                    {
                        System.Xml.XmlNode item = node.ChildNodes[nIndexItem];

                        switch (item.Name)
                        {
                            // Entries nested under a Heading are reached by walking that Heading
                            // alone; its later siblings get their own walk from this loop.
                            case "Heading":
                                CreateParam(null, strCountryCode, item.SelectNodes("."), 0); // appelle à soi même afin de récupérer les infos en dessous
                                break;

                            case "OrderPage":
                                OrderPage = item.InnerText;
                                break;

                            case "Interval":
                                Interval = item.InnerText;
                                break;
                            case "IntervalOut":
                                IntervalOut = item.InnerText;
                                break;
                        }
                    }


                    if (OrderPage != null && Interval != null)
                    {
                        try
                        {
                            // A non-numeric OrderPage throws here, and the catch below skips the
                            // whole entry.
                            string strAccountName = m_param.FindNameFromOrderPage(System.Convert.ToInt32(OrderPage));

                            if (strAccountName != null && strAccountName != "")
                            {
                                // Entries that resolve to the same name add their intervals to one
                                // shared account type.
                                CAccountType account = m_accountType.Find(
                                    accountToCheck =>
                                    {
                                        if (accountToCheck.Name != null)
                                            return accountToCheck.Name.CompareTo(strAccountName) == 0;
                                        return false;
                                    });

                                // A new account type joins the list only at the end of this block.
                                // If an exception is thrown before that, the new type is not
                                // added.
                                if (account == null)
                                {
                                    account = new CAccountType();
                                    account.Name = strAccountName;
                                }


                                // Interval holds parts separated by ";", each either "from/to" or
                                // a single "from". Every part except the last is added as it
                                // comes. The last part, or the whole string when there is no ";",
                                // is added only when this account has no interval with the same
                                // bounds. A trailing ";" leaves no last part.
                                if (Interval != "")
                                {
                                    int nIndexInterval = Interval.IndexOf(";");
                                    while (nIndexInterval != -1)
                                    {
                                        string strPartInterval = Interval.Substring(0, nIndexInterval);

                                        int nIndexPart = strPartInterval.IndexOf("/");
                                        CAccountType.Interval interval = new CAccountType.Interval();
                                        // Each short bound is padded once, the lower one with "00"
                                        // and the upper one with "99". So "601000/601999" becomes
                                        // 60100000 to 60199999, and "6010/6019" becomes 601000 to
                                        // 601999.
                                        if (nIndexPart != -1)
                                        {
                                            // With nothing after the slash, AccountNumberTo stays
                                            // empty, and Find then matches only the lower bound.
                                            if (nIndexPart + 1 < strPartInterval.Length)
                                            {
                                                interval.AccountNumberTo = strPartInterval.Substring(nIndexPart + 1);
                                                if (interval.AccountNumberTo.Length < 8)
                                                    interval.AccountNumberTo += "99";
                                            }

                                            interval.AccountNumberFrom = strPartInterval.Substring(0, nIndexPart);
                                            if (interval.AccountNumberFrom.Length < 8)
                                                interval.AccountNumberFrom += "00";
                                        }
                                        else
                                        {
                                            interval.AccountNumberFrom = strPartInterval;
                                            if (interval.AccountNumberFrom.Length < 8)
                                                interval.AccountNumberFrom += "00";
                                        }
                                        account.AccountInInterval.Add(interval);

                                        // Each included interval also becomes a SafT row that
                                        // carries the account name and the padded bounds.
                                        Obdalin.Database.Core.Sql.SafT.SafTAccountType safT = new Obdalin.Database.Core.Sql.SafT.SafTAccountType();
                                        safT.Name = account.Name;
                                        safT.AccountNumberFrom = interval.AccountNumberFrom;
                                        safT.AccountNumberTo = interval.AccountNumberTo;
                                        m_accountTypeSafT.Add(safT);


                                        // The string is cut just after the ";" handled, so the
                                        // loop ends holding the text after the last ";".
                                        Interval = Interval.Substring(nIndexInterval + 1);
                                        nIndexInterval = Interval.IndexOf(";");

                                    }
                                    if (Interval != "")
                                    {
                                        nIndexInterval = Interval.IndexOf("/");
                                        CAccountType.Interval interval = new CAccountType.Interval();
                                        if (nIndexInterval != -1)
                                        {
                                            if (nIndexInterval + 1 < Interval.Length)
                                            {
                                                interval.AccountNumberTo = Interval.Substring(nIndexInterval + 1);
                                                if (interval.AccountNumberTo.Length < 8)
                                                    interval.AccountNumberTo += "99";
                                            }


                                            interval.AccountNumberFrom = Interval.Substring(0, nIndexInterval);
                                            if (interval.AccountNumberFrom.Length < 8)
                                                interval.AccountNumberFrom += "00";
                                        }
                                        else
                                        {
                                            interval.AccountNumberFrom = Interval;
                                            if (interval.AccountNumberFrom.Length < 8)
                                                interval.AccountNumberFrom += "00";
                                        }


                                        // Bounds are compared as strings. Both sides are set from
                                        // strings here and never left null, so the upper bounds
                                        // are always compared too.
                                        CAccountType.Interval intervalFound = account.AccountInInterval.Find(intervalToCheck => {
                                            bool bFound = false;
                                            if (intervalToCheck.AccountNumberFrom != null)
                                            {
                                                bFound = intervalToCheck.AccountNumberFrom.CompareTo(interval.AccountNumberFrom) == 0;

                                                if (bFound)
                                                {
                                                    if (intervalToCheck.AccountNumberTo != null && interval.AccountNumberTo != null)
                                                        bFound = intervalToCheck.AccountNumberTo.CompareTo(interval.AccountNumberTo) == 0;
                                                }
                                            }

                                            return bFound;
                                        });

                                        // A duplicate last part adds neither an interval nor a
                                        // SafT row.
                                        if (intervalFound == null)
                                        {
                                            account.AccountInInterval.Add(interval);

                                            Obdalin.Database.Core.Sql.SafT.SafTAccountType safT = new Obdalin.Database.Core.Sql.SafT.SafTAccountType();
                                            safT.Name = account.Name;
                                            safT.AccountNumberFrom = interval.AccountNumberFrom;
                                            safT.AccountNumberTo = interval.AccountNumberTo;
                                            m_accountTypeSafT.Add(safT);
                                        }
                                    }
                                }


                                // IntervalOut uses the same format but feeds AccountOutInterval.
                                // It creates no SafT rows and does not check for duplicates.
                                if (!string.IsNullOrEmpty(IntervalOut))
                                {
                                    int nIndexInterval = IntervalOut.IndexOf(";");
                                    while (nIndexInterval != -1)
                                    {
                                        string strPartInterval = IntervalOut.Substring(0, nIndexInterval);

                                        int nIndexPart = strPartInterval.IndexOf("/");
                                        CAccountType.Interval interval = new CAccountType.Interval();
                                        if (nIndexPart != -1)
                                        {
                                            if (nIndexPart + 1 < strPartInterval.Length)
                                            {
                                                interval.AccountNumberTo = strPartInterval.Substring(nIndexPart + 1);
                                                if (interval.AccountNumberTo.Length < 8)
                                                    interval.AccountNumberTo += "99";
                                            }


                                            interval.AccountNumberFrom = strPartInterval.Substring(0, nIndexPart);
                                            if (interval.AccountNumberFrom.Length < 8)
                                                interval.AccountNumberFrom += "00";
                                        }
                                        else
                                        {
                                            interval.AccountNumberFrom = strPartInterval;
                                            if (interval.AccountNumberFrom.Length < 8)
                                                interval.AccountNumberFrom += "00";
                                        }

                                        // Each excluded part before a ";" is padded once, the same
                                        // way as included parts.
                                        account.AccountOutInterval.Add(interval);



                                        IntervalOut = IntervalOut.Substring(nIndexInterval + 1);
                                        nIndexInterval = IntervalOut.IndexOf(";");
                                    }
                                    if (IntervalOut != "")
                                    {
                                        nIndexInterval = IntervalOut.IndexOf("/");
                                        CAccountType.Interval interval = new CAccountType.Interval();
                                        if (nIndexInterval != -1)
                                        {
                                            if (nIndexInterval + 1 < IntervalOut.Length)
                                            {
                                                interval.AccountNumberTo = IntervalOut.Substring(nIndexInterval + 1);
                                                if (interval.AccountNumberTo.Length < 8)
                                                    interval.AccountNumberTo += "99";
                                            }

                                            interval.AccountNumberFrom = IntervalOut.Substring(0, nIndexInterval);
                                            // Only the final excluded part gets a second "00" when
                                            // still short. A last part "6010" becomes 60100000,
                                            // while "6010" placed before a ";" becomes 601000.
                                            if (interval.AccountNumberFrom.Length < 8)
                                            {
                                                interval.AccountNumberFrom += "00";
                                                if (interval.AccountNumberFrom.Length < 8)
                                                    interval.AccountNumberFrom += "00";
                                            }
                                        }
                                        else
                                        {
                                            interval.AccountNumberFrom = IntervalOut;
                                            // The same double padding applies when the final part
                                            // is a single number.
                                            if (interval.AccountNumberFrom.Length < 8)
                                            {
                                                interval.AccountNumberFrom += "00";
                                                if (interval.AccountNumberFrom.Length < 8)
                                                    interval.AccountNumberFrom += "00";
                                            }
                                        }

                                        account.AccountOutInterval.Add(interval);
                                    }
                                }

                                // Remove does nothing for a new account type, while an existing
                                // one moves to the end. The list therefore runs from least to most
                                // recently updated, and Find meets the older types first.
                                m_accountType.Remove(account);
                                m_accountType.Add(account);

                            }
                        }
                        catch { }
                    }

                }
            }
        }

        /// <summary>
        /// The included intervals as SafT rows, null until a balance file has been read.
        /// </summary>
        public System.Collections.Generic.List<Obdalin.Database.Core.Sql.SafT.SafTAccountType> AccountTypeSaft
        {
            get { return m_accountTypeSafT; }
        }
    }
}
