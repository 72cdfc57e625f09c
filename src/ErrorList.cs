/*
 * Loads a pipe-separated error table from a Resources text asset into a static list and looks up
 * localized error text by numeric code. Until Load_ErrorListFile runs, GetErrorText returns only
 * an empty string.
 */
using UnityEngine;

using System;

using System.Collections.Generic;

class ErrorListStruct {
	public int m_Index;
	public string m_Text;
}

public static class ErrorList
{
	public const int CAHLLENGE_ERROR_NOCOUPON_20 = 20;
	public const int UPGRADE_ERROR_DONE_EXECUTE_23 = 23;

	static List<ErrorListStruct> m_ErrorList = new List<ErrorListStruct>();
	
	/// <summary>
	/// A linear search that returns the first entry with the code, or string.Empty when none
	/// matches.
	/// </summary>
	public static string GetErrorText(int _Index)
	{
		ErrorListStruct _rdm = m_ErrorList.Find( (ErrorListStruct rdm) => { return rdm.m_Index == _Index; } );
		if( _rdm != null ) {
			return _rdm.m_Text;	
		}
		return string.Empty;
	}

	public static void Load_ErrorListFile( string _FileName ) {
		TextAsset _File = (TextAsset)Resources.Load( _FileName, typeof( TextAsset ) );
		string _FileEntire = _File.text;
		
		// Windows line breaks become the same ';' used for splitting, so a ';' inside a message
		// text also splits its row.
		_FileEntire = _FileEntire.Replace( "\r\n", ";" );
		string[] _LineSplit = _FileEntire.Split( new char[] { ';' } );
		string[][] _EntireSplit = new string[_LineSplit.Length][];
		
		for ( int i = 0; i < _LineSplit.Length; ++i ) {
			_EntireSplit[i] = _LineSplit[i].Split( new char[] { '|' } );
		}
		
		// Starts at 1 to skip the header row, and always drops the last piece.
		for ( int i = 1; i < _EntireSplit.Length-1; ++i ) {
			if( _EntireSplit[i][0].Length < 1 ) {
				continue;
			}
			if( _EntireSplit[i].Length < 2 || _EntireSplit[i][1].Length < 1 ) {
				continue;
			}
			
			ErrorListStruct _col = new ErrorListStruct();
			
			_col.m_Index = int.Parse(_EntireSplit[i][0]);
			// Column 0 holds the code, and the text column follows the selected language, so
			// language index 0 reads column 1. Entries are appended, so loading again adds
			// duplicates that GetErrorText never reaches.
			_col.m_Text = _EntireSplit[i][1+Main.m_UserData.m_SelectedLanguageIndex];
			
			m_ErrorList.Add( _col );
		}
	}
}
