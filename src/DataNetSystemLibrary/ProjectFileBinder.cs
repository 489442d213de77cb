/*
 * Limits what reading a project file may build. BindToType resolves each type the file names, and
 * IsProjectType admits it only if it belongs to this assembly or is a primitive, enum, string,
 * DateTime, object or Color, checking array elements and List<> arguments the same way. Any other
 * type stops the load with a SerializationException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace DataNet
{
    /// <summary>
    /// Lets a project file build only what a project holds: DataNet's own types, plain values, colors and lists of them
    /// </summary>
    class ProjectFileBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType gives null when the assembly-qualified name cannot be resolved, and
            // that case is refused like a disallowed type.
            Type FileType = Type.GetType(typeName + ", " + assemblyName);
            if ((FileType == null) || !IsProjectType(FileType))
            {
                throw new SerializationException("A project file cannot hold " + typeName);
            }
            return FileType;
        }

        static bool IsProjectType(Type FileType)
        {
            if (FileType.IsArray)
            {
                return IsProjectType(FileType.GetElementType());
            }
            if (FileType.IsGenericType)
            {
                // List<> is the only generic type admitted, and only when its element type is
                // admitted too.
                return (FileType.GetGenericTypeDefinition() == typeof(List<>)) && IsProjectType(FileType.GetGenericArguments()[0]);
            }
            return (FileType.Assembly == typeof(ProjectFileBinder).Assembly) || FileType.IsPrimitive || FileType.IsEnum ||
                (FileType == typeof(string)) || (FileType == typeof(DateTime)) || (FileType == typeof(object)) || (FileType == typeof(Color));
        }
    }
}
