/*
 * Alternates rain on and off. While on, the rain follows the camera at height 195 at full volume,
 * and is hidden whenever UnderwaterCamera reports isUnder. After 30 to 179 s it turns off; while
 * off it is muted, and after 30 to 59 s it turns back on.
 */
using UnityEngine;

public class Rain:MonoBehaviour{
public Transform trCamera;
public ParticleSystem prain;
public ParticleSystem prain2;
public AudioSource aus;
public UnderwaterCamera underwater;
float t;
public bool on=true;
public float timer=0.25f;
void Awake(){

underwater=FindObjectOfType<UnderwaterCamera>();
timer=Random.Range(30,180);
}
void Update(){
t+=Time.deltaTime;
if(on){
if(underwater.isUnder){
prain.Stop();
prain2.Stop();
prain.enableEmission=false;
prain2.enableEmission=false;
prain.gameObject.SetActive(false);
}else{
prain.gameObject.SetActive(true);
prain.Play();
prain2.Play();
prain.enableEmission=true;
prain2.enableEmission=true;
}
prain.transform.position=new Vector3(trCamera.position.x,195f,trCamera.position.z);
aus.volume=1f;

// Integer Random.Range excludes its top value, so the next dry spell lasts 30 to 179 s.
if(t>=timer){
t=0;
timer=Random.Range(30,180);
prain.enableEmission=false;
prain2.enableEmission=false;
on=false;

}
}
else{
prain.enableEmission=false;
prain2.enableEmission=false;
if(t>=timer){
t=0;
timer=Random.Range(30,60);
on=true;
prain.enableEmission=true;
prain2.enableEmission=true;
}
aus.volume=0;
}

}
}
