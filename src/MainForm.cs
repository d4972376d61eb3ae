/*
 * Turns the form's inputs into a Google image search run driven through a Chrome browser via
 * Selenium. For each keyword it opens a search URL built from the filter arrays, clicks result
 * tiles one by one, takes the image URL from the page source with AngleParse.HtmlParse, checks its
 * extension against the ticked formats, and downloads matching images through WebReq.GetData,
 * logging each save to LogBox. The whole run occupies the UI thread; Wait_Timer pumps messages
 * while sleeping, so Stop or closing the window can set stop_flag, and the run ends at its next
 * wait. MainForm_Load fetches data with WebReq.GetEncryption, builds ld_passlist, and matches the
 * stored password to set pass_level. ControlSwitch(LOAD) then locks or restores the settings
 * controls for that level, and START and STOP bracket every run.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.Management;
using System.Collections.Generic;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using ImageAcquisition.Properties;

namespace ImageAcquisition
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Shown in the version menu item by MainForm_Load.
        /// </summary>
        public const string VERSION = "02.00";
        public const string MANUAL_PAGE = "https://mellevia.example/imageacquisition-manual";

        /// <summary>
        /// Modes for ControlSwitch. They are passed one at a time and matched by its switch.
        /// </summary>
        public const int LOAD = 1;
        public const int START = 2;
        public const int STOP = 4;

        /// <summary>
        /// Toggled with XOR once per keyword so website_type alternates between 0 and 1, the two
        /// indexes of GOOGLE_URL.
        /// </summary>
        public const short SWITCH_FLAG = (1 << 0);

        /// <summary>
        /// Indexed by website_type, so successive keywords alternate between these two search
        /// hosts.
        /// </summary>
        public readonly string[] GOOGLE_URL = { "https://www.google.com/search?q=", "https://www.google.co.jp/search?q=" };

        /// <summary>
        /// These three arrays line up index for index with the items of LicenseFilterBox (5),
        /// SizeFilterBox (4) and TypeFilterBox (6). Index 0 is empty, meaning no filter. A combo
        /// item added without a matching entry here makes the lookup in StartButton_Click go out of
        /// range.
        /// </summary>
        public readonly string[] FILTER_IMG = { "", "sur:fmc", "sur:fc", "sur:fm", "sur:f" };
        public readonly string[] SIZE_IMG = { "", "isz:l", "isz:m", "isz:i" };
        public readonly string[] TYPE_IMG = { "", "itp:face", "itp:photo", "itp:clipart", "itp:lineart", "itp:animated" };

        /// <summary>
        /// Set by StopButton_Click and MainForm_FormClosing, cleared by ControlSwitch(START), and
        /// read only in Wait_Timer.
        /// </summary>
        public bool stop_flag = false;

        /// <summary>
        /// One bit per format. StartButton_Click ORs the ticked boxes into a mask, and ImgJudge
        /// tests a file's bit against it.
        /// </summary>
        public const int JPG_IMG = (1 << 0);
        public const int PNG_IMG = (1 << 1);
        public const int GIF_IMG = (1 << 2);
        public const int BMP_IMG = (1 << 3);

        /// <summary>
        /// Code in this file sets pass_level to 0, PASSLV_NML or PASSLV_TOP, one at a time.
        /// ControlSwitch tests each bit to decide which controls to unlock.
        /// </summary>
        public const int PASSLV_NML = (1 << 0);
        public const int PASSLV_TOP = (1 << 1);

        public int pass_level = 0;
        /// <summary>
        /// Filled by PassGet.PassArray in MainForm_Load. Entry 0 grants the normal level and entry
        /// 1 the top level, both here and in PasswordInput_Click.
        /// </summary>
        private List<string> ld_passlist;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks run in order: folder entered, folder exists, keywords entered, at least one
        /// format ticked. The first failure shows its message and nothing else happens.
        /// </summary>
        private void StartButton_Click(object sender, EventArgs e)
        {
            if (SavePathBox.Text == "") MessageBox.Show(this, "保存先フォルダが入力されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (!Directory.Exists(SavePathBox.Text)) MessageBox.Show(this, "保存先フォルダが正しくありません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (KeywordBox.Text == "") MessageBox.Show(this, "キーワードが入力されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                // Example: with .jpg and .gif ticked the mask is 1 | 4 = 5.
                int img_ext = 0;
                if (ImgTypeChkJpg.Checked) img_ext |= JPG_IMG;
                if (ImgTypeChkPng.Checked) img_ext |= PNG_IMG;
                if (ImgTypeChkGif.Checked) img_ext |= GIF_IMG;
                if (ImgTypeChkBmp.Checked) img_ext |= BMP_IMG;

                if (img_ext == 0)
                {
                    MessageBox.Show(this, "画像の種類が選択されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Disables the inputs and clears stop_flag before the run. The control values
                    // read below are unaffected by disabling.
                    ControlSwitch(START);

                    string file_path = SavePathBox.Text;
                    bool file_code = UTF8.Checked;

                    // The designer limits the interval box to 10 to 120 seconds in steps of 10 and
                    // the count box to 1 to 50. ControlSwitch lowers the count's maximum to 10 at
                    // the normal level.
                    int interval_num = Convert.ToInt32(TimerSetBox.Value);
                    int acqimg_num = Convert.ToInt32(ImgNumSetBox.Value);

                    // Cleared per run, so LogResult appends only this run's lines to the log file.
                    LogBox.Text = "";

                    KeywordGet kg_proc = new KeywordGet();
                    List<string> keyword_list = kg_proc.KeywordArray(KeywordBox.Text);

                    // Example: licence index 1, size index 2, type index 0 gives "sur:fmc,isz:m",
                    // sent as "&tbm=isch&tbs=sur:fmc,isz:m". With all three at index 0, only
                    // "&tbm=isch" is added.
                    string filter_temp = FILTER_IMG[LicenseFilterBox.SelectedIndex];

                    if (SIZE_IMG[SizeFilterBox.SelectedIndex] != "")
                    {
                        if (filter_temp == "") filter_temp = SIZE_IMG[SizeFilterBox.SelectedIndex];
                        else filter_temp += ("," + SIZE_IMG[SizeFilterBox.SelectedIndex]);
                    }

                    if (TYPE_IMG[TypeFilterBox.SelectedIndex] != "")
                    {
                        if (filter_temp == "") filter_temp = TYPE_IMG[TypeFilterBox.SelectedIndex];
                        else filter_temp += ("," + TYPE_IMG[TypeFilterBox.SelectedIndex]);
                    }

                    if (filter_temp == "") filter_temp = "&tbm=isch";
                    else filter_temp = "&tbm=isch&tbs=" + filter_temp;

                    // Incognito is always on; headless only when the hide-browser box is ticked.
                    // The driver is looked for in the folder of the entry assembly.
                    ChromeOptions opt = new ChromeOptions();
                    opt.AddArgument("--incognito");
                    if (BrowserChk.Checked) opt.AddArgument("--headless");
                    ChromeDriver driver = new ChromeDriver(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), opt);

                    // Set only when a reCAPTCHA element is found. It stops every remaining keyword
                    // and skips their summary lines.
                    bool abort_flag = false;
                    // Starts at 1 so the first XOR below yields index 0.
                    short website_type = SWITCH_FLAG;
                    try
                    {
                        foreach (string keyword in keyword_list)
                        {
                            website_type ^= SWITCH_FLAG;

                            // EscapeDataString percent-encodes spaces and non-ASCII characters in
                            // the keyword before the filter string is appended.
                            driver.Url = GOOGLE_URL[website_type] + Uri.EscapeDataString(keyword) + filter_temp;

                            // acq_counter counts saved images. img_counter is the 1-based tile
                            // position, capped at 100 tiles per keyword whatever the requested
                            // count.
                            int acq_counter = 0;

                            int img_counter = 0;
                            while (acq_counter < acqimg_num && img_counter < 100)
                            {
                                img_counter++;

                                // wait_flag counts retries. loop_flag turns true only when a tile
                                // click succeeds, and otherwise ends this keyword.
                                int wait_flag = 0;
                                bool loop_flag = false;
                                while (true)
                                {
                                    try
                                    {
                                        // Clicks the first link of the img_counter-th tile under
                                        // the element with id islrg. The preview that opens is
                                        // what the page-source parse below reads.
                                        driver.FindElementByXPath("//*[@id='islrg']/div[1]/div[" + img_counter.ToString() + "]/a[1]").Click();
                                        loop_flag = true;
                                        break;
                                    }
                                    catch(Exception)
                                    {
                                        // A failed click is first checked for a reCAPTCHA status
                                        // element. If one is present, the whole run is aborted.
                                        try
                                        {
                                            driver.FindElementByXPath("//*[@id='recaptcha-accessible-status']");
                                            MessageBox.Show(this, "\"" + keyword + "\"の処理中にエラーが発生しました。\r\n「reCAPTCHA による確認」により処理を中断しました。\r\n時間をおいて再度試してください。", "エラー#0001", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            abort_flag = true;
                                            break;
                                        }
                                        catch (Exception)
                                        {
                                            // Only the first tile is retried, with up to 30
                                            // one-second waits for the page to load. A missing
                                            // later tile means results ran out and ends the
                                            // keyword at once.
                                            if (img_counter > 1 || ++wait_flag > 30) break;
                                            if (Wait_Timer(1)) break;
                                        }
                                    }
                                }
                                // Abort ends the tile loop, a missing tile ends this keyword, and
                                // a Stop during the 3-second pause for the preview also ends it.
                                // The interval wait after it then sees stop_flag and leaves the
                                // keyword loop.
                                if (abort_flag) break;
                                if (!loop_flag) break;
                                if (Wait_Timer(3)) break;

                                string get_url_temp = "";
                                wait_flag = 0;
                                string img_ext_temp = "";
                                while (true)
                                {
                                    try
                                    {
                                        // The extension is everything from the last '.' to the
                                        // end, e.g. ".../a/photo.jpg" gives ".jpg". No '.' makes
                                        // Substring throw, and a tail over 5 characters such as
                                        // ".jpg?w=300" is thrown on purpose. Both are retried up
                                        // to 10 times, one second apart.
                                        get_url_temp = AngleParse.HtmlParse(driver.PageSource);
                                    
                                        img_ext_temp = get_url_temp.Substring(get_url_temp.LastIndexOf("."), get_url_temp.Length - get_url_temp.LastIndexOf("."));

                                        if (img_ext_temp.Length > 5) throw new Exception();

                                        break;
                                    }
                                    catch (Exception)
                                    {
                                        if (++wait_flag > 10) break;
                                        if (Wait_Timer(1)) break;
                                    }
                                }

                                // If the retries ran out, img_ext_temp is either empty or over 5
                                // characters. Neither matches any format, so ImgJudge rejects it.
                                if (ImgJudge(img_ext, img_ext_temp))
                                {
                                    wait_flag = 0;
                                    // Each attempt starts a new GetData task. Reading Result
                                    // blocks the UI thread until it finishes and rethrows its
                                    // failure here. After the first try there are up to 5 retries
                                    // one second apart, and the counter rises only on success.
                                    while (get_url_temp != "")
                                    {
                                        Task<string> task = WebReq.GetData(keyword, get_url_temp, file_path);

                                        try
                                        {
                                            LogBox.Text += task.Result + "(" + get_url_temp + ")を保存しました。\r\n";
                                            acq_counter++;
                                            break;
                                        }
                                        catch (Exception)
                                        {
                                            if (++wait_flag > 5) break;
                                            if (Wait_Timer(1)) break;
                                        }
                                    }
                                }
                            }
                            if (abort_flag) break;

                            // Written once per keyword unless the run was aborted by reCAPTCHA.
                            if (acq_counter > 0) LogBox.Text += "【" + keyword + "】の画像を" + acq_counter + "枚取得しました。\r\n";
                            else LogBox.Text += "【" + keyword + "】の画像はみつかりませんでした。\r\n";

                            // The interval also follows the last keyword. A Stop during it, or one
                            // already set, ends the run.
                            if (Wait_Timer(interval_num)) break;
                        }
                    }
                    finally
                    {
                        // Runs even when an exception escapes the loop, such as from setting
                        // driver.Url. In that case the log save and the end message below are
                        // skipped.
                        ControlSwitch(STOP);
                        driver.Quit();
                    }
                    // Appends to "Download log.txt" in the save folder, in the encoding chosen by
                    // the radio buttons.
                    if(LogChk.Checked)LogResult(file_path, file_code);
                    // A window closed during the run has nothing left to show the message on.
                    if (!IsDisposed) MessageBox.Show(this, "処理を終了しました。", "処理の終了", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
        }

        /// <summary>
        /// Because the run holds the UI thread, this click is handled only inside Wait_Timer's
        /// DoEvents. The run notices the flag after that wait's current one-second sleep.
        /// </summary>
        private void StopButton_Click(object sender, EventArgs e)
        {
            stop_flag = true;
        }

        /// <summary>
        /// Setting Text raises KeywordBox_TextChanged like any other edit.
        /// </summary>
        private void KeywordClr_Click(object sender, EventArgs e)
        {
            KeywordBox.Text = "";
        }

        /// <summary>
        /// Cancelling the dialog leaves the current path unchanged.
        /// </summary>
        private void SavePathButton_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = "フォルダを指定してください。";
                fbd.RootFolder = Environment.SpecialFolder.Desktop;
                fbd.ShowNewFolderButton = true;
                if (fbd.ShowDialog(this) == DialogResult.OK)
                {
                    SavePathBox.Text = fbd.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Runs on typing, pasting and the text restored by ControlSwitch(LOAD), so no path leaves
        /// more than KEYWORD_MAX lines in the box.
        /// </summary>
        private void KeywordBox_TextChanged(object sender, EventArgs e)
        {
            int lineCount = KeywordBox.Lines.Length;
            if (lineCount > KeywordGet.KEYWORD_MAX)
            {
                // Keeps the first 100 lines and the line break after the hundredth, caret at the end.
                KeywordBox.Text = string.Join("\r\n", KeywordBox.Lines, 0, KeywordGet.KEYWORD_MAX) + "\r\n";
                KeywordBox.Select(KeywordBox.TextLength, 0);
            }
        }

        /// <summary>
        /// Maps the extension to one format bit and reports whether that bit is in the mask. Only
        /// all-lower or all-upper spellings match, so ".Jpg" or ".webp" give 0 and false. Example:
        /// mask 5 (jpg, gif) with ".png" gives 5 &amp; 2 = 0, so false.
        /// </summary>
        private bool ImgJudge(int img_ext , string img_ext_temp)
        {
            int img_ext_judge_temp = 0;
            if (img_ext_temp == ".jpg" || img_ext_temp == ".jpeg" || img_ext_temp == ".JPG" || img_ext_temp == ".JPEG") img_ext_judge_temp |= JPG_IMG;
            else if (img_ext_temp == ".png" || img_ext_temp == ".PNG") img_ext_judge_temp |= PNG_IMG;
            else if (img_ext_temp == ".gif" || img_ext_temp == ".GIF") img_ext_judge_temp |= GIF_IMG;
            else if (img_ext_temp == ".bmp" || img_ext_temp == ".BMP") img_ext_judge_temp |= BMP_IMG;

            if ((img_ext & img_ext_judge_temp) != 0) return true;
            else return false;
        }

        /// <summary>
        /// Shift_JIS is the default; code is true when the UTF-8 radio button is checked. The
        /// writer opens in append mode, so each run's log is added after earlier ones.
        /// </summary>
        private void LogResult(string path , bool code)
        {
            Encoding _enc = Encoding.GetEncoding("Shift_JIS");
            if (code)
            {
                _enc = Encoding.GetEncoding("utf-8");
            }

            path += "\\Download log.txt";

            using (StreamWriter file = new StreamWriter(path, true, _enc))
            {
                file.Write(LogBox.Text);
                file.Close();
            }
        }

        /// <summary>
        /// Opens the manual address with the shell's default handler.
        /// </summary>
        private void MethodOfOperation_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(MANUAL_PAGE);
        }

        /// <summary>
        /// An empty entry skips PassConvert and is compared unconverted. The entry is stored even
        /// when it matches nothing, replacing the earlier one, so the next start also begins at
        /// level 0. ControlSwitch(LOAD) then reapplies the defaults and the new level.
        /// </summary>
        private void PasswordInput_Click(object sender, EventArgs e)
        {
            string temp_pass;

            using (PasswordForm PasswordForm = new PasswordForm())
            {
                PasswordForm.ShowDialog(this);

                temp_pass = PasswordForm.input_pass;
            }

            string temp_decrypt = "";

            if (temp_pass != "")
            {
                SecretConversion Secret_Proc = new SecretConversion();
                temp_decrypt = Secret_Proc.PassConvert(temp_pass);
            }

            if (temp_decrypt == ld_passlist[0])
            {
                pass_level = PASSLV_NML;
            }
            else if (temp_decrypt == ld_passlist[1])
            {
                pass_level = PASSLV_TOP;
            }
            else
            {
                pass_level = 0;

                MessageBox.Show(this, "パスワードが間違っています。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Settings.Default.Password_Cfg = temp_pass;
            Settings.Default.Save();

            ControlSwitch(LOAD);
        }

        /// <summary>
        /// Only the build number of the last WMI instance is kept. Builds below 7600 close the
        /// form, and builds from 7600 to 9199 get TLS 1.1 and 1.2 added to the enabled protocols.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            ManagementClass os = new ManagementClass("Win32_OperatingSystem");

            int osVer = 0;
            foreach (ManagementObject mo in os.GetInstances())
            {
                osVer = Convert.ToInt32(mo["BuildNumber"]);
            }

            if(osVer < 7600)
            {
                MessageBox.Show(this, "お使いのパソコンでは、ご利用できません。", "ご利用不可", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            else if(osVer < 9200)
            {
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }

            string encrypted = Settings.Default.Password_Cfg;

            Version_MenuItem.Text = "バージョン:" + VERSION;
            Copyright_MenuItem.Text = "© 2020 mellevia";
            Apache_MenuItem.Text = "This software includes the work that is distributed in the Apache License 2.0";

            string decrypted = "";

            string encnum_manual = null;
            int temp_counter = 0;
            // Each attempt starts a new GetEncryption task. A failure waits 10 seconds, while
            // still pumping messages, and then counts. The fourth failure shows the error and
            // closes the form.
            while (encnum_manual == null)
            {
                Task<string> task = WebReq.GetEncryption();

                try
                {
                    encnum_manual = task.Result;
                }
                catch (Exception)
                {
                    Wait_Timer(10);
                    if (++temp_counter > 3)
                    {
                        MessageBox.Show(this, "起動時の初期化に失敗しました。\r\nアプリケーションを再起動してください。", "エラー#0000", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Close();
                        return;
                    }
                }
            }

            // The stored value goes through the same PassConvert as a typed password, so both are
            // compared to ld_passlist the same way.
            if (encrypted != "")
            {
                SecretConversion Secret_Proc = new SecretConversion();
                decrypted = Secret_Proc.PassConvert(encrypted);
            }

            PassGet ProcSec = new PassGet();
            ld_passlist = ProcSec.PassArray(encnum_manual);

            if (decrypted == ld_passlist[0])
            {
                pass_level = PASSLV_NML;
            }
            else if (decrypted == ld_passlist[1])
            {
                pass_level = PASSLV_TOP;
            }
            else pass_level = 0;

            ControlSwitch(LOAD);
        }

        /// <summary>
        /// At level 0, LOAD forces fixed defaults and never restores saved settings. Skipping the
        /// save here keeps those defaults from overwriting what was stored at a higher level.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A run under way stops at its next wait and quits the browser.
            stop_flag = true;
            if(pass_level != 0)
            {
                Settings.Default.IntervalTimer_Cfg = TimerSetBox.Value;
                Settings.Default.ImgNum_Cfg = ImgNumSetBox.Value;
                Settings.Default.JpgChk_Cfg = ImgTypeChkJpg.Checked;
                Settings.Default.PngChk_Cfg = ImgTypeChkPng.Checked;
                Settings.Default.GifChk_Cfg = ImgTypeChkGif.Checked;
                Settings.Default.BmpChk_Cfg = ImgTypeChkBmp.Checked;
                Settings.Default.LicenseFilter_Cfg = LicenseFilterBox.SelectedIndex;
                Settings.Default.SizeFilter_Cfg = SizeFilterBox.SelectedIndex;
                Settings.Default.TypeFilter_Cfg = TypeFilterBox.SelectedIndex;
                Settings.Default.BrowserChk_Cfg = BrowserChk.Checked;
                Settings.Default.LogChk_Cfg = LogChk.Checked;
                Settings.Default.Shift_JIS_Cfg = Shift_JIS.Checked;
                Settings.Default.UTF8_Cfg = UTF8.Checked;
                Settings.Default.SavePath_Cfg = SavePathBox.Text;
                Settings.Default.KeywordBox_Cfg = KeywordBox.Text;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// LOAD first resets every setting to a fixed default and disables it, then the block for
        /// the current level restores and enables its share. Since pass_level holds at most one
        /// bit, at most one of those blocks runs.
        /// </summary>
        private void ControlSwitch(int mode)
        {
            switch (mode)
            {
                case LOAD:
                    // The level-0 defaults are a 30-second interval, one image, all four formats,
                    // licence index 1 (FILTER_IMG[1]), and size and type index 0.
                    TimerSetBox.Value = 30;
                    TimerSetBox.Enabled = false;

                    ImgNumSetBox.Value = 1;
                    ImgNumSetBox.Enabled = false;

                    ImgTypeChkJpg.Checked = true;
                    ImgTypeChkPng.Checked = true;
                    ImgTypeChkGif.Checked = true;
                    ImgTypeChkBmp.Checked = true;
                    ImgTypeChkJpg.Enabled = false;
                    ImgTypeChkPng.Enabled = false;
                    ImgTypeChkGif.Enabled = false;
                    ImgTypeChkBmp.Enabled = false;

                    LicenseFilterBox.SelectedIndex = 1;
                    LicenseFilterBox.Enabled = false;

                    SizeFilterBox.SelectedIndex = 0;
                    SizeFilterBox.Enabled = false;

                    TypeFilterBox.SelectedIndex = 0;
                    TypeFilterBox.Enabled = false;

                    BrowserChk.Checked = false;
                    BrowserChk.Enabled = false;

                    LogChk.Checked = false;
                    LogChk.Enabled = false;

                    Shift_JIS.Checked = true;
                    Shift_JIS.Enabled = false;
                    UTF8.Checked = false;
                    UTF8.Enabled = false;

                    SavePathBox.Enabled = true;
                    KeywordBox.Enabled = true;

                    StartButton.Enabled = true;
                    StartButton.Text = "処理開始";
                    StopButton.Enabled = false;
                    KwClrButton.Enabled = true;

                    PasswordInput.Enabled = true;

                    if ((pass_level & PASSLV_NML) != 0)
                    {
                        // NumericUpDown throws ArgumentOutOfRangeException for a value outside
                        // Minimum and Maximum, so the stored interval must stay within 10 to 120.
                        TimerSetBox.Value = Settings.Default.IntervalTimer_Cfg;
                        TimerSetBox.Enabled = true;

                        // The normal level allows up to 10 images per keyword. Maximum may be 10
                        // already, so a count stored at the top level is held to 10 first.
                        ImgNumSetBox.Value = Math.Min(Settings.Default.ImgNum_Cfg, 10);
                        ImgNumSetBox.Maximum = 10;
                        ImgNumSetBox.Enabled = true;

                        BrowserChk.Checked = Settings.Default.BrowserChk_Cfg;
                        BrowserChk.Enabled = true;
                        LogChk.Checked = Settings.Default.LogChk_Cfg;
                        Shift_JIS.Checked = Settings.Default.Shift_JIS_Cfg;
                        UTF8.Checked = Settings.Default.UTF8_Cfg;
                        LogChk.Enabled = true;
                        Shift_JIS.Enabled = true;
                        UTF8.Enabled = true;

                        SavePathBox.Text = Settings.Default.SavePath_Cfg;
                        KeywordBox.Text = Settings.Default.KeywordBox_Cfg;
                    }

                    if ((pass_level & PASSLV_TOP) != 0)
                    {
                        TimerSetBox.Value = Settings.Default.IntervalTimer_Cfg;
                        TimerSetBox.Enabled = true;

                        // The top level allows up to 50 images and unlocks the format and filter
                        // settings. Maximum is raised before the stored count is set.
                        ImgNumSetBox.Maximum = 50;
                        ImgNumSetBox.Value = Settings.Default.ImgNum_Cfg;
                        ImgNumSetBox.Enabled = true;

                        ImgTypeChkJpg.Checked = Settings.Default.JpgChk_Cfg;
                        ImgTypeChkPng.Checked = Settings.Default.PngChk_Cfg;
                        ImgTypeChkGif.Checked = Settings.Default.GifChk_Cfg;
                        ImgTypeChkBmp.Checked = Settings.Default.BmpChk_Cfg;
                        ImgTypeChkJpg.Enabled = true;
                        ImgTypeChkPng.Enabled = true;
                        ImgTypeChkGif.Enabled = true;
                        ImgTypeChkBmp.Enabled = true;

                        LicenseFilterBox.SelectedIndex = Settings.Default.LicenseFilter_Cfg;
                        LicenseFilterBox.Enabled = true;

                        SizeFilterBox.SelectedIndex = Settings.Default.SizeFilter_Cfg;
                        SizeFilterBox.Enabled = true;

                        TypeFilterBox.SelectedIndex = Settings.Default.TypeFilter_Cfg;
                        TypeFilterBox.Enabled = true;

                        BrowserChk.Checked = Settings.Default.BrowserChk_Cfg;
                        BrowserChk.Enabled = true;
                        LogChk.Checked = Settings.Default.LogChk_Cfg;
                        LogChk.Enabled = true;
                        Shift_JIS.Checked = Settings.Default.Shift_JIS_Cfg;
                        UTF8.Checked = Settings.Default.UTF8_Cfg;
                        Shift_JIS.Enabled = true;
                        UTF8.Enabled = true;

                        SavePathBox.Text = Settings.Default.SavePath_Cfg;
                        KeywordBox.Text = Settings.Default.KeywordBox_Cfg;
                    }
                    break;

                // Clearing stop_flag here means a Stop from an earlier run, or one set in no run,
                // does not end the new run at its first wait.
                case START:
                    SavePathBox.Enabled = false;
                    TimerSetBox.Enabled = false;

                    ImgNumSetBox.Enabled = false;

                    ImgTypeChkJpg.Enabled = false;
                    ImgTypeChkPng.Enabled = false;
                    ImgTypeChkGif.Enabled = false;
                    ImgTypeChkBmp.Enabled = false;

                    LicenseFilterBox.Enabled = false;

                    SizeFilterBox.Enabled = false;

                    TypeFilterBox.Enabled = false;

                    BrowserChk.Enabled = false;

                    LogChk.Enabled = false;
                    Shift_JIS.Enabled = false;
                    UTF8.Enabled = false;

                    KeywordBox.Enabled = false;

                    StartButton.Enabled = false;
                    StartButton.Text = "処理中";
                    StopButton.Enabled = true;
                    KwClrButton.Enabled = false;

                    PasswordInput.Enabled = false;

                    stop_flag = false;
                    break;

                // Re-enables only what the level unlocked. At level 0 the settings stay locked,
                // while path, keywords, Start and the password menu come back.
                case STOP:
                    if ((pass_level & PASSLV_NML) != 0)
                    {
                        TimerSetBox.Enabled = true;
                        ImgNumSetBox.Enabled = true;
                        BrowserChk.Enabled = true;
                        LogChk.Enabled = true;
                        Shift_JIS.Enabled = true;
                        UTF8.Enabled = true;
                    }

                    if ((pass_level & PASSLV_TOP) != 0)
                    {
                        TimerSetBox.Enabled = true;
                        ImgNumSetBox.Enabled = true;

                        ImgTypeChkJpg.Enabled = true;
                        ImgTypeChkPng.Enabled = true;
                        ImgTypeChkGif.Enabled = true;
                        ImgTypeChkBmp.Enabled = true;

                        LicenseFilterBox.Enabled = true;

                        SizeFilterBox.Enabled = true;

                        TypeFilterBox.Enabled = true;

                        BrowserChk.Enabled = true;
                        LogChk.Enabled = true;
                        Shift_JIS.Enabled = true;
                        UTF8.Enabled = true;
                    }

                    SavePathBox.Enabled = true;
                    KeywordBox.Enabled = true;

                    StartButton.Enabled = true;
                    StartButton.Text = "処理開始";
                    StopButton.Enabled = false;
                    KwClrButton.Enabled = true;

                    PasswordInput.Enabled = true;
                    break;
            }
            // Repaints at once, because the run that follows START keeps the UI thread busy.
            Refresh();
        }

        /// <summary>
        /// Waits timer seconds in one-second sleeps, pumping messages before each sleep and
        /// checking stop_flag after it. It returns true as soon as a stop is seen and false once
        /// the full wait ends, or at once for 0. Example: Stop clicked during the first sleep of
        /// Wait_Timer(3) is handled in the second DoEvents, so it returns true after 2 seconds.
        /// </summary>
        private bool Wait_Timer(int timer)
        {
            while (timer-- > 0)
            {
                Application.DoEvents();
                Thread.Sleep(1000);
                if (stop_flag) return true;
            }
            return false;
        }
    }
}
