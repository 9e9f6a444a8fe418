namespace ZalmeRo
{
    /// <summary>
    /// Data for one grid row. Name and the two flags are fixed at construction; only Value can
    /// change afterwards.
    /// </summary>
    public class CustomProperty
    {
        private bool bReadOnly; // Property is read only - can used to update or show data only
        private bool bVisible = true; // Property is visible to user - can be used to show or hide a property
        private string sName = string.Empty; // Property name 

        private object objValue; // Property Value Contents

        public CustomProperty(string sName, object value, 
            bool bReadOnly, bool bVisible)
        {
            // Whatever is passed here replaces the field defaults, including the visible default
            // of true.
            this.sName = sName;
            this.objValue = value;
            this.bReadOnly = bReadOnly;
            this.bVisible = bVisible;
        }

        public bool ReadOnly
        {
            get
            {
                return bReadOnly;
            }
        }
        public string Name
        {
            get
            {
                return sName;
            }
        }
        public bool Visible
        {
            get
            {
                return bVisible;
            }
        }
        public object Value
        {
            get
            {
                return objValue;
            }
            set
            {
                objValue = value;
            }
        }
    }

}
