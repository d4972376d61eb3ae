/*
 * Runs a Google image search from a WinForms window and saves the images it finds.
 * StartButton_Click checks the inputs and builds the query from the filter arrays. For each
 * keyword it then steers Chrome through Selenium: it clicks result tiles, reads the preview image
 * address and saves the file through WebReq.GetData. The whole run stays on the UI thread;
 * Wait_Timer pumps messages while it sleeps, so the Stop button or closing the window can set
 * stop_flag, which every wait checks. At load, pass_level is derived from a fetched string, and
 * ControlSwitch uses it to decide which settings are restored from Properties.Settings and which
 * stay locked.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Diagnostics;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium;

namespace ImageAcquisition
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Shown in Version_MenuItem when the form loads.
        /// </summary>
        public const string VERSION = "01.02";
        public const string MANUAL_PAGE = "https://mellevia.net/imageacquisition-manual";
        /// <summary>
        /// Mode values for ControlSwitch; its switch matches them one at a time, so they are never
        /// combined.
        /// </summary>
        public const int LOAD = 1;
        public const int START = 2;
        public const int STOP = 4;
        /// <summary>
        /// XOR mask: each keyword flips lr_sw between 0 and 1, so consecutive keywords alternate
        /// between the two GOOGLE_URL entries.
        /// </summary>
        public const short SWITCH_FLAG = 1;
        /// <summary>
        /// Bit flags. StartButton_Click ORs in one per checked extension box, and ImgJudge sets the
        /// one for the extension it found; an image is kept when the two values share a bit.
        /// </summary>
        public const int JPG_IMG = 1;
        public const int PNG_IMG = 2;
        public const int GIF_IMG = 4;
        public const int BMP_IMG = 8;
        /// <summary>
        /// Values for pass_level; ControlSwitch tests them as bits, but this code only ever assigns
        /// 0, PASSLV_NML or PASSLV_TOP, so at most one unlocking branch runs.
        /// </summary>
        public const int PASSLV_NML = 1;
        public const int PASSLV_TOP = 2;

        /// <summary>
        /// Set by the Stop button and by FormClosing, cleared by ControlSwitch(START), and read
        /// only by Wait_Timer.
        /// </summary>
        public bool stop_flag;
        /// <summary>
        /// Indexed by lr_sw, which alternates 0 and 1 across keywords.
        /// </summary>
        public readonly string[] GOOGLE_URL = new string[2] {
            "https://www.google.com/search?q=",
            "https://www.google.co.jp/search?q="
        };
        /// <summary>
        /// Indexed by LicenseFilterBox.SelectedIndex, so the order must match that combo box's
        /// items; the empty first entry adds no tbs term.
        /// </summary>
        public readonly string[] FILTER_IMG = new string[5] {
            "",
            "sur:fmc",
            "sur:fc",
            "sur:fm",
            "sur:f"
        };
        /// <summary>
        /// Indexed by SizeFilterBox.SelectedIndex; it must stay in the same order as that box's
        /// four items.
        /// </summary>
        public readonly string[] SIZE_IMG = new string[4] {
            "",
            "isz:l",
            "isz:m",
            "isz:i"
        };
        /// <summary>
        /// Indexed by TypeFilterBox.SelectedIndex; it must stay in the same order as that box's six
        /// items.
        /// </summary>
        public readonly string[] TYPE_IMG = new string[6] {
            "",
            "itp:face",
            "itp:photo",
            "itp:clipart",
            "itp:lineart",
            "itp:animated"
        };
        /// <summary>
        /// Stays 0 until MainForm_Load or PasswordInput_Click matches a converted password against
        /// ld_passlist.
        /// </summary>
        public int pass_level = 0;
        /// <summary>
        /// Filled by MainForm_Load from the fetched string; only entries 0 and 1 are read. It stays
        /// unset if the load closes the form early.
        /// </summary>
        private List<string> ld_passlist;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the whole acquisition synchronously. Checks are made in order: empty path, missing
        /// folder, empty keywords, no extension checked. Only the first failure is reported, and
        /// nothing starts until all pass.
        /// </summary>
        private void StartButton_Click(object sender, EventArgs e)
        {
            if (SavePathBox.Text == "")
            {
                MessageBox.Show(this, "保存先フォルダが入力されていません。",
                                "エラー", MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            else if (!Directory.Exists(SavePathBox.Text))
            {
                MessageBox.Show(this, "保存先フォルダが正しくありません。",
                                "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (KeywordBox.Text == "")
            {
                MessageBox.Show(this, "キーワードが入力されていません。",
                                "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // For example, with .jpg and .gif checked, imgExtFlag is 1 | 4 = 5.
                int imgExtFlag = 0;
                if (ImgTypeChkJpg.Checked) imgExtFlag |= JPG_IMG;
                if (ImgTypeChkPng.Checked) imgExtFlag |= PNG_IMG;
                if (ImgTypeChkGif.Checked) imgExtFlag |= GIF_IMG;
                if (ImgTypeChkBmp.Checked) imgExtFlag |= BMP_IMG;
                if (imgExtFlag == 0)
                {
                    MessageBox.Show(this, "画像の種類が選択されていません。",
                                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Must come before the loop: START clears stop_flag, so an earlier Stop click
                    // does not end this run at its first wait.
                    ControlSwitch(START);

                    // Inputs are copied now because ControlSwitch(START) has locked the controls,
                    // and later reads would see the same values anyway.
                    String s_path = SavePathBox.Text;
                    bool s_code = UTF8.Checked;

                    int s_timer = Convert.ToInt32(TimerSetBox.Value);
                    int img_num = Convert.ToInt32(ImgNumSetBox.Value);
                    LogBox.Text = "";

                    KeywordGet kwarray = new KeywordGet();
                    List<string> strList = kwarray.KeywordArray(KeywordBox.Text);
                    // Joins the non-empty filter terms with commas. License index 1, size index 2
                    // and type index 0 give "&tbm=isch&tbs=sur:fmc,isz:m". With all three at index
                    // 0 the result is just "&tbm=isch".
                    string urlAttach = FILTER_IMG[LicenseFilterBox.SelectedIndex];
                    if (SIZE_IMG[SizeFilterBox.SelectedIndex] != "")
                    {
                        if (urlAttach == "") urlAttach = SIZE_IMG[SizeFilterBox.SelectedIndex];
                        else urlAttach += "," + SIZE_IMG[SizeFilterBox.SelectedIndex];
                    }
                    if (TYPE_IMG[TypeFilterBox.SelectedIndex] != "")
                    {
                        if (urlAttach == "") urlAttach = TYPE_IMG[TypeFilterBox.SelectedIndex];
                        else urlAttach += "," + TYPE_IMG[TypeFilterBox.SelectedIndex];
                    }
                    if (urlAttach == "") urlAttach = "&tbm=isch";
                    else urlAttach = "&tbm=isch&tbs=" + urlAttach;

                    // The browser runs incognito, and headless only when BrowserChk is checked.
                    ChromeOptions options = new ChromeOptions();
                    options.AddArgument("--incognito");
                    if (BrowserChk.Checked) options.AddArgument("--headless");
                    // The driver executable is looked for in the folder of the running program.
                    ChromeDriver driver = new ChromeDriver(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) , options);
                    // Starts at 1 so the first XOR makes it 0, giving the first keyword
                    // GOOGLE_URL[0].
                    short lr_sw = 1;
                    bool abort_flag = false;
                    // The finally block re-enables the controls and quits the browser even when a
                    // Selenium call or a download throws out of the loop.
                    try {
                        foreach (string keyword in strList)
                        {
                            lr_sw ^= SWITCH_FLAG;
                            driver.Url = GOOGLE_URL[lr_sw] + Uri.EscapeDataString(keyword) + urlAttach;
                            int success_num = 0;
                            int img_element = 0;
                            // A keyword ends after img_num saved images or after 100 result tiles
                            // have been tried, whichever comes first.
                            while ((success_num < img_num) && (img_element < 100)) {
                                img_element++;
                                int loop_cnt = 0;
                                bool w_flag = false;
                                while (true) {
                                    try {
                                        // Tiles are addressed by a 1-based position in the results
                                        // grid; the click opens the preview pane read below.
                                        driver.FindElementByXPath("//*[@id='islrg']/div[1]/div[" + img_element + "]/a[1]").Click();
                                        w_flag = true;
                                        break;
                                    }
                                    catch (Exception) {
                                        try {
                                            // Runs only when the tile click failed. If the
                                            // reCAPTCHA status element is found, the run is
                                            // abandoned; if the lookup throws, the page is treated
                                            // as still loading or out of tiles.
                                            driver.FindElementByXPath("//*[@id='recaptcha-accessible-status']");
                                            MessageBox.Show(this, "\"" + keyword + "\"の処理中にエラーが発生しました。\r\n" +
                                                                  "「reCAPTCHA による確認」により処理を中断しました。\r\n" +
                                                                  "時間をおいて再度試してください。",
                                                                  "エラー#0001", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            abort_flag = true;
                                            break;
                                        }
                                        catch (Exception) {
                                            // Only the first tile is retried, once a second for up
                                            // to 30 tries while the page loads; a missing later
                                            // tile means the results have run out, so the keyword
                                            // ends.
                                            if ((img_element > 1) || (++loop_cnt > 30)) {
                                                break;
                                            }
                                            if (Wait_Timer(1)) { break; }
                                        }
                                    }
                                }
                                // Reached with w_flag false after a reCAPTCHA abort, out of tiles,
                                // or a stop during a retry wait; any of these ends this keyword.
                                if (!w_flag) break;
                                // Gives the preview pane three seconds to load before its image is
                                // read.
                                if (Wait_Timer(3)) break;

                                string img_src = "";
                                loop_cnt = 0;
                                string img_ext_temp = "";
                                while (true) {
                                    try {
                                        // Reads the src of the large preview image; the retry loop
                                        // allows four attempts about a second apart.
                                        img_src = driver.FindElementByXPath("//*[@id='Sva75c']/div/div/div[3]/div[2]/c-wiz/div[1]/div[1]/div/div[2]/a/img").GetAttribute("src");
                                        // Takes everything from the last dot. "…/cat.photo.jpg"
                                        // gives ".jpg". A src with no dot makes Substring throw,
                                        // and a tail longer than five characters is rejected the
                                        // same way, so both lead to a retry.
                                        img_ext_temp = img_src.Substring(img_src.LastIndexOf("."), img_src.Length - img_src.LastIndexOf("."));
                                        if (img_ext_temp.Length > 5) throw new Exception();
                                        break;
                                    }
                                    catch (Exception) {
                                        if (++loop_cnt > 3) {
                                            break;
                                        }
                                        if (Wait_Timer(1)) { break; }
                                    }
                                }

                                // A tile whose extension never resolved leaves img_ext_temp as no
                                // listed extension, so ImgJudge rejects it and the next tile is
                                // tried.
                                if (ImgJudge(imgExtFlag, img_ext_temp)) {
                                    loop_cnt = 0;
                                    while (img_src != "") {
                                        // Result blocks the UI thread until the download task
                                        // ends. A failed download throws there, and the request is
                                        // retried up to six times in all.
                                        Task<string> TaskWebReq = WebReq.GetData(keyword, img_src, s_path);
                                        try {
                                            // The text returned by GetData leads the log line.
                                            LogBox.Text += TaskWebReq.Result + "(" + img_src + ")を保存しました。\r\n";
                                            success_num++;
                                            break;
                                        }
                                        catch (Exception) {
                                            if (++loop_cnt > 5) {
                                                break;
                                            }
                                            if (Wait_Timer(1)) { break; }
                                        }
                                    }
                                }
                            }
                            // An abort skips the summary line and the wait between keywords.
                            if (abort_flag) break;
                            if (success_num > 0) {
                                LogBox.Text += "【" + keyword + "】の画像を" + success_num + "枚取得しました。\r\n";
                            }
                            else {
                                LogBox.Text += "【" + keyword + "】の画像はみつかりませんでした。\r\n";
                            }

                            // Waits between keywords, including after the last one. A stop during
                            // the wait ends the run.
                            if (Wait_Timer(s_timer)) break;
                        }
                    }
                    finally {
                        // Runs before Quit, so the buttons return even if quitting the browser
                        // throws.
                        ControlSwitch(STOP);
                        driver.Quit();
                    }
                    // Appends the log only after the browser is closed and the controls are
                    // re-enabled.
                    if (LogChk.Checked) LogResult(s_path, s_code);
                    // A window closed during the run has nothing left to show the message on.
                    if (!IsDisposed) MessageBox.Show(this, "処理を終了しました。", "処理の終了", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
        }

        /// <summary>
        /// Takes effect at the next Wait_Timer check, which can be up to a second away; the
        /// Selenium and download calls themselves are not interrupted.
        /// </summary>
        private void StopButton_Click(object sender, EventArgs e) {
            stop_flag = true;
        }

        private void KeywordClr_Click(object sender, EventArgs e) {
            KeywordBox.Text = "";
        }

        /// <summary>
        /// The dialog opens at the desktop. Cancel leaves SavePathBox unchanged.
        /// </summary>
        private void SavePathButton_Click(object sender, EventArgs e) {
            using (var fbd = new FolderBrowserDialog()) {
                fbd.Description = "フォルダを指定してください。";
                fbd.RootFolder = Environment.SpecialFolder.Desktop;
                fbd.ShowNewFolderButton = true;
                if (fbd.ShowDialog(this) == DialogResult.OK) {
                    SavePathBox.Text = fbd.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Enforces the keyword limit as the text is typed or pasted. Everything from the first
        /// character of line index KEYWORD_MAX to the end is removed, so only the first KEYWORD_MAX
        /// lines remain.
        /// </summary>
        private void KeywordBox_TextChanged(object sender, EventArgs e) {
            int rcnt = KeywordBox.Lines.Length;
            // A cut that leaves only the hundredth line's break stops here: an empty SelectedText
            // would raise TextChanged again without end.
            if ((rcnt > KeywordGet.KEYWORD_MAX) && (KeywordBox.GetFirstCharIndexFromLine(KeywordGet.KEYWORD_MAX) < KeywordBox.TextLength)) {
                KeywordBox.Select(KeywordBox.GetFirstCharIndexFromLine(KeywordGet.KEYWORD_MAX),
                                    KeywordBox.TextLength - KeywordBox.GetFirstCharIndexFromLine(KeywordGet.KEYWORD_MAX));
                KeywordBox.SelectedText = "";
            }
        }

        /// <summary>
        /// Maps the extension to one flag bit; only all-lower or all-upper forms match. For example
        /// ".Jpg" sets no bit and so is always rejected.
        /// </summary>
        private bool ImgJudge(int img_ext, string img_ext_temp) {
            int img_temp = 0;
            if ((img_ext_temp == ".jpg") || (img_ext_temp == ".jpeg") || (img_ext_temp == ".JPG") || (img_ext_temp == ".JPEG")) {
                img_temp |= JPG_IMG;
            }
            else if ((img_ext_temp == ".png") || (img_ext_temp == ".PNG")) {
                img_temp |= PNG_IMG;
            }
            else if ((img_ext_temp == ".gif") || (img_ext_temp == ".GIF")) {
                img_temp |= GIF_IMG;
            }
            else if ((img_ext_temp == ".bmp") || (img_ext_temp == ".BMP")) {
                img_temp |= BMP_IMG;
            }
            // With imgExtFlag 5 (.jpg and .gif), ".png" sets bit 2 and 5 & 2 = 0, so the image is
            // skipped.
            if ((img_ext & img_temp) != 0) return true;
            else return false;
        }

        /// <summary>
        /// code true means UTF-8 (the UTF8 radio button); otherwise Shift_JIS is used.
        /// </summary>
        private void LogResult(string path, bool code) {
            Encoding enc = Encoding.GetEncoding("Shift_JIS");
            if (code) { enc = Encoding.GetEncoding("utf-8"); }
            // The file sits in the chosen save folder and is opened for append, so each run adds
            // to earlier logs.
            path += @"\Download log.txt";
            using (StreamWriter writer = new StreamWriter(path, true, enc)) {
                writer.Write(LogBox.Text);
                writer.Close();
            }
        }

        /// <summary>
        /// Opens MANUAL_PAGE with the system's default handler.
        /// </summary>
        private void MethodOfOperation_Click(object sender, EventArgs e) {
            Process.Start(MANUAL_PAGE);
        }

        /// <summary>
        /// Shows the password dialog modally, then reads input_pass after it closes.
        /// </summary>
        private void PasswordInput_Click(object sender, EventArgs e) {
            string inputPass;
            using (var psdfm = new PasswordForm()) {
                psdfm.ShowDialog(this);
                inputPass = psdfm.input_pass;
            }
            string convPass = "";
            // Only a non-empty input is converted; an empty one is compared unconverted.
            if (inputPass != "") {
                SecretConversion convert = new SecretConversion();
                convPass = convert.PassConvert(inputPass);
            }
            // A match with the first list entry gives the normal level, and a match with the
            // second gives the top level. Any other input resets the level to 0 and shows an
            // error.
            if (convPass == ld_passlist[0]) {
                pass_level = PASSLV_NML;
            }
            else if (convPass == ld_passlist[1]) {
                pass_level = PASSLV_TOP;
            }
            else {
                pass_level = 0;
                MessageBox.Show(this, "パスワードが間違っています。", "エラー",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The input is stored even when it did not match, so the next launch compares the same
            // text again in MainForm_Load.
            Properties.Settings.Default.Password_Cfg = inputPass;
            Properties.Settings.Default.Save();
            // Reapplies the lock state for the new level. A nonzero level also reloads the saved
            // path and keywords into their boxes.
            ControlSwitch(LOAD);
        }

        /// <summary>
        /// Order matters: the OS check, then the fetched string, then the password comparison, and
        /// last ControlSwitch(LOAD), which needs pass_level set.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e) {
            ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
            int ntv = 0;
            // Keeps the BuildNumber of the last instance returned by the WMI query.
            foreach (ManagementObject mo in mc.GetInstances()) {
                ntv = Convert.ToInt32(mo["BuildNumber"]);
            }
            // Builds below 7600 close the form. Builds from 7600 to 9199 get TLS 1.1 and 1.2 added
            // to the protocols allowed for web requests.
            if (ntv < 7600) {
                MessageBox.Show(this, "お使いのパソコンでは、ご利用できません。",
                                "ご利用不可", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Close();
                return;
            }
            else if (ntv < 9200) {
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }
            string pw_cfg = Properties.Settings.Default.Password_Cfg;
            Version_MenuItem.Text = "バージョン:" + VERSION;
            Copyright_MenuItem.Text = "© 2020 mellevia";
            Apache_MenuItem.Text = "This software includes the work that is distributed in the Apache License 2.0";

            string enc_str = null;
            int try_cnt = 0;
            // Retries the fetch. Each failure waits 10 seconds, and the fourth failure shows an
            // error and closes the form.
            while (enc_str == null) {
                Task<string> TaskWebReq = WebReq.GetEncryption();
                try {
                    enc_str = TaskWebReq.Result;
                }
                catch (Exception) {
                    Wait_Timer(10);
                    if (++try_cnt > 3) {
                        MessageBox.Show(this, "起動時の初期化に失敗しました。\r\n" +
                                              "アプリケーションを再起動してください。",
                                              "エラー#0000", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Close();
                        return;
                    }
                }
            }

            string convPass = "";
            // Same conversion as PasswordInput_Click, applied to the password stored in the
            // settings.
            if (pw_cfg != "") {
                SecretConversion convert = new SecretConversion();
                convPass = convert.PassConvert(pw_cfg);
            }
            PassGet passarray = new PassGet();
            ld_passlist = passarray.PassArray(enc_str);
            // Same mapping as in PasswordInput_Click, except that a mismatch here is silent.
            if (convPass == ld_passlist[0]) {
                pass_level = PASSLV_NML;
            }
            else if (convPass == ld_passlist[1]) {
                pass_level = PASSLV_TOP;
            }
            else {
                pass_level = 0;
            }
            // Sets the initial control state; it runs only after a successful fetch.
            ControlSwitch(LOAD);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            // A run under way stops at its next wait and quits the browser.
            stop_flag = true;
            // Settings are saved only at a nonzero level, because only such levels restore them in
            // ControlSwitch(LOAD).
            if (pass_level != 0) {
                Properties.Settings.Default.IntervalTimer_Cfg = TimerSetBox.Value;
                Properties.Settings.Default.ImgNum_Cfg = ImgNumSetBox.Value;

                Properties.Settings.Default.JpgChk_Cfg = ImgTypeChkJpg.Checked;
                Properties.Settings.Default.PngChk_Cfg = ImgTypeChkPng.Checked;
                Properties.Settings.Default.GifChk_Cfg = ImgTypeChkGif.Checked;
                Properties.Settings.Default.BmpChk_Cfg = ImgTypeChkBmp.Checked;
                Properties.Settings.Default.LicenseFilter_Cfg = LicenseFilterBox.SelectedIndex;
                Properties.Settings.Default.SizeFilter_Cfg = SizeFilterBox.SelectedIndex;
                Properties.Settings.Default.TypeFilter_Cfg = TypeFilterBox.SelectedIndex;
                Properties.Settings.Default.BrowserChk_Cfg = BrowserChk.Checked;

                Properties.Settings.Default.LogChk_Cfg = LogChk.Checked;
                Properties.Settings.Default.Shift_JIS_Cfg = Shift_JIS.Checked;
                Properties.Settings.Default.UTF8_Cfg = UTF8.Checked;

                Properties.Settings.Default.SavePath_Cfg = SavePathBox.Text;
                Properties.Settings.Default.KeywordBox_Cfg = KeywordBox.Text;
                
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Sets which controls are enabled for each stage. Refresh at the end repaints at once,
        /// because StartButton_Click holds the message loop between waits.
        /// </summary>
        private void ControlSwitch(int mode) {
            switch (mode) {
                // First forces the locked defaults (timer 30, count 1, all extensions, license
                // index 1) and disables those controls. The level branches then restore the saved
                // values and unlock them.
                case LOAD:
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

                    // The normal level unlocks the timer, the count (capped at 10), the browser
                    // and log options, and restores the path and keywords. The extension and
                    // filter choices stay locked at their defaults.
                    if ((pass_level & PASSLV_NML) != 0) {
                        TimerSetBox.Value = Properties.Settings.Default.IntervalTimer_Cfg;
                        TimerSetBox.Enabled = true;
                        // Maximum may be 10 already, so a stored count of up to 50 is held to 10
                        // before Value is set and Maximum is lowered.
                        ImgNumSetBox.Value = Math.Min(Properties.Settings.Default.ImgNum_Cfg, 10);
                        ImgNumSetBox.Maximum = 10;
                        ImgNumSetBox.Enabled = true;
                        BrowserChk.Checked = Properties.Settings.Default.BrowserChk_Cfg;
                        BrowserChk.Enabled = true;

                        LogChk.Checked = Properties.Settings.Default.LogChk_Cfg;
                        Shift_JIS.Checked = Properties.Settings.Default.Shift_JIS_Cfg;
                        UTF8.Checked = Properties.Settings.Default.UTF8_Cfg;
                        LogChk.Enabled = true;
                        Shift_JIS.Enabled = true;
                        UTF8.Enabled = true;

                        SavePathBox.Text = Properties.Settings.Default.SavePath_Cfg;
                        KeywordBox.Text = Properties.Settings.Default.KeywordBox_Cfg;
                    }
                    // The top level unlocks every setting. Maximum is raised to 50 before Value is
                    // set, because a stored count above the current maximum would throw.
                    if ((pass_level & PASSLV_TOP) != 0) {
                        TimerSetBox.Value = Properties.Settings.Default.IntervalTimer_Cfg;
                        TimerSetBox.Enabled = true;
                        ImgNumSetBox.Maximum = 50;
                        ImgNumSetBox.Value = Properties.Settings.Default.ImgNum_Cfg;
                        ImgNumSetBox.Enabled = true;
                        ImgTypeChkJpg.Checked = Properties.Settings.Default.JpgChk_Cfg;
                        ImgTypeChkPng.Checked = Properties.Settings.Default.PngChk_Cfg;
                        ImgTypeChkGif.Checked = Properties.Settings.Default.GifChk_Cfg;
                        ImgTypeChkBmp.Checked = Properties.Settings.Default.BmpChk_Cfg;
                        ImgTypeChkJpg.Enabled = true;
                        ImgTypeChkPng.Enabled = true;
                        ImgTypeChkGif.Enabled = true;
                        ImgTypeChkBmp.Enabled = true;
                        LicenseFilterBox.SelectedIndex = Properties.Settings.Default.LicenseFilter_Cfg;
                        LicenseFilterBox.Enabled = true;
                        SizeFilterBox.SelectedIndex = Properties.Settings.Default.SizeFilter_Cfg;
                        SizeFilterBox.Enabled = true;
                        TypeFilterBox.SelectedIndex = Properties.Settings.Default.TypeFilter_Cfg;
                        TypeFilterBox.Enabled = true;
                        BrowserChk.Checked = Properties.Settings.Default.BrowserChk_Cfg;
                        BrowserChk.Enabled = true;

                        LogChk.Checked = Properties.Settings.Default.LogChk_Cfg;
                        LogChk.Enabled = true;
                        Shift_JIS.Checked = Properties.Settings.Default.Shift_JIS_Cfg;
                        UTF8.Checked = Properties.Settings.Default.UTF8_Cfg;
                        Shift_JIS.Enabled = true;
                        UTF8.Enabled = true;

                        SavePathBox.Text = Properties.Settings.Default.SavePath_Cfg;
                        KeywordBox.Text = Properties.Settings.Default.KeywordBox_Cfg;
                    }
                    break;
                // Locks every input for the run and enables only Stop.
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
                    // Clearing the flag here is what lets a new run start after an earlier Stop or
                    // an earlier close attempt.
                    stop_flag = false;
                    break;
                // Re-enables the same controls that LOAD unlocked for the current level; the
                // values are left as they are.
                case STOP:
                    if ((pass_level & PASSLV_NML) != 0) {
                        TimerSetBox.Enabled = true;
                        ImgNumSetBox.Enabled = true;
                        BrowserChk.Enabled = true;

                        LogChk.Enabled = true;
                        Shift_JIS.Enabled = true;
                        UTF8.Enabled = true;
                    }
                    if ((pass_level & PASSLV_TOP) != 0) {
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
                default:
                    break;
            }
            this.Refresh();
        }

        /// <summary>
        /// Waits a whole number of seconds while keeping the window responsive. It returns true as
        /// soon as stop_flag is seen and false once the time runs out; 0 or less returns false at
        /// once.
        /// </summary>
        private bool Wait_Timer(int timer) {
            while (timer-- > 0) {
                // Pumping messages before each sleep is what lets a Stop click or a close take
                // effect during a run.
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(1000);
                // Checked after each sleep. For example, in Wait_Timer(3) with Stop pressed during
                // the first second, the click is handled by the second DoEvents and true is
                // returned after about two seconds.
                if (stop_flag) return true;
            }
            return false;
        }
    }
}
