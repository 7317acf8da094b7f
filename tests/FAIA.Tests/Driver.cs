/*
 * Runs as the child process that FormJobTests starts, with a job name and its arguments on the
 * command line. Main starts a 100 ms WinForms timer and then invokes, by reflection, the static
 * private method that the first argument names. Each job builds a Form1 through Open and drives it
 * through its controls and its private handlers (Call, Private). While the export thread works,
 * the job pumps messages with Pump, then writes what it saw through Out. The static fields form,
 * dialogs, message and answer are shared by the timer and the job, so one process runs just one
 * job.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace FAIA.Tests
{
    /// <summary>
    /// Runs one job on the real Form1 in a process of its own, whose executable sits beside
    /// FAIA's files, and prints what it saw as key=value lines for FormJobTests.
    /// Every dialog that opens is closed by a timer (or answered with Answer).
    /// </summary>
    static class Driver
    {
        /// <summary>
        /// FAIA's files sit in this folder. Jobs write UserParam.xml here, move SAFTTypes.xml
        /// aside, count the files in temp and write into Data.
        /// </summary>
        static readonly string ExeDir = Path.GetDirectoryName(Application.ExecutablePath);
        static Form1 form;
        static int dialogs;
        /// <summary>
        /// None means each dialog the timer finds is closed. Any other value is set as the dialog's
        /// DialogResult, which closes it with that answer (cancel uses Yes).
        /// </summary>
        static DialogResult answer = DialogResult.None;
        /// <summary>
        /// Holds the text of the last dialog seen, read from its private msgbox_text field. It
        /// becomes null when that form type has no such field.
        /// </summary>
        static string message = "";

        [STAThread]
        static int Main(string[] args)
        {
            try
            {
                // There is no Application.Run, so this timer ticks only while messages are pumped:
                // during Pump's DoEvents or inside a modal dialog's own loop.
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    // ToArray takes a copy first, because closing a form changes
                    // Application.OpenForms while the loop runs.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is Form1)).ToArray())
                    {
                        dialogs++;
                        message = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f);
                        if (answer != DialogResult.None)
                            f.DialogResult = answer;
                        else
                            f.Close();
                    }
                };
                closer.Start();
                // The remaining arguments become the job's string parameters, so their count must
                // match the method's. An unknown job name makes GetMethod return null, and the
                // call then throws into the catch below.
                typeof(Driver).GetMethod(args[0], BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args.Skip(1).ToArray());
                return 0;
            }
            catch (Exception e)
            {
                // Newlines are replaced so the whole trace, including the inner exception that
                // reflection wraps, stays on one key=value line. Run in FormJobTests fails on this
                // key.
                Console.WriteLine("exception=" + e.ToString().Replace('\n', ' '));
                return 1;
            }
        }

        static void Out(string key, object value) => Console.WriteLine(key + "=" + value);

        /// <summary>
        /// Runs this thread's message loop in 10 ms steps until done returns true or ms elapses (60
        /// s by default). On timeout it returns silently, and the job then reports whatever state
        /// it finds.
        /// </summary>
        static void Pump(Func<bool> done, int ms = 60000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Reads a non-public instance field of form by name. A wrong name throws
        /// NullReferenceException.
        /// </summary>
        static object Private(string name) => typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        /// <summary>
        /// Invokes a private event handler as if the form itself had raised it with empty
        /// arguments.
        /// </summary>
        static void Call(string handler) => typeof(Form1).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });

        /// <summary>
        /// Joins the items as they are displayed, so DisplayMember applies when the combo is
        /// data-bound. An empty combo gives "".
        /// </summary>
        static string Items(ComboBox combo) => string.Join(",", combo.Items.Cast<object>().Select(combo.GetItemText));

        /// <summary>
        /// Show raises the form's Load before the login boxes are filled, and the handlers called
        /// later read those boxes.
        /// </summary>
        static void Open(string login, string pwd)
        {
            form = new Form1();
            form.Show();
            form.TxtLogin.Text = login;
            form.TxtPwd.Text = pwd;
        }

        /// <summary>
        /// The order matters. The drop-down handler fills the company list, and leaving focus on
        /// the chosen company loads its years. The radio button then decides which year combo is
        /// used. The export directory is given with a trailing backslash.
        /// </summary>
        static void Pick(string company, string mode, string year, string dir)
        {
            Call("CompanyDropDown");
            form.ComboBoxCompany.SelectedIndex = form.ComboBoxCompany.FindStringExact(company);
            Call("CompanyLeaveFocus");
            (mode == "fiscal" ? form.RadioBtnFiscalYear : form.RadioBtnCivilYear).Checked = true;
            ComboBox years = mode == "fiscal" ? form.ComboBoxFinancial : form.ComboBoxYear;
            years.SelectedIndex = years.FindStringExact(year);
            form.TextBoxExportDirectory.Text = dir + "\\";
        }

        // The window opening, and Cancel with no export running.
        static void start(string dir)
        {
            // Seeds the remembered directory, so the form should open with dir plus a backslash in
            // its export box.
            File.WriteAllText(Path.Combine(ExeDir, "UserParam.xml"), "<Parameters><LastExportedDirectory>" + dir + "\\</LastExportedDirectory></Parameters>");
            Open("", "");
            Out("title", form.Text);
            Out("formats", Items(form.ComboBoxSaftFormat));
            Out("exportdir", form.TextBoxExportDirectory.Text);
            form.Button2.PerformClick();
            Out("closed", form.IsDisposed);
            Out("dialogs", dialogs);
        }

        static void login()
        {
            Open("ADMIN", "wrong");
            Call("CompanyDropDown");
            Out("companies.wrongpwd", Items(form.ComboBoxCompany));
            form.TxtPwd.Text = "secret";
            Call("CompanyDropDown");
            Out("companies", Items(form.ComboBoxCompany));
            Call("CompanyLeaveFocus");
            Out("fiscal", Items(form.ComboBoxFinancial));
            Out("civil", Items(form.ComboBoxYear));
            Out("format", form.ComboBoxSaftFormat.Text);
            // Clearing DataSource lets Text hold a name that is not in the list. Leaving focus on
            // it is expected to give one dialog and an empty fiscal list.
            form.ComboBoxCompany.DataSource = null;
            form.ComboBoxCompany.Text = "NOPE";
            Call("CompanyLeaveFocus");
            Out("unknown.dialogs", dialogs);
            Out("unknown.fiscal", Items(form.ComboBoxFinancial));
        }

        // Start with no company (refused password), then with a company but no year.
        static void missing(string dir)
        {
            Open("ADMIN", "wrong");
            Call("CompanyDropDown");
            form.TextBoxExportDirectory.Text = dir + "\\";
            form.Button1.PerformClick();
            Out("nocompany", message);
            // Cleared so that noyear reports only the dialog from the second click.
            message = "";
            form.TxtPwd.Text = "secret";
            Pick("PARFILUX", "fiscal", "2024", dir);
            form.ComboBoxFinancial.DataSource = null;  // as when the company's folder does not open
            form.Button1.PerformClick();
            Out("noyear", message);
            Out("open", form.Visible);
        }

        static void export(string dir, string mode, string year, string pwd)
        {
            Open("ADMIN", "secret");
            Pick("PARFILUX", mode, year, dir);
            form.TxtPwd.Text = pwd;
            form.Button1.PerformClick();
            // Waits until a dialog has shown and the worker held in m_Thread has ended. Here
            // m_Thread is assumed set, while notypes treats a null thread as finished.
            Pump(() => dialogs > 0 && !((Thread)Private("m_Thread")).IsAlive);
            Out("dialogs", dialogs);
            Out("button1.enabled", form.Button1.Enabled);
            Out("progress.visible", form.ProgressBar.Visible);
            Out("temp.files", Directory.GetFiles(Path.Combine(ExeDir, "temp")).Length);
            // This second Form1 is never shown; constructing it only reloads the saved export
            // directory, which shows whether the export stored it.
            using (Form1 next = new Form1())
                Out("restored", next.TextBoxExportDirectory.Text);
        }

        // Export with the field-type file missing.
        static void notypes(string dir)
        {
            string types = Path.Combine(ExeDir, "SAFTTypes.xml");
            // The finally block moves the file back, so later jobs sharing this folder still find
            // it.
            File.Move(types, types + ".away");
            try
            {
                Open("ADMIN", "secret");
                Pick("PARFILUX", "fiscal", "2024", dir);
                form.Button1.PerformClick();
                Pump(() => dialogs > 0 && !(((Thread)Private("m_Thread"))?.IsAlive ?? false));
                Out("message", message);
                Out("button1.enabled", form.Button1.Enabled);
                Out("progress.visible", form.ProgressBar.Visible);
            }
            finally
            {
                File.Move(types + ".away", types);
            }
        }

        // A company big enough to be cancelled halfway.
        static void cancel(string dir)
        {
            // Builds BIGCO.xml from PARFILUX.xml. Each DOCUMENT and ENTRY row is copied 3000 times
            // with column 1 raised by 10*k. A row whose value is 5 gives copies 15, 25, …, 30005,
            // so each table grows to 3001 times its rows. Column 1 must hold an int.
            string big = Path.Combine(ExeDir, "Data", "BIGCO.xml");
            DataSet data = new DataSet();
            data.ReadXml(Path.Combine(ExeDir, "Data", "PARFILUX.xml"), XmlReadMode.ReadSchema);
            foreach (string table in new[] { "DOCUMENT", "ENTRY" })
            {
                // Select() takes a snapshot of the rows first, so the loop copies only the
                // original rows and never the rows it adds.
                DataRow[] rows = data.Tables[table].Select();
                for (int k = 1; k <= 3000; k++)
                    foreach (DataRow row in rows)
                    {
                        object[] items = row.ItemArray;
                        items[1] = (int)items[1] + 10 * k;
                        data.Tables[table].Rows.Add(items);
                    }
            }
            data.WriteXml(big, XmlWriteMode.WriteSchema);
            try
            {
                Open("ADMIN", "secret");
                Pick("BIGCO", "fiscal", "2024", dir);
                form.Button1.PerformClick();
                Thread worker = (Thread)Private("m_Thread");
                // Waits until the progress bar moves, so the cancel happens while the export is
                // running.
                Pump(() => form.ProgressBar.Value > 0);
                Out("running", worker.IsAlive);
                // Makes the timer answer Yes to the dialog that Button2 opens, instead of closing
                // it.
                answer = DialogResult.Yes;
                Stopwatch sw = Stopwatch.StartNew();
                form.Button2.PerformClick();
                // Measures how long Button2's click takes to return, which includes stopping the
                // worker.
                Out("seconds", sw.ElapsedMilliseconds / 1000);
                Out("stopped", !worker.IsAlive);
                Out("closed", form.IsDisposed);
                Out("dialogs", dialogs);
                Out("files", Directory.GetFiles(dir).Length);
                Out("temp.files", Directory.GetFiles(Path.Combine(ExeDir, "temp")).Length);
                // Reads Log's static m_writer; null means the log was closed.
                Out("log.open", typeof(Log).GetField("m_writer", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) != null);
            }
            finally
            {
                // Removes BIGCO.xml even when the job throws, since the Data folder is shared.
                File.Delete(big);
            }
        }
    }
}
