/*
 * Integration tests that press Start on the main window against the local test site. They check
 * what lands in the grid and in the session's counters. Each test builds a fresh session and
 * window through Ui, and Ui.Run returns only after the session stops processing, so the assertions
 * read a finished run.
 */
using Obsalin.Shared;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests
{
    public class RunTests
    {
        [Fact]
        public void Start_collects_every_listing_of_both_list_pages_into_the_grid()
        {
            var session = Ui.Session("run");
            var frm = Ui.Window(session);
            Ui.Run(frm);
            var leads = Ui.Find<ResultGrid>(frm, "Result").Datas;
            Assert.Equal(new[] { "Anne Kelly", "Brian Doyle", "Ciara Walsh", "Declan Moore" }, leads.Select(l => l.Name));
            // With default settings each phone keeps the form it has on its page, and a lead with
            // an empty phone is still kept.
            Assert.Equal(new[] { "02890123456", "+447700900123", "", "07700900456" }, leads.Select(l => l.Phone));
            Assert.Equal("12 Main Street, Belfast", leads[0].Address);
            Assert.Equal(Ui.Site + "/detail-4.html", leads[3].Url);
            // JmlInsert matches the four leads added across both list pages.
            Assert.Equal(4, session.JmlInsert);
            // After the run the button shows CT's Start text again and export becomes available.
            Assert.Equal("Start", Ui.Find<Button>(frm, "BtnProses").Text);
            Assert.True(Ui.Find<Button>(frm, "BtnExportToExcel").Visible);
            frm.Close();
        }

        [Fact]
        public void Phone_rules_and_the_limit_decide_what_is_kept()
        {
            var session = Ui.Session("rules");
            var frm = Ui.Window(session);
            var leads = Ui.Find<ResultGrid>(frm, "Result").Datas;

            // With this format and initial 28 only one lead is kept, and its number is rewritten:
            // the page's 02890123456 comes back as +442890123456. The other three are counted as
            // ignored.
            session.Cfg.PhoneFormat = "0xxxxxxxxxx|+44xxxxxxxxxx";
            session.Cfg.FilterPhoneInitial = "28";
            Ui.Run(frm);
            Assert.Equal("+442890123456", leads.Single().Phone);
            Assert.Equal(3, session.JmlIgnored);

            // Each run starts over, so the grid and JmlIgnored hold only this run's results.
            // Clearing the format and keeping only leads with a phone drops Ciara Walsh, whose
            // phone is empty.
            session.Cfg.PhoneFormat = "";
            session.Cfg.IsSaveOnlyHasPhone = true;
            Ui.Run(frm);
            Assert.Equal(new[] { "Anne Kelly", "Brian Doyle", "Declan Moore" }, leads.Select(l => l.Name));
            Assert.Equal(1, session.JmlIgnored);

            // A limit of 2 stops collecting at two targets, so the run never leaves page 1.
            Ui.Find<TextBox>(frm, "LimitResults").Text = "2";
            Ui.Run(frm);
            Assert.Equal(2, session.Targets.Count);
            Assert.Equal(1, session.Page);
            frm.Close();
        }

        [Fact]
        public void Blocked_urls_are_not_loaded_and_count_as_ignored()
        {
            var session = Ui.Session("blocked");
            // Two patterns, one for each of two detail pages. Blocked pages are not loaded and
            // each counts as ignored, which leaves leads 1 and 4.
            session.Cfg.FilterUrls = "*/detail-2.html\uA7D8*detail-3*";
            var frm = Ui.Window(session);
            Ui.Run(frm);
            Assert.Equal(new[] { "Anne Kelly", "Declan Moore" }, Ui.Find<ResultGrid>(frm, "Result").Datas.Select(l => l.Name));
            Assert.Equal(2, session.JmlIgnored);
            frm.Close();
        }
    }
}
