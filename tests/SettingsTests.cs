/*
 * Tests for the options dialog opened from the main window. One checks that values saved with OK
 * come back on reopen. The other covers how saving handles an empty interval, a trailing comma, a
 * non-numeric value, the phone-initial preview and the reset button. A save writes a settings
 * file, named after the session code, in the program's folder.
 */
using Obsalin;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests
{
    public class SettingsTests
    {
        private static void Ok(Form dlg) => Ui.Find<Button>(dlg, "btnOK").PerformClick();

        /// <summary>
        /// Opens the dialog from the main window's "Other options", lets <paramref name="edit"/> work on it, then presses OK.
        /// </summary>
        private static void Options(FrmPropertypalCom frm, Action<FrmPropertypalComSetting> edit)
        {
            // The edit is queued before the click so that it runs from the message loop while the
            // dialog is open. Single fails unless exactly one such dialog exists.
            frm.BeginInvoke((Action)(() =>
            {
                var dlg = Application.OpenForms.OfType<FrmPropertypalComSetting>().Single();
                edit(dlg);
                Ok(dlg);
            }));
            Ui.Find<Button>(frm, "BtnOtherOptions").PerformClick();
        }

        [Fact]
        public void Options_saved_with_ok_show_again_on_reopen()
        {
            var session = Ui.Session("settings");
            var frm = Ui.Window(session);
            Options(frm, dlg =>
            {
                Ui.Find<TextBox>(dlg, "Username").Text = "anne";
                Ui.Find<TextBox>(dlg, "Password").Text = "s3cret";
                Ui.Find<ComboBox>(dlg, "PhoneFormat").SelectedIndex = 1;
                Ui.Find<TextBox>(dlg, "FilterPhoneInitial").Text = "8";
                Ui.Find<CheckBox>(dlg, "IsSaveOnlyHasPhone").Checked = true;
                Ui.Find<TextBox>(dlg, "IntervalDetailMax").Text = "9";
                Ui.Find<TextBox>(dlg, "FilterUrls").Text = "*ads*";
            });
            // The settings do not hold the password as typed, yet the reopened dialog shows it as
            // typed, so it is stored in another form and turned back for display.
            Assert.NotEqual("s3cret", session.Cfg.Password);
            Assert.Contains("*ads*", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.setting.json")));

            string[] shown = null;
            Options(frm, dlg => shown = new[] { "Username", "Password", "PhoneFormat", "FilterPhoneInitial", "IntervalDetailMax", "FilterUrls" }
                .Select(name => Ui.Find<Control>(dlg, name).Text).Append(Ui.Find<CheckBox>(dlg, "IsSaveOnlyHasPhone").Checked.ToString()).ToArray());
            // Phone format index 1 shows as "0xxxxxxxxx|+353xxxxxxxxx", and every other field
            // comes back as it was typed.
            Assert.Equal(new[] { "anne", "s3cret", "0xxxxxxxxx|+353xxxxxxxxx", "8", "9", "*ads*", "True" }, shown);
            frm.Close();
        }

        [Fact]
        public void Empty_interval_trailing_comma_bad_number_phone_preview_and_reset()
        {
            var session = Ui.Session("settings-rules");
            var dlg = new FrmPropertypalComSetting(session);
            dlg.Show();
            // An empty interval box is saved as 1, and a trailing comma is dropped from the URL
            // list.
            Ui.Find<TextBox>(dlg, "IntervalNextPageMin").Text = "";
            Ui.Find<TextBox>(dlg, "FilterUrls").Text = "*ads*,";
            Ok(dlg);
            Assert.Equal(1, session.Cfg.IntervalNextPageMin);
            Assert.Equal("*ads*", session.Cfg.FilterUrls);

            var console = new StringWriter();
            Console.SetOut(console);
            // A non-numeric interval makes the save fail at step 3, and a message is written to
            // the console. The URL list and the user name keep their earlier values even though
            // their boxes changed, and the dialog stays open with no result.
            Ui.Find<TextBox>(dlg, "IntervalListMax").Text = "soon";
            Ui.Find<TextBox>(dlg, "FilterUrls").Text = "*other*";
            Ui.Find<TextBox>(dlg, "Username").Text = "bob";
            Ok(dlg);
            Assert.Contains("Gagal menyimpan di langkah 3", console.ToString());
            Assert.Equal("*ads*", session.Cfg.FilterUrls);
            Assert.Equal("", session.Cfg.Username);
            Assert.Equal(DialogResult.None, dlg.DialogResult);

            Ui.Find<ComboBox>(dlg, "PhoneFormat").SelectedIndex = 0;
            // With format 0 and initials "7, 28", each initial gets the +44 prefix and a trailing
            // " / ", followed by CT's PhoneInitial text.
            Ui.Find<TextBox>(dlg, "FilterPhoneInitial").Text = "7, 28";
            Assert.Equal("+447 / +4428 / ; phone initials kept", Ui.Find<Label>(dlg, "FilterPhoneInitialInfo").Text);

            Ui.Find<TextBox>(dlg, "Username").Text = "anne";
            // Reset fills the boxes with defaults: an empty user name, 5 for IntervalListMax and
            // no phone format chosen.
            Ui.Find<Button>(dlg, "BtnReset").PerformClick();
            Assert.Equal("", Ui.Find<TextBox>(dlg, "Username").Text);
            Assert.Equal("5", Ui.Find<TextBox>(dlg, "IntervalListMax").Text);
            Assert.Equal(-1, Ui.Find<ComboBox>(dlg, "PhoneFormat").SelectedIndex);
            dlg.Close();
        }
    }
}
