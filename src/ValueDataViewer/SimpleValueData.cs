using System;
using System.ComponentModel;
using App.Messages;
using Resources2;

namespace ValueDataViewer
{
    /// <summary>
    /// One numbered text, a row of the value list. The value list and the main window's list of
    /// value texts bind its number and text by their columns' DataPropertyName markers
    /// (marker-forms.tsv gives both text columns one marker), so it offers them under those.
    /// </summary>
    public class SimpleValueData
    {
        public int Key { get; private set; }
        public string Value { get; private set; }

        // Added here rather than by TypeDescriptionProviderAttribute, which Mono's TypeDescriptor
        // does not read.
        static SimpleValueData()
        {
            TypeDescriptor.AddProvider(new MarkerNames(), typeof(SimpleValueData));
        }

        public SimpleValueData(int key, string value)
        {
            this.Key = key;
            this.Value = value;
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
                    new Column(FeatureFlags.GetString2(67404), typeof(int), row => row.Key),
                    new Column(StringTable.GetString(160757), typeof(string), row => row.Value),
                });
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return GetProperties();
            }
        }

        private class Column : PropertyDescriptor
        {
            private Type type;
            private Func<SimpleValueData, object> get;

            public Column(string name, Type type, Func<SimpleValueData, object> get) : base(name, null)
            {
                this.type = type;
                this.get = get;
            }

            public override Type ComponentType { get { return typeof(SimpleValueData); } }
            public override Type PropertyType { get { return type; } }
            public override bool IsReadOnly { get { return true; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return get((SimpleValueData)component); }
            public override void SetValue(object component, object value) { }
        }
    }
}
