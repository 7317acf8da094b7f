/*
 * Implements the login panel: it lets the user choose a company and a book year, then opens them
 * through the Wb object held in the shared parameters. The shared parameter object comes from the
 * main window and is used as the data context, so the lists and selections here are also seen
 * elsewhere. Opening either drop-down logs in again and rebuilds its list. Changing the company
 * reloads the book years. Login then runs the full sequence (log in, open the company, open the
 * book year, load the periods) and stops at the first non-zero status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WbLinkInterfaceNet8.Helpers;
using WbLinkInterfaceNet8.Interface;
using WbLinkInterfaceNet8.Model;
using WbLinkInterfaceNet8.View.Popup;
using FensaRia;

namespace WbLinkInterfaceNet8.View.UserControlFolder;

/// <summary>
///     Interaction logic for ConnectionUc.xaml
/// </summary>
public partial class ConnectionUc : UserControl, IWBTranslate
{
    /// <summary>
    ///     Binding
    /// </summary>
    internal ParamPropertie Parameters { get; set; }

    /// <summary>
    ///     Condition when username is lost focus
    /// </summary>
    public bool IsFromUsernameLostFocus { get; set; }

    /// <summary>
    ///     Constructeur
    /// </summary>
    public ConnectionUc()
    {
        InitializeComponent();
        // Reads the parameter object from the main window, so the application's main window must
        // already be a MainWindow when this control is built.
        Parameters = ((MainWindow)Application.Current.MainWindow)!.Parameters;
        Loaded += ConnectionUc_Loaded;
    }

    /// <summary>
    ///     Event when user control is loaded
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ConnectionUc_Loaded(object sender, RoutedEventArgs e)
    {
        // Bindings resolve against the shared parameters only once the control is loaded.
        DataContext = Parameters;
        IsFromUsernameLostFocus = false;
        UserName.Focus();
        // Fill list with parameters company
        if (!string.IsNullOrEmpty(Parameters.Society))
        {
            // Seeds the list with the single saved company so the combo box can show it without
            // logging in. IndexOf(First()) on a one-item list is always 0.
            Parameters.ListSoc = [];
            Parameters.ListSoc.Add(Parameters.Society);
            CmbSoc.SelectedIndex = Parameters.ListSoc.IndexOf(Parameters.ListSoc.First());
        }

        if (!string.IsNullOrEmpty(Parameters.Bookyear))
        {
            // Does the same with the saved book year, so it is shown before the list is rebuilt.
            Parameters.ListBookyear = [];
            Parameters.ListBookyear.Add(Parameters.Bookyear);
            CmbBookyear.SelectedIndex = Parameters.ListBookyear.IndexOf(Parameters.ListBookyear.First());
        }
    }

    /// <summary>
    ///     ConnectionUc control
    /// </summary>
    /// <returns></returns>
    internal bool Login()
    {
        Parameters.LogMessage("Login start");
        // Every early return below resets the cursor to the arrow before returning false.
        Cursor = Cursors.Wait;
        // The credentials and company are checked before any call on Wb is made.
        if (Parameters.Username == "" || Parameters.Society == "")
        {
            CenterMessageBox.ShowMessage(
                ResourceHelpers.GetLanguageText("errUsernameSoc", Parameters.CultureInfoUsed));
            Parameters.LogMessage("Company or username empty");
            Cursor = Cursors.Arrow;
            return false;
        }

        Parameters.LogMessage($"Login  ({Parameters.Username})");
        // Each step returns a status code, and anything other than 0 is treated as failure. The
        // steps depend on each other: the company is opened only after login, and the book year
        // only after the company.
        var loginState = Parameters.Wb.Login(Parameters.Username, Parameters.Password);
        if (loginState != 0)
        {
            CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("errLogin",
                Parameters.CultureInfoUsed));
            Parameters.LogMessage($"Error when log. Return code:{loginState}");
            Cursor = Cursors.Arrow;
            return false;
        }
        
        Parameters.LogMessage($"Open folder with company: {Parameters.Society}");
        var folderState = Parameters.Wb.OpenDossier(Parameters.Society);
        if (folderState != 0)
        {
            CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("errFolder",
                Parameters.CultureInfoUsed));
            Parameters.LogMessage($"Error when folder is open. Return code:{folderState}");
            Cursor = Cursors.Arrow;
            return false;
        }

        Parameters.LogMessage($"Open bookyear ({Parameters.Bookyear})");
        var bookyearStatus = Parameters.Wb.OpenBookYear(Parameters.Bookyear);
        if (bookyearStatus != 0)
        {
            CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("errBookyear",
                Parameters.CultureInfoUsed));
            Parameters.LogMessage($"Error when open Bookyear. Return code:{bookyearStatus}");
            Cursor = Cursors.Arrow;
            return false;
        }

        Parameters.LogMessage("Periods loading");
        // Reads the periods of the current book year and keeps indices 0 through Count - 2. For
        // example, Count 14 gives indexMaxpeer 12 and collects 13 names. With Count 1 the loop
        // does not run and the list stays empty.
        var indexMaxpeer = Parameters.Wb.Param.BookYears.Item(Parameters.Wb.Param.CurrentBookYearNumber).Periods.Count - 2;
        var listPeriodTmp = new List<string>();
        var idx = 0;
        while( idx <= indexMaxpeer )
        {
            // The index is cast to short because the Item accessor takes a short.
            listPeriodTmp.Add(Parameters.Wb.Param.BookYears.Item(Parameters.Wb.Param.CurrentBookYearNumber).Periods.Item((short)idx).Name);
            idx++;
        }

        Parameters.ListPeriod = listPeriodTmp;

        //if default period is not among the periods available, set to 0
        if (Parameters.DefaultPeriod >= listPeriodTmp.Count)
        {
            Parameters.DefaultPeriod = 0;
        }

        //update info on main window
        Parameters.FileName = Parameters.Wb.Param["Socname"];
        Parameters.PathName = Parameters.Wb.Param.PathName;
        Parameters.TxtInfo1 = Parameters.Wb.Analytical.IsInstalled
            ? ResourceHelpers.GetLanguageText("tbSocAna", Parameters.CultureInfoUsed)
            : "";
        Parameters.TxtInfo2 = Parameters.Wb.Param.IsNetwork();

        // Check if file are not read only
        if (!Parameters.Wb.FolderSQL)
        {
            if ((System.IO.File.GetAttributes(Parameters.Wb.Param.PathName + "\\" +
                                        Parameters.Wb.Param.ShortName + "_ACT.DBF") &
                System.IO.FileAttributes.ReadOnly) ==
                System.IO.FileAttributes.ReadOnly)
            {
            }
        }

        // Isloaded is set only after every step above has succeeded.
        Parameters.Isloaded = true;
        Cursor = Cursors.Arrow;
        return true;
    }

    /// <summary>
    ///     Fill ComboBox with folders available for user
    /// </summary>
    private void FillCmbSoc()
    {
        var listCompany = new List<string>();
        Parameters.LogMessage("Login when fill folder list");
        // Logs in again with the current credentials, because the company list is read only after
        // a successful login.
        var loginState = Parameters.Wb.Login(Parameters.Username, Parameters.Password);
        try
        {
            if (loginState == 0)
            {
                listCompany = [];
                // The companies collection is read from index 1 through Count inclusive.
                for (short i = 1; i <= Parameters.Wb.Companies.Count; i++)
                {
                    var name = Parameters.Wb.Companies.Item(i).Name;
                    var path = Parameters.Wb.Companies.Item(i).Path;
                    listCompany.Add(name);
                    // When a local dossier exists for a company, a second entry is added with
                    // "localy" appended to its name.
                    if (Parameters.Wb.Companies.IsLocalDossierExist(path, name.Trim()))
                    {
                        listCompany.Add($"{name}localy");
                    }
                }

                // Sorting happens after both kinds of entry are added, so indices in ListSoc match
                // the sorted combo box order.
                listCompany = listCompany.OrderBy(x => x).ToList();
                Parameters.ListSoc = listCompany;
                // Without def_linking.wbl next to the executable, the first company in sorted
                // order is chosen. Otherwise the company already in the parameters is reselected,
                // and IndexOf gives -1 when it is not in the list.
                if (!System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/def_linking.wbl"))
                {
                    Parameters.Society = listCompany.FirstOrDefault();
                    CmbSoc.SelectedIndex = listCompany.IndexOf(listCompany.FirstOrDefault());
                }
                else
                {
                    CmbSoc.SelectedIndex = listCompany.IndexOf(Parameters.Society);
                }
            }
            else
            {
                CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("errListFolder",
                    Parameters.CultureInfoUsed));
                Parameters.LogMessage($"Error when generate folder list. Return code:{loginState}, {Parameters.Wb.LastErrorMessage}");
            }
        }
        catch (Exception e)
        {
            Parameters.LogMessage($"Exception fillCmb{e.Message}");
        }
    }

    /// <summary>
    ///     Fill combobox with Bookyear available for company
    /// </summary>
    private void FillCmbBookyear()
    {
        var listBookyear = new List<string>();
        Parameters.LogMessage("Login when fill Bookyear list");
        // Logs in and reopens the currently selected company, because the book years are read from
        // the opened company.
        var loginState = Parameters.Wb.Login(Parameters.Username, Parameters.Password);
        try
        {
            if (loginState == 0)
            {
                listBookyear = [];
                Parameters.LogMessage($"Open folder when fill Bookyear list link to company: {Parameters.Society}");
                var openDossierState = Parameters.Wb.OpenDossier(Parameters.Society);
                if (openDossierState == 0)
                {
                    // Book years are indexed from 1 through Count, and each entry stores its
                    // ShortName.
                    for (var i = 1; i <= Parameters.Wb.Param.BookYears.Count; i++)
                    {
                        listBookyear.Add(Parameters.Wb.Param.BookYears.Item((short)i).ShortName);
                    }
                    Parameters.ListBookyear = listBookyear;
                    // Selects the last book year in the list. With an empty list, nothing is
                    // selected and the book year is cleared.
                    CmbBookyear.SelectedIndex = listBookyear.Count() - 1;
                    Parameters.Bookyear = listBookyear.LastOrDefault() ?? "";
                }
                else
                {
                    // When opening the company fails, the error text comes from Wb's last error
                    // message rather than from the language resources.
                    CenterMessageBox.ShowMessage(Parameters.Wb.LastErrorMessage);
                    Parameters.LogMessage($"Error when generate folder list in cmbBookyear. Return code:{openDossierState}, {Parameters.Wb.LastErrorMessage}");
                }
            }
            else
            {
                CenterMessageBox.ShowMessage(ResourceHelpers.GetLanguageText("errListBookyear", Parameters.CultureInfoUsed));
                Parameters.LogMessage($"Error when generate Bookyear list. Return code:{loginState}, {Parameters.Wb.LastErrorMessage}");
            }
        }
        catch (Exception e)
        {
            Parameters.LogMessage($"Exception fillCmbBookyear{e.Message}");
        }
    }

    /// <summary>
    ///     Event when company is selected
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CmbSoc_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // if any change in cmbSoc is done, update cmdBookyear
        if (CmbSoc.SelectedIndex != -1)
        {
            // The selected index is mapped back through ListSoc, which assumes ListSoc is the list
            // the combo box currently shows.
            Parameters.Society = Parameters.ListSoc[CmbSoc.SelectedIndex];
            // Each company change rebuilds the book-year list and selects its last entry.
            FillCmbBookyear();
        }
        else
        {
            // With no company selected, the company, book year and book-year list are all cleared
            // before the selections are reset.
            Parameters.Society = "";
            Parameters.Bookyear = "";
            Parameters.ListBookyear = [];
            CmbBookyear.SelectedIndex = 0;
            CmbSoc.SelectedIndex = 0;
        }
    }

    /// <summary>
    ///     Not used
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    /// <exception cref="NotSupportedException"></exception>
    public string GetText(string key)
    {
        // Always throws; translated text is obtained through ResourceHelpers instead.
        throw new NotSupportedException();
    }

    /// <summary>
    ///     Update language
    /// </summary>
    public void UpdateLanguage()
    {
        // Reapplies the translated texts to every element of the connection grid for the current
        // culture.
        ResourceHelpers.SetLanguageText(ConnectionGrid, Parameters.CultureInfoUsed);
    }

    /// <summary>
    ///     Lost focus on username textbox
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void UserName_LostFocus(object sender, RoutedEventArgs e)
    {
        Parameters.LogMessage("Username lost focus");
        // The username is copied into the parameters when the field loses focus. The drop-down
        // handlers read that copy to decide whether to fill the lists.
        Parameters.Username = UserName.Text;
    }

    /// <summary>
    ///     Lost focus on password textbox
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Password_LostFocus(object sender, RoutedEventArgs e)
    {
        Parameters.LogMessage("password lost focus");
        // The password box is copied by hand on lost focus.
        Parameters.Password = Password.Password;
    }

    /// <summary>
    ///     Click on Company ComboBox
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CmbSoc_DropDownOpened(object sender, EventArgs e)
    {
        // The list is filled only once a username has been stored. The credentials are then
        // re-read straight from the fields, so text typed without losing focus is still used.
        if (!string.IsNullOrEmpty(Parameters.Username))
        {
            Parameters.Username = UserName.Text;
            Parameters.Password = Password.Password;
            FillCmbSoc();
        }
    }

    /// <summary>
    ///     Click on bookyear ComboBox
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CmbBookyear_DropDownOpened(object sender, EventArgs e)
    {
        // Needs both a username and a company, because filling the book years logs in and opens
        // that company.
        if (!string.IsNullOrEmpty(Parameters.Username) && !string.IsNullOrEmpty(Parameters.Society))
        {
            FillCmbBookyear();
        }
    }

    /// <summary>
    ///     When bookyear is selected
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CmbBookyear_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // A cleared selection (-1) leaves the stored book year unchanged.
        if (CmbBookyear.SelectedIndex != -1)
        {
            Parameters.Bookyear = Parameters.ListBookyear[CmbBookyear.SelectedIndex];
        }
    }
}
