/*
 * Runs the main form end to end, built the way Program builds it, while a DialogAnswerer records
 * and closes each message box on its 200 ms timer. The assertions read the form's controls, its
 * log, the saved files, the settings and the HTTP server's log named by STAND_IN_LOG. SetUp gives
 * every test a new answerer and an empty temporary save folder. TearDown closes the form, unhooks
 * the answerer, clears the build-number variable and reloads the settings, so that values a test
 * changed without saving never reach the next test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ImageAcquisition.Properties;
using NUnit.Framework;

[assembly: Apartment(ApartmentState.STA)]

namespace ImageAcquisition.Tests
{
    /// <summary>
    /// Drives the main form as Program creates it, against the stand-in server that the test run
    /// started (STAND_IN_LOG is its log).
    /// </summary>
    [TestFixture]
    public class MainFormTests
    {
        /// <summary>
        /// Created in SetUp before any form, so message boxes shown while the form starts up are
        /// already answered.
        /// </summary>
        private DialogAnswerer dialogs;
        private MainForm form;
        private string save_folder;

        [SetUp]
        public void SetUp()
        {
            dialogs = new DialogAnswerer();
            // The Guid makes the folder unique, so the files counted in one test never come from
            // another.
            save_folder = Path.Combine(Path.GetTempPath(), "ia-save-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(save_folder);
        }

        [TearDown]
        public void TearDown()
        {
            // A form that closed itself is already disposed, so Close is called only on a form
            // still alive.
            if (form != null && !form.IsDisposed) form.Close();
            dialogs.Dispose();
            // Cleared so the next form reads the default build number again.
            Environment.SetEnvironmentVariable("IMAGEACQUISITION_WINDOWS_BUILD", null);
            // Reload drops in-memory setting changes that a test made without Save, such as the
            // licence list address.
            Settings.Default.Reload();
        }

        /// <summary>
        /// The log is read straight after the click, so callers expect the run to have ended by the
        /// time PerformClick returns.
        /// </summary>
        private string[] StartRun(string keywords)
        {
            Ui.Find<TextBox>(form, "SavePathBox").Text = save_folder;
            Ui.Find<TextBox>(form, "KeywordBox").Text = keywords;
            Ui.Find<Button>(form, "StartButton").PerformClick();
            return form.LogBox.Lines;
        }

        /// <summary>
        /// Saved values are put in Settings before the form opens; at pass level zero the form is
        /// expected to ignore them and show its defaults, with the level-gated controls disabled.
        /// </summary>
        [Test]
        public void StartUpLoadsLockedAtLevelZero()
        {
            Settings.Default.IntervalTimer_Cfg = 60;
            Settings.Default.KeywordBox_Cfg = "saved";
            form = Ui.Open();

            Assert.That(form.Visible, Is.True);
            Assert.That(dialogs.Messages, Is.Empty);
            Assert.That(form.Text, Is.EqualTo("ImageAcquisition"));
            Assert.That(form.pass_level, Is.EqualTo(0));
            Assert.That(Ui.Menu(form, "Version_MenuItem").Text, Is.EqualTo("バージョン:02.00"));
            NumericUpDown timer = Ui.Find<NumericUpDown>(form, "TimerSetBox");
            // 60 was saved, yet 30 is shown: the locked timer keeps its default.
            Assert.That(timer.Value, Is.EqualTo(30));
            Assert.That(timer.Enabled, Is.False);
            Assert.That(Ui.Find<NumericUpDown>(form, "ImgNumSetBox").Value, Is.EqualTo(1));
            // Every image type must stay checked and be impossible to uncheck while the form is
            // locked.
            foreach (string name in new[] { "ImgTypeChkJpg", "ImgTypeChkPng", "ImgTypeChkGif", "ImgTypeChkBmp" })
            {
                Assert.That(Ui.Find<CheckBox>(form, name).Checked && !Ui.Find<CheckBox>(form, name).Enabled, Is.True, name);
            }
            Assert.That(Ui.Find<ComboBox>(form, "LicenseFilterBox").SelectedIndex, Is.EqualTo(1));
            // The saved keyword text is not restored at level zero.
            Assert.That(Ui.Find<TextBox>(form, "KeywordBox").Text, Is.EqualTo(""));
            // Stop is expected to be usable only during a run.
            Assert.That(Ui.Find<Button>(form, "StopButton").Enabled, Is.False);
        }

        [Test]
        public void StartUpRefusesOldWindows()
        {
            // ManagementClass reports this build number on platforms without WMI, and 7599 is
            // expected to be refused.
            Environment.SetEnvironmentVariable("IMAGEACQUISITION_WINDOWS_BUILD", "7599");
            // The number of licence list requests is compared before and after, which shows the
            // build check comes first and the list is never fetched.
            int list_requests = LicenceListRequests();
            form = Ui.Open();

            Assert.That(dialogs.Messages, Is.EqualTo(new[] { "ご利用不可: お使いのパソコンでは、ご利用できません。" }));
            // Once the form refuses to start, it may be either disposed or merely hidden; both
            // pass.
            Assert.That(form.IsDisposed || !form.Visible, Is.True);
            Assert.That(LicenceListRequests(), Is.EqualTo(list_requests));
        }

        private static int LicenceListRequests()
        {
            // Each fetch of the licence list adds one server log line ending in its path.
            return File.ReadAllLines(Environment.GetEnvironmentVariable("STAND_IN_LOG")).Count(l => l.EndsWith(" /passlist"));
        }

        [Test]
        public void StartUpWithoutLicenceListClosesAfterFourTries()
        {
            // Points the list at a port where each fetch is expected to fail.
            Settings.Default["PassListUrl_Cfg"] = "http://127.0.0.1:9/passlist";
            Stopwatch watch = Stopwatch.StartNew();
            form = Ui.Open();

            Assert.That(dialogs.Messages, Is.EqualTo(new[] { "エラー#0000: 起動時の初期化に失敗しました。\r\nアプリケーションを再起動してください。" }));
            // More than 39 seconds must pass, as four failed tries with waits between them are
            // expected before the form gives up.
            Assert.That(watch.Elapsed.TotalSeconds, Is.GreaterThan(39));
            Assert.That(form.IsDisposed || !form.Visible, Is.True);
        }

        [Test]
        public void ImageRunSavesMatchesAndLogsMisses()
        {
            form = Ui.Open();
            // cat is expected to yield one image and C# none.
            string[] log = StartRun("cat\r\nC#");

            // The saved name is the keyword plus the extension of the image URL's path:
            // cat_on_sofa.png gives cat.png.
            Assert.That(Directory.GetFiles(save_folder).Select(Path.GetFileName), Is.EqualTo(new[] { "cat.png" }));
            Assert.That(File.ReadAllBytes(Path.Combine(save_folder, "cat.png")).Take(4), Is.EqualTo(new byte[] { 0x89, 0x50, 0x4E, 0x47 }));
            // Blank lines are dropped before comparing, so only the order of the saved,
            // per-keyword and not-found lines is checked.
            Assert.That(log.Where(l => l != ""), Is.EqualTo(new[]
            {
                "cat.png(http://127.0.0.1:8765/images/cat_on_sofa.png)を保存しました。",
                "【cat】の画像を1枚取得しました。",
                "【C#】の画像はみつかりませんでした。",
            }));
            Assert.That(dialogs.Messages, Is.EqualTo(new[] { "処理の終了: 処理を終了しました。" }));
            Assert.That(Ui.Find<Button>(form, "StartButton").Enabled, Is.True);
            string server_log = File.ReadAllText(Environment.GetEnvironmentVariable("STAND_IN_LOG"));
            // The trailing newline pins the end of the query; the # in C# must arrive
            // percent-encoded as %23, and the two searches go to different hosts.
            StringAssert.Contains("www.google.com /search?q=cat&tbm=isch&tbs=sur:fmc\n", server_log);
            StringAssert.Contains("www.google.co.jp /search?q=C%23&tbm=isch&tbs=sur:fmc\n", server_log);

            // The browser closed during the interval: the next keyword fails, and the run still
            // gives back the controls and ends ChromeDriver.
            dialogs.Tick = () =>
            {
                // Once the first per-keyword line starting with 【 is logged, the browser processes
                // are killed, so the next keyword's page load fails.
                if (form.LogBox.Text.Contains("【")) foreach (Process browser in Process.GetProcessesByName("chromium")) browser.Kill();
            };
            // The click is expected to throw, yet Start must be enabled again and no chromedriver
            // process may remain.
            Assert.Catch(() => StartRun("cat\r\nzzz"));
            Assert.That(Ui.Find<Button>(form, "StartButton").Enabled, Is.True);
            Assert.That(Process.GetProcessesByName("chromedriver"), Is.Empty);
        }

        [Test]
        public void ImageRunRefusesMissingInput()
        {
            form = Ui.Open();
            TextBox save_path = Ui.Find<TextBox>(form, "SavePathBox");
            TextBox keywords = Ui.Find<TextBox>(form, "KeywordBox");
            Button start = Ui.Find<Button>(form, "StartButton");

            // Three presses, each with one input wrong in turn: no folder, a folder that doesn't
            // exist, then no keywords.
            keywords.Text = "cat";
            start.PerformClick();
            save_path.Text = Path.Combine(save_folder, "none");
            start.PerformClick();
            save_path.Text = save_folder;
            keywords.Text = "";
            start.PerformClick();

            Assert.That(dialogs.Messages, Is.EqualTo(new[]
            {
                "エラー: 保存先フォルダが入力されていません。",
                "エラー: 保存先フォルダが正しくありません。",
                "エラー: キーワードが入力されていません。",
            }));
            // No refusal may write to the log.
            Assert.That(form.LogBox.Text, Is.EqualTo(""));
        }

        [Test]
        public void StopEndsTheRunEarly()
        {
            form = Ui.Open();
            Button stop = Ui.Find<Button>(form, "StopButton");
            Stopwatch watch = Stopwatch.StartNew();
            dialogs.Tick = () =>
            {
                // Stop is pressed after 8 seconds; the 30-second interval before cat would
                // otherwise keep the run going past the 25-second limit.
                if (stop.Enabled && watch.Elapsed.TotalSeconds > 8) stop.PerformClick();
            };
            string[] log = StartRun("zzz\r\ncat");

            Assert.That(watch.Elapsed.TotalSeconds, Is.LessThan(25));
            // Only zzz finished and cat was never searched, so nothing was saved.
            Assert.That(log.Where(l => l != ""), Is.EqualTo(new[] { "【zzz】の画像はみつかりませんでした。" }));
            Assert.That(dialogs.Messages, Is.EqualTo(new[] { "処理の終了: 処理を終了しました。" }));
            Assert.That(Directory.GetFiles(save_folder), Is.Empty);

            // Closing the window during a run ends it as Stop does, and ChromeDriver with it.
            form.Close();
            // A new form, since closing the first one disposed it.
            form = Ui.Open();
            watch.Restart();
            dialogs.Tick = () =>
            {
                // The main form is closed mid-run, after 8 seconds, in place of Stop.
                if (!form.IsDisposed && watch.Elapsed.TotalSeconds > 8) form.Close();
            };
            StartRun("zzz\r\ncat");

            Assert.That(watch.Elapsed.TotalSeconds, Is.LessThan(25));
            Assert.That(Process.GetProcessesByName("chromedriver"), Is.Empty);
        }

        [Test]
        public void RecaptchaPageAbortsTheRun()
        {
            string proxy = Environment.GetEnvironmentVariable("https_proxy");
            // The proxy named by STAND_IN_LIMITED_PROXY is expected to let cat through and answer
            // blue with a reCAPTCHA page; finally restores the old value even when an assertion
            // fails.
            Environment.SetEnvironmentVariable("https_proxy", Environment.GetEnvironmentVariable("STAND_IN_LIMITED_PROXY"));
            try
            {
                form = Ui.Open();
                string[] log = StartRun("cat\r\nblue");

                // cat finished before the check page, and blue logs no per-keyword line.
                Assert.That(log.Where(l => l.StartsWith("【")), Is.EqualTo(new[] { "【cat】の画像を1枚取得しました。" }));
                // The error names the keyword, and the run still ends with the usual closing
                // message.
                Assert.That(dialogs.Messages, Is.EqualTo(new[]
                {
                    "エラー#0001: \"blue\"の処理中にエラーが発生しました。\r\n「reCAPTCHA による確認」により処理を中断しました。\r\n時間をおいて再度試してください。",
                    "処理の終了: 処理を終了しました。",
                }));
            }
            finally
            {
                Environment.SetEnvironmentVariable("https_proxy", proxy);
            }
        }

        [Test]
        public void KeywordBoxClearsAndKeepsAHundredLines()
        {
            form = Ui.Open();
            TextBox keywords = Ui.Find<TextBox>(form, "KeywordBox");

            // Typed past line 100: each line break and keyword goes in where the caret stands.
            string hundred = string.Join("\r\n", Enumerable.Range(1, 100).Select(i => "kw" + i));
            keywords.Text = hundred;
            keywords.Select(keywords.TextLength, 0);
            keywords.SelectedText = "\r\nkw101";
            keywords.SelectedText = "\r\nkw102";
            Assert.That(keywords.Text, Is.EqualTo(hundred + "\r\n"));
            Assert.That(keywords.SelectionStart, Is.EqualTo(keywords.TextLength));

            Ui.Find<Button>(form, "KwClrButton").PerformClick();
            Assert.That(keywords.Text, Is.EqualTo(""));
        }

        [Test]
        public void FolderButtonTakesTheChosenFolder()
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // A fresh Desktop folder with a random six-character suffix, so the dialog's tree can
            // find it by name.
            string chosen = Path.Combine(desktop, "保存先" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(chosen);
            form = Ui.Open();
            dialogs.Answer = dialog =>
            {
                // Each root is expanded before its children are searched, and the first child with
                // the folder's name is selected and accepted.
                TreeView tree = Ui.All(dialog).OfType<TreeView>().Single();
                TreeNode node = null;
                foreach (TreeNode root in tree.Nodes)
                {
                    root.Expand();
                    node = node ?? root.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == Path.GetFileName(chosen));
                }
                tree.SelectedNode = node;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            Ui.Find<Button>(form, "SavePathButton").PerformClick();

            // The box then holds the chosen folder's full path.
            Assert.That(Ui.Find<TextBox>(form, "SavePathBox").Text, Is.EqualTo(chosen));
        }

        [Test]
        public void WrongPasswordIsRefusedAndStored()
        {
            form = Ui.Open();
            dialogs.Answer = dialog =>
            {
                // The password dialog's only text box gets a wrong password, then OK is pressed.
                Ui.All(dialog).OfType<TextBox>().Single().Text = "a guess";
                Ui.Find<Button>(dialog, "OkButton").PerformClick();
            };
            Ui.Menu(form, "PasswordInput").PerformClick();

            // The wrong password is refused: the level stays 0 and the timer stays locked.
            Assert.That(dialogs.Messages, Is.EqualTo(new[] { "エラー: パスワードが間違っています。" }));
            Assert.That(form.pass_level, Is.EqualTo(0));
            Assert.That(Ui.Find<NumericUpDown>(form, "TimerSetBox").Enabled, Is.False);
            // Reload reads from disk, which proves the typed text was saved even though it was
            // refused.
            Settings.Default.Reload();
            Assert.That(Settings.Default.Password_Cfg, Is.EqualTo("a guess"));
            // Saved empty again, because TearDown's Reload only drops unsaved changes and would
            // leave the guess for later tests.
            Settings.Default.Password_Cfg = "";
            Settings.Default.Save();
        }

        [Test]
        public void ClosingAtLevelZeroWritesNoSetting()
        {
            form = Ui.Open();
            Ui.Find<TextBox>(form, "KeywordBox").Text = "dog";
            Ui.Find<TextBox>(form, "SavePathBox").Text = save_folder;
            // At level zero, closing must persist neither box; after Reload both settings are
            // still empty.
            form.Close();

            Settings.Default.Reload();
            Assert.That(Settings.Default.KeywordBox_Cfg, Is.EqualTo(""));
            Assert.That(Settings.Default.SavePath_Cfg, Is.EqualTo(""));
        }

        /// <summary>
        /// When run, a script named xdg-open is put first on PATH, and it writes the address it is
        /// handed into opened.txt.
        /// </summary>
        [Test]
        [Ignore("Debian's Mono 6.8 gives up before xdg-open: Process.Start with an address throws Win32Exception")]
        public void ManualOpensThroughTheSystemOpener()
        {
            // A stand-in xdg-open first on PATH records the address that it is handed.
            string bin = Path.Combine(save_folder, "bin");
            string opened = Path.Combine(save_folder, "opened.txt");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
            // chmod makes the script executable so that the PATH lookup can run it.
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // On Unix-like systems a colon separates PATH entries.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                form = Ui.Open();
                Ui.Menu(form, "MethodOfOperation").PerformClick();

                // The opener runs in another process, so messages are pumped for up to 10 seconds
                // until the file has content.
                Assert.That(Ui.WaitFor(() => File.Exists(opened) && File.ReadAllText(opened) != "", 10), Is.True);
                // Trim removes the newline that echo adds.
                Assert.That(File.ReadAllText(opened).Trim(), Is.EqualTo(MainForm.MANUAL_PAGE));
            }
            finally
            {
                // PATH is restored even when an assertion fails.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
