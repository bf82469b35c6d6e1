using System;
using System.Reflection;
using SolvoRio.Utility.LiveUpate;

[assembly: AssemblyFileVersion("1.0.0.1")]

// A main application that updates itself from its Patch folder.
class Example{
    static void Main(){
        if(LiveUpateHelper.isAnyNewPatcher("Example.exe")){
            Console.WriteLine("A newer version is ready: updating");
            LiveUpateHelper.StartUpdateProcess();
        }else{
            Console.WriteLine("Up to date");
        }
    }
}
