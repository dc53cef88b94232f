/*
 * Lets CSV cells be read by column header name. Load treats the first row as headers, maps each
 * header to its column index, removes that row, and the GetData methods then look up cells by tag
 * and index.
 */
using System.Collections.Generic;
using UnityEngine;

public class DBcsvData : CSVData
{
	// タグ情報
	Dictionary<string, int>m_dictionaryTag;


	//------------------------------
	// コンストラクタ
	public DBcsvData() : base()
	{
		m_dictionaryTag = new Dictionary<string, int>();
	}
	
	
	//------------------------------
	// csvオープン
	public void Load(string strFile)
	{
		base.Load(strFile);

		if (m_strList != null)
		{
			// ヘッダ部分は処理して除去しておく
			List<string> listTag = m_strList[0];
			m_strList.RemoveAt(0);
			m_iColumnSize--;
			
			for(int ii = 0; ii < listTag.Count; ii++)
			{
				// A repeated header name, or a second Load on the same object, makes Add throw
				// because the map is never cleared.
				m_dictionaryTag.Add(listTag[ii], ii);
			}
		}
	}
	
	//------------------------------
	// タグ名からデータ取得
	// タグ名は配列に対応する
	public string GetData(string strTag, int iIndex)
	{
		if(m_dictionaryTag.ContainsKey(strTag) == false)
		{
			return null;
		}
		
		// The index is reduced by one before the base lookup, so index 1 maps to base index 0.
		return base.GetData(iIndex - 1, m_dictionaryTag[strTag]);
	}
	
	//------------------------------
	// データ取得(int)
	public int GetData2Int(string strTag, int iIndex)
	{
		// Gives -1 for an unknown tag or unparsable text and 0 for an empty cell.
		int iReturn = -1;
		string strText = GetData(strTag,iIndex);
		if (strText != null) {
			if (strText.Length == 0) {
				iReturn = 0;
			} else {
				try {
					iReturn = int.Parse(strText);
				} catch {
					Debug.Log( "GetData2Int:error" );
				}
			}
		}
		return iReturn;
	}
	
	//------------------------------
	// データ取得(float)
	public float GetData2Float(string strTag, int iIndex)
	{
		// An empty cell fails to parse and gives -1. Invariant culture makes "1.5" parse the same
		// on every locale.
		float fReturn = -1.0f;
		string strText = GetData(strTag,iIndex);
		if( strText != null )
		 {
			try {
				fReturn = float.Parse(strText, System.Globalization.CultureInfo.InvariantCulture);
			} catch {
				Debug.Log( "GetData2Float:error" );
			}
		}
		
		return fReturn;
	}
	
}
