/*
 * Scrolls the object left by 0.05 units every 0.05 seconds, about one unit per second, and jumps
 * it back to x = 5 once the next step would fall below -5.
 */
using UnityEngine;

public class AnimalMove : MonoBehaviour {
	private Transform m_transform;
	private float time = 0.05f;
	private float oldTime;
	private float speed = 0.05f;
	private Vector3 pos;
	void Start(){
		oldTime = time;
		m_transform = this.transform;
	}
	void Update(){
		time -= Time.deltaTime;
		if(time<=0){
				time = oldTime;
				float nextX = m_transform.position.x -speed;
				if(nextX<-5){
					nextX = 5;
				}
				pos = new Vector3 (nextX,
				                   m_transform.position.y, m_transform.position.z);
				m_transform.position = pos;
		}
	}
}
