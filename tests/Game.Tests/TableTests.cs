using System.Globalization;
using Xunit;

public class TableTests
{
	static DBcsvData Db(string name)
	{
		return CSVManager.instance.GetDBcsvData("DB - " + name);
	}

	// SceneManager's Awake loads the tables; cells read by tag and 1-based row
	[Fact]
	public void SceneLoadsTablesReadByTagAndRow()
	{
		Scene.Reset();
		Scene.Tables();
		Assert.Equal("薬草", Db("Item").GetData("name", 2));
		Assert.Equal(20, Db("Item").GetData2Int("price", 2));
		Assert.Equal(1.5f, Db("Enemy").GetData2Float("earth_height", 2));
		Assert.Equal(9, Db("Quest").GetData2Int("max_floor", 2));
		Assert.Equal("lily", Db("TalkEvent").GetData("Character", 3));
	}

	// Unknown tag, empty cell, a name with no file, and one load per key
	[Fact]
	public void TableRulesForMissingCellsFilesAndReloads()
	{
		Scene.Reset();
		Scene.Tables();
		DBcsvData item = Db("Item");
		Assert.Null(item.GetData("nope", 1));
		Assert.Equal(-1, item.GetData2Int("nope", 1));
		Assert.Equal(-1f, item.GetData2Float("nope", 1));
		Assert.Equal(0, item.GetData2Int("infect", 2));
		// 末尾の改行が残す空行も範囲外のセルとして読める
		Assert.Null(item.GetData("name", item.ColumnSize));
		Assert.True(CSVManager.instance.LoadDBData("DB - Nothing"));
		Assert.Equal(0, Db("Nothing").ColumnSize);
		Assert.Null(Db("Nothing").GetData("id", 1));
		int count = CSVManager.instance.DataCount;
		Scene.Tables();
		Assert.Same(item, Db("Item"));
		Assert.Equal(count, CSVManager.instance.DataCount);
	}

	// Decimals in the tables use a dot whatever the device's number format
	[Fact]
	public void FloatCellsIgnoreTheDeviceDecimalMark()
	{
		Scene.Reset();
		Scene.Tables();
		CultureInfo saved = CultureInfo.CurrentCulture;
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		try
		{
			Assert.Equal(1.5f, Db("Enemy").GetData2Float("earth_height", 2));
		}
		finally
		{
			CultureInfo.CurrentCulture = saved;
		}
	}
}
