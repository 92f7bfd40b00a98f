/*
 * Waits 2.222 seconds after start and then loads the StadiumTy scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(LoadGameScene());
	}
	
    private IEnumerator LoadGameScene()
    {
        yield return new WaitForSeconds(2.222f);
        // The load is started without waiting for it to finish.
        SceneManager.LoadSceneAsync("StadiumTy");
    }
}
