/*
 * Builds a CustomClass of three properties and reads it back through TypeDescriptor. With a
 * Browsable filter, only the two visible properties come back, in the order they were added.
 * ReadOnly and values pass through, and SetValue writes the CustomProperty's Value. The hidden
 * property is still listed without a filter, but is not browsable.
 */
using System;
using System.ComponentModel;
using Xunit;

namespace ZalmeRo.Tests
{
    public class CustomClassTests
    {
        [Fact]
        public void ShowsEachCustomPropertyAsARow()
        {
            CustomClass custom = new CustomClass();
            custom.Add(new CustomProperty("Width", 1920, false, true));
            custom.Add(new CustomProperty("Model", "TESTMON", true, true));
            custom.Add(new CustomProperty("Secret", "hidden", false, false));

            PropertyDescriptorCollection rows = TypeDescriptor.GetProperties(custom, new Attribute[] { BrowsableAttribute.Yes });

            Assert.Equal(new[] { "Width", "Model" }, new[] { rows[0].DisplayName, rows[1].DisplayName });
            Assert.Equal(2, rows.Count);
            Assert.False(rows[0].IsReadOnly);
            Assert.True(rows[1].IsReadOnly);
            Assert.Equal("TESTMON", rows[1].GetValue(custom));
            rows[0].SetValue(custom, 1280);
            Assert.Equal(1280, custom[0].Value);
            Assert.False(TypeDescriptor.GetProperties(custom, null)["Secret"].IsBrowsable);
        }
    }
}
