/*
 * Handles clicks on a jigsaw button: after the click sound, a shrink-and-grow effect and
 * functionDelay seconds, it either opens the options menu or only counts the click. Every second
 * counted click sends ShowIntersitialAd to the object named AdMobObject. Start must run first,
 * because it caches the GameManager and the transform used later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Button_Handler_Jigsaw : MonoBehaviour {

	public string functionName;
	public AudioClip soundClick;
	public Transform soundSource;
	
	public GameObject OptionMenuTransform;
	
	private GameManager gameManager;
	private Transform thisTransform;
	
	public float functionDelay;
	/// <summary>
	/// Per-instance click counter: the first click makes it 1, the second makes it 2, which shows
	/// the ad and resets it to 0.
	/// </summary>
	private int adsCount;
	

	public void Start (){
	
				gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
				if(!gameManager) Debug.LogError("Error Code 2");

				thisTransform = transform;
				}
	
	
	public IEnumerator OnMouseDown (){
		
		if(soundSource && soundSource.GetComponent<AudioSource>())
			soundSource.GetComponent<AudioSource>().PlayOneShot(soundClick);
		StartCoroutine(ClickEffect ());
		
		yield return new WaitForSeconds(functionDelay);
		
		
		// ActivateHints is reached only when no options menu object is assigned, since the else
		// belongs to this check.
		if(OptionMenuTransform) {
			if(functionName.Equals("ToggleOptions")) {

				TriggeredAction triggeredAction = gameManager.GetTriggeredAction();
				if(triggeredAction != TriggeredAction.Game_Paused) {
					OptionMenuTransform.SetActive(true);
					// Marks the game Game_PreStart after opening the menu; a click while already
					// Game_Paused leaves the menu alone but still counts toward the ad.
					gameManager.SetTriggeredAction(TriggeredAction.Game_PreStart);
					}
				
				adsCount ++;
				if(adsCount > 1) {
					adsCount = 0;
					GameObject.Find("AdMobObject").GetComponent("admob_script").SendMessage("ShowIntersitialAd");
					}
				}

			}
		
		else if(functionName.Equals("ActivateHints")){
			
			adsCount ++;
			if(adsCount > 1) {
				adsCount = 0;
				GameObject.Find("AdMobObject").GetComponent("admob_script").SendMessage("ShowIntersitialAd");
				}
			
			}
		
		}
	
	public IEnumerator ClickEffect (){
		Vector3 initScale = thisTransform.localScale;
		thisTransform.localScale = initScale * 0.85f;
		
		while(thisTransform.localScale.x < initScale.x * 1f){
			yield return new WaitForFixedUpdate();
			thisTransform.localScale = new Vector3(thisTransform.localScale.x + 1 * Time.deltaTime, thisTransform.localScale.y, thisTransform.localScale.z);
			thisTransform.localScale = new Vector3(thisTransform.localScale.x, thisTransform.localScale.x, thisTransform.localScale.z);
			}
		
		thisTransform.localScale = initScale;
		}
}
