/*
 * Shows the enemy portrait for a positive level, flipped on both axes; zero or less leaves the
 * panel as it is.
 */
using UnityEngine;

public class EnemyPanel : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	public void setLevel(int level){
		if(level>0){
			renderer.material.mainTexture=(Texture)Resources.Load("Textures/enemys/enemy"+level);
			renderer.material.mainTextureScale=new Vector2(-1,-1);
			// Multiplies the current scale, so a 128x64 texture doubles x and keeps z; repeated
			// calls compound.
			transform.localScale=new Vector3(transform.localScale.x*renderer.material.mainTexture.width/64.0f,transform.localScale.y,transform.localScale.z*renderer.material.mainTexture.height/64.0f);
		}
	}
}
