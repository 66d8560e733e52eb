/*
 * Moves forward at speed, and on first passing 50 units from spawnpoint turns 160 to 179 degrees;
 * far blocks another turn until it is back within 50.
 */
using UnityEngine;

public class botfish:MonoBehaviour{
public Transform spawnpoint;
public float DistancefromSpawn;
public float speed;
Vector3 direction;
bool far;
void Start() {
direction = Vector3.forward;
}
 void Update() {
DistancefromSpawn=(transform.position-spawnpoint.position).magnitude;
transform.Translate(direction * speed * Time.deltaTime);
if(DistancefromSpawn<50){
far=false;
}else{
if(!far){
	transform.Rotate(Vector3.up,Random.Range(160,180));
	far=true;
}
}
     
    }
}
