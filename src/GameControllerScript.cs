using UnityEngine;
using UnityEngine.UI;

public class GameControllerScript : MonoBehaviour {

	public GameObject thePlayer;
	public GameObject theCamera;
	public Text companionMessage;
	public Image companionMessageBackground;
	public Slider lifeSlider;
	public int playerlife = 15;
	public int killcount;
	private float invincibleTime;


	void Start () {
		lifeSlider.maxValue = playerlife;
		lifeSlider.value = playerlife;



	}

	public GameObject GetThePlayer(){
		return thePlayer;
	}

	public GameObject GetTheCamera(){
		return theCamera;
	}

	/// <summary>
	/// Damage is ignored for 0.1 seconds after each hit, so overlapping hits in one moment count
	/// once, and after the game is over; a crash drops life to 0 regardless of damage.
	/// </summary>
	public void ThePlayerDamage(bool crash, int damage){	//überprüft ob der Spieler gecrasht ist oder Schade erhalten hat. / Player hitted or crashed?
		if (Time.time < invincibleTime || playerlife <= 0) {
			return;
		}
		playerlife = playerlife - damage;
		if (crash) {
			playerlife = 0;
		}
		invincibleTime = Time.time + 0.1f;
		lifeSlider.value = playerlife;
		// The final kill count is stored as "newScore", which the main menu compares against the
		// highscore after the 4 second delay.
		if (playerlife <= 0) {	//Wenn Spieler SpielEnde
			thePlayer.GetComponent<PlayerMovement> ().StopMe();
			thePlayer.GetComponent<Animator>().SetTrigger("explode");
			ShoutMessage ("You killed: " + killcount, 3f);
			// Removing the fill keeps the bar empty at zero life.
			Destroy (lifeSlider.GetComponentInChildren<SliderFill>().gameObject);
			PlayerPrefs.SetInt("newScore", killcount);
			Invoke("BackToMenu", 4f);
		}
	}

	/// <summary>
	/// Each call schedules its own clear, so an earlier shorter message can blank a later one
	/// early.
	/// </summary>
	public void ShoutMessage(string message, float duration){	//Begleiter spricht Spieler an / Companion talks to player
		companionMessageBackground.color = new Color (1, 0, 0.0f, 0.7f);
		companionMessage.text = message;
		Invoke("ClearMessage", duration);
	}

	public void AddKill(int valueOfKill){
		killcount = valueOfKill + killcount;
	}

	void ClearMessage(){
		companionMessageBackground.color = new Color (0, 0, 0.0f, 0.0f);
		companionMessage.text = string.Empty;
	}

	void BackToMenu(){
		Destroy (thePlayer);
		Application.LoadLevel ("MainMenu");
	}
}
