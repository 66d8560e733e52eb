/*
 * Exit button: restores the player's AudioSource and lets them off the boat last assigned by Boat.
 */
using UnityEngine;

public class BoatBtn:MonoBehaviour{
public GameObject boat;

public void SkipBoat(){
if(boat!=null){
GameController.Instance.pltr.GetComponent<AudioSource>().enabled=true;
boat.GetComponent<Boat>().SetInBoatFalse();
}
}
}
