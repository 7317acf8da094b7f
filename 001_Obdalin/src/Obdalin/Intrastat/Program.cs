/*
 * Starts the Intrastat tool from a launcher's argument list and provides the translation helpers
 * its forms use. Main accepts separate arguments or one comma-joined argument, wraps them in
 * SharedProperties and runs MainForm. SetLanguageText walks a control tree: IWBTranslate controls
 * translate themselves, and every other control looks up the part of its Name before the first
 * underscore as a resource key.
 */
using System;
using Obdalin.Intrastat.Classes;

namespace Obdalin.Intrastat
{
    static class Program
    {
        /// <summary>
        /// Shared by GetLanguageText, SetLanguageText and PrintForm.GetText. Each lookup passes its
        /// own culture, so one instance serves every language.
        /// </summary>
        internal static System.Resources.ResourceManager rm { get; set; } = new System.Resources.ResourceManager("Intrastat.Strings", System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// These are the positions of each value in the argument array, matching the list in Main's
        /// doc comment.
        /// </summary>
        public const int ARG_SOFTWARE = 0;
        public const int ARG_COMPANY_PATH = 1;
        public const int ARG_COMPANY_CODE = 2;
        public const int ARG_CHECKSUM = 3;
        public const int ARG_CULTURE_NAME = 4;
        public const int ARG_REGIME = 5;
        public const int ARG_FISCAL_PERIOD_FROM = 6;
        public const int ARG_FISCAL_PERIOD_TO = 7;
        public const int ARG_CIVIL_PERIOD_FROM = 8;
        public const int ARG_CIVIL_PERIOD_TO = 9;
        public const int ARG_WINDOW_PARENT_POSITION = 10;
        public const int ARG_LEGISLATION = 11;
        public const int ARG_ORG_PATH = 12;

        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        /// <param name="args">
        /// 0 : Software,
        /// 1 : Company path,
        /// 2 : Company code,
        /// 3 : Checksum,
        /// 4 : CultureName,
        /// 5 : Regime
        /// 6 : FiscalPeriodFrom
        /// 7 : FiscalPeriodTo
        /// 8 : CivilPeriodFrom
        /// 9 : CivilPeriodTo
        /// 10: WindowParentPosition
        /// 11: Legislation
        /// 12: OrgnisationPath
        /// </param>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0) System.Windows.Forms.MessageBox.Show("invalid param", "Intrastat");
            else
            {
                // A single argument such as "A,B,C" becomes three entries, so both launch styles
                // give SharedProperties the same layout.
                if (args.Length == 1) args = args[0].Split(',');
                SharedProperties sp = new SharedProperties(args);
                ApplicationConfiguration.Initialize();

                System.Windows.Forms.Application.Run(new MainForm(sp));
            }
        }

        /// <summary>
        /// Get translated string
        /// </summary>
        /// <param name="key"></param>
        /// <param name="cultureInfo">Define translated language</param>
        /// <returns></returns>
        internal static string GetLanguageText(string key, System.Globalization.CultureInfo cultureInfo)
        {
            return Program.rm.GetString(key, cultureInfo);
        }

        /// <summary>
        /// Set language for component and all children
        /// </summary>
        /// <param name="c"></param>
        /// <param name="cultureInfo">Define translated language</param>
        internal static void SetLanguageText(System.Windows.Forms.Control c, System.Globalization.CultureInfo cultureInfo)
        {
            // Such a control's children are not visited here. PrintForm.UpdateLanguage calls back
            // with its inner panel, which is not IWBTranslate, so the walk continues below the
            // form.
            if (c is WbLinkInterfaceNet8.Interface.IWBTranslate ct) ct.UpdateLanguage();
            else
            {
                if (c is System.Windows.Forms.DataGridView dgv)
                {
                    foreach (System.Windows.Forms.DataGridViewColumn dgvc in dgv.Columns)
                    {
                        // A column named "qty_2" uses the key "qty", so several columns can share
                        // one translation.
                        string key = dgvc.Name.Split("_")[0];
                        string s = Program.rm.GetString(key, cultureInfo);
                        // GetString returns null for a missing key, so an untranslated column
                        // keeps its designer header.
                        if (!string.IsNullOrEmpty(s))
                        {
                            dgvc.HeaderText = s;
                        }
                    }
                }
                else
                {
                    string key = c.Name.Split("_")[0];
                    string s = Program.rm.GetString(key, cultureInfo);
                    if (!string.IsNullOrEmpty(s))
                    {
                        c.Text = s;
                    }

                    // Only non-grid controls recurse.
                    foreach (System.Windows.Forms.Control item in c.Controls)
                    {
                        SetLanguageText(item, cultureInfo);
                    }
                }
            }
        }
    }
}
