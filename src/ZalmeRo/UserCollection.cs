/*
 * Wraps a CollectionBase list of untyped items and describes itself to a property grid as if each
 * item were a property. GetProperties makes one UserCollectionPropertyDescriptor per index, so a
 * three-item list shows three rows. The remaining ICustomTypeDescriptor members pass through to
 * TypeDescriptor with noCustomTypeDesc set to true. That reads the type's default metadata instead
 * of calling back into this descriptor.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System;

namespace ZalmeRo
{
    public class UserCollection : CollectionBase, ICustomTypeDescriptor
    {
        public void Add(object obj)
        {
            List.Add(obj);
        }

        public void Remove(object obj)
        {
            List.Remove(obj);
        }

        /// <summary>
        /// Read-only: an index outside 0 to Count - 1 throws from the underlying list.
        /// </summary>
        public object this[int index]
        {

            get
            {
                return List[index];
            }
        }

        public String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Every descriptor made by GetProperties reads from this collection, so the collection
        /// itself is the owner.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored and every item is returned.
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < this.List.Count; i++)
            {
                UserCollectionPropertyDescriptor pd = new UserCollectionPropertyDescriptor(this, i);
                pdc.Add(pd);
            }
            return pdc;
        }
    }
}
