/*
 * Presents a type's properties to a property grid through ICustomTypeDescriptor, leaving out names
 * passed to RemoveProperty and binding each property to the single component set by FromComponent.
 * The constructor captures the type's descriptors once in OriginalProperties. Properties builds
 * DynamicProperty wrappers lazily and caches them until RemoveProperty or FromComponent clears the
 * cache. Each wrapper reads and writes through the owner's current Component, stores the replaced
 * value in OldValue before a write, and raises its value-changed event with the owner as sender.
 * Calling FromComponent again points the same descriptor at another component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace InstallDesigner
{
    /// <summary>
    /// What the property grid shows for a control: the type's properties less those removed, each
    /// reading and writing the component handed to FromComponent. The grid's editors and
    /// converters get this descriptor as context.Instance.
    /// </summary>
    public class DynamicTypeDescriptor : ICustomTypeDescriptor
    {
        readonly Type _type;
        readonly List<string> _removed = new List<string>();
        /// <summary>
        /// Cached wrappers; null means the next read of Properties builds them again from
        /// OriginalProperties.
        /// </summary>
        PropertyDescriptorCollection _properties;

        public DynamicTypeDescriptor(Type type)
        {
            _type = type;
            OriginalProperties = new Dictionary<string, PropertyDescriptor>();
            // Keyed by name, so a later descriptor with the same name replaces an earlier one.
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(type))
                OriginalProperties[descriptor.Name] = descriptor;
        }

        /// <summary>Every property of the type, by name; removing one leaves this as it is.</summary>
        public Dictionary<string, PropertyDescriptor> OriginalProperties { get; private set; }

        public object Component { get; private set; }

        /// <summary>The value that the last edit of one of its properties replaced.</summary>
        public object OldValue { get; private set; }

        /// <summary>The properties left, bound to Component.</summary>
        public PropertyDescriptorCollection Properties
        {
            // Built on first use and reused until RemoveProperty or FromComponent sets the cache
            // back to null.
            get { return _properties ?? (_properties = BuildProperties()); }
        }

        public void RemoveProperty(string name)
        {
            // A name removed twice is stored once; a name the type lacks is kept but filters
            // nothing.
            if (!_removed.Contains(name))
                _removed.Add(name);
            _properties = null;
        }

        public DynamicTypeDescriptor FromComponent(object component)
        {
            Component = component;
            // Dropping the cache gives the grid fresh wrapper objects after the component changes.
            _properties = null;
            return this;
        }

        PropertyDescriptorCollection BuildProperties()
        {
            // Wrappers follow the dictionary's enumeration order and exclude every removed name.
            return new PropertyDescriptorCollection(OriginalProperties.Values
                .Where(descriptor => !_removed.Contains(descriptor.Name))
                .Select(descriptor => (PropertyDescriptor)new DynamicProperty(this, descriptor))
                .ToArray());
        }

        public override string ToString()
        {
            return Component == null ? _type.Name : Component.ToString();
        }

        #region ICustomTypeDescriptor

        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(_type); }
        string ICustomTypeDescriptor.GetClassName() { return _type.Name; }
        string ICustomTypeDescriptor.GetComponentName() { return Component == null ? null : TypeDescriptor.GetComponentName(Component); }
        /// <summary>
        /// A plain TypeConverter, so the grid gets no type-specific conversion for the descriptor
        /// as a whole.
        /// </summary>
        TypeConverter ICustomTypeDescriptor.GetConverter() { return new TypeConverter(); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return null; }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return null; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return EventDescriptorCollection.Empty; }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return Properties; }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            if (attributes == null || attributes.Length == 0)
                return Properties;
            // Keeps only descriptors that carry every one of the requested attributes.
            return new PropertyDescriptorCollection(Properties.Cast<PropertyDescriptor>()
                .Where(descriptor => attributes.All(attribute => descriptor.Attributes.Contains(attribute))).ToArray());
        }
        /// <summary>
        /// The descriptor itself is the owner, so the grid hands it back as the component; the
        /// wrappers ignore that argument and use Component.
        /// </summary>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

        #endregion

        /// <summary>
        /// One property of the component, with the original's attributes (category, display name,
        /// editor, converter).
        /// </summary>
        public class DynamicProperty : PropertyDescriptor
        {
            readonly DynamicTypeDescriptor _owner;
            readonly PropertyDescriptor _original;

            public DynamicProperty(DynamicTypeDescriptor owner, PropertyDescriptor original)
                : base(original)
            {
                _owner = owner;
                _original = original;
            }

            /// <summary>The property's value on the component.</summary>
            public object Value
            {
                // Reads the live value from whatever component FromComponent set last.
                get { return _original.GetValue(_owner.Component); }
            }

            public override Type ComponentType { get { return _owner._type; } }
            public override bool IsReadOnly { get { return _original.IsReadOnly; } }
            public override Type PropertyType { get { return _original.PropertyType; } }
            public override bool CanResetValue(object component) { return false; }
            /// <summary>
            /// The component argument is ignored; the value always comes from the owner's
            /// Component.
            /// </summary>
            public override object GetValue(object component) { return _original.GetValue(_owner.Component); }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value)
            {
                // Captured before the write so a value-changed handler can read both the old value
                // and the new one.
                _owner.OldValue = _original.GetValue(_owner.Component);
                _original.SetValue(_owner.Component, value);
                // The owner, not the component, is the sender of the change notification.
                OnValueChanged(_owner, EventArgs.Empty);
            }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
