/*
 * Keeps a list of CustomProperty entries and presents them to TypeDescriptor-based consumers, such
 * as a property grid, as if each entry were a property of the object. Entries arrive through Add
 * or the indexer. GetProperties with an attribute array wraps each entry, in list order, in a
 * CustomPropertyDescriptor. The other ICustomTypeDescriptor members return the default reflected
 * metadata of this instance, and GetPropertyOwner makes the collection the owner of every
 * descriptor.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;

namespace ZalmeRo
{
    public class CustomClass : CollectionBase, ICustomTypeDescriptor
    {
        #region Classes Cutomizing Begins

        public void Add(CustomProperty Value)
        {
            // Add to the current collection
            List.Add(Value);
        }

        /// <summary>
        /// Removes only the first entry whose Name equals the given name, and an unknown name
        /// leaves the list unchanged. The break is required because changing List inside the
        /// foreach would make the enumerator throw on its next step.
        /// </summary>
        public void Remove(string Name)
        {
            foreach (CustomProperty prop in List)
            {
                if (prop.Name == Name)
                {
                    List.Remove(prop);
                    break;
                }
            }
        }

        public CustomProperty this[int index]
        {
            get
            {
                return (CustomProperty)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        #endregion

        #region TypeDescriptor Implementation

        public string GetClassName()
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

        //Called to get the properties of this type. Returns a descriptor
        //for each custom property in the list.
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            //Create a collection object to hold property descriptors
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

            //Iterate the list of custom properties
            PropertyDescriptor[] newProps = new PropertyDescriptor[Count];

            // Each entry gets its own descriptor, built with the caller's attribute filter. When
            // Count is zero the loop is skipped and an empty collection is returned.
            for (int i = 0; i < Count; i++)
            {
                CustomProperty cp = this[i];
                newProps[i] = new CustomPropertyDescriptor(ref cp, attributes);
            }

            PropertyDescriptorCollection propCollection = new PropertyDescriptorCollection(newProps);

            foreach (PropertyDescriptor propDesc in propCollection)
            {
                pds.Add(propDesc);
            }

            return pds;
        }

        //Called to get the properties of this type.
        public PropertyDescriptorCollection GetProperties()
        {
            // Passing true skips this class's custom type description, so this overload returns
            // the class's reflected members and not the CustomProperty entries.
            return TypeDescriptor.GetProperties(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor, including the per-entry ones, resolves its component to this
            // collection.
            return this;
        }

        #endregion

    }

}
