/*
 * Starts and drives a static TalkEvent: setting start in the Inspector begins quest questNum on
 * floor floorNum from page zero, and each frame advances the running event.
 */
using UnityEngine;

public class TalkEventTest : MonoBehaviour {

	Player _player;
	
	public bool start=false;
	
	bool bHideBar=false;
	
	public int questNum=2;
	public int floorNum=1;
	
	// Use this for initialization
	void Start () {
	
		_player = Player.instance;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!bHideBar && SceneManager.messageSystem != null && SceneManager.messageSystem.commonInfoBar != null){
			SceneManager.messageSystem.commonInfoBar.Hide();
		}

		if(start){
			if(!TalkEvent.isEvent){
				TalkEvent.quest = questNum;
				TalkEvent.floor = floorNum;

				TalkEvent.textPageNum = 0;
				TalkEvent.isEvent = true;
				
			}
			// The flag is cleared even when an event is already running, so that request is
			// dropped.
			start = false;
		}

		if(TalkEvent.isEvent){
			TalkEvent.EventUpdate();
		}
		
	}
}
