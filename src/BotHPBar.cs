/*
 * Billboard health bar for a bot. Start fills in any missing bot, camera and renderer. While
 * visible, the red bar's x scale is the health fraction and the white bar's is the rest, so 7 of
 * 10 health gives 0.7 and 0.3. The bar copies the camera's rotation to face it.
 */
using UnityEngine;

public class BotHPBar : MonoBehaviour{
    public AnimalBotController bot;
    public Transform camTrf;
	public Renderer rend;
	public Transform redBar, whiteBar;
    public float percentage;
    void Start(){
        if(bot == null) {
            bot = GetComponentInParent<AnimalBotController>();
        }
        if (camTrf == null)
        {
            camTrf = Camera.main.transform;
        }
        if(rend == null) {
            rend = GetComponentInChildren<Renderer>();
        }
    }
    void Update() {
		if(rend.isVisible) {
			percentage = (float)bot.healthCurrent/bot.healthMax;
			redBar.localScale = new Vector3(percentage, redBar.localScale.y, redBar.localScale.z);
			whiteBar.localScale = new Vector3(1-percentage, redBar.localScale.y, redBar.localScale.z);
			transform.rotation = camTrf.rotation; 
		}
	}
}
