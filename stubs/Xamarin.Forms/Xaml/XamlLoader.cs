// Stand-in for Xamarin.Forms: the run-time XAML loader (reads the embedded .xaml of an x:Class and applies it to the instance).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    /// <summary>
    /// Loads the embedded .xaml whose x:Class matches a type onto an existing instance in two
    /// passes. The first pass creates every object element and registers its x:Name in a scope kept
    /// per root. The second applies attributes, property elements and content, with resources first
    /// so later values can find them. Markup extensions are parsed from attribute text and get a
    /// service provider that resolves types, names and resources along the chain of elements being
    /// built. DataTemplate bodies are built lazily, each time in a child name scope.
    /// </summary>
    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            XamlLoader.Load(view, callingType);
            return view;
        }

        // Used by the generated InitializeComponent to fill the x:Name fields.
        public static T FindByName<T>(object root, string name)
        {
            return XamlLoader.RootScopes.TryGetValue(root, out var scope) && scope.Find(name) is T found ? found : default(T);
        }
    }

    internal sealed class NameScopeTable
    {
        private readonly Dictionary<string, object> _names = new Dictionary<string, object>();
        private readonly NameScopeTable _parent;

        public NameScopeTable(NameScopeTable parent)
        {
            _parent = parent;
        }

        public void Register(string name, object value, IXmlLineInfo line)
        {
            if (_names.ContainsKey(name))
                throw XamlLoader.Error($"x:Name {name} is already defined in this scope", line);
            _names[name] = value;
        }

        public object Find(string name)
        {
            return name != null && _names.TryGetValue(name, out var value) ? value : _parent?.Find(name);
        }
    }

    // The services given to markup extensions.
    internal sealed class XamlServiceProvider : IServiceProvider, IProvideValueTarget, IXamlTypeResolver, IRootObjectProvider, IReferenceProvider
    {
        private readonly XamlLoader.Context _context;
        private readonly XElement _element;
        private readonly List<object> _ancestors;

        public XamlServiceProvider(XamlLoader.Context context, XElement element, List<object> ancestors, object targetObject, object targetProperty)
        {
            _context = context;
            _element = element;
            _ancestors = ancestors;
            TargetObject = targetObject;
            TargetProperty = targetProperty;
        }

        public object TargetObject { get; }

        public object TargetProperty { get; }

        public object RootObject => _context.Root;

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(this) ? this : null;
        }

        public Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null)
        {
            return XamlLoader.ResolveTypeName(qualifiedTypeName, _element) ?? throw XamlLoader.Error($"Type {qualifiedTypeName} not found", _element);
        }

        public bool TryResolve(string qualifiedTypeName, out Type type)
        {
            type = XamlLoader.ResolveTypeName(qualifiedTypeName, _element);
            return type != null;
        }

        public object FindByName(string name)
        {
            return _context.Scope.Find(name);
        }

        // StaticResource: the dictionaries of the elements being built (innermost first), then the application's.
        public bool TryFindResource(string key, out object value)
        {
            for (var i = _ancestors.Count - 1; i >= 0; i--)
            {
                var dictionary = _ancestors[i] as ResourceDictionary
                    ?? (_ancestors[i] as VisualElement)?.Resources
                    ?? (_ancestors[i] as Application)?.Resources;
                if (dictionary != null && dictionary.TryGetValue(key, out value))
                    return true;
            }
            value = null;
            var resources = Application.Current?.Resources;
            return resources != null && resources.TryGetValue(key, out value);
        }
    }

    internal static class XamlLoader
    {
        private const string FormsXmlns = "http://xamarin.com/schemas/2014/forms";
        private const string XamlXmlns = "http://schemas.microsoft.com/winfx/2009/xaml";
        private const BindingFlags StaticFlags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        internal static readonly ConditionalWeakTable<object, NameScopeTable> RootScopes = new ConditionalWeakTable<object, NameScopeTable>();
        private static readonly ConcurrentDictionary<Assembly, Dictionary<string, XDocument>> Documents = new ConcurrentDictionary<Assembly, Dictionary<string, XDocument>>();
        private static readonly ConcurrentDictionary<string, Type> Types = new ConcurrentDictionary<string, Type>();

        internal sealed class Context
        {
            public object Root;
            public NameScopeTable Scope;
            public readonly Dictionary<XElement, object> Instances = new Dictionary<XElement, object>();
            public readonly Dictionary<XElement, HashSet<string>> CtorAttributes = new Dictionary<XElement, HashSet<string>>();
        }

        private sealed class Target
        {
            public BindableProperty Property;
            public PropertyInfo Clr;
            public EventInfo Event;
            public Type Type;
            public object Info => (object)Property ?? Clr;
        }

        public static void Load(object view, Type callingType)
        {
            var document = FindDocument(callingType);
            var context = new Context { Root = view, Scope = new NameScopeTable(null) };
            RootScopes.AddOrUpdate(view, context.Scope);
            Create(document.Root, context, view);
            Apply(document.Root, context, new List<object>());
        }

        internal static XamlParseException Error(string message, IXmlLineInfo line)
        {
            return new XamlParseException(line != null && line.HasLineInfo() ? $"Position {line.LineNumber}:{line.LinePosition}. {message}" : message);
        }

        private static XDocument FindDocument(Type type)
        {
            var documents = Documents.GetOrAdd(type.Assembly, assembly =>
            {
                var found = new Dictionary<string, XDocument>();
                foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
                {
                    using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                    {
                        var document = XDocument.Parse(reader.ReadToEnd(), LoadOptions.SetLineInfo);
                        var className = (string)document.Root.Attribute(XName.Get("Class", XamlXmlns));
                        if (className != null)
                            found[className] = document;
                    }
                }
                return found;
            });
            return documents.TryGetValue(type.FullName, out var doc) ? doc : throw new XamlParseException($"No embedded XAML resource with x:Class=\"{type.FullName}\" in {type.Assembly.GetName().Name}");
        }

        private static bool IsPropertyElement(XElement element) => element.Name.LocalName.Contains(".");

        private static bool IsIgnored(XName name) => name.NamespaceName == "http://schemas.openxmlformats.org/markup-compatibility/2006" || name.NamespaceName.StartsWith(FormsXmlns + "/design", StringComparison.Ordinal);

        // Pass 1: create every object of the scope and register its names (so forward and ancestor x:Reference work).
        private static void Create(XElement element, Context context, object existing)
        {
            if (IsIgnored(element.Name))
                return;
            if (!IsPropertyElement(element))
            {
                var type = ElementType(element);
                if (type == typeof(DataTemplate))
                    return;
                var instance = existing ?? CreateInstance(type, element, context);
                context.Instances[element] = instance;
                var name = (string)element.Attribute(XName.Get("Name", XamlXmlns));
                if (name != null)
                    context.Scope.Register(name, instance, element);
            }
            foreach (var child in element.Elements())
                Create(child, context, null);
        }

        private static Type ElementType(XElement element)
        {
            var typeArguments = (string)element.Attribute(XName.Get("TypeArguments", XamlXmlns));
            var arguments = typeArguments?.Split(',').Select(a => ResolveTypeName(a.Trim(), element) ?? throw Error($"Type {a} not found", element)).ToArray();
            var type = ResolveType(element.Name.NamespaceName, element.Name.LocalName, arguments?.Length ?? 0, false)
                ?? ResolveType(element.Name.NamespaceName, element.Name.LocalName, arguments?.Length ?? 0, true)
                ?? throw Error($"Type {element.Name.LocalName} not found in xmlns {element.Name.NamespaceName}", element);
            return arguments == null ? type : type.MakeGenericType(arguments);
        }

        private static object CreateInstance(Type type, XElement element, Context context)
        {
            if (IsTextValue(element, type))
                return ConvertValue(ElementText(element), type, null, element, context);
            if (type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            // No default constructor (Style, DataTrigger, items layouts): fill the parameters from attributes of the same name.
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = ctor.GetParameters();
                var attributes = parameters.Select(p => element.Attributes().FirstOrDefault(a => a.Name.NamespaceName == "" && string.Equals(a.Name.LocalName, p.Name, StringComparison.OrdinalIgnoreCase))).ToArray();
                if (attributes.Any(a => a == null || IsMarkup(a.Value)))
                    continue;
                var values = parameters.Select((p, i) => ConvertValue(attributes[i].Value, p.ParameterType, p, element, context)).ToArray();
                context.CtorAttributes[element] = new HashSet<string>(attributes.Select(a => a.Name.LocalName));
                return ctor.Invoke(values);
            }
            throw Error($"Cannot create {type.FullName}: no usable public constructor", element);
        }

        // <Color x:Key="Primary">#211F1F</Color>: the text is the value.
        private static bool IsTextValue(XElement element, Type type) => !element.HasElements && ElementText(element) != null && ContentPropertyName(type) == null;

        private static string ElementText(XElement element)
        {
            var text = string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value)).Trim();
            return text.Length == 0 ? null : text;
        }

        // Pass 2: apply attributes, property elements and content, children before they are added to their parent.
        private static object Apply(XElement element, Context context, List<object> ancestors)
        {
            var type = ElementType(element);
            if (type == typeof(DataTemplate))
                return CreateTemplate(element, context, ancestors);
            var instance = context.Instances[element];
            if (instance == null || IsTextValue(element, type))
                return instance;
            ancestors = new List<object>(ancestors) { instance };
            var children = element.Elements().Where(e => !IsIgnored(e.Name)).ToList();
            var resources = children.Where(e => IsPropertyElement(e) && e.Name.LocalName.EndsWith(".Resources", StringComparison.Ordinal)).ToList();
            foreach (var child in resources)
                ApplyPropertyElement(instance, child, context, ancestors);
            if (instance is Setter setter)
                ApplySetter(setter, element, context, ancestors);
            else
                ApplyAttributes(instance, element, context, ancestors);

            foreach (var child in children.Where(c => IsPropertyElement(c) && !resources.Contains(c)))
                ApplyPropertyElement(instance, child, context, ancestors);
            var content = children.Where(c => !IsPropertyElement(c)).ToList();
            var contentName = ContentPropertyName(instance.GetType());
            if (content.Count > 0 && (instance is ResourceDictionary || contentName == null))
            {
                foreach (var child in content)
                    AddToCollection(instance, ApplyObject(child, context, ancestors, instance), child);
            }
            else if (content.Count > 0 || ElementText(element) != null && contentName != null)
            {
                ApplyMember(instance, FindMember(instance.GetType(), contentName, element), content, element, context, ancestors);
            }
            return instance;
        }

        // An object element as a value: applied, and a markup extension gives its provided value.
        private static object ApplyObject(XElement element, Context context, List<object> ancestors, object parent, object property = null)
        {
            var value = Apply(element, context, ancestors);
            if (value is IMarkupExtension extension && !(value is DynamicResourceExtension))
                value = extension.ProvideValue(new XamlServiceProvider(context, element, ancestors, parent, property));
            return value;
        }

        private static DataTemplate CreateTemplate(XElement element, Context context, List<object> ancestors)
        {
            var body = element.Elements().FirstOrDefault(e => !IsIgnored(e.Name));
            var scope = context.Scope;
            var root = context.Root;
            var definedIn = new List<object>(ancestors);
            return new DataTemplate(() =>
            {
                if (body == null)
                    return null;
                var templateContext = new Context { Root = root, Scope = new NameScopeTable(scope) };
                Create(body, templateContext, null);
                return ApplyObject(body, templateContext, definedIn, null);
            });
        }

        private static void ApplyAttributes(object instance, XElement element, Context context, List<object> ancestors)
        {
            context.CtorAttributes.TryGetValue(element, out var consumed);
            foreach (var attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name.NamespaceName == XamlXmlns || consumed != null && consumed.Contains(attribute.Name.LocalName))
                    continue;
                var local = attribute.Name.LocalName;
                if (attribute.Name.NamespaceName != "" && !local.Contains("."))
                    continue; // mc:Ignorable, d:…
                var target = local.Contains(".")
                    ? AttachedMember(instance.GetType(), attribute.Name.NamespaceName == "" ? element.GetDefaultNamespace().NamespaceName : attribute.Name.NamespaceName, local, element)
                    : FindMember(instance.GetType(), local, element);
                if (target.Event != null)
                {
                    var method = FindHandler(context.Root.GetType(), attribute.Value) ?? throw Error($"No method {attribute.Value} on {context.Root.GetType().FullName} for event {local}", element);
                    target.Event.AddEventHandler(instance, Delegate.CreateDelegate(target.Event.EventHandlerType, context.Root, method));
                    continue;
                }
                SetValue(instance, target, EvaluateAttribute(attribute.Value, instance, target, element, context, ancestors), element, context);
            }
        }

        private static MethodInfo FindHandler(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (method != null)
                    return method;
            }
            return null;
        }

        // Setter.Property is a name resolved on the TargetType of the enclosing Style or trigger; Value converts to that property's type.
        private static void ApplySetter(Setter setter, XElement element, Context context, List<object> ancestors)
        {
            var propertyName = (string)element.Attribute("Property");
            if (propertyName != null)
            {
                var targetType = ancestors.Take(ancestors.Count - 1).Reverse()
                    .Select(a => a.GetType().GetProperty("TargetType", BindingFlags.Public | BindingFlags.Instance)?.GetValue(a) as Type)
                    .FirstOrDefault(t => t != null) ?? throw Error("Setter outside a Style or trigger with a TargetType", element);
                var target = propertyName.Contains(".")
                    ? AttachedMember(targetType, element.GetDefaultNamespace().NamespaceName, propertyName, element)
                    : FindMember(targetType, propertyName, element);
                setter.Property = target.Property ?? throw Error($"{propertyName} is not a bindable property of {targetType.Name}", element);
                var value = (string)element.Attribute("Value");
                if (value != null)
                {
                    var provided = EvaluateAttribute(value, setter, target, element, context, ancestors);
                    setter.Value = provided is string || provided == null ? ConvertValue(provided, target.Type, MemberAttributes(targetType, propertyName), element, context) : provided;
                }
            }
            foreach (var attribute in element.Attributes().Where(a => a.Name.NamespaceName == "" && a.Name.LocalName != "Property" && a.Name.LocalName != "Value"))
                SetValue(setter, FindMember(typeof(Setter), attribute.Name.LocalName, element), EvaluateAttribute(attribute.Value, setter, null, element, context, ancestors), element, context);
        }

        private static void ApplyPropertyElement(object instance, XElement element, Context context, List<object> ancestors)
        {
            var target = AttachedMember(instance.GetType(), element.Name.NamespaceName, element.Name.LocalName, element);
            ApplyMember(instance, target, element.Elements().Where(e => !IsIgnored(e.Name)).ToList(), element, context, ancestors);
        }

        // Property elements and content: one value is assigned; items of a collection property are added to it, each as soon as it is built
        // (so a resource can use the ones before it).
        private static void ApplyMember(object instance, Target target, List<XElement> children, XElement element, Context context, List<object> ancestors)
        {
            if (children.Count == 0)
            {
                if (ElementText(element) is string text)
                    SetValue(instance, target, text, element, context);
                return;
            }
            var collection = CollectionFor(instance, target, children, element, context);
            foreach (var child in children)
            {
                var value = ApplyObject(child, context, ancestors, instance, target.Info);
                if (collection != null)
                    AddToCollection(collection, value, child);
                else
                    SetValue(instance, target, value, element, context);
            }
        }

        private static object CollectionFor(object instance, Target target, List<XElement> children, XElement element, Context context)
        {
            if (!IsCollectionType(target.Type))
                return null;
            var canSet = target.Property != null || target.Clr?.SetMethod?.IsPublic == true;
            if (children.Count == 1 && canSet)
            {
                var childType = ElementType(children[0]);
                if (target.Type.IsAssignableFrom(childType) || typeof(IMarkupExtension).IsAssignableFrom(childType))
                    return null;
            }
            var current = target.Property != null ? ((BindableObject)instance).GetValue(target.Property) : target.Clr?.GetValue(instance);
            if (current == null && canSet && !target.Type.IsAbstract && !target.Type.IsInterface)
            {
                current = Activator.CreateInstance(target.Type);
                SetValue(instance, target, current, element, context);
            }
            return current ?? throw Error($"Cannot add items to {target.Type.Name}", element);
        }

        private static bool IsCollectionType(Type type) => typeof(IEnumerable).IsAssignableFrom(type) && type != typeof(string);

        private static void AddToCollection(object collection, object item, XElement element)
        {
            if (collection is ResourceDictionary dictionary)
            {
                AddResource(dictionary, item, element);
                return;
            }
            if (collection is IList list)
            {
                list.Add(item);
                return;
            }
            foreach (var candidate in collection.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>)))
            {
                if (item == null || candidate.GetGenericArguments()[0].IsInstanceOfType(item))
                {
                    candidate.GetMethod("Add").Invoke(collection, new[] { item });
                    return;
                }
            }
            var add = collection.GetType().GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1 && (item == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(item)));
            if (add == null)
                throw Error($"{collection.GetType().Name} takes no {item?.GetType().Name} content", element);
            add.Invoke(collection, new[] { item });
        }

        private static void AddResource(ResourceDictionary dictionary, object item, XElement element)
        {
            var key = (string)element.Attribute(XName.Get("Key", XamlXmlns));
            if (key != null)
                dictionary.Add(key, item);
            else if (item is Style style)
                dictionary.Add(style);
            else if (item is ResourceDictionary merged)
                dictionary.Add(merged);
            else
                throw Error("A resource needs an x:Key", element);
        }

        private static string ContentPropertyName(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var attribute = t.GetCustomAttribute<ContentPropertyAttribute>(false);
                if (attribute != null)
                    return attribute.Name;
            }
            return null;
        }

        // A member of the type: the bindable property by its static <Name>Property field, else the CLR property, else an event.
        private static Target FindMember(Type type, string name, IXmlLineInfo line)
        {
            var field = type.GetField(name + "Property", StaticFlags);
            if (field != null && typeof(BindableProperty).IsAssignableFrom(field.FieldType))
            {
                var property = (BindableProperty)field.GetValue(null);
                return new Target { Property = property, Clr = ClrProperty(type, name), Type = property.ReturnType };
            }
            var clr = ClrProperty(type, name);
            if (clr != null)
                return new Target { Clr = clr, Type = clr.PropertyType };
            var evt = type.GetEvent(name, BindingFlags.Public | BindingFlags.Instance);
            if (evt != null)
                return new Target { Event = evt };
            throw Error($"No property, bindable property or event named {name} on {type.FullName}", line);
        }

        private static PropertyInfo ClrProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null)
                    return property;
            }
            return null;
        }

        // "Owner.Prop": the owner's bindable property field (attached or the element's own), else a CLR property of the element.
        private static Target AttachedMember(Type instanceType, string xmlns, string dotted, XElement element)
        {
            var dot = dotted.LastIndexOf('.');
            var owner = ResolveType(xmlns, dotted.Substring(0, dot), 0, false) ?? throw Error($"Type {dotted.Substring(0, dot)} not found", element);
            var name = dotted.Substring(dot + 1);
            var field = owner.GetField(name + "Property", StaticFlags);
            if (field != null && typeof(BindableProperty).IsAssignableFrom(field.FieldType))
            {
                var property = (BindableProperty)field.GetValue(null);
                return new Target { Property = property, Clr = owner.IsAssignableFrom(instanceType) ? ClrProperty(instanceType, name) : null, Type = property.ReturnType };
            }
            if (owner.IsAssignableFrom(instanceType))
                return FindMember(instanceType, name, element);
            throw Error($"No attached property {dotted}", element);
        }

        private static ICustomAttributeProvider MemberAttributes(Type type, string name) => name.Contains(".") ? null : ClrProperty(type, name);

        private static object EvaluateAttribute(string value, object instance, Target target, XElement element, Context context, List<object> ancestors)
        {
            if (value.StartsWith("{}", StringComparison.Ordinal))
                return value.Substring(2);
            if (!IsMarkup(value))
                return value;
            var extension = ParseMarkup(value, element, context, ancestors, instance, target?.Info);
            if (extension is DynamicResourceExtension)
                return extension;
            return extension.ProvideValue(new XamlServiceProvider(context, element, ancestors, instance, target?.Info));
        }

        private static bool IsMarkup(string value) => value.Length > 1 && value[0] == '{' && value[1] != '}';

        private static void SetValue(object instance, Target target, object value, XElement element, Context context)
        {
            if (value is DynamicResourceExtension dynamic)
            {
                ((Element)instance).SetDynamicResource(target.Property ?? throw Error("DynamicResource needs a bindable property", element), dynamic.Key);
                return;
            }
            if (value is BindingBase binding && target.Property != null && !typeof(BindingBase).IsAssignableFrom(target.Type))
            {
                ((BindableObject)instance).SetBinding(target.Property, binding);
                return;
            }
            var converted = ConvertValue(value, target.Type, target.Clr, element, context);
            if (target.Property != null)
                ((BindableObject)instance).SetValue(target.Property, converted);
            else if (target.Clr != null)
                target.Clr.SetValue(instance, converted);
        }

        // {Name positional, Key=Value, Key={Nested}}: the extension object with its properties set.
        private static IMarkupExtension ParseMarkup(string text, XElement element, Context context, List<object> ancestors, object targetObject, object targetProperty)
        {
            var inner = text.Trim();
            if (!inner.EndsWith("}", StringComparison.Ordinal))
                throw Error($"Unterminated markup extension {text}", element);
            inner = inner.Substring(1, inner.Length - 2).Trim();
            var end = 0;
            while (end < inner.Length && !char.IsWhiteSpace(inner[end]) && inner[end] != ',')
                end++;
            var typeName = inner.Substring(0, end);
            var colon = typeName.IndexOf(':');
            var xmlns = colon < 0 ? element.GetDefaultNamespace().NamespaceName : element.GetNamespaceOfPrefix(typeName.Substring(0, colon))?.NamespaceName
                ?? throw Error($"Unknown prefix in {typeName}", element);
            var type = ResolveType(xmlns, typeName.Substring(colon + 1), 0, true);
            if (type == null || !typeof(IMarkupExtension).IsAssignableFrom(type))
                throw Error($"Markup extension {typeName} not found", element);
            var extension = (IMarkupExtension)Activator.CreateInstance(type);
            foreach (var part in SplitTopLevel(inner.Substring(end)))
            {
                var argument = part.Trim();
                if (argument.Length == 0)
                    continue;
                var equals = argument.IndexOf('=');
                var brace = argument.IndexOf('{');
                string name;
                if (equals > 0 && (brace < 0 || equals < brace))
                {
                    name = argument.Substring(0, equals).Trim();
                    argument = argument.Substring(equals + 1).Trim();
                }
                else
                {
                    name = ContentPropertyName(type) ?? throw Error($"{type.Name} takes no positional argument", element);
                }
                var property = ClrProperty(type, name) ?? throw Error($"{type.Name} has no property {name}", element);
                object value;
                if (IsMarkup(argument))
                {
                    var nested = ParseMarkup(argument, element, context, ancestors, extension, property);
                    value = nested.ProvideValue(new XamlServiceProvider(context, element, ancestors, extension, property));
                }
                else
                {
                    value = argument.Length > 1 && argument[0] == '\'' && argument[argument.Length - 1] == '\'' ? argument.Substring(1, argument.Length - 2) : argument;
                }
                property.SetValue(extension, ConvertValue(value, property.PropertyType, property, element, context));
            }
            return extension;
        }

        private static IEnumerable<string> SplitTopLevel(string text)
        {
            var depth = 0;
            var quoted = false;
            var start = 0;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (c == '\'')
                    quoted = !quoted;
                else if (!quoted && c == '{')
                    depth++;
                else if (!quoted && c == '}')
                    depth--;
                else if (!quoted && depth == 0 && c == ',')
                {
                    yield return text.Substring(start, i - start);
                    start = i + 1;
                }
            }
            yield return text.Substring(start);
        }

        // Value conversion: type converters (property, then type), nullable, enums (flags "A,B"), Type names, primitives,
        // implicit operators, and an element name for a non-string property that names an element.
        internal static object ConvertValue(object value, Type type, ICustomAttributeProvider member, XElement element, Context context)
        {
            if (value == null || type == null || type.IsInstanceOfType(value))
                return value;
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value is string text)
            {
                var converter = Converter(member) ?? Converter(underlying);
                if (converter != null)
                    return ConvertWith(converter, text, element);
                if (underlying.IsEnum)
                    return Enum.Parse(underlying, text, true);
                if (underlying == typeof(Type))
                    return ResolveTypeName(text, element) ?? throw Error($"Type {text} not found", element);
                if (underlying == typeof(bool))
                    return bool.Parse(text);
                if (underlying.IsPrimitive || underlying == typeof(decimal))
                    return Convert.ChangeType(text, underlying, CultureInfo.InvariantCulture);
                if (underlying == typeof(TimeSpan))
                    return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                if (underlying == typeof(Uri))
                    return new Uri(text, UriKind.RelativeOrAbsolute);
                if (underlying == typeof(object))
                    return text;
                var implicitFromString = Implicit(typeof(string), underlying);
                if (implicitFromString != null)
                    return implicitFromString.Invoke(null, new object[] { text });
                var named = context?.Scope.Find(text);
                if (named != null && underlying.IsInstanceOfType(named))
                    return named;
                throw Error($"Cannot convert \"{text}\" to {type.FullName}", element);
            }
            if (underlying.IsInstanceOfType(value))
                return value;
            var op = Implicit(value.GetType(), underlying);
            if (op != null)
                return op.Invoke(null, new[] { value });
            if (value is IConvertible && (underlying.IsPrimitive || underlying == typeof(decimal) || underlying == typeof(string)))
                return Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            return value;
        }

        private static MethodInfo Implicit(Type from, Type to)
        {
            return to.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(from.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && to.IsAssignableFrom(m.ReturnType)
                    && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(from));
        }

        // [TypeConverter] of Xamarin.Forms or System.ComponentModel: both carry ConverterTypeName.
        private static Type Converter(ICustomAttributeProvider provider)
        {
            var attribute = provider?.GetCustomAttributes(true).FirstOrDefault(a => a.GetType().Name == "TypeConverterAttribute");
            var name = attribute?.GetType().GetProperty("ConverterTypeName")?.GetValue(attribute) as string;
            return string.IsNullOrEmpty(name) ? null : Type.GetType(name);
        }

        private static object ConvertWith(Type converterType, string text, XElement element)
        {
            var converter = Activator.CreateInstance(converterType);
            var method = converterType.GetMethod("ConvertFromInvariantString", new[] { typeof(string) })
                ?? throw Error($"{converterType.Name} has no ConvertFromInvariantString", element);
            try
            {
                return method.Invoke(converter, new object[] { text });
            }
            catch (TargetInvocationException e)
            {
                throw new XamlParseException(Error($"Cannot convert \"{text}\" with {converterType.Name}", element).Message, e.InnerException);
            }
        }

        // "prefix:Name" (or "Name" in the default xmlns) in the scope of the element.
        internal static Type ResolveTypeName(string qualified, XElement element)
        {
            var colon = qualified.IndexOf(':');
            var xmlns = colon < 0 ? element.GetDefaultNamespace() : element.GetNamespaceOfPrefix(qualified.Substring(0, colon));
            return xmlns == null ? null : ResolveType(xmlns.NamespaceName, qualified.Substring(colon + 1), 0, false);
        }

        internal static Type ResolveType(string xmlns, string name, int arity, bool markupExtension)
        {
            var key = xmlns + "|" + name + "|" + arity + "|" + markupExtension;
            if (Types.TryGetValue(key, out var cached))
                return cached;
            var suffix = arity > 0 ? "`" + arity : "";
            var names = markupExtension ? new[] { name + "Extension" + suffix, name + suffix } : new[] { name + suffix };
            foreach (var candidate in names)
            {
                foreach (var (assembly, ns) in Namespaces(xmlns))
                {
                    var type = assembly.GetType(ns + "." + candidate);
                    if (type != null && (!markupExtension || typeof(IMarkupExtension).IsAssignableFrom(type)))
                        return Types[key] = type;
                }
            }
            return null;
        }

        private static IEnumerable<(Assembly, string)> Namespaces(string xmlns)
        {
            if (xmlns.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                var parts = xmlns.Substring("clr-namespace:".Length).Split(';');
                var ns = parts[0].Trim();
                var assemblyName = parts.Skip(1).Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("assembly=", StringComparison.Ordinal))?.Substring("assembly=".Length);
                if (assemblyName != null)
                {
                    Assembly named = null;
                    try
                    {
                        named = Assembly.Load(new AssemblyName(assemblyName));
                    }
                    catch (Exception)
                    {
                    }
                    if (named != null)
                        yield return (named, ns);
                }
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                    yield return (assembly, ns);
                yield break;
            }
            if (xmlns == XamlXmlns)
                yield return (typeof(object).Assembly, "System");
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                    continue;
                foreach (var definition in assembly.GetCustomAttributes<XmlnsDefinitionAttribute>())
                {
                    if (definition.XmlNamespace == xmlns)
                        yield return (assembly, definition.ClrNamespace);
                }
            }
        }
    }
}
