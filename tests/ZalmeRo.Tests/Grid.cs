using System;
using System.ComponentModel;
using System.Windows.Forms;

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

        /// <summary>The row of a PropertyGrid whose label is the given one, at any depth.</summary>
        public static GridItem Row(PropertyGrid grid, string label)
        {
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            return Find(root, label);
        }

        static GridItem Find(GridItem item, string label)
        {
            if (item.Label == label) return item;
            foreach (GridItem child in item.GridItems)
            {
                GridItem found = Find(child, label);
                if (found != null) return found;
            }
            return null;
        }
    }
}
