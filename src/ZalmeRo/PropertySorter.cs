/*
 * Orders the properties the property grid shows by PropertyOrder number, then by name.
 * PropertyOrderAttribute carries the number and PropertyOrderPair compares number first and name
 * second. PropertySorter, set as a class's TypeConverter, builds a pair for every property, sorts
 * the pairs and reorders the descriptor collection by the sorted names.
 */
using System;
using System.ComponentModel;
using System.Collections;


namespace ZalmeRo
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        private int _order;
        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }
        public int Order
        {
            get { return _order; }
        }
    }

    public class PropertyOrderPair : IComparable
    {

        private int _order;
        private string _name;
        public string Name
        {
            get { return _name; }
        }
        public PropertyOrderPair(string name, int order)
        {
            _order = order;
            _name = name;
        }

        public int CompareTo(object obj)
        {
            // obj must be a PropertyOrderPair or the cast throws. A lower order sorts first, so
            // order 1 against order 3 returns -1; equal orders fall back to a culture-sensitive
            // name comparison.
            int objOrder = ((PropertyOrderPair)obj)._order;
            if (objOrder == this._order)
            {
                string objName = ((PropertyOrderPair)obj)._name;
                return string.Compare(this._name, objName);
            }
            else
            {
                if (objOrder > this._order)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }
    }

    /// <summary>
    /// Returning true from GetPropertiesSupported makes the grid ask GetProperties for this
    /// object's rows, which is where the ordering happens.
    /// </summary>
    class PropertySorter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Properties are read from the instance itself, filtered by the attributes the grid
            // passes in.
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
            ArrayList orderedProperties = new ArrayList();

            foreach (PropertyDescriptor pd in pdc)
            {
                // A property without the attribute gets order 0, so it lands ahead of every
                // property with a higher order.
                Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];

                if (attribute != null)
                {
                    // using our PropertyOrderAttribute to sort
                    PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
                }
                else
                {
                    // using Zero as default order, will use alphabetical as secondary
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
                }
            }

            // perform the actual order using our container class which implements IComparable
            orderedProperties.Sort();

            // build a list of string names ordered as we sorted
            ArrayList propertyNames = new ArrayList();
            foreach (PropertyOrderPair pop in orderedProperties)
            {
                propertyNames.Add(pop.Name);
            }

            // pass in the ordered list for the PropertyDescriptorCollection
            return pdc.Sort((string[])propertyNames.ToArray(typeof(string)));

        }
    }
}
