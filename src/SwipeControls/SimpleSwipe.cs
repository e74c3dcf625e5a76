/*
 * Each frame reads the pointer position while button 0 is held, turns the change since the last
 * frame into DeltaX and DeltaY, and zeroes them when switched off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SwipeControls
{
	/// <summary>
	/// Tracks mouse or touch drag and exposes DeltaX/DeltaY as per-frame movement multiplied by
	/// frame time. A release ends the drag.
	/// </summary>
	public class SimpleSwipe : MonoBehaviour
	{
		public float DeltaX;
		public float DeltaY;
		public bool isUnscaledDeltaTime;
		public bool isOn = true;
	
		private float mouseCurrX;
		private float mousePrevX;
		private float mouseCurrY;
		private float mousePrevY;
		private bool isTracking;
		/// <summary>
		/// Seconds of tracking left: a press sets it to 1000, and tracking stops once it runs below
		/// zero.
		/// </summary>
		private float trackingTimeLeft;
	
		public void SetIsOn(bool b){
			isOn = b;
			if(!isOn){
				mouseCurrX = 0;
				mousePrevX = 0;
				mouseCurrY = 0;
				mousePrevY = 0;
				DeltaY = 0;
				DeltaX = 0;
			}
		}
		
		void Update(){
			if(isOn){
				if(Input.GetMouseButtonDown(0)){
					trackingTimeLeft = 1000;
					isTracking = true;
					DeltaY = 0;
					mouseCurrX = (Input.mousePosition).x;
					// Previous equals current here, so the first tracked frame yields a delta of
					// zero rather than a jump from an old position.
					mousePrevX = mouseCurrX;
					mouseCurrY = (Input.mousePosition).y;
					mousePrevY = mouseCurrY;
				}
				if(Input.GetMouseButtonUp(0)){
					isTracking = false;
					DeltaY = 0;
					DeltaX = 0;
				}
				if(trackingTimeLeft<0){
					trackingTimeLeft = 0;
					isTracking = false;
				}else{
					if(isUnscaledDeltaTime){
						trackingTimeLeft -= Time.unscaledDeltaTime;
					}else{
						trackingTimeLeft -= Time.deltaTime;
					}
					if(isTracking){
						mousePrevX = mouseCurrX;
						mouseCurrX=(Input.mousePosition).x;
						DeltaX = mouseCurrX-mousePrevX;
						mousePrevY = mouseCurrY;
						mouseCurrY=(Input.mousePosition).y;
						DeltaY = mouseCurrY-mousePrevY;
					}
				}
				// Scaling happens every frame, so a 50 pixel move in a 0.02 second frame gives
				// DeltaX of 1.
				if(isUnscaledDeltaTime){
					DeltaX *= Time.unscaledDeltaTime;
					DeltaY *= Time.unscaledDeltaTime;
				}else{
					DeltaX *= Time.deltaTime;
					DeltaY *= Time.deltaTime;
				}
			}else{
				DeltaX = 0;
				DeltaY = 0;
			}
		}
	}
}
