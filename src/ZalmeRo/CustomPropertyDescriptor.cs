/*
 * Lets a component-model consumer such as a PropertyGrid treat one CustomProperty as a property.
 * Every read and write goes straight to that object's Value, so changes land in the CustomProperty
 * it was built from. The component argument passed to GetValue and SetValue is ignored.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace ZalmeRo
{
    /// <summary>
    /// The grid row that CustomClass makes for one CustomProperty. It reads and writes the
    /// property's Value, is read-only when ReadOnly is set, and is hidden when Visible is false.
    /// </summary>
    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        CustomProperty mProperty;

        public CustomPropertyDescriptor(ref CustomProperty myProperty, Attribute[] attrs)
            : base(myProperty.Name, attrs)
        {
            mProperty = myProperty;
        }

        #region PropertyDescriptor specific

        protected override void FillAttributes(IList attributeList)
        {
            base.FillAttributes(attributeList);
            // Visible becomes a Browsable attribute, so IsBrowsable and Browsable filters treat a
            // hidden property as not browsable.
            attributeList.Add(mProperty.Visible ? BrowsableAttribute.Yes : BrowsableAttribute.No);
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(CustomClass); }
        }

        public override string DisplayName
        {
            get { return mProperty.Name; }
        }

        public override object GetValue(object component)
        {
            return mProperty.Value;
        }

        public override bool IsReadOnly
        {
            get { return mProperty.ReadOnly; }
        }

        public override Type PropertyType
        {
            // A null Value has no instance to ask, so object is reported. Otherwise the type
            // follows the current value and can change after SetValue.
            get { return mProperty.Value != null ? mProperty.Value.GetType() : typeof(object); }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override void SetValue(object component, object value)
        {
            mProperty.Value = value;
        }

        #endregion
    }
}
