using System;
using System.IO;
using System.Linq;
using System.Net;
using NUnit.Framework;

namespace ImageAcquisition.Tests
{
    /// <summary>
    /// The rules of the form's helper classes that the runs through the form don't pin down.
    /// </summary>
    [TestFixture]
    public class ClassTests
    {
        [Test]
        public void KeywordArraySkipsBlankLinesAndStopsAtAHundred()
        {
            KeywordGet keywords = new KeywordGet();
            // Split yields cat, an empty line, a whitespace-only line, blue sky and a trailing
            // empty string; only the blank ones are dropped.
            Assert.That(keywords.KeywordArray("cat\r\n\r\n  \r\nblue sky\n"), Is.EqualTo(new[] { "cat", "blue sky" }));

            // Of 150 lines every third is empty, so 100 keywords remain and the last is kw149.
            string text = string.Join("\r\n", Enumerable.Range(1, 150).Select(i => i % 3 == 0 ? "" : "kw" + i));
            Assert.That(keywords.KeywordArray(text).Count, Is.EqualTo(100));
            Assert.That(keywords.KeywordArray(text).Last(), Is.EqualTo("kw149"));
        }

        [Test]
        public void HtmlParseFindsNoImageOutsideThePreview()
        {
            // The only img lies outside the preview selector's path, so no src is returned.
            string grid_only = "<html><body><div id='islrg'><div><div><a href='/x'><img src='http://127.0.0.1/a.jpg'></a></div></div></div></body></html>";
            Assert.That(AngleParse.HtmlParse(grid_only), Is.EqualTo(""));
            Assert.That(AngleParse.HtmlParse(""), Is.EqualTo(""));
        }

        [Test]
        public void GetDataNeverOverwritesAndFaultsOnMissingImage()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ia-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string url = "http://127.0.0.1:8765/images/red_apple.jpg";

            // The / in red/apple becomes _ and .jpg comes from the URL path; the second call finds
            // that name taken and moves on to (1).
            Assert.That(WebReq.GetData("red/apple", url, folder).Result, Is.EqualTo("red_apple.jpg"));
            Assert.That(WebReq.GetData("red/apple", url, folder).Result, Is.EqualTo("red_apple(1).jpg"));
            Assert.That(new FileInfo(Path.Combine(folder, "red_apple(1).jpg")).Length, Is.GreaterThan(0));

            // The download fails before any file is written, and Wait wraps the WebException in an
            // AggregateException.
            AggregateException fault = Assert.Throws<AggregateException>(() => WebReq.GetData("x", "http://127.0.0.1:8765/images/none.jpg", folder).Wait());
            Assert.That(fault.InnerException, Is.InstanceOf<WebException>());
            Assert.That(Directory.GetFiles(folder).Length, Is.EqualTo(2));
        }

        [Test]
        public void PassArrayTakesOneEntryALine()
        {
            Assert.That(new PassGet().PassArray("first\r\nsecond\n"), Is.EqualTo(new[] { "first", "second" }));
            Assert.That(new PassGet().PassArray("\r\n\r\n"), Is.Empty);
        }

        [Test]
        public void PassConvertIsTheHexSha256()
        {
            // The expected value is the lowercase hex of the 32-byte digest: 64 characters.
            Assert.That(new SecretConversion().PassConvert("abc"), Is.EqualTo("ba7636373b41d9e2f21ad155e806639ad2ece9a3b7841b1c721466f4d865d212"));
        }
    }
}
