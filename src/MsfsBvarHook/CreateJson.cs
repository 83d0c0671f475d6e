/*
 * Builds layout.json and manifest.json for a package folder. CreateFiles gathers every file under
 * the folder except existing layout and manifest files, and writes their relative paths, sizes and
 * access times to layout.json. It then writes a manifest whose total size covers the whole folder.
 * Because layout.json is written first, its own size counts in the manifest total.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace TormeLia.MsfsBvarHook
{
    public class CreateJson
    {
        public void CreateFiles(string packDir)
        {
            DirectoryInfo root = new DirectoryInfo(packDir);
            List<FileInfo> result = new List<FileInfo>();
            ReadFilesRecursive(root, result);

            String layJsonPath = System.IO.Path.Combine(root.FullName, "layout.json");
            if (File.Exists(layJsonPath))
                File.Delete(layJsonPath);

            // Trims a trailing separator so the +1 below always skips exactly one character. For
            // root C:\pkg\ the length is 6, and C:\pkg\mods\a.bin becomes mods/a.bin.
            int rootPathLen = root.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length;
            DateTime epoch = new DateTime(1970, 1, 1);

            Layout lay = new Layout();
            lay.content = new List<FileData>();

            foreach (FileInfo fif in result)
            {
                FileData fd = new FileData();
                fd.path = fif.FullName.Substring(rootPathLen + 1).Replace('\\', '/');
                fd.size = fif.Length;
                // Ticks are 100-nanosecond units, so this is the file's last access time counted
                // from the epoch set above, with no time zone conversion.
                fd.date = fif.LastAccessTime.Ticks - epoch.Ticks;
                lay.content.Add(fd);
            }

            using (StreamWriter sw = System.IO.File.CreateText(layJsonPath))
            {
                // Forces LF line endings on every platform.
                sw.NewLine = "\n";
                Newtonsoft.Json.JsonSerializer serializer = Newtonsoft.Json.JsonSerializer.Create(new Newtonsoft.Json.JsonSerializerSettings { Formatting = Newtonsoft.Json.Formatting.Indented });
                serializer.Serialize(sw, lay);
            }


            String manifJsonPath = System.IO.Path.Combine(root.FullName, "manifest.json");
            if (File.Exists(manifJsonPath))
                File.Delete(manifJsonPath);
            Manifest manifest = new Manifest();
            manifest.dependencies = new List<Dependency>();
            manifest.content_type = "Module";
            manifest.title = "MelbetraLvarHook";
            manifest.manufacturer = "Melbetra-SI";
            manifest.creator = "Melbetra-SI AAO";
            manifest.package_version = "0.1.0";
            manifest.minimum_game_version = "1.6.13";
            manifest.release_notes = new ReleaseNote();
            manifest.release_notes.neutral = new ReleaseNoteContent();
            manifest.release_notes.neutral.LastUpdate = "";
            manifest.release_notes.neutral.OlderHistory = "";
            // This first size is taken before manifest.json exists, so it leaves the manifest
            // itself out. D20 pads the number to twenty digits.
            manifest.total_package_size = DirSize(root).ToString("D20");
            using (StreamWriter sw = System.IO.File.CreateText(manifJsonPath))
            {
                sw.NewLine = "\n";
                Newtonsoft.Json.JsonSerializer serializer = Newtonsoft.Json.JsonSerializer.Create(new Newtonsoft.Json.JsonSerializerSettings { Formatting = Newtonsoft.Json.Formatting.Indented });
                serializer.Serialize(sw, manifest);
            }

            // Measured again after the manifest is on disk, so the total now includes it. The
            // fixed twenty-digit width keeps the rewritten file the same length, so the figure
            // stays exact.
            manifest.total_package_size = DirSize(root).ToString("D20");
            using (StreamWriter sw = System.IO.File.CreateText(manifJsonPath))
            {
                sw.NewLine = "\n";
                Newtonsoft.Json.JsonSerializer serializer = Newtonsoft.Json.JsonSerializer.Create(new Newtonsoft.Json.JsonSerializerSettings { Formatting = Newtonsoft.Json.Formatting.Indented });
                serializer.Serialize(sw, manifest);
            }
        }

        /// <summary>
        /// Sums file lengths recursively, including layout.json and manifest.json.
        /// </summary>
        private long DirSize(DirectoryInfo d)
        {
            long size = 0;
            foreach (var fi in d.GetFiles())
            {
                size += fi.Length;
            }
            foreach (var di in d.GetDirectories())
            {
                size += DirSize(di);
            }
            return size;
        }

        /// <summary>
        /// Collects files depth first, taking subfolders before the folder's own files. It skips
        /// any name that starts with layout.json or manifest.json, in any letter case.
        /// </summary>
        private void ReadFilesRecursive(DirectoryInfo dir, List<FileInfo> result)
        {
            foreach (DirectoryInfo subDir in dir.GetDirectories())
                ReadFilesRecursive(subDir, result);
            foreach (FileInfo file in dir.GetFiles())
            {
                if (!file.Name.ToLower().StartsWith("layout.json"))
                    if (!file.Name.ToLower().StartsWith("manifest.json"))
                        result.Add(file);
            }
        }
    }
}
