// Stands in for PresentationFramework's System.Windows.MessageBox, which cannot load where WPF does
// not run. A method that names MessageBox cannot even be compiled there, so a test that calls one
// (HexFlasher.FlashHex) installs this first. The stand-in is only to be named, not shown: its Show
// returns MessageBoxResult.None.
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Loader;

namespace Tests.TestSupport
{
    public static class MessageBoxStandIn
    {
        private static readonly Lazy<Assembly> Assembly = new Lazy<Assembly>(Build);
        private static int _installed;

        public static void Install()
        {
            if (System.Threading.Interlocked.Exchange(ref _installed, 1) == 0)
                AssemblyLoadContext.Default.Resolving += (context, name) => name.Name == "PresentationFramework" ? Assembly.Value : null;
        }

        private static Assembly Build()
        {
            var builder = new PersistedAssemblyBuilder(new AssemblyName("PresentationFramework") { Version = new Version(10, 0, 0, 0) }, typeof(object).Assembly);
            var module = builder.DefineDynamicModule("PresentationFramework");
            var result = module.DefineEnum("System.Windows.MessageBoxResult", TypeAttributes.Public, typeof(int));
            result.DefineLiteral("None", 0);
            var box = module.DefineType("System.Windows.MessageBox", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            var il = box.DefineMethod("Show", MethodAttributes.Public | MethodAttributes.Static, result.CreateType(), new[] { typeof(string) }).GetILGenerator();
            il.Emit(OpCodes.Ldc_I4_0);
            il.Emit(OpCodes.Ret);
            box.CreateType();
            var stream = new MemoryStream();
            builder.Save(stream);
            stream.Position = 0;
            return AssemblyLoadContext.Default.LoadFromStream(stream);
        }
    }
}
