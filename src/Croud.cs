/*
 * Animates a stadium crowd and its lights. Start runs two endless coroutines. SlowUpdate shifts
 * random tribune rows every 0.1 s according to behave, and LightUpdate switches on a random
 * inactive light at a random x. Goal and Missed set the mode and return it to WAIT after 2
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Croud : MonoBehaviour {

	public enum BehaveType{
		WAIT,GOAL,MISS
	}

	public CroudTribune[] tribunes;
	public GameObject[] lights;

	float delay = 0.1f;
	BehaveType behave;

	void Start () {
		TurnOffLights();
		StartCoroutine ("SlowUpdate");
		StartCoroutine ("LightUpdate");
	}
	
	void Update () {
	}

	public void Missed(){
		behave = BehaveType.MISS;
		Invoke ("Waiting", 2);
	}

	public void Goal(){
		behave = BehaveType.GOAL;
		Invoke ("Waiting", 2);
	}

	public void Waiting(){
		behave = BehaveType.WAIT;
	}

	IEnumerator LightUpdate(){
		while(true){
			yield return new WaitForSeconds (Random.value);
			var light = lights[Random.Range(0, lights.Length)];

			if (!light.activeSelf)
			{
				light.transform.position = new Vector3(Random.Range(-16f, 16f), light.transform.position.y, light.transform.position.z);
				light.SetActive(true);
			}
		}
	}

	IEnumerator SlowUpdate(){
		while(true){
			yield return new WaitForSeconds (delay);

			switch(behave){
				case BehaveType.WAIT:

					for (int i = 0; i < 10; i++) {
						var tribune = tribunes[Random.Range(0, tribunes.Length)];
						var row = tribune.rows[Random.Range(0, tribune.rows.Length)];
						// Ten random rows per tick, which may repeat, move their texture by ±0.003
						// for an idle sway.
						row.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.003f * (Random.value < 0.5f ? 1 : -1)));
					}

					break;

				case BehaveType.GOAL:

					// A goal moves 100 rows by ±0.01; MISS has no case, so the crowd stays still
					// after a miss.
					for (int i = 0; i < 100; i++) {
						var tribune = tribunes[Random.Range(0, tribunes.Length)];
						var row = tribune.rows[Random.Range(0, tribune.rows.Length)];
						row.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.01f * (Random.value < 0.5f ? 1 : -1)));
					}
					
					break;
			}
		}
	}

	void TurnOffLights()
	{
		foreach(var light in lights)
		{
			light.SetActive(false);
		}
	}
}

[System.Serializable]
public class CroudTribune
{
	public Renderer[] rows;
}
