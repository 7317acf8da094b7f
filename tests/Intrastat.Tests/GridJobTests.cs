using System.Data;
using System.Windows.Forms;
using Obdalin.Intrastat;
using Obdalin.Intrastat.Classes;
using Xunit;

namespace Intrastat.Tests;

/// <summary>
/// The grid as a user works in it under Mono: cells entered and left (the grid starts and ends
/// their edit), items picked from the opened lists, lines deleted, codes picked in the code list.
/// </summary>
public class GridJobTests
{
    [Fact]
    public void Drop_down_cells_store_the_picked_code_and_keep_a_value_only_entered()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        sp.flowCount = 1;
        sp.completeExp = true;   // transport and delivery terms shown
        using MainForm form = new(sp);
        form.Show();
        DataGridView grid = Company.Get<DataGridView>(form.grid, "dataGridIntrastat");
        DataTable table = form.grid.intrastatData.dataTable;
        var lists = new (string column, string field, DataTable items, string pick)[]
        {
            ("columnCountry", "COUNTRY", sp.dtCountry, "PT"), ("columnTransport", "EXPEDIT", sp.dtFret, "4"),
            ("columnType", "TRANSACT", sp.dtTransactionType, "12"), ("columnRegion", "REGIO", sp.dtRegion, "3"),
            ("columnOrigin", "ORIGIN", sp.dtCountryOrigin, "IT"), ("columnDelivery", "DLVTERM", sp.dtDeliveryTerm, "EXW"),
        };

        // the first line: each list opens on the cell's value; the item clicked is kept as its code
        foreach (var (column, field, items, pick) in lists)
        {
            object before = table.Rows[0][field];
            grid.CurrentCell = grid.Rows[0].Cells[column];
            ComboBox list = (ComboBox)grid.EditingControl;
            Assert.Equal(before, list.SelectedValue);
            list.SelectedIndex = list.FindStringExact((string)items.Rows.Find(pick)["Text"]);
            grid.CurrentCell = grid.Rows[0].Cells["columnJournal"];
        }
        Assert.Equal(new object[] { "PT", "4", "12", "3", "IT", "EXW" }, lists.Select(l => table.Rows[0][l.field]));

