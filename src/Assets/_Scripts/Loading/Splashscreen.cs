using UnityEngine;
using System.Collections;

public class Splashscreen : MonoBehaviour {

	// Use this for initialization
	void Start () {		
	
		StartCoroutine ( delayLoadMainScene() );
	}
	
	// Update is called once per frame
	void Update () {
        
	}


		public IEnumerator delayLoadMainScene() {		
			// Shows the splash for two seconds, then loads the scene at build index 1.
			yield return new WaitForSeconds(2);
			Application.LoadLevel (1);
		}


}
