/*
 * A settings dialog that shows the session's AppSettings in editing controls, lets the user change
 * them or fill in defaults, and writes them back when OK is pressed. Load fills the controls
 * through SetCfg and only then sets SdhInit, so the phone-prefix preview is built once after the
 * fill rather than on every change event it causes. The OK handler fills blank intervals, checks
 * that every interval parses, stores the password encrypted and stamps LastUpdate. Parsing errors
 * keep the dialog open. The phone format, phone prefix and checkbox handlers write to Session.Cfg
 * as soon as their controls change, so those edits remain even if the dialog is cancelled.
 */
namespace Obsalin
{
  using Sunny.UI;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Windows.Forms;

  public partial class FrmPropertypalComSetting : UIEditForm
  {
    /// <summary>
    /// Shared session whose Cfg object this form reads from and writes to directly.
    /// </summary>
    private AppSession Session;
    /// <summary>
    /// Stays false until Load has finished, so change events raised by SetCfg filling the controls
    /// do not rebuild the preview.
    /// </summary>
    private bool SdhInit;
    private IContainer components = null;
    private UITabControl Tab1;
    private TabPage TabOptions;
    private TabPage TabFilters;
    private UITextBox FilterUrls;
    private UILabel LblFilterUrls;
    private UILabel LblSecond1;
    private UITextBox IntervalListMin;
    private UILabel LblIntervalList;
    private UILabel uiLabel11;
    private UITextBox IntervalListMax;
    private UILabel uiLabel7;
    private UITextBox IntervalNextPageMax;
    private UILabel LblSecond2;
    private UITextBox IntervalNextPageMin;
    private UILabel LblIntervalNextPage;
    private UILabel uiLabel1;
    private UITextBox IntervalDetailMax;
    private UILabel LblSecond3;
    private UITextBox IntervalDetailMin;
    private UILabel LblIntervalDetail;
    private UISymbolButton BtnReset;
    private UITextBox Password;
    private UILabel LblPassword;
    private UITextBox Username;
    private UILabel LblUsername;
    private UILabel LblLogin;
    private UILabel LblInterval;
    private UILabel LblOptions;
    private UICheckBox IsSaveOnlyHasPhone;
    private UILabel FilterPhoneInitialInfo;
    private UITextBox FilterPhoneInitial;
    private UILabel LblPhoneFormat;
    private UILabel LblFilterPhoneInitial;
    private UIComboBox PhoneFormat;

    public FrmPropertypalComSetting(AppSession session)
    {
      InitializeComponent();
      Session = session;
      // Gives the tab pages the form's background colour.
      TabOptions.BackColor = BackColor;
      TabFilters.BackColor = BackColor;
      // Adds the form to App.TranslateForms and applies the current language once now.
      App.TranslateForms.Add(this);
      TranslateForm();
    }

    private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
    {
      Session.Cfg.PhoneFormat = PhoneFormat.Text;
      if (SdhInit)
        SetFilterPhoneInitial();
    }

    private void FrmPropertypalComSetting_Load(object sender, EventArgs e)
    {
      SetCfg(Session.Cfg);
      // Set after SetCfg so the preview is computed once, from the fully loaded values.
      SdhInit = true;
      SetFilterPhoneInitial();
    }

    private void BtnReset_Click(object sender, EventArgs e)
    {
      // Only the controls are refilled from a new AppSettings. Most defaults reach Session.Cfg
      // only on OK, but the format and prefix handlers copy their values as they change.
      SetCfg(new AppSettings());
    }

