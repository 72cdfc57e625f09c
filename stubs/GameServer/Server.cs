// Stand-in for the game server: answers the form POSTs of PHPServerLayer on a loopback port,
// keeping users in memory and reading prices and items from the game's own GameTable files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// Every reply is "select?result&amp;record&amp;...&amp;", fields of a record joined by '`'.
	/// </summary>
	public class Server
	{
		// Yabawe prices and weapon grade values of CommonFuctions.
		static readonly int[] m_GotchaPrices = { 5000, 5, 10 };
		static readonly int[] m_ItemGradeMaxValue = { 20, 480, 2800, 6400, 12000, 24000 };

		public Dictionary<string, UserRecord> m_Users = new Dictionary<string, UserRecord>();
		public readonly object m_Lock = new object();
		public string m_TableDir;
		// User ids whose new record is an admin's (the map editor).
		public HashSet<string> m_AdminIDs = new HashSet<string>();

		HttpListener m_Listener;
		Thread m_Thread;
		Random m_Random = new Random(7);
		long m_NextUniqueIndex = 1000;
		Dictionary<string, List<string[]>> m_Tables = new Dictionary<string, List<string[]>>();

		public Server(string _TableDir = null)
		{
			m_TableDir = _TableDir ?? FindTableDir();
		}

		/// <summary>
		/// Starts listening on 127.0.0.1; port 0 picks a free port. Returns the bound port.
		/// </summary>
		public int Start(int _Port)
		{
			if (_Port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				_Port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			m_Listener = new HttpListener();
			m_Listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", _Port));
			m_Listener.Start();
			m_Thread = new Thread(Loop) { IsBackground = true };
			m_Thread.Start();
			return _Port;
		}

		public void Stop()
		{
			if (m_Listener == null)
				return;
			m_Listener.Close();
			m_Listener = null;
		}

		public UserRecord GetUser(string _UserID)
		{
			lock (m_Lock)
			{
				UserRecord user;
				m_Users.TryGetValue(_UserID ?? string.Empty, out user);
				return user;
			}
		}

		void Loop()
		{
			HttpListener listener = m_Listener;
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				string reply;
				try
				{
					string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
					reply = Handle(ParseForm(body));
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e);
					reply = "error?0&";
				}
				byte[] bytes = Encoding.UTF8.GetBytes(reply);
				ctx.Response.ContentType = "text/plain; charset=utf-8";
				ctx.Response.ContentLength64 = bytes.Length;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		}

		/// <summary>
		/// Reads an application/x-www-form-urlencoded body, as WWWForm posts it.
		/// </summary>
		public static Dictionary<string, string> ParseForm(string _Body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in _Body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				form[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			return form;
		}

		/// <summary>
		/// Answers one request; the form's "select" field names the action.
		/// </summary>
		public string Handle(Dictionary<string, string> _Form)
		{
			string select = Field(_Form, "select");
			lock (m_Lock)
			{
				string result = Act(select, _Form);
				return select + "?" + result;
			}
		}

		string Act(string _Select, Dictionary<string, string> _Form)
		{
			if (_Select == "login")
				return Login(_Form);
			if (_Select == "createid")
				return CreateID(_Form);
			if (_Select == "otheruserinfo")
				return OtherUserInfo(Field(_Form, "OtherUserID"));
			if (_Select == "changeaccount")
				return ChangeAccount(Field(_Form, "FaceBookID"), Field(_Form, "DeviceUniqueID"));
			if (_Select == "score")
				return Score();
			if (_Select == "buyjewel")
				return "0&";

			UserRecord user = GetUser(Field(_Form, "UserID"));
			if (user == null)
				return (_Select == "saveoptiondata" || _Select == "exchangecoupon") ? "3&" : "0&";
			if (_Form.ContainsKey("QuestClearData"))
				user.m_QuestState = _Form["QuestClearData"];

			switch (_Select)
			{
				case "changelanguage":
					user.m_Language = Int(_Form, "SelectedLanguageIndex");
					return Reply("SelectedLanguageIndex", user.m_Language);
				case "createnickname":
					return CreateNickName(user, Field(_Form, "NickName").Trim());
				case "saveoptiondata":
					user.m_Options = Field(_Form, "OptionData");
					return Reply("OptionData", user.m_Options);
				case "statupdate":
					user.m_StatString = Field(_Form, "StatString");
					user.m_Gold = Math.Max(0, user.m_Gold - Int(_Form, "PreUseGold"));
					return Reply(user.m_Index, user.m_StatString, user.m_Gold);
				case "exchangecoupon":
					return ExchangeCoupon(user);
				case "stageclear":
					return StageClear(user, _Form);
				case "getgotchaitem":
					return GetGotchaItem(user, Int(_Form, "ItemIndex"), Int(_Form, "GotchaType"));
				case "getrandomitem":
					return GetRandomItem(user, Int(_Form, "StageIndex"), Field(_Form, "UniqueIndex"));
				case "setequip":
					return SetEquip(user, Field(_Form, "EquipData"));
				case "getweaponitem":
					return GetWeaponItems(user);
				case "sellweapon":
					return SellWeapon(user, Field(_Form, "UniqueIndex"));
				case "weaponupgrade":
					return WeaponUpgrade(user, _Form);
				case "questclear":
					return QuestClear(user, Int(_Form, "QuestIndex"));
				case "itemlevelup":
					return ItemLevelUp(user, Field(_Form, "ItemLvFieldName"));
				case "buygold":
				case "buychickencoupon":
				case "buyredbug":
				case "buyrainbowbug":
					return Buy(user, _Select, Field(_Form, "productId"));
			}
			return "0&";
		}

		string Login(Dictionary<string, string> _Form)
		{
			string id = Field(_Form, "UserID");
			if (id.Length == 0)
				return "2&";
			bool facebook = Field(_Form, "isFaceBookLogin") == "1";
			string facebookID = Field(_Form, "FacebookID");
			UserRecord user = null;
			if (facebook && facebookID.Length > 0)
				user = m_Users.Values.FirstOrDefault(u => u.m_FacebookID == facebookID);
			if (user == null)
				user = GetUser(id) ?? AddUser(id);
			if (facebook)
			{
				user.m_isFaceBookID = 1;
				if (user.m_FacebookID.Length == 0)
					user.m_FacebookID = facebookID;
			}
			user.m_BossKills.Clear();
			return "1&" + user.LoginRecord() + "&";
		}

		/// <summary>
		/// A new user with the starting record; a test may add one and change it before its login.
		/// </summary>
		public UserRecord AddUser(string _ID)
		{
			lock (m_Lock)
			{
				UserRecord user = new UserRecord();
				user.m_ID = _ID;
				user.m_Index = m_Users.Count + 1;
				user.m_Admin = m_AdminIDs.Contains(_ID) ? 1 : 0;
				m_Users[_ID] = user;
				return user;
			}
		}

		string CreateID(Dictionary<string, string> _Form)
		{
			string id = Field(_Form, "UserID");
			if (id.Length == 0 || m_Users.ContainsKey(id))
				return "2&";
			AddUser(id).m_NickName = Field(_Form, "UserNickName");
			return "1&";
		}

		string CreateNickName(UserRecord _User, string _Name)
		{
			if (_Name.Length == 0 || _Name.IndexOfAny(new char[] { '`', '&' }) >= 0 || m_Users.Values.Any(u => u != _User && u.m_NickName == _Name))
				return "2&";
			_User.m_NickName = _Name;
			return Reply(1, _Name);
		}

		string OtherUserInfo(string _OtherID)
		{
			UserRecord user = m_Users.Values.FirstOrDefault(u => u.m_ID == _OtherID || (u.m_FacebookID.Length > 0 && u.m_FacebookID == _OtherID));
			if (user == null)
				return "2&";
			return Reply(user.m_NickName, _OtherID, user.m_LastClearFloor, user.m_SkyTime);
		}

		string ChangeAccount(string _FaceBookID, string _DeviceID)
		{
			UserRecord user = GetUser(_DeviceID);
			if (user == null || _FaceBookID.Length == 0)
				return "0&";
			if (m_Users.Values.Any(u => u != user && (u.m_FacebookID == _FaceBookID || u.m_ID == _FaceBookID)))
				return "2&";
			user.m_FacebookID = _FaceBookID;
			user.m_isFaceBookID = 1;
			return Reply("FaceBookID", _FaceBookID);
		}

		/// <summary>
		/// Records of name (nickname, else id), last cleared floor and play time, best floor first.
		/// </summary>
		string Score()
		{
			StringBuilder sb = new StringBuilder("1&");
			foreach (UserRecord u in m_Users.Values.OrderByDescending(u => u.m_LastClearFloor).ThenBy(u => u.m_Index).Take(50))
				sb.Append(Record(u.m_NickName.Length > 0 ? u.m_NickName : u.m_ID, u.m_LastClearFloor, u.m_SkyTime));
			return sb.ToString();
		}

		string ExchangeCoupon(UserRecord _User)
		{
			int gained = _User.m_CouponData.Min();
			if (gained <= 0)
				return "2&";
			for (int i = 0; i < 3; ++i)
				_User.m_CouponData[i] -= gained;
			_User.m_Coupons += gained;
			return Reply(1, _User.m_Coupons, gained, _User.CouponDataString());
		}

		/// <summary>
		/// 16 fields: floor, stars, gold gained, gold total, base exp x3, added exp x3, passed,
		/// rainbow bugs, jewel, coupon data, clear items, rainbow bugs.
		/// </summary>
		string StageClear(UserRecord _User, Dictionary<string, string> _Form)
		{
			int floor = Int(_Form, "StageIndex");
			int stars = Int(_Form, "StageStarCnt");
			int gold = Int(_Form, "ObtainGold");
			bool passed = Int(_Form, "isClear") == 1;
			string[] expFields = { "KnightAddExp", "ArcherAddExp", "MagicianAddExp" };
			int[] baseExp = (int[])_User.m_ArmyExp.Clone();
			int[] addExp = new int[3];
			for (int i = 0; i < 3; ++i)
			{
				addExp[i] = Int(_Form, expFields[i]);
				_User.m_ArmyExp[i] += addExp[i];
			}
			_User.m_Gold = Math.Max(0, _User.m_Gold + gold);
			_User.m_SelectedBoss = Int(_Form, "SelectedBossIndex");
			_User.m_SkyTime = Int(_Form, "CurBGSkyTime");
			switch (Int(_Form, "WhichCouponUse"))
			{
				case 0: _User.m_CouponTimeCnt = Math.Max(0, _User.m_CouponTimeCnt - 1); break;
				case 1: _User.m_Coupons = Math.Max(0, _User.m_Coupons - 1); break;
			}
			if (Int(_Form, "isUseClearItem") == 1)
				_User.m_ClearItems = Math.Max(0, _User.m_ClearItems - 1);
			if (Int(_Form, "isUseRainbowItem") == 1)
				_User.m_RainbowBugs = Math.Max(0, _User.m_RainbowBugs - 1);
			if (passed && floor >= 0)
			{
				_User.m_LastClearFloor = Math.Max(_User.m_LastClearFloor, floor);
				while (_User.m_StageStars.Count <= floor)
					_User.m_StageStars.Add(0);
				_User.m_StageStars[floor] = Math.Max(_User.m_StageStars[floor], stars);
				// A passed floor gives one coupon piece of the kind its stars name.
				if (stars > 0)
					_User.m_CouponData[Math.Min(stars, 3) - 1]++;
			}
			return Reply(floor, stars, gold, _User.m_Gold, baseExp[0], baseExp[1], baseExp[2], addExp[0], addExp[1], addExp[2],
				passed ? 1 : 0, _User.m_RainbowBugs, _User.m_Jewel, _User.CouponDataString(), _User.m_ClearItems, _User.m_RainbowBugs);
		}

		string GetGotchaItem(UserRecord _User, int _ItemIndex, int _GotchaType)
		{
			string[] wpt = Row("WPT", _ItemIndex);
			if (wpt == null || _GotchaType < 0 || _GotchaType > 2)
				return "0&";
			int price = m_GotchaPrices[_GotchaType];
			if (_GotchaType == 0)
			{
				if (_User.m_Gold < price)
					return "2&";
				_User.m_Gold -= price;
			}
			else
			{
				if (_User.m_Jewel < price)
					return "2&";
				_User.m_Jewel -= price;
			}
			UserRecord.Weapon w = NewWeapon(wpt, _GotchaType);
			// The game keeps no weapon of wear unit 4 from a gotcha, so neither does the store.
			if (wpt[4] != "4")
				_User.m_Weapons.Add(w);
			return Reply(w.m_WeaponIndex, w.m_UniqueIndex, w.m_OptionValue, _User.m_Gold, _User.m_Jewel);
		}

		/// <summary>
		/// A boss kill gives one weapon of grade 1 up to 1 + floor / 10 (at most 5), once per
		/// unique index within a login (the game numbers its objects from 0 at each launch):
		/// itemIndex, uniqueIndex, value, isDupl 0, isCoin -1.
		/// </summary>
		string GetRandomItem(UserRecord _User, int _StageIndex, string _UniqueIndex)
		{
			if (!_User.m_BossKills.Add(_UniqueIndex))
				return "2&";
			int maxGrade = Math.Min(5, 1 + Math.Max(0, _StageIndex) / 10);
			List<string[]> rows = Table("WPT").Where(r => r[4] != "4" && int.Parse(r[5]) <= maxGrade).ToList();
			if (rows.Count == 0)
				return "0&";
			UserRecord.Weapon w = NewWeapon(rows[m_Random.Next(rows.Count)], 0);
			_User.m_Weapons.Add(w);
			// The game reads the fourth field as the killed boss's unique index (WeaponGetWindow).
			return Reply(w.m_WeaponIndex, w.m_UniqueIndex, w.m_OptionValue, _UniqueIndex, -1);
		}

		UserRecord.Weapon NewWeapon(string[] _WPT, int _GotchaType)
		{
			UserRecord.Weapon w = new UserRecord.Weapon();
			w.m_WeaponIndex = int.Parse(_WPT[0]);
			w.m_UniqueIndex = (m_NextUniqueIndex++).ToString();
			w.m_OptionValue = m_ItemGradeMaxValue[int.Parse(_WPT[5]) - 1];
			w.m_GotchaType = _GotchaType;
			return w;
		}

		string SetEquip(UserRecord _User, string _EquipData)
		{
			if (_EquipData.Split(',').Length != 9)
				return "0&";
			_User.m_Equip = _EquipData;
			return Reply(0, _User.m_Equip);
		}

		/// <summary>
		/// One record per weapon: name (in the user's language), weaponIndex, uniqueIndex,
		/// optionValue, gotchaType.
		/// </summary>
		string GetWeaponItems(UserRecord _User)
		{
			StringBuilder sb = new StringBuilder("1&");
			foreach (UserRecord.Weapon w in _User.m_Weapons)
			{
				string[] wpt = Row("WPT", w.m_WeaponIndex);
				string name = wpt == null ? string.Empty : wpt[1 + Math.Max(0, _User.m_Language)];
				sb.Append(Record(name, w.m_WeaponIndex, w.m_UniqueIndex, w.m_OptionValue, w.m_GotchaType));
			}
			return sb.ToString();
		}

		/// <summary>
		/// uniqueIndex, gold total after the sale; "2" for a weapon that is not there or is worn.
		/// </summary>
		string SellWeapon(UserRecord _User, string _UniqueIndex)
		{
			UserRecord.Weapon w = _User.m_Weapons.FirstOrDefault(x => x.m_UniqueIndex == _UniqueIndex);
			if (w == null || _User.m_Equip.Split(',').Contains(_UniqueIndex))
				return "2&";
			// The price the game shows on the row: the weapon's value times 10.
			_User.m_Weapons.Remove(w);
			_User.m_Gold += (int)(w.m_OptionValue * 10);
			return Reply(_UniqueIndex, _User.m_Gold);
		}

		/// <summary>
		/// Costs CommonFuctions.GetUpgradePrice of the destination's value (gold); each source found
		/// (and not worn) is used up and adds one step of the destination's grade band (GetUpGradeAddValue).
		/// destUniqueIndex, value, merge count, gold; "2" when the gold is short.
		/// </summary>
		string WeaponUpgrade(UserRecord _User, Dictionary<string, string> _Form)
		{
			UserRecord.Weapon dest = _User.m_Weapons.FirstOrDefault(x => x.m_UniqueIndex == Field(_Form, "DestWeaponUniqueIndex"));
			if (dest == null)
				return "0&";
			List<UserRecord.Weapon> sources = new List<UserRecord.Weapon>();
			for (int i = 1; i <= 5; ++i)
			{
				string id = Field(_Form, "SourceWeapon" + i + "UniqueIndex");
				UserRecord.Weapon source = _User.m_Weapons.FirstOrDefault(x => x.m_UniqueIndex == id && x != dest);
				if (source != null && !sources.Contains(source) && !_User.m_Equip.Split(',').Contains(id))
					sources.Add(source);
			}
			if (sources.Count == 0)
				return "0&";
			int price = (int)(dest.m_OptionValue * 100);
			if (_User.m_Gold < price)
				return "2&";
			_User.m_Gold -= price;
			foreach (UserRecord.Weapon source in sources)
			{
				dest.m_OptionValue += UpgradeStep(dest.m_OptionValue);
				dest.m_MergeCnt++;
				_User.m_Weapons.Remove(source);
			}
			return Reply(dest.m_UniqueIndex, dest.m_OptionValue, dest.m_MergeCnt, _User.m_Gold);
		}

		static int UpgradeStep(float _Value)
		{
			for (int i = 0; i < 5; ++i)
			{
				if (_Value >= m_ItemGradeMaxValue[i] && _Value < m_ItemGradeMaxValue[i + 1])
					return (m_ItemGradeMaxValue[i + 1] - m_ItemGradeMaxValue[i]) / 10;
			}
			return 0;
		}

		/// <summary>
		/// questIndex, gold, jewel after the QST reward (a ruby reward of -1 is none); "2" once
		/// the quest was claimed.
		/// </summary>
		string QuestClear(UserRecord _User, int _QuestIndex)
		{
			string[] qst = Row("QST", _QuestIndex);
			if (qst == null)
				return "0&";
			if (!_User.m_ClaimedQuests.Add(_QuestIndex))
				return "2&";
			_User.m_Gold += int.Parse(qst[6]);
			_User.m_Jewel += Math.Max(0, int.Parse(qst[7]));
			return Reply(_QuestIndex, _User.m_Gold, _User.m_Jewel);
		}

		/// <summary>
		/// "Item{n}Lv": n is 1-based. Level n+1 costs 1000 * (n+1) gold; 5 is the top level.
		/// </summary>
		string ItemLevelUp(UserRecord _User, string _FieldName)
		{
			int n;
			if (!_FieldName.StartsWith("Item") || !_FieldName.EndsWith("Lv")
				|| !int.TryParse(_FieldName.Substring(4, _FieldName.Length - 6), out n) || n < 1 || n > 9)
				return "0&";
			int level = _User.m_ItemLevels[n - 1];
			if (level >= 5)
				return "6&";
			int price = 1000 * (level + 1);
			if (_User.m_Gold < price)
				return "7&";
			_User.m_Gold -= price;
			_User.m_ItemLevels[n - 1] = level + 1;
			return Reply(_User.m_Gold, n - 1, level + 1);
		}

		/// <summary>
		/// The SHT row whose google code is productId, paid in jewels (need price type 1) or gold
		/// (2): total of what was bought, gold, jewel. "2" when the price cannot be paid.
		/// </summary>
		string Buy(UserRecord _User, string _Select, string _ProductID)
		{
			string[] sht = Table("SHT").FirstOrDefault(r => r[6] == _ProductID);
			if (sht == null || (sht[2] != "1" && sht[2] != "2"))
				return "0&";
			int price = int.Parse(sht[3]);
			int value = int.Parse(sht[5]);
			if (sht[2] == "1")
			{
				if (_User.m_Jewel < price)
					return "2&";
				_User.m_Jewel -= price;
			}
			else
			{
				if (_User.m_Gold < price)
					return "2&";
				_User.m_Gold -= price;
			}
			long total;
			switch (_Select)
			{
				case "buygold": total = _User.m_Gold += value; break;
				case "buychickencoupon": total = _User.m_Coupons += value; break;
				case "buyredbug": total = _User.m_ClearItems += value; break;
				default: total = _User.m_RainbowBugs += value; break;
			}
			return Reply(total, _User.m_Gold, _User.m_Jewel);
		}

		static string Record(params object[] _Fields)
		{
			return string.Join("`", _Fields.Select(f => Convert.ToString(f, CultureInfo.InvariantCulture))) + "&";
		}

		static string Reply(params object[] _Fields)
		{
			return "1&" + Record(_Fields);
		}

		static string Field(Dictionary<string, string> _Form, string _Name)
		{
			string value;
			return _Form.TryGetValue(_Name, out value) ? value : string.Empty;
		}

		static int Int(Dictionary<string, string> _Form, string _Name)
		{
			int value;
			int.TryParse(Field(_Form, _Name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			return value;
		}

		string[] Row(string _Table, int _Index)
		{
			string key = _Index.ToString();
			return Table(_Table).FirstOrDefault(r => r[0] == key);
		}

		/// <summary>
		/// The rows of GameTable/&lt;name&gt;.txt read as the game reads them: CRLF ends a line,
		/// line 0 is a header, the last piece is not read, rows with an empty cell 0 or 1 are skipped.
		/// </summary>
		List<string[]> Table(string _Name)
		{
			List<string[]> rows;
			if (m_Tables.TryGetValue(_Name, out rows))
				return rows;
			rows = new List<string[]>();
			string[] lines = File.ReadAllText(Path.Combine(m_TableDir, _Name + ".txt")).Replace("\r\n", ";").Split(';');
			for (int i = 1; i < lines.Length - 1; ++i)
			{
				string[] cells = lines[i].Split('|');
				if (cells.Length > 1 && cells[0].Length > 0 && cells[1].Length > 0)
					rows.Add(cells);
			}
			m_Tables[_Name] = rows;
			return rows;
		}

		/// <summary>
		/// Resources/GameTable beside the assembly, else src/Resources/GameTable found walking up.
		/// </summary>
		public static string FindTableDir()
		{
			string beside = Path.Combine(AppContext.BaseDirectory, "Resources", "GameTable");
			if (Directory.Exists(beside))
				return beside;
			for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string src = Path.Combine(dir.FullName, "src", "Resources", "GameTable");
				if (Directory.Exists(src))
					return src;
			}
			return beside;
		}
	}
}
