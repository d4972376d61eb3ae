namespace ImageAcquisition
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.MenuStrip = new System.Windows.Forms.MenuStrip();
            this.MenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.MethodOfOperation = new System.Windows.Forms.ToolStripMenuItem();
            this.VersionInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.Version_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Copyright_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Apache_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasswordInput = new System.Windows.Forms.ToolStripMenuItem();
            this.StartButton = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.TimerLabel1 = new System.Windows.Forms.Label();
            this.ImgNumLabel1 = new System.Windows.Forms.Label();
            this.TimerLabel2 = new System.Windows.Forms.Label();
            this.TimerSetBox = new System.Windows.Forms.NumericUpDown();
            this.ImgNumSetBox = new System.Windows.Forms.NumericUpDown();
            this.ImgNumLabel2 = new System.Windows.Forms.Label();
            this.SavePathLabel = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.KeywordLabel = new System.Windows.Forms.Label();
            this.ImgTypeLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SavePathBox = new System.Windows.Forms.TextBox();
            this.KeywordBox = new System.Windows.Forms.TextBox();
            this.SavePathButton = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.TypeFilterBox = new System.Windows.Forms.ComboBox();
            this.SizeFilterBox = new System.Windows.Forms.ComboBox();
            this.LicenseFilterBox = new System.Windows.Forms.ComboBox();
            this.ImgTypeChkBmp = new System.Windows.Forms.CheckBox();
            this.ImgTypeChkGif = new System.Windows.Forms.CheckBox();
            this.ImgTypeChkPng = new System.Windows.Forms.CheckBox();
            this.BrowserChk = new System.Windows.Forms.CheckBox();
            this.ImgTypeChkJpg = new System.Windows.Forms.CheckBox();
            this.KwClrButton = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.UTF8 = new System.Windows.Forms.RadioButton();
            this.Shift_JIS = new System.Windows.Forms.RadioButton();
            this.LogChk = new System.Windows.Forms.CheckBox();
            this.LogBox = new System.Windows.Forms.TextBox();
            this.MenuStrip.SuspendLayout();
            this.TimerSetBox.BeginInit();
            this.ImgNumSetBox.BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuStrip
            // 
            this.MenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemHelp});
            this.MenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new System.Drawing.Size(806, 28);
            this.MenuStrip.TabIndex = 14;
            this.MenuStrip.Text = "menuStrip1";
            // 
            // MenuItemHelp
            // 
            this.MenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MethodOfOperation,
            this.VersionInfo,
            this.PasswordInput});
            this.MenuItemHelp.Name = "MenuItemHelp";
            this.MenuItemHelp.Size = new System.Drawing.Size(58, 24);
            this.MenuItemHelp.Text = "ヘルプ";
            // 
            // MethodOfOperation
            // 
            this.MethodOfOperation.Name = "MethodOfOperation";
            this.MethodOfOperation.Size = new System.Drawing.Size(224, 26);
            this.MethodOfOperation.Text = "操作方法";
            this.MethodOfOperation.Click += new System.EventHandler(this.MethodOfOperation_Click);
            // 
            // VersionInfo
            // 
            this.VersionInfo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Version_MenuItem,
            this.Copyright_MenuItem,
            this.Apache_MenuItem});
            this.VersionInfo.Name = "VersionInfo";
            this.VersionInfo.Size = new System.Drawing.Size(224, 26);
            this.VersionInfo.Text = "バージョン情報";
            // 
            // Version_MenuItem
            // 
            this.Version_MenuItem.Name = "Version_MenuItem";
            this.Version_MenuItem.Size = new System.Drawing.Size(157, 26);
            this.Version_MenuItem.Text = "Version";
            // 
            // Copyright_MenuItem
            // 
            this.Copyright_MenuItem.Name = "Copyright_MenuItem";
            this.Copyright_MenuItem.Size = new System.Drawing.Size(157, 26);
            this.Copyright_MenuItem.Text = "Copyright";
            // 
            // Apache_MenuItem
            // 
            this.Apache_MenuItem.Name = "Apache_MenuItem";
            this.Apache_MenuItem.Size = new System.Drawing.Size(157, 26);
            this.Apache_MenuItem.Text = "Apache";
            // 
            // PasswordInput
            // 
            this.PasswordInput.Name = "PasswordInput";
            this.PasswordInput.Size = new System.Drawing.Size(224, 26);
            this.PasswordInput.Text = "パスワード入力";
            this.PasswordInput.Click += new System.EventHandler(this.PasswordInput_Click);
            // 
            // StartButton
            // 
            this.StartButton.Location = new System.Drawing.Point(405, 334);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new System.Drawing.Size(350, 46);
            this.StartButton.TabIndex = 1;
            this.StartButton.Text = "処理開始";
            this.StartButton.UseVisualStyleBackColor = true;
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // StopButton
            // 
            this.StopButton.Location = new System.Drawing.Point(405, 386);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(172, 46);
            this.StopButton.TabIndex = 2;
            this.StopButton.Text = "処理停止";
            this.StopButton.UseVisualStyleBackColor = true;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // TimerLabel1
            // 
            this.TimerLabel1.AutoSize = true;
            this.TimerLabel1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.TimerLabel1.Location = new System.Drawing.Point(15, 70);
            this.TimerLabel1.Name = "TimerLabel1";
            this.TimerLabel1.Size = new System.Drawing.Size(149, 15);
            this.TimerLabel1.TabIndex = 1;
            this.TimerLabel1.Text = "インターバルタイマ設定";
            this.toolTip.SetToolTip(this.TimerLabel1, "10～120秒の間で指定可");
            // 
            // ImgNumLabel1
            // 
            this.ImgNumLabel1.AutoSize = true;
            this.ImgNumLabel1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.ImgNumLabel1.Location = new System.Drawing.Point(15, 126);
            this.ImgNumLabel1.Name = "ImgNumLabel1";
            this.ImgNumLabel1.Size = new System.Drawing.Size(161, 15);
            this.ImgNumLabel1.TabIndex = 1;
            this.ImgNumLabel1.Text = "取得する画像枚数設定";
            this.toolTip.SetToolTip(this.ImgNumLabel1, "上位版：1～50枚の間で指定可\r\n通常版：1～10枚の間で指定可");
            // 
            // TimerLabel2
            // 
            this.TimerLabel2.AutoSize = true;
            this.TimerLabel2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            this.TimerLabel2.Location = new System.Drawing.Point(92, 91);
            this.TimerLabel2.Name = "TimerLabel2";
            this.TimerLabel2.Size = new System.Drawing.Size(22, 15);
            this.TimerLabel2.TabIndex = 1;
            this.TimerLabel2.Text = "秒";
            // 
            // TimerSetBox
            // 
            this.TimerSetBox.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TimerSetBox.Location = new System.Drawing.Point(18, 88);
            this.TimerSetBox.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.TimerSetBox.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TimerSetBox.Name = "TimerSetBox";
            this.TimerSetBox.Size = new System.Drawing.Size(68, 22);
            this.TimerSetBox.TabIndex = 6;
            this.TimerSetBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TimerSetBox.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // ImgNumSetBox
            // 
            this.ImgNumSetBox.Location = new System.Drawing.Point(18, 144);
            this.ImgNumSetBox.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.ImgNumSetBox.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ImgNumSetBox.Name = "ImgNumSetBox";
            this.ImgNumSetBox.Size = new System.Drawing.Size(68, 22);
            this.ImgNumSetBox.TabIndex = 7;
            this.ImgNumSetBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ImgNumSetBox.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // ImgNumLabel2
            // 
            this.ImgNumLabel2.AutoSize = true;
            this.ImgNumLabel2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            this.ImgNumLabel2.Location = new System.Drawing.Point(92, 147);
            this.ImgNumLabel2.Name = "ImgNumLabel2";
            this.ImgNumLabel2.Size = new System.Drawing.Size(22, 15);
            this.ImgNumLabel2.TabIndex = 1;
            this.ImgNumLabel2.Text = "枚";
            // 
            // SavePathLabel
            // 
            this.SavePathLabel.AutoSize = true;
            this.SavePathLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.SavePathLabel.Location = new System.Drawing.Point(15, 14);
            this.SavePathLabel.Name = "SavePathLabel";
            this.SavePathLabel.Size = new System.Drawing.Size(100, 15);
            this.SavePathLabel.TabIndex = 1;
            this.SavePathLabel.Text = "保存先の指定";
            this.toolTip.SetToolTip(this.SavePathLabel, "保存先のフォルダーパスを指定");
            // 
            // KeywordLabel
            // 
            this.KeywordLabel.AutoSize = true;
            this.KeywordLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.KeywordLabel.Location = new System.Drawing.Point(402, 14);
            this.KeywordLabel.Name = "KeywordLabel";
            this.KeywordLabel.Size = new System.Drawing.Size(115, 15);
            this.KeywordLabel.TabIndex = 1;
            this.KeywordLabel.Text = "キーワードの指定";
            this.toolTip.SetToolTip(this.KeywordLabel, "最大100キーワードまで指定可。100を超えたキーワードは処理されません。\r\n複数指定する場合は改行区切りで登録してください。");
            // 
            // ImgTypeLabel
            // 
            this.ImgTypeLabel.AutoSize = true;
            this.ImgTypeLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.ImgTypeLabel.Location = new System.Drawing.Point(15, 182);
            this.ImgTypeLabel.Name = "ImgTypeLabel";
            this.ImgTypeLabel.Size = new System.Drawing.Size(142, 15);
            this.ImgTypeLabel.TabIndex = 1;
            this.ImgTypeLabel.Text = "取得する画像の種類";
            this.toolTip.SetToolTip(this.ImgTypeLabel, "取得したい画像の種類にチェックを入れる");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.label2.Location = new System.Drawing.Point(15, 238);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(143, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "ライセンスフィルタ設定";
            this.toolTip.SetToolTip(this.label2, "ライセンスフィルタを選択");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.label3.Location = new System.Drawing.Point(15, 294);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(121, 15);
            this.label3.TabIndex = 1;
            this.label3.Text = "サイズフィルタ設定";
            this.toolTip.SetToolTip(this.label3, "サイズフィルタを選択");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.label4.Location = new System.Drawing.Point(15, 350);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(118, 15);
            this.label4.TabIndex = 1;
            this.label4.Text = "タイプフィルタ設定";
            this.toolTip.SetToolTip(this.label4, "タイプフィルタを選択");
            // 
            // SavePathBox
            // 
            this.SavePathBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SavePathBox.Location = new System.Drawing.Point(18, 32);
            this.SavePathBox.Name = "SavePathBox";
            this.SavePathBox.Size = new System.Drawing.Size(330, 22);
            this.SavePathBox.TabIndex = 4;
            // 
            // KeywordBox
            // 
            this.KeywordBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.KeywordBox.Location = new System.Drawing.Point(405, 31);
            this.KeywordBox.Multiline = true;
            this.KeywordBox.Name = "KeywordBox";
            this.KeywordBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.KeywordBox.Size = new System.Drawing.Size(350, 297);
            this.KeywordBox.TabIndex = 0;
            this.KeywordBox.TextChanged += new System.EventHandler(this.KeywordBox_TextChanged);
            // 
            // SavePathButton
            // 
            this.SavePathButton.Location = new System.Drawing.Point(351, 31);
            this.SavePathButton.Margin = new System.Windows.Forms.Padding(0);
            this.SavePathButton.Name = "SavePathButton";
            this.SavePathButton.Size = new System.Drawing.Size(27, 26);
            this.SavePathButton.TabIndex = 5;
            this.SavePathButton.Text = "…";
            this.SavePathButton.UseVisualStyleBackColor = true;
            this.SavePathButton.Click += new System.EventHandler(this.SavePathButton_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 31);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(787, 471);
            this.tabControl1.TabIndex = 13;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.TypeFilterBox);
            this.tabPage1.Controls.Add(this.SizeFilterBox);
            this.tabPage1.Controls.Add(this.LicenseFilterBox);
            this.tabPage1.Controls.Add(this.ImgTypeChkBmp);
            this.tabPage1.Controls.Add(this.ImgTypeChkGif);
            this.tabPage1.Controls.Add(this.ImgTypeChkPng);
            this.tabPage1.Controls.Add(this.BrowserChk);
            this.tabPage1.Controls.Add(this.ImgTypeChkJpg);
            this.tabPage1.Controls.Add(this.SavePathLabel);
            this.tabPage1.Controls.Add(this.SavePathBox);
            this.tabPage1.Controls.Add(this.KeywordBox);
            this.tabPage1.Controls.Add(this.SavePathButton);
            this.tabPage1.Controls.Add(this.ImgNumSetBox);
            this.tabPage1.Controls.Add(this.TimerSetBox);
            this.tabPage1.Controls.Add(this.KwClrButton);
            this.tabPage1.Controls.Add(this.StopButton);
            this.tabPage1.Controls.Add(this.KeywordLabel);
            this.tabPage1.Controls.Add(this.StartButton);
            this.tabPage1.Controls.Add(this.TimerLabel1);
            this.tabPage1.Controls.Add(this.ImgNumLabel2);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.ImgTypeLabel);
            this.tabPage1.Controls.Add(this.ImgNumLabel1);
            this.tabPage1.Controls.Add(this.TimerLabel2);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(779, 442);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "設定・操作";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // TypeFilterBox
            // 
            this.TypeFilterBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TypeFilterBox.FormattingEnabled = true;
            this.TypeFilterBox.Items.AddRange(new object[] {
            "すべての種類の画像",
            "顔",
            "写真",
            "クリップアート",
            "線画",
            "アニメーション"});
            this.TypeFilterBox.Location = new System.Drawing.Point(18, 368);
            this.TypeFilterBox.Name = "TypeFilterBox";
            this.TypeFilterBox.Size = new System.Drawing.Size(360, 23);
            this.TypeFilterBox.TabIndex = 14;
            // 
            // SizeFilterBox
            // 
            this.SizeFilterBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SizeFilterBox.FormattingEnabled = true;
            this.SizeFilterBox.Items.AddRange(new object[] {
            "すべてのサイズの画像",
            "大サイズの画像",
            "中サイズの画像",
            "アイコン画像"});
            this.SizeFilterBox.Location = new System.Drawing.Point(18, 312);
            this.SizeFilterBox.Name = "SizeFilterBox";
            this.SizeFilterBox.Size = new System.Drawing.Size(360, 23);
            this.SizeFilterBox.TabIndex = 13;
            // 
            // LicenseFilterBox
            // 
            this.LicenseFilterBox.BackColor = System.Drawing.SystemColors.Window;
            this.LicenseFilterBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LicenseFilterBox.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            this.LicenseFilterBox.FormattingEnabled = true;
            this.LicenseFilterBox.Items.AddRange(new object[] {
            "すべての画像",
            "改変後の再使用が許可された画像",
            "改変後の非営利目的での再使用が許可された画像",
            "再使用が許可された画像",
            "非営利目的での再使用が許可された画像"});
            this.LicenseFilterBox.Location = new System.Drawing.Point(18, 256);
            this.LicenseFilterBox.Name = "LicenseFilterBox";
            this.LicenseFilterBox.Size = new System.Drawing.Size(360, 23);
            this.LicenseFilterBox.TabIndex = 12;
            // 
            // ImgTypeChkBmp
            // 
            this.ImgTypeChkBmp.AutoSize = true;
            this.ImgTypeChkBmp.Location = new System.Drawing.Point(224, 200);
            this.ImgTypeChkBmp.Name = "ImgTypeChkBmp";
            this.ImgTypeChkBmp.Size = new System.Drawing.Size(57, 19);
            this.ImgTypeChkBmp.TabIndex = 11;
            this.ImgTypeChkBmp.Text = ".bmp";
            this.ImgTypeChkBmp.UseVisualStyleBackColor = true;
            // 
            // ImgTypeChkGif
            // 
            this.ImgTypeChkGif.AutoSize = true;
            this.ImgTypeChkGif.Location = new System.Drawing.Point(171, 200);
            this.ImgTypeChkGif.Name = "ImgTypeChkGif";
            this.ImgTypeChkGif.Size = new System.Drawing.Size(47, 19);
            this.ImgTypeChkGif.TabIndex = 10;
            this.ImgTypeChkGif.Text = ".gif";
            this.ImgTypeChkGif.UseVisualStyleBackColor = true;
            // 
            // ImgTypeChkPng
            // 
            this.ImgTypeChkPng.AutoSize = true;
            this.ImgTypeChkPng.Location = new System.Drawing.Point(111, 200);
            this.ImgTypeChkPng.Name = "ImgTypeChkPng";
            this.ImgTypeChkPng.Size = new System.Drawing.Size(54, 19);
            this.ImgTypeChkPng.TabIndex = 9;
            this.ImgTypeChkPng.Text = ".png";
            this.ImgTypeChkPng.UseVisualStyleBackColor = true;
            // 
            // BrowserChk
            // 
            this.BrowserChk.AutoSize = true;
            this.BrowserChk.Location = new System.Drawing.Point(18, 413);
            this.BrowserChk.Name = "BrowserChk";
            this.BrowserChk.Size = new System.Drawing.Size(150, 19);
            this.BrowserChk.TabIndex = 15;
            this.BrowserChk.Text = "ブラウザを表示しない";
            this.BrowserChk.UseVisualStyleBackColor = true;
            // 
            // ImgTypeChkJpg
            // 
            this.ImgTypeChkJpg.AutoSize = true;
            this.ImgTypeChkJpg.Location = new System.Drawing.Point(18, 200);
            this.ImgTypeChkJpg.Name = "ImgTypeChkJpg";
            this.ImgTypeChkJpg.Size = new System.Drawing.Size(87, 19);
            this.ImgTypeChkJpg.TabIndex = 8;
            this.ImgTypeChkJpg.Text = ".jpg(.jpeg)";
            this.ImgTypeChkJpg.UseVisualStyleBackColor = true;
            // 
            // KwClrButton
            // 
            this.KwClrButton.Location = new System.Drawing.Point(583, 386);
            this.KwClrButton.Name = "KwClrButton";
            this.KwClrButton.Size = new System.Drawing.Size(172, 46);
            this.KwClrButton.TabIndex = 3;
            this.KwClrButton.Text = "指定キーワード\r\nクリア";
            this.KwClrButton.UseVisualStyleBackColor = true;
            this.KwClrButton.Click += new System.EventHandler(this.KeywordClr_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.UTF8);
            this.tabPage2.Controls.Add(this.Shift_JIS);
            this.tabPage2.Controls.Add(this.LogChk);
            this.tabPage2.Controls.Add(this.LogBox);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(779, 442);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "ダウンロードログ";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // UTF8
            // 
            this.UTF8.AutoSize = true;
            this.UTF8.Location = new System.Drawing.Point(306, 415);
            this.UTF8.Name = "UTF8";
            this.UTF8.Size = new System.Drawing.Size(71, 19);
            this.UTF8.TabIndex = 2;
            this.UTF8.Text = "UTF-8";
            this.UTF8.UseVisualStyleBackColor = true;
            // 
            // Shift_JIS
            // 
            this.Shift_JIS.AutoSize = true;
            this.Shift_JIS.Checked = true;
            this.Shift_JIS.Location = new System.Drawing.Point(207, 415);
            this.Shift_JIS.Name = "Shift_JIS";
            this.Shift_JIS.Size = new System.Drawing.Size(84, 19);
            this.Shift_JIS.TabIndex = 2;
            this.Shift_JIS.TabStop = true;
            this.Shift_JIS.Text = "Shift JIS";
            this.Shift_JIS.UseVisualStyleBackColor = true;
            // 
            // LogChk
            // 
            this.LogChk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.LogChk.AutoSize = true;
            this.LogChk.Location = new System.Drawing.Point(6, 419);
            this.LogChk.Name = "LogChk";
            this.LogChk.Size = new System.Drawing.Size(174, 19);
            this.LogChk.TabIndex = 1;
            this.LogChk.Text = "終了時にログを保存する";
            this.LogChk.UseVisualStyleBackColor = true;
            // 
            // LogBox
            // 
            this.LogBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.LogBox.BackColor = System.Drawing.Color.Black;
            this.LogBox.ForeColor = System.Drawing.Color.White;
            this.LogBox.Location = new System.Drawing.Point(3, 3);
            this.LogBox.Multiline = true;
            this.LogBox.Name = "LogBox";
            this.LogBox.ReadOnly = true;
            this.LogBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.LogBox.Size = new System.Drawing.Size(773, 406);
            this.LogBox.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(806, 514);
            this.Controls.Add(this.MenuStrip);
            this.Controls.Add(this.tabControl1);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MainMenuStrip = this.MenuStrip;
            this.Name = "MainForm";
            this.Text = "ImageAcquisition";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MenuStrip.ResumeLayout(false);
            this.MenuStrip.PerformLayout();
            this.TimerSetBox.EndInit();
            this.ImgNumSetBox.EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem MenuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem MethodOfOperation;
        private System.Windows.Forms.ToolStripMenuItem VersionInfo;
        private System.Windows.Forms.ToolStripMenuItem PasswordInput;
        private System.Windows.Forms.Label SavePathLabel;
        private System.Windows.Forms.TextBox SavePathBox;
        private System.Windows.Forms.Button SavePathButton;
        private System.Windows.Forms.Label TimerLabel1;
        private System.Windows.Forms.NumericUpDown TimerSetBox;
        private System.Windows.Forms.Label TimerLabel2;
        private System.Windows.Forms.Label ImgNumLabel1;
        private System.Windows.Forms.NumericUpDown ImgNumSetBox;
        private System.Windows.Forms.Label ImgNumLabel2;
        private System.Windows.Forms.Label KeywordLabel;
        private System.Windows.Forms.TextBox KeywordBox;
        private System.Windows.Forms.Button StartButton;
        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripMenuItem Version_MenuItem;
        private System.Windows.Forms.ToolStripMenuItem Copyright_MenuItem;
        private System.Windows.Forms.ToolStripMenuItem Apache_MenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button KwClrButton;
        private System.Windows.Forms.ComboBox TypeFilterBox;
        private System.Windows.Forms.ComboBox SizeFilterBox;
        private System.Windows.Forms.ComboBox LicenseFilterBox;
        private System.Windows.Forms.CheckBox ImgTypeChkBmp;
        private System.Windows.Forms.CheckBox ImgTypeChkGif;
        private System.Windows.Forms.CheckBox ImgTypeChkPng;
        private System.Windows.Forms.CheckBox ImgTypeChkJpg;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label ImgTypeLabel;
        public System.Windows.Forms.TextBox LogBox;
        private System.Windows.Forms.CheckBox BrowserChk;
        private System.Windows.Forms.CheckBox LogChk;
        private System.Windows.Forms.RadioButton UTF8;
        private System.Windows.Forms.RadioButton Shift_JIS;
    }
}
