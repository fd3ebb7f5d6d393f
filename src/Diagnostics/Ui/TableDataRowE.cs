using System;
using System.ComponentModel;
using App.Messages;
using Protocol2;

namespace Diagnostics.Ui
{
    /// <summary>
    /// A grid row that shows one fault code. checkGrid binds its columns by their DataPropertyName
    /// markers, so the row offers its fault's text, code, state and lamp text under those markers.
    /// </summary>
    public class TableDataRowE
    {
        private Reading dataItem;

        // Added here rather than by TypeDescriptionProviderAttribute, which Mono's TypeDescriptor
        // does not read.
        static TableDataRowE()
        {
            TypeDescriptor.AddProvider(new MarkerNames(), typeof(TableDataRowE));
        }

        public TableDataRowE(Reading dataItem)
        {
            this.dataItem = dataItem;
        }

        public Reading getDataItem()
        {
            return this.dataItem;
        }

        private class MarkerNames : TypeDescriptionProvider
        {
            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
            {
                return new Columns();
            }
        }

        private class Columns : CustomTypeDescriptor
        {
            public override PropertyDescriptorCollection GetProperties()
            {
                return new PropertyDescriptorCollection(new PropertyDescriptor[]
                {
                    new Column(StringTable.GetString(138998), reading => reading.Details),
                    new Column(StringTable.GetString(139087), reading => reading.ToDisplayString()),
                    new Column(StringTable.GetString(139150), reading => reading.StatusText),
                    new Column(StringTable.GetString(139179), reading => reading.CountText),
                });
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return GetProperties();
            }
        }

        private class Column : PropertyDescriptor
        {
            private Func<Reading, string> get;

            public Column(string name, Func<Reading, string> get) : base(name, null)
            {
                this.get = get;
            }

            public override Type ComponentType { get { return typeof(TableDataRowE); } }
            public override Type PropertyType { get { return typeof(string); } }
            public override bool IsReadOnly { get { return true; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return get(((TableDataRowE)component).dataItem); }
            public override void SetValue(object component, object value) { }
        }
    }
}
