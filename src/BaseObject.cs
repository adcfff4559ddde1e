/*
 * Holds a piece's board coordinates and a count value, and lists the in-bounds neighbours of a
 * cell on a 9 by 9 grid whose rows are offset by parity.
 */
using UnityEngine;
using System.Collections;

public class BaseObject : MonoBehaviour {
	private int count; //裸格 置0   动物  没有消除 置1 已经消除置2
	private int mx;
	private int my;
	public void SetXY(int mx,int my){
		this.mx = mx;
		this.my = my;
	}
	public int GetX(){
		return mx;
	}
	public int GetY(){
		return my;
	}
	public void SetCount(int count){
		this.count = count;
	}
	public int GetCount(){
		return count;
	}
	public ArrayList GetPoints(int mx,int my){
		ArrayList list = new ArrayList ();
		if(GetCount(mx+1, my)<1){
			Vector2 pos = new Vector2(mx+1, my);
			list.Add(pos);
		}
		
		if(GetCount(mx, my+1)<1){
			Vector2 pos = new Vector2(mx, my+1);
			list.Add(pos);
		}
		
		if(GetCount(mx-1, my)<1){
			Vector2 pos = new Vector2(mx-1, my);
			list.Add(pos);
		}
		
		if(GetCount(mx, my-1)<1){
			Vector2 pos = new Vector2(mx, my-1);
			list.Add(pos);
		}
		
		// Besides the four straight neighbours, even rows add the two right diagonals and odd rows
		// the two left ones; for (0,0) the list is (1,0), (0,1), (1,1).
		if(my%2<1){
			if(GetCount(mx+1, my+1)<1){
				Vector2 pos = new Vector2(mx+1, my+1);
				list.Add(pos);
			}
			if(GetCount(mx+1, my-1)<1){
				Vector2 pos = new Vector2(mx+1, my-1);
				list.Add(pos);
			}
		}else{
			if(GetCount(mx-1, my-1)<1){
				Vector2 pos = new Vector2(mx-1, my-1);
				list.Add(pos);
			}
			if(GetCount(mx-1, my+1)<1){
				Vector2 pos = new Vector2(mx-1, my+1);
				list.Add(pos);
			}
		}
		
		return list;
	}

	private int GetCount(int mx,int my){
		//此处判断边界
		if (mx<0 || my<0 || mx>=9 || my>=9) {
			return 10000;
		}else{
			return 0;
		}

	}
}
