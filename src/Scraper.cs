using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace ChessSpider
{
    /// <summary>
    /// Finds the highest-numbered zip listed on the configured page, downloads and extracts it, and
    /// returns the full .pgn path, "" or an error message.
    /// </summary>
    public class Scraper
    {
        private string ZipListUrl; // List of TWIC zip files
        private string ZipLocator; // Regex to find the zip files in the HTML
        private string OutputDir;
        private string UserAgent;

        public Scraper()
        {
            ZipListUrl = ConfigurationManager.AppSettings["ziplisturl"];
            ZipLocator = ConfigurationManager.AppSettings["ziplocator"];
            OutputDir = ConfigurationManager.AppSettings["outputdir"];
            // Paths below are built by concatenation, so the trailing backslash is needed:
            // "C:\Games" becomes "C:\Games\".
            if (!OutputDir.EndsWith("\\"))
            {
                OutputDir += "\\";
            }
            UserAgent = ConfigurationManager.AppSettings["useragent"];
        }

        public String Run()
        {
            return ExtractZipFile();
        }

        private string ExtractZipFile()
        {
            string extractedFile = "";

            try
            {
                // Use TLS 1.2 and only accept valid certificates
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

                // Create and configure HttpWebRequest
                var req = (HttpWebRequest)WebRequest.Create(ZipListUrl);
                req.Method = "GET";
                req.UserAgent = UserAgent;
                req.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

                using var resp = (HttpWebResponse)req.GetResponse();

                // A non-OK status returns "", the same result as finding no archive.
                if (resp.StatusCode != HttpStatusCode.OK)
                {
                    resp.Close();
                    return "";
                }
                // Read the available download files listed on the TWIC website.
                using StreamReader sr = new StreamReader(resp.GetResponseStream());
                string html = sr.ReadToEnd();
                sr.Close();

                // We're only interested in the most recent version of the games, so find that
                // particual zip file on the web page.
                extractedFile = GetLatestZipFile(html);
                resp.Close();
                return extractedFile;
            }
            catch (WebException ex)
            {
                return "Error - Please verify you are connected to the internet.";
            }
        }

        private string GetLatestZipFile(string html)
        {
            uint maxNumber = 0;
            string maxUrl = "";

            foreach (Match file in Regex.Matches(html, ZipLocator))
            {
                // Count 2 means the whole match plus exactly one group, so the first group in
                // ZipLocator must capture the URL.
                if (file.Groups.Count == 2)
                {
                    string url = file.Groups[1].Value;
                    int pos = url.LastIndexOf("/") + 1;
                    // ".../TWIC1500g.zip" gives "twic1500g.zip", then 1500. A link whose remainder
                    // is not a plain number is skipped.
                    // The test is strictly greater, so the first of equal numbers wins and 0 never
                    // counts as found.
                    if (uint.TryParse(url.AsSpan(pos, url.Length - pos).ToString().ToLower().Replace("twic", "").Replace("g.zip", ""), out uint number) && number > maxNumber)
                    {
                        maxNumber = number;
                        maxUrl = url;
                    }
                }
            }
            // Now that we know the file name of the most recent games, download it and
            // extract it.

            if (maxNumber > 0)
            {
                int pos = maxUrl.LastIndexOf("/") + 1;
                string fn = maxUrl.AsSpan(pos, maxUrl.Length - pos).ToString();
                using WebClient client = new WebClient();
                string localZipFile = OutputDir + fn;
                if (!File.Exists(localZipFile)) // Allows us to have online and offline downloads
                {
                    client.DownloadFile(maxUrl, localZipFile);
                }
                // "twic1500g.zip" yields OutputDir + "twic1500\twic1500.pgn".
                string pgnFile = fn.Replace("g.zip", "");
                string fnDir = OutputDir + pgnFile; // Extract the file here.
                string pgnOutputPath = fnDir + "\\" + pgnFile + ".pgn";

                // A failure is taken as an earlier extraction, so the path is returned when the
                // file is there and an error otherwise.
                try
                {
                    // This works well but if you try to overwrite (extract to an existing directory), it will throw an error.
                    // on Windows default ANSI code page encode is not applicable so we need to specify explicitly - UTF8
                    ZipFile.ExtractToDirectory(localZipFile, fnDir, Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    // This usually means we've already extracted the file before.
                }
                // The zip is deleted after every attempt, so a later run downloads it again.
                if (File.Exists(localZipFile))
                {
                    File.Delete(localZipFile);
                }
                return File.Exists(pgnOutputPath) ? Path.GetFullPath(pgnOutputPath) : "Error - " + fn + " could not be unzipped.";
            }
            return "";
        }
    }
}
