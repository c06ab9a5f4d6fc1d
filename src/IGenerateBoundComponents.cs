using System.Data;

namespace Sage.Data
{
	/// <summary>
	/// Builds the design-time components for the schema table of a query that a binder ran.
	/// </summary>
	public interface IGenerateBoundComponents
	{
		/// <summary>
		/// Creates the components for the rows of the table, one row a column of the query.
		/// </summary>
		/// <param name="table">The schema table of the query, named after the binder's tables.</param>
		/// <param name="engine">The engine that ran the query.</param>
		/// <param name="binderObject">The binder whose designer started the generation.</param>
		void Generate(DataTable table, BinderEngine engine, BinderBase binderObject);
	}
}
