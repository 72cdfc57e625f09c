/*
 * Loads the game's data tables from text assets under Resources and answers lookups on them. Each
 * Load_ method turns one pipe-separated file into an array of table objects. LoadGameTable fills
 * every array except the sound table, which Start loads on its own. Loaders that pick localized
 * columns read Main.m_UserData.m_SelectedLanguageIndex, and the talk loader also feeds
 * Main.m_CharTalkManager, so both must be ready before LoadGameTable runs. The Find_ methods scan
 * linearly, skip null slots left by blank rows, and return the first match or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameTableManager : MonoBehaviour {

	/// <summary>
	/// Materials assigned in the inspector; Set2dToolKitRenderQueue overwrites the render queue of
	/// all of them together.
	/// </summary>
	public Material[] m_2dToolkitMaterials;

	/// <summary>
	/// Private, so other classes reach character stats only through Find_CST_Table.
	/// </summary>
	private CharStateTable[] m_CST;
	public LevelUpTable[] m_LUT;
	public StageStateTable[] m_SST;
	public ObjTable[] m_OBJ;
	public WeaponTable[] m_WPT;
	public QuestTable[] m_QST;
	public QuestItemTable[] m_QIT;
	public BossTable[] m_BST;
	public ShopTable[] m_SHT;
	public CharTalkTable[] m_CTT;
	public SoundDataTable[] m_SDT;
	public TutorialTable[] m_TTT;
	/// <summary>
	/// Writes the same queue value into every listed material, which changes draw order for
	/// everything that shares those materials.
	/// </summary>
	public void Set2dToolKitRenderQueue(int _Queue)
	{
		for(int i = 0 ; i < m_2dToolkitMaterials.Length ; ++i)
		{
		   m_2dToolkitMaterials[i].renderQueue = _Queue;
		}
	}

	void Start()
	{
		// Sound data is loaded at Start, apart from LoadGameTable, so Find_SDT_Table works before
		// the other tables exist; this file uses no language column.
		m_SDT = Load_SDT_CSVFile("GameTable/SDT");
	}

	/// <summary>
	/// Each array is replaced on every call. Load_CTT_CSVFile also appends to
	/// m_CharTalkManager.m_pCTT, so a second call adds those entries again.
	/// </summary>
	public void LoadGameTable()
	{
		ErrorList.Load_ErrorListFile("GameTable/ErrorList");
		m_CST = Load_CST_CSVFile("GameTable/CST");
		m_LUT = Load_LUT_CSVFile("GameTable/LUT");
		m_SST = Load_SST_CSVFile("GameTable/SST");
		m_OBJ = Load_OBJ_CSVFile("GameTable/OBJ");
		m_WPT = Load_WPT_CSVFile("GameTable/WPT");
		m_QST = Load_QST_CSVFile("GameTable/QST");
		m_QIT = Load_QIT_CSVFile("GameTable/QIT");
		m_BST = Load_BST_CSVFile("GameTable/BST");
		m_SHT = Load_SHT_CSVFile("GameTable/SHT");
		m_CTT = Load_CTT_CSVFile("GameTable/CTT");
		m_TTT = Load_TTT_CSVFile("GameTable/TTT");
	}
	public TutorialTable Find_TTT_Table(int _Floor)
	{
		for(int i = 0  ; i < m_TTT.Length ; ++i)
		{
		   if(m_TTT[i] == null)
		   {
			   continue;
		   }
		   if(m_TTT[i].m_iFloor == _Floor)
		   {
			   return m_TTT[i];
		   }
		}
		return null;
	}
	/// <summary>
	/// Matches the file name by exact, case-sensitive string comparison.
	/// </summary>
	public SoundDataTable Find_SDT_Table(string _SoundFileName)
	{
		for(int i = 0  ; i < m_SDT.Length ; ++i)
		{
		   if(m_SDT[i] == null)
		   {
			   continue;
		   }
		   if(m_SDT[i].m_SoundFileName == _SoundFileName)
		   {
			   return m_SDT[i];
		   }
		}
		return null;
	}

	public LevelUpTable Find_LUT_Table(int _StatIndex)
	{
		for(int i = 0  ; i < m_LUT.Length ; ++i)
		{
		   if(m_LUT[i] == null)
		   {
			   continue;
		   }
		   if(m_LUT[i].m_iIndex == _StatIndex)
		   {
			   return m_LUT[i];
		   }
		}
		return null;
	}

	public StageStateTable Find_SST_Table(int _Floor)
	{
		for(int i = 0  ; i < m_SST.Length ; ++i)
		{
		   if(m_SST[i] == null)
		   {
			   continue;
		   }
		   if(m_SST[i].m_Floor == _Floor)
		   {
			   return m_SST[i];
		   }
		}
		return null;
	}

	public WeaponTable Find_WPT_Table(int _Index)
	{
		for(int i = 0  ; i < m_WPT.Length ; ++i)
		{
		   if(m_WPT[i] == null)
		   {
			   continue;
		   }
		   if(m_WPT[i].weapon_id == _Index)
		   {
			   return m_WPT[i];
		   }
		}
		return null;
	}
	public QuestTable Find_QST_Table(int _Index)
	{
		for(int i = 0  ; i < m_QST.Length ; ++i)
		{
		   if(m_QST[i] == null)
		   {
			   continue;
		   }
		   if(m_QST[i].index == _Index)
		   {
			   return m_QST[i];
		   }
		}
		return null;
	}
	/// <summary>
	/// Returns the first quest in file order whose start floor is at or below _StartFloor and whose
	/// m_QuestState is 0. For floor 35, unstarted quests starting at 20 and 30 both qualify, and
	/// the earlier row is returned.
	/// </summary>
	public QuestTable Find_QST_Table_StartFloor(int _StartFloor)
	{
		for(int i = 0  ; i < m_QST.Length ; ++i)
		{
		   if(m_QST[i] == null)
		   {
			   continue;
		   }
		   if(m_QST[i].QuestStartFloor <= _StartFloor
			  && m_QST[i].m_QuestState == 0)
		   {
			   return m_QST[i];
		   }
		}
		return null;
	}
	public QuestItemTable Find_QIT_Table(int _Index)
	{
		for(int i = 0  ; i < m_QIT.Length ; ++i)
		{
		   if(m_QIT[i] == null)
		   {
			   continue;
		   }
		   if(m_QIT[i].index == _Index)
		   {
			   return m_QIT[i];
		   }
		}
		return null;
	}
	public BossTable Find_BST_Table(int _BossIndex)
	{
		for(int i = 0  ; i < m_BST.Length ; ++i)
		{
		   if(m_BST[i] == null)
		   {
			   continue;
		   }
		   if(m_BST[i].Bossindex == _BossIndex)
		   {
			   return m_BST[i];
		   }
		}
		return null;
	}
	public ShopTable Find_SHT_Table(int _index)
	{
		for(int i = 0  ; i < m_SHT.Length ; ++i)
		{
		   if(m_SHT[i] == null)
		   {
			   continue;
		   }
		   if(m_SHT[i].index == _index)
		   {
			   return m_SHT[i];
		   }
		}
		return null;
	}
	public WeaponTable GetRandomItem_Grade(int _MinGrade , int _MaxGrade)
	{
		// Each weapon whose weapon_lv lies in [_MinGrade, _MaxGrade] is added once. STANE-type
		// weapons are added 30 more times, giving them a weight of 31.
		List<WeaponTable> Temp = new List<WeaponTable>();
		for(int i = 0 ; i < m_WPT.Length ; ++i)
		{
		   if(m_WPT[i] == null)
		   {
			   continue;
		   }
		   if(m_WPT[i].weapon_lv >= _MinGrade 
			  && m_WPT[i].weapon_lv <= _MaxGrade)
		   {
			   Temp.Add(m_WPT[i]);

				if(m_WPT[i].weapon_type == (int)ITEMTYPE.STANE)
				{
					for(int j = 0 ; j < 30 ; ++ j)
						Temp.Add(m_WPT[i]);
				}
		   }
		}
		// Random.Range with ints excludes the upper bound, so every entry can be chosen. With two
		// ordinary weapons and one STANE weapon the list has 33 entries, and the STANE one is
		// picked with chance 31/33. The grade range must hold at least one weapon, since an empty
		// list has no entry to return.
		int Index = Random.Range(0 , Temp.Count);
		return Temp[Index];
	}
	 
	/// <summary>
	/// A match needs both the type name and the sub index.
	/// </summary>
	public ObjTable Find_OBJ_Table(string _ObjTypeName , int _SubType)
	{
		for(int i = 0  ; i < m_OBJ.Length ; ++i)
		{
		   if(m_OBJ[i] == null)
		   {
			   continue;
		   }
		   if(m_OBJ[i].m_ObjTypeName == _ObjTypeName
		      && m_OBJ[i].m_SubIndex == _SubType)
		   {
			   return m_OBJ[i];
		   }
		}
		return null;
	}
	/// <summary>
	/// All three keys must match; the first row with that name, sub type and level wins.
	/// </summary>
	public CharStateTable Find_CST_Table(string _ObjectName , int _SubType , int _Level)
	{
		for(int i = 0  ; i < m_CST.Length ; ++i)
		{
		   if(m_CST[i] == null)
		   {
			   continue;
		   }
		   if(m_CST[i].m_ObjectName == _ObjectName
		      && m_CST[i].m_SubType == _SubType
			  && m_CST[i].m_iLevel == _Level)
		   {
			   return m_CST[i];
		   }
		}
		return null;
	}

	public SoundDataTable[] Load_SDT_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		// Line breaks become ';' before splitting, so a ';' inside a field also ends a row and
		// field text must not contain one.
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		SoundDataTable[] Tbl = new SoundDataTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}

		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			int n_Table = i - 1;

			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			
			Tbl[n_Table] = new SoundDataTable();

			Tbl[n_Table].m_iIndex = int.Parse(strElement[i][0]);
			Tbl[n_Table].m_SoundFileName = strElement[i][1];
			Tbl[n_Table].m_isBGM = int.Parse(strElement[i][2]);
			// Invariant culture makes '.' the decimal separator whatever the device locale is.
			Tbl[n_Table].m_fDefaultVolume = float.Parse(strElement[i][3], System.Globalization.CultureInfo.InvariantCulture);
		}
		return Tbl;
	}

	public CharTalkTable[] Load_CTT_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		CharTalkTable[] Tbl = new CharTalkTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}

		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			int n_Table = i - 1;

			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			Tbl[n_Table] = new CharTalkTable();

			Tbl[n_Table].talkPlace = int.Parse(strElement[i][0]);
			// The talk column is 1 plus m_SelectedLanguageIndex, so the selected language decides
			// which text is parsed.
			Tbl[n_Table].Talk = StringParser_ForCTT(strElement[i][1+ Main.m_UserData.m_SelectedLanguageIndex]);
			// Each parsed row is also added to Main.m_CharTalkManager.m_pCTT, so that manager must
			// be assigned before this loader runs.
			Main.m_CharTalkManager.m_pCTT.Add(Tbl[n_Table]);
		}
		return Tbl;
	}
	public CharStateTable[] Load_CST_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		CharStateTable[] Tbl = new CharStateTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}

		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			int n_Table = i - 1;
			Tbl[n_Table] = new CharStateTable();
			// j walks the columns in order, so the field order below must match the file's column
			// order exactly.
			int j = 0;
			Tbl[n_Table].m_iIndex = int.Parse(strElement[i][j++]);
			Tbl[n_Table].m_ObjectName = strElement[i][j++];
			Tbl[n_Table].m_SubType = int.Parse(strElement[i][j++]);
			Tbl[n_Table].m_iLevel = int.Parse(strElement[i][j++]);
			Tbl[n_Table].m_iPrice = int.Parse(strElement[i][j++]);
			Tbl[n_Table].m_WalkingTime = float.Parse(strElement[i][j++], System.Globalization.CultureInfo.InvariantCulture);
			Tbl[n_Table].m_AttackRange = float.Parse(strElement[i][j++], System.Globalization.CultureInfo.InvariantCulture);
			Tbl[n_Table].m_fAttackTime = float.Parse(strElement[i][j++], System.Globalization.CultureInfo.InvariantCulture);
			Tbl[n_Table].m_AttackStr = float.Parse(strElement[i][j++], System.Globalization.CultureInfo.InvariantCulture);
			Tbl[n_Table].m_MaxHP = float.Parse(strElement[i][j++], System.Globalization.CultureInfo.InvariantCulture);
			Tbl[n_Table].m_DetectRange = float.Parse(strElement[i][j++], System.Globalization.CultureInfo.InvariantCulture);
		}
		return Tbl;
	}
	public LevelUpTable[] Load_LUT_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		LevelUpTable[] Tbl = new LevelUpTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}

		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			int n_Table = i - 1;
			Tbl[n_Table] = new LevelUpTable();
			int j = 0;
			Tbl[n_Table].m_iIndex = int.Parse(strElement[i][0]);
			Tbl[n_Table].m_iStatType = int.Parse(strElement[i][1]);
			Tbl[n_Table].m_iSlotIndex = int.Parse(strElement[i][2]);
			Tbl[n_Table].m_StatName = strElement[i][3];
			// Slot names take one column per language starting at 4, and the fixed fields resume
			// at column 7.
			Tbl[n_Table].m_StatSlotName = strElement[i][4+ Main.m_UserData.m_SelectedLanguageIndex];
			Tbl[n_Table].m_MaxStatPoint = int.Parse(strElement[i][7]);
			// Thirteen value-and-price pairs follow from column 8, so a row needs columns 8
			// through 33. Values are parsed as integers even though fValue is a float.
			j= 8;
			for(int k = 0 ; k < 13 ; ++k)
			{
				// The array has 13 slots from the LevelUpTable initializer, but its elements start
				// null, so each one is created here.
				Tbl[n_Table].m_LevelPerValue[k] = new LevelperValue();
				Tbl[n_Table].m_LevelPerValue[k].fValue = int.Parse(strElement[i][j++]);
				Tbl[n_Table].m_LevelPerValue[k].Price = int.Parse(strElement[i][j++]);
			}
		}
		return Tbl;
	}
	
	/// <summary>
	/// Replaces _pDest with a new array of the dot-separated integers; for example, "3.5.7" gives
	/// {3, 5, 7}. The ref parameter lets it assign the caller's field directly.
	/// </summary>
	private void DotSplit(ref int[] _pDest , string _Source)
	{
		string[] strTemp = _Source.Split('.');
		_pDest = new int[strTemp.Length];

		for(int i = 0 ; i < strTemp.Length ; ++i)
		{
			_pDest[i] = int.Parse(strTemp[i]);
		}
	}
	public TutorialTable[] Load_TTT_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		TutorialTable[] Tbl = new TutorialTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}

		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			int n_Table = i - 1;
			Tbl[n_Table] = new TutorialTable();
			int j = 0;
			Tbl[n_Table].m_iFloor = int.Parse(strElement[i][0]);
			// The script cell goes through StringParser, so one cell becomes several lines.
			Tbl[n_Table].TutorialScript = StringParser(strElement[i][1+ Main.m_UserData.m_SelectedLanguageIndex]);

		}
		return Tbl;
	}
	public StageStateTable[] Load_SST_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		StageStateTable[] Tbl = new StageStateTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}

		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			int n_Table = i - 1;
			Tbl[n_Table] = new StageStateTable();
			int j = 0;
			// Logs each row's floor to the console while loading.
			print(int.Parse(strElement[i][0]));
			Tbl[n_Table].m_Floor = int.Parse(strElement[i][0]);
			// Boss and monster type lists are each stored dot-separated in one cell and become int
			// arrays.
			DotSplit(ref Tbl[n_Table].m_BossTypeIndex , strElement[i][1]);
			Tbl[n_Table].m_fBossLevel = int.Parse(strElement[i][2]);
			Tbl[n_Table].m_MapIndex = int.Parse(strElement[i][3]);
			DotSplit(ref Tbl[n_Table].m_MonsterTypeIndex , strElement[i][4]);
			Tbl[n_Table].m_fMonsterLevel = float.Parse(strElement[i][5], System.Globalization.CultureInfo.InvariantCulture);
			// Intro talk starts at column 6 plus the language index, and end talk starts three
			// columns later at 9.
			Tbl[n_Table].StageIntroTalk = StringParser(strElement[i][6+ Main.m_UserData.m_SelectedLanguageIndex]);
			Tbl[n_Table].StageEndTalk = StringParser(strElement[i][9+ Main.m_UserData.m_SelectedLanguageIndex]);
		}
		return Tbl;
	}
	
	public ObjTable[] Load_OBJ_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		ObjTable[] Tbl = new ObjTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}

		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			int n_Table = i - 1;
			Tbl[n_Table] = new ObjTable();
			int j = 0;
			Tbl[n_Table].m_SortType = int.Parse(strElement[i][j++]);
			Tbl[n_Table].m_ObjTypeName = strElement[i][j++];
			Tbl[n_Table].m_SubIndex = int.Parse(strElement[i][j++]);
			Tbl[n_Table].m_MapIndex = int.Parse(strElement[i][j++]);
			Tbl[n_Table].m_FileName = strElement[i][j++];
			Tbl[n_Table].m_AniFrameRate = int.Parse(strElement[i][j++]);
			Tbl[n_Table].m_Depth = int.Parse(strElement[i][j++]);
			Tbl[n_Table].m_Loop = int.Parse(strElement[i][j++]);
			Tbl[n_Table].m_Reverse = int.Parse(strElement[i][j++]);
		}
		return Tbl;
	}

	public WeaponTable[] Load_WPT_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		WeaponTable[] Tbl = new WeaponTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}

		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			int n_Table = i - 1;
			Tbl[n_Table] = new WeaponTable();
			int j = 0;
			
			Tbl[n_Table].weapon_id = int.Parse(strElement[i][0]);
			// The name comes from column 1 plus the language index. Fixed fields resume at column
			// 4, and column 6 is not read.
			Tbl[n_Table].weapon_name = strElement[i][1+ Main.m_UserData.m_SelectedLanguageIndex];
			Tbl[n_Table].wear_unit_id = int.Parse(strElement[i][4]);
			Tbl[n_Table].weapon_lv = int.Parse(strElement[i][5]);
			Tbl[n_Table].sell_price = int.Parse(strElement[i][7]);
			Tbl[n_Table].weapon_type = int.Parse(strElement[i][8]);
			Tbl[n_Table].weapon_file_name = strElement[i][9];
			Tbl[n_Table].temp = int.Parse(strElement[i][10]);
			// weapon_lv is used as a 1-based grade: level 1 reads element 0 of
			// CommonFuctions.m_ItemGradeMaxValue. A level below 1, or past that array's length,
			// makes the load throw.
			Tbl[n_Table].weapon_multipleAdd = CommonFuctions.m_ItemGradeMaxValue[Tbl[n_Table].weapon_lv - 1];
		}
		return Tbl;
	}

	/// <summary>
	/// Splits one cell into talk lines. Line breaks become ';', double quotes are dropped, and each
	/// piece longer than one character is split on '^' into a character type index and a message.
	/// Example: "1^Hi\n2^Bye" gives (1, "Hi") and (2, "Bye").
	/// </summary>
	public List<CharTalk> StringParser_ForCTT(string _strSource)
	{
		List<CharTalk> strResult = new List<CharTalk>();
		_strSource = _strSource.Replace("\n", ";");
		_strSource = _strSource.Replace("\"", string.Empty);
		string[] strDivision = _strSource.Split(';');

		for(int i = 0;  i < strDivision.Length ; ++i)
		{
			if(strDivision[i].Length > 1)
			{
				CharTalk temp = new CharTalk();
				string[] strTemp = strDivision[i].Split('^');
				temp.m_CharTypeIndex = int.Parse(strTemp[0]);
				temp.m_Message = strTemp[1];
				strResult.Add(temp);
			}
		}
		return strResult;
	}
	/// <summary>
	/// Same splitting without the '^' step; pieces of zero or one character are dropped, so a
	/// one-letter line does not appear in the result.
	/// </summary>
	public List<string> StringParser(string _strSource)
	{
		List<string> strResult = new List<string>();
		_strSource = _strSource.Replace("\n", ";");
		_strSource = _strSource.Replace("\"", string.Empty);
		string[] strDivision = _strSource.Split(';');
		
		for(int i = 0;  i < strDivision.Length ; ++i)
		{
			if(strDivision[i].Length > 1)
			{
				strResult.Add(strDivision[i]);
			}
		}
		return strResult;
	}
	public QuestTable[] Load_QST_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		QuestTable[] Tbl = new QuestTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}

		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			int n_Table = i - 1;
			Tbl[n_Table] = new QuestTable();
			int j = 0;
			Tbl[n_Table].index = int.Parse(strElement[i][0]);
			Tbl[n_Table].QuestType = int.Parse(strElement[i][1]);
			// m_NeedItems already exists from the QuestTable initializer, so its fields are set
			// directly.
			Tbl[n_Table].m_NeedItems.m_Index = int.Parse(strElement[i][2]);
			Tbl[n_Table].m_NeedItems.m_Cnt = int.Parse(strElement[i][3]);
			Tbl[n_Table].m_NeedItems.m_DropPercent = int.Parse(strElement[i][4]);
			Tbl[n_Table].m_NeedItems.m_tempValue = int.Parse(strElement[i][5]);
			Tbl[n_Table].RewardGold = int.Parse(strElement[i][6]);
			Tbl[n_Table].RewardRuby = int.Parse(strElement[i][7]);
			// Title, text, request and complete texts each start at a base column (8, 11, 16, 19)
			// plus the language index. NPC index and start floor sit at the fixed columns 14 and
			// 15 between them.
			Tbl[n_Table].QuestTitle = strElement[i][8+ Main.m_UserData.m_SelectedLanguageIndex];
			Tbl[n_Table].QuestText = strElement[i][11+ Main.m_UserData.m_SelectedLanguageIndex];
			Tbl[n_Table].NPCIndex = int.Parse(strElement[i][14]);
			Tbl[n_Table].QuestStartFloor = int.Parse(strElement[i][15]);
			Tbl[n_Table].RequestText = strElement[i][16+ Main.m_UserData.m_SelectedLanguageIndex];
			Tbl[n_Table].CompleteText = strElement[i][19+ Main.m_UserData.m_SelectedLanguageIndex];
		}
		return Tbl;
	}

	public QuestItemTable[] Load_QIT_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		QuestItemTable[] Tbl = new QuestItemTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}

		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			int n_Table = i - 1;
			Tbl[n_Table] = new QuestItemTable();
			int j = 0;
			Tbl[n_Table].index = int.Parse(strElement[i][0]);
			// Item names take one column per language starting at 1, and the sprite name is at the
			// fixed column 4.
			Tbl[n_Table].ItemName = strElement[i][1+ Main.m_UserData.m_SelectedLanguageIndex];
			Tbl[n_Table].ItemSpriteFileName = strElement[i][4];
		}
		return Tbl;
	}

	public BossTable[] Load_BST_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		BossTable[] Tbl = new BossTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}

		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			int n_Table = i - 1;

			Tbl[n_Table] = new BossTable();
			int j = 0;
			Tbl[n_Table].Bossindex = int.Parse(strElement[i][0]);
			Tbl[n_Table].showfloor = int.Parse(strElement[i][1]);
			Tbl[n_Table].isBoss = int.Parse(strElement[i][2]);
			Tbl[n_Table].name = strElement[i][3+ Main.m_UserData.m_SelectedLanguageIndex];
			Tbl[n_Table].challengeLevel = int.Parse(strElement[i][6]);
			// challengeIndex sets the order in which ChallengeManger.CreateNextBoss spawns bosses,
			// starting from 0.
			Tbl[n_Table].challengeIndex = int.Parse(strElement[i][7]);
			Tbl[n_Table].strJobText = strElement[i][8];
			Tbl[n_Table].WeaponType = strElement[i][10];
			Tbl[n_Table].AttackAniSpeed = float.Parse(strElement[i][11], System.Globalization.CultureInfo.InvariantCulture);
			Tbl[n_Table].WalkAniSpeed = float.Parse(strElement[i][12], System.Globalization.CultureInfo.InvariantCulture);
			Tbl[n_Table].AniType = int.Parse(strElement[i][13]);
			Tbl[n_Table].StackImageName = strElement[i][14];
			Tbl[n_Table].WalkingTime = float.Parse(strElement[i][15], System.Globalization.CultureInfo.InvariantCulture);
			Tbl[n_Table].AttackRange = float.Parse(strElement[i][16], System.Globalization.CultureInfo.InvariantCulture);
			Tbl[n_Table].AttackTime = float.Parse(strElement[i][17], System.Globalization.CultureInfo.InvariantCulture);
			Tbl[n_Table].AttckSound = strElement[i][18];
			Tbl[n_Table].isMyUnitAble = int.Parse(strElement[i][19]);
			Tbl[n_Table].SeletctTalk = strElement[i][20+ Main.m_UserData.m_SelectedLanguageIndex];
			Tbl[n_Table].ExportTalk = strElement[i][23+ Main.m_UserData.m_SelectedLanguageIndex];
			// The call price grows linearly with the show floor as 900 × (showfloor + 25) / 25.
			// Floor 0 costs 900, floor 25 costs 1800 and floor 50 costs 2700, and the int cast
			// truncates any fraction.
			Tbl[n_Table].m_CallPrice = (int)(900.0f * ((Tbl[n_Table].showfloor + 25) / 25.0f));
		}
		return Tbl;
	}

	public ShopTable[] Load_SHT_CSVFile(string _FileName)
	{
		TextAsset Temp = (TextAsset)Resources.Load(_FileName , typeof(TextAsset));
		string strLine = Temp.text;
		strLine = strLine.Replace("\r\n",";");
		string[] strLines = strLine.Split(';');

		string[][] strElement = new string[strLines.Length][];
		ShopTable[] Tbl = new ShopTable[strLines.Length - 1];
		for(int j = 0 ; j < strLines.Length ; ++j)
		{
			strElement[j] = strLines[j].Split('|');
		}
		
		for(int i = 1; i < strElement.Length - 1 ; ++i)
		{
			if(strElement[i][0].Length < 1)
			{
				continue;
			}
			if(strElement[i][1].Length < 1)
			{
				continue;
			}
			int n_Table = i - 1;

			Tbl[n_Table] = new ShopTable();
			int j = 0;
			Tbl[n_Table].index = int.Parse(strElement[i][j++]);
			Tbl[n_Table].itemname = strElement[i][j++];
			Tbl[n_Table].needpricetype = int.Parse(strElement[i][j++]);
			Tbl[n_Table].needprice = int.Parse(strElement[i][j++]);
			Tbl[n_Table].gettype = int.Parse(strElement[i][j++]);
			Tbl[n_Table].getvalue = int.Parse(strElement[i][j++]);
			Tbl[n_Table].googlecode = strElement[i][j++];
			Tbl[n_Table].ShopImageName = strElement[i][j++];
		}
		return Tbl;
	}
}
