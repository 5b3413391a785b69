// Example host: calls the plug-ins as the setup-authoring IDE and the setup engine do, with window
// handles 0, and prints what comes back. Its output folder is the plug-ins' module folder.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using EXEPlugClass;
using IDEPlugClass;
using uSharedNET;

namespace PlugHost
{
    public static class Program
    {
        [DllImport("libc")]
        static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

        [DllImport("libc")]
        static extern int mprotect(IntPtr addr, UIntPtr length, int prot);

        const int PROT_READ = 1, PROT_WRITE = 2, PROT_EXEC = 4, MAP_PRIVATE = 2, MAP_ANONYMOUS = 0x20;
        static long NextPage = 0x10000000;

        /// <summary>
        /// A 32-bit engine passes its callback's address as an int. This 64-bit host maps a page
        /// below 2 GB, puts a jump to the callback in it and returns the page's address.
        /// </summary>
        public static int LowJump(Delegate Callback)
        {
            var target = BitConverter.GetBytes(Marshal.GetFunctionPointerForDelegate(Callback).ToInt64());
            var code = RuntimeInformation.ProcessArchitecture == Architecture.Arm64
                ? new byte[] { 0x50, 0x00, 0x00, 0x58, 0x00, 0x02, 0x1F, 0xD6 }.Concat(target).ToArray() // ldr x16, #8; br x16; address
                : new byte[] { 0x48, 0xB8 }.Concat(target).Concat(new byte[] { 0xFF, 0xE0 }).ToArray(); // mov rax, address; jmp rax
            var page = mmap(new IntPtr(NextPage), (UIntPtr)4096, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, IntPtr.Zero);
            NextPage += 4096;
            if (page.ToInt64() <= 0 || page.ToInt64() > int.MaxValue)
                throw new InvalidOperationException("No page could be mapped below 2 GB");
            Marshal.Copy(code, 0, page, code.Length);
            mprotect(page, (UIntPtr)4096, PROT_READ | PROT_EXEC);
            return (int)page.ToInt64();
        }

        [STAThread]
        public static void Main(string[] args)
        {
            var IDE = new TIDEClass();
            switch (args[0])
            {
                case "run":
                    var Return = 0;
                    string NewVariables = null;
                    TPlugProgressIndicator Progress = (Position, Status) => Console.WriteLine($"progress {Position} {Status}");
                    var executed = new TClass1().RunTimeExecute(0, args[1], "", LowJump(Progress), ref Return, ref NewVariables);
                    GC.KeepAlive(Progress);
                    Console.WriteLine($"RunTimeExecute={executed} Return={Return} NewVariables={NewVariables}");
                    break;
                case "text":
                    string Text = null;
                    var length = IDE.DesignTimeText(args[1], ref Text);
                    Console.WriteLine($"DesignTimeText={length} Text={Text}");
                    break;
                case "edit":
                    string NewState = null;
                    var edited = IDE.DesignTimeEdit(0, args[1], ref NewState, true);
                    Console.WriteLine($"DesignTimeEdit={edited}");
                    if (edited != -1)
                    {
                        IDE.DesignTimeEdit(0, args[1], ref NewState, false);
                        Console.WriteLine($"NewState={NewState}");
                    }
                    break;
                case "build":
                    var Fetch = false;
                    IDE.ModuleFolder = AppDomain.CurrentDomain.BaseDirectory;
                    var built = IDE.CompileTimeBuild(0, args[1], args[2], args.Length < 4 || args[3] != "false", ref Fetch);
                    Console.WriteLine($"CompileTimeBuild={built} Fetch={Fetch}");
                    break;
                case "about":
                    IDE.AboutPlugIn(0);
                    break;
            }
        }
    }
}
