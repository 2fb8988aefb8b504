using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using SettingsLib.SettingsModel.SettingsData;

namespace SettingsLib.Settings;

/// <summary>
/// Gives instances of settings interfaces. The implementation of an interface is generated once
/// per process (System.Reflection.Emit): a class deriving SettingsObject whose property accessors
/// read and write its value table. Values live in one XML file per settings type and user,
/// &lt;Directory&gt;/&lt;interface full name&gt;.xml.
/// </summary>
public static class SettingsStore
{
    private static readonly ConcurrentDictionary<Type, (Type Implementation, IReadOnlyList<SettingsProperty> Properties)> Implementations = new();
    private static readonly object EmitSync = new();
    private static ModuleBuilder _module;
    private static string _directory;

    /// <summary>
    /// The folder of the settings files: by default "Settings" in a folder named after the
    /// program, under the user's application-data folder (~/.config on Linux).
    /// </summary>
    public static string Directory
    {
        get => _directory ??= Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            Assembly.GetEntryAssembly()?.GetName().Name ?? "SettingsLib",
            "Settings");
        set => _directory = value;
    }

    /// <summary>The file that holds the values of a settings type.</summary>
    public static string GetFilePath(Type settingsType) => Path.Combine(Directory, settingsType.FullName + ".xml");

    /// <summary>
    /// Reads the settings of type T from its file in <see cref="Directory"/>; each call gives a new
    /// instance holding the values as they are in the file now.
    /// </summary>
    public static T Load<T>() where T : class, SettingsBase => Load<T>(GetFilePath(typeof(T)));

    /// <summary>Reads the settings of type T from the given file, which Save() then writes.</summary>
    public static T Load<T>(string filePath) where T : class, SettingsBase
    {
        var (implementation, properties) = Implementations.GetOrAdd(typeof(T), Generate);
        var instance = (SettingsObject)Activator.CreateInstance(implementation);
        instance.Initialize(typeof(T), filePath, properties, SettingsFile.Read(filePath, properties));
        return (T)(object)instance;
    }

    private static (Type, IReadOnlyList<SettingsProperty>) Generate(Type settingsType)
    {
        if (!settingsType.IsInterface || !typeof(SettingsBase).IsAssignableFrom(settingsType))
            throw new ArgumentException($"{settingsType} is not an interface deriving SettingsBase.");

        var interfaces = new[] { settingsType }.Concat(settingsType.GetInterfaces())
            .Where(i => i != typeof(SettingsBase))
            .ToArray();
        var members = interfaces.SelectMany(i => i.GetProperties().Select(p => (Interface: i, Property: p))).ToArray();
        foreach (var method in interfaces.SelectMany(i => i.GetMethods()).Where(m => !m.IsSpecialName))
            throw new NotSupportedException($"Settings interface {method.DeclaringType} declares method {method.Name}; only properties are supported.");

        var properties = members
            .GroupBy(m => m.Property.Name)
            .Select(g => SettingsProperty.FromProperty(g.First().Property))
            .ToArray();

        lock (EmitSync)
        {
            _module ??= AppDomain.CurrentDomain
                .DefineDynamicAssembly(new AssemblyName("SettingsLib.Generated"), AssemblyBuilderAccess.Run)
                .DefineDynamicModule("SettingsLib.Generated");

            var type = _module.DefineType("SettingsLib.Generated." + settingsType.FullName.Replace('+', '.'),
                TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.Class, typeof(SettingsObject));
            type.AddInterfaceImplementation(settingsType);
            type.DefineDefaultConstructor(MethodAttributes.Public);

            var getValue = typeof(SettingsObject).GetMethod("GetValue", BindingFlags.Instance | BindingFlags.NonPublic);
            var setValue = typeof(SettingsObject).GetMethod("SetValue", BindingFlags.Instance | BindingFlags.NonPublic);
            const MethodAttributes accessor = MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final |
                                              MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.SpecialName;

            foreach (var (owner, property) in members)
            {
                var prefix = owner.FullName.Replace('+', '.') + ".";
                var propertyBuilder = type.DefineProperty(prefix + property.Name, PropertyAttributes.None, property.PropertyType, null);

                if (property.GetGetMethod() is { } interfaceGetter)
                {
                    var getter = type.DefineMethod(prefix + interfaceGetter.Name, accessor, property.PropertyType, Type.EmptyTypes);
                    var il = getter.GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldstr, property.Name);
                    il.Emit(OpCodes.Call, getValue.MakeGenericMethod(property.PropertyType));
                    il.Emit(OpCodes.Ret);
                    type.DefineMethodOverride(getter, interfaceGetter);
                    propertyBuilder.SetGetMethod(getter);
                }

                if (property.GetSetMethod() is { } interfaceSetter)
                {
                    var setter = type.DefineMethod(prefix + interfaceSetter.Name, accessor, typeof(void), new[] { property.PropertyType });
                    var il = setter.GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldstr, property.Name);
                    il.Emit(OpCodes.Ldarg_1);
                    il.Emit(OpCodes.Call, setValue.MakeGenericMethod(property.PropertyType));
                    il.Emit(OpCodes.Ret);
                    type.DefineMethodOverride(setter, interfaceSetter);
                    propertyBuilder.SetSetMethod(setter);
                }
            }

            return (type.CreateType(), properties);
        }
    }
}
