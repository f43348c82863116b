using UnityEngine;
using System.Collections;
 
public class MoreByDownload : MonoBehaviour {
    public GameObject moreBy;
    private string url = "http://gameslist.example/GamesListAndroid.png";
    IEnumerator Start() {
        WWW www = new WWW(url);
        yield return www;
        // Failed responses, and those of 5000 bytes or less, leave the existing banner texture in place.
        if (www.error == null && www.bytesDownloaded > 5000) {
        	moreBy.renderer.material.mainTexture = www.texture;
    	}
    }
    void Update () {
 
    }
}
