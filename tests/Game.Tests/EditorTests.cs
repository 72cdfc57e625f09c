using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The map editor (J20) as an admin drives it, saving into a temporary MAP_SAVE_DIR.
/// </summary>
public class EditorTests : PlayerTest, IDisposable
{
	// Set before the base constructor builds the scene, as MapManager.Init reads it at the start.
	readonly string m_SaveDir = SetSaveDir();

	static string SetSaveDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "maps-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("MAP_SAVE_DIR", dir);
		return dir;
	}

	void IDisposable.Dispose()
	{
		Dispose();
		Environment.SetEnvironmentVariable("MAP_SAVE_DIR", null);
		if (Directory.Exists(m_SaveDir))
			Directory.Delete(m_SaveDir, true);
	}

	static string Tap(Transform t)
	{
		Vector3 p = UICamera.currentCamera.WorldToScreenPoint(t.position);
		return FormattableString.Invariant($"drag {p.x},{p.y}");
	}

	[Fact]
	public void NewMapGetsATileIsSavedOpenedAgainAndDeleted()
	{
		GameServer.UserRecord user = m_Server.AddUser(OpenUDID.GetUDID());
		user.m_Admin = 1;
		user.m_Language = 1;
		user.m_NickName = "Tester";
		string said = Do("click 1004", "wait 3", "click " + IDList.TOWER_EDIT_BTN);
		Assert.Equal(LOBBYSTATE.EDITMODE, Main.m_Lobby.GetState());

		said += Do("click 1108", "click 9102", "click 1211");
		MapFile map = Main.m_MapManager.GetCurMapFile();
		Assert.Equal(5, map.m_MapIndex);
		// The first brush lies on a map cell: the tap goes to the brush, which is on top.
		InMapObject brush = NGUI_IDManager.FindInID<UIGrid>(1201).GetComponentsInChildren<InMapObject>()[0];
		InMapObject cell = Main.m_Stage.m_GameRoomRoot.GetComponentsInChildren<InMapObject>().First(o => o.m_ObjectType == OBJECTTYPE.EDITTILE && o.m_CurMapPosition.nX == 1 && o.m_CurMapPosition.nY == 2);
		said += Do(Tap(brush.transform), "key LeftShift down", Tap(cell.transform), "key LeftShift up");
		// A new press held on the same cell paints it again, here with the second brush.
		InMapObject brush2 = NGUI_IDManager.FindInID<UIGrid>(1201).GetComponentsInChildren<InMapObject>()[1];
		Main.m_Stage.m_CurDrawObj = brush2;
		said += Do("key LeftShift down", Tap(cell.transform) + Tap(cell.transform).Substring(4), "key LeftShift up");
		Assert.Contains(Main.m_Stage.m_InMapObjects, o => o.m_Type == brush2.m_Type && o.m_CurMapPosition.nX == 1 && o.m_CurMapPosition.nY == 2);
		said += Do(Tap(brush.transform), "key LeftShift down", Tap(cell.transform), "key LeftShift up", "click 1102");
		Assert.True(File.Exists(Path.Combine(m_SaveDir, "Map5.xml")));

		said += Do("click 1110", "click " + IDList.TOWER_EDIT_BTN, "click 1101", "type 1601 5", "click 1602");
		InMapObject tile = Main.m_Stage.m_InMapObjects.Single(o => !o.isDie());
		Assert.Equal(("tile", brush.m_Type, 1, 2), (tile.m_ObjectTypeString, tile.m_Type, tile.m_CurMapPosition.nX, tile.m_CurMapPosition.nY));
		Assert.NotSame(map, Main.m_MapManager.GetCurMapFile());

		said += Do("click 1103");
		Assert.Equal("5", NGUI_IDManager.FindInID<UIInput>(1701).value);
		said += Do("click 1706", "click 1104", "click 9102");
		Assert.False(File.Exists(Path.Combine(m_SaveDir, "Map5.xml")));
		Assert.DoesNotContain(Main.m_MapManager.GetMapList(), m => m.m_MapIndex == 5);
		Assert.DoesNotContain("[Exception]", said + Do("click 1110"));
		Assert.Equal(LOBBYSTATE.LOBBY, Main.m_Lobby.GetState());
	}
}