        // the second line: Enter in the goods-code box moves into the region, then each list is
        // only entered and left
        grid.CurrentCell = grid.Rows[1].Cells["columnGoods"];
        Company.Call(form.grid, "TbGoods_KeyDown", null, new KeyEventArgs(Keys.Enter));
        Assert.Equal("columnRegion", grid.CurrentCell.OwningColumn.Name);
        foreach (var (column, _, _, _) in lists)
        {
            grid.CurrentCell = grid.Rows[1].Cells[column];
            grid.CurrentCell = grid.Rows[1].Cells["columnJournal"];
        }
        Assert.Equal(new object[] { "DE", "3", "11", "2", "BE", "FCA" }, lists.Select(l => table.Rows[1][l.field]));
    }

    [Fact]
    public void Tab_and_shift_tab_keep_the_typed_text_and_move_at_once()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        sp.flowCount = 1;
        using MainForm form = new(sp);
        form.Show();
        DataGridView grid = Company.Get<DataGridView>(form.grid, "dataGridIntrastat");
        DataTable table = form.grid.intrastatData.dataTable;

        // the cell entered is in edit; its key comes to the grid's control as the form passes it on
        grid.CurrentCell = grid.Rows[0].Cells["columnDescription"];
        grid.EditingControl.Text = "Phones";
        Message key = Message.Create(grid.EditingControl.Handle, 0x100, (IntPtr)Keys.Tab, IntPtr.Zero);
        Company.Call(form.grid, "ProcessCmdKey", key, Keys.Tab);
        Assert.Equal("Phones", table.Rows[0]["LIB"]);
        Assert.Equal("columnCountry", grid.CurrentCell.OwningColumn.Name);

        grid.CurrentCell = grid.Rows[0].Cells["columnNumber"];
        grid.EditingControl.Text = "24009";
        Company.Call(form.grid, "ProcessCmdKey", key, Keys.Tab | Keys.Shift);
        Assert.Equal("24009", table.Rows[0]["NUMBER"]);
        Assert.Equal("columnJournal", grid.CurrentCell.OwningColumn.Name);
    }

    [Fact]
    public void Deleting_the_last_line_then_clicking_the_first_goes_on()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        sp.flowCount = 1;
        using MainForm form = new(sp);
        form.Show();
        DataGridView grid = Company.Get<DataGridView>(form.grid, "dataGridIntrastat");
        DataTable table = form.grid.intrastatData.dataTable;
        Button delete = Company.Get<Button>(form.grid, "bDeleteRow");

        grid.CurrentCell = grid.Rows[2].Cells["columnJournal"];
        // the click on the button takes the focus from the grid, which ends the cell's edit
        delete.Focus();
        Company.Answer(DialogResult.Yes);
        delete.PerformClick();
        grid.CurrentCell = grid.Rows[0].Cells["columnNumber"];

        Assert.Equal(new[] { "24001", "24002" }, table.Rows.Cast<DataRow>().Select(r => (string)r["NUMBER"]));
        Assert.Equal(2, grid.Rows.Count);
        Assert.Equal(0, grid.CurrentCell.RowIndex);
    }

    [Fact]
    public void Lines_of_the_sorted_grid_are_inserted_and_deleted_where_the_user_is()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        sp.flowCount = 1;
        using MainForm form = new(sp);
        form.Show();
        DataGridView grid = Company.Get<DataGridView>(form.grid, "dataGridIntrastat");
        DataTable table = form.grid.intrastatData.dataTable;
        // a click on the number's header, then again: 24007, 24002, 24001
        grid.Sort(grid.Columns["columnNumber"], System.ComponentModel.ListSortDirection.Descending);

        grid.CurrentCell = grid.Rows[0].Cells["columnJournal"];
        Company.Get<Button>(form.grid, "bInsertRow").PerformClick();
        Assert.Equal(new[] { "24001", "24002", "24007", "24007" }, table.Rows.Cast<DataRow>().Select(r => (string)r["NUMBER"]));
        Assert.Equal(new[] { 2750m, 12400m, 0m }, table.Rows.Cast<DataRow>().Skip(1).Select(r => (decimal)r["AMOUNT"]));

        grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells["columnJournal"];
        Button delete = Company.Get<Button>(form.grid, "bDeleteRow");
        delete.Focus();
        Company.Answer(DialogResult.Yes);
        delete.PerformClick();
        Assert.Equal(new[] { "24002", "24007", "24007" }, table.Rows.Cast<DataRow>().Select(r => (string)r["NUMBER"]));
        Assert.Equal(new long[] { 1, 2, 3 }, table.Rows.Cast<DataRow>().Select(r => (long)r["columnLine"]));
    }

    [Fact]
    public void Double_click_in_the_code_list_picks_the_code()
    {
        using var company = new Company();
        SharedProperties sp = company.Start();
        sp.flowCount = 1;
        using MainForm form = new(sp);
        form.Show();
        DataGridView grid = Company.Get<DataGridView>(form.grid, "dataGridIntrastat");
        DataTable table = form.grid.intrastatData.dataTable;
        Control picker = Company.Get<Control>(form.grid, "ucIntrastatCodeSelect");
        DataGridView codes = Company.Get<DataGridView>(picker, "dataGridIntrastatCodes");

        grid.CurrentCell = grid.Rows[0].Cells["columnGoods"];
        Company.Get<TextBox>(form.grid, "tbGoods").Text = "8471";
        // the first click makes the row current and takes the focus into the list, the second
        // makes it a double-click
        DataGridViewCell code = codes.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["columnCode"].Value == "84713000").Cells["columnCode"];
        codes.CurrentCell = code;
        codes.Focus();
        Company.Call(codes, "OnCellDoubleClick", new DataGridViewCellEventArgs(code.ColumnIndex, code.RowIndex));
        Application.DoEvents();

        Assert.Equal("84713000", table.Rows[0]["STATID"]);
        Assert.False(picker.Visible);
    }
}
