/*
 * Lets the player ride a boat. Touching its trigger attaches the FPSController, turns off its
 * gravity, shows the BOATBTN exit button and hands that button this boat. FixedUpdate turns the
 * input axes into force and torque, and Update pins the player 0.3 above the boat. SetInBoatFalse
 * detaches the player and starts a 5 s wait before re-boarding.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;

public class Boat:MonoBehaviour{
	Rigidbody rb;
 
	public float timer=0;
	public float speed;
	public float speedRot;
	public Transform pltr;
	public bool inBoat=false;
    public GameObject btn;
    void Awake(){
btn=GameObject.Find("BOATBTN");
pltr=GameObject.Find("FPSController").transform;
		rb=GetComponent<Rigidbody>();
    }
public void SetInBoatFalse(){
timer=5;
inBoat=false;
pltr.GetComponent<Rigidbody>().useGravity=true;
pltr.GetComponent<FirstPersonController>().m_UseHeadBob = true;
btn.transform.localScale=Vector3.zero;
}
void OnTriggerEnter(Collider col){
if(col.CompareTag("Player")){
// Update clamps the timer to exactly 0, so this exact test passes once the 5 s wait is over.
if(timer==0){
	inBoat=true;
	pltr.GetComponent<AudioSource>().enabled=false;
	pltr.GetComponent<Rigidbody>().useGravity=false;
	pltr.GetComponent<FirstPersonController>().m_UseHeadBob = false;
	btn.transform.localScale=Vector3.one;
pltr.rotation=Quaternion.Euler(new Vector3(pltr.rotation.eulerAngles.x,
transform.rotation.eulerAngles.y,pltr.rotation.eulerAngles.z));
    btn.GetComponent<BoatBtn>().boat=gameObject;}
	}
}
void FixedUpdate(){
if(inBoat){
// Axes within 0.3 of zero are ignored. While steering, the player's yaw is matched to the boat's.
if(Mathf.Abs(CrossPlatformInputManager.GetAxis("Vertical"))>0.3f){
pltr.rotation=Quaternion.Euler(new Vector3(pltr.rotation.eulerAngles.x,
transform.rotation.eulerAngles.y,pltr.rotation.eulerAngles.z));
rb.AddForce(transform.forward*speed*CrossPlatformInputManager.GetAxis("Vertical"));}
if(Mathf.Abs(CrossPlatformInputManager.GetAxis("Horizontal"))>0.3f){
pltr.rotation=Quaternion.Euler(new Vector3(pltr.rotation.eulerAngles.x,
transform.rotation.eulerAngles.y,pltr.rotation.eulerAngles.z));
rb.AddTorque(transform.up*speedRot*CrossPlatformInputManager.GetAxis("Horizontal"));}
	}
}
void Update(){
if(timer>0){
timer-=Time.deltaTime;
}
else{
timer=0;
}
if(inBoat){
// Set every frame, since the player's gravity is off while aboard.
pltr.position=transform.position+new Vector3(0,0.3f,0);}
}
}
