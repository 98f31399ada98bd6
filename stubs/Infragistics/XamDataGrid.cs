// A stand-in for the Infragistics controls, which no registry serves: WPF's DataGrid, with the
// records of its Items in view order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// Presents WPF's DataGrid as Infragistics-style records: Records and ChildRecords build a new
    /// list from Items or its CollectionViewGroups on each read, with groups becoming
    /// GroupByRecords and other items becoming DataRecords (skipping the new-item placeholder row),
    /// whose cells come from the item's properties. ActiveRecord, BringRecordIntoView and
    /// ExecuteCommand act on the DataGrid itself through a record's data item.
    /// </summary>
    public class XamDataGrid : DataGrid
    {
        Record activeRecord;

        public IEnumerable DataSource
        {
            get { return ItemsSource; }
            set { ItemsSource = value; }
        }

        /// <summary>
        /// The groups when the Items are grouped, else the data records.
        /// </summary>
        public RecordCollection Records
        {
            get { return Items.Groups != null ? RecordCollection.Create(Items.Groups, true) : RecordCollection.Create(Items, false); }
        }

        public List<FieldLayout> FieldLayouts { get; } = new List<FieldLayout> { new FieldLayout() };

        /// <summary>
        /// Setting it selects the record's data item.
        /// </summary>
        public Record ActiveRecord
        {
            get { return activeRecord; }
            set
            {
                activeRecord = value;
                SelectedItem = value.DataItem;
            }
        }

        public event EventHandler<RecordsInViewChangedEventArgs> RecordsInViewChanged;

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            RecordsInViewChanged?.Invoke(this, new RecordsInViewChangedEventArgs());
        }

        public void BringRecordIntoView(Record record)
        {
            ScrollIntoView(record.DataItem);
        }

        public void ExecuteCommand(RoutedCommand command)
        {
            command.Execute(null, this);
        }
    }

    public static class DataPresenterCommands
    {
        /// <summary>
        /// The DataGrid copies its selected cells to the clipboard.
        /// </summary>
        public static readonly RoutedCommand Copy = ApplicationCommands.Copy;
    }

    public abstract class RecordCollection : IEnumerable
    {
        readonly List<Record> records;

        internal RecordCollection(IEnumerable<Record> records)
        {
            this.records = records.ToList();
        }

        public int Count => records.Count;

        public IEnumerator GetEnumerator() => records.GetEnumerator();

        /// <summary>
        /// Records for a view's items: GroupByRecords for groups, else DataRecords.
        /// </summary>
        internal static RecordCollection Create(IEnumerable items, bool grouped)
        {
            if (grouped) return new GroupByRecordCollection(items.Cast<CollectionViewGroup>().Select(group => new GroupByRecord(group)));
            return new DataRecordCollection(items.Cast<object>().Where(item => item != CollectionView.NewItemPlaceholder).Select(item => new DataRecord(item)));
        }
    }

    public class DataRecordCollection : RecordCollection
    {
        internal DataRecordCollection(IEnumerable<Record> records) : base(records) { }
    }

    public class GroupByRecordCollection : RecordCollection
    {
        internal GroupByRecordCollection(IEnumerable<Record> records) : base(records) { }
    }

    public abstract class Record
    {
        internal Record(object dataItem)
        {
            DataItem = dataItem;
        }

        internal object DataItem { get; }

        public object Tag { get; set; }
    }

    public class DataRecord : Record
    {
        internal DataRecord(object dataItem) : base(dataItem) { }

        /// <summary>
        /// One cell for each public property of the data item.
        /// </summary>
        public IEnumerable<Cell> Cells => TypeDescriptor.GetProperties(DataItem).Cast<PropertyDescriptor>().Select(property => new Cell(property.Name, property.GetValue(DataItem)));
    }

    public class GroupByRecord : Record
    {
        internal GroupByRecord(CollectionViewGroup group) : base(group) { }

        CollectionViewGroup Group => (CollectionViewGroup)DataItem;

        public bool HasChildren => Group.ItemCount > 0;

        public RecordCollection ChildRecords => RecordCollection.Create(Group.Items, !Group.IsBottomLevel);
    }

    public class Cell
    {
        internal Cell(string name, object value)
        {
            Name = name;
            Value = value;
        }

        internal string Name { get; }

        public object Value { get; }
    }

    public class FieldLayout
    {
        public List<RecordFilter> RecordFilters { get; } = new List<RecordFilter>();
    }

    public class RecordFilter
    {
        public string FieldName { get; set; }

        public ConditionCollection Conditions { get; } = new ConditionCollection();
    }
}

namespace Infragistics.Windows.DataPresenter.Events
{
    public class RecordsInViewChangedEventArgs : EventArgs
    {
    }
}

namespace Infragistics.Windows.Controls
{
    public class ConditionCollection : Collection<object>
    {
    }
}
