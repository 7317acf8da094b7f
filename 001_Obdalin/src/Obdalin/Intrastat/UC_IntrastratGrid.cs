/*
 * Shows the Intrastat lines of an IntrastatData table in an editable grid and, from its buttons,
 * prints a check report or writes the declaration file. The constructor loads the data, binds the
 * grid columns described by the gridColumns array, and routes every grid, text box and code-list
 * event to the handlers here. Combo columns keep an Id in the table but show the full text while
 * editing and a shortened value otherwise. The goods column is edited through a floating text box
 * with a search list instead of the grid's own editor. The Continue button checks the data, asks
 * the user about warnings and the target folder, saves the table and generates the XML.
 */
using Obdalin.Intrastat.Classes;
using Intrastat.Classes;
using Obdalin.Intrastat.UserControls;
using Obdalin.Intrastat.Report;
using Intrastat.Report;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;

using System.Windows.Forms;
using System.Diagnostics;
using WbLinkInterfaceNet8.Interface;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Obdalin.Intrastat
{
	public class UC_IntrastratGrid : UserControl, IWBTranslate
	{
		/// <summary>
		/// Settings and lookup tables shared with the rest of the program: culture, legislation,
		/// regime, the code lists behind the combo columns, and the save folder.
		/// </summary>
		SharedProperties properties;
		internal IntrastatData intrastatData;
		UC_IntrastatCodeSelect ucIntrastatCodeSelect;
		TextBox tbGoods;
		Label labelCheckVat = null;
		/// <summary>
		/// One entry per grid column, in the same order as the designer adds the columns. Handlers
		/// index this array with a grid column index, so both lists must keep the same order and
		/// length (17 entries).
		/// </summary>
		ColumnIntrastat[] gridColumns;

		private TableLayoutPanel tableLayoutPanel;
		private DataGridView dataGridIntrastat;
		private Button bDeleteRow;
		private Button bInsertRow;
		private Button bPrint;
		private Button bParam;
		private Button bContinue;
		private Button bCancel;
		private Label labelFile;
		private DataGridViewTextBoxColumn columnLine;
		private DataGridViewTextBoxColumn columnJournal;
		private DataGridViewTextBoxColumn columnNumber;
		private DataGridViewTextBoxColumn columnThird;
		private DataGridViewTextBoxColumn columnVAT;
		private DataGridViewTextBoxColumn columnDescription;
		private DataGridViewComboBoxColumn columnCountry;
		private DataGridViewComboBoxColumn columnTransport;
		private DataGridViewComboBoxColumn columnType;
		private DataGridViewTextBoxColumn columnGoods;
		private DataGridViewComboBoxColumn columnRegion;
		private DataGridViewComboBoxColumn columnOrigin;
		private DataGridViewTextBoxColumn columnQty;
		private DataGridViewTextBoxColumn columnUnit;
		private DataGridViewTextBoxColumn columnTotalWeight;
		private DataGridViewTextBoxColumn columnAmount;
		private DataGridViewComboBoxColumn columnDelivery;
		private System.ComponentModel.IContainer components = null;

		internal UC_IntrastratGrid(SharedProperties props, IntrastatData data)
		{
			this.properties = props;
			this.intrastatData = data;

			// An empty table column name makes SetGridColumns bind the grid column to a table
			// column of the same name, so columnLine is read and written as "columnLine" by the
			// row renumbering. Entries that get a lookup table become combo columns bound to its
			// Id and Text columns.
			gridColumns =
				new ColumnIntrastat[]
				{
					new ColumnIntrastat("columnLine","",typeof(Int64)),
					new ColumnIntrastat("columnJournal","JNL",typeof(string)),
					new ColumnIntrastat("columnNumber","NUMBER",typeof(string)),
					new ColumnIntrastat("columnThird","CUSTID",typeof(string)),
					new ColumnIntrastat("columnVAT", "VATNUMBER", typeof(string), ()=>ValidVat()),
					new ColumnIntrastat("columnDescription","LIB",typeof(string)),
					new ColumnIntrastat("columnCountry","COUNTRY",typeof(string),
						properties.dtCountry,2),
					new ColumnIntrastat("columnTransport","EXPEDIT",typeof(string),
						properties.dtFret,1),
					new ColumnIntrastat("columnType","TRANSACT",typeof(string),
						properties.dtTransactionType,2),
					new ColumnIntrastat("columnGoods","STATID",typeof(string)),
					new ColumnIntrastat("columnRegion","REGIO",typeof(string),
						properties.dtRegion,1),
					new ColumnIntrastat("columnOrigin","ORIGIN",typeof(string),
						properties.dtCountryOrigin,2),
					new ColumnIntrastat("columnQty","QTY",typeof(decimal)),
					new ColumnIntrastat("columnUnit","UNIT",typeof(string)),
					new ColumnIntrastat("columnTotalWeight","WEIGHT",typeof(decimal)),
					new ColumnIntrastat("columnAmount","AMOUNT",typeof(decimal)),
					new ColumnIntrastat("columnDelivery","DLVTERM",typeof(string),
						properties.dtDeliveryTerm,3)
				};

			// The code list and the goods text box float over the grid and stay hidden until a
			// goods cell starts editing.
			ucIntrastatCodeSelect = new UC_IntrastatCodeSelect(properties);
			ucIntrastatCodeSelect.Hide();

			tbGoods = new TextBox();
			tbGoods.Visible = false;
			tbGoods.BorderStyle = BorderStyle.FixedSingle;
			tbGoods.BackColor = Color.LightYellow;

			// These overlays are added before InitializeComponent adds the layout panel, so they
			// sit in front of the grid in the z-order and show on top of it.
			this.Controls.Add(tbGoods);
			this.Controls.Add(ucIntrastatCodeSelect);

			labelCheckVat = new Label();
			labelCheckVat.Visible = false;
			labelCheckVat.Text = "Check TVA";
			labelCheckVat.BorderStyle = BorderStyle.FixedSingle;
			labelCheckVat.BackColor = Color.LightYellow;
			this.Controls.Add(labelCheckVat);
			InitializeComponent();

			this.dataGridIntrastat.AutoGenerateColumns = false;
			// Overrides the designer's EditOnEnter: a cell now only enters edit mode through the
			// BeginEdit call in DataGridIntrastat_CellEnter.
			this.dataGridIntrastat.EditMode = DataGridViewEditMode.EditProgrammatically;

			this.dataGridIntrastat.CellEnter += new DataGridViewCellEventHandler(DataGridIntrastat_CellEnter);
			this.dataGridIntrastat.CellEndEdit += new DataGridViewCellEventHandler(DataGridIntrastat_CellEndEdit);
			this.dataGridIntrastat.CellBeginEdit += new DataGridViewCellCancelEventHandler(DataGridIntrastat_CellBeginEdit);
			this.dataGridIntrastat.CellFormatting += new DataGridViewCellFormattingEventHandler(DataGridIntrastat_CellFormatting);
			this.dataGridIntrastat.CellLeave += new DataGridViewCellEventHandler(DataGridIntrastat_CellLeave);
			this.dataGridIntrastat.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(DataGridIntrastat_EditingControlShowing);
			this.dataGridIntrastat.RowLeave += new DataGridViewCellEventHandler(DataGridIntrastat_RowLeave);
			this.dataGridIntrastat.Scroll += new ScrollEventHandler(DataGridIntrastat_Scroll);
			// Capture DataError events to avoid messages and keep the current value
			this.dataGridIntrastat.DataError += DataGridIntrastat_DataError;


			this.SizeChanged += new EventHandler(UC_IntrastratGrid_SizeChanged);
			this.tbGoods.TextChanged += new EventHandler(TbGoods_TextChanged);
			this.tbGoods.KeyDown += new KeyEventHandler(TbGoods_KeyDown);
			this.tbGoods.LostFocus += new EventHandler(TbGoods_LostFocus);

			ucIntrastatCodeSelect.OnSelect += new UC_IntrastatCodeSelect.EventHandler(OnSelectIntraCode);

			// The table must be loaded before the columns are bound and before it is set as the
			// grid's data source.
			intrastatData.LoadIntrastat();

			SetGridColumns();
			this.dataGridIntrastat.DataSource = intrastatData.dataTable;

			// Runs last because it writes into labelFile, which only exists after
			// InitializeComponent.
			UpdateLanguage();
		}
		private void DataGridIntrastat_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// The exception is only written to the console. The event is still marked handled on
			// return, so the grid shows no dialog.
			Console.WriteLine(e.Exception.Message);
		}
		private void DataGridIntrastat_CellLeave(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				// When a combo cell is left while editing, its value is committed and it goes back
				// to showing the Id, with the full text kept in the tooltip.
				if (dataGridIntrastat.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
				{
					DataGridView dg = (DataGridView)sender;

					DataGridViewComboBoxCell cell = dg.CurrentCell as DataGridViewComboBoxCell;
					if (cell != null && cell.IsInEditMode )
					{
						dg.CommitEdit(DataGridViewDataErrorContexts.Commit);
						cell.DisplayStyleForCurrentCellOnly = true;
						cell.ToolTipText = cell.FormattedValue.ToString();
						cell.DisplayMember = "Id";
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			foreach (DataGridViewRow row in dataGridIntrastat.Rows)
			{
				// Runs once the control is loaded, when the grid has created its rows from the
				// bound table.
				SetStyleForQtyOrWeightOptinal(row);
			}
		}
		private void DataGridIntrastat_RowLeave(object sender, DataGridViewCellEventArgs e)
		{
			// The grid row index is used directly as the DataTable row index. That holds only
			// while the grid shows the table rows in table order. Deleting the current line raises
			// it while that row is Deleted, not yet detached; its values cannot be read then.
			DataRow row = intrastatData.dataTable.Rows[e.RowIndex];
			if (row.RowState != DataRowState.Detached && row.RowState != DataRowState.Deleted)
				CheckIntrastatData.CheckNullNumericValues(row);
		}
		public string GetText(string key)
		{
			// Looks up a localized resource string in the culture chosen in the shared properties.
			return Program.rm.GetString(key, properties.cultureInfo);
		}
		internal void SetGridColumns()
		{
			// For each described column, reuses the designer column of the same name and creates a
			// new one only if none exists. It then binds the column to its table column and sets
			// its type, format and combo source.
			foreach (ColumnIntrastat t in gridColumns)
			{
				string tableColName = string.IsNullOrEmpty(t.tableColName) ? t.colName : t.tableColName;
				DataGridViewColumn column = dataGridIntrastat.Columns[t.colName];
				if (column == null)
				{
					if (t.dtComboBox != null)
						column = new DataGridViewComboBoxColumn();
					else
						column = new DataGridViewTextBoxColumn();
					column.Name = t.colName;
					column.HeaderText = t.colName;
					dataGridIntrastat.Columns.Add(column);
				}

				column.DataPropertyName = tableColName;
				column.ValueType = t.dataType;

				switch (t.dataType)
				{
					case Type intType when intType == typeof(Int64):
						// Int64 columns such as the line number are shown as plain integers,
						// right-aligned.
						column.DefaultCellStyle.Format = "G";
						column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
						break;
					case Type decimalType when decimalType == typeof(decimal):
						column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
						// "N" shows decimals with group separators and the current culture's
						// number of decimal digits, e.g. 1234.5 as 1,234.50 in an English culture.
						column.DefaultCellStyle.Format = "N";
						break;
				}

				if (column is DataGridViewComboBoxColumn)
				{
					DataGridViewComboBoxColumn cb = (DataGridViewComboBoxColumn)column;

					cb.DataSource = t.dtComboBox;
					cb.ValueMember = "Id";
					cb.DisplayMember = "Text";
					// DisplayStyle Nothing hides the drop-down button, so a combo cell looks like
					// a text cell until it is edited.
					cb.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
					cb.DefaultCellStyle.BackColor = Color.White;

					SetColumnDropDownWidth(cb);
				}
			}

			// Line number and unit are filled by code only: the line by renumbering, the unit from
			// the selected goods code.
			dataGridIntrastat.Columns["columnLine"].ReadOnly = true;
			dataGridIntrastat.Columns["columnLine"].DefaultCellStyle.BackColor = Color.LightGray;
			dataGridIntrastat.Columns["columnLine"].DefaultCellStyle.ForeColor = Color.Blue;

			dataGridIntrastat.Columns["columnUnit"].ReadOnly = true;
			dataGridIntrastat.Columns["columnUnit"].DefaultCellStyle.BackColor = Color.LightGray;
			dataGridIntrastat.Columns["columnUnit"].DefaultCellStyle.ForeColor = Color.Blue;

			// Column visibility follows the shared settings: VAT only for IsOlderThan2019, region
			// only for BE legislation, transport and delivery only in the complete regime, origin
			// for Luxembourg regime 2 or IsOlderThan2019. MovePrevCell and MoveNextCell skip
			// hidden columns.
			dataGridIntrastat.Columns["columnVAT"].Visible = properties.IsOlderThan2019();
			dataGridIntrastat.Columns["columnRegion"].Visible = properties.Legislation.Equals("BE");
			dataGridIntrastat.Columns["columnTransport"].Visible = properties.IsCompleteRegime();
			dataGridIntrastat.Columns["columnDelivery"].Visible = properties.IsCompleteRegime();
			dataGridIntrastat.Columns["columnOrigin"].Visible = (properties.IsLegislationLux() && properties.regime == 2) || properties.IsOlderThan2019();
		}
		private void SetStyleForQtyOrWeightOptinal(DataGridViewRow row)
		{
			// Both cells start white. The goods code is then looked up by primary key in the code
			// table, and one cell is greyed to show which of the two values is not required for
			// that code. If the code is not found, both stay white.
			row.Cells["columnQty"].Style.BackColor = Color.White;
			row.Cells["columnTotalWeight"].Style.BackColor = Color.White;
			DataRow rowIntraCode = properties.dtIntrastatCodes.Rows.Find(row.Cells["columnGoods"].Value.ToString());
			if (rowIntraCode != null)
			{
				// KGOPTIONAL false means the weight is required, so the quantity cell is greyed.
				// Otherwise the weight cell is greyed.
				bool kgMandatory = !rowIntraCode.Field<Boolean>("KGOPTIONAL");
				if (kgMandatory)
				{
					row.Cells["columnQty"].Style.BackColor = Color.LightGray;
				}
				else
				{
					row.Cells["columnTotalWeight"].Style.BackColor = Color.LightGray;
				}
			}
		}
		private void DataGridIntrastat_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// The grid reuses one editing text box across cells, so the handler is removed before
			// it is added. This keeps exactly one subscription however many cells are edited.
			var tb = (e.Control as TextBox);
			if (tb != null)
			{
				tb.KeyPress -= TextBox_KeyPress;
				tb.KeyPress += TextBox_KeyPress;
			}
			// Mono opens the list on its binding position, not on the cell's value.
			if (e.Control is ComboBox combo) combo.SelectedValue = dataGridIntrastat.CurrentCell.Value;
		}
		private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (sender is DataGridViewTextBoxEditingControl)
			{
				DataGridViewTextBoxEditingControl editingControl = (DataGridViewTextBoxEditingControl)sender;

				// The column's declared type decides the allowed keys. Int64 cells take digits,
				// control keys and the first character of the culture's negative sign. Decimal
				// cells also take the first character of the decimal separator, so with a ","
				// separator a "." is blocked.
				Type ColType = gridColumns[editingControl.EditingControlDataGridView.CurrentCell.ColumnIndex].dataType;
				NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;

				if (ColType == typeof(Int64) && (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != numberFormat.NegativeSign[0]))
					e.Handled = true;
				else if (ColType == typeof(decimal)) {
					if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != numberFormat.NumberDecimalSeparator[0] && e.KeyChar != numberFormat.NegativeSign[0])
						e.Handled = true;
				}
			}
		}
		/// <summary>
		/// Guards against reentry: if BeginEdit raises CellEnter again, the nested call returns at
		/// once instead of calling BeginEdit again.
		/// </summary>
		private bool isEditing = false;
		private void DataGridIntrastat_CellEnter(object sender, DataGridViewCellEventArgs e)
		{
			if (isEditing) return;

			isEditing = true;
			try
			{
				dataGridIntrastat.BeginEdit(false);
			}
			finally
			{
				isEditing = false;
			}
		}
		internal bool ValidVat()
		{
			System.Drawing.Color colorValid = Color.PaleGreen;
			System.Drawing.Color colorInvalid = Color.PapayaWhip;
			System.Drawing.Color colorDefault = Color.White;
			bool valid = false;

			// Each early return counts the value as valid. The settings can switch the check off,
			// and an empty cleaned value or a counterparty that is unknown for Intrastat needs no
			// check.
			if (properties.disableCheckVat)
				return true;

			// If the cell is empty
			VatCheck vatCheck = properties.VatCheck;
			string vat = vatCheck.CleanVat(dataGridIntrastat.CurrentCell.Value.ToString());
			if (string.IsNullOrEmpty(vat))
			{
				dataGridIntrastat.CurrentCell.Style.BackColor = colorDefault;
				return true;
			}

			if (vatCheck.IsCounterPartyUnknownForIntrastat(vat))
			{
				dataGridIntrastat.CurrentCell.Style.BackColor = colorValid;
				return true;
			}

			// A null result means the number has no stored answer, so it goes to the slower
			// VatIsValid call. A "Check TVA" label is drawn over the cell while that runs.
			bool? isVatInDb = vatCheck.CheckVatInMemory(vat);

			if (isVatInDb.HasValue)
			{
				valid = isVatInDb.Value;
			}
			else
			{
				// Show check label
				int columnIndex = dataGridIntrastat.Columns["columnVAT"].Index;
				int rowIndex = dataGridIntrastat.CurrentCell.RowIndex;

				labelCheckVat.Width = dataGridIntrastat.Columns[columnIndex].Width;
				labelCheckVat.Height = dataGridIntrastat.CurrentRow.Height;

				var rect = dataGridIntrastat.GetCellDisplayRectangle(columnIndex, rowIndex, false);
				// The cell rectangle is relative to the grid, and the label belongs to this
				// control, so the grid's own offset is added.
				labelCheckVat.Top = this.dataGridIntrastat.Top + rect.Top;
				labelCheckVat.Left = this.dataGridIntrastat.Left + rect.Left;
				labelCheckVat.Visible = true;
				labelCheckVat.Refresh();

				// Check Vat
				Cursor = Cursors.WaitCursor;
				valid = vatCheck.VatIsValid(vat);
				Cursor = Cursors.Default;

				// Hide check label
				labelCheckVat.Visible = false;
				labelCheckVat.Refresh();
			}
			Color color = colorDefault;

			if (valid) color = colorValid;
			else
			{
				color = colorInvalid;
				// For an invalid number the user is asked whether to keep it. Yes makes the method
				// return true, so the edit is accepted although the cell is coloured as invalid.
				valid = CenterMessageBox.Show(
	this.ParentForm,
	GetText("msgVatInvalid"),
	"",
	MessageBoxButtons.YesNo,
	MessageBoxIcon.None,
	MessageBoxDefaultButton.Button1
) == DialogResult.Yes;
			}
			// Every row whose cleaned VAT equals this one gets the same colour, so repeated
			// numbers are marked without being checked again.
			foreach (DataGridViewRow row in dataGridIntrastat.Rows)
			{
				if (vatCheck.CleanVat(row.Cells["columnVAT"].Value.ToString()).Equals(vat))
					row.Cells["columnVAT"].Style.BackColor = color;
			}

			return valid;
		}
		private void OnSelectIntraCode(object sender, UC_IntrastatCodeSelect.ValueSelectedEventArgs e)
		{
			// The handler is detached while the text is set so the search list is not filtered
			// again by the value it just supplied.
			tbGoods.TextChanged -= new EventHandler(TbGoods_TextChanged);
			tbGoods.Text = e.Code;
			tbGoods.TextChanged += new EventHandler(TbGoods_TextChanged);
			tbGoods.Focus();

			// The code is taken as Enter in tbGoods takes it: TbGoods_KeyDown writes the code and
			// unit into the row. A sent Enter would not reach tbGoods under Mono, where the click
			// into the list has hidden it (its LostFocus runs before the list counts as focused).
			TbGoods_KeyDown(tbGoods, new KeyEventArgs(Keys.Enter));
		}

		private void TbGoods_LostFocus(object sender, EventArgs e)
		{
			// Focus that moved into the code list, for example by a click on it, must keep the
			// text box and list open. Only when focus went elsewhere are they closed and the row's
			// qty and weight shading refreshed.
			if (!ucIntrastatCodeSelect.HaveFocusedControl())
			{
				SetStyleForQtyOrWeightOptinal(dataGridIntrastat.Rows[dataGridIntrastat.CurrentCell.RowIndex]);
				tbGoods.Visible = false;
				HideUcIntrastatCodeSelect();
			}
		}
		private void TbGoods_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					tbGoods.Visible = false;
					ucIntrastatCodeSelect.Hide();
					break;
				case Keys.Tab:
				case Keys.Enter:
				case Keys.Left:
				case Keys.Right:
					// Text box has limited to cursor position
					if (e.KeyCode == Keys.Right)
					{
						// Left and Right only commit the code when the caret is already at the
						// edge of the text. Otherwise they move the caret as usual.
						if (tbGoods.SelectionStart < tbGoods.Text.Length) return;
					}
					else if (e.KeyCode == Keys.Left)
					{
						if (tbGoods.SelectionStart > 0) return;
					}

					var selected = ucIntrastatCodeSelect.GetSelectedValue();

					if (!string.IsNullOrEmpty(tbGoods.Text))
					{
						// A non-empty text is committed only when the list has a selected code of
						// at least 8 characters. Otherwise the text is selected again and the box
						// stays open for correction.
						if (selected.intraCode == null || selected.intraCode.Length < 8)
						{
							tbGoods.SelectAll();
							tbGoods.Focus();
							break;
						}
					}
					else
					{
						// An empty text clears both the goods code and its unit in the row.
						selected.intraCode = String.Empty;
						selected.unit = string.Empty;
					}

					dataGridIntrastat.Rows[dataGridIntrastat.CurrentCell.RowIndex].Cells["columnGoods"].Value = selected.intraCode;
					dataGridIntrastat.Rows[dataGridIntrastat.CurrentCell.RowIndex].Cells["columnUnit"].Value = selected.unit;

					// Left, Shift+Tab and Shift+Enter move backwards. Other commit keys move
					// forwards.
					if (e.KeyCode == Keys.Left || ((e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter) && e.Shift))
						MovePrevCell();
					else
						MoveNextCell();

					tbGoods.Visible = false;
					ucIntrastatCodeSelect.Hide();
					break;
				case Keys.Down:
					// Up and Down move the list selection and copy its code into the box without
					// starting a new search.
					ucIntrastatCodeSelect.Down();
					tbGoods.TextChanged -= TbGoods_TextChanged;
					tbGoods.Text = ucIntrastatCodeSelect.GetSelectedValue().intraCode;
					tbGoods.TextChanged += TbGoods_TextChanged;
					break;
				case Keys.Up:
					ucIntrastatCodeSelect.Up();
					tbGoods.TextChanged -= TbGoods_TextChanged;
					tbGoods.Text = ucIntrastatCodeSelect.GetSelectedValue().intraCode;
					tbGoods.TextChanged += TbGoods_TextChanged;
					break;
			}
		}
		private void TbGoods_TextChanged(object sender, EventArgs e)
		{
			// Every typed change filters the code list with the current text.
			ucIntrastatCodeSelect.SearchValue(this.tbGoods.Text);
		}
		private void UC_IntrastratGrid_SizeChanged(object sender, EventArgs e)
		{
			// The overlays are placed in control coordinates, so they are moved again when the
			// control is resized while the list is open.
			if (ucIntrastatCodeSelect.Visible)
				SetPointForColumnGoodsElements(dataGridIntrastat.CurrentCell.RowIndex);
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// TextBox element for display search list
			if (tbGoods.Focused)
			{
				// Tab and Enter are caught here because they are command keys and would not reach
				// the text box's KeyDown. A Shift combination still arrives as a key code with
				// Shift set, which TbGoods_KeyDown reads.
				switch (keyData)
				{
					case Keys.Tab:
					case Keys.Enter:
					case Keys.Tab | Keys.Shift:
					case Keys.Enter | Keys.Shift:
						// Forward event to KeyDown event
						TbGoods_KeyDown(this, new KeyEventArgs(keyData));
						return true;
					default:
						return base.ProcessCmdKey(ref msg, keyData);
				}
			}
			else if (dataGridIntrastat.Focused || dataGridIntrastat.EditingControl != null)
			{
				switch (keyData)
				{
					case Keys.Tab | Keys.Shift:
					case Keys.Enter | Keys.Shift:
						// The edit is committed first. The move happens only if the cell was not
						// editing, or if EndEdit succeeded and left edit mode. A rejected value
						// keeps the cursor on the cell. Returning true stops the grid's own Tab
						// and Enter handling.
						if (!dataGridIntrastat.IsCurrentCellInEditMode || (dataGridIntrastat.EndEdit(DataGridViewDataErrorContexts.Commit) && !dataGridIntrastat.IsCurrentCellInEditMode))
							MovePrevCell();
						break;
					case Keys.Tab:
					case Keys.Enter:
						if (!dataGridIntrastat.IsCurrentCellInEditMode || (dataGridIntrastat.EndEdit(DataGridViewDataErrorContexts.Commit) && !dataGridIntrastat.IsCurrentCellInEditMode))
							MoveNextCell();
						break;
					default:
						return base.ProcessCmdKey(ref msg, keyData);
				}
				return true;
			}
			else return base.ProcessCmdKey(ref msg, keyData);
		}

		private void MovePrevCell()
		{
			DataGridView dg = dataGridIntrastat;
			int colIndex = dg.CurrentCell.ColumnIndex;
			int rowIndex = dg.CurrentCell.RowIndex;

			// Steps back over hidden and read-only columns. At column 0 it moves up one row but
			// stays in column 0, which is read-only, so it keeps moving up until it passes row 0
			// and returns without moving.
			do
			{
				if (colIndex > 0) // let's keep it simple, going to the previous RowIndex at beginning of row doesn't work
				{
					colIndex--;
				}
				else
				{
					colIndex = 0; // Non editable columns are first
					rowIndex--;
				}
				if (rowIndex < 0) return;
			}
			while (!dg.Columns[colIndex].Visible || dg.Columns[colIndex].ReadOnly);

			if (dg.IsCurrentCellInEditMode && !dg.EndEdit()) return;
			dg.CurrentCell = dg[colIndex, rowIndex];
		}
		private void MoveNextCell()
		{
			DataGridView dg = dataGridIntrastat;
			int colIndex = dg.CurrentCell.ColumnIndex;
			int rowIndex = dg.CurrentCell.RowIndex;

			do
			{
				// Steps forward over hidden and read-only columns and wraps to the next row.
				// Example: from columnDelivery (index 16) it goes to index 0 of the next row,
				// which is read-only, then to columnJournal (index 1). Past the last row it
				// returns without moving.
				if (colIndex < dg.ColumnCount - 1)
				{
					colIndex++;
				}
				else
				{
					colIndex = 0; // Non editable columns are first
					rowIndex++;
				}
				if (rowIndex == dg.RowCount) return;
			}
			while (!dg.Columns[colIndex].Visible || dg.Columns[colIndex].ReadOnly);

			if (dg.IsCurrentCellInEditMode && !dg.EndEdit()) return;
			dg.CurrentCell = dg[colIndex, rowIndex];
		}
		private void DataGridIntrastat_Scroll(object sender, ScrollEventArgs e)
		{
			// The overlays are placed in fixed positions over a cell, so they are hidden on scroll
			// rather than left over the wrong row.
			tbGoods.Visible = false;
			ucIntrastatCodeSelect.Visible = false;
		}
		private void SetPointForColumnGoodsElements(int rowIndex)
		{
			int columnIndex = dataGridIntrastat.Columns["columnGoods"].Index;
			tbGoods.Width = dataGridIntrastat.Columns[columnIndex].Width;
			tbGoods.Height = dataGridIntrastat.Rows[rowIndex].Height;

			// The text box covers the goods cell. The list goes below the cell, or above the text
			// box when the cell's bottom is in the lower half of the control.
			int y = this.dataGridIntrastat.Top + dataGridIntrastat.GetCellDisplayRectangle(columnIndex, rowIndex, false).Top;
			tbGoods.Top = y;

			y = this.dataGridIntrastat.Top + dataGridIntrastat.GetCellDisplayRectangle(columnIndex, rowIndex, false).Bottom;
			// The list is half the control's height but at most 345 pixels. Example: with a height
			// of 560, h is 280, and a cell bottom at 400 (more than 280) puts the list 280 pixels
			// above the text box.
			int h = Math.Min(this.Height / 2, 345);
			if (y > this.Height / 2)
				ucIntrastatCodeSelect.Top = tbGoods.Top - h;
			else
				ucIntrastatCodeSelect.Top = y;

			// Height
			ucIntrastatCodeSelect.Height = h;


			int x = this.dataGridIntrastat.Left + dataGridIntrastat.GetCellDisplayRectangle(columnIndex, rowIndex, false).Left;
			tbGoods.Left = x;

			// Check element not out of form
			if (x + ucIntrastatCodeSelect.Width > this.Width)
				ucIntrastatCodeSelect.Left = this.Width - ucIntrastatCodeSelect.Width;
			else
				ucIntrastatCodeSelect.Left = x;
		}
		private void HideUcIntrastatCodeSelect()
		{
			// Closes the list only while both overlays are shown. The text box stays visible while
			// it still has focus.
			if (ucIntrastatCodeSelect.Visible && tbGoods.Visible)
			{
				ucIntrastatCodeSelect.Hide();
				if (!tbGoods.Focused) tbGoods.Visible = false;
			}
		}
		#region DataGrid events

		private void DataGridIntrastat_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			HideUcIntrastatCodeSelect();
			try
			{
				if (sender is DataGridView)
				{
					DataGridView dgv = (DataGridView)sender;

					// Combo cells show the full text while editing. The F4 key opens the drop-down
					// at once, and truncated formatting is paused for this column until the edit
					// ends.
					if (gridColumns[e.ColumnIndex].dtComboBox != null)
					{
						DataGridViewComboBoxCell cell = dgv.CurrentCell as DataGridViewComboBoxCell;
						cell.DisplayMember = "Text";
						SendKeys.Send("{F4}");
						gridColumns[e.ColumnIndex].activateFormating = false;
					}
					else if (gridColumns[e.ColumnIndex].colName.Equals("columnGoods"))
					{
						// Show intrastat code control for search
						tbGoods.Text = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Trim();
						tbGoods.SelectionStart = tbGoods.TextLength;
						tbGoods.SelectionLength = 0;
						tbGoods.Visible = true;
						ucIntrastatCodeSelect.Show();
						SetPointForColumnGoodsElements(e.RowIndex);
						tbGoods.Focus();
						// Cancel edit cell mode
						e.Cancel = true;
						return;
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		private void DataGridIntrastat_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{


			if (sender is DataGridView)
			{

				DataGridView dgv = (DataGridView)sender;

				// Columns with a validation action, here the VAT column through ValidVat, reopen
				// the editor when the action returns false. Columns without one count as valid.
				bool valid = (gridColumns[dataGridIntrastat.CurrentCell.ColumnIndex].validatingAction?.Invoke() ?? true);
				if (!valid)
				{
					dgv.BeginEdit(true);
				}
				else
					if (gridColumns[e.ColumnIndex].dtComboBox != null)
				{
					gridColumns[e.ColumnIndex].activateFormating = true;
					// Writing the value back makes the grid format the cell again, now truncated to
					// formatSize characters. Mono commits the picked item's text: its Id is written.
					object value = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
					// The Id of the list item whose Text equals the cell value is written back. If
					// no item matches, the value is kept as it is.
					DataRow item = gridColumns[e.ColumnIndex].dtComboBox.Rows.Cast<DataRow>().FirstOrDefault(r => Equals(r["Text"], value));
					dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = item?["Id"] ?? value;
				}
			}
		}
		//Only for ComboBox
		private void DataGridIntrastat_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (sender is DataGridView)
			{
				try
				{
					var dgv = (DataGridView)sender;
					if (dgv.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
					{
						DataGridViewComboBoxCell cell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCell;
						// Only runs while the column's formatting flag is on, which CellBeginEdit
						// turns off during a combo edit. The tooltip gets the full Text of the
						// item whose ID matches the cell value. Quotes are doubled for the
						// DataTable.Select filter.
						if (gridColumns[e.ColumnIndex].activateFormating)
						{
							if (cell != null) // Only if cell is combobox
							{
								cell.DisplayStyleForCurrentCellOnly = true;
								var drItems = gridColumns[e.ColumnIndex].dtComboBox.Select("ID = '" + cell.Value.ToString().Replace("'", "''") + "'");
								if (drItems.Count() > 0)
								{
									cell.ToolTipText = drItems.First()["Text"].ToString(); //text
								}
								else
								{
									cell.ToolTipText = string.Empty;
								}
							}
							else
							{
								dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = e.Value.ToString();
							}
							// Format to cell value
							string val = e.Value?.ToString() ?? string.Empty;
							if (string.IsNullOrEmpty(val))
							{
								e.FormattingApplied = false;
							}
							else
							{
								// A non-empty value is cut to the column's formatSize characters.
								// An empty value is left to the grid's default formatting.
								e.Value = e.Value.ToString().Substring(0, gridColumns[e.ColumnIndex].formatSize);
								e.FormattingApplied = true;
							}
						}
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message);
				}
			}
		}
		#endregion

		public void UpdateLanguage()
		{
			Program.SetLanguageText(this.tableLayoutPanel, properties.cultureInfo);
			ucIntrastatCodeSelect.UpdateLanguage();
			string labelText = string.Empty;

			// The header shows where the data comes from: a SQL table name when the database is a
			// SQL folder, otherwise the file path, each with its own localized label.
			string path = intrastatData.GetIntrastatPathFile(false);
			if (properties.database.isSqlFolder)
			{
				labelText = "labelTable";
				path = properties.database.GetSQLTableName(path);
			}
			else
				labelText = "labelFile";

			labelFile.Text = $"{GetText(labelText)} : {path}";
		}
		public void SetColumnDropDownWidth(DataGridViewComboBoxColumn c)
		{
			// Starts from the current width and only ever widens. Each item's text is measured in
			// the column's font, or the grid's font if the column has none, plus a scrollbar width
			// when the list has more items than MaxDropDownItems.
			int maxWidth = c.DropDownWidth;

			using Graphics g = c.DataGridView.CreateGraphics();
			Font font = (c.DefaultCellStyle.Font != null) ?
				c.DefaultCellStyle.Font : c.DataGridView.Font;

			int vertScrollBarWidth =
				(c.Items.Count > c.MaxDropDownItems)
				? SystemInformation.VerticalScrollBarWidth : 0;


			foreach (DataRowView o in c.Items)
			{
				int newWidth = (int)g.MeasureString(o.Row["text"].ToString(), font).Width
					+ vertScrollBarWidth;
				if (maxWidth < newWidth)
				{
					maxWidth = newWidth;
				}
			}
			c.DropDownWidth = maxWidth;
		}

		void bParam_Click(object sender, EventArgs e)
		{
			GetMainView(this)?.ViewParams();
		}
		internal MainForm GetMainView(Control uc)
		{
			// Walks up the parent chain and returns the first MainForm, or null if the control is
			// not hosted in one.
			if (uc.Parent is MainForm)
				return (MainForm)uc.Parent;
			else
				if (uc.Parent == null)
				return null;
			else
				return GetMainView(uc.Parent);
		}
		private void bCancel_Click(object sender, EventArgs e)
		{
			GetMainView(this).Close();
		}
		private void bInsertRow_Click(object sender, EventArgs e)
		{
			// A new row copies every value of the current row and is inserted at the current row's
			// index, so it appears above it. The current row then has Qty, Amount and Weight set
			// to 0. An empty table just gets a blank row.
			DataRow drNew = intrastatData.dataTable.NewRow();
			if (intrastatData.dataTable.Rows.Count > 0)
			{
				// The grid row's own table row: a sorted grid shows the rows in another order.
				DataRow drCurrent = ((DataRowView)dataGridIntrastat.CurrentRow.DataBoundItem).Row;
				foreach (DataColumn c in intrastatData.dataTable.Columns)
				{
					drNew[c] = drCurrent[c];
				}
				drCurrent["Qty"] = 0;
				drCurrent["Amount"] = 0;
				drCurrent["Weight"] = 0;
				intrastatData.dataTable.Rows.InsertAt(drNew, intrastatData.dataTable.Rows.IndexOf(drCurrent));
				int currentRowIndex = dataGridIntrastat.CurrentRow.Index;
				// The new row's grid index is found through its bound DataRow, because a sorted
				// grid can show rows in another order. The current row's cell styles (VAT colour,
				// qty and weight shading) are then copied to it.
				int newRowIndex = dataGridIntrastat.Rows.Cast<DataGridViewRow>().First(r => ((DataRowView)r.DataBoundItem).Row == drNew).Index;
				foreach (DataGridViewColumn c in dataGridIntrastat.Columns)
				{
					dataGridIntrastat.Rows[newRowIndex].Cells[c.Index].Style = dataGridIntrastat.Rows[currentRowIndex].Cells[c.Index].Style;
				}
			}
			else
				intrastatData.dataTable.Rows.Add(drNew);
			for (int i = 0; i < intrastatData.dataTable.Rows.Count; i++)
			{
				intrastatData.dataTable.Rows[i]["columnLine"] = i + 1;
			}
		}
		private void bDeleteRow_Click(object sender, EventArgs e)
		{
			if (intrastatData.dataTable.Rows.Count == 0)
				return;
			// The confirmation names the row by its journal and number. The bound DataRow is
			// removed rather than the table row at the grid index, so a sorted grid still deletes
			// the row shown, and lines are renumbered afterwards.
			string msg = string.Format(GetText("msgDeleteRow"),
				dataGridIntrastat.CurrentRow.Cells["columnJournal"].Value,
				dataGridIntrastat.CurrentRow.Cells["columnNumber"].Value);

			if (CenterMessageBox.Show(
	this.ParentForm,
	msg,
	GetText("msgDeleteRowTitle"),
	MessageBoxButtons.YesNo,
	MessageBoxIcon.Question,
	MessageBoxDefaultButton.Button1
) == DialogResult.No) return;

			intrastatData.dataTable.Rows.Remove(((DataRowView)dataGridIntrastat.CurrentRow.DataBoundItem).Row);
			for (int i = 0; i < intrastatData.dataTable.Rows.Count; i++)
			{
				intrastatData.dataTable.Rows[i]["columnLine"] = i + 1;
			}
		}
		private void bContinue_Click(object sender, EventArgs e)
		{
			// Check Data is valid for creating instrat file
			CheckIntrastatData check = new CheckIntrastatData(intrastatData);
			// The steps run in order and any refusal stops the whole export: blank-declaration
			// consent, then critical errors shown in their own form, then warnings, whose dialog
			// defaults to No.
			if (!check.IsBlankAskAuthorize(ParentForm))
				return;

			// User agree to write file, so control and report was saved
			if (!check.CheckData())
			{
				CriticalErrorForm f = new CriticalErrorForm(check);
				f.ShowDialog();
				return;
			}

			// Ask if user don't want to control imported file
			bool saveControl = true;
			string warningtxt = check.WarningCheckData();
			if (!string.IsNullOrEmpty(warningtxt))
			{

				string msg = $"{GetText("msgWarning")}\n{warningtxt}\n{GetText("msgYourFileMayBeRejected")}\n{GetText("msgDoYouWantToContinue")}";
				DialogResult result = CenterMessageBox.Show(
	this.ParentForm,
	msg,
	GetText("msgYourFileMayBeRejected"),
	MessageBoxButtons.YesNo,
	MessageBoxIcon.Warning,
	MessageBoxDefaultButton.Button2
);

				saveControl = (result == DialogResult.Yes); // User want to save
				if (result == DialogResult.No) // Don't save
				{
					return;
				}
			}

			// Directory where files will be saved
			string folderPath = string.Empty;
			// Without a remembered folder, the default is the INTRASTAT subfolder of the company
			// path.
			if (string.IsNullOrEmpty(properties.saveXmlDir))
				folderPath = Path.Combine(properties.CompagnyPath, "INTRASTAT");
			else
				folderPath = properties.saveXmlDir;

			// A blank declaration authorised by the user is written as nihil. Otherwise ask mode
			// lets the user choose between append and replace, and cancelling that dialog aborts.
			// Without ask mode the action is replace.
			IntrastatXml.ActionType action = IntrastatXml.ActionType.replace;

			if (check.authorizeBlank)
				action = IntrastatXml.ActionType.nihil;
			else if (properties.askMode)
			{
				AskAppendOrReplaceXml appendOrReplace = new AskAppendOrReplaceXml(properties);
				if (appendOrReplace.ShowDialog() == DialogResult.Cancel) return;
				action = appendOrReplace.action;
			}

			IntrastatXml create = new IntrastatXml(intrastatData, action);

			FolderBrowserDialog folderDialog = new FolderBrowserDialog();
			folderDialog.UseDescriptionForTitle = true;
			folderDialog.SelectedPath = folderPath;
			folderDialog.Description = string.Format(GetText("msgDirectoryFileX"), create.file);
			// The chosen folder becomes the current save folder at once. It is only written to the
			// config file if it differs, ignoring case, from the starting folder and the user
			// agrees.
			if (folderDialog.ShowDialog() == DialogResult.Cancel) return;

			// Save last selected folder in global settings
			properties.saveXmlDir = folderDialog.SelectedPath;
			// Ask to replace the global settings if is differtent from the last time
			if (!folderPath.Equals(properties.saveXmlDir, StringComparison.CurrentCultureIgnoreCase))
			{
				if (CenterMessageBox.Show(
	this.ParentForm,
	GetText("msgTheDestinationFolderIsDifferentFromTtheLastTime"),
	"",
	MessageBoxButtons.YesNo,
	MessageBoxIcon.None,
	MessageBoxDefaultButton.Button1
) == DialogResult.Yes) properties.SaveConfigIni();
			}

			// Write data in file
			if (saveControl)
				intrastatData.SaveDataToTable();

			//Create Xml report
			var (success, error) = create.Generate();
			if (success)
			{
				// Show report
				PrintForm w = new PrintForm(new IntrastatXmlReport(create), properties.cultureInfo);
				w.ShowDialog();

				// Show file directory
				DialogResult msgBoxResult = CenterMessageBox.Show(
	this.ParentForm,
	GetText("msgDoYouWantToOpenTheGeneratedFileFolder"),
	"",
	MessageBoxButtons.YesNo,
	MessageBoxIcon.None,
	MessageBoxDefaultButton.Button1
);
				if (msgBoxResult == DialogResult.Yes)
					Process.Start("explorer.exe", properties.saveXmlDir);
			}
			else
			{
				CenterMessageBox.Show(
	this.ParentForm,
	error.Message,
	"",
	MessageBoxButtons.OK,
	MessageBoxIcon.Error,
	MessageBoxDefaultButton.Button1
);
			}
		}
		public bool CountryValidation(string countryIsoCode)
		{
			// True when the country table has a row with this Id. Quotes are doubled for the
			// Select filter, and a null code searches for an empty Id.
			return properties.dtCountry.Select("Id = '" + countryIsoCode?.Replace("'", "''") + "'").Length != 0;
		}
		private void bPrint_Click(object sender, EventArgs e)
		{
			WbReport repCheckIntr;

			// The older report layout is used when the settings report IsOlderThan2019.
			if (properties.IsOlderThan2019())
				repCheckIntr = new IsCheckReport2019(intrastatData);
			else
				repCheckIntr = new IsCheckReport(intrastatData);

			PrintForm printForm = new PrintForm(repCheckIntr, properties.cultureInfo);
			printForm.ShowDialog();
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the designer's component container, then lets the base class dispose the
			// child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a 3-row table: the file label in a 30-pixel top row, the grid filling the
		/// middle, and six buttons in a 50-pixel bottom row. The column order given to AddRange is
		/// the order the gridColumns array relies on.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			this.tableLayoutPanel = new TableLayoutPanel();
			this.dataGridIntrastat = new DataGridView();
			this.bDeleteRow = new Button();
			this.bInsertRow = new Button();
			this.bPrint = new Button();
			this.bParam = new Button();
			this.bContinue = new Button();
			this.bCancel = new Button();
			this.labelFile = new Label();
			this.columnLine = new DataGridViewTextBoxColumn();
			this.columnJournal = new DataGridViewTextBoxColumn();
			this.columnNumber = new DataGridViewTextBoxColumn();
			this.columnThird = new DataGridViewTextBoxColumn();
			this.columnVAT = new DataGridViewTextBoxColumn();
			this.columnDescription = new DataGridViewTextBoxColumn();
			this.columnCountry = new DataGridViewComboBoxColumn();
			this.columnTransport = new DataGridViewComboBoxColumn();
			this.columnType = new DataGridViewComboBoxColumn();
			this.columnGoods = new DataGridViewTextBoxColumn();
			this.columnRegion = new DataGridViewComboBoxColumn();
			this.columnOrigin = new DataGridViewComboBoxColumn();
			this.columnQty = new DataGridViewTextBoxColumn();
			this.columnUnit = new DataGridViewTextBoxColumn();
			this.columnTotalWeight = new DataGridViewTextBoxColumn();
			this.columnAmount = new DataGridViewTextBoxColumn();
			this.columnDelivery = new DataGridViewComboBoxColumn();
			this.tableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.dataGridIntrastat).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.ColumnCount = 6;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.Controls.Add(this.dataGridIntrastat, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.bDeleteRow, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.bInsertRow, 1, 2);
			this.tableLayoutPanel.Controls.Add(this.bPrint, 2, 2);
			this.tableLayoutPanel.Controls.Add(this.bParam, 3, 2);
			this.tableLayoutPanel.Controls.Add(this.bContinue, 4, 2);
			this.tableLayoutPanel.Controls.Add(this.bCancel, 5, 2);
			this.tableLayoutPanel.Controls.Add(this.labelFile, 0, 0);
			this.tableLayoutPanel.Dock = DockStyle.Fill;
			this.tableLayoutPanel.Location = new Point(0, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 3;
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
			this.tableLayoutPanel.Size = new Size(800, 560);
			this.tableLayoutPanel.TabIndex = 0;
			// 
			// dataGridIntrastat
			// 
			this.dataGridIntrastat.AllowUserToAddRows = false;
			this.dataGridIntrastat.AllowUserToDeleteRows = false;
			this.dataGridIntrastat.AllowUserToResizeRows = false;
			this.dataGridIntrastat.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = SystemColors.Control;
			dataGridViewCellStyle1.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
			dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
			this.dataGridIntrastat.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridIntrastat.Columns.AddRange(new DataGridViewColumn[] {
				this.columnLine,
				this.columnJournal,
				this.columnNumber,
				this.columnThird,
				this.columnVAT,
				this.columnDescription,
				this.columnCountry,
				this.columnTransport,
				this.columnType,
				this.columnGoods,
				this.columnRegion,
				this.columnOrigin,
				this.columnQty,
				this.columnUnit,
				this.columnTotalWeight,
				this.columnAmount,
				this.columnDelivery});
			this.tableLayoutPanel.SetColumnSpan(this.dataGridIntrastat, 6);
			this.dataGridIntrastat.Dock = DockStyle.Fill;
			this.dataGridIntrastat.EditMode = DataGridViewEditMode.EditOnEnter;
			this.dataGridIntrastat.Location = new Point(10, 33);
			this.dataGridIntrastat.Margin = new Padding(10, 3, 10, 3);
			this.dataGridIntrastat.MultiSelect = false;
			this.dataGridIntrastat.Name = "dataGridIntrastat";
			this.dataGridIntrastat.RowHeadersVisible = false;
			this.dataGridIntrastat.SelectionMode = DataGridViewSelectionMode.CellSelect;
			this.dataGridIntrastat.Size = new Size(780, 474);
			this.dataGridIntrastat.TabIndex = 0;
			// 
			// bDeleteRow
			// 
			this.bDeleteRow.Dock = DockStyle.Right;
			this.bDeleteRow.Location = new Point(20, 520);
			this.bDeleteRow.Margin = new Padding(3, 10, 0, 10);
			this.bDeleteRow.Name = "bDeleteRow";
			this.bDeleteRow.Size = new Size(100, 30);
			this.bDeleteRow.TabIndex = 1;
			this.bDeleteRow.Text = "bDeleteRow";
			this.bDeleteRow.UseVisualStyleBackColor = true;
			this.bDeleteRow.Click += new EventHandler(this.bDeleteRow_Click);
			// 
			// bInsertRow
			// 
			this.bInsertRow.Location = new Point(120, 520);
			this.bInsertRow.Margin = new Padding(0, 10, 0, 10);
			this.bInsertRow.Name = "bInsertRow";
			this.bInsertRow.Size = new Size(100, 30);
			this.bInsertRow.TabIndex = 2;
			this.bInsertRow.Text = "bInsertRow";
			this.bInsertRow.UseVisualStyleBackColor = true;
			this.bInsertRow.Click += new EventHandler(this.bInsertRow_Click);
			// 
			// bPrint
			// 
			this.bPrint.Location = new Point(220, 520);
			this.bPrint.Margin = new Padding(0, 10, 0, 10);
			this.bPrint.Name = "bPrint";
			this.bPrint.Size = new Size(100, 30);
			this.bPrint.TabIndex = 3;
			this.bPrint.Text = "bPrint";
			this.bPrint.UseVisualStyleBackColor = true;
			this.bPrint.Click += new EventHandler(this.bPrint_Click);
			// 
			// bParam
			// 
			this.bParam.Anchor = AnchorStyles.None;
			this.bParam.Location = new Point(370, 520);
			this.bParam.Name = "bParam";
			this.bParam.Size = new Size(100, 30);
			this.bParam.TabIndex = 4;
			this.bParam.Text = "bParam";
			this.bParam.UseVisualStyleBackColor = true;
			this.bParam.Click += new EventHandler(this.bParam_Click);
			// 
			// bContinue
			// 
			this.bContinue.BackColor = SystemColors.MenuHighlight;
			this.bContinue.Location = new Point(523, 520);
			this.bContinue.Margin = new Padding(3, 10, 0, 10);
			this.bContinue.Name = "bContinue";
			this.bContinue.Size = new Size(97, 30);
			this.bContinue.TabIndex = 5;
			this.bContinue.Text = "bContinue";
			this.bContinue.UseVisualStyleBackColor = false;
			this.bContinue.Click += new EventHandler(this.bContinue_Click);
			// 
			// bCancel
			// 
			this.bCancel.Location = new Point(620, 520);
			this.bCancel.Margin = new Padding(0, 10, 3, 10);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new Size(100, 30);
			this.bCancel.TabIndex = 6;
			this.bCancel.Text = "bCancel";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new EventHandler(this.bCancel_Click);
			// 
			// labelFile
			// 
			this.labelFile.AutoSize = true;
			this.tableLayoutPanel.SetColumnSpan(this.labelFile, 5);
			this.labelFile.Dock = DockStyle.Fill;
			this.labelFile.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.labelFile.Location = new Point(5, 6);
			this.labelFile.Margin = new Padding(5, 6, 3, 5);
			this.labelFile.Name = "labelFile";
			this.labelFile.Size = new Size(612, 19);
			this.labelFile.TabIndex = 7;
			this.labelFile.Text = "label1";
			// 
			// columnLine
			// 
			this.columnLine.HeaderText = "columnLine";
			this.columnLine.MinimumWidth = 40;
			this.columnLine.Name = "columnLine";
			this.columnLine.Resizable = DataGridViewTriState.False;
			this.columnLine.Width = 40;
			// 
			// columnJournal
			// 
			this.columnJournal.HeaderText = "columnJournal";
			this.columnJournal.Name = "columnJournal";
			this.columnJournal.Width = 70;
			// 
			// columnNumber
			// 
			this.columnNumber.HeaderText = "columnNumber";
			this.columnNumber.Name = "columnNumber";
			this.columnNumber.Width = 70;
			// 
			// columnThird
			// 
			this.columnThird.HeaderText = "columnThird";
			this.columnThird.Name = "columnThird";
			this.columnThird.Width = 70;
			// 
			// columnVAT
			// 
			this.columnVAT.HeaderText = "columnVAT";
			this.columnVAT.Name = "columnVAT";
			this.columnVAT.Width = 110;
			// 
			// columnDescription
			// 
			this.columnDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.columnDescription.HeaderText = "columnDescription";
			this.columnDescription.MinimumWidth = 50;
			this.columnDescription.Name = "columnDescription";
			// 
			// columnCountry
			// 
			this.columnCountry.HeaderText = "columnCountry";
			this.columnCountry.Name = "columnCountry";
			this.columnCountry.Resizable = DataGridViewTriState.True;
			this.columnCountry.SortMode = DataGridViewColumnSortMode.Automatic;
			this.columnCountry.Width = 45;
			// 
			// columnTransport
			// 
			this.columnTransport.HeaderText = "columnTransport";
			this.columnTransport.Name = "columnTransport";
			this.columnTransport.Resizable = DataGridViewTriState.True;
			this.columnTransport.SortMode = DataGridViewColumnSortMode.Automatic;
			this.columnTransport.Width = 80;
			// 
			// columnType
			// 
			this.columnType.HeaderText = "columnType";
			this.columnType.Name = "columnType";
			this.columnType.Resizable = DataGridViewTriState.True;
			this.columnType.SortMode = DataGridViewColumnSortMode.Automatic;
			this.columnType.Width = 80;
			// 
			// columnGoods
			// 
			this.columnGoods.HeaderText = "columnGoods";
			this.columnGoods.Name = "columnGoods";
			this.columnGoods.Width = 80;
			// 
			// columnRegion
			// 
			this.columnRegion.HeaderText = "columnRegion";
			this.columnRegion.Name = "columnRegion";
			this.columnRegion.Resizable = DataGridViewTriState.True;
			this.columnRegion.SortMode = DataGridViewColumnSortMode.Automatic;
			this.columnRegion.Width = 55;
			// 
			// columnOrigin
			// 
			this.columnOrigin.HeaderText = "columnOrigin";
			this.columnOrigin.Name = "columnOrigin";
			this.columnOrigin.Width = 55;
			// 
			// columnQty
			// 
			this.columnQty.HeaderText = "columnQty";
			this.columnQty.Name = "columnQty";
			this.columnQty.Width = 50;
			// 
			// columnUnit
			// 
			this.columnUnit.HeaderText = "columnUnit";
			this.columnUnit.Name = "columnUnit";
			this.columnUnit.Width = 50;
			// 
			// columnTotalWeight
			// 
			this.columnTotalWeight.HeaderText = "columnTotalWeight";
			this.columnTotalWeight.Name = "columnTotalWeight";
			this.columnTotalWeight.Width = 80;
			// 
			// columnAmount
			// 
			this.columnAmount.HeaderText = "columnAmount";
			this.columnAmount.Name = "columnAmount";
			this.columnAmount.Width = 80;
			// 
			// columnDelivery
			// 
			this.columnDelivery.HeaderText = "columnDelivery";
			this.columnDelivery.Name = "columnDelivery";
			this.columnDelivery.Resizable = DataGridViewTriState.True;
			this.columnDelivery.SortMode = DataGridViewColumnSortMode.Automatic;
			this.columnDelivery.Width = 80;
			// 
			// UC_IntrastratGrid
			// 
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "UC_IntrastratGrid";
			this.Size = new Size(800, 560);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.dataGridIntrastat).EndInit();
			this.ResumeLayout(false);
		}
	}
}
