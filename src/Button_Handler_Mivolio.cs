/*
 * Drives menu and level-selection buttons. Unity runs OnMouseDown as a coroutine on click: it
 * plays the sound, starts ClickEffect, waits functionDelay, then branches on functionName and
 * currentSceneNumber. Options and hint buttons use the GameManager found in Start and pause the
 * game while a menu is shown. Choosing a level takes two clicks. A button numbered 11 to 99 stores
 * its number in the static sceneNumberToBeLoaded and opens a window, and a button numbered above
 * 100 in that window sets the game mode and loads the stored level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Button_Handler_Mivolio : MonoBehaviour {

	private Transform thisTransform;
	public Sprite newSprite;
	public string functionName;
	public float functionDelay;
	
	public GameObject OptionMenuTransform;
	public GameObject AdsMenuTransform;
	
	public AudioClip soundClick;
	public Transform soundSource;
	
	public int GameMode;
	public int currentSceneNumber;
	
	public bool animateButton;
	public bool reverseClickEffect;
	
	private bool curentlyAnimating;
	private GameManager gameManager;
	
	public Hint activatingHint;
	
	public GameObject parentWindowGameObject;
	public GameObject parentWindowGameObject_Back;
	
	/// <summary>
	/// Static, so the selection button and the later confirm button, which are different instances,
	/// share it. It stays 0 until a selection is made, and 0 matches no scene in the final loader.
	/// </summary>
	static int sceneNumberToBeLoaded;
	
	public int MoreAppsSceneNumber;
	
	public GameObject rateFX;

	
	public void Start (){
	
		if(functionName.Equals("ToggleOptions") || functionName.Equals("ActivateHints")){
			gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
			if(!gameManager) Debug.LogError("Error Code 2");
			// Every button named ToggleOptions or ActivateHints resets the shared hint count to 1
			// when it starts.
			gameManager.availableHintsCount = 1;
			}
		
		thisTransform = transform;	
		curentlyAnimating = false;
		}
	
	
	public void OnDestroy () { 	
		// Clears the selection lock whenever any of these buttons is destroyed, as happens on a
		// scene load, so the window can be opened again later.
		GameModeUtils.is_game_mode_window_selected = false;	
			}

	
	public IEnumerator OnMouseDown (){
		if(soundSource && soundSource.GetComponent<AudioSource>())
			soundSource.GetComponent<AudioSource>().PlayOneShot(soundClick);
		
		StartCoroutine(ClickEffect ());
	
		yield return new WaitForSeconds(functionDelay);
		
		if(OptionMenuTransform) {
			
			if(functionName.Equals("ToggleOptions")) {

				TriggeredAction triggeredAction = gameManager.GetTriggeredAction();
				
				if(triggeredAction != TriggeredAction.Game_Paused) {
					OptionMenuTransform.SetActive(true);
					gameManager.SetTriggeredAction(TriggeredAction.Game_Paused);
					
					GameObject.Find("AdMobObject").GetComponent("admob_script").SendMessage("ShowBannerAd");
					}
				}

			}
		
		else if(functionName.Equals("ActivateHints")) {
			

			// Each click uses one hint. At 0, a click asks the ad object to load an interstitial
			// and shows the ads menu instead, pausing the game unless it is already paused.
			if(gameManager.availableHintsCount > 0) {
				gameManager.availableHintsCount = gameManager.availableHintsCount - 1;
				gameManager.SetTriggeredAction(TriggeredAction.Hint_Activated);
				activatingHint.PointOut();
				}
			else {
				
				GameObject.Find("AdMobObject").GetComponent("admob_script").SendMessage("LoadIntersitialAd");
					
				TriggeredAction triggeredAction = gameManager.GetTriggeredAction();
				
				if(triggeredAction != TriggeredAction.Game_Paused) {
					AdsMenuTransform.SetActive(true);
					gameManager.SetTriggeredAction(TriggeredAction.Game_Paused);
					
					GameObject.Find("AdMobObject").GetComponent("admob_script").SendMessage("ShowBannerAd");
					}
					
				}
			
			}
		else {
			// The -3 and -2 checks stand alone; the else-if chain starts at -1, so 0, 1 and the
			// ranges below are tested after them.
			if(currentSceneNumber == -3)
				Application.LoadLevel(MoreAppsSceneNumber);
			if(currentSceneNumber == -2 && rateFX)
				rateFX.SetActive(true);
			if (currentSceneNumber == -1)	
				Application.Quit();
			
			
		 else if(currentSceneNumber == 0){
				GameModeUtils.is_game_mode_window_selected = false;
				Application.LoadLevel(36);
				}			
			
		 else if(currentSceneNumber == 1)
				Application.LoadLevel(0);
			
		// kid's Mode Scene Loader
		else if(currentSceneNumber > 10 && currentSceneNumber < 100){
			// While the window is open the lock is set, so a second selection button click does
			// nothing until the lock is cleared.
			if(!GameModeUtils.is_game_mode_window_selected) {
				GameModeUtils.is_game_mode_window_selected = true;
				((SpriteRenderer)parentWindowGameObject_Back.GetComponent(typeof(SpriteRenderer))).sprite = newSprite;
				sceneNumberToBeLoaded = currentSceneNumber;
				parentWindowGameObject.SetActive(true);
				
				// Maps the chosen number to a group: 20 fails < 15 and < 19 and passes < 23,
				// giving group 3. Numbers from 30 to 99 set no group.
				if(sceneNumberToBeLoaded < 15) GameModeUtils.level_selection_group_loaded = 1;
				else if(sceneNumberToBeLoaded < 19) GameModeUtils.level_selection_group_loaded = 2;
				else if(sceneNumberToBeLoaded < 23) GameModeUtils.level_selection_group_loaded = 3;
				else if(sceneNumberToBeLoaded < 27) GameModeUtils.level_selection_group_loaded = 36;
				else if(sceneNumberToBeLoaded < 30) GameModeUtils.level_selection_group_loaded = 41;
					
				}
			}
			
		// Final Level Loader
		else if (currentSceneNumber > 100) {
			
			// Stores this confirm button's GameMode in GameModeUtils before the scene change.
			GameModeUtils.game_mode = GameMode;
			
			// Each stored number from 11 to 30 maps to a fixed scene index; for example, 20 loads
			// scene 24.
			if(sceneNumberToBeLoaded == 11)	Application.LoadLevel(6);
			else if(sceneNumberToBeLoaded == 12)	Application.LoadLevel(7);
			else if(sceneNumberToBeLoaded == 13)	Application.LoadLevel(8);
			else if(sceneNumberToBeLoaded == 14)	Application.LoadLevel(9);
			else if(sceneNumberToBeLoaded == 15)	Application.LoadLevel(10);
			else if(sceneNumberToBeLoaded == 16)	Application.LoadLevel(11);
			else if(sceneNumberToBeLoaded == 17)	Application.LoadLevel(12);
			else if(sceneNumberToBeLoaded == 18)	Application.LoadLevel(13);
				
			else if(sceneNumberToBeLoaded == 19)	Application.LoadLevel(23);
			else if(sceneNumberToBeLoaded == 20)	Application.LoadLevel(24);
			else if(sceneNumberToBeLoaded == 21)	Application.LoadLevel(25);
			else if(sceneNumberToBeLoaded == 22)	Application.LoadLevel(26);
				
			else if(sceneNumberToBeLoaded == 23)	Application.LoadLevel(32);
			else if(sceneNumberToBeLoaded == 24)	Application.LoadLevel(33);
			else if(sceneNumberToBeLoaded == 25)	Application.LoadLevel(34);
			else if(sceneNumberToBeLoaded == 26)	Application.LoadLevel(35);
				
			else if(sceneNumberToBeLoaded == 27)	Application.LoadLevel(37);
			else if(sceneNumberToBeLoaded == 28)	Application.LoadLevel(38);
			else if(sceneNumberToBeLoaded == 29)	Application.LoadLevel(39);
			else if(sceneNumberToBeLoaded == 30)	Application.LoadLevel(40);
			
			}
		
		}
		
		}
	
	public IEnumerator ClickEffect (){
		Vector3 initScale = thisTransform.localScale;
		
		// By default it pops to 120% and shrinks x by one unit per second, copying it into y,
		// until x is within 1% of the start. reverseClickEffect instead dips to 90% and grows
		// back. Either way the starting scale is set again at the end.
		if(!reverseClickEffect){
			thisTransform.localScale = initScale * 1.2f;
			
			while(thisTransform.localScale.x > initScale.x * 1.01f){
				yield return new WaitForFixedUpdate();
				thisTransform.localScale = new Vector3(thisTransform.localScale.x - 1 * Time.deltaTime, thisTransform.localScale.y, thisTransform.localScale.z);
				thisTransform.localScale = new Vector3(thisTransform.localScale.x, thisTransform.localScale.x, thisTransform.localScale.z);
				}
			}
		else{
			thisTransform.localScale = initScale * 0.9f;
			
			while(thisTransform.localScale.x < initScale.x * 1f){
				yield return new WaitForFixedUpdate();
				thisTransform.localScale = new Vector3(thisTransform.localScale.x + 1 * Time.deltaTime, thisTransform.localScale.y, thisTransform.localScale.z);
				thisTransform.localScale = new Vector3(thisTransform.localScale.x, thisTransform.localScale.x, thisTransform.localScale.z);
				}
			}
		
		thisTransform.localScale = initScale;
		}
	
	}
