/*
 * Searches a package folder tree for B-variable expressions, HTML events and tagged values in .js,
 * .html and .xml files. A first pass collects each expression and records every name found between
 * two '#' signs as a tag. A second pass then looks in every file for elements named after those
 * tags. Results go to one list that is cleared on each scan, while the tag list and the list of
 * seen expressions stay on the instance across scans. When a file throws partway, the rest of it
 * is skipped and the file is logged; a folder that cannot be listed is skipped without a log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Collections.Concurrent;
using System.Windows.Threading;

namespace TormeLia.MsfsBvarHook
{
    public class MsfsBVarFinder
    {
        /// <summary>
        /// Holds the plain header and its XML-escaped form with '&amp;gt;', so matches are found
        /// whether the expression is written plainly or escaped inside XML.
        /// </summary>
        public static string[] varHeaders = new string[] { "(B:", "(&gt;B:" };

        List<string> retList = new List<string>();
        List<string> tagList = new List<string>();
        /// <summary>
        /// Lower-cased copies of every expression already added. An expression is reported only
        /// once regardless of case, including on later scans with this instance.
        /// </summary>
        List<string> checkedStrings = new List<string>();

        public List<string> ScanForVars(string packagesPath)
        {
            try
            {
                retList.Clear();
                DirectoryInfo dirInfo = new DirectoryInfo(packagesPath);
                // The tag pass must run second, because it only searches for the tags the variable
                // pass put in tagList.
                ScanFilesRecursivelyForVars(dirInfo);
                ScanFilesRecursivelyForTags(dirInfo);
            }
            catch
            { }

            return retList;
        }

        private void ScanFilesRecursivelyForVars(DirectoryInfo subPath)
        {
            try
            {
                // Subfolders are scanned before this folder's own files, so files in deeper
                // folders come first in the results.
                var subDirs = subPath.GetDirectories();
                foreach (var subDir in subDirs)
                {
                    ScanFilesRecursivelyForVars(subDir);
                }
                var finfoList = subPath.GetFiles("*.js");
                foreach (FileInfo finf in finfoList)
                {
                    try
                    {
                        ScanTextFile(finf);
                    }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }

                finfoList = subPath.GetFiles("*.html");
                foreach (FileInfo finf in finfoList)
                {
                    try
                    {
                        ScanTextFile(finf);
                    }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }

                finfoList = subPath.GetFiles("*.xml");
                foreach (FileInfo finf in finfoList)
                {
                    try
                    {
                        ScanTextFile(finf);
                    }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }

            }
            catch
            {}

        }
        private void ScanFilesRecursivelyForTags(DirectoryInfo subPath)
        {
            try
            {
                var subDirs = subPath.GetDirectories();
                foreach (var subDir in subDirs)
                {
                    ScanFilesRecursivelyForTags(subDir);
                }
                var finfoList = subPath.GetFiles("*.js");
                foreach (FileInfo finf in finfoList)
                {
                    try
                    {
                        ScanForTags(finf);
                    }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }

                finfoList = subPath.GetFiles("*.html");
                foreach (FileInfo finf in finfoList)
                {
                    try
                    {
                        ScanForTags(finf);
                    }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }

                finfoList = subPath.GetFiles("*.xml");
                foreach (FileInfo finf in finfoList)
                {
                    try
                    {
                        ScanForTags(finf);
                    }
                    catch
                    {
                        Definitions.Instance.logIt("Error parsing file " + finf.FullName);
                    }
                }
            }
            catch
            { }
        }

        private void ScanTextFile(FileInfo finf)
        {
            // The \\?\ prefix is the Windows extended-length path form, which lets paths longer
            // than the usual limit be read.
            string content = File.ReadAllText(@"\\?\" + finf.FullName);
            // search for all (B:
            foreach (string varHeader in varHeaders)
            {
                ScanForHeader(content, varHeader, retList);
            }

            // Now search for HTML_EVENT
            int idx;
            idx = content.IndexOf("<HTML_EVENT>");
            while (idx > 0)
            {
                int idx2 = content.IndexOf("</HTML_EVENT>", idx);
                // 12 is the length of "<HTML_EVENT>"; for "<HTML_EVENT>X</HTML_EVENT>" this takes
                // "X" and adds "(>H:X)". With no closing tag, idx2 is -1, Substring throws and the
                // rest of the file is skipped.
                string ev = content.Substring(idx + 12, idx2 - idx - 12);
                retList.Add("(>H:" + ev + ")");
                idx = content.IndexOf("<HTML_EVENT>", idx + 1);
            }

        }

        private void ScanForHeader(string content, string header, List<string> result)
        {
            int idx = content.IndexOf(header);
            while (idx > 0)
            {
                // An expression runs from the header to the next ')' inclusive. If no ')' follows,
                // Substring gets a negative length and throws, which drops the file's remaining
                // matches.
                int eidx = content.IndexOf(")", idx);
                string potVar = content.Substring(idx, eidx - idx + 1);
                potVar = potVar.Replace("&gt;", @">");
                int comindx = potVar.IndexOf(",");
                // Inserts a space after the first comma, so "(B:X,Bool)" and "(B:X, Bool)" end up
                // as the same text.
                if (comindx > 0 && potVar[comindx + 1] != ' ')
                {
                    potVar = potVar.Insert(comindx + 1, " ");
                }
                if ((header.Contains("H") || header.Contains("B")))
                {
                    // Each name between a pair of '#' signs becomes a tag, so "(B:A_#N#_C)"
                    // records "N". An odd number of '#' signs makes Substring throw.
                    int sidx = potVar.IndexOf("#");
                    while (sidx >= 0)
                    {
                        int sidx2 = potVar.IndexOf("#", sidx + 1);
                        string sub = potVar.Substring(sidx + 1, sidx2 - sidx - 1);
                        if (!tagList.Contains(sub))
                        {
                            tagList.Add(sub);
                        }
                        sidx = potVar.IndexOf("#", sidx2 + 1);
                    }
                }
                // Only the first spelling found is kept; later matches that differ only in case
                // are dropped.
                if (!checkedStrings.Contains(potVar.ToLower()))
                {
                    checkedStrings.Add(potVar.ToLower());
                    result.Add(potVar);
                }

                idx = content.IndexOf(header, idx + 1);
            }
        }


        private void ScanForTags(FileInfo finf)
        {
            string content = File.ReadAllText(@"\\?\" + finf.FullName);
            foreach (string tg in this.tagList)
            {
                ParseTags(finf, content, tg);
            }
        }

        private void ParseTags(FileInfo finf, string content, string tag)
        {
            // first find "<tag>"

            string o1 = "<" + tag + ">";
            int l1 = o1.Length;
            string o2 = "</" + tag + ">";

            int idx = content.IndexOf(o1);
            while (idx > 0)
            {
                int idx2 = content.IndexOf(o2, idx);
                // Every occurrence is added, without the duplicate check used for expressions; for
                // example, "<N>5</N>" for tag N gives "Tag N <5>".
                string sub = content.Substring(idx + l1, idx2 - idx - l1);

                string t2 = "Tag " + tag + " <" + sub + ">";
                retList.Add(t2);

                idx = content.IndexOf(o1, idx + 1);
            }
        }

    }
}
