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
        Assert.Equal(3, grid.Rows.Count);
        Assert.Equal("85171300", grid.Rows[0].Cells["columnGoods"].Value);
        Assert.Equal("Déclaration Intrastat", form.Text);
        // the parameter files are made from the absent .mem files
        Assert.True(File.Exists(company.Intrastat("intra2.config")));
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
        Assert.True(form.askFlowCount.Visible);
        Assert.False(form.grid.Visible);

        Company.Get<RadioButton>(form.askFlowCount, "rbTwoFlow").Checked = true;
        Company.Get<Button>(form.askFlowCount, "bContinue").PerformClick();

        Assert.Equal(2, sp.flowCount);
        Assert.Contains("<flowCount>2</flowCount>", File.ReadAllText(company.Intrastat("intra2.config")));
        Assert.True(form.grid.Visible);
        Assert.False(form.askFlowCount.Visible);
    }
}
