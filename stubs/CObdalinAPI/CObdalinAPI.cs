// Stand-in for the accounting host's API (CObdalinAPI), which cannot be had here. It serves the
// users, companies ("folders"), book years and accounting tables from plain files under the
// program path: Data\Users.xml and one DataSet XML with inline schema per company,
// Data\<FOLDER>.xml. Only the members that FAIA calls exist.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace FAIA
{
    public class CObdalinAPI
    {
        private string m_strProgramPath = "";
        private string m_strLogin = null;
        private string m_strLastError = "";
        private DataSet m_folder = null;

        public CObdalinAPI()
        {
        }

        /// <summary>
        /// An empty path means the folder of the running program.
        /// </summary>
        public void Init(string strPath)
        {
            m_strProgramPath = string.IsNullOrEmpty(strPath) ? AppDomain.CurrentDomain.BaseDirectory : strPath;
        }

        public string getProgramPath()
        {
            return m_strProgramPath;
        }

        private string DataPath(string strFile)
        {
            return Path.Combine(Path.Combine(m_strProgramPath, "Data"), strFile);
        }

        public bool Login(string strLogin, string strPwd)
        {
            m_strLogin = null;
            string strUsers = DataPath("Users.xml");
            if (!File.Exists(strUsers))
            {
                m_strLastError = "No user file";
                return false;
            }

            DataSet users = new DataSet();
            users.ReadXml(strUsers);
            if (users.Tables.Contains("USER"))
            {
                foreach (DataRow row in users.Tables["USER"].Rows)
                {
                    if (string.Equals(Convert.ToString(row["LOGIN"]), strLogin, StringComparison.OrdinalIgnoreCase)
                        && Convert.ToString(row["PASSWORD"]) == strPwd)
                    {
                        m_strLogin = strLogin;
                        m_strLastError = "";
                        return true;
                    }
                }
            }
            m_strLastError = "Wrong login or password";
            return false;
        }

        /// <summary>
        /// Every company file in Data, that is each XML file other than Users.xml.
        /// </summary>
        public List<string> getAccountingFolderList()
        {
            List<string> list = new List<string>();
            if (m_strLogin == null || !Directory.Exists(Path.Combine(m_strProgramPath, "Data")))
                return list;

            foreach (string strFile in Directory.GetFiles(Path.Combine(m_strProgramPath, "Data"), "*.xml"))
            {
                string strName = Path.GetFileNameWithoutExtension(strFile);
                if (!string.Equals(strName, "Users", StringComparison.OrdinalIgnoreCase))
                    list.Add(strName);
            }
            list.Sort(StringComparer.OrdinalIgnoreCase);
            return list;
        }

        /// <summary>
        /// 0 when the company is open, 1 when nobody is logged in, 2 when it does not exist.
        /// </summary>
        public short openFolder(string strFolder)
        {
            m_folder = null;
            if (m_strLogin == null)
            {
                m_strLastError = "Not logged in";
                return 1;
            }

            string strFile = DataPath(strFolder.Trim() + ".xml");
            if (strFolder.Trim() == "" || !File.Exists(strFile))
            {
                m_strLastError = "Folder " + strFolder + " not found";
                return 2;
            }

            DataSet folder = new DataSet();
            folder.ReadXml(strFile, XmlReadMode.ReadSchema);
            m_folder = folder;
            m_strLastError = "";
            return 0;
        }

        public void closeFolder()
        {
            m_folder = null;
        }

        public string getLastErrorMessage()
        {
            return m_strLastError;
        }

        /// <summary>
        /// A copy of a table of the open company, or null.
        /// </summary>
        public DataTable getTable(string strTable)
        {
            if (m_folder == null || !m_folder.Tables.Contains(strTable))
                return null;
            return m_folder.Tables[strTable].Copy();
        }

        /// <summary>
        /// The book year names of the open company.
        /// </summary>
        public List<string> getFinancialList()
        {
            List<string> list = new List<string>();
            DataTable bookYears = getTable("BOOKYEAR");
            if (bookYears != null)
            {
                foreach (DataRow row in bookYears.Rows)
                    list.Add(Convert.ToString(row["NAME"]));
            }
            return list;
        }

        /// <summary>
        /// Every calendar year from the first book year's start to the last one's end.
        /// </summary>
        public List<string> getCivilYear()
        {
            List<string> list = new List<string>();
            DataTable bookYears = getTable("BOOKYEAR");
            if (bookYears == null || bookYears.Rows.Count == 0)
                return list;

            int nFirst = int.MaxValue;
            int nLast = int.MinValue;
            foreach (DataRow row in bookYears.Rows)
            {
                nFirst = Math.Min(nFirst, ((DateTime)row["STARTDATE"]).Year);
                nLast = Math.Max(nLast, ((DateTime)row["ENDDATE"]).Year);
            }
            for (int nYear = nFirst; nYear <= nLast; nYear++)
                list.Add(nYear.ToString());
            return list;
        }

        public string getCountryForCurrenCompany()
        {
            DataTable company = getTable("COMPANY");
            if (company == null || company.Rows.Count == 0)
                return "";
            return Convert.ToString(company.Rows[0]["COUNTRY"]);
        }
    }
}
