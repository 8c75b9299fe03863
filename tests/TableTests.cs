/*
 * Checks the table reader and the shipped tables. BuffText builds the '$'-separated text that
 * initDataWWW registers under a file name, ReadData parses it and FindByID returns a row by key,
 * or null. A repeated key ends the load, so rows after it are never read. Each test calls Fresh
 * first, so tables held in statics are read anew.
 */
using Xunit;

public class TableTests
{
    // A table's text: first the row count, then each field ended by '$' (Buff has 17 fields a row).
    static string BuffText(params int[] ids)
    {
        // For example, BuffText(7, 9) gives "2$" and then two 17-field rows, the first starting
        // "7$Buff7$a$1$true$".
        string text = ids.Length + "$";
        foreach (int id in ids)
            text += id + "$Buff" + id + "$a$1$true$2$3$4$5$6$7$1.5$0.5$red$no$p$1$";
        return text;
    }

    [Fact]
    public void ATableIsReadFromItsTextAndARowFoundByItsKey()
    {
        TestEngine.Fresh();
        SheetManager.initDataWWW("Buff.dat", BuffText(7, 9));
        var buff = new SheetManager._Buff();
        buff.ReadData();
        Assert.Equal("Buff9", buff.FindByID(9).Name);
        Assert.True(buff.FindByID(9).IsFoe);
        Assert.Equal(1.5f, buff.FindByID(7).BuffBaseTime);
        Assert.Null(buff.FindByID(8));
    }

    [Fact]
    public void ARepeatedKeyStopsTheTablesLoad()
    {
        TestEngine.Fresh();
        SheetManager.initDataWWW("Buff.dat", BuffText(7, 7, 9));
        var buff = new SheetManager._Buff();
        buff.ReadData();
        // With keys 7, 7, 9 the second 7 stops the load: the first row for 7 stays, and 9, which
        // comes after it, is missing.
        Assert.NotNull(buff.FindByID(7));
        Assert.Null(buff.FindByID(9));
    }

    [Fact]
    public void TheShippedTablesLoadAtStartAndEachJobFamilyFindsItsRows()
    {
        TestEngine.Fresh();
        TestEngine.LoadTables();
        Assert.Equal("Lu Bu", SheetManager.AvatarBasic.FindByID(4).Name);
        Assert.NotNull(SheetManager.Others.FindByName("PowerMax"));
        Assert.NotNull(SheetManager.FoePoint.FindByID(101));
        Assert.Equal(1000, SheetManager.Store.FindByID(1).GoldCount);
        Assert.NotEmpty(SheetManager.LoadingTips.GetAll());
    }

    [Fact]
    public void AnSDataRowIsReadById()
    {
        TestEngine.Fresh();
        SData_PlayerProp prop = SDataMgr.GetInstance().GetSDataHash<SData_PlayerProp>(SDataTableEnum.SData_PlayerProp, 200001);
        Assert.Equal("zhaoyun", prop.modelfile);
        Assert.Null(SDataMgr.GetInstance().GetSDataHash<SData_PlayerProp>(SDataTableEnum.SData_PlayerProp, 1));
    }
}
