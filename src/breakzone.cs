/*
 * Trigger zone for Car objects: a zone tagged tank sets inPlayerZone while a car is inside; any
 * other zone sets inBrakeZone.
 */
using UnityEngine;

public class breakzone:MonoBehaviour {

void OnTriggerEnter(Collider coll){
if(coll.GetComponent<Car>()){
	if(gameObject.tag=="tank"){
	coll.GetComponent<Car>().inPlayerZone=true;	
	}else{
		coll.GetComponent<Car>().inBrakeZone=true;
	}
}
}
void OnTriggerExit(Collider coll){
if(coll.GetComponent<Car>()){
	if(gameObject.tag=="tank"){
	coll.GetComponent<Car>().inPlayerZone=false;	
	}else{
		coll.GetComponent<Car>().inBrakeZone=false;
	}
}
}

}
