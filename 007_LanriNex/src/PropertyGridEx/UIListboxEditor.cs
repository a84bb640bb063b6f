/*
 * Shows a drop-down list box in a PropertyGrid for a property and writes the user's pick back to
 * the CustomProperty behind that property's descriptor. GetEditStyle runs before editing and sets
 * the flag that IsDropDownResizable reports. EditValue then configures the shared ListBox from the
 * nested attributes on the property and blocks inside DropDownControl.
 * Listbox_SelectedIndexChanged records the selected value and closes the drop-down, after which
 * EditValue copies the item and value onto the CustomProperty and returns the list box text.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace PropertyGridEx
{
  public class UIListboxEditor : UITypeEditor
  {
    /// <summary>
    /// Only GetEditStyle sets this, and nothing resets it, so the flag stays true for this editor
    /// instance once a marked property has been seen.
    /// </summary>
    private bool isDropDownResizable;
    /// <summary>
    /// One ListBox is reused by every EditValue call, so its data source, members and selection
    /// carry over from earlier edits.
    /// </summary>
    private ListBox listbox = new ListBox();
    /// <summary>
    /// Listbox_SelectedIndexChanged writes this, and EditValue reads it after the drop-down closes.
    /// </summary>
    private object selectedValue;
    private IWindowsFormsEditorService editorService;

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
        // Without a context or an instance, the grid shows no button; otherwise it always offers a
        // drop-down arrow.
        if (context == null || context.Instance == null)
            return UITypeEditorEditStyle.None;
        // The marker attribute carries no data, so its presence alone turns resizing on.
        if (context.PropertyDescriptor.Attributes[typeof (UIListboxEditor.UIListboxIsDropDownResizable)] != null)
            this.isDropDownResizable = true;
        return UITypeEditorEditStyle.DropDown;
    }

    public override bool IsDropDownResizable
    {
      get
      {
        return this.isDropDownResizable;
      }
    }

        [RefreshProperties(RefreshProperties.All)]
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        // If the context, provider or editor service is missing, EditValue falls back to the base
        // editor, which returns value unchanged.
        if (context == null || provider == null || context.Instance == null)
            return base.EditValue(context, provider, value);
        this.editorService = (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));
        if (this.editorService == null)
            return base.EditValue(context, provider, value);

        // The descriptor must be a CustomProperty.CustomPropertyDescriptor, or this cast throws;
        // its CustomProperty receives the selection later.
        CustomProperty customProperty = (CustomProperty) ((CustomProperty.CustomPropertyDescriptor) context.PropertyDescriptor).CustomProperty;
        // Each lookup yields null when the property lacks that attribute, and the matching ListBox
        // setting then keeps its previous value.
        UIListboxEditor.UIListboxDatasource uiListboxDatasource = (UIListboxEditor.UIListboxDatasource) context.PropertyDescriptor.Attributes[typeof (UIListboxEditor.UIListboxDatasource)];
        UIListboxEditor.UIListboxValueMember uiListboxValueMember = (UIListboxEditor.UIListboxValueMember) context.PropertyDescriptor.Attributes[typeof (UIListboxEditor.UIListboxValueMember)];
        UIListboxEditor.UIListboxDisplayMember uiListboxDisplayMember = (UIListboxEditor.UIListboxDisplayMember) context.PropertyDescriptor.Attributes[typeof (UIListboxEditor.UIListboxDisplayMember)];

        this.listbox.BorderStyle = BorderStyle.None;
        // IntegralHeight sizes the list in whole rows, so the last visible item is never cut off.
        this.listbox.IntegralHeight = true;
        if (uiListboxDatasource != null)
            this.listbox.DataSource = uiListboxDatasource.Value;
        if (uiListboxDisplayMember != null)
            this.listbox.DisplayMember = uiListboxDisplayMember.Value;
        if (uiListboxValueMember != null)
            this.listbox.ValueMember = uiListboxValueMember.Value;

        // The starting selection depends on value's runtime type name compared with a resource
        // string: on a match, value is cast to string and matched by Text; otherwise the object
        // itself is selected.
        if (value != null)
        {
            if (value.GetType().Name == Resources2.StringTable.GetString2(19412))
                this.listbox.Text = (string) value;
            else
                this.listbox.SelectedItem = value;
        }

        this.listbox.SelectedIndexChanged += new EventHandler(this.Listbox_SelectedIndexChanged);
        // DropDownControl blocks until the handler or the user closes the drop-down.
        this.editorService.DropDownControl((Control) this.listbox);
        // Only a single selected row counts as a choice; with no selection, the original value is
        // returned and the CustomProperty is left untouched.
        if (this.listbox.SelectedIndices.Count == 1)
        {
            customProperty.SelectedItem = this.listbox.SelectedItem;
            customProperty.SelectedValue = this.selectedValue;
            // The grid receives the displayed text, not the item object.
            value = (object) this.listbox.Text;
        }
        this.editorService.CloseDropDown();
        return value;
    }

    private void Listbox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.editorService == null)
        return;
      // A null SelectedValue keeps whatever value was stored before.
      if (this.listbox.SelectedValue != null)
        this.selectedValue = this.listbox.SelectedValue;
      this.editorService.CloseDropDown();
    }

        /// <summary>
        /// EditValue binds this attribute's Value as the list box DataSource.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
    public class UIListboxDatasource : Attribute
    {
      private object value;

      public object Value
      {
        get
        {
          return this.value;
        }
      }
    }

    /// <summary>
    /// Names the member read as SelectedValue, which ends up in CustomProperty.SelectedValue.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UIListboxValueMember : Attribute
    {
      private string value;


      public string Value
      {
        get
        {
          return this.value;
        }
        set
        {
          this.value = value;
        }
      }
    }

    /// <summary>
    /// Names the member shown as each row's text, which is also the text EditValue returns.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UIListboxDisplayMember : Attribute
    {
      private string value;
      public string Value
      {
        get
        {
          return this.value;
        }
        set
        {
          this.value = value;
        }
      }
    }

    /// <summary>
    /// Has no members; GetEditStyle only tests whether it is present.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UIListboxIsDropDownResizable : Attribute
    {
    }
  }
}
