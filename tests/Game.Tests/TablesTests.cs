/*
 * Logs in under a decimal-comma culture to load the tables, then checks that decimals are read as
 * written and that every lookup the stage, character, stat, quest and shop rows depend on finds
 * its row.
 */
using System.Globalization;
using Xunit;

public class TablesTests : PlayerTest
{
	[Fact]
	public void TablesLoadAfterLoginAndEveryLookupFindsItsRow()
	{
		// On a device whose culture writes a decimal comma, the tables' decimal points read the same.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes 0,8, and a culture-bound parse would read the point as a group separator
		// and misread the value.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		// The culture is restored in finally even if the login throws, so no later code runs under
		// de-DE.
		try { LoginToLobby(); } finally { CultureInfo.CurrentCulture = culture; }
		GameTableManager tables = Main.m_GameTableManager;
		Assert.Equal(0.8f, tables.Find_CST_Table("player", 0, 1).m_WalkingTime);
		// The server's lowest version, 1.0, asks for no update.
		Assert.DoesNotContain(ErrorList.GetErrorText(505), Do("show"));

		Assert.NotNull(tables.Find_SDT_Table("bgm_title"));
		Assert.Equal("Quit the game?", ErrorList.GetErrorText(516));
		Assert.NotEmpty(tables.Find_SST_Table(0).StageIntroTalk);
		foreach (StageStateTable sst in tables.m_SST)
		{
			// Empty entries in the stage list are skipped, but every boss and monster index a
			// stage names must have its row.
			if (sst == null)
				continue;
			foreach (int boss in sst.m_BossTypeIndex)
				Assert.NotNull(tables.Find_BST_Table(boss));
			foreach (int monster in sst.m_MonsterTypeIndex)
				Assert.NotNull(tables.Find_BST_Table(monster));
		}
		// Every one of the 5 armies needs a row at each of levels 1 to 5, and each of the 8 stats
		// needs a row.
		for (int army = 0; army < 5; army++)
			for (int level = 1; level <= 5; level++)
				Assert.NotNull(tables.Find_CST_Table("player", army, level));
		for (int stat = 0; stat < 8; stat++)
			Assert.NotNull(tables.Find_LUT_Table(stat));
		Assert.NotNull(tables.Find_OBJ_Table("tile", 0));
		Assert.NotNull(tables.Find_OBJ_Table("nooverlapableobj", 1));
		Assert.Equal("Wooden sword", tables.Find_WPT_Table(101).weapon_name);
		QuestTable quest = tables.Find_QST_Table_StartFloor(1);
		// The item that floor 1's quest needs must exist in the item table.
		Assert.NotNull(tables.Find_QIT_Table(quest.m_NeedItems.m_Index));
		Assert.NotNull(tables.Find_SHT_Table(0));
		Assert.NotNull(tables.Find_TTT_Table(1));
	}
}
