/*
 * Animates one board piece from two sprite strips built from Resources textures, chosen by the
 * public state field. Start must run before Update, SetState or SetSD, because it creates the two
 * hidden child overlays, the sprite arrays and the renderer that they use. Update counts time down
 * each frame. State 2 loops the second strip without pause, state 1 plays the first strip once
 * each time jgTime runs out, and other states leave the sprite alone. DelMySlef shrinks the piece,
 * spawns a Boom effect and destroys it.
 */
using UnityEngine;

public class Animal : MonoBehaviour {
	//1:站立2:闪烁3:激活后未选4:激活选择后5:开启6:未激活7:爆炸
	private float oldJG;
	private float oldTime;
	private int m_frame;
	public int state = 2;  
	private int oldState = 1;
	public int id=1; //顺序1，2，3， 4.是否解锁
	public int m_ZC = 2;//站立闪烁
	public int m_JN = 3; //激活后
	public string m_SName = "yang";
	public int ax; //阵列XY
	public int ay;
	public bool isSelect;
	public float jgTime = 10;  //间隔时间切换
	public float time = 0.05f; //一帧动画间隔
	private float delTime = 0.3f; //死亡时间
	protected Sprite[] zcSprite;
	protected Sprite[] jnSprite;
	protected Sprite jsSprite;
	protected Sprite bkSprite;
	protected bool isPlay;
	protected GameObject LaoLong;
	protected GameObject BingKuai;
	private SpriteRenderer m_sprite;
	public bool isDel;
	public bool isMove;

	void Start(){
		Object prefab = Resources.Load ("Animal/LL");
		LaoLong = (GameObject)Instantiate(prefab, gameObject.transform.position, Quaternion.identity);	
		LaoLong.gameObject.SetActive(false);
		LaoLong.gameObject.transform.SetParent(gameObject.transform);
		Object prefab2 = Resources.Load ("Animal/BK");
		BingKuai = (GameObject)Instantiate(prefab2, gameObject.transform.position, Quaternion.identity);	
		BingKuai.gameObject.SetActive(false);
		BingKuai.gameObject.transform.SetParent(gameObject.transform);
		jgTime = Random.value*10;
		jgTime = 1000000;
		oldJG = jgTime;
		oldTime = time;
		transform.localScale = new Vector3(0.85f,0.85f,1.0f);
		m_sprite = gameObject.GetComponent<SpriteRenderer>();
		m_sprite.sortingOrder = -3;
		zcSprite = new Sprite[m_ZC];
		// Textures are named by m_SName plus a 1-based index: with the defaults, yang1 and yang2
		// fill zcSprite, and the next loop continues at yang3 to yang5 for jnSprite.
		for(int i = 1;i<=m_ZC;i++){
			string name = "Animal/"+m_SName+i;
			Texture2D texture = Resources.Load(name) as Texture2D;
			zcSprite[i-1] = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
		}

		jnSprite = new Sprite[m_JN];
		for(int i = 1;i<=m_JN;i++){
			string name = "Animal/"+m_SName+(i+m_ZC);
			Texture2D texture = Resources.Load(name) as Texture2D;
			jnSprite[i-1] = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
		}
		m_sprite.sprite = zcSprite[m_frame];
	}
	void Update(){
		jgTime -= Time.deltaTime;
		if(jgTime<=0 && !isPlay){
			isPlay = true;
		}
		if(state == 1){
			isMove = true;
			if(isPlay){
				time -= Time.deltaTime;
				// When the countdown passes zero, the frame advances and time resets to oldTime,
				// so with 0.05 the strip runs at about 20 frames a second. Wrapping past the last
				// frame rearms jgTime and stops playback until jgTime runs out again.
				if(time<=0){
					m_frame++;
					if(m_frame>=m_ZC){
						m_frame = 0;
						jgTime = oldJG;
						isPlay = false;
					}
					m_sprite.sprite = zcSprite[m_frame];
					time = oldTime;
				}
			}else{
				m_sprite.sprite = zcSprite[0];
			}
		}else if(state == 2){
			isMove = true;
			time -= Time.deltaTime;
			if(time<=0){
				m_frame++;
				if(m_frame>=m_JN){
					m_frame = 0;
					jgTime = oldJG;
				}
				m_sprite.sprite = jnSprite[m_frame];
				time = oldTime;
			}
		}
	}

	public void DelMySlef(){
		if(this==null){
			Debug.Log("A");
			return;
		}
		m_frame = 0;
		Vector3 endScale = new Vector3 (0, 0, this.gameObject.transform.localScale.z);
		// The piece shrinks to zero over 0.1 s, the explosion appears at 0.05 s, and the object is
		// removed at delTime (0.3 s), after both have started.
		iTween.scaleTo(gameObject, 0.1f, 0f, endScale);
		Invoke("ShowBoom",0.05f);
		Destroy (gameObject, delTime);
	}
	private void ShowBoom(){
		GameObject prefab = (GameObject)Resources.Load("Animal/Boom");
		Instantiate(prefab, gameObject.transform.position, Quaternion.identity);	
	}
	public void SetState(int i){
		state = i;
		// oldState holds the value set by the previous call, so leaving state 3 also cancels a
		// still-pending delayed overlay as well as hiding it.
		if(oldState == 3){
			CancelInvoke("ShowJSSprite");
			HideJSSprite();
		}
		if(oldState == 4){
			HideBKSprite();
		}
		if(i ==3 ){
			isMove = false;
			Invoke("ShowJSSprite",0.5f);
		}
		if(i ==4 ){
			isMove = false;
			ShowBKSprite();
		}
		oldState = state;
	}
	private void HideBKSprite(){
		BingKuai.gameObject.SetActive(false);
	}
	private void HideJSSprite(){
		LaoLong.gameObject.SetActive(false);
	}
	private void ShowJSSprite(){
		LaoLong.gameObject.SetActive(true);
	}
	private void ShowBKSprite(){
		BingKuai.gameObject.SetActive(true);
	}
	public void SetSD(){
		state = 7;
		// Requires m_ZC of at least 2, since the second frame of the first strip is shown.
		m_sprite.sprite = zcSprite[1];
	}

}
