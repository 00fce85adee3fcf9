/*
 * Settings dialog that loads login, interval and filter values from the session's AppSettings into
 * the controls, and writes them back when OK is pressed. SetCfg fills the controls from a settings
 * object. It runs with the session's settings on Load and with a fresh AppSettings on reset. Some
 * handlers write straight into Session.Cfg as the user edits. These cover the phone format, the
 * phone initials and the save-only-with-phone checkbox. Those changes land before OK, whether or
 * not the dialog is later confirmed. btnOK_Click normalises and checks every interval, then copies
 * all fields into Session.Cfg and stamps Session.LastUpdate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmYalwaPhSetting : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// The handlers read and write this session's Cfg in place rather than working on a copy.
        /// </summary>
        private AppSession Session;
        /// <summary>
        /// Stays false until Load has filled the controls. SetCfg sets the phone format and
        /// initials, which fires their change handlers. While the flag is false, those handlers
        /// skip rebuilding the preview.
        /// </summary>
        private bool SdhInit = false;
        /// <summary>
        /// Adds the form to App.TranslateForms and sets its captions at once, so the labels are
        /// localised before the first Load.
        /// </summary>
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
        /// <summary>
        /// Flag order matters here: SetCfg runs before SdhInit is raised, and the preview is then
        /// built exactly once.
        /// </summary>
        private void FrmYalwaPhSetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Cfg);
            SdhInit = true;
            SetFilterPhoneInitial();
        }
        /// <summary>
        /// Only refills the controls with defaults. Session.Cfg keeps its values until OK is
        /// pressed. The exceptions are the phone fields and the checkbox, whose change handlers
        /// still write through after Load.
        /// </summary>
        private void BtnReset_Click(object sender, EventArgs e)
        {
            AppSettings cfg = new AppSettings();
            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        /// <summary>
        /// The step value tells the debug log how far the save got. It is 0 before the text fields
        /// are copied, 2 while the inputs are normalised, and 3 while they are parsed and saved.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int step = 0;
            try
            {
                // These two values reach Session.Cfg even when a later interval fails to parse.
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                step = 2;
                // Each interval box that holds one fixed value is replaced by another before
                // parsing, so that value never reaches Convert.ToInt32.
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
                // When the last character of the URL list matches a fixed value, exactly one
                // character is trimmed from the end.
                if (StringHelper.Right(FilterUrls.Text, 1) == Module1.SERT("㇝", 819343777))
                    FilterUrls.Text = StringHelper.Left(FilterUrls.Text, FilterUrls.Text.Length - 1);

                step = 3;
                foreach (Control interval in new Control[] { IntervalListMin, IntervalListMax, IntervalNextPageMin, IntervalNextPageMax, IntervalDetailMin, IntervalDetailMax })
                    Convert.ToInt32(interval.Text); // a bad interval stops OK before anything is saved
                Session.Cfg.Username = Username.Text;
                // The stored password is the EncryptRSA form. SetCfg turns it back with DecryptRSA
                // when the dialog is next opened.
                Session.Cfg.Password = Password.Text.EncryptRSA("");
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                // Reached only when every conversion above has succeeded, so LastUpdate marks a
                // complete save.
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                App.Debug($"step: {step}. {ex.Message}", "");
                // Setting DialogResult to None keeps a modal form open after the OK click, so the
                // user can correct the bad value shown in the warning.
                DialogResult = DialogResult.None;
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }
        /// <summary>
        /// The password box is cleared first. A settings object with no stored password therefore
        /// never leaves an earlier password in place. FindStringExact returns -1 when the stored
        /// format is not one of the combo items, and that leaves no format selected.
        /// </summary>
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
        /// <summary>
        /// Reads strings from the current CT configuration. Both the constructor and anyone holding
        /// App.TranslateForms can call it again after a language change.
        /// </summary>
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
            LblIntervalList.Text = Lang.GetList;
            LblIntervalNextPage.Text = Lang.NextPage;
            LblIntervalDetail.Text = Lang.GetDetail;
            LblSecond1.Text = Lang.Seconds;
            LblSecond2.Text = Lang.Seconds;
            LblSecond3.Text = Lang.Seconds;
            LblFilterUrls.Text = Lang.FilterBlockedUrls;
            BtnReset.Text = Lang.ResetDefault;
            #endregion
        }
        /// <summary>
        /// Builds the preview label from the phone format and the initials box. A marker-delimited
        /// part of the format becomes the prefix. Each split item of the initials gets that prefix
        /// plus a fixed suffix, and the pieces are joined with a fixed separator. If the format or
        /// the initials are empty, or anything throws, text stays empty and the label shows only
        /// the localised hint.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            string text = "";
            try
            {
                // Writing the cleaned text back raises TextChanged and re-enters this method when
                // the removal changed it. The second pass finds nothing left to remove.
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
                App.Debug(ex.Message, Module1.SERT("ᐘᐯᐯᐲᐯ", 163976285));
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Lays out two tabs and wires the change handlers. PhoneFormat is a DropDownList, so its
        /// Text is one of the three listed samples or empty when nothing is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.Tab1 = new Sunny.UI.UITabControl();
            this.TabOptions = new System.Windows.Forms.TabPage();
            this.TabFilters = new System.Windows.Forms.TabPage();
            this.FilterUrls = new Sunny.UI.UITextBox();
            this.LblFilterUrls = new Sunny.UI.UILabel();
            this.LblSecond1 = new Sunny.UI.UILabel();
            this.IntervalListMin = new Sunny.UI.UITextBox();
            this.LblIntervalList = new Sunny.UI.UILabel();
            this.uiLabel11 = new Sunny.UI.UILabel();
            this.IntervalListMax = new Sunny.UI.UITextBox();
            this.uiLabel7 = new Sunny.UI.UILabel();
            this.IntervalNextPageMax = new Sunny.UI.UITextBox();
            this.LblSecond2 = new Sunny.UI.UILabel();
            this.IntervalNextPageMin = new Sunny.UI.UITextBox();
            this.LblIntervalNextPage = new Sunny.UI.UILabel();
            this.uiLabel1 = new Sunny.UI.UILabel();
            this.IntervalDetailMax = new Sunny.UI.UITextBox();
            this.LblSecond3 = new Sunny.UI.UILabel();
            this.IntervalDetailMin = new Sunny.UI.UITextBox();
            this.LblIntervalDetail = new Sunny.UI.UILabel();
            this.BtnReset = new Sunny.UI.UISymbolButton();
            this.Password = new Sunny.UI.UITextBox();
            this.LblPassword = new Sunny.UI.UILabel();
            this.Username = new Sunny.UI.UITextBox();
            this.LblUsername = new Sunny.UI.UILabel();
            this.LblLogin = new Sunny.UI.UILabel();
            this.LblInterval = new Sunny.UI.UILabel();
            this.LblOptions = new Sunny.UI.UILabel();
            this.IsSaveOnlyHasPhone = new Sunny.UI.UICheckBox();
            this.FilterPhoneInitialInfo = new Sunny.UI.UILabel();
            this.FilterPhoneInitial = new Sunny.UI.UITextBox();
            this.LblPhoneFormat = new Sunny.UI.UILabel();
            this.LblFilterPhoneInitial = new Sunny.UI.UILabel();
            this.PhoneFormat = new Sunny.UI.UIComboBox();
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(560, 420);
            this.Tab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tab1.Controls.AddRange(new System.Windows.Forms.Control[] { this.TabOptions, this.TabFilters });
            this.LblLogin.Location = new System.Drawing.Point(15, 10);
            this.LblUsername.Location = new System.Drawing.Point(30, 40);
            this.Username.Location = new System.Drawing.Point(150, 37);
            this.Username.Size = new System.Drawing.Size(250, 23);
            this.LblPassword.Location = new System.Drawing.Point(30, 72);
            this.Password.Location = new System.Drawing.Point(150, 69);
            this.Password.Size = new System.Drawing.Size(250, 23);
            this.Password.PasswordChar = '*';
            this.LblOptions.Location = new System.Drawing.Point(15, 104);
            this.IsSaveOnlyHasPhone.Location = new System.Drawing.Point(30, 130);
            this.IsSaveOnlyHasPhone.Size = new System.Drawing.Size(370, 24);
            this.IsSaveOnlyHasPhone.CheckedChanged += new System.EventHandler(this.IsSaveOnlyHasPhone_CheckedChanged);
            this.LblInterval.Location = new System.Drawing.Point(15, 164);
            this.LblIntervalList.Location = new System.Drawing.Point(30, 194);
            this.IntervalListMin.Location = new System.Drawing.Point(150, 191);
            this.uiLabel11.Location = new System.Drawing.Point(255, 194);
            this.uiLabel11.Size = new System.Drawing.Size(20, 23);
            this.uiLabel11.Text = "-";
            this.IntervalListMax.Location = new System.Drawing.Point(275, 191);
            this.LblSecond1.Location = new System.Drawing.Point(380, 194);
            this.LblIntervalNextPage.Location = new System.Drawing.Point(30, 226);
            this.IntervalNextPageMin.Location = new System.Drawing.Point(150, 223);
            this.uiLabel7.Location = new System.Drawing.Point(255, 226);
            this.uiLabel7.Size = new System.Drawing.Size(20, 23);
            this.uiLabel7.Text = "-";
            this.IntervalNextPageMax.Location = new System.Drawing.Point(275, 223);
            this.LblSecond2.Location = new System.Drawing.Point(380, 226);
            this.LblIntervalDetail.Location = new System.Drawing.Point(30, 258);
            this.IntervalDetailMin.Location = new System.Drawing.Point(150, 255);
            this.uiLabel1.Location = new System.Drawing.Point(255, 258);
            this.uiLabel1.Size = new System.Drawing.Size(20, 23);
            this.uiLabel1.Text = "-";
            this.IntervalDetailMax.Location = new System.Drawing.Point(275, 255);
            this.LblSecond3.Location = new System.Drawing.Point(380, 258);
            this.TabOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.LblLogin, this.LblUsername, this.Username, this.LblPassword, this.Password,
                this.LblOptions, this.IsSaveOnlyHasPhone, this.LblInterval, this.LblIntervalList,
                this.IntervalListMin, this.uiLabel11, this.IntervalListMax, this.LblSecond1,
                this.LblIntervalNextPage, this.IntervalNextPageMin, this.uiLabel7, this.IntervalNextPageMax,
                this.LblSecond2, this.LblIntervalDetail, this.IntervalDetailMin, this.uiLabel1,
                this.IntervalDetailMax, this.LblSecond3
            });
            this.LblPhoneFormat.Location = new System.Drawing.Point(15, 15);
            this.LblPhoneFormat.Text = "Phone format";
            this.PhoneFormat.Location = new System.Drawing.Point(150, 12);
            this.PhoneFormat.Size = new System.Drawing.Size(250, 23);
            this.PhoneFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PhoneFormat.Items.AddRange(new object[] { "(+62) 812-3456-7890", "+62 812 3456 7890", "0812-3456-7890" });
            this.PhoneFormat.SelectedIndexChanged += new System.EventHandler(this.PhoneFormat_SelectedIndexChanged);
            this.LblFilterPhoneInitial.Location = new System.Drawing.Point(15, 47);
            this.LblFilterPhoneInitial.Text = "Phone initials";
            this.FilterPhoneInitial.Location = new System.Drawing.Point(150, 44);
            this.FilterPhoneInitial.Size = new System.Drawing.Size(250, 23);
            this.FilterPhoneInitial.TextChanged += new System.EventHandler(this.FilterPhoneInitial_TextChanged);
            this.FilterPhoneInitialInfo.Location = new System.Drawing.Point(150, 72);
            this.FilterPhoneInitialInfo.Size = new System.Drawing.Size(380, 40);
            this.LblFilterUrls.Location = new System.Drawing.Point(15, 120);
            this.FilterUrls.Location = new System.Drawing.Point(150, 117);
            this.FilterUrls.Size = new System.Drawing.Size(380, 200);
            this.FilterUrls.Multiline = true;
            this.TabFilters.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.LblPhoneFormat, this.PhoneFormat, this.LblFilterPhoneInitial, this.FilterPhoneInitial,
                this.FilterPhoneInitialInfo, this.LblFilterUrls, this.FilterUrls
            });
            this.BtnReset.Location = new System.Drawing.Point(15, 385);
            this.BtnReset.Size = new System.Drawing.Size(120, 23);
            this.BtnReset.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.BtnReset.Click += new System.EventHandler(this.BtnReset_Click);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Controls.Add(this.Tab1);
            this.Controls.Add(this.BtnReset);
            this.Load += new System.EventHandler(this.FrmYalwaPhSetting_Load);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Dispose releases this container only when it is non-null.
        /// </summary>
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
