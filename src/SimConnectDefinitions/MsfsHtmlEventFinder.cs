/*
 * Walks a folder tree and collects calculator-code references and related tag contents from every
 * .js, .html and .xml file. ScanForEvents runs two full passes in order. The first pass reads each
 * file for the prefixes in varHeaders and for HTML_EVENT elements, collecting tag names found
 * between hash signs in H and B references along the way. The second pass reads every file again
 * and extracts the contents of elements named by those tags, so it depends on the first pass.
 * retList is cleared on each call, while tagList and checkedStrings keep their contents across
 * calls on the same instance.
 */
namespace TormeLia.SimConnectDefinitions
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MsfsHtmlEventFinder
    {
        /// <summary>
        /// retList holds the strings ScanForEvents returns, tagList holds the unique tag names from
        /// the first pass, and checkedStrings holds lowercased references already added, used to
        /// drop repeats regardless of case.
        /// </summary>
        private List<string> retList = new List<string>();
        private List<string> tagList = new List<string>();
        private List<string> checkedStrings = new List<string>();

        public List<String> ScanForEvents(string packagesPath)
        {
            // Any exception escaping the scan ends it silently, and whatever was collected so far
            // is still returned.
            try
            {
                retList.Clear();

                ScanFilesRecursivelyForVars(new DirectoryInfo(packagesPath));

                ScanFilesRecursivelyForTags(new DirectoryInfo(packagesPath));
            }
            catch
            {
            }

            return retList;
        }

        /// <summary>
        /// Each prefix appears both plain and with "&gt;" written as "&amp;gt;", the escaped form
        /// found in XML text; K appears only in the "&amp;gt;" form.
        /// </summary>
        public static string[] varHeaders = new string[]
        {
            "(A:",
            "(P:",
            "(E:",
            "(H:",
            "(O:",
            "(I:",
            "(B:",
            "(L:",
            "(&gt;A:",
            "(&gt;P:",
            "(&gt;E:",
            "(&gt;K:",            
            "(&gt;H:",
            "(&gt;O:",
            "(&gt;I:",
            "(&gt;B:",
            "(&gt;L:"};

        private void ScanFilesRecursivelyForVars(DirectoryInfo subPath)
        {
            try
            {
                // Subfolders are scanned before the current folder's own files, depth first.
                foreach (var subFolder in subPath.GetDirectories())
                {
                    ScanFilesRecursivelyForVars(subFolder);
                }

                var finfs = subPath.GetFiles("*.js");
                foreach (var finf in finfs)
                {
                    // A file that fails is logged and skipped; a folder that cannot be listed is
                    // skipped without logging.
                    try { ScanTextFile(finf); }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }

                finfs = subPath.GetFiles("*.html");
                foreach (var finf in finfs)
                {
                    try { ScanTextFile(finf); }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }

                finfs = subPath.GetFiles("*.xml");
                foreach (var finf in finfs)
                {
                    try { ScanTextFile(finf); }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }
            }
            catch
            {
            }
        }

        private void ScanFilesRecursivelyForTags(DirectoryInfo subPath)
        {
            try
            {
                foreach (var subFolder in subPath.GetDirectories())
                {
                    ScanFilesRecursivelyForTags(subFolder);
                }

                var finfs = subPath.GetFiles("*.js");
                foreach (var finf in finfs)
                {
                    try { ScanForTags(finf); }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }

                finfs = subPath.GetFiles("*.html");
                foreach (var finf in finfs)
                {
                    try { ScanForTags(finf); }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }

                finfs = subPath.GetFiles("*.xml");
                foreach (var finf in finfs)
                {
                    try { ScanForTags(finf); }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }
            }
            catch
            {
            }
        }

        private void ScanTextFile(FileInfo finf)
        {
            // The "\\?\" prefix is the Windows extended-length path form, which lets paths past
            // the usual length limit be read.
            var htmlContent = File.ReadAllText(@"\\?\" + finf.FullName);

            foreach (var header in varHeaders)
            {
                ScanForHeader(htmlContent, header, retList);
            }

            // Also scan for 'HTML_EVENT' which does not take a parameter
            var index = htmlContent.IndexOf("<HTML_EVENT>");
            // 12 is the length of "<HTML_EVENT>"; e.g. "<HTML_EVENT>X</HTML_EVENT>" adds "(>H:X)".
            // These entries are not checked against checkedStrings.
            while (index > 0)
            {
                var iend = htmlContent.IndexOf("</HTML_EVENT>", index);
                var remain = htmlContent.Substring(index + 12, iend - index - 12);
                retList.Add("(>H:" + remain + ")");
                index = htmlContent.IndexOf("<HTML_EVENT>", index + 1);
            }
        }

        private void ScanForHeader(string content, string header, List<string> result)
        {
            // Find regular calculator code events!
            var index = content.IndexOf(header);
            // Each match is cut up to and including the next ")". For example, "(A:FOO,bool)"
            // becomes "(A:FOO, bool)", and "(&gt;K:FOO)" becomes "(>K:FOO)".
            while (index > 0)
            {
                var iend = content.IndexOf(")", index);
                var str = content.Substring(index, iend - index + 1);
                // Fix the closing tags for calculator code
                str = str.Replace("&gt;", ">");
                // Fix the missing space for calculator code
                var comma = str.IndexOf(",");
                // Only the first comma is checked for a following space.
                if (comma > 0 && str[comma + 1] != ' ')
                {
                    str = str.Insert(comma + 1, " ");
                }

                // This matches the H and B prefixes in both forms, since "&gt;" contains neither
                // letter.
                if (header.Contains("H") || header.Contains("B"))
                {
                    // also find any embedded tags between hash signs
                    int hashpos = str.IndexOf("#");
                    // Hash signs are read in pairs from left to right; e.g. "(>H:A#X#B)" yields
                    // the tag "X".
                    while (hashpos >= 0)
                    {
                        int hashend = str.IndexOf("#", hashpos + 1);
                        var tag = str.Substring(hashpos + 1, hashend - hashpos - 1);
                        if (!tagList.Contains(tag))
                        {
                            tagList.Add(tag);
                        }
                        hashpos = str.IndexOf("#", hashend + 1);
                    }
                }

                // Repeats are dropped regardless of case, and the first spelling seen is the one
                // kept.
                if (!checkedStrings.Contains(str.ToLower()))
                {
                    checkedStrings.Add(str.ToLower());
                    result.Add(str);
                }

                // Searching from index + 1 moves past the current match, so each occurrence is
                // visited once.
                index = content.IndexOf(header, index + 1);
            }
        }

        private void ScanForTags(FileInfo finf)
        {
            var htmlContent = File.ReadAllText(@"\\?\" + finf.FullName);

            // Every collected tag is searched for in every file, so the work grows with tags times
            // files.
            foreach (var tag in tagList)
            {
                ParseTags(finf, htmlContent, tag);
            }
        }

        private void ParseTags(FileInfo finf, string content, string tag)
        {
            var htag = "<" + tag + ">";
            var ihlength = htag.Length;
            var etag = "</" + tag + ">";
            var tagindex = content.IndexOf(htag);
            while (tagindex > 0)
            {
                var tagiend = content.IndexOf(etag, tagindex);
                // Each element's content becomes one entry; e.g. "<X>abc</X>" gives "Tag X <abc>".
                // These entries are not deduplicated.
                var str = "Tag " + tag + " <" + content.Substring(tagindex + ihlength, tagiend - tagindex - ihlength) + ">";
                retList.Add(str);
                tagindex = content.IndexOf(htag, tagindex + 1);
            }
        }
    }
}
