/*
 * Runs a pop-up list for picking equipment or items, in single-pick or multi-pick mode, with a
 * sub-panel for choosing how many of a stacked item to take. Callers call Begin, add rows with the
 * AddEquipInv/AddItemInv overloads or AddItem, then poll IsRunning, IsOKButtonClicked and
 * GetSelectedItem while the view animates open, collects clicks and closes. Each row is an
 * ItemSelectViewCell built from a prefab and filled from an ItemSelectViewCellData. A cell
 * forwards its click back to the view, which holds the shared selection list. The selection list,
 * the running and ending flags and the number-select state are shared by Update, the button
 * handlers and the tween callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region ItemSelectView

/// <summary>
/// Single persistent list view; it registers itself with SceneManager so cells and other scenes can
/// reach it.
/// </summary>
public class ItemSelectView : MonoBehaviour {

	/// <summary>
	/// Key-repeat timing in seconds. The first repeat fires after END; the timer is then reset to
	/// START, so later repeats come every END minus START, which is 0.10 seconds.
	/// </summary>
	const	float	REPEAT_TIME_END		=  0.45f;
	const	float	REPEAT_TIME_STSART	=  0.35f;
	public	GameObject	m_prefabItemListViewCell;
	public	UIGrid	m_gridItemList;
	public	GameObject	m_goOKButton;

	/// <summary>
	/// Number of cells added since the last ClearItems; reset there to 0.
	/// </summary>
	int							m_iItemListCount;
	/// <summary>
	/// Current selection. Null means no pick has been made or the pick was cancelled, which
	/// SelectedItemCount reports as -1; an empty list means picks were made and then undone.
	/// </summary>
	List<ItemSelectViewCellData>	m_selectItem;
	bool						m_bMultiSelect;
	bool						m_bIsOK;
	/// <summary>
	/// When true, OnOKButton also closes the view; when false, the caller must close it.
	/// </summary>
	bool						m_bAutoClose = true;
	Vector3						m_v3BeginScale = Vector3.zero;
	Vector3						m_v3EndScale   = Vector3.one;
	float						m_fOpenSpeed   = 0.25f;
	/// <summary>
	/// Empty text keeps the OK button hidden in multi-select mode, whatever is selected.
	/// </summary>
	string						m_strOKButtonText = string.Empty;
	/// <summary>
	/// Set when Begin hid the common back-home button, so End knows to show it again.
	/// </summary>
	bool						m_bShowBackButton = false;
	bool						m_bFade = false;

	public	GameObject	m_goNumSelect;
	public	GameObject	m_goItemList;
	/// <summary>
	/// True from Begin until the closing tween ends, so it stays true through the close animation;
	/// m_bIsEnding marks that closing phase.
	/// </summary>
	public  bool		m_bIsRunning;
	public  bool		m_bIsEnding;
	/// <summary>
	/// Object hidden once the opening tween ends and reactivated by End; it is cleared after being
	/// restored.
	/// </summary>
	GameObject			m_goHideGameObject;
	/// <summary>
	/// Cell whose quantity is being edited in the number-select panel, and the count being edited
	/// for it.
	/// </summary>
	ItemSelectViewCell	m_selectSubItem;
	bool				m_bUpPressed;
	bool				m_bDownPressed;
	float				m_fPressTimer;
	/// <summary>
	/// True while the number-select panel is open; it routes the Android back key and turns on
	/// UpdateSelectCount.
	/// </summary>
	bool	m_bOpenNumSelect;
	int		m_iSelectCount;
	int		m_iSelectMax;
	string	m_strSelectName;
	public	UILabel	m_labelNumSelectCaption;
	public	UILabel	m_labelNumSelectInfo;
	public	UILabel	m_labelNumSelectNum;

	/// <summary>
	/// Keeps this object across scene loads and publishes it as SceneManager.itemSelectView.
	/// </summary>
	void SetSceneManager(){
		DontDestroyOnLoad (gameObject);
		SceneManager.itemSelectView = this;
		// このコンポーネントはSubSceneのGameObjectにattachしてあるため、
		// 明示的にRootへ移動しなければならない。
		SceneManager.MoveObject2SubScene (gameObject);
		Debug.Log ("DontDestroyOnLoad-ItemSelectView");
	}

	// Use this for initialization
	void Start () {
		// Starts collapsed; End then runs the closing path once so the flags and cleanup match a
		// closed view.
		gameObject.transform.localScale = Vector3.zero;
		m_goNumSelect.transform.localScale = Vector3.zero;
		End ();
		SetSceneManager();
	}
	
	// Update is called once per frame
	void Update () {
		// Multi-select mode shows the OK button only while it has a label and at least one item is
		// selected.
		if (m_bMultiSelect){
			if (m_strOKButtonText.Length != 0		            &&
			    m_selectItem != null						    &&
			    m_selectItem.Count != 0						    ){
				if (m_goOKButton.activeSelf == false){
					m_goOKButton.SetActive(true);
				}
			}
			else{
				if (m_goOKButton.activeSelf == true){
					m_goOKButton.SetActive(false);
				}
			}
		}
		else{
			// Single-select mode closes as soon as any pick exists. The m_bIsEnding check keeps
			// End from restarting the closing tween on every frame until EndRunning fires.
			if (m_selectItem != null){
				if (m_bIsEnding == false){
					End();
				}
			}
		}

		UpdateSelectCount();

		// The Android back key first closes the number-select panel if it is open, and otherwise
		// cancels the whole view.
		if (IsRunning(				) == true	&&
			Util.IsAndroidBack(false) == true	){
			if (m_bOpenNumSelect){
				EndNumSelect();
			}
			else{
				CloseButton();
			}
		}
	}

	/// <summary>
	/// Sets the caption by a global search for an object named "Label-Caption", so it finds the
	/// first such object in any loaded scene.
	/// </summary>
	public void SetListName(string strName){
		GameObject goLabel = GameObject.Find("Label-Caption");
		if (goLabel != null){
			goLabel.GetComponent<UILabel>().text = strName;
		}
	}

	/// <summary>
	/// Formats one stat for a row, for example ("ATK", 5) gives "ATK+5 " and ("DEF", -3) gives
	/// "DEF-3 ". A zero stat gives an empty string, so it is left out.
	/// </summary>
	string GetItemText(string str, int i){
		if (i == 0){
			return string.Empty;
		}
		else{
			return str + (i > 0 ? "+" : "-") + Mathf.Abs(i) + " ";
		}
	}

	/// <summary>
	/// Builds row data from an owned equipment record. The record is kept in the data, so equipInv
	/// and equiped work on the result.
	/// </summary>
	public ItemSelectViewCell AddEquipInv(EquipInv	inv, bool bShowPrice=false, bool bSell=false){
		ItemSelectViewCellData	item = new ItemSelectViewCellData (inv);
		item.m_iID			= inv.equipId;
		// Equipment kinds start at 1 and item kinds at 3; the cell shows the IconImg child whose
		// index equals this kind, from 0 to 7.
		item.m_iKind		= inv.type + 1;
		item.m_iReality		= inv.rarity;
		item.m_strName		= inv.name;
		item.m_strParam		  = GetItemText("HP" , inv.hp);
		item.m_strParam		 += GetItemText("ATK", inv.atk);
		item.m_strParam		 += GetItemText("DEF", inv.def);
		item.m_strAttribute	  = GetItemText("火", inv.fire);
		item.m_strAttribute	 += GetItemText("氷", inv.ice);
		item.m_strAttribute	 += GetItemText("光", inv.light);
		item.m_strAttribute	 += GetItemText("闇", inv.dark);
		item.m_bShowPrice	= bShowPrice;
		// When selling, the shown price is Util.GetSellPrice of the record's price; otherwise it
		// is the price as stored.
		item.m_iPrice		= (bSell == false ? inv.price : Util.GetSellPrice(inv.price));

		return AddItem (item);
	}

	/// <summary>
	/// Same layout as the EquipInv overload, but for a master equipment entry; no inventory record
	/// is attached, so equipInv stays null.
	/// </summary>
	public ItemSelectViewCell AddEquipInv(Equip	inv, bool bShowPrice=false, bool bSell=false){
		ItemSelectViewCellData	item = new ItemSelectViewCellData ();
		item.m_iID			= inv.id;
		item.m_iKind		= inv.type + 1;
		item.m_iReality		= inv.rarity;
		item.m_strName		= inv.name;
		item.m_strParam		  = GetItemText("HP" , inv.hp);
		item.m_strParam		 += GetItemText("ATK", inv.atk);
		item.m_strParam		 += GetItemText("DEF", inv.def);
		item.m_strAttribute	  = GetItemText("火", inv.fire);
		item.m_strAttribute	 += GetItemText("氷", inv.ice);
		item.m_strAttribute	 += GetItemText("光", inv.light);
		item.m_strAttribute	 += GetItemText("闇", inv.dark);
		item.m_bShowPrice	= bShowPrice;
		item.m_iPrice		= (bSell == false ? inv.price : Util.GetSellPrice(inv.price));

		return AddItem (item);
	}

	/// <summary>
	/// Builds row data from an owned item record. Stats and name come from the linked item
	/// definition, while the price comes from the record.
	/// </summary>
	public ItemSelectViewCell AddItemInv(ItemInv	inv, bool bShowPrice=false, bool bSell=false){
		ItemSelectViewCellData	item = new ItemSelectViewCellData (inv);
		item.m_iID			= inv.id;
		item.m_iKind		= inv.type + 3;
		item.m_iReality		= inv.rarity;
		item.m_strName		= inv.item.name;
		item.m_strParam		  = GetItemText("HP" , inv.item.hp);
		item.m_strParam		 += GetItemText("ATK", inv.item.atk);
		item.m_strParam		 += GetItemText("DEF", inv.item.def);
		item.m_strAttribute	  = GetItemText("火", inv.item.fire);
		item.m_strAttribute	 += GetItemText("氷", inv.item.ice);
		item.m_strAttribute	 += GetItemText("光", inv.item.light);
		item.m_strAttribute	 += GetItemText("闇", inv.item.dark);
		item.m_bShowPrice	= bShowPrice;
		item.m_iPrice		= (bSell == false ? inv.price : Util.GetSellPrice(inv.price));

		return AddItem (item);
	}

	/// <summary>
	/// Master-item version of AddItemInv; no inventory record is attached.
	/// </summary>
	public ItemSelectViewCell AddItemInv(Item	inv, bool bShowPrice=false, bool bSell=false){
		ItemSelectViewCellData	item = new ItemSelectViewCellData ();
		item.m_iID			= inv.id;
		item.m_iKind		= inv.type + 3;
		item.m_iReality		= inv.rarity;
		item.m_strName		= inv.name;
		item.m_strParam		  = GetItemText("HP" , inv.hp);
		item.m_strParam		 += GetItemText("ATK", inv.atk);
		item.m_strParam		 += GetItemText("DEF", inv.def);
		item.m_strAttribute	  = GetItemText("火", inv.fire);
		item.m_strAttribute	 += GetItemText("氷", inv.ice);
		item.m_strAttribute	 += GetItemText("光", inv.light);
		item.m_strAttribute	 += GetItemText("闇", inv.dark);
		item.m_bShowPrice	= bShowPrice;
		item.m_iPrice		= (bSell == false ? inv.price : Util.GetSellPrice(inv.price));

		return AddItem (item);
	}

	public int GetItemCount(){
		return m_iItemListCount;
	}

	public void ItemReposition(){
		m_gridItemList.GetComponent<UIGrid> ().Reposition ();
	}

	/// <summary>
	/// Creates a cell for the data, parents it under the grid at unit scale and counts it. The
	/// caller runs ItemReposition after adding rows to lay them out.
	/// </summary>
	public ItemSelectViewCell AddItem(ItemSelectViewCellData item){
		// アイテムリスト
		Transform t = CreateItemListViewCell(item);
		if (t != null && 
		    m_gridItemList != null){
			// Appends a zero-padded index from the number of cells already under the grid. For
			// example, with 12 cells the name gets "012", so names sort in insertion order.
			t.name += string.Format("{0:D3}",m_gridItemList.GetComponentsInChildren<ItemSelectViewCell>().Length);
			t.parent = m_gridItemList.transform;
			t.localPosition = m_gridItemList.transform.localPosition;
			t.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			m_iItemListCount ++;
		}

		return t.GetComponent<ItemSelectViewCell>();
	}

	/// <summary>
	/// Instantiates the row prefab and fills it through SetData before it is parented.
	/// </summary>
	Transform CreateItemListViewCell(ItemSelectViewCellData item){
		GameObject go = (GameObject)Instantiate (m_prefabItemListViewCell);
		go.GetComponent<ItemSelectViewCell> ().SetData (item);

		return go.transform;
	}
	
	Color GetRariyColor(int iRarity){
		switch(iRarity){
			case 0	: return new Color (0.0f,  0.5f,  0.5f, 160/255.0f);
			case 1	: return new Color (0.25f, 0.75f, 0.0f, 160/255.0f);
			case 2	: return new Color (0.25f, 0.25f, 0.0f, 160/255.0f);
			case 3	: return new Color (0.5f,  0.5f,  0.0f, 160/255.0f);
			case 4	: return new Color (0.5f,  0.5f,  0.0f, 160/255.0f);
			case 5	: return new Color (0.75f, 0.25f, 0.0f, 160/255.0f);
			case 6	: return new Color (1.0f,  0.0f,  0.0f, 160/255.0f);
			default : return new Color (1.0f,  1.0f,  1.0f, 160/255.0f);
		}
	}

	/// <summary>
	/// Drops the selection back to the null state, so SelectedItemCount returns -1.
	/// </summary>
	public void ClearSelectItems(){
		// 登録データクリア
		if (m_selectItem != null){
			m_selectItem.Clear ();
		}
		m_selectItem = null;
	}

	/// <summary>
	/// Destroys every row, then scrolls the panel back to the top of the list.
	/// </summary>
	public void ClearItems(){
		// アイテムリスト削除
		foreach ( ItemSelectViewCell obj in m_gridItemList.GetComponentsInChildren<ItemSelectViewCell>()){
			Destroy(obj.gameObject);
		}

		// 表示クリア
		Vector3 pos = m_gridItemList.transform.parent.transform.localPosition;
		pos.y = -44.0f;
		m_gridItemList.transform.parent.transform.localPosition = pos;
		Vector4 clip = m_gridItemList.transform.parent.GetComponent<UIPanel> ().clipRange;
		clip.y = 0.0f;
		m_gridItemList.transform.parent.GetComponent<UIPanel> ().clipRange = clip;
		pos = m_gridItemList.transform.parent.localPosition;
		pos.y = -64.0f;
		m_gridItemList.transform.parent.GetComponent<SpringPanel> ().target = pos;
		m_gridItemList.transform.parent.GetComponent<SpringPanel> ().enabled = true;
		m_iItemListCount = 0;

		ItemReposition();
	}

	/// <summary>
	/// Handles a cell click. Cells marked by SetCoinOver are ignored, and the selection list is
	/// created on the first accepted click.
	/// </summary>
	public void SetSelectedItem(ItemSelectViewCell cell){
		if (cell.IsSelectable() == false){
			return;
		}

		ItemSelectViewCellData	item = cell.itemData;
		
		if (m_selectItem == null){
			m_selectItem = new List<ItemSelectViewCellData>();
		}

		Util.PlaySEofDecision();

		// In multi-select mode, a stack of more than one opens the quantity panel instead of
		// toggling. The list is already non-null here, which OnSelectCountOK relies on.
		if (cell.m_iNum > 1 && m_bMultiSelect){
			BeginNumSelect(cell);
		}
		else if (m_selectItem.Contains(item)){
			m_selectItem.Remove(item);
			if (m_bMultiSelect){
				cell.SetSelectNum(0);
				cell.SetUnSelect();
			}
		}
		else {
			m_selectItem.Add(item);
			if (m_bMultiSelect){
				cell.SetSelectNum(1);
				cell.SetSelect();
			}
		}
	}

	/// <summary>
	/// Returns -1 when there is no selection list, which means cancelled or never picked, so
	/// callers can tell it apart from 0.
	/// </summary>
	public int SelectedItemCount(){
		if (m_selectItem == null){
			return -1;
		}
		return m_selectItem.Count;
	}

	/// <summary>
	/// Returns null when the index is at or past the count; with a null list the count is -1, so
	/// index 0 also returns null.
	/// </summary>
	public ItemSelectViewCellData GetSelectedItem(int iNum = 0){
		if (SelectedItemCount() <= iNum){
			return null;
		}
		return m_selectItem[iNum];
	}

	/// <summary>
	/// Registers an object to hide after opening and to restore on End; call it before Begin, since
	/// Begin attaches the hide callback.
	/// </summary>
	public void SetHideGameObject(GameObject go){
		m_goHideGameObject = go;
	}

	/// <summary>
	/// Opens the view: it clears old rows and selection, sets the mode and label, and starts the
	/// scale-up tween. Add rows after this call, because it runs ClearItems.
	/// </summary>
	public void Begin(string strListName, bool bMultiSelect=false, bool bAutoClose=true){
		m_bIsEnding = false;
		m_bIsRunning = true;
		ClearItems ();
		m_selectItem = null;

		// Snaps the scale to m_v3BeginScale first, then tweens it to m_v3EndScale over
		// m_fOpenSpeed seconds, so each open animates from the start.
		Util.UITweenerPreBegin<TweenScale>(TweenScale.Begin (gameObject, 0.0f, m_v3BeginScale));
		TweenScale tw = Util.UITweenerPreBegin<TweenScale>(TweenScale.Begin (gameObject, m_fOpenSpeed, m_v3EndScale));
		SetListName(strListName);
		m_bMultiSelect = bMultiSelect;
		SetOKButtonLabel("关闭\0");
		ReSetOKFlag();
		gameObject.SetActive(true);
		m_bAutoClose = bAutoClose;
		// Hides the shared back-home button while the list is up and records that End must restore
		// it.
		if (SceneManager.messageSystem.commonInfoBar.IsShowBackHome() == true){
			m_bShowBackButton = true;
			SceneManager.messageSystem.commonInfoBar.HideBackHome();
		}
		m_bFade = true;

		// NGUI sends "HideGameObject" to this object when the opening tween ends, which hides the
		// registered object.
		tw.callWhenFinished = "HideGameObject";
		tw.eventReceiver = gameObject;


		// This final call clears the label set above, so the OK button stays hidden until the
		// caller sets a label after Begin.
		SetOKButtonLabel();
	}

	public void ReSetOKFlag(){
		m_bIsOK = false;
	}

	public bool IsOKButtonClicked(){
		return m_bIsOK;
	}

	/// <summary>
	/// Starts closing: it tweens back to m_v3BeginScale, and when done EndRunning clears the flags.
	/// Rows, the back-home button and the hidden object are restored at once.
	/// </summary>
	public void End(){
		m_bIsEnding = true;
		TweenScale tw = Util.UITweenerPreBegin<TweenScale>(TweenScale.Begin (gameObject, m_fOpenSpeed, m_v3BeginScale));
		tw.eventReceiver = gameObject;
		tw.callWhenFinished = "EndRunning";
		ClearItems ();
		if (m_bShowBackButton){
			SceneManager.messageSystem.commonInfoBar.ShowBackHome();
		}
		m_bShowBackButton = false;
		m_bFade = false;

		if (m_goHideGameObject != null){
			m_goHideGameObject.SetActive(true);
			m_goHideGameObject = null;
		}
	}

	public bool IsRunning(){
		return m_bIsRunning;
	}

	/// <summary>
	/// Cancels by nulling the selection before closing, so callers read a count of -1.
	/// </summary>
	public void CloseButton(){
		m_selectItem = null;
		End ();
		Util.PlaySEofCancel();
	}

	/// <summary>
	/// Sets the flag that callers poll; the flag stays set until ReSetOKFlag, which Begin calls.
	/// </summary>
	public void OnOKButton(){
		m_bIsOK = true;
		if (m_bAutoClose){
			End();
		}
		Util.PlaySEofDecision();
	}

	/// <summary>
	/// An empty label hides the button and the empty text also keeps Update from showing it again;
	/// any other text shows it.
	/// </summary>
	public void SetOKButtonLabel(string strLabel=""){
		if (strLabel.Length == 0){
			m_strOKButtonText = string.Empty;
			m_goOKButton.SetActive (false);
		}
		else{
			m_strOKButtonText = strLabel;
			m_goOKButton.SetActive (true);
			m_goOKButton.GetComponentInChildren<UILabel>().text = m_strOKButtonText;
		}
	}

	#region 文字列選択

	string	GetNumSelectInfo(){
		return  string.Format("{0}个所持\n要选择几个呢？\0\0\0\0\0\0\0\0", m_iSelectMax);
	}

	string	GetNumSelectNum(){
		return  string.Format("个数\u3000[FF0000]{0}[-]/{1}", m_iSelectCount, m_iSelectMax);
	}

	/// <summary>
	/// Runs each frame while the quantity panel is open and repeats CountUp or CountDown while a
	/// button is held.
	/// </summary>
	void	UpdateSelectCount(){
		if (m_bOpenNumSelect == false){
			return;
		}

		if (m_bUpPressed || m_bDownPressed)
		{
			m_fPressTimer += Time.deltaTime;
			
			// With a press at time 0, steps fire at 0.45, 0.55, 0.65 seconds and so on, because
			// the timer restarts at 0.35 each time.
			if (m_fPressTimer >= REPEAT_TIME_END)
			{
				if (m_bUpPressed){
					CountUp();
				}
				else{
					CountDown();
				}
				m_fPressTimer = REPEAT_TIME_STSART;
			}
		}
	}

	void OnSelectCountNO(){
		Debug.Log ("OnSelectCountNO");
		EndNumSelect();
		Util.PlaySEofCancel();
	}

	/// <summary>
	/// Applies the chosen quantity to the cell. A count of 0 removes the data from the selection,
	/// and any other count adds it if absent. The quantity itself is kept in the data's
	/// m_iSelectCount.
	/// </summary>
	void OnSelectCountOK(){
		Debug.Log ("OnSelectCountOK");
		m_selectSubItem.SetSelectNum(m_iSelectCount);

		if (m_iSelectCount == 0){
			if (m_selectItem.Contains(m_selectSubItem.m_itemData)){
				m_selectItem.Remove(m_selectSubItem.m_itemData);
				if (m_bMultiSelect){
					m_selectSubItem.SetUnSelect();
				}
			}
		}
		else
		if (m_selectItem.Contains(m_selectSubItem.m_itemData) == false){
			m_selectItem.Add(m_selectSubItem.m_itemData);
			if (m_bMultiSelect){
				m_selectSubItem.SetSelect();
			}
		}
		EndNumSelect();
		Util.PlaySEofDecision();
	}

	void OnSelectCountClear(){
		Debug.Log ("OnSelectCountClear");
		CountClear();
		Util.PlaySEofCancel();
	}

	void OnSelectCountMax(){
		Debug.Log ("OnSelectCountMax");
		CountMax();
		Util.PlaySEofDecision();
	}

	/// <summary>
	/// A press steps once at once and starts the hold timer from 0; the release handler stops the
	/// repeat.
	/// </summary>
	void OnSelectCountUpPress(){
		CountUp();
		Debug.Log ("OnSelectCountUpPress");
		m_bUpPressed = true;
		m_fPressTimer = 0.0f;
		Util.PlaySEofDecision();
	}

	void OnSelectCountUpRelease(){
		Debug.Log ("OnSelectCountUpRelease");
		m_bUpPressed = false;
		m_fPressTimer = 0.0f;
	}

	void OnSelectCountDownPress(){
		CountDown();
		Debug.Log ("OnSelectCountDownPress");
		m_bDownPressed = true;
		m_fPressTimer = 0.0f;
		Util.PlaySEofDecision();
	}
	
	void OnSelectCountDownRelease(){
		Debug.Log ("OnSelectCountDownRelease");
		m_bDownPressed = false;
		m_fPressTimer = 0.0f;
	}

	/// <summary>
	/// Decrements and clamps at 0 through CountClear, then refreshes the "count/max" label.
	/// </summary>
	void CountDown(){
		-- m_iSelectCount;
		if (m_iSelectCount <= 0){
			CountClear();
		}
		m_labelNumSelectNum.text = GetNumSelectNum();
	}

	/// <summary>
	/// Increments and clamps at m_iSelectMax through CountMax; for example, with max 5, count 5
	/// stays 5.
	/// </summary>
	void CountUp(){
		++ m_iSelectCount;
		if (m_iSelectCount >= m_iSelectMax){
			CountMax();
		}
		m_labelNumSelectNum.text = GetNumSelectNum();
	}

	void CountClear(){
		m_iSelectCount = 0;
		m_labelNumSelectNum.text = GetNumSelectNum();
	}

	void CountMax(){
		m_iSelectCount = m_iSelectMax;
		m_labelNumSelectNum.text = GetNumSelectNum();
	}

	/// <summary>
	/// Opens the quantity panel for a stacked cell. The maximum is the stack size and the start
	/// value is the cell's current selected count. The item list is hidden while the panel is
	/// shown.
	/// </summary>
	void BeginNumSelect(ItemSelectViewCell selectItem){
		m_selectSubItem = selectItem;
		m_iSelectMax = m_selectSubItem.m_iNum;
		m_iSelectCount = m_selectSubItem.selectCount;
		m_strSelectName = m_selectSubItem.itemData.m_strName;
		m_labelNumSelectCaption.text = m_strSelectName;
		m_labelNumSelectInfo.text = GetNumSelectInfo();
		m_labelNumSelectNum.text = GetNumSelectNum();
		Util.UITweenerPreBegin<TweenScale>(TweenScale.Begin (m_goNumSelect, 0.3f, Vector3.one));
		m_bOpenNumSelect = true;
		m_goItemList.SetActive(false);
	}
	/// <summary>
	/// Scales the panel away and shows the list again without changing the selection; OK and cancel
	/// both end here.
	/// </summary>
	void EndNumSelect(){
		Util.UITweenerPreBegin<TweenScale>(TweenScale.Begin (m_goNumSelect, 0.3f, Vector3.zero)); 
		m_bOpenNumSelect = false;
		m_goItemList.SetActive(true);
	}

	void HideGameObject(){
		if (m_goHideGameObject != null){
			m_goHideGameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Closing-tween callback; only after this does IsRunning return false, so Begin can be called
	/// again.
	/// </summary>
	void EndRunning(){
		m_bIsRunning = false;
		m_bIsEnding  = false;
	}
	#endregion
}

/// <summary>
/// One row of the list. It finds its child widgets by name, shows the data it was given and passes
/// its clicks to the view.
/// </summary>
public class ItemSelectViewCell : MonoBehaviour {

	public	ItemSelectViewCellData	m_itemData;
	GameObject	m_goNewIcon;
	UISprite	m_spriteBackGround;
	UISprite	m_spriteCoinWindow;
    UISprite    m_spriteKakinBackGround;
	bool		m_bDontSelect;
	/// <summary>
	/// Stack size shown as "× n"; a value above 1 makes a multi-select click open the quantity
	/// panel.
	/// </summary>
	public	int		m_iNum;
	int			m_iSelectNum;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetNew(bool bNew){
		if (m_goNewIcon != null){
			m_goNewIcon.SetActive(bNew);
		}
	}

	public int selectCount{get{return m_iSelectNum;}}

	/// <summary>
	/// Rewrites the name label as the name alone, or "name × n" when n is above 1, and stores n as
	/// the stack size.
	/// </summary>
	public void SetItemNum(int iNum){
		Transform	t;
		UILabel		label;

		ItemSelectViewCellData item = m_itemData;

		t = transform.FindChild("Label-ItemName");
		label = null;
		if (t != null){
			label = t.GetComponent<UILabel>();
			if (label != null){
				label.text = item.m_strName;
				if (iNum > 1){
					label.text += " × " + iNum;
				}
			}
		}
		m_iNum = iNum;

	}

	/// <summary>
	/// Rebuilds the name from the stack size and then, for a valid partial pick, adds the
	/// remainder. For example, stack 10 with 3 picked gives "name × 10(7)". The count is also
	/// copied into the data so the caller can read it.
	/// </summary>
	public void SetSelectNum(int iNum){
		SetItemNum(m_iNum);
		if (iNum != 0	&& 
			m_iNum > 1	&& 
			iNum <= m_iNum){
			Transform	t;
			UILabel		label;
			t = transform.FindChild("Label-ItemName");
			label = null;
			if (t != null){
				label = t.GetComponent<UILabel>();
				if (label != null){
					label.text += "(" + (m_iNum - iNum) + ")";
					m_iSelectNum = iNum;
				}
			}
		}
		m_iSelectNum = iNum;
		m_itemData.m_iSelectCount = m_iSelectNum;
	}

	/// <summary>
	/// Fills the row from data; the prefab must contain children named NewIcon, Price, Background,
	/// CoinWindow, KakinBackground, IconFrameImg0..4 and IconImg0..7.
	/// </summary>
	public void SetData(ItemSelectViewCellData item){
		m_itemData = item;

		m_goNewIcon = transform.FindChild("NewIcon").gameObject;
		m_goNewIcon.SetActive(false);

		Transform	t = transform.FindChild("Price");
		t.gameObject.SetActive(item.m_bShowPrice);
		if (item.m_bShowPrice){
			t = transform.FindChild("Price/PriceLabel");
			if (t != null){
				UILabel label = t.GetComponent<UILabel>();
				if (label != null){
					if (item.isCrystalItem){
						label.text = item.crystalPrice;
					}
					else{
						label.text = "" + item.m_iPrice + "";
					}
				}
			}
		}

		t = transform.FindChild("Label-ItemName");
		UILabel label2 = null;
		if (t != null){
			label2 = t.GetComponent<UILabel>();
			if (label2 != null){
				label2.text = item.m_strName;
			}
		}

		t = transform.FindChild("Label-Param");
		label2 = null;
		if (t != null){
			label2 = t.GetComponent<UILabel>();
			if (label2 != null){
				// Crystal rows wrap their description onto up to three left-aligned lines at a
				// different scale and height.
				if (item.isCrystalItem){
					label2.lineWidth = 200;
					label2.maxLineCount = 3;
					label2.pivot = UIWidget.Pivot.Left;
					Vector3 s = label2.transform.localScale;
					s.x = s.y = 21.0f;
					label2.transform.localScale = s;
					Util.SetPosY(label2.transform, -22f);
				}
				label2.text = item.m_strParam;
			}
		}

		t = transform.FindChild("Label-Attribute");
		label2 = null;
		if (t != null){
			label2 = t.GetComponent<UILabel>();
			if (label2 != null){
				if (item.isCrystalItem){
					Vector3 s = label2.transform.localScale;
					s.x = s.y = 24.0f;
					label2.transform.localScale = s;
					Util.SetPosY(label2.transform, -38f);
					Util.SetPosX(label2.transform, -210.0f);
				}
				else{
					Util.SetPosY(label2.transform, -38.0f);
					// When a normal row has no stat text, the attribute line moves up 32 units
					// into the empty stat line.
					if (item.m_strParam.Length == 0){
						Util.AddPosY(label2.transform, 32.0f);
					}
				}
				label2.text = item.m_strAttribute;
			}
		}

		Transform	trans = transform.FindChild("Label-Equiped");
		label2 = null;
		if (trans != null){
			label2 = trans.GetComponent<UILabel>();
			if (label2 != null){
				label2.text = string.Empty;
				label2.effectStyle = UILabel.Effect.Outline;
			}
		}

		// レアリティアイコン非表示
		for (int i=0; i<5; i++){
			// Shows only the frame whose index equals the rarity; rarities outside 0..4 and
			// crystal rows show no frame.
			trans = transform.FindChild("IconFrameImg" + i);
			trans.gameObject.SetActive(false);
			if (item.isCrystalItem == false){
				if (i == item.m_iReality){
					trans.gameObject.SetActive(true);
				}
			}
		}

		// アイテムアイコン非表示
		for (int i=0; i<8; i++){
			// Shows only the kind icon with the matching index, from 0 to 7; crystal rows show
			// none.
			trans = transform.FindChild("IconImg" + i);
			trans.gameObject.SetActive(false);
			if (item.isCrystalItem == false){
				if (item.m_iKind == i){
					trans.gameObject.SetActive(true);
				}
			}
		}


		// Crystal rows use the KakinBackground sprite and normal rows use Background. The coin
		// window is turned off for crystal rows and for rows without a price.
		m_spriteBackGround = transform.FindChild("Background").GetComponent<UISprite> ();
		m_spriteCoinWindow = transform.FindChild("CoinWindow").GetComponent<UISprite> ();
		m_spriteKakinBackGround = transform.FindChild("KakinBackground").GetComponent<UISprite>();
        m_spriteKakinBackGround.enabled = item.isCrystalItem;
        m_spriteBackGround.enabled = !item.isCrystalItem;

		if (item.isCrystalItem){
			m_spriteCoinWindow.enabled = false;
		}
		else if (item.m_bShowPrice == false){
			m_spriteCoinWindow.gameObject.SetActive(false);
		}

		SetUnSelect ();
	}

	/// <summary>
	/// Click handler; it looks up the view through SceneManager and lets it decide whether and how
	/// to select.
	/// </summary>
	public void SelectItem(){
		Debug.Log ("select-" + m_itemData.m_strName);
		ItemSelectView	view = SceneManager.GetSubSceneComponent<ItemSelectView>();
		if (view != null){
			view.SetSelectedItem(this);
		}
	}

	public ItemSelectViewCellData	itemData{get{return m_itemData;}}

	public void SetSelect(){
		m_spriteBackGround.spriteName = "ItemBassOn";
		if (m_itemData.m_bShowPrice){
			m_spriteCoinWindow.spriteName = "ItemCoinWindowOn";
		}
	}

	public void SetUnSelect(){
		m_spriteBackGround.spriteName = "ItemBass";
		if (m_itemData.m_bShowPrice){
			m_spriteCoinWindow.spriteName = "ItemCoinWindow";
		}
	}

	/// <summary>
	/// Marks a row that cannot be afforded: it is no longer selectable, its price turns red and its
	/// backgrounds fade to grey.
	/// </summary>
	public void SetCoinOver(){
		m_bDontSelect = true;

		Transform	t = transform.FindChild("Price");
		if (m_itemData.m_bShowPrice){
			t = transform.FindChild("Price/PriceLabel");
			if (t != null){
				UILabel label = t.GetComponent<UILabel>();
				if (label != null){
					label.text = "[FF0000]" + m_itemData.m_iPrice + "";
				}
			}
		}

		// White times 0.4 plus black gives RGB 0.4 with alpha 1.4, so the tint is opaque.
		TweenColor.Begin(m_spriteBackGround.gameObject	, 0.1f	, ((Color.white * 0.4f) + Color.black));
		TweenColor.Begin(m_spriteCoinWindow.gameObject	, 0.1f	, ((Color.white * 0.4f) + Color.black));
	}

	public bool IsSelectable(){
		return (m_bDontSelect == false);
	}

}

/// <summary>
/// Display data for one row, also handed back to callers as the selection result; SetSelectNum
/// writes the chosen quantity into m_iSelectCount.
/// </summary>
public class ItemSelectViewCellData{
	public	int			m_iID;
	public	int			m_iReality;
	public	int			m_iKind;
	public	bool		m_bShowPrice;
	public	int			m_iPrice;
	bool				m_bIcon;
	BaseInv				m_inv = null;
	public	int			m_iSelectCount;

	public	string		m_strName	 = string.Empty;
	public	string		m_strParam	 = string.Empty;
	public	string		m_strAttribute = string.Empty;

	/// <summary>
	/// Row backed by an inventory record, which equipInv and itemInv expose; crystalNum is -1 for
	/// non-crystal rows.
	/// </summary>
	public ItemSelectViewCellData(BaseInv inv){
		m_inv = inv;
		isCrystalItem = false;
		crystalNum = -1;
	}

	public ItemSelectViewCellData(){
		m_inv = null;
		isCrystalItem = false;
		crystalNum = -1;
	}

	/// <summary>
	/// Crystal row: iNum picks a row of Const.CRYSTAL_LABEL_ITEM, whose columns 0 to 3 give the
	/// caption, description, price text and count. The price is always shown.
	/// </summary>
	public ItemSelectViewCellData(int iNum){
		m_inv = null;
		isCrystalItem = true;
		crystalNum = iNum;
		m_strName = crystalCaption;
		m_strParam = crystalInfo;
		m_strAttribute = "×" + crystalCount;
		m_bShowPrice = true;
	}

	public EquipInv equipInv{	get{return m_inv as EquipInv;}	}
	public ItemInv	itemInv	{	get{return m_inv as ItemInv;}	}

	/// <summary>
	/// True only for an equipment record whose charaId is not -1; item records and rows without a
	/// record give false.
	/// </summary>
	public	bool	equiped {get{return (equipInv != null) ? equipInv.charaId != -1 : false;}}
	public	bool	isCrystalItem {get;private set;}
	public	int		crystalNum { get ; private set; }
	/// <summary>
	/// These lookups use crystalNum as the row, so they only suit rows built with the crystal
	/// constructor.
	/// </summary>
	public	string	crystalCaption { get { return Const.CRYSTAL_LABEL_ITEM[crystalNum, 0]; } }
	public	string	crystalInfo { get { return Const.CRYSTAL_LABEL_ITEM[crystalNum, 1]; } }
	public	string	crystalPrice { get { return Const.CRYSTAL_LABEL_ITEM[crystalNum, 2]; } }
	public	string	crystalCount { get { return Const.CRYSTAL_LABEL_ITEM[crystalNum, 3]; } }
}
#endregion
