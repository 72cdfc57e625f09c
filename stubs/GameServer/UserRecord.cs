// Stand-in for the game server: one stored user, in the field order of the login reply.
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
	public class UserRecord
	{
		public class Weapon
		{
			public int m_WeaponIndex;
			public string m_UniqueIndex;
			public float m_OptionValue;
			public int m_GotchaType;
			public int m_MergeCnt;
		}

		public int m_Index;
		public string m_NickName = string.Empty;
		public string m_ID;
		public string m_SecurityCode = "0";
		public int m_Admin = 0;
		public string m_Email = string.Empty;
		public long m_Jewel = 100;
		public long m_Gold = 10000;
		public int m_LastClearFloor = 0;
		public int[] m_ItemLevels = new int[9];
		public List<int> m_StageStars = new List<int>();
		public int[] m_ArmyExp = new int[3];
		public string m_Equip = "-1,-1,-1,-1,-1,-1,-1,-1,-1";
		public string m_QuestState = string.Empty;
		public int m_SelectedBoss = -1;
		public int m_Coupons = 5;
		public int m_CouponTimeCnt = 0;
		public float m_CouponRespawnTime = 0;
		public int m_DayJewel = 0;
		public int m_Language = -1;
		public int m_SkyTime = 0;
		public int m_isFaceBookID = 0;
		public string m_StatString = "0,0,0,0,0,0,0,0";
		public string m_Options = "1,1";
		public int[] m_CouponData = new int[3];
		public int m_ClearItems = 3;
		// MaintenanceStruct: 1 entry allowed, 0 no entry (the maintenance exit).
		public int m_ServerState = 1;
		public string m_MinVersion = "1.0";
		public string[] m_MaintenanceMessages = { "점검 중입니다.", "The server is under maintenance.", "メンテナンス中です。" };
		public int m_RainbowBugs = 3;

		public string m_FacebookID = string.Empty;
		public List<Weapon> m_Weapons = new List<Weapon>();
		public HashSet<string> m_BossKills = new HashSet<string>();
		public HashSet<int> m_ClaimedQuests = new HashSet<int>();

		public string CouponDataString()
		{
			return string.Join(",", m_CouponData);
		}

		/// <summary>
		/// The 41 fields of the login record, joined by '`'.
		/// </summary>
		public string LoginRecord()
		{
			List<string> f = new List<string>();
			f.Add(m_NickName);
			f.Add(m_ID);
			f.Add(m_SecurityCode);
			f.Add(m_Admin.ToString());
			f.Add(m_Email);
			f.Add(m_Jewel.ToString());
			f.Add(m_Gold.ToString());
			f.Add(m_LastClearFloor.ToString());
			foreach (int lv in m_ItemLevels)
				f.Add(lv.ToString());
			f.Add(string.Join(",", m_StageStars));
			foreach (int exp in m_ArmyExp)
				f.Add(exp.ToString());
			f.Add(m_Equip);
			f.Add(m_QuestState);
			f.Add(m_SelectedBoss.ToString());
			f.Add(m_Coupons.ToString());
			f.Add(m_CouponTimeCnt.ToString());
			f.Add(m_CouponRespawnTime.ToString(CultureInfo.InvariantCulture));
			f.Add(m_DayJewel.ToString());
			f.Add(m_Language.ToString());
			f.Add(m_SkyTime.ToString());
			f.Add(m_isFaceBookID.ToString());
			f.Add(m_StatString);
			f.Add(m_Options);
			f.Add(CouponDataString());
			f.Add(m_ClearItems.ToString());
			f.Add(m_ServerState.ToString());
			f.Add(m_MinVersion);
			f.AddRange(m_MaintenanceMessages);
			f.Add(m_RainbowBugs.ToString());
			return string.Join("`", f);
		}
	}
}