    private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
    {
      Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      // Records the stage reached, so the debug message shows where saving failed.
      int step = 0;
      try
      {
        step = 1;
        Session.Cfg.PhoneFormat = PhoneFormat.Text;
        Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
        step = 2;
        // Blank interval boxes get fixed defaults before parsing. For example, an empty
        // IntervalDetailMax becomes "2".
        if (IntervalListMin.Text == "")
          IntervalListMin.Text = "1";
        if (IntervalListMax.Text == "")
          IntervalListMax.Text = "3";
        if (IntervalNextPageMin.Text == "")
          IntervalNextPageMin.Text = "1";
        if (IntervalNextPageMax.Text == "")
          IntervalNextPageMax.Text = "2";
        if (IntervalDetailMin.Text == "")
          IntervalDetailMin.Text = "2";
        if (IntervalDetailMax.Text == "")
          IntervalDetailMax.Text = "2";
        // Drops one trailing comma, so "a.com,b.com," becomes "a.com,b.com". A second trailing
        // comma would remain.
        if (FilterUrls.Text.Right(1) == ",")
          FilterUrls.Text = FilterUrls.Text.Left(FilterUrls.Text.Length - 1);
        step = 3;
        // Every interval must be a whole number before any setting is saved.
        foreach (UITextBox interval in new[] { IntervalListMin, IntervalListMax, IntervalNextPageMin, IntervalNextPageMax, IntervalDetailMin, IntervalDetailMax })
          Convert.ToInt32(interval.Text);
        // Reached only when all six intervals parsed, so a bad number leaves these settings
        // unchanged. The phone format and prefix were already written in step 1.
        Session.Cfg.Username = Username.Text;
        // Stored encrypted. SetCfg decrypts it again for display.
        Session.Cfg.Password = Password.Text.EncryptRSA("");
        Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
        Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
        Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
        Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
        Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
        Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
        Session.Cfg.FilterUrls = FilterUrls.Text;
        // Stamped in UTC only after every assignment above succeeded.
        Session.LastUpdate = DateTime.UtcNow;
      } catch (Exception ex)
      {
        App.Debug($"Gagal menyimpan di langkah {step}: {ex.Message}", "Session.New()");
        // Setting DialogResult to None keeps the form from closing with a result, so the user can
        // correct the input.
        DialogResult = DialogResult.None;
      }
    }

    private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
    {
      if (SdhInit)
        SetFilterPhoneInitial();
    }

    public void SetCfg(AppSettings cfg)
    {
      Username.Text = cfg.Username;
      // Cleared first, so an empty stored password leaves the box blank instead of showing the
      // previous text.
      Password.Text = "";
      FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
      // FindStringExact returns -1 when the stored format is not in the list, which leaves nothing
      // selected.
      PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
      if (!string.IsNullOrEmpty(cfg.Password))
        Password.Text = cfg.Password.DecryptRSA("");
      IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
      IntervalListMin.Text = cfg.IntervalListMin.ToString();
      IntervalListMax.Text = cfg.IntervalListMax.ToString();
      IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
      IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
      IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
      IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
      FilterUrls.Text = cfg.FilterUrls;
    }

    public void TranslateForm()
    {
      CT current = BaseConfig<CT>.Current;
      Text = current.Options;
      TabOptions.Text = current.Options;
      TabFilters.Text = current.Filters;
      LblLogin.Text = current.Login;
      LblUsername.Text = current.Username;
      LblPassword.Text = current.Password;
      LblOptions.Text = current.Options;
      IsSaveOnlyHasPhone.Text = current.IsSaveOnlyHasPhone;
      LblInterval.Text = current.Interval;
      LblIntervalList.Text = current.GetList;
      LblIntervalNextPage.Text = current.NextPage;
      LblIntervalDetail.Text = current.GetDetail;
      LblSecond1.Text = current.Seconds;
      LblSecond2.Text = current.Seconds;
      LblSecond3.Text = current.Seconds;
      LblFilterUrls.Text = current.FilterBlockedUrls;
      BtnReset.Text = current.ResetDefault;
    }

    public void SetFilterPhoneInitial()
    {
      // Stays "-" when the format or the prefix list is empty, or when an error occurs.
      string info = "-";
      try
      {
        FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace(" ", "");
        // Writes the space-free prefix list straight into the session settings.
        Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
        if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
        {
          // The prefix is whatever GetBetween returns for these two markers in the selected format
          // text.
          string prefix = PhoneFormat.Text.GetBetween("xxxxxxxxx|", "x");
          if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
          {
            // With prefix P and text "812,813", the preview becomes "P812 / P813 / ".
            string[] initials = FilterPhoneInitial.Text.Split(',');
            List<string> parts = new List<string>();
            foreach (string initial in initials)
              parts.Add(prefix + initial + " / ");
            info = string.Join("", parts);
          }
        }
      } catch (Exception ex)
      {
        App.Debug(ex.Message, "FilterPhoneInitial.Change()");
      }
      // The translated PhoneInitial hint is always added after "; ", even when the preview is "-".
      FilterPhoneInitialInfo.Text = info + "; " + BaseConfig<CT>.Current.PhoneInitial;
    }

    protected override void Dispose(bool disposing)
    {
      // Frees the designer's components container when disposing explicitly.
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }
  }
}
