/*
 * Checks whether a newer patch exists for a given assembly and can hand control to an external
 * updater executable. The check loads QuaraLor.exe from the application base directory and creates
 * the GTLUtility type by reflection. It then asks that type for the assembly's file version and
 * for the next version directory under the Patch folder. A non-empty directory means a patch is
 * available. StartUpdateProcess launches the same executable and ends the current process.
 */
namespace SolvoRio.Utility.LiveUpate{
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting;

    public class LiveUpateHelper{

        internal static readonly string patcherFolder = "patch";
        internal static readonly string gtlupterAssemblyName = "QuaraLor.exe";
        internal static readonly string gtlupterTypeName = "SolvoRio.Utility.LiveUpate.GTLUtility";
        internal static readonly string getMainSystemVersion_MethodName = "getMainSystemVersion";
        internal static readonly string findNextVersionDirectory_MethodName = "findNextVersionDirectory";

        public static bool isAnyNewPatcher(string gtlAssemblyName){
            string PatcherPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Patch");
            return checkNewPatch( PatcherPath, gtlAssemblyName);
        }

        private static bool checkNewPatch(string PatcherPath, string gtlAssemblyName){

            string nextDirectory = string.Empty;


            try{
                ObjectHandle handle = Activator.CreateInstanceFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, gtlupterAssemblyName), gtlupterTypeName);
                object gtlupterObject = handle.Unwrap();
                MethodInfo mif = gtlupterObject.GetType().GetMethod(getMainSystemVersion_MethodName);
                // The null target means the method is invoked as static, so the unwrapped instance
                // serves only to supply its Type.
                FileVersionInfo info = (FileVersionInfo)mif.Invoke(null, new object []{gtlAssemblyName});
                Console.WriteLine("{0} {1}", PatcherPath, info.FileVersion);

                MethodInfo mi = gtlupterObject.GetType().GetMethod(findNextVersionDirectory_MethodName);
                nextDirectory = (string)mi.Invoke(null, new object[]{info, PatcherPath, gtlAssemblyName});
            }catch(Exception e){
                Console.WriteLine(e.Message);
                // Any reflection or invocation failure is logged, then rethrown with the same
                // message and the original exception as its inner exception.
                throw new Exception(e.Message, e);
            }

            // An empty string from findNextVersionDirectory means no newer version directory was
            // found.
            return !nextDirectory.Equals(string.Empty);
        }

        public static void StartUpdateProcess(){
            string path = AppDomain.CurrentDomain.BaseDirectory+gtlupterAssemblyName;
            Process p = new Process();
            p.StartInfo.WorkingDirectory= AppDomain.CurrentDomain.BaseDirectory;
            p.StartInfo.FileName = path;
            p.StartInfo.CreateNoWindow = false;
            p.StartInfo.UseShellExecute = true;
            p.Start();
            // The current process is killed right after the updater starts, without waiting for
            // it, so nothing after this call runs.
            Process.GetCurrentProcess().Kill();
        }
    }
}
