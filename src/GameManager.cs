/*
 * Holds the hint count and the last triggered action, which other scripts read through
 * GetTriggeredAction and change through SetTriggeredAction.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public int availableHintsCount;
	private TriggeredAction triggeredAction;

	public void  Start (){
	
	}

	public void  Update (){
		

		}
	
	public TriggeredAction GetTriggeredAction (){
		return triggeredAction;
		}
	
	public void SetTriggeredAction (TriggeredAction action){
		triggeredAction = action;
		}
	
	
	}
