using UnityEngine;

public class HA_GameManager : MonoBehaviour {

	public void  Start (){
	
	}

	public void  Update (){
		

		}
	
	
	}
