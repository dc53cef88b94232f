/*
 * Process-wide cache of loaded CSV tables keyed by the path string; the first load call for a path
 * creates and loads the table, and later calls and the getters reuse it.
 */
using UnityEngine;

using System.Collections.Generic;

public class CSVManager {
  private Dictionary<string, CSVData> m_data;
  private int m_iDataCount;

  private CSVManager () {
    m_data = new Dictionary<string, CSVData>();
  }

  private static CSVManager __instance = null;
  public static CSVManager instance {
    get {
      if (__instance != null) {
	    return __instance;
      } else {
	    CSVManager manager = new CSVManager();
	    __instance = manager;
	    return manager;
      }
    }
  }

  public int DataCount{
		get{ return m_iDataCount; }
  }
	
  public bool LoadCSVData(string strFile)
  {
    // Both loaders return true even when the file failed to load, and a path already cached under
    // either type is left untouched.
    if (m_data.ContainsKey(strFile) == false)
    {
      CSVData csv = new CSVData();
      csv.Load(strFile);
      m_data.Add(strFile, csv);
      // DataCount counts distinct paths added.
      m_iDataCount++;

      // Debug用
      Debug.Log("LoadCSVData:" + strFile);
    }

    return true;
  }

  public bool LoadDBData(string strFile)
  {
    if (m_data.ContainsKey(strFile) == false)
    {
      DBcsvData csv = new DBcsvData();
      csv.Load(strFile);
      m_data.Add(strFile, csv);
      m_iDataCount++;

      // Debug用
      Debug.Log("LoadDBData:" + strFile);
    }

    return true;
  }

  public CSVData GetCSVData(string strFile)
  {
    if (m_data.ContainsKey(strFile) == false)
    {
      return null;
    }

    return m_data[strFile];
  }

  public DBcsvData GetDBcsvData(string strFile)
  {
    if (m_data.ContainsKey(strFile) == false)
    {
      return null;
    }

    // A path first loaded through LoadCSVData holds a plain CSVData, so this returns null for it
    // even after LoadDBData.
    if (m_data[strFile] is DBcsvData == false)
    {
      return null;
    }
    
    return (DBcsvData)m_data[strFile];
  }
}
