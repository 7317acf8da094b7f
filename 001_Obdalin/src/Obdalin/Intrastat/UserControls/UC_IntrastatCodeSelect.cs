/*
 * Shows the shared Intrastat code table in a read-only grid. Only the code and one description
 * column are visible, and the culture chooses which one. A host narrows the list with SearchValue
 * through the table's default-view filter and moves the selection with Up and Down. A double-click
 * raises OnSelect with the current row's code and unit, which GetSelectedValue also returns.
 * Column renames made in the constructor fix the names that every later lookup uses.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Obdalin.Intrastat.Classes;
using WbLinkInterfaceNet8.Interface;

namespace Obdalin.Intrastat.UserControls {
    public partial class UC_IntrastatCodeSelect : UserControl, IWBTranslate {
        /// <summary>
        /// Supplies the code table and the culture; filtering writes to that table's default view,
        /// so any other binding to that view is filtered too.
        /// </summary>
        private SharedProperties properties;
        /// <summary>
        /// Created lazily on first formatting from the cell style's font, then reused for every
        /// code cell.
        /// </summary>
        private Font boldFont, regularFont;

        /// <summary>
        /// Carries the code and unit of the row that was current when the user double-clicked.
        /// </summary>
        public class ValueSelectedEventArgs : EventArgs {
            public string Code { get; set; }
            public string Unit { get; set; }
        }

        public event EventHandler OnSelect;

        /// <summary>
        /// Inside this class the name EventHandler resolves to this nested delegate, so OnSelect
        /// uses this signature and not System.EventHandler.
        /// </summary>
        public delegate void EventHandler(object sender, ValueSelectedEventArgs e);

        public UC_IntrastatCodeSelect(SharedProperties properties) {
            this.properties = properties;
            InitializeComponent();
            // The grid's window is made before it is bound: Mono binds again, rebuilding the columns
            // and losing the set-up below, when the window is made later (first shown).
            _ = dataGridIntrastatCodes.Handle;

            // The data
            dataGridIntrastatCodes.DataSource = this.properties.dtIntrastatCodes;

            // Binding creates one grid column per table column; all are hidden so that only the
            // columns shown below appear, while hidden ones such as UNIT still hold values.
            foreach (DataGridViewColumn col in dataGridIntrastatCodes.Columns) {
                col.Visible = false;
            }

            // Le DataGridView
            dataGridIntrastatCodes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridIntrastatCodes.MultiSelect = false;
            dataGridIntrastatCodes.ReadOnly = true;
            dataGridIntrastatCodes.AllowUserToAddRows = false;
            dataGridIntrastatCodes.AllowUserToDeleteRows = false;
            dataGridIntrastatCodes.AllowUserToOrderColumns = false;
            dataGridIntrastatCodes.AllowUserToResizeColumns = false;
            dataGridIntrastatCodes.AllowUserToResizeRows = false;

            // Every lookup of "CODE" in the grid must come before the rename below, in the column's own case
            // (Mono matches grid column names case-sensitively). The DataTable column and the RowFilter in
            // SearchValue keep the name Code.
            dataGridIntrastatCodes.Sort(dataGridIntrastatCodes.Columns["CODE"], System.ComponentModel.ListSortDirection.Ascending);

            // Colonne visibles
            dataGridIntrastatCodes.Columns["CODE"].Visible = true;
            dataGridIntrastatCodes.Columns["CODE"].Width = 80;
            dataGridIntrastatCodes.Columns["CODE"].Name = "columnCode";

            // Both description columns fill the spare width, but UpdateLanguage keeps only one
            // visible at a time.
            dataGridIntrastatCodes.Columns["NAME1"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridIntrastatCodes.Columns["NAME1"].Name = "columnLib_FR";
            dataGridIntrastatCodes.Columns["NAME2"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridIntrastatCodes.Columns["NAME2"].Name = "columnLib_NL";
            dataGridIntrastatCodes.CellFormatting += DataGridIntrastatCodes_CellFormatting;

            // Must follow the renames, because it looks columns up as columnLib_FR and
            // columnLib_NL.
            UpdateLanguage();
            dataGridIntrastatCodes.CellDoubleClick += DataGridIntrastatCodes_CellDoubleClick;
        }

        /// <summary>
        /// Checks the control itself, the panel, the grid, and one level of children under the grid
        /// and the panel; deeper descendants are not checked.
        /// </summary>
        public bool HaveFocusedControl() {
            if (this.Focused)
                return true;
            if (tableLayoutPanel.Focused)
                return true;
            if (dataGridIntrastatCodes.Focused)
                return true;

            foreach (Control control in dataGridIntrastatCodes.Controls) {
                if (control.Focused)
                    return true;
            }
            foreach (Control control in tableLayoutPanel.Controls) {
                if (control.Focused)
                    return true;
            }
            return false;
        }

        private void DataGridIntrastatCodes_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            (string Code, string Unit) retAttributes = GetSelectedValue();
            OnSelect?.Invoke(this, new ValueSelectedEventArgs() {
                Code = retAttributes.Code,
                Unit = retAttributes.Unit
            });
        }

        /// <summary>
        /// Returns (null, null) when there is no current row; the code is read under its renamed
        /// column and the unit from the hidden UNIT column.
        /// </summary>
        public (string intraCode, string unit) GetSelectedValue() {
            if (dataGridIntrastatCodes.CurrentRow == null)
                return (null, null);

            return (dataGridIntrastatCodes.CurrentRow?.Cells["columnCode"].Value.ToString(), dataGridIntrastatCodes.CurrentRow?.Cells["UNIT"].Value.ToString());
        }

        /// <summary>
        /// Codes shorter than 8 characters after trimming are shown bold and the rest regular. For
        /// example, a 4-character code is bold and an 8-character code is regular. Each font is made
        /// once and set again on every formatting.
        /// </summary>
        private void DataGridIntrastatCodes_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            //only 8 chars code may be selected
            if (e.RowIndex >= 0 && (dataGridIntrastatCodes.Columns[e.ColumnIndex].Name.Equals("columnCode"))) {
                // The cached fonts are derived from whatever font this cell's style has the first
                // time each case occurs.
                Font font = e.CellStyle.Font;

                if (e.Value.ToString().Trim().Length < 8) {
                    font = boldFont ??= new Font(font, FontStyle.Bold);
                } else {
                    font = regularFont ??= new Font(font, FontStyle.Regular);
                }

                dataGridIntrastatCodes.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = font;
            }
        }

        public string GetText(string key) {
            return Program.GetLanguageText(key, properties.cultureInfo);
        }

        public void UpdateLanguage() {
            Program.SetLanguageText(dataGridIntrastatCodes, properties.cultureInfo);

            // Only the exact culture name "nl" shows the Dutch description; any other culture
            // shows the French one.
            bool isFlemish = properties.CultureName.Equals("nl");

            dataGridIntrastatCodes.Columns["columnLib_FR"].Visible = !isFlemish;
            dataGridIntrastatCodes.Columns["columnLib_NL"].Visible = isFlemish;
        }

        internal void SearchValue(string value) {
            // Blank or whitespace input clears the filter. Otherwise the untrimmed value is used,
            // so leading or trailing spaces take part in the match.
            if (string.IsNullOrEmpty(value.Trim())) {
                properties.dtIntrastatCodes.DefaultView.RowFilter = string.Empty;
            } else {
                string searchField = "NAME" + (properties.CultureName.Equals("nl") ? "2" : "1");
                string escapedValue = EscapeLikeValue(value);
                // Codes match by prefix and the culture's description matches anywhere. For
                // example, abc becomes Code LIKE 'abc%' OR NAME1 LIKE '%abc%'.
                properties.dtIntrastatCodes.DefaultView.RowFilter = $"Code LIKE '{escapedValue}%' OR {searchField} LIKE '%{escapedValue}%'";
                // Moves the selection to the first match. With no match the current cell is left
                // as it was.
                if (properties.dtIntrastatCodes.DefaultView.Count > 0) {
                    dataGridIntrastatCodes.CurrentCell = dataGridIntrastatCodes.Rows[0].Cells[0];
                } 
            }
        }

        /// <summary>
        /// Makes input literal inside a single-quoted LIKE pattern of a DataView filter. Wildcards
        /// and brackets go in brackets and a quote is doubled, so 50% becomes 50[%] and d'or
        /// becomes d''or.
        /// </summary>
        private static string EscapeLikeValue(string value) {
            StringBuilder builder = new StringBuilder(value.Length);
            foreach (char ch in value) {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
                    builder.Append('[').Append(ch).Append(']');
                else if (ch == '\'')
                    builder.Append("''");
                else
                    builder.Append(ch);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Moves the current cell up one row and stays put on the first row; an empty grid is left
        /// unchanged.
        /// </summary>
        public void Up() {
            if (dataGridIntrastatCodes.Rows.Count > 0) {
                DataGridViewRow row = dataGridIntrastatCodes.CurrentRow;
                if (row.Index > 0) {
                    dataGridIntrastatCodes.CurrentCell = dataGridIntrastatCodes.Rows[row.Index - 1].Cells[0];
                }
            }
        }

        /// <summary>
        /// Moves the current cell down one row and stays put on the last row; an empty grid is left
        /// unchanged.
        /// </summary>
        public void Down() {
            if (dataGridIntrastatCodes.Rows.Count > 0) {
                DataGridViewRow row = dataGridIntrastatCodes.CurrentRow;
                if (row.Index < dataGridIntrastatCodes.Rows.Count - 1) {
                    dataGridIntrastatCodes.CurrentCell = dataGridIntrastatCodes.Rows[row.Index + 1].Cells[0];
                }
            }
        }
    }
}
