/*
 * Talk scenes are loaded from the "DB - TalkEvent" CSV table into lists grouped by quest and
 * floor, one entry per dialogue line. Callers set quest and floor, then call EventUpdate
 * repeatedly. Each call pages through that list using textPageNum and _iPhase, slides portraits in
 * and out, and shows text through ImageTalk. When the list runs out, it hides everything, resets
 * both counters and sets isEvent to false.
 */
using System;
using System.Collections.Generic;

public class TalkEvent
{
	private int _questNum;
	private int _floorNum;
	private int _charNum;
	private int _faceNum;
	private bool _bRightPos;
	private string _text;


	public TalkEvent(){
	}

	private static Dictionary<int, Dictionary<int, List<TalkEvent>>> __instance = new Dictionary<int, Dictionary<int, List<TalkEvent>>>();

	public static bool isEvent { get; set; }
	public static int quest { get; set; }
	public static int floor { get; set; }

	private static int _iPhase = 0;
	public static int textPageNum { get; set; }

	public static void LoadData()
	{
		// Clearing first means a reload replaces the data instead of appending duplicate lines.
		__instance.Clear();
		string szDBKey = "DB - TalkEvent";
		if (CSVManager.instance.LoadDBData(szDBKey)) {
			DBcsvData csv = CSVManager.instance.GetDBcsvData( szDBKey );
			if( csv != null ){
				// Row 0 is skipped, and lines are appended in row order, which becomes their
				// playback order.
				for(int i = 1; i < csv.ColumnSize; ++i)
				{
					TalkEvent data = new TalkEvent();
					data._questNum = csv.GetData2Int("Quest",i);
					data._floorNum = csv.GetData2Int("Floor",i);
					data._charNum = csv.GetData2Int("Character",i);
					// A -1 causes the cell text to be matched case-insensitively against two
					// names, giving 1 or 2, or 0 when neither matches.
					if(data._charNum == -1){
						string szName = csv.GetData("Character",i).ToLowerInvariant();
						data._charNum = 0;
						if(szName.Equals("celis")){
							data._charNum = 1;
						}else if(szName.Equals("lily")){
							data._charNum = 2;
						}
					}
					data._faceNum = csv.GetData2Int("Face",i);
					data._bRightPos = csv.GetData("Position",i).Equals("R");
					data._text = csv.GetData("Text", i);
					SetData(data);
				}
			}
		}
	}

	private static void SetData(TalkEvent data) {
		if (!__instance.ContainsKey(data._questNum)) {
			__instance.Add (data._questNum, new Dictionary<int, List<TalkEvent>>());
		}
		if (!__instance [data._questNum].ContainsKey (data._floorNum)) {
			__instance [data._questNum].Add (data._floorNum, new List<TalkEvent>());
		}
		__instance [data._questNum] [data._floorNum].Add (data);
	}

	public static List<TalkEvent> GetData(int questNum, int floorNum) {
		if (!__instance.ContainsKey (questNum)) {
			return null;
		}
		if (!__instance [questNum].ContainsKey (floorNum)) {
			return null;
		}
		return __instance [questNum] [floorNum];
	}

	public static void DebugPrintData()
	{
		foreach(KeyValuePair<int, Dictionary<int, List<TalkEvent>>> v1 in __instance) {
			foreach(KeyValuePair<int, List<TalkEvent>> v2 in v1.Value) {
				foreach(TalkEvent val in v2.Value) {
					UnityEngine.Debug.Log(String.Format("{0}-{1}:[{2},{3},{4}]:{5}",val._questNum,val._floorNum,val._charNum,val._faceNum, val._bRightPos, val._text));
				}
			}
		}
	}

	public static void EventUpdate(){
		List<TalkEvent> eventData = GetData (quest, floor);
		ImageTalk it = SceneManager.messageSystem.imageTalk;
		// A missing quest or floor gives null, which ends the event the same way as running past
		// the last line.
		if (eventData != null && eventData.Count > textPageNum) {
			TalkEvent data = GetData (quest, floor) [textPageNum];
			switch (_iPhase) {
			// Phase 0: if that side shows another character and is not already off-screen, start
			// sliding it out and wait in phase 1; otherwise skip to phase 2.
			case 0:
				if (data._bRightPos) {
					if(it.charR != data._charNum && !it.screenOutR){
						it.ScreenOutImageR();
						_iPhase++;
					}else{
						_iPhase++;
						_iPhase++;
					}
				} else {
					if(it.charL != data._charNum && !it.screenOutL){
						it.ScreenOutImageL();
						_iPhase++;
					}else{
						_iPhase++;
						_iPhase++;
					}
				}
				break;
			case 1:
				if (data._bRightPos) {
					if(it.screenOutR){
						_iPhase++;
					}
				} else {
					if(it.screenOutL){
						_iPhase++;
					}
				}
				break;
			// Phase 2: an empty text slides that side out. Otherwise the speaker slides in with
			// the given face, and the text starts under the name from
			// Player.instance.characters[charNum].
			case 2:
				if (data._bRightPos) {
					if(data._text.Length == 0){
						it.ScreenOutImageR();
					} else {
						it.ScreenInImageR(data._charNum,data._faceNum);
					}
				} else {
					if(data._text.Length == 0){
						it.ScreenOutImageL();
					} else {
						it.ScreenInImageL(data._charNum,data._faceNum);
					}
				}
				if(data._text.Length != 0){
					it.StartText (data._text,Player.instance.characters[data._charNum].name);
				}
				_iPhase++;
				break;
			case 3:
				// Phase 3: an empty line advances at once. Otherwise a click first completes a
				// sentence still being shown, and a later click moves to the next line.
				if(data._text.Length == 0){
					textPageNum ++;
					_iPhase = 0;
				}else if(Util.IsClick()){
					if(it.IsSentenceEnd()){
						textPageNum ++;
						_iPhase = 0;
					}else{
						it.EndSentence();
					}
				}
				break;
			}
		} else {
			isEvent = false;
			it.ScreenOutImageL();
			it.ScreenOutImageR();
			it.EndText();
			textPageNum = 0;
			_iPhase = 0;
		}
	}
}
