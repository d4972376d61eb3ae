using AngleSharp.Dom;
using AngleSharp.Html.Parser;

namespace ImageAcquisition
{
    public static class AngleParse
    {
        /// <summary>
        /// The image of the preview panel, at the XPath
        /// //*[@id='Sva75c']/div/div/div[3]/div[2]/c-wiz/div[1]/div[1]/div/div[2]/a/img.
        /// </summary>
        public const string PREVIEW_IMG = "#Sva75c > div > div > div:nth-of-type(3) > div:nth-of-type(2) > c-wiz > div:nth-of-type(1) > div:nth-of-type(1) > div > div:nth-of-type(2) > a > img";

        /// <summary>
        /// Returns the src of the preview panel's image, or "" where the page has none.
        /// </summary>
        public static string HtmlParse(string html)
        {
            HtmlParser parser = new HtmlParser();
            IElement img = parser.ParseDocument(html).QuerySelector(PREVIEW_IMG);
            if (img == null) return "";
            return img.GetAttribute("src") ?? "";
        }
    }
}
