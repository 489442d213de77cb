// AuxiliaryLibrary, the maker's own library: only the part of it that DataNet calls
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace AuxiliaryLibrary
{
    /// <summary>
    /// Binds the types of the given namespace that a file names with any version of the given assembly to the given assembly's types,
    /// so that a file written by another version still loads
    /// </summary>
    public class AllowAllAssemblyVersionsDeserializationBinder : SerializationBinder
    {
        Assembly BindAssembly;
        string BindAssemblyName;
        string BindNamespaceName;

        public AllowAllAssemblyVersionsDeserializationBinder(Assembly BindAssembly, string BindAssemblyName, string BindNamespaceName)
        {
            this.BindAssembly = BindAssembly;
            this.BindAssemblyName = BindAssemblyName;
            this.BindNamespaceName = BindNamespaceName;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            if (new AssemblyName(assemblyName).Name == BindAssemblyName && typeName.StartsWith(BindNamespaceName + "."))
            {
                return BindAssembly.GetType(typeName);
            }
            // Leave it to the formatter
            return null;
        }
    }
}
