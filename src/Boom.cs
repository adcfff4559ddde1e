/*
 * Plays a short explosion from four textures, drawn at sorting order -2, above the -3 that Animal
 * uses within the same sorting layer.
 */
using UnityEngine;

public class Boom : MonoBehaviour {
	protected Sprite[] delSprite;
	private int m_frame;
	private SpriteRenderer m_sprite;
	protected float delTime = 0.08f;

	// Use this for initialization
	void Start () {
		m_sprite = gameObject.GetComponent<SpriteRenderer>();
		m_sprite.sortingOrder = -2;
		delSprite = new Sprite[4];
		for(int i = 1;i<=4;i++){
			string name = "Animal/del"+i;
			Texture2D texture = Resources.Load(name) as Texture2D;
			delSprite[i-1] = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
		}	

	}
	void Update(){
		delTime -= Time.deltaTime;
		// Every 0.08 s the frame advances; once it would reach 4 the object destroys itself, about
		// 0.32 s after it starts.
		if(delTime<=0){
			m_frame++;
			if(m_frame>=4){
				Destroy(gameObject);
				return;
			}
			m_sprite.sprite = delSprite[m_frame];
			delTime = 0.08f;
		}
	}
}
