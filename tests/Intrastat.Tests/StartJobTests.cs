/*
 * Drives the program through MainForm as a user would, each test on a fresh Company. The form is
 * shown, then its views (the flow-count question, the grid, the parameters view) are worked
 * through private controls got with Company.Get and handlers run with Company.Call. Answers to
 * confirmations are set with Company.Answer before the click that asks. Results are checked both
 * in SharedProperties and in the files written to the company folder. Two tests start the company
 * again to see what a new run reads back.
 */
using System.Data;
using System.Windows.Forms;
using Obdalin.Intrastat;
using Obdalin.Intrastat.Classes;
using Xunit;

namespace Intrastat.Tests;

/// <summary>
/// The jobs as Program and MainForm join them: start, the grid, parameters, flow count, quit.
/// </summary>
public class StartJobTests
{
    [Fact]
    public void Start_opens_the_main_window_with_the_regime_lines()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        using MainForm form = new(sp);
        form.Show();

        DataGridView grid = Company.Get<DataGridView>(form.grid, "dataGridIntrastat");
        // The test company has three regime lines, and the first shows goods code 85171300.
        Assert.Equal(3, grid.Rows.Count);
        Assert.Equal("85171300", grid.Rows[0].Cells["columnGoods"].Value);
        Assert.Equal("Déclaration Intrastat", form.Text);
        // the parameter files are made from the absent .mem files
        Assert.True(File.Exists(company.Intrastat("intra2.config")));
        // Besides intra2.config, intrareg.config is made beside it, and Intrastat.config in the
        // company folder itself.
        Assert.True(File.Exists(company.Intrastat("intrareg.config")));
        Assert.True(File.Exists(Path.Combine(company.Folder, "Intrastat.config")));
    }

    [Fact]
    public void Flow_count_is_asked_first_and_its_answer_saved()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        using MainForm form = new(sp);
        form.Show();
        // Unlike the other tests, flowCount is left as started, so the question view shows first
        // and the grid stays hidden.
        Assert.True(form.askFlowCount.Visible);
        Assert.False(form.grid.Visible);
        // the designer's height: Mono draws no text on a button under 22 pixels
        Assert.Equal(22, Company.Get<Button>(form.askFlowCount, "bContinue").Height);

        Company.Get<RadioButton>(form.askFlowCount, "rbTwoFlow").Checked = true;
        Company.Get<Button>(form.askFlowCount, "bContinue").PerformClick();

        // Two flows plus Continue set flowCount to 2 and write it to intra2.config at once.
        Assert.Equal(2, sp.flowCount);
        Assert.Contains("<flowCount>2</flowCount>", File.ReadAllText(company.Intrastat("intra2.config")));
        Assert.True(form.grid.Visible);
        Assert.False(form.askFlowCount.Visible);

        // the parameters view shows the answer, and OK keeps it
        Company.Get<Button>(form.grid, "bParam").PerformClick();
        Assert.True(Company.Get<RadioButton>(form.paramsView, "rbTwoFlow").Checked);
        // Yes is set before OK, so any confirmation OK asks is accepted.
        Company.Answer(DialogResult.Yes);
        Company.Get<Button>(form.paramsView, "bOk").PerformClick();
        Assert.Equal(2, sp.flowCount);
        Assert.Contains("<flowCount>2</flowCount>", File.ReadAllText(company.Intrastat("intra2.config")));
    }

    [Fact]
    public void Grid_lines_are_picked_inserted_deleted_and_saved()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        // Setting flowCount to 1 skips the flow-count question so the grid opens at once.
        sp.flowCount = 1;
        using MainForm form = new(sp);
        form.Show();
        DataGridView grid = Company.Get<DataGridView>(form.grid, "dataGridIntrastat");
        DataTable table = form.grid.intrastatData.dataTable;
        // the third line had no transaction, transport, region, terms: the parameters' defaults,
        // the first of each list
        Assert.Equal(new object[] { "11", "1", "1", "CFR" }, new[] { "TRANSACT", "EXPEDIT", "REGIO", "DLVTERM" }.Select(c => table.Rows[2][c]));

        // goods code through the code picker: typed, filtered, taken with Enter
        grid.CurrentCell = grid.Rows[0].Cells["columnGoods"];
        TextBox tbGoods = Company.Get<TextBox>(form.grid, "tbGoods");
        tbGoods.Text = "6109";
        // Typing 6109 filters the code table's default view to one code. Enter then takes it:
        // STATID 61091000 with its unit p/st.
        Assert.Equal(1, sp.dtIntrastatCodes.DefaultView.Count);
        Company.Call(form.grid, "TbGoods_KeyDown", tbGoods, new KeyEventArgs(Keys.Enter));
        Assert.Equal("61091000", table.Rows[0]["STATID"]);
        Assert.Equal("p/st", table.Rows[0]["UNIT"]);

        grid.CurrentCell = grid.Rows[1].Cells["columnJournal"];
        // Insert puts a zero-amount line after the current one and renumbers columnLine 1 to 4.
        Company.Get<Button>(form.grid, "bInsertRow").PerformClick();
        Assert.Equal(new long[] { 1, 2, 3, 4 }, table.Rows.Cast<DataRow>().Select(r => (long)r["columnLine"]));
        Assert.Equal(0m, table.Rows[2]["AMOUNT"]);

        grid.CurrentCell = grid.Rows[0].Cells["columnJournal"];
        Company.Answer(DialogResult.Yes);
        // Deleting the first line renumbers the lines to 1 to 3, and 24002 moves to the top.
        Company.Get<Button>(form.grid, "bDeleteRow").PerformClick();
        Assert.Equal(new long[] { 1, 2, 3 }, table.Rows.Cast<DataRow>().Select(r => (long)r["columnLine"]));
        Assert.Equal("24002", table.Rows[0]["NUMBER"]);

        form.grid.intrastatData.SaveDataToTable();
        IntrastatData reloaded = new(sp);
        reloaded.LoadIntrastat();
        // The reload shows the edits were stored. The inserted line carries 24002, the number of
        // the line it follows.
        Assert.Equal(new[] { "24002", "24002", "24007" }, reloaded.dataTable.Rows.Cast<DataRow>().Select(r => (string)r["NUMBER"]));
        Assert.Equal(2750m, reloaded.dataTable.Rows[0]["AMOUNT"]);
    }

    [Fact]
    public void Parameters_are_saved_and_come_back_on_the_next_start()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        sp.flowCount = 1;
        using MainForm form = new(sp);
        form.Show();
        // bParam swaps the grid for the parameters view.
        Company.Get<Button>(form.grid, "bParam").PerformClick();
        Assert.True(form.paramsView.Visible);
        // the designer's height: Mono draws no text on a button under 22 pixels
        Assert.Equal(24, Company.Get<Button>(form.paramsView, "bRecoversFromObdalin").Height);
        // recovered from the company's PARAM table
        Assert.Equal("0123456749", Company.Get<TextBox>(form.paramsView, "tbDeclarantEntrepriseNr").Text);
        Assert.Equal("Fiduciaire Tiers SPRL", Company.Get<TextBox>(form.paramsView, "tbName_Third").Text);

        Company.Get<TextBox>(form.paramsView, "tbName_Declarant").Text = "Compagnie Exemple";
        Company.Get<TextBox>(form.paramsView, "tbEstablishmentNumber").Text = "2001";
        Company.Get<ComboBox>(form.paramsView, "comboModeOfTransport").SelectedValue = "4";
        Company.Get<ComboBox>(form.paramsView, "comboTermsOfDelivery").SelectedValue = "DAP";
        Company.Get<CheckBox>(form.paramsView, "cbExpedition").Checked = true;
        // OK stores the declarant name, office id, transport mode, delivery term and the complete
        // expedition flag.
        Company.Get<Button>(form.paramsView, "bOk").PerformClick();
        Assert.True(form.grid.Visible);

        // Cancel discards
        form.ViewParams();
        Company.Get<TextBox>(form.paramsView, "tbName_Declarant").Text = "Other";
        Company.Get<Button>(form.paramsView, "bCancel").PerformClick();
        Assert.Equal("Compagnie Exemple", sp.name);

        // A second start reads back what OK saved. The transport mode is found through its row,
        // and the config holds the Ids 4 and DAP.
        SharedProperties again = company.Start();
        Assert.Equal("Compagnie Exemple", again.name);
        Assert.Equal("2001", again.officeId);
        Assert.Equal("4", again.dtFret.Rows[again.fret]["Id"]);
        Assert.True(again.completeExp);
        Assert.Contains("<fret>4</fret>", File.ReadAllText(company.Intrastat("intra2.config")));
        Assert.Contains("<dlvTerm>DAP</dlvTerm>", File.ReadAllText(company.Intrastat("intra2.config")));
        // the chosen term shows again and is given to the line without one
        using MainForm next = new(again);
        next.Show();
        next.ViewParams();
        Assert.Equal("DAP", Company.Get<ComboBox>(next.paramsView, "comboTermsOfDelivery").SelectedValue);
        // Row 2 has no term of its own and is given DAP.
        Assert.Equal("DAP", next.grid.intrastatData.dataTable.Rows[2]["DLVTERM"]);
    }

    [Fact]
    public void Cancel_closes_the_main_window()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        sp.flowCount = 1;
        // Not in a using: the Cancel click is expected to dispose the form itself.
        MainForm form = new(sp);
        form.Show();
        Company.Get<Button>(form.grid, "bCancel").PerformClick();
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void Incomplete_declarant_is_saved_only_when_confirmed()
    {
        using var company = new Company();
        // When started with software OTHER, the declarant is incomplete and OK asks before saving.
        SharedProperties sp = company.Start(software: "OTHER");
        sp.flowCount = 1;
        using MainForm form = new(sp);
        form.Show();
        form.ViewParams();
        Company.Get<ComboBox>(form.paramsView, "comboModeOfTransport").SelectedValue = "4";

        Company.Answer(DialogResult.No);
        Company.Get<Button>(form.paramsView, "bOk").PerformClick();
        Assert.True(form.paramsView.Visible);
        // Answering No keeps the view open and leaves fret at row 0.
        Assert.Equal(0, sp.fret);

        Company.Answer(DialogResult.Yes);
        Company.Get<Button>(form.paramsView, "bOk").PerformClick();
        Assert.True(form.grid.Visible);
        // Answering Yes saves the settings, brings the grid back and points fret at the row with
        // Id 4.
        Assert.Equal("4", sp.dtFret.Rows[sp.fret]["Id"]);
    }
}
