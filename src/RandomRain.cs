/*
 * Flips the sibling Rain's on flag, waiting 20 to 60 s after turning it on and 60 to 240 s after
 * turning it off.
 */
using UnityEngine;

public class RandomRain:MonoBehaviour{
Rain rain;
public float timer=60;
float t;
void Awake(){
rain=GetComponent<Rain>();
}
void Update(){
t+=Time.deltaTime;
if(t>timer){
t=0;
rain.on=!rain.on;
if(rain.on){
timer=Random.Range(20f,60f);
}else{
timer=Random.Range(60f,240f);
}

}
}
}
