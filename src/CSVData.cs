/*
 * Reads a text asset from Resources and turns it into a grid of strings in m_strList, one inner
 * list per line and one string per delimited field. Load hands the text to Parse, then records the
 * line count in ColumnSize and the first line's field count in RowSize. Until a Load succeeds,
 * GetData returns null and the typed getters return -1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CSVData {
    //	csvデータの実態
    protected List<List<string>> m_strList = null;
    protected int m_iColumnSize = 0;// カラム数
    protected int m_iRowSize = 0;// ロー数
    protected bool m_bHoldData = false;
	

	//	初期化
    public CSVData()
    {
        m_strList = null;
        m_iRowSize = 0;
        m_iColumnSize = 0;
        m_bHoldData = false;
    }
	
	public int ColumnSize{
		get{ return m_iColumnSize; }
	}
	public int RowSize{
		get{ return m_iRowSize;	}
	}
	
	/// <summary>
	/// csv読み込み
	/// </summary>
	/// <param name="strFile">str file.</param>
	public void Load (string strFile)
	{
	    // データロード用変数
	    string strFileData = string.Empty;
	    
        // アセットデータをロード
	    UnityEngine.Object objCSV = UnityEngine.Resources.Load(strFile, typeof(TextAsset));
	      // Resources.Load takes a path relative to a Resources folder; the second attempt passes
	      // the same string to LoadAssetAtPath.
	      if (objCSV == null) // 取得失敗なら、エディタからの読み込みも試しておく
	    {
	        objCSV = UnityEngine.Resources.LoadAssetAtPath(strFile, typeof(TextAsset));
	     }
	
	    // ロードデータ格納
	    if (objCSV != null)
	    {
	       // The text is read from an instantiated copy of the loaded asset.
	       TextAsset ta = (TextAsset)UnityEngine.Object.Instantiate(objCSV);
	       strFileData = ta.text;
	
	        // csvに変換して保持
	        m_strList = Parse(strFileData);
	    }
		
	
	    // csvの保持データ数を保持
	    if (m_strList != null)
	    {
	        // If nothing loads and no earlier Load succeeded, the list stays null and both sizes
	        // stay 0; a failed later Load keeps the previous data.
	        m_bHoldData = true;
	       
	        // ColumnSize is the line count, and RowSize is the field count of the first line only.
	        m_iColumnSize = m_strList.Count;
	        if (m_iColumnSize > 0)
	            m_iRowSize = m_strList[0].Count;
	    }
	}

    /// <summary>
    /// データ取得
    /// </summary>
    /// <param name="iColumn">カラム位置</param>
    /// <param name="iRow">ロー位置</param>string
    /// <returns></returns>
    public string GetData (int iColumn, int iRow)
    {
        string strData = null;

        // iColumn picks the line and iRow the field; iRow must also be below the first line's
        // width, so extra fields on longer lines are unreachable. Indexes must not be negative.
        if (m_strList != null
            && ColumnSize > iColumn
            && RowSize > iRow
            && m_strList[iColumn].Count > iRow)
        {
            strData = m_strList[iColumn][iRow];
        }
        return strData;
    }
    /// <summary>
    /// データ取得(int)
    /// </summary>
    /// <param name="iColumn">カラム位置</param>
    /// <param name="iRow">ロー位置</param>
    /// <returns></returns>
    public int GetData2Int (int iColumn, int iRow)
    {
        // -1 marks both a missing cell and text int.Parse rejects, so a stored -1 cannot be told
        // apart from a failure.
        int iData = -1;
        string strData = GetData(iColumn, iRow);
        if (strData != null)
        {
            try
            {
                iData = int.Parse(strData);
            }
            catch
            {
                Debug.Log("GetData2Int:error");
            }
        }

        return iData;
    }
    /// <summary>
    /// データ取得(float)
    /// </summary>
    /// <param name="iColumn">カラム位置</param>
    /// <param name="iRow">ロー位置</param>
    /// <returns></returns>
    public float GetData2Float (int iColumn, int iRow)
    {
        float fData = -1;
        string strData = GetData(iColumn, iRow);
        if (strData != null)
        {
            try
            {
                // Invariant culture makes "1.5" parse as 1.5 whatever the device locale.
                fData = float.Parse(strData, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                Debug.Log("GetData2Float:error");
            }
        }

        return fData;
    }

    /// <summary>
    /// csvからの変換
    /// </summary>
    /// <param name="str"> csvデータ</param>
    /// <returns></returns>
    public List<List<string>> Parse(string str)
    {
        return Parse(str, ',');
    }

    /// <summary>
    /// csvからの変換
    /// </summary>
    /// <param name="str"> csvデータ</param>
    /// <param name="cParse">分ける指標</param>
    /// <returns></returns>
    public List<List<string>> Parse(string str, char cParse)
    {
        List<List<string>> ret = new List<List<string>>();
        
        // \r\nで分割しています
        string _str = str;
        // Only "\r\n" and "\n" end lines. A trailing newline adds a last line holding one empty
        // field, which ColumnSize counts: "a,b\n" gives [["a","b"],[""]].
        if (str.Contains("\r\n"))
        {
            _str = _str.Replace("\r\n", "\n");
        }

        string[] lines = _str.Split('\n');
        foreach (string line in lines)
        {
            // 行をカンマで分割してdataに格納
            List<string> data = new List<string>();
            string[] texts = line.Split(cParse); //カンマで分割
            foreach (string text in texts)
            {
                // Quotes are stripped but do not group, so a delimiter inside quotes still splits:
                // "x,y" in quotes becomes x and y.
                data.Add(text.Replace("\"", string.Empty));
            }
            ret.Add(data);
        }
        return ret;
    }
}
