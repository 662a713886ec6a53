/*
 * Turns a clicked arrow sprite into a scene change. Unity runs OnMouseDown as a coroutine when the
 * object's collider is clicked: it plays the click sound, starts ClickEffect alongside, waits
 * functionDelay seconds, then picks a scene build index from groupNumber and functionName.
 * AnimationEffect is a slower, separate pulse that sets curentlyAnimating while it runs. Both
 * scale coroutines read thisTransform, so Start must have run first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Arrow_Button_Handler : MonoBehaviour {

	private Transform thisTransform;
	/// <summary>
	/// Compared with Equals against "Right Button" and "Left Button"; any other text makes a click
	/// only play its sound and effect.
	/// </summary>
	public string functionName;
	public int groupNumber;
	public float functionDelay;
	
	public AudioClip soundClick;
	public Transform soundSource;
	
	/// <summary>
	/// True only from the start to the end of AnimationEffect.
	/// </summary>
	private bool curentlyAnimating;
	private GameManager gameManager;
	
	public Hint activatingHint;

	public void  Start (){
		thisTransform = transform;	
		curentlyAnimating = false;
	}

	public IEnumerator AnimationEffect (){
		curentlyAnimating = true;
		Vector3 initScale = thisTransform.localScale;
		
		// Grows x by 0.04 per second and copies x into y, leaving z alone. From x = 1 it climbs to
		// 1.06 in about 1.5 seconds, then the next loop falls back to 1.01 in about 1.25 seconds
		// before the exact starting scale is restored.
		while(thisTransform.localScale.x < initScale.x * 1.06f){
			yield return new WaitForFixedUpdate();
			thisTransform.localScale = new Vector3(thisTransform.localScale.x + 0.04f * Time.deltaTime, thisTransform.localScale.y, thisTransform.localScale.z);
			thisTransform.localScale = new Vector3(thisTransform.localScale.x, thisTransform.localScale.x, thisTransform.localScale.z);
			}
		
		
		while(thisTransform.localScale.x > initScale.x * 1.01f){
			yield return new WaitForFixedUpdate();
			thisTransform.localScale = new Vector3(thisTransform.localScale.x - 0.04f * Time.deltaTime, thisTransform.localScale.y, thisTransform.localScale.z);
			thisTransform.localScale = new Vector3(thisTransform.localScale.x, thisTransform.localScale.x, thisTransform.localScale.z);
			}
		
		thisTransform.localScale = initScale;
		curentlyAnimating = false;
		}
	
	
	public IEnumerator OnMouseDown (){
		if(soundSource && soundSource.GetComponent<AudioSource>())
			soundSource.GetComponent<AudioSource>().PlayOneShot(soundClick);
		
		StartCoroutine(ClickEffect ());
		
		// Delays the scene change so the sound and ClickEffect can be seen before the level is
		// replaced.
		yield return new WaitForSeconds(functionDelay);
		
		// Each group maps Right and Left to fixed scene build indices. A group number not listed
		// here, or Left in group 0, loads nothing.
		if(groupNumber == 0) {
			if(functionName.Equals("Right Button")){  // 0 to 1
				Application.LoadLevel(1);
				}
			
			}
		
		else if(groupNumber == 1) {
		
			if(functionName.Equals("Right Button")){  // 1 to 2
				Application.LoadLevel(2);
				}
			else if(functionName.Equals("Left Button")){
				Application.LoadLevel(36);
				}
			
			}
		
		else if(groupNumber == 2) {
		
			if(functionName.Equals("Right Button")){  // 2 to 3
				Application.LoadLevel(3);
				}
			else if(functionName.Equals("Left Button")){  // 2 to 1
				Application.LoadLevel(1);
				}
			
			}
		
		else if(groupNumber == 3) {
		
			if(functionName.Equals("Right Button")){
				Application.LoadLevel(41);
				}
			else if(functionName.Equals("Left Button")){  // 3 to 2
				Application.LoadLevel(2);
				}

			
			}
		
		else if(groupNumber == 41) {
		
			if(functionName.Equals("Right Button")){
				Application.LoadLevel(4);
				}
			else if(functionName.Equals("Left Button")){
				Application.LoadLevel(3);
				}
			
			}
		
		else if(groupNumber == 4) {
		
			if(functionName.Equals("Right Button")){  // 4 to 5
				Application.LoadLevel(5);
				}
			else if(functionName.Equals("Left Button")){  // 4 to 3
				Application.LoadLevel(3);
				}
			
			}
		
		else if(groupNumber == 5) {
			// Right in group 5 loads no scene, so only the sound and click effect happen.
			if(functionName.Equals("Right Button")){  // 5 end
				}
			else if(functionName.Equals("Left Button")){  // 5 to 4
				Application.LoadLevel(4);
				}
		}
		
		}
	
	public IEnumerator ClickEffect (){
		Vector3 initScale = thisTransform.localScale;
		// Starts at 90% and grows x by one unit per second, mirrored into y, until the starting x
		// is reached; at a 0.02 s fixed step a scale of 1 takes five steps. The final assignment
		// removes any overshoot and restores the original y and z.
		thisTransform.localScale = initScale * 0.9f;
		
		while(thisTransform.localScale.x < initScale.x * 1f){
			yield return new WaitForFixedUpdate();
			thisTransform.localScale = new Vector3(thisTransform.localScale.x + 1 * Time.deltaTime, thisTransform.localScale.y, thisTransform.localScale.z);
			thisTransform.localScale = new Vector3(thisTransform.localScale.x, thisTransform.localScale.x, thisTransform.localScale.z);
			}
		
		thisTransform.localScale = initScale;
		}
	
	}
