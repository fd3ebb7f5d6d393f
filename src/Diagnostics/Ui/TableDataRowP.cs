using System;
using System.ComponentModel;
using App.Messages;
using Sessions2;

namespace Diagnostics.Ui
{
    /// <summary>
    /// A grid row that shows one entry. The grids bind its check, name and value columns by the
    /// DataPropertyName markers of GridOne's columns (marker-forms.tsv gives the other grids' ids
    /// the same), so the row offers its members under those markers.
    /// </summary>
    public class TableDataRowP
    {
        private CommandEntry dataItem;

        // Added here rather than by TypeDescriptionProviderAttribute, which Mono's TypeDescriptor
        // does not read.
        static TableDataRowP()
        {
            TypeDescriptor.AddProvider(new MarkerNames(), typeof(TableDataRowP));
        }

        public TableDataRowP(CommandEntry dataItem)
        {
            this.dataItem = dataItem;
        }

        /// <summary>
        /// The entry's selection, shown in the row's check column.
        /// </summary>
        public bool Selected
        {
            get { return this.dataItem.IsSelected; }
            set { this.dataItem.IsSelected = value; }
        }

        public CommandEntry getDataItem()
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
                    new Column(StringTable.GetString(138440), typeof(bool), row => row.Selected, (row, value) => row.Selected = (bool)value),
                    new Column(StringTable.GetString(138497), typeof(string), row => row.dataItem.Name, null),
                    new Column(StringTable.GetString(138534), typeof(string), row => row.dataItem.GetValue(), null),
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
            private Func<TableDataRowP, object> get;
            private Action<TableDataRowP, object> set;

            public Column(string name, Type type, Func<TableDataRowP, object> get, Action<TableDataRowP, object> set) : base(name, null)
            {
                this.type = type;
                this.get = get;
                this.set = set;
            }

            public override Type ComponentType { get { return typeof(TableDataRowP); } }
            public override Type PropertyType { get { return type; } }
            public override bool IsReadOnly { get { return set == null; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return get((TableDataRowP)component); }
            public override void SetValue(object component, object value) { set((TableDataRowP)component, value); }
        }
    }
}
