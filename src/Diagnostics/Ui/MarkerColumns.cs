/*
 * Lets a Windows Forms grid bind columns by marker strings that are not real property names.
 * Register attaches a provider to the row type through TypeDescriptor. Whenever that type's
 * properties are requested, GetTypeDescriptor returns a Columns descriptor that hands out the
 * registered Column objects. Each Column reads, and where allowed writes, a row through the
 * delegates given at registration.
 */
using System;
using System.ComponentModel;

namespace Diagnostics.Ui
{
    /// <summary>
    /// Offers a grid row class's values under its grids' DataPropertyName markers, which are no
    /// property names. Registered by the row class's static constructor rather than by
    /// TypeDescriptionProviderAttribute, which Mono's TypeDescriptor does not read.
    /// </summary>
    internal sealed class MarkerColumns : TypeDescriptionProvider
    {
        private readonly PropertyDescriptor[] columns;

        private MarkerColumns(PropertyDescriptor[] columns)
        {
            this.columns = columns;
        }

        internal static void Register<TRow>(params Column<TRow>[] columns)
        {
            // The provider is added for the type TRow, so the type and all its instances report
            // the marker columns.
            TypeDescriptor.AddProvider(new MarkerColumns(columns), typeof(TRow));
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // The type and the instance are ignored, so every request gets the same shared column
            // array.
            return new Columns(this.columns);
        }

        private class Columns : CustomTypeDescriptor
        {
            private readonly PropertyDescriptor[] columns;

            public Columns(PropertyDescriptor[] columns)
            {
                this.columns = columns;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return new PropertyDescriptorCollection(this.columns);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                // The attribute filter is ignored, so every column is returned whatever attributes
                // the caller asks for.
                return GetProperties();
            }
        }

        /// <summary>
        /// One column: its marker, value type, getter and, for an editable column, setter.
        /// </summary>
        internal class Column<TRow> : PropertyDescriptor
        {
            private Type type;
            private Func<TRow, object> get;
            private Action<TRow, object> set;

            /// <summary>
            /// The marker becomes the descriptor's Name, which is the value DataPropertyName is
            /// matched against. The null argument gives the column no attributes.
            /// </summary>
            public Column(string name, Type type, Func<TRow, object> get, Action<TRow, object> set = null) : base(name, null)
            {
                this.type = type;
                this.get = get;
                this.set = set;
            }

            public override Type ComponentType { get { return typeof(TRow); } }
            public override Type PropertyType { get { return type; } }
            /// <summary>
            /// A column built without a setter reports read-only, so its cells are shown as not
            /// editable.
            /// </summary>
            public override bool IsReadOnly { get { return set == null; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            /// <summary>
            /// The component is cast to TRow, so a row of any other type throws
            /// InvalidCastException.
            /// </summary>
            public override object GetValue(object component) { return get((TRow)component); }
            public override void SetValue(object component, object value) { set((TRow)component, value); }
        }
    }
}
