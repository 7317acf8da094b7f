/*
 * Validates an Intrastat declaration held in a DataTable against the lookup tables and settings
 * carried by SharedProperties. CheckData walks every row and appends one localized line per
 * blocking fault to sbErrors, then sets isChecked; haveFault and GetFaultsMessage read that same
 * buffer, and CriticalErrorForm runs CheckData only when isChecked is still false. The buffer is
 * never cleared, so messages from earlier calls remain. WarningCheckData is separate and returns
 * non-blocking warnings, each at most once. Before reading a row it overwrites that row's DBNull
 * numeric cells with 0. IsBlankAskAuthorize covers the empty-table case by asking the user.
 */
using System;

using System.Text;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Obdalin.Intrastat.Classes;
using Obdalin.Intrastat.Enumerators;

namespace Intrastat.Classes
{
    class CheckIntrastatData
    {
        IntrastatData data;
        internal SharedProperties properties { get; private set; }
        internal bool isChecked { get; private set; }



        /// <summary>
        /// True as soon as any line is in the buffer, including the company-level VAT number
        /// message that is tied to no row.
        /// </summary>
        internal bool haveFault { get { return sbErrors.Length > 0; } }
        StringBuilder sbErrors;
        /// <summary>
        /// Set only by IsBlankAskAuthorize; true only after the user accepted an empty declaration.
        /// </summary>
        internal bool authorizeBlank { get; private set; } = false;

        #region constructor
        internal CheckIntrastatData(IntrastatData data)
        {
            sbErrors = new StringBuilder();
            this.data = data;
            this.properties = data.properties;
        }
        #endregion

        public string GetFaultsMessage()
        {
            return sbErrors.ToString();
        }

        private string GetText(string key)
        {
            return Obdalin.Intrastat.Program.rm.GetString(key, properties.cultureInfo);
        }


        private void AddErrorMessage(DataRow row, string message)
        {
            var declineLineMessage = Obdalin.Intrastat.Program.rm.GetString("msgRow", properties.cultureInfo);
            sbErrors.AppendLine(declineLineMessage + " " + row["columnLine"].ToString() + " " +
                                                        row["jnl"].ToString() + " " +
                                                        row["number"].ToString() + " " + message);
        }


