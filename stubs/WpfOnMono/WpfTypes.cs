// Stand-in for WPF (PresentationFramework, PresentationCore, System.Xaml), which Mono lacks: the add-in's services name WPF types
// in their fields and method signatures (owner windows, start locations), so Mono cannot load those classes without them. Where
// the real assemblies are missing, this makes empty types of those names, so the classes load and every path that needs no window
// runs; showing a window still fails (its members do not exist). CommandManager.InvalidateRequerySuggested, which view models
// (the server settings among them) call on every change, does nothing.
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace WpfOnMono
{
    public static class WpfTypes
    {
        /// <summary>Each type by assembly, with its kind: class (after its base class), enum, interface or delegate.</summary>
        private static readonly (string Assembly, string Type, string Kind)[] Types =
        [
            ("PresentationCore", "System.Windows.UIElement", "class"), ("PresentationCore", "System.Windows.RoutedEventArgs", "class"),
            ("PresentationCore", "System.Windows.Visibility", "enum"), ("PresentationCore", "System.Windows.RoutedEventHandler", "delegate"),
            ("PresentationCore", "System.Windows.Input.CommandManager", "class"), ("PresentationCore", "System.Windows.Input.Cursor", "class"),
            ("PresentationCore", "System.Windows.Input.Cursors", "class"), ("PresentationCore", "System.Windows.Input.Mouse", "class"),
            ("PresentationCore", "System.Windows.Input.MouseButton", "enum"), ("PresentationCore", "System.Windows.Input.MouseButtonEventArgs", "class"),
            ("PresentationCore", "System.Windows.Input.MouseButtonEventHandler", "delegate"), ("PresentationCore", "System.Windows.Interop.Imaging", "class"),
            ("PresentationCore", "System.Windows.Media.Brush", "class"), ("PresentationCore", "System.Windows.Media.SolidColorBrush:System.Windows.Media.Brush", "class"),
            ("PresentationCore", "System.Windows.Media.Brushes", "class"), ("PresentationCore", "System.Windows.Media.ImageSource", "class"),
            ("PresentationCore", "System.Windows.Media.Imaging.BitmapSource:System.Windows.Media.ImageSource", "class"),
            ("PresentationCore", "System.Windows.Media.Imaging.BitmapSizeOptions", "class"), ("PresentationCore", "System.Windows.Media.VisualTreeHelper", "class"),
            ("PresentationFramework", "System.Windows.FrameworkElement:System.Windows.UIElement", "class"),
            ("PresentationFramework", "System.Windows.Controls.ContentControl:System.Windows.FrameworkElement", "class"),
            ("PresentationFramework", "System.Windows.Window:System.Windows.Controls.ContentControl", "class"),
            ("PresentationFramework", "System.Windows.Controls.Grid:System.Windows.FrameworkElement", "class"),
            ("PresentationFramework", "System.Windows.Controls.Image:System.Windows.FrameworkElement", "class"),
            ("PresentationFramework", "System.Windows.Documents.Hyperlink", "class"), ("PresentationFramework", "System.Windows.Application", "class"),
            ("PresentationFramework", "System.Windows.WindowStartupLocation", "enum"), ("PresentationFramework", "System.Windows.FrameworkPropertyMetadata", "class"),
            ("PresentationFramework", "System.Windows.Data.IValueConverter", "interface"), ("PresentationFramework", "System.Windows.Data.ListCollectionView", "class"),
            ("PresentationFramework", "System.Windows.Navigation.RequestNavigateEventArgs", "class"),
            ("PresentationFramework", "System.Windows.Navigation.RequestNavigateEventHandler", "delegate"),
            ("PresentationFramework", "Microsoft.Win32.CommonDialog", "class"), ("PresentationFramework", "Microsoft.Win32.FileDialog:Microsoft.Win32.CommonDialog", "class"),
            ("PresentationFramework", "Microsoft.Win32.OpenFileDialog:Microsoft.Win32.FileDialog", "class"),
            ("PresentationFramework", "Microsoft.Win32.SaveFileDialog:Microsoft.Win32.FileDialog", "class"),
            ("System.Xaml", "System.Windows.Markup.IComponentConnector", "interface"),
        ];

        /// <summary>Supplies the assemblies from now on, where they cannot be loaded.</summary>
        public static void Register() => AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
        {
            var name = new AssemblyName(e.Name);
            return Types.Any(t => t.Assembly == name.Name) ? Build(name) : null;
        };

        private static Assembly Build(AssemblyName name)
        {
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
            var module = assembly.DefineDynamicModule(name.Name);
            foreach (var (_, type, kind) in Types.Where(t => t.Assembly == name.Name))
            {
                var parts = type.Split(':');
                var attributes = TypeAttributes.Public | (kind == "interface" ? TypeAttributes.Interface | TypeAttributes.Abstract : 0);
                var parent = kind switch
                {
                    "enum" => typeof(Enum), "delegate" => typeof(MulticastDelegate), "interface" => null,
                    _ => parts.Length > 1 ? module.GetType(parts[1]) : typeof(object),
                };
                var builder = module.DefineType(parts[0], attributes | (kind == "enum" || kind == "delegate" ? TypeAttributes.Sealed : 0), parent);
                if (kind == "delegate")
                    builder.DefineConstructor(MethodAttributes.Public | MethodAttributes.RTSpecialName | MethodAttributes.SpecialName, CallingConventions.Standard,
                        [typeof(object), typeof(IntPtr)]).SetImplementationFlags(MethodImplAttributes.Runtime);
                if (type == "System.Windows.Input.CommandManager")
                {
                    // View models ask WPF to re-query their commands when a property changes: with no window there is nothing to do.
                    builder.DefineMethod("InvalidateRequerySuggested", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes)
                        .GetILGenerator().Emit(OpCodes.Ret);
                }

                if (kind == "enum")
                    builder.DefineField("value__", typeof(int), FieldAttributes.Public | FieldAttributes.SpecialName | FieldAttributes.RTSpecialName);
                builder.CreateType();
            }

            return assembly;
        }
    }
}
