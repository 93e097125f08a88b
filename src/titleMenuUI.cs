/*
 * Title bar menu. Startup with "title" shows the line and hides the back button, any other
 * argument does the reverse, and null leaves both unchanged. Back hands control to the season or
 * heat select UI in the single-start and champSelect states; in any other state it sends BACK to
 * GameControl.
 */
using UnityEngine;

public class titleMenuUI : DCObject {

	public GameObject backBtn;
	public GameObject lineObj;


	public override void Startup(object arg){
		if(arg != null){
			switch(arg as string){
			case "title":
				lineObj.SetActive(true);
				backBtn.SetActive(false);
				break;
			default:
				lineObj.SetActive(false);
				backBtn.SetActive(true);
				break;
			}
		}

		base.Startup (arg);
	}
	
	public void ButtonAct_Back () {
		if(GameControl.Instance.fsm.ActiveStateName == "single-start") {
			SeasonSelectUI ui = GameObjectProvider.Instance.GetObject ("stageSeasonSelect").GetComponent<SeasonSelectUI> ();
			ui.BackEvent ();

		} else if (GameControl.Instance.fsm.ActiveStateName == "champSelect") {
			ChampSeasonSelectUI ui = GameObjectProvider.Instance.GetObject ("championHeatSelect").GetComponent<ChampSeasonSelectUI> ();
			ui.BackEvent ();
		} else {
			GameControl.Instance.fsm.SendEvent ("BACK");
		}
	}
}
