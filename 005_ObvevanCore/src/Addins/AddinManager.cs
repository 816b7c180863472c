using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Addins
{
    /// <summary>
    /// Finds the add-ins: every public class marked with <see cref="AddinAttribute"/> that
    /// implements TAddin, in the assemblies of the program's folder and in the core itself. What
    /// Scan finds is kept for every instance.
    /// </summary>
    public class AddinManager<TAddin, TSettings> where TSettings : class
    {
        private static List<Addin<TAddin, TSettings>> addins;

        /// <summary>
        /// Scans the program's folder again. An assembly or type that fails to load is skipped;
        /// the first add-in found under a name keeps it.
        /// </summary>
        public static void Scan()
        {
            // Items and helpers created by add-ins are the core's own classes.
            InstanceCreator.Instance = new CoreInstanceCreator();

            var assemblies = new List<Assembly> { typeof(AddinManager<TAddin, TSettings>).Assembly };
            var sdkName = typeof(AddinAttribute).Assembly.GetName().Name;
            var folder = PathEx.GetApplicationPath();
            foreach (var file in Directory.GetFiles(folder, "*.dll").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                try
                {
                    var assembly = Assembly.LoadFrom(file);
                    if (!assemblies.Contains(assembly) && assembly.GetReferencedAssemblies().Any(n => n.Name == sdkName))
                        assemblies.Add(assembly);
                }
                catch (Exception)
                {
                }
            }

            var found = new List<Addin<TAddin, TSettings>>();
            foreach (var assembly in assemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types;
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (var type in types)
                {
                    try
                    {
                        if (type == null || !type.IsPublic || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
                            continue;
                        var attribute = (AddinAttribute)Attribute.GetCustomAttribute(type, typeof(AddinAttribute));
                        if (attribute != null && typeof(TAddin).IsAssignableFrom(type) && found.All(a => a.Name != attribute.Name))
                            found.Add(new Addin<TAddin, TSettings>(attribute.Name, type, attribute.SettingsType ?? typeof(TSettings)));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            addins = found;
        }

        public IEnumerable<Addin<TAddin, TSettings>> Addins
        {
            get
            {
                if (addins == null)
                    Scan();
                return addins;
            }
        }

        /// <summary>
        /// The add-in with the given name, or null when none has it.
        /// </summary>
        public Addin<TAddin, TSettings> FindAddin(string name)
        {
            return Addins.FirstOrDefault(a => a.Name == name);
        }
    }
}
