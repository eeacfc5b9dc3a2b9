// Stand-in for Xamarin.Forms: the XAML markup-extension contracts, service interfaces and the built-in extensions.
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "Xamarin.Forms")]
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "Xamarin.Forms.Xaml")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2009/xaml", "Xamarin.Forms.Xaml")]

namespace Xamarin.Forms
{
    /// <summary>
    /// Declares the assembly's XAML namespace mappings, the markup-extension and service
    /// interfaces, and the built-in extensions. StaticResource searches the loader's resource
    /// chain, or the application's resources when no loader service is given. x:Static reads a
    /// public static field or property. x:Type and x:Reference go through the resolver and
    /// reference services. Binding builds a Binding, and DynamicResource returns itself so the
    /// loader can apply it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XmlnsDefinitionAttribute : Attribute
    {
        public XmlnsDefinitionAttribute(string xmlNamespace, string clrNamespace)
        {
            XmlNamespace = xmlNamespace;
            ClrNamespace = clrNamespace;
        }

        public string XmlNamespace { get; }

        public string ClrNamespace { get; }
    }
}

namespace Xamarin.Forms.Xaml
{
    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IMarkupExtension<out T> : IMarkupExtension
    {
        new T ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IProvideValueTarget
    {
        object TargetObject { get; }

        object TargetProperty { get; }
    }

    public interface IXamlTypeResolver
    {
        Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null);

        bool TryResolve(string qualifiedTypeName, out Type type);
    }

    public interface IRootObjectProvider
    {
        object RootObject { get; }
    }

    public interface IReferenceProvider
    {
        object FindByName(string name);
    }

    public enum XamlCompilationOptions
    {
        /// <summary>
        /// Only Compile is defined in this stub; Xamarin.Forms also has Skip.
        /// </summary>
        Compile = 1 << 1,
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
            XamlCompilationOptions = xamlCompilationOptions;
        }

        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    [ContentProperty(nameof(Key))]
    public sealed class StaticResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Key == null)
                throw new XamlParseException("StaticResource: no Key given");
            if (serviceProvider?.GetService(typeof(XamlServiceProvider)) is XamlServiceProvider xaml)
            {
                if (xaml.TryFindResource(Key, out var found))
                    return found;
            }
            else if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(Key, out var found))
            {
                return found;
            }
            throw new XamlParseException($"StaticResource not found for key {Key}");
        }
    }

    // Applied by the loader through Element.SetDynamicResource.
    [ContentProperty(nameof(Key))]
    public sealed class DynamicResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    [ContentProperty(nameof(Member))]
    public class StaticExtension : IMarkupExtension
    {
        public string Member { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var resolver = (IXamlTypeResolver)serviceProvider?.GetService(typeof(IXamlTypeResolver));
            var dot = Member?.LastIndexOf('.') ?? -1;
            if (resolver == null || dot <= 0)
                throw new XamlParseException($"x:Static: cannot resolve {Member}");
            var type = resolver.Resolve(Member.Substring(0, dot), serviceProvider);
            var name = Member.Substring(dot + 1);
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            var field = type.GetField(name, flags);
            if (field != null)
                return field.GetValue(null);
            var property = type.GetProperty(name, flags);
            if (property != null)
                return property.GetValue(null);
            throw new XamlParseException($"x:Static: no static member {name} on {type.FullName}");
        }
    }

    [ContentProperty(nameof(TypeName))]
    public class TypeExtension : IMarkupExtension<Type>
    {
        public string TypeName { get; set; }

        public Type ProvideValue(IServiceProvider serviceProvider)
        {
            var resolver = (IXamlTypeResolver)serviceProvider?.GetService(typeof(IXamlTypeResolver));
            if (resolver == null)
                throw new XamlParseException($"x:Type: cannot resolve {TypeName}");
            return resolver.Resolve(TypeName, serviceProvider);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    public class NullExtension : IMarkupExtension
    {
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return null;
        }
    }

    [ContentProperty(nameof(Name))]
    public class ReferenceExtension : IMarkupExtension
    {
        public string Name { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var provider = (IReferenceProvider)serviceProvider?.GetService(typeof(IReferenceProvider));
            var found = provider?.FindByName(Name);
            if (found == null)
                throw new XamlParseException($"x:Reference: no element named {Name}");
            return found;
        }
    }

    [ContentProperty(nameof(Path))]
    public sealed class BindingExtension : IMarkupExtension<BindingBase>
    {
        public string Path { get; set; } = ".";

        public BindingMode Mode { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public string StringFormat { get; set; }

        public object Source { get; set; }

        /// <summary>
        /// FallbackValue and TargetNullValue are not offered by this stub, though the Xamarin.Forms
        /// extension has both.
        /// </summary>
        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            return new Binding
            {
                Path = Path,
                Mode = Mode,
                Converter = Converter,
                ConverterParameter = ConverterParameter,
                StringFormat = StringFormat,
                Source = Source,
            };
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    public sealed class RelativeSourceExtension : IMarkupExtension<RelativeBindingSource>
    {
        public Type AncestorType { get; set; }

        public RelativeBindingSource ProvideValue(IServiceProvider serviceProvider)
        {
            // This stub always uses FindAncestor; the Xamarin.Forms extension also has Mode and
            // AncestorLevel properties.
            return new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, AncestorType);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
