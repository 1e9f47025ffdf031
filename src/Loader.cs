/*
 * Scene bootstrap that instantiates each persistent manager prefab only when its static instance
 * is unset. A scene that reloads with this Loader therefore does not spawn duplicate managers.
 */
using UnityEngine;

public class Loader : MonoBehaviour {

	public GameObject gameManager;
	public GameObject fadeManager;
	public GameObject soundManager;
	public GameObject eventManager;
    public GameObject adManager;

    void Awake()
	{
		if (GameManager.instance == null){
			Instantiate(this.gameManager);
		}

		if (FadeManager.instance == null){
			Instantiate(this.fadeManager);
		}

		if (SoundManager.instance == null){
			Instantiate(this.soundManager);
		}

		if (AdManager.instance == null){
			Instantiate(this.adManager);
		}

		if (EventManager.instance == null){
			Instantiate(this.eventManager);
		}
	}
}
