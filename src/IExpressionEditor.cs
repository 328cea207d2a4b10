using PrileDex.Transmute.Bookmarks.Filtering;

/// <summary>
/// The value editor of a filter row, chosen by the value type of the row's property.
/// </summary>
internal interface IExpressionEditor
{
	Expression BuildExpression();

	void LoadExpression(Expression expression);
}
