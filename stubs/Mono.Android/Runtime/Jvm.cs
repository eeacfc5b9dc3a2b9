// Stand-in for Mono.Android: the JVM, holding no Java code: objects by handle with their Java type, setX/getX values, managed peers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Android.Runtime
{
    internal static class Jvm
    {
        private sealed class JavaObject
        {
            public string ClassName;
            public object Value;
            public readonly Dictionary<string, object> Fields = new Dictionary<string, object>();
        }

        private static readonly object _lock = new object();
        private static readonly Dictionary<IntPtr, JavaObject> _objects = new Dictionary<IntPtr, JavaObject>();
        private static readonly Dictionary<string, IntPtr> _classes = new Dictionary<string, IntPtr>();
        private static readonly List<(string Name, string Signature)> _methods = new List<(string, string)>();
        private static readonly Dictionary<IntPtr, WeakReference<IJavaObject>> _peers = new Dictionary<IntPtr, WeakReference<IJavaObject>>();
        private static readonly Dictionary<string, List<Type>> _bindings = new Dictionary<string, List<Type>>();
        private static readonly HashSet<Assembly> _scanned = new HashSet<Assembly>();
        private static long _lastHandle = 0x1000;

        public static IntPtr NewObject(string className, object value = null)
        {
            lock (_lock)
            {
                var handle = new IntPtr(_lastHandle += 8);
                _objects[handle] = new JavaObject { ClassName = className, Value = value };
                return handle;
            }
        }

        /// <summary>
        /// Any name gets a class handle, made once and then cached; JNI FindClass instead fails for
        /// a class that does not exist.
        /// </summary>
        public static IntPtr FindClass(string name)
        {
            lock (_lock)
            {
                if (!_classes.TryGetValue(name, out var handle))
                    _classes[name] = handle = NewObject("java/lang/Class", name);
                return handle;
            }
        }

        public static string ClassOf(IntPtr handle) => Find(handle)?.ClassName;

        public static object ValueOf(IntPtr handle) => Find(handle)?.Value;

        public static object SetValue(IntPtr handle, object value)
        {
            lock (_lock)
                return Find(handle).Value = value;
        }

        /// <summary>
        /// Ids depend only on name and signature and are shared by all classes, unlike JNI
        /// GetMethodID, which looks the method up on one given class and fails when that class
        /// lacks it.
        /// </summary>
        public static IntPtr MethodId(string name, string signature)
        {
            lock (_lock)
            {
                int index = _methods.IndexOf((name, signature));
                if (index < 0)
                {
                    _methods.Add((name, signature));
                    index = _methods.Count - 1;
                }
                return new IntPtr(index + 1);
            }
        }

        public static unsafe JValue Invoke(IntPtr self, IntPtr methodId, JValue* args)
        {
            (string name, string signature) method;
            lock (_lock)
                method = _methods[(int)methodId - 1];
            return Invoke(self, method.name, method.signature, args);
        }

        // No Java code runs: setX(v) keeps v on the object, getX()/isX() gives it back (an object-typed one made once and kept),
        // any other call returns its return type's default; an object return is a new object of that Java type.
        public static unsafe JValue Invoke(IntPtr self, string name, string signature, JValue* args)
        {
            var target = Find(self) ?? throw new NullReferenceException($"JNI call {name} on a null or unknown object");
            var parameters = ParameterTypes(signature);
            string returnType = signature.Substring(signature.IndexOf(')') + 1);
            string property = PropertyName(name);
            lock (_lock)
            {
                if (property != null && name.StartsWith("set") && parameters.Count == 1 && returnType == "V")
                {
                    target.Fields[property] = Read(args[0], parameters[0]);
                    return default;
                }
                if (property != null && !name.StartsWith("set") && parameters.Count == 0 && returnType != "V")
                    return GetField(self, property, returnType);
            }
            return Write(DefaultOf(returnType), returnType);
        }

        /// <summary>
        /// A field that was never set is created on first read with its type's default and kept for
        /// later reads; real JNI fields exist only as their class declares them.
        /// </summary>
        public static JValue GetField(IntPtr self, string name, string type)
        {
            lock (_lock)
            {
                var target = Find(self);
                if (!target.Fields.TryGetValue(name, out var value))
                    target.Fields[name] = value = DefaultOf(type);
                return Write(value, type);
            }
        }

        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
        {
            string className = ClassOf(obj);
            string wanted = ValueOf(clazz) as string;
            if (className == null || wanted == null)
                return false;
            if (className == wanted || wanted == "java/lang/Object")
                return true;
            // The class hierarchy is the one the bindings declare.
            foreach (var wantedType in BindingsOf(wanted))
                foreach (var type in BindingsOf(className))
                    if (wantedType.IsAssignableFrom(type))
                        return true;
            return false;
        }

        // The Java type a managed peer made in C# gets: its own [Register] name, else a name of its own (as an ACW would have).
        public static string JavaNameOf(Type type)
        {
            var register = type.GetCustomAttribute<RegisterAttribute>(false);
            string name = register?.Name ?? "mono/" + type.FullName.Replace('.', '/').Replace('+', '_');
            lock (_lock)
            {
                var types = Bindings(name);
                if (!types.Contains(type))
                    types.Add(type);
            }
            return name;
        }

        public static List<Type> BindingsOf(string javaName)
        {
            lock (_lock)
            {
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (!_scanned.Add(assembly) || !IsBinding(assembly))
                        continue;
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = Array.FindAll(e.Types, t => t != null);
                    }
                    foreach (var type in types)
                    {
                        var register = type.GetCustomAttribute<RegisterAttribute>(false);
                        if (register != null && !Bindings(register.Name).Contains(type))
                            Bindings(register.Name).Add(type);
                    }
                }
                return Bindings(javaName);
            }
        }

        // A peer made in managed code gets a new Java object of its own class.
        public static IntPtr NewPeer(IJavaObject peer) => AddPeer(peer, NewObject(JavaNameOf(peer.GetType())));

        // AddPeer and RemovePeer return the handle the peer keeps.
        public static IntPtr AddPeer(IJavaObject peer, IntPtr handle)
        {
            lock (_lock)
            {
                if (!_peers.TryGetValue(handle, out var existing) || !existing.TryGetTarget(out _))
                    _peers[handle] = new WeakReference<IJavaObject>(peer);
            }
            return handle;
        }

        public static IntPtr RemovePeer(IJavaObject peer)
        {
            lock (_lock)
            {
                if (peer.Handle != IntPtr.Zero && _peers.TryGetValue(peer.Handle, out var existing) && existing.TryGetTarget(out var current) && current == peer)
                    _peers.Remove(peer.Handle);
            }
            return IntPtr.Zero;
        }

        public static IJavaObject PeerOf(IntPtr handle)
        {
            lock (_lock)
                return _peers.TryGetValue(handle, out var peer) && peer.TryGetTarget(out var target) ? target : null;
        }

        private static List<Type> Bindings(string javaName)
        {
            if (!_bindings.TryGetValue(javaName, out var list))
                _bindings[javaName] = list = new List<Type>();
            return list;
        }

        private static bool IsBinding(Assembly assembly)
        {
            if (assembly == typeof(Jvm).Assembly)
                return true;
            if (assembly.IsDynamic)
                return false;
            foreach (var reference in assembly.GetReferencedAssemblies())
                if (reference.Name == typeof(Jvm).Assembly.GetName().Name)
                    return true;
            return false;
        }

        private static JavaObject Find(IntPtr handle)
        {
            lock (_lock)
                return _objects.TryGetValue(handle, out var found) ? found : null;
        }

        private static string PropertyName(string method)
        {
            foreach (var prefix in new[] { "get", "set", "is" })
                if (method.Length > prefix.Length && method.StartsWith(prefix) && char.IsUpper(method[prefix.Length]))
                    return method.Substring(prefix.Length);
            return null;
        }

        private static List<string> ParameterTypes(string signature)
        {
            var types = new List<string>();
            int i = signature.IndexOf('(') + 1;
            while (i > 0 && signature[i] != ')')
            {
                int start = i;
                while (signature[i] == '[')
                    i++;
                i = signature[i] == 'L' ? signature.IndexOf(';', i) + 1 : i + 1;
                types.Add(signature.Substring(start, i - start));
            }
            return types;
        }

        /// <summary>
        /// An object type's default is a new object of that Java type, not null as in Java, so an
        /// unset getter never yields a null reference here.
        /// </summary>
        private static object DefaultOf(string type)
        {
            switch (type[0])
            {
                case 'V': return null;
                case 'Z': return false;
                case 'J': return 0L;
                case 'F': return 0f;
                case 'D': return 0d;
                case 'L': return type == "Ljava/lang/String;" ? NewObject("java/lang/String", string.Empty) : NewObject(type.Substring(1, type.Length - 2));
                case '[': return NewObject(type);
                default: return 0;
            }
        }

        private static object Read(JValue value, string type)
        {
            switch (type[0])
            {
                case 'Z': return value.z;
                case 'J': return value.j;
                case 'F': return value.f;
                case 'D': return value.d;
                case 'L':
                case '[': return value.l;
                default: return value.i;
            }
        }

        private static JValue Write(object value, string type)
        {
            switch (type[0])
            {
                case 'V': return default;
                case 'Z': return new JValue((bool)value);
                case 'J': return new JValue((long)value);
                case 'F': return new JValue((float)value);
                case 'D': return new JValue((double)value);
                case 'L':
                case '[': return new JValue((IntPtr)value);
                default: return new JValue((int)value);
            }
        }
    }
}
