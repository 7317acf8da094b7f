/*
 * Lets the user pick which customer and supplier fields whose names start with ZON are carried
 * across, by moving entries between an available list and a chosen list on two tabs. The
 * constructor binds the window to a new EqualsPopupParam and fills the available lists (List1 for
 * customers, List2 for suppliers) from the account fields. The include and exclude handlers move
 * the selected entry, or all entries, between List1 and List3 or between List2 and List4,
 * depending on the selected tab. They then replace both lists with sorted copies. Saving stores
 * the four lists in the shared ParamPropertie and builds CbCorr from the chosen field names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WbLinkInterfaceNet8.Helpers;
using WbLinkInterfaceNet8.Interface;
using WbLinkInterfaceNet8.Model;

namespace WbLinkInterfaceNet8.View.Popup
{
    /// <summary>
    /// Logique d'interaction pour EqualsPopup.xaml
    /// </summary>
    public partial class EqualsPopup : Window, IWBTranslate
    {
        #region "Properties"
        /// <summary>
        /// Shared settings: the source of the culture and the account fields, and the target of the
        /// saved choices.
        /// </summary>
        internal ParamPropertie Parameters { get; set; }
        /// <summary>
        /// Bound as DataContext; holds the available entries (List1, List2) and the chosen entries
        /// (List3, List4).
        /// </summary>
        internal EqualsPopupParam EqualsParam { get; set; }
        #endregion
        #region Initialisation

        internal EqualsPopup(ParamPropertie param) // constructor
        {
            Parameters = param;
            EqualsParam = new EqualsPopupParam();
            DataContext = EqualsParam;
            InitializeComponent();

            //---- Traduction ----//
            ResourceHelpers.SetLanguageText(EqualsGrid, Parameters.CultureInfoUsed);

            // Both available lists start with every ZON field of the matching account type.
            AddInList("customers", EqualsParam.List1);
            AddInList("suppliers", EqualsParam.List2);
        }
        /// <summary>
        /// Appends "Caption(Name)" for each field whose name starts with ZON; for example, caption
        /// Region and name ZON3 give "Region(ZON3)". Any type other than customers or suppliers
        /// falls back to the customer fields.
        /// </summary>
        private void AddInList(string type, List<string> lst)
        {
            FensaRia.Comptes accounts = Parameters.Wb.Customers;
            switch (type)
            {
                case "customers":
                    accounts = Parameters.Wb.Customers;
                    break;

                case "suppliers":
                    accounts = Parameters.Wb.Suppliers;
                    break;
            }

            // Fields are read 1-based up to Count, each looked up by its position passed as a
            // string key.
            for (int i = 1; i <= accounts.Fields.Count; i++)
            {
                var field = accounts.Fields.Item(i.ToString());
                if (field.Name.StartsWith("ZON"))
                    lst.Add(field.Caption + "(" + field.Name + ")");
            }
        }
        #endregion Initialisation
        #region Event
        /// <summary>
        /// Looks up the translated text for the key in the parameters' culture.
        /// </summary>
        public string GetText(string key)
        {
            return ResourceHelpers.GetLanguageText(key, Parameters.CultureInfoUsed);
        }
        /// <summary>
        /// Re-applies the translations to the whole grid, using whatever culture the parameters
        /// hold now.
        /// </summary>
        public void UpdateLanguage()
        {
            //---- Traduction ----//
            ResourceHelpers.SetLanguageText(EqualsGrid, Parameters.CultureInfoUsed);
        }

        /// <summary>
        /// Only this handler writes to Parameters, so closing the window any other way discards the
        /// moves.
        /// </summary>
        private void bSave_Click(object sender, RoutedEventArgs e)
        {
            // The chosen lists stay in the parameters: left lists are the origin, right lists the destination
            Parameters.ListCustomerOrigin = EqualsParam.List1;
            Parameters.ListCustomerDest = EqualsParam.List3;
            Parameters.ListSupplierOrigin = EqualsParam.List2;
            Parameters.ListSupplierDest = EqualsParam.List4;
            // The chosen fields, "Caption(Name)", reach the cubic link as their names: "ZON1,ZON2"
            Parameters.CbCorr = string.Join(",", EqualsParam.List3.Concat(EqualsParam.List4).Select(x => x.Substring(x.LastIndexOf('(') + 1).TrimEnd(')')));
            Close();
        }
        private void IncludeOne(object sender, RoutedEventArgs e)
        {
            // Tab 0 moves customer fields and tab 1 moves supplier fields; any other index does
            // nothing.
            switch (tcManageList.SelectedIndex)
            {
                case 0:
                    TransfertCmb(EqualsParam.List1, EqualsParam.List3, CustomerListBoxOrigin);
                    // Each move ends by replacing both lists with sorted copies, so they stay in
                    // alphabetical order after every move.
                    EqualsParam.List1 = EqualsParam.List1.OrderBy(x => x).ToList();
                    EqualsParam.List3 = EqualsParam.List3.OrderBy(x => x).ToList();
                    break;

                case 1:
                    TransfertCmb(EqualsParam.List2, EqualsParam.List4, SupplierListBoxOrigin);
                    EqualsParam.List2 = EqualsParam.List2.OrderBy(x => x).ToList();
                    EqualsParam.List4 = EqualsParam.List4.OrderBy(x => x).ToList();
                    break;

                default:
                    break;
            }
        }
        private void IncludeAll(object sender, RoutedEventArgs e)
        {
            switch (tcManageList.SelectedIndex)
            {
                case 0:
                    // Appends every available entry to the chosen list before clearing the source;
                    // the sort that follows puts the merged list in order.
                    EqualsParam.List3.AddRange(EqualsParam.List1);
                    EqualsParam.List1.Clear();
                    EqualsParam.List1 = EqualsParam.List1.OrderBy(x => x).ToList();
                    EqualsParam.List3 = EqualsParam.List3.OrderBy(x => x).ToList();
                    break;

                case 1:
                    EqualsParam.List4.AddRange(EqualsParam.List2);
                    EqualsParam.List2.Clear();
                    EqualsParam.List2 = EqualsParam.List2.OrderBy(x => x).ToList();
                    EqualsParam.List4 = EqualsParam.List4.OrderBy(x => x).ToList();
                    break;

                default:
                    break;
            }
        }
        private void ExcludeOne(object sender, RoutedEventArgs e)
        {
            switch (tcManageList.SelectedIndex)
            {
                case 0:
                    // Moves the entry selected in the chosen list box back to the available list.
                    TransfertCmb(EqualsParam.List3, EqualsParam.List1, CustomerListBoxDest);
                    EqualsParam.List1 = EqualsParam.List1.OrderBy(x => x).ToList();
                    EqualsParam.List3 = EqualsParam.List3.OrderBy(x => x).ToList();
                    break;

                case 1:
                    TransfertCmb(EqualsParam.List4, EqualsParam.List2, SupplierListBoxDest);
                    EqualsParam.List2 = EqualsParam.List2.OrderBy(x => x).ToList();
                    EqualsParam.List4 = EqualsParam.List4.OrderBy(x => x).ToList();
                    break;
            }
        }
        private void ExcludeAll(object sender, RoutedEventArgs e)
        {
            switch (tcManageList.SelectedIndex)
            {
                case 0:
                    EqualsParam.List1.AddRange(EqualsParam.List3);
                    EqualsParam.List3.Clear();
                    EqualsParam.List1 = EqualsParam.List1.OrderBy(x => x).ToList();
                    EqualsParam.List3 = EqualsParam.List3.OrderBy(x => x).ToList();
                    break;

                case 1:
                    EqualsParam.List2.AddRange(EqualsParam.List4);
                    EqualsParam.List4.Clear();
                    EqualsParam.List2 = EqualsParam.List2.OrderBy(x => x).ToList();
                    EqualsParam.List4 = EqualsParam.List4.OrderBy(x => x).ToList();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Moves the entry at the list box's selected index from one list to the other, and does
        /// nothing when no entry is selected (index -1). The index is used directly on lstOrigin,
        /// so the list box must show lstOrigin in the same order.
        /// </summary>
        private void TransfertCmb(List<string> lstOrigin, List<string> lstDest, ListBox origin)
        {
            if (origin.SelectedIndex != -1)
            {
                // The entry is copied before RemoveAt, which would otherwise shift the next entry
                // into this index.
                lstDest.Add(lstOrigin[origin.SelectedIndex]);
                lstOrigin.RemoveAt(origin.SelectedIndex);
            }
        }

        #endregion
    }
}