        /// <summary>
        /// Returns true when the table has rows, without asking, or when it is empty and the user
        /// answers Yes. It returns false only for an empty table refused by the user.
        /// </summary>
        internal bool IsBlankAskAuthorize(Form parentForm)
        {
            // Reset first so a Yes given on an earlier call does not carry over.
            authorizeBlank = false;

            if (data.dataTable.Rows.Count == 0)
            {
                if (MessageBox.Show(GetText("msgConfirmYouHaveABlankDeclaration"), "", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                    return false;
                else
                {
                    authorizeBlank = true;
                    return true;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Collects every fault rather than stopping at the first one. It returns false whenever
        /// the buffer is non-empty, which includes lines left there by earlier calls.
        /// </summary>
        internal bool CheckData()
        {
            #region check There is no problems in Companies informations
            // Company-level check, done once before the row loop.
            if (string.IsNullOrEmpty(properties.vatNr))
            {
                sbErrors.AppendLine(GetText("msgEmptyEntrepriseNumber"));
            }
            #endregion

            #region check each Row of my datable
            foreach (DataRow row in data.dataTable.Rows)
            {
                string statid = row["statid"].ToString();

                #region check statid is good
                // Rows.Find looks statid up by the primary key of the goods-code table. The unit
                // and weight checks below depend on the row it finds.
                var icRow = properties.dtIntrastatCodes.Rows.Find(statid);
                if (string.IsNullOrEmpty(statid) || icRow == null)
                {
                    AddErrorMessage(row, string.Format(GetText("msgGoodsCodeIsInvalid"), statid));
                }
                else
                {
                    // Writes the unit from the code table into the declaration row itself, so the
                    // quantity test on the next lines uses the looked-up unit.
                    row["unit"] = icRow["unit"];
                    bool isMandatoryKg = !icRow.Field<bool>("KGOPTIONAL");

                    #region "check quantity in regard of the unit of the code ?"
                    // A unit of "-" means no supplementary quantity is needed. A zero qty is
                    // rejected only when the unit is anything else.
                    if (row.Field<decimal>("qty") == decimal.Zero && !row.Field<string>("unit").Equals("-"))
                    {
                        AddErrorMessage(row, string.Format(GetText("msgTheNumberXMustBeSpecified"), row["unit"].ToString()));
                    }
                    #endregion
                    #region "check weight in regard of the option of the code ?"
                    // Weight is required when KGOPTIONAL is false, except for goods code 99600000,
                    // which never needs a weight here.
                    if (!(statid.Equals("99600000")) & isMandatoryKg && row.Field<decimal>("weight") == decimal.Zero)
                    {
                        AddErrorMessage(row, GetText("msgTheWeightMustBeSpecified"));
                    }
                    #endregion
                }

                #endregion

                #region check mandatory values
                // Runs for every row, even when the goods code was rejected above, so a single row
                // can produce several lines.
                if (row.Field<decimal>("amount") == decimal.Zero)
                {
                    AddErrorMessage(row, GetText("msgTheStatisticalValueMustBeSpecified"));
                }
                #endregion

                #region check COUNTRY
                // The blank test trims the value, but the lookup uses the untrimmed value.
                if (string.IsNullOrEmpty(row["country"].ToString().Trim()) || properties.dtCountry.Rows.Find(row["country"].ToString()) == null)
                {
                    AddErrorMessage(row, string.Format(GetText("msgCountryCodeXNotValid"), row["country"].ToString()));
                }
                #endregion

                if (properties.dtTransactionType.Rows.Find(row["transact"].ToString()) == null)
                {
                    AddErrorMessage(row, string.Format(GetText("msgTransactionXIsInvalid"), row["transact"].ToString()));
                }

                // Transport mode and delivery terms are validated only under the complete regime.
                if (properties.IsCompleteRegime())
                {
                    if (properties.dtFret.Rows.Find(row["expedit"].ToString()) == null)
                    {
                        AddErrorMessage(row, string.Format(GetText("msgTransportXIsInvalid"), row["expedit"].ToString()));
                    }

                    if (properties.dtDeliveryTerm.Rows.Find(row["dlvterm"].ToString()) == null)
                    {
                        AddErrorMessage(row, string.Format(GetText("msgTermsOfDeliveryXNotValid"), row["dlvterm"].ToString()));
                    }
                }

                // Region codes are checked only for Belgian legislation; the comparison ignores
                // case.
                if (properties.Legislation.Equals("BE", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (properties.dtRegion.Rows.Find(row["regio"].ToString()) == null)
                    {
                        AddErrorMessage(row, string.Format(GetText("msgRegionXNotValid"), row["regio"].ToString()));
                    }
                }
            }

            #endregion

            // Set whether or not faults were found, so callers do not re-run the check.
            isChecked = true;
            if (sbErrors.Length > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each flag starts true and any single offending row clears it. One warning is emitted per
        /// cleared flag, so many bad rows still give one line each. The result is an empty string
        /// when nothing is wrong.
        /// </summary>
        internal string WarningCheckData()
        {
            bool goodTr6 = true;
            bool qtyAmountNotNegative = true;
            bool kgFilled = true;
            bool intraNat = true;
            bool originFilled = true;
            bool originNotEU = true;
            bool vatFilled = true;

            // The origin-related checks below run only when the table has this column.
            var have_origin_10dec = this.data.dataTable.Columns.Contains("Origin");
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in data.dataTable.Rows)
            {
                // Needed before the direct (decimal) casts below, which would throw on DBNull.
                CheckNullNumericValues(row);

                // A transaction of type "6" is accepted only with goods code 99450000.
                if (row["transact"].ToString() == "6" && row["statid"].ToString() != "99450000")
                {
                    goodTr6 = false;
                }

                if ((decimal)row["qty"] < 0
                              || (decimal)row["amount"] < 0)
                {
                    qtyAmountNotNegative = false;
                }

                // Weight must be strictly positive here for codes that carry a weight, whereas
                // CheckData rejects only an exact zero.
                if (properties.IsCodeWithWeight(row["statid"].ToString())
                   && (decimal)row["weight"] <= 0)
                {
                    kgFilled = false;
                }
                if (have_origin_10dec)
                {
                    // For Luxembourg arrivals, every row needs an origin.
                    if (properties.IsLegislationLux() && properties.regimeSelected == ComboItemEnum.RegimeEnum.ARRIVAL)
                    {
                        if (string.IsNullOrEmpty(row["origin"].ToString()))
                        {
                            intraNat = false;
                        }
                    }

                    // These three checks apply only when properties.IsOlderThan2019() is true.
                    if (properties.IsOlderThan2019())
                    {
                        if (string.IsNullOrEmpty(row["origin"].ToString())) originFilled = false;
                        if (row["origin"].ToString().Equals("EU", StringComparison.InvariantCultureIgnoreCase)) originNotEU = false;

                        if (string.IsNullOrEmpty(row["vatnumber"].ToString())) vatFilled = false;
                    }
                }


            }

            if (!goodTr6)
            {
                sb.AppendLine(GetText("msgTransac6NotValid"));
            }
            if (!qtyAmountNotNegative)
            {
                sb.AppendLine(GetText("msgQtyAmountNotValid"));
            }
            if (!kgFilled)
            {
                sb.AppendLine(GetText("msgWeightNotValid"));
            }
            // Both origin conditions share one message. The extra hint with code "QU" is added
            // only when an origin was missing under the IsOlderThan2019 rule.
            if (!intraNat || !originFilled)
            {
                sb.AppendLine(GetText("msgOriginEmptyNotValid"));
                if (!originFilled)
                    sb.AppendLine(string.Format(GetText("msgDontKnowCode"), "QU"));
            }
            if (!originNotEU)
            {
                sb.AppendLine(GetText("msgOriginEUNotValid"));
            }

            if (!vatFilled)
            {
                sb.AppendLine(GetText("msgVatEmptyNotValid"));
                sb.AppendLine(string.Format(GetText("msgDontKnowCode"), VatCheck.K_UNKNOWN_COUNTERPARTY));
            }


            return sb.ToString();
        }

        /// <summary>
        /// Changes the row in place and always returns true.
        /// </summary>
        internal static bool CheckNullNumericValues(DataRow row)
        {
            // Only Int32, Decimal and Int64 columns are filled; columns of other numeric types
            // keep their DBNull.
            Type[] _numericTypes = new[] { typeof(Int32), typeof(Decimal), typeof(Int64) };
            foreach (DataColumn col in row.Table.Columns)
            {
                if ((_numericTypes.Contains(col.DataType)
                    && row[col.ColumnName] is DBNull))
                {
                    // The int 0 is stored through the DataRow indexer into the column's own type.
                    row[col.ColumnName] = 0;
                }

            }
            return true;
        }
    }
}
