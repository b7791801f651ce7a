/*
 * Shows tips from main_tips in the inGameInfo panel and stores start position and show count in
 * PlayerPrefs. Setup must give main_gui first. CheckTips picks the first tip, displays it, then
 * waits until NextInfo sets tip_lock.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TipsController : MonoBehaviour {
	public bool display_one_each_load;
	public SimpleInfo[] main_tips;
	public bool num_limit;
	public string main_tips_save;
	public int main_tips_num_limit;
	public string disp_tips_save;
	public int disp_tips_num;
	private int main_tips_num;
	private int actual_tip;
	public MainGui main_gui;
	private bool tip_lock;
	
	public virtual void Setup(MainGui mainGui){
		main_gui = mainGui;
	}
	
	public virtual IEnumerator CheckTips(){
	tip_lock = false;
	if(main_gui!=null)main_gui.inGameInfo.control_obj = this.gameObject;
	actual_tip = 0;
	if(display_one_each_load){
		disp_tips_num = PlayerPrefs.GetInt(disp_tips_save);
		// The stored value is the last shown index plus one. After tip 2 it reads 3, and if 3
		// equals Length, the start falls back to tip 0.
		if(disp_tips_num<main_tips.Length && disp_tips_num>0)actual_tip = disp_tips_num;
	}
	if(num_limit){
		main_tips_num = PlayerPrefs.GetInt(main_tips_save);
		
		// The count rises before each showing. With a limit of 2, tips appear while the stored
		// count is 0, 1 or 2, and stop at 3.
		if(main_tips_num>main_tips_num_limit){
			yield break;
		}else{
			main_tips_num++;
			PlayerPrefs.SetInt(main_tips_save,main_tips_num);
		}
	}
	DisplayTip(actual_tip);
	while(!tip_lock){
		yield return null;
	}
	}
	
	public virtual void DisplayTip(int id){
	if(!main_gui.inGameInfo.gameObject.active)main_gui.inGameInfo.gameObject.SetActiveRecursively(true);
	actual_tip = id;
	main_tips_num = id+1;
	PlayerPrefs.SetInt(disp_tips_save,main_tips_num);
	main_gui.inGameInfo.UpdatePanel(main_tips[id]);
	}
	
	public virtual void NextInfo(){
		actual_tip++;
		if(actual_tip<main_tips.Length && display_one_each_load==false){
			DisplayTip(actual_tip);
			}else{
				main_gui.inGameInfo.gameObject.SetActiveRecursively(false);
				// This releases the wait loop in CheckTips. In one-per-load mode this branch
				// always runs, so only one tip is shown.
				tip_lock = true;
			}	
		}
}
