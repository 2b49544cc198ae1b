// Stands in for the few WPF types that code under test names, where WPF does not run: a method
// or field that names a type of PresentationFramework or PresentationCore cannot even be compiled
// or loaded here. Install() builds two tiny assemblies under those names at run time and hands them
// out when the runtime asks for them:
//   PresentationFramework: MessageBox.Show(string) (returns MessageBoxResult.None, shows nothing),
//     Window with Close() (does nothing), Controls.DataGrid (empty).
//   PresentationCore: the Visibility enum.
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Loader;

namespace Tests.TestSupport
{
    public static class WpfStandIn
    {
        private static readonly Lazy<Assembly> Framework = new Lazy<Assembly>(BuildFramework);
        private static readonly Lazy<Assembly> Core = new Lazy<Assembly>(BuildCore);
        private static int _installed;

        public static void Install()
        {
            if (System.Threading.Interlocked.Exchange(ref _installed, 1) == 0)
                AssemblyLoadContext.Default.Resolving += (context, name) =>
                    name.Name == "PresentationFramework" ? Framework.Value :
                    name.Name == "PresentationCore" ? Core.Value : null;
        }

        private static Assembly BuildFramework()
        {
            var (builder, module) = Define("PresentationFramework");
            var result = module.DefineEnum("System.Windows.MessageBoxResult", TypeAttributes.Public, typeof(int));
            result.DefineLiteral("None", 0);
            var box = module.DefineType("System.Windows.MessageBox", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            var il = box.DefineMethod("Show", MethodAttributes.Public | MethodAttributes.Static, result.CreateType(), new[] { typeof(string) }).GetILGenerator();
            il.Emit(OpCodes.Ldc_I4_0);
            il.Emit(OpCodes.Ret);
            box.CreateType();
            var window = module.DefineType("System.Windows.Window", TypeAttributes.Public);
            window.DefineDefaultConstructor(MethodAttributes.Public);
            window.DefineMethod("Close", MethodAttributes.Public).GetILGenerator().Emit(OpCodes.Ret);
            window.CreateType();
            module.DefineType("System.Windows.Controls.DataGrid", TypeAttributes.Public).CreateType();
            return Load(builder);
        }

        private static Assembly BuildCore()
        {
            var (builder, module) = Define("PresentationCore");
            var visibility = module.DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(byte));
            visibility.DefineLiteral("Visible", (byte)0);
            visibility.DefineLiteral("Hidden", (byte)1);
            visibility.DefineLiteral("Collapsed", (byte)2);
            visibility.CreateType();
            return Load(builder);
        }

        private static (PersistedAssemblyBuilder, ModuleBuilder) Define(string name)
        {
            var builder = new PersistedAssemblyBuilder(new AssemblyName(name) { Version = new Version(10, 0, 0, 0) }, typeof(object).Assembly);
            return (builder, builder.DefineDynamicModule(name));
        }

        private static Assembly Load(PersistedAssemblyBuilder builder)
        {
            var stream = new MemoryStream();
            builder.Save(stream);
            stream.Position = 0;
            return AssemblyLoadContext.Default.LoadFromStream(stream);
        }
    }
}
