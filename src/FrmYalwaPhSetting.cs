using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmYalwaPhSetting : Sunny.UI.UIEditForm
    {
        private AppSession Session;
        private bool SdhInit = false;
        public FrmYalwaPhSetting(AppSession session)
        {
            InitializeComponent();
            Session = session;
            TabOptions.BackColor = BackColor;
            TabFilters.BackColor = BackColor;
            App.TranslateForms.Add(this);
            TranslateForm();
        }
        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (SdhInit) SetFilterPhoneInitial();
        }
        private void FrmYalwaPhSetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Cfg);
            SdhInit = true;
            SetFilterPhoneInitial();
        }
        private void BtnReset_Click(object sender, EventArgs e)
        {
            AppSettings cfg = new AppSettings();
            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int step = 0;
            try
            {
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                step = 2;
                if (IntervalListMin.Text == Module1.SERT("ヺ", 313864394))
                    IntervalListMin.Text = Module1.SERT("룸", 1364113609);
                if (IntervalListMax.Text == Module1.SERT("嫓", 1029200611))
                    IntervalListMax.Text = Module1.SERT("歩", 1167289180);
                if (IntervalNextPageMin.Text == Module1.SERT("\uEB42", 1811868530))
                    IntervalNextPageMin.Text = Module1.SERT("䵮", 1893092703);
                if (IntervalNextPageMax.Text == Module1.SERT("\uEAD7", 551873255))
                    IntervalNextPageMax.Text = Module1.SERT("뒕", 141079712);
                if (IntervalDetailMin.Text == Module1.SERT("豘", 469273704))
                    IntervalDetailMin.Text = Module1.SERT("嵞", 2013617519);
                if (IntervalDetailMax.Text == Module1.SERT("抋", 862806715))
                    IntervalDetailMax.Text = Module1.SERT("\uEA08", 1960831549);
                if (StringHelper.Right(FilterUrls.Text, 1) == Module1.SERT("㇝", 819343777))
                    FilterUrls.Text = StringHelper.Left(FilterUrls.Text, FilterUrls.Text.Length - 1);

                step = 3;
                Session.Cfg.Username = Username.Text;
                Session.Cfg.Password = Password.Text.EncryptRSA("");
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                Session.LastUpdate = DateTime.Now;
            }
            catch (Exception ex)
            {
                App.Debug($"step: {step}. {ex.Message}", "");
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }
        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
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
            CT Lang = Sunny.UI.BaseConfig<CT>.Current;
            #region Tabs
            this.Text = Lang.Options;
            TabOptions.Text = Lang.Options;
            TabFilters.Text = Lang.Filters;
            #endregion
            #region Labels
            LblLogin.Text = Lang.Login;
            LblUsername.Text = Lang.Username;
            LblPassword.Text = Lang.Password;
            LblOptions.Text = Lang.Options;
            IsSaveOnlyHasPhone.Text = Lang.IsSaveOnlyHasPhone;
            LblInterval.Text = Lang.Interval;
            LblIntervalList.Text = Lang.GetDetail;
            LblIntervalNextPage.Text = Lang.NextPage;
            LblIntervalDetail.Text = Lang.GetDetail;
            LblSecond1.Text = Lang.Seconds;
            LblSecond2.Text = Lang.Seconds;
            LblSecond3.Text = Lang.Seconds;
            LblFilterUrls.Text = Lang.FilterBlockedUrls;
            BtnReset.Text = Lang.ResetDefault;
            #endregion
        }
        public void SetFilterPhoneInitial()
        {
            string text = "";
            try
            {
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace(Module1.SERT("⓹", 1529947358), "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    string between = StringHelper.GetBetween(PhoneFormat.Text, Module1.SERT("犐", 1288336056), Module1.SERT("\uDDB5", 1230167452));
                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        string[] splitted = FilterPhoneInitial.Text.Split(Module1.SERT("뮎", 1183103925), StringSplitOptions.None);
                        List<string> list = new List<string>();
                        foreach (string item in splitted)
                        {
                            list.Add(between + item + Module1.SERT("⦉⦉", 1264527857));
                        }
                        text = string.Join(Module1.SERT("謃謏", 2125237039), list);
                    }
                }
            }
            catch (Exception ex)
            {
                App.Debug("" + ex.Message, Module1.SERT("ᐘᐯᐯᐲᐯ", 163976285));
            }
            FilterPhoneInitialInfo.Text = text + Module1.SERT("塞塐", 571693168) + Sunny.UI.BaseConfig<CT>.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private Sunny.UI.UITabControl Tab1;
        private System.Windows.Forms.TabPage TabOptions;
        private System.Windows.Forms.TabPage TabFilters;
        private Sunny.UI.UITextBox FilterUrls;
        private Sunny.UI.UILabel LblFilterUrls;
        private Sunny.UI.UILabel LblSecond1;
        private Sunny.UI.UITextBox IntervalListMin;
        private Sunny.UI.UILabel LblIntervalList;
        private Sunny.UI.UILabel uiLabel11;
        private Sunny.UI.UITextBox IntervalListMax;
        private Sunny.UI.UILabel uiLabel7;
        private Sunny.UI.UITextBox IntervalNextPageMax;
        private Sunny.UI.UILabel LblSecond2;
        private Sunny.UI.UITextBox IntervalNextPageMin;
        private Sunny.UI.UILabel LblIntervalNextPage;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UITextBox IntervalDetailMax;
        private Sunny.UI.UILabel LblSecond3;
        private Sunny.UI.UITextBox IntervalDetailMin;
        private Sunny.UI.UILabel LblIntervalDetail;
        private Sunny.UI.UISymbolButton BtnReset;
        private Sunny.UI.UITextBox Password;
        private Sunny.UI.UILabel LblPassword;
        private Sunny.UI.UITextBox Username;
        private Sunny.UI.UILabel LblUsername;
        private Sunny.UI.UILabel LblLogin;
        private Sunny.UI.UILabel LblInterval;
        private Sunny.UI.UILabel LblOptions;
        private Sunny.UI.UICheckBox IsSaveOnlyHasPhone;
        private Sunny.UI.UILabel FilterPhoneInitialInfo;
        private Sunny.UI.UITextBox FilterPhoneInitial;
        private Sunny.UI.UILabel LblPhoneFormat;
        private Sunny.UI.UILabel LblFilterPhoneInitial;
        private Sunny.UI.UIComboBox PhoneFormat;
    }
}
