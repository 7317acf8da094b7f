/*
 * Builds the main window from the shared properties, with a declaration grid and a parameters view
 * both filling the form. When flowCount is 0, the grid is hidden too and a centred question panel
 * is the only thing shown. ViewParams and ViewGrid hide the other views, reload their target and
 * then show it.
 */
using Intrastat.UserControls;
using Obdalin.Intrastat.Classes;
using Obdalin.Intrastat.UserControls;
using WbLinkInterfaceNet8.Interface;

namespace Obdalin.Intrastat;

/// <summary>
/// The main window: the declaration grid and the parameters view, one shown at a time. While the
/// flow count has not been answered, that question is shown first.
/// </summary>
public class MainForm : Form, IWBTranslate
{
    private readonly SharedProperties properties;
    internal UC_IntrastratGrid grid;
    internal UC_IntrastatParams paramsView;
    internal UC_AskFlowCount askFlowCount;

    internal MainForm(SharedProperties sp)
    {
        properties = sp;
        ClientSize = new Size(1200, 640);
        StartPosition = FormStartPosition.CenterScreen;

        grid = new UC_IntrastratGrid(sp, new IntrastatData(sp)) { Dock = DockStyle.Fill };
        paramsView = new UC_IntrastatParams(sp) { Dock = DockStyle.Fill, Visible = false };
        Controls.Add(grid);
        Controls.Add(paramsView);

        // Since paramsView also starts hidden, a flowCount of 0 opens the form on the question
        // alone.
        if (sp.flowCount == 0)
        {
            grid.Visible = false;
            askFlowCount = new UC_AskFlowCount(sp) { Anchor = AnchorStyles.None, Size = new Size(400, 200) };
            // The panel is centred in the 1200x640 client area: x is (1200-400)/2 = 400 and y is
            // (640-200)/2 = 220.
            askFlowCount.Location = new Point((ClientSize.Width - askFlowCount.Width) / 2, (ClientSize.Height - askFlowCount.Height) / 2);
            Controls.Add(askFlowCount);
        }
        UpdateLanguage();
    }

    internal void ViewParams()
    {
        grid.Hide();
        // askFlowCount exists only when flowCount was 0 at construction, hence the null check.
        askFlowCount?.Hide();
        paramsView.LoadParams();
        if (properties.obdalinData != null) paramsView.RefreshParamObdalin();
        paramsView.Show();
    }

    internal void ViewGrid()
    {
        paramsView.Hide();
        askFlowCount?.Hide();
        grid.SetGridColumns();
        grid.Show();
    }

    public string GetText(string key)
    {
        return Program.GetLanguageText(key, properties.cultureInfo);
    }

    public void UpdateLanguage()
    {
        Text = GetText("MainForm");
    }
}
