// DataNetBase, the maker's own library: only the part of it that DataNet calls
using System.Reflection;

namespace DataNetBase
{
    public static class Conversion
    {
        /// <summary>
        /// Sets each public field of Target to the value of Source's public field of the same name and type
        /// </summary>
        public static void ConvertFields<T>(object Source, ref T Target)
        {
            object BoxedTarget = Target;
            foreach (FieldInfo TargetField in BoxedTarget.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldInfo SourceField = Source.GetType().GetField(TargetField.Name, BindingFlags.Public | BindingFlags.Instance);
                if (SourceField != null && SourceField.FieldType == TargetField.FieldType)
                {
                    TargetField.SetValue(BoxedTarget, SourceField.GetValue(Source));
                }
            }
            Target = (T)BoxedTarget;
        }
    }
}
