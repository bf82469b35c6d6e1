/*
 * Finds version-numbered folders under a patch directory and uses them to update files in the base
 * directory. versionDirectories turns subfolder names into versions, sorted lowest first.
 * findNextVersionDirectory walks that order for the first version above the assembly's file
 * version whose folder holds the assembly. Main copies every folder's files into the base
 * directory in that order, so later versions overwrite earlier ones.
 */
namespace SolvoRio.Utility.LiveUpate{
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;

    // The updater QuaraLor.exe: LiveUpateHelper asks it for a newer patch and starts it to apply one.
    public class GTLUtility{

        public static FileVersionInfo getMainSystemVersion(string gtlAssemblyName){
            return FileVersionInfo.GetVersionInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, gtlAssemblyName));
        }

        // The lowest version folder above info's version that holds gtlAssemblyName, else string.Empty.
        public static string findNextVersionDirectory(FileVersionInfo info, string PatcherPath, string gtlAssemblyName){
            // Throws if the file has no parseable FileVersion.
            Version current = new Version(info.FileVersion);
            foreach(KeyValuePair<Version, string> dir in versionDirectories(PatcherPath)){
                if(dir.Key > current && File.Exists(Path.Combine(dir.Value, gtlAssemblyName))){
                    return dir.Value;
                }
            }
            return string.Empty;
        }

        private static SortedList<Version, string> versionDirectories(string PatcherPath){
            SortedList<Version, string> dirs = new SortedList<Version, string>();
            Version version;
            if(Directory.Exists(PatcherPath)){
                foreach(string dir in Directory.GetDirectories(PatcherPath)){
                    if(Version.TryParse(Path.GetFileName(dir), out version)){
                        // Folders with non-version names are skipped, and when two names parse to
                        // the same version, such as "1.0" and "01.0", the last one seen is kept.
                        dirs[version] = dir;
                    }
                }
            }
            return dirs;
        }

        public static void Main(){
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            foreach(string dir in versionDirectories(Path.Combine(baseDir, "Patch")).Values){
                foreach(string file in Directory.GetFiles(dir)){
                    // Only top-level files are copied, and each copy replaces any existing file.
                    File.Copy(file, Path.Combine(baseDir, Path.GetFileName(file)), true);
                }
            }
        }
    }
}
