/*
 * Reports no edit style, so the property grid shows no edit button for properties using this
 * editor.
 */
using System.ComponentModel;
using System.Drawing.Design;


namespace ZalmeRo
{
    class ActionsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }
    }
}
