/*
 * Prints a summary of an Intrastat XML file as a columns report. The constructor turns each "Item"
 * element into a row of an initially empty DataTable, with one string column per child element's
 * "prop" attribute. Those columns are defined from the first Item only, so later items may only
 * use props that the first one has. Header spreads the columns evenly over the page width and
 * prints three blocks from cloned Administration, Report and Data elements, using
 * AddElementNodeToHeader for each.
 */
using System;
using System.Collections.Generic;

using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using System.Xml;

using Obdalin.Intrastat.Classes;
using Obdalin.Intrastat.Report;
using Obdalin.Intrastat.Enumerators;

namespace Intrastat.Report
{
    class IntrastatXmlReport : WbColumnsReport
    {
        IntrastatXml intrastatXml;
        XmlDocument xml { get { return intrastatXml.xml; } }

        public IntrastatXmlReport(IntrastatXml intrastatxml)
            : base("reportSummary", new DataTable(), intrastatxml.properties.cultureInfo)
        {
            // Leaves room above the table for the three header blocks drawn in Header.
            this.headerHeight = 150;

            this.intrastatXml = intrastatxml;
            reportName = GetText("reportSummary") + " : " + intrastatXml.file;

            XmlNodeList xnList;
            xnList = xml.GetElementsByTagName("Item");
            List<WbReportColumnStructure> columnstructures = new List<WbReportColumnStructure>();
            for (int x=0; x<xnList.Count; x++)
            {
                var item = data.NewRow();
                foreach (XmlElement xe in xnList[x].ChildNodes)
                {
                    string prop = xe.GetAttribute("prop");
                    // Columns are created only while reading the first Item. If a later Item has a
                    // prop the first one lacks, the item[prop] assignment throws.
                    if (x == 0)
                    {
                        #region create columns
                        data.Columns.Add(new DataColumn(prop) { ColumnName = prop, DataType = typeof(string) });
                        columnstructures.Add(new WbReportColumnStructure()
                        {
                            dataColumn = data.Columns[prop],
                            textHeaderKey = prop,
                            width = 100,
                            textAlignment = WbReportColumnStructure.TextAlignment.Right
                        });
                        #endregion
                    }

                    // Every value is stored as text, including numbers.
                    item[prop] = xe.InnerText;
                }

                data.Rows.Add(item);
            }

            this.columnStructures = columnstructures.ToArray();
        }



        #region override actions
        protected override void Header(PrintPageEventArgs e)
        {
            #region resize the columns
            foreach (var cs in columnStructures)
            {
                // Each column gets an equal integer share of the printable width. For example, a
                // width of 700 with 7 columns gives 100 each.
                cs.width = e.MarginBounds.Width / columnStructures.Length;
            }
            #endregion


            //report name
            #region headers
            AddText(reportName, 0, 0, AlignYStructure.HeaderTop, AlignXStructure.Center, columnHeaderFont);


            int rowHeigth = 14;



            var nodes = xml.GetElementsByTagName("Administration");
            // Each block works on a clone, so removing children does not change the loaded
            // document. Each lookup needs at least one matching element.
            var administrationNode = nodes[0].Clone();
            int posY = 20;
            int posX = 20;
            AddElementNodeToHeader(administrationNode, ref posX, ref posY, rowHeigth);


            posX = 300;
            posY = 20;
            nodes = xml.GetElementsByTagName("Report");
            var reportNode = nodes[0].Clone();
            // Drops the first child of the Report clone, so that child is left out of the printed
            // block.
            reportNode.RemoveChild(reportNode.FirstChild);
            AddElementNodeToHeader(reportNode, ref posX, ref posY, rowHeigth);


            posX = 500;
            posY = 20;
            nodes = xml.GetElementsByTagName("Data");
            var dataNode = nodes[0].Clone();
            while (dataNode.ChildNodes.Count > 0) dataNode.RemoveChild(dataNode.FirstChild);
            AddElementNodeToHeader(dataNode, ref posX, ref posY, rowHeigth);


            #endregion

            base.Header(e);
        }

        /// <summary>
        /// Prints the element name, then each attribute on its own row, then each child and its
        /// attributes on the rows after, moving posY down one rowHeight per line. The first
        /// attribute also shifts posX by 10 for the caller. For example, starting at (20,20) with
        /// two attributes and one child having one attribute: the name goes at (20,20), the
        /// attributes at (30,34) and (30,48), the child at (40,62) and its attribute at (50,76).
        /// </summary>
        protected void AddElementNodeToHeader(XmlNode e, ref int posX, ref int posY, int rowHeight)
        {
            AddText(e.Name.ToUpper(), posX, posY, AlignYStructure.HeaderTop, AlignXStructure.Left);

            for (int at = 0; at < e.Attributes.Count; at++)
            {
                if (at == 0) posX = posX + 10;

                var att = e.Attributes[at];
                posY = posY + rowHeight;
                AddText(att.Name + " : " + att.InnerText, posX, posY, AlignYStructure.HeaderTop, AlignXStructure.Left);

            }

            for (int ch = 0; ch < e.ChildNodes.Count; ch++)
            {
                var child = e.ChildNodes[ch];
                posY = posY + rowHeight;
                AddText(child.Name + " : " + child.InnerText, posX + 10, posY, AlignYStructure.HeaderTop, AlignXStructure.Left);

                for (int at = 0; at < child.Attributes.Count; at++)
                {
                    var att = child.Attributes[at];
                    posY = posY + rowHeight;
                    AddText(att.Name + " : " + att.InnerText, posX + 20, posY, AlignYStructure.HeaderTop, AlignXStructure.Left);
                }
            }
        }
        #endregion
    }
}
