/*
 * OnClick loads the Egypt_01 scene, then deactivates this component's GameObject.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {
    public void OnClick(){
        Application.LoadLevel( "Egypt_01" );
        gameObject.SetActive( false );
    }
}
