using System;
using System.ComponentModel;

namespace PropertyGridEx
{
    /// <summary>
    /// 属性表里的一项：名称、值，以及列表编辑器（UIListboxEditor）选中的项与值
    /// </summary>
    public class CustomProperty
    {
        public string Name;
        public object Value;
        public object SelectedItem;
        public object SelectedValue;

        public CustomProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// 属性表看到的这一项：读写 CustomProperty 的值
        /// </summary>
        public class CustomPropertyDescriptor : PropertyDescriptor
        {
            readonly CustomProperty property;

            public CustomPropertyDescriptor(CustomProperty property, Attribute[] attributes) : base(property.Name, attributes)
            {
                this.property = property;
            }

            /// <summary>
            /// Gives editors access to the wrapped CustomProperty.
            /// </summary>
            public object CustomProperty { get { return property; } }
            public override Type ComponentType { get { return typeof(CustomProperty); } }
            public override bool IsReadOnly { get { return false; } }
            /// <summary>
            /// The type follows the current value: null gives object, and it can change after
            /// SetValue.
            /// </summary>
            public override Type PropertyType { get { return property.Value == null ? typeof(object) : property.Value.GetType(); } }
            public override bool CanResetValue(object component) { return false; }
            /// <summary>
            /// component is ignored; this always reads the wrapped property's value.
            /// </summary>
            public override object GetValue(object component) { return property.Value; }
            public override void ResetValue(object component) { }
            /// <summary>
            /// Raises ValueChanged so listeners such as the grid refresh.
            /// </summary>
            public override void SetValue(object component, object value) { property.Value = value; OnValueChanged(component, EventArgs.Empty); }
            /// <summary>
            /// Never reported as changed, so nothing is serialized for it.
            /// </summary>
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
