/*
 * Prints a checklist of the declaration rows straight from the IntrastatData table, one report
 * column per chosen data column. The columns are built in print order in the constructor. A fixed
 * set always appears, and ORIGIN, regio and dlvterm are added depending on the legislation and
 * regime in SharedProperties. Net mass, supplementary units and value are summed. Header writes
 * the company name and address, the title with the period end, and the print time, then hands over
 * to the base header.
 */
using System;
using System.Collections.Generic;

using System.Drawing.Printing;
using System.Windows.Forms;

using Obdalin.Intrastat.Classes;
using Obdalin.Intrastat.Report;
using Obdalin.Intrastat.Enumerators;

namespace Intrastat.Report
{
    class IsCheckReport2019 : WbColumnsReport
    {
        SharedProperties properties;

        public IsCheckReport2019(IntrastatData intrastatData) :
            base("reportChecklistIntrastat", intrastatData.dataTable, intrastatData.properties.cultureInfo)
        {
            properties = intrastatData.properties;
            reportName = GetText("reportChecklistIntrastat");

            #region columns structure
            // The order in which columns are added here is the left-to-right order on the page.
            List<WbReportColumnStructure> cs = new List<WbReportColumnStructure>();

            // Columns are fetched by name from the table's column collection, which falls back to
            // a case-insensitive match, so "NUMBER" also finds a column named "number".
            cs.Add(new WbReportColumnStructure()
            {
                dataColumn = data.Columns["NUMBER"],
                textHeaderKey = "reportDocumentNr",
                width = 80
            });


            cs.Add(new WbReportColumnStructure()
            {
                dataColumn = data.Columns["CUSTID"],
                textHeaderKey = "reportThirdPartyCode",
                width = 80
            });

            cs.Add(new WbReportColumnStructure()
            {
                dataColumn = data.Columns["TRANSACT"],
                textHeaderKey = "reportNature",
                width = 50
            });


            cs.Add(new WbReportColumnStructure()
            {
                dataColumn = data.Columns["COUNTRY"],
                textHeaderKey = "reportCountry",
                width = 50
            });

            cs.Add(new WbReportColumnStructure()
            {
                dataColumn = data.Columns["expedit"],
                textHeaderKey = "reportTransp",
                width = 50
            });

            cs.Add(new WbReportColumnStructure()
            {
                dataColumn = data.Columns["VatNumber"],
                textHeaderKey = "reportVATCounterpart",
                width = 100
            });


            cs.Add(new WbReportColumnStructure()
            {
                dataColumn = data.Columns["lib"],
                textHeaderKey = "reportDescription",
                width = 200
            });

            // The origin column is shown for Luxembourg legislation or when regime equals 2.
            if (properties.IsLegislationLux() || properties.regime == 2)
            {
                cs.Add(new WbReportColumnStructure()
                {
                    dataColumn = data.Columns["ORIGIN"],
                    textHeaderKey = "reportOrigin",
                    width = 50
                });
            }

            cs.Add(new WbReportColumnStructure()
            {
                dataColumn = data.Columns["statid"],
                textHeaderKey = "reportGoodsCode",
                width = 100
            });

            // The three columns with sumData set are the numeric totals; they are right-aligned
            // along with the optional columns at the end.
            cs.Add(new WbReportColumnStructure()
            {
                dataColumn = data.Columns["Weight"],
                textHeaderKey = "reportNetMass",
                width = 100,
                sumData = true,
                textAlignment = WbReportColumnStructure.TextAlignment.Right
            });

            cs.Add(new WbReportColumnStructure()
            {
                dataColumn = data.Columns["qty"],
                textHeaderKey = "reportSupplUnits",
                width = 100,
                sumData = true,
                textAlignment = WbReportColumnStructure.TextAlignment.Right
            });

            cs.Add(new WbReportColumnStructure()
            {
                dataColumn = data.Columns["amount"],
                textHeaderKey = "reportValue",
                width = 100,
                sumData = true,
                textAlignment = WbReportColumnStructure.TextAlignment.Right
            });

            // This test is case-sensitive and matches only "BE", whereas CheckData compares the
            // legislation ignoring case.
            if (properties.Legislation.Equals("BE"))
            {
                cs.Add(new WbReportColumnStructure()
                {
                    dataColumn = data.Columns["regio"],
                    textHeaderKey = "reportRegion",
                    width = 50,
                    textAlignment = WbReportColumnStructure.TextAlignment.Right
                });
            }


            // Delivery terms appear only under the complete regime, the same condition CheckData
            // uses to validate them.
            if (properties.IsCompleteRegime())
            {
                cs.Add(new WbReportColumnStructure()
                {
                    dataColumn = data.Columns["dlvterm"],
                    textHeaderKey = "reportDelivery",
                    width = 50,
                    textAlignment = WbReportColumnStructure.TextAlignment.Right
                });
            }

            this.columnStructures = cs.ToArray();
            #endregion
        }

        /// <summary>
        /// Name, address and title are placed at offsets 0, 20 and 40 from the top of the header.
        /// The timestamp also uses offset 0, right-aligned, so it shares the first line with the
        /// company name.
        /// </summary>
        protected override void Header(PrintPageEventArgs e)
        {
            var pageWidth = e.MarginBounds.Width;
            var headerY = AlignYStructure.HeaderTop;


            AddText(properties.name,
                0, 0,
                headerY, AlignXStructure.Left);

            AddText(properties.address,
                0, 20,
                headerY, AlignXStructure.Left);

            AddText(reportName + " - " + properties.CivilPeriodTo,
                0, 40,
                headerY, AlignXStructure.Center);

            // The "/" in this custom format is replaced by the current culture's date separator,
            // and the current culture is used here rather than properties.cultureInfo.
            AddText(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"),
                0, 0,
                headerY, AlignXStructure.Right);


            base.Header(e);
        }

    }
}
