using System;
using System.ComponentModel;

namespace ZalmeRo.Tests
{
    /// <summary>
    /// Reads objects the way a PropertyGrid does: browsable properties found by display name.
    /// </summary>
    static class Grid
    {
        public static PropertyDescriptor Property(object obj, string displayName)
        {
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(obj, new Attribute[] { BrowsableAttribute.Yes }))
                if (pd.DisplayName == displayName) return pd;
            return null;
        }

        public static string Value(object obj, params string[] path)
        {
            for (int i = 0; i < path.Length; i++)
                obj = Property(obj, path[i]).GetValue(obj);
            return Convert.ToString(obj);
        }
    }
}
