/*
 * Base character record holding name, caption, level, experience, class type and the base hp, atk,
 * def and infect. The four combat stats are virtual so that a subclass can add modifiers when they
 * are read.
 */
using System;
using UnityEngine;

/*** 大元 ***/
[System.Serializable]
public class ICharacter {
	// プロパティ
	protected string _name;
	public string name {
		get{
			return _name;
		}
	}

	protected string _caption;
	public string caption {
		get{
			return _caption;
		}
	}

    protected int _level;
    public int level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
        }
    }

	protected int _exp;
	public int exp {
        get {
			return _exp;
		}
        set
        {
            _exp = value;
        }
	}

	/// <summary>
	/// Character overrides only the getter, so on a Character this setter still writes _hp while
	/// reads return _hp plus equipment. atk, def and infect behave the same way.
	/// </summary>
	virtual public int hp {
        get
        {
            return _hp;
        }
        set
        {
            _hp = value;
        }
    }
	virtual public int atk
    {
        get
        {
            return _atk;
        }
        set
        {
            _atk = value;
        }
    }
	virtual public int def
    {
        get
        {
            return _def;
        }
        set
        {
            _def = value;
        }
    }

	protected int _infect;
	virtual public int infect {
        get
        {
            return _infect;
        }
        set
        {
            _infect = value;
        }
    }

    protected int _hp;
    protected int _atk;
    protected int _def;

    protected int _classType;
	virtual public int classType { 
        get { 
		    return _classType;
	    } 
        set
        {
            _classType = value;
        }
    }

}
