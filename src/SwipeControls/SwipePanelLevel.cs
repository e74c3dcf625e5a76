/*
 * Drags this object horizontally after the pointer once SetActiveSwipe(true) records where the
 * pointer and object started, easing toward the target and keeping x between leftBorderX and half
 * the screen width.
 */
using UnityEngine;

namespace SwipeControls
{
	public class SwipePanelLevel:MonoBehaviour {
		public bool isOn;
		public float leftBorderX;
		public float speed = 1;
		private Transform tr;
		private RectTransform rtr;
		private Vector3 target;
		private Vector3 targetStart;
		private Vector3 posStart;
		private Vector3 posDelta;
		private float px;
		
		void Awake(){
			tr = GetComponent<Transform>();
			rtr = GetComponent<RectTransform>();
		}
		
		public void SetActiveSwipe(bool b){
			isOn = b;
			if(isOn){
				targetStart = Input.mousePosition;
				posStart = tr.position;
				px = tr.position.x;
			}
		}
		void Update () {
			if(isOn){
				target = posStart + new Vector3((Input.mousePosition-targetStart).x,0,0);
				// With speed 1 and a 0.02 second frame, x moves 2 percent of the remaining gap
				// each frame.
				px = Mathf.Lerp(px,target.x,Time.deltaTime*speed);
				tr.position = new Vector3(px,tr.position.y,tr.position.z);
				
				if(leftBorderX > tr.position.x){
					tr.position = new Vector3(leftBorderX,tr.position.y,tr.position.z);
					px = leftBorderX;
				}else{
					// Screen.width/2 is integer division, so a width of 1081 gives 540.
					if(tr.position.x > Screen.width/2){
						tr.position = new Vector3(Screen.width/2,tr.position.y,tr.position.z);
						px = Screen.width/2;
					}
				}
			}
		}
	}
}
