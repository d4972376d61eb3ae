using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using ImageAcquisition.Properties;

namespace ImageAcquisition
{
    public static class WebReq
    {
        /// <summary>
        /// Downloads url into the folder path, under the keyword and the URL's extension, and
        /// returns the file name. An earlier file is never overwritten: "cat.jpg", "cat(1).jpg",
        /// "cat(2).jpg" and so on. The caller waits on Result on the UI thread, so the work runs
        /// on the thread pool: WebClient's own async calls would post back to the UI thread.
        /// </summary>
        public static Task<string> GetData(string keyword, string url, string path)
        {
            return Task.Run(() => SaveData(keyword, url, path));
        }

        private static string SaveData(string keyword, string url, string path)
        {
            byte[] data;
            using (WebClient client = new WebClient())
            {
                data = client.DownloadData(url);
            }

            string file_base = keyword;
            foreach (char c in Path.GetInvalidFileNameChars()) file_base = file_base.Replace(c, '_');
            string file_ext = Path.GetExtension(new Uri(url).AbsolutePath);

            string file_name = file_base + file_ext;
            for (int i = 1; File.Exists(Path.Combine(path, file_name)); i++)
            {
                file_name = file_base + "(" + i + ")" + file_ext;
            }
            File.WriteAllBytes(Path.Combine(path, file_name), data);
            return file_name;
        }

        /// <summary>
        /// Fetches the text of the licence list from the address in the application settings.
        /// </summary>
        public static Task<string> GetEncryption()
        {
            return Task.Run(() =>
            {
                using (WebClient client = new WebClient())
                {
                    return client.DownloadString(Settings.Default.PassListUrl_Cfg);
                }
            });
        }
    }
}
