/*
 * Tests the static HelperClass functions for arrays, number parsing with fallbacks, DataTable
 * search, sort, count and sum, and money text. The constructor switches the thread to the
 * invariant culture, so "2.5" and "1,234" read and format the same on any machine. Table builds a
 * two-column table from name and amount pairs, and Column joins one column with spaces so a whole
 * result fits in one assert.
 */
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using WorkTimeMangement.Libraries;
using Xunit;

public class HelperClassTests
{
	public HelperClassTests()
	{
		// xUnit creates a new instance for each test, so this runs before every test on the thread
		// that runs it.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
	}

	static DataTable Table(params object[] cells)
	{
		DataTable t = new DataTable();
		t.Columns.Add("Name");
		t.Columns.Add("Amount");
		// Cells are taken in pairs of name then amount, so the argument count must be even.
		for (int i = 0; i < cells.Length; i += 2)
			t.Rows.Add(cells[i], cells[i + 1]);
		return t;
	}

	static string Column(DataTable t, string name)
	{
		return string.Join(" ", t.Rows.Cast<DataRow>().Select(r => r[name].ToString()));
	}

	[Fact]
	public void AddIntoArrayAndFillArray()
	{
		decimal[] numbers = { 1m };
		Assert.Equal(new[] { 1m, 2m }, HelperClass.AddIntoArray(numbers, 2m));
		// AddIntoArray returns a new array and leaves the input with one item. FillArray
		// overwrites every item of the array it is given.
		Assert.Single(numbers);
		string[] words = HelperClass.AddIntoArray(new[] { "a" }, "b");
		Assert.Equal(new[] { "a", "b" }, words);
		HelperClass.FillArray(ref words, "x");
		Assert.Equal(new[] { "x", "x" }, words);
	}

	[Fact]
	public void ConvertFunctionsParseOrFallBack()
	{
		Assert.Equal(12, HelperClass.Convert2Int("12"));
		Assert.Equal(7, HelperClass.Convert2Int("x", 7));
		Assert.Equal(2.5f, HelperClass.Convert2Float("2.5"));
		Assert.Equal(99999f, HelperClass.Convert2Float("x"));
		Assert.Equal(1f, HelperClass.Convert2Float("x", 1f));
		Assert.Equal(2.5, HelperClass.Convert2Double("2.5"));
		Assert.Equal(-99999.99999, HelperClass.Convert2Double("x"));
		Assert.Equal(1.0, HelperClass.Convert2Double("x", 1.0));
		Assert.Equal(2.5m, HelperClass.Convert2Decimal("2.5"));
		Assert.Equal(99999.99999m, HelperClass.Convert2Decimal("x"));
		Assert.Equal(1m, HelperClass.Convert2Decimal("x", 1m));
	}

	[Fact]
	public void Convert2IntCutsAtTheDotAndDropsCommas()
	{
		// The fraction is cut off, not rounded: 12.9 gives 12 and -3.7 gives -3. The comma in
		// "1,234.5" is dropped, giving 1234. With nothing before the dot, the result is -9999999,
		// or the fallback when one is given.
		Assert.Equal(12, HelperClass.Convert2Int("12.9"));
		Assert.Equal(-3, HelperClass.Convert2Int(-3.7, 0));
		Assert.Equal(1234, HelperClass.Convert2Int("1,234.5"));
		Assert.Equal(-9999999, HelperClass.Convert2Int(".5"));
		Assert.Equal(0, HelperClass.Convert2Int("x.5", 0));
	}

	[Fact]
	public void TableFunctions()
	{
		DataTable t = Table("A", "1", "B", "5", "A", "2.5");
		Assert.Equal(1, HelperClass.isExistInDatatable(t, "Name", "B"));
		// Amount is compared as a number, so 2.5 sorts between 1 and 5.
		HelperClass.qSortIntDt(ref t, "Amount", true);
		Assert.Equal("1 2.5 5", Column(t, "Amount"));
		DataTable count = HelperClass.DataTableCount(t, "Name");
		Assert.Equal("A B", Column(count, "Name"));
		// Gives one row per distinct name, with its number of rows in DTCount.
		Assert.Equal("2 1", Column(count, "DTCount"));
		DataTable sum = HelperClass.DataTableSum(t, "Name", "Amount");
		Assert.Equal("B A", Column(sum, "Name"));
		Assert.Equal("5 3.5", Column(sum, "Sum"));
		Assert.Equal("1 2", Column(sum, "DTCount"));
	}

	[Fact]
	public void TableRules()
	{
		DataTable t = Table("A", 3, "B", 10, "C", "x");
		// The columns hold strings, yet the integer 3 still finds row 0. A missing value gives -1.
		Assert.Equal(0, HelperClass.isExistInDatatable(t, "Amount", 3));
		Assert.Equal(-1, HelperClass.isExistInDatatable(t, "Name", "D"));
		HelperClass.qSortIntDt(ref t, "Amount", false);
		// In a descending sort the non-number x ends up last.
		Assert.Equal("10 3 x", Column(t, "Amount"));
		DataTable none = HelperClass.DataTableCount(Table(), "Name");
		// An empty table gives a single NO INFORMATION row with a count of 0, and a single sum of
		// 0.
		Assert.Equal("NO INFORMATION", Column(none, "Name"));
		Assert.Equal("0", Column(none, "DTCount"));
		Assert.Equal("0", Column(HelperClass.DataTableSum(Table(), "Name", "Amount"), "Sum"));
		// Null and empty amounts add nothing, so A sums to 2 and B to 3, with B's row first.
		Assert.Equal("3 2", Column(HelperClass.DataTableSum(Table("A", null, "A", "2", "A", "", "B", "3"), "Name", "Amount"), "Sum"));
	}

	[Fact]
	public void Number2StrMoneyGroupsDigitsBehindTheCurrency()
	{
		Assert.Equal("$1,234,567.50", HelperClass.Number2StrMoney(1234567.5, "$"));
		// Rounds to two places, so 999.999 becomes 1,000.00. With no symbol given, £ is used, and
		// text that cannot be parsed gives 0.00.
		Assert.Equal("€1,000.00", HelperClass.Number2StrMoney("999.999", "€"));
		Assert.Equal("£0.00", HelperClass.Number2StrMoney("x"));
		Assert.Equal("£123.45", HelperClass.Number2StrMoney(123.45));
	}
}
