/*
 * Checks that a run stopped partway can be continued from a second window that uses a new session
 * with the same code. The new session restores the grid and the list of done targets. The
 * continued run must finish the remaining targets without repeating any of them.
 */
using Obsalin;
using Obsalin.Shared;
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests
{
    public class SessionTests
    {
        [Fact]
        public void A_stopped_run_continues_in_a_new_window_and_does_each_target_once()
        {
            var session = Ui.Session("continue");
            session.Cfg.IntervalDetailMin = 1;
            session.Cfg.IntervalDetailMax = 1;
            var frm = Ui.Window(session);
            var start = Ui.Find<Button>(frm, "BtnProses");
            start.PerformClick();
            Ui.Until(() => session.ListIds.Count == 1);
            // The second click stops the run. The 1.5-second wait is longer than the one-second
            // detail interval, so a run that had not stopped would have time to record a second
            // target.
            start.PerformClick();
            var waited = DateTime.Now.AddSeconds(1.5);
            Ui.Until(() => DateTime.Now > waited);
            Assert.False(session.IsProcessing);
            Assert.Single(session.ListIds);
            Assert.Equal("Start", start.Text);
            frm.Close();

            var restored = new AppSession("continue", "continue", new AppSettings());
            frm = Ui.Window(restored);
            Assert.Single(Ui.Find<ResultGrid>(frm, "Result").Datas);
            var next = Ui.Find<Button>(frm, "BtnContinue");
            Assert.True(next.Visible);
            next.PerformClick();
            Ui.Until(() => !restored.IsProcessing);
            // The continued run ends with all four targets, ListIds in target order and each URL
            // once in the grid.
            Assert.Equal(4, restored.Targets.Count);
            Assert.Equal(restored.Targets.Select(t => t.Url), restored.ListIds);
            Assert.Equal(4, Ui.Find<ResultGrid>(frm, "Result").Datas.Select(l => l.Url).Distinct().Count());
            Assert.Equal(4, restored.JmlInsert);
            frm.Close();
        }
    }
}
