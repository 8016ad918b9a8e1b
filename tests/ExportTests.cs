/*
 * Round-trips the grid's leads through the export. Leads are added straight to the grid's Datas
 * and written to a temporary file. The file is then read back as comma-separated text with quoted
 * fields and compared field by field.
 */
using Entity.Model;
using Microsoft.VisualBasic.FileIO;
using Obsalin.Shared;
using System.IO;
using Xunit;

namespace Program.Tests
{
    public class ExportTests
    {
        [Fact]
        public void Leads_with_commas_and_quotes_come_back_field_for_field()
        {
            var frm = Ui.Window(Ui.Session("export"));
            var leads = Ui.Find<ResultGrid>(frm, "Result").Datas;
            // These values carry a quote, a comma and a line break, so every field must be quoted
            // and escaped for each record to read back whole.
            leads.Add(new Lead { Name = "Anne \"Nan\" Kelly", Phone = "+442890123456", Address = "12 Main Street, Belfast", Url = "http://127.0.0.1/detail-1.html" });
            leads.Add(new Lead { Name = "Brian Doyle", Phone = "", Address = "Flat 2\nQuay Road", Url = "http://127.0.0.1/detail-2.html" });
            string path = Path.GetTempFileName();
            frm.ExportToExcel(path);
            frm.Close();

            using (var parser = new TextFieldParser(path) { Delimiters = new[] { "," }, HasFieldsEnclosedInQuotes = true })
            {
                // The header record comes first, then one record per lead in grid order, then
                // nothing more.
                Assert.Equal(new[] { "Name", "Phone", "Address", "Url" }, parser.ReadFields());
                foreach (var lead in leads)
                    Assert.Equal(new[] { lead.Name, lead.Phone, lead.Address, lead.Url }, parser.ReadFields());
                Assert.True(parser.EndOfData);
            }
        }
    }
}
