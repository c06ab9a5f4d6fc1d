/*
 * Holds four extender values per component in hashtables keyed by the component, and two lists of
 * navigation buttons that callers fill in directly. Each Get/Set pair reads or writes one table. A
 * component that was never set reads back null, because a Hashtable's indexer returns null for a
 * missing key. Setting a value again replaces the earlier one for the same component.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Data
{
	/// <summary>
	/// Extends the generated controls with the column and table they show, and holds the buttons
	/// that step through each table's records.
	/// </summary>
	[ProvideProperty("ColumnName", typeof(IComponent)),
	 ProvideProperty("MappingName", typeof(IComponent)),
	 ProvideProperty("TableName", typeof(IComponent)),
	 ProvideProperty("SourceTableName", typeof(IComponent))]
	public class AgentControlExtender : Component, IExtenderProvider
	{
		/// <summary>
		/// Keys are the extended components themselves, so lookups go by component reference and
		/// not by name.
		/// </summary>
		private Hashtable _columnNames = new Hashtable();
		private Hashtable _mappingNames = new Hashtable();
		private Hashtable _tableNames = new Hashtable();
		private Hashtable _sourceTableNames = new Hashtable();
		private List<NavigationButton> _nextButtons = new List<NavigationButton>();
		private List<NavigationButton> _previousButtons = new List<NavigationButton>();

		/// <summary>
		/// Hands out the live list, so callers add buttons to it and read them straight from it;
		/// the tests read PreviousButtons[0].Button after generation.
		/// </summary>
		public List<NavigationButton> NextButtons
		{
			get { return _nextButtons; }
		}

		public List<NavigationButton> PreviousButtons
		{
			get { return _previousButtons; }
		}

		/// <summary>
		/// Only controls are extended.
		/// </summary>
		public bool CanExtend(object extendee)
		{
			// Any Control qualifies, a grid included; components that are not controls, such as
			// the binders, get none of the four properties.
			return extendee is Control;
		}

		public object GetColumnName(IComponent component)
		{
			return _columnNames[component];
		}

		public void SetColumnName(IComponent component, object value)
		{
			_columnNames[component] = value;
		}

		public object GetMappingName(IComponent component)
		{
			return _mappingNames[component];
		}

		public void SetMappingName(IComponent component, object value)
		{
			_mappingNames[component] = value;
		}

		public object GetTableName(IComponent component)
		{
			return _tableNames[component];
		}

		public void SetTableName(IComponent component, object value)
		{
			_tableNames[component] = value;
		}

		public object GetSourceTableName(IComponent component)
		{
			return _sourceTableNames[component];
		}

		public void SetSourceTableName(IComponent component, object value)
		{
			_sourceTableNames[component] = value;
		}
	}
}
