/*
 * Invite popup: Setup shows it and fills its text meshes from the given strings. Accept and
 * Decline forward the answer to the network controller when one was found, then hide the popup.
 */
using UnityEngine;

public class MultiplayerInviteGUI : MonoBehaviour {

	public TextMesh[] texts;
	public TextMesh track_text;
	public MultiplayerNetworkController networkController;
	

	
	public virtual void OnDisable()
	{
		networkController = null;
	}
	
	public virtual void OnEnable()
	{
		// Looks up the controller only when none is assigned.
		if (!networkController)
			networkController = (MultiplayerNetworkController)FindObjectOfType(typeof(MultiplayerNetworkController));
	}
	
	
	public virtual void Setup(string[] infos)
	{
		gameObject.SetActiveRecursively(true);
		
		if (!networkController)
			networkController = (MultiplayerNetworkController)FindObjectOfType(typeof(MultiplayerNetworkController));
		
		// Strings beyond the number of texts are dropped. For example, 4 infos with 3 texts loses
		// the fourth.
		for (int i=0; i<infos.Length; i++)
			if (i<texts.Length)
				texts[i].text = infos[i];
		
		if (infos.Length<3 || infos[2].Length == 0)
		{
			track_text.gameObject.active = false;
			texts[2].gameObject.active = false;
		}
		
	}
	
	public virtual void AcceptButton()
	{
		Debug.Log("MultiplayerInviteGUI     AcceptButton");
		
		// The popup closes even when no controller was found.
		if (networkController)
			networkController.InviteAcceptButton();
			
		gameObject.SetActiveRecursively(false);
	}
	
	public virtual void DeclineButton()
	{
		Debug.Log("MultiplayerInviteGUI     DeclineButton");
		
		if (networkController)
			networkController.InviteDeclineButton();

		gameObject.SetActiveRecursively(false);
	}

}
