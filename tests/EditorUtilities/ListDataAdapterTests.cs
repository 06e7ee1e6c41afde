/*
 * ListDataAdapter is run over a DataTable, an ArrayList of objects and BindingLists. Values are
 * found, read, written and typed by field name and row index; over a table the adapter works
 * through a DataView, and writes reach the table's rows. It forwards the source's list changes,
 * raises DataSourceChanged only for a real change, drops a table once it is disposed, and stops
 * listening to a source it has replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DevExpress.SolriNex.Controls.XtraEditors.ListControls;
using Xunit;

namespace Tests.EditorUtilities {
	public class ListDataAdapterTests {
		static DataTable CreateTable() {
			DataTable table = new DataTable("People");
			table.Columns.Add("Id", typeof(int));
			table.Columns.Add("Name", typeof(string));
			// The hidden mapping makes IsHiddenColumn true for Secret but not for Name.
			table.Columns.Add("Secret", typeof(string)).ColumnMapping = MappingType.Hidden;
			table.Rows.Add(1, "Ann", "x");
			table.Rows.Add(2, "Bob", "y");
			return table;
		}

		public class Person {
			public Person(int id, string name) { Id = id; Name = name; }
			public int Id { get; set; }
			public string Name { get; set; }
		}

		[Fact]
		public void ReadsFindsAndWritesRowsOfADataTable() {
			DataTable table = CreateTable();
			ListDataAdapter adapter = new ListDataAdapter();
			adapter.DataSource = table;

			Assert.IsType<DataView>(adapter.List);
			Assert.Equal(1, adapter.FindValueIndex("Name", "Bob"));
			// With 2 as a third argument the same search gives -1, though Bob sits at index 1.
			Assert.Equal(-1, adapter.FindValueIndex("Name", "Bob", 2));
			Assert.Equal(typeof(int), adapter.GetFieldType("Id"));
			Assert.True(adapter.IsHiddenColumn("Secret"));
			Assert.False(adapter.IsHiddenColumn("Name"));

			adapter.SetValueAtIndex("Name", 0, "Anna");
			Assert.Equal("Anna", table.Rows[0]["Name"]);
			Assert.Equal("Anna", adapter.GetValueAtIndex("Name", 0));
			// Outside the rows a view gives DBNull.
			Assert.Same(DBNull.Value, adapter.GetValueAtIndex("Name", 5));
		}

		[Fact]
		public void ForwardsTableChangesAndDropsADisposedTable() {
			DataTable table = CreateTable();
			ListDataAdapter adapter = new ListDataAdapter();
			adapter.DataSource = table;
			List<ListChangedType> changes = new List<ListChangedType>();
			adapter.ListChanged += delegate(object sender, ListChangedEventArgs e) { changes.Add(e.ListChangedType); };
			int sourceChanges = 0;
			adapter.DataSourceChanged += delegate { sourceChanges++; };

			table.Rows.Add(3, "Cid", "z");
			// Adding a row to the table reaches the adapter's ListChanged as ItemAdded.
			Assert.Contains(ListChangedType.ItemAdded, changes);

			adapter.DataSource = table;
			// Assigning the same table again is no change and raises no DataSourceChanged.
			Assert.Equal(0, sourceChanges);
			table.Dispose();
			// Disposing the table clears DataSource, leaves no items and raises DataSourceChanged
			// once.
			Assert.Null(adapter.DataSource);
			Assert.Equal(0, adapter.ItemCount);
			Assert.Equal(1, sourceChanges);
		}

		[Fact]
		public void ReadsObjectsOfAListByPropertyOrAsThemselves() {
			ListDataAdapter adapter = new ListDataAdapter();
			adapter.DataSource = new ArrayList { new Person(1, "Ann"), new Person(2, "Bob") };
			Assert.Equal(1, adapter.FindValueIndex("Id", 2));
			// Person items are read and written through their Id and Name properties, looked up by
			// field name.
			Assert.Equal("Bob", adapter.GetValueAtIndex("Name", 1));
			adapter.SetValueAtIndex("Name", 1, "Rob");
			Assert.Equal("Rob", ((Person)adapter.List[1]).Name);
			// Outside the items a plain list gives null.
			Assert.Null(adapter.GetValueAtIndex("Name", -1));

			// Items without such a property are matched, read and replaced as themselves.
			ArrayList words = new ArrayList { "red", "green" };
			adapter.DataSource = words;
			Assert.Equal(1, adapter.FindValueIndex("Value", "green"));
			adapter.SetValueAtIndex("Value", 0, "blue");
			Assert.Equal("blue", words[0]);
			// The field type falls back to object when the items have no property of that name.
			Assert.Equal(typeof(object), adapter.GetFieldType("Value"));
		}

		[Fact]
		public void OnlyTheCurrentBindingListRaisesListChanged() {
			BindingList<Person> first = new BindingList<Person>();
			BindingList<Person> second = new BindingList<Person>();
			ListDataAdapter adapter = new ListDataAdapter();
			int changes = 0;
			adapter.ListChanged += delegate { changes++; };
			adapter.DataSource = first;
			adapter.DataSource = second;

			first.Add(new Person(1, "Ann"));
			// The replaced list no longer reaches the adapter.
			Assert.Equal(0, changes);
			second.Add(new Person(2, "Bob"));
			Assert.Equal(1, changes);
		}
	}
}
