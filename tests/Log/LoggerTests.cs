using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using QualaTo.xSyncClassroom.Common.Utility.Log;
using Xunit;

namespace xSyncClassroom.Tests.Log
{
    /// <summary>
    /// The utility library's Logger over the native Logger.dll (here the stand-in stubs/Logger, built beside the tests).
    /// Logger.Create looks for Logger.dll beside the entry assembly, which the test runner's domain lacks,
    /// so each case runs in a domain started from a tiny program emitted into the test output folder.
    /// </summary>
    public class LoggerTests : IDisposable
    {
        private const string FileName = "test.log";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "LoggerTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        [Fact]
        public void Write_KeepsLinesAtOrAboveTheLevel()
        {
            Assert.Equal(0, RunInProgram(nameof(Session), folder, "Warning", "10", "one"));

            var lines = File.ReadAllLines(Path.Combine(folder, FileName));
            Assert.Equal(2, lines.Length);
            Assert.EndsWith("[SEVERE] severe one", lines[0]);
            Assert.EndsWith("[WARNING] warning one", lines[1]);
        }

        /// <summary>Create, SetLevel, SetFiles, one line per level, Dispose; returns the first failed step or 0.</summary>
        public static int Session(string[] args)
        {
            var logger = Logger.CreateNewLogger();
            if (!logger.Create(args[0], FileName)) return 1;
            if (logger.SetLevel((Logger.LOGLEVEL)Enum.Parse(typeof(Logger.LOGLEVEL), args[1])) != 0) return 2;
            if (logger.SetFiles(int.Parse(args[2])) != 0) return 3;
            if (logger.Severe("severe {0}", args[3]) != 0) return 4;
            if (logger.Warning("warning " + args[3]) != 0) return 5;
            if (logger.Info("info " + args[3]) != 0) return 6;
            if (logger.Finest("finest " + args[3]) != 0) return 7;
            logger.Dispose();
            return logger.Write(Logger.LOGLEVEL.Severe, "after dispose") == -1 ? 0 : 8;
        }

        /// <summary>
        /// Runs LoggerTests.{method}(args) as the Main of a program in the test output folder, in its own domain.
        /// </summary>
        private static int RunInProgram(string method, params string[] args)
        {
            string outDir = AppDomain.CurrentDomain.BaseDirectory;
            string exeName = "LoggerTestHost_" + method + ".exe";

            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(
                new AssemblyName(Path.GetFileNameWithoutExtension(exeName)), AssemblyBuilderAccess.Save, outDir);
            var module = assembly.DefineDynamicModule(exeName, exeName);
            var type = module.DefineType("Program", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            var main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(int), new[] { typeof(string[]) });
            var il = main.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, typeof(LoggerTests).GetMethod(method));
            il.Emit(OpCodes.Ret);
            type.CreateType();
            assembly.SetEntryPoint(main, PEFileKinds.ConsoleApplication);
            assembly.Save(exeName);

            var domain = AppDomain.CreateDomain(method, null, new AppDomainSetup { ApplicationBase = outDir });
            try
            {
                return domain.ExecuteAssembly(Path.Combine(outDir, exeName), args);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
