/*
 * Drives a tool that slides back and forth between two points while drilling and spins while
 * cutting, and handles its contact with objects named "Rock". While the tool stays on a rock,
 * particle effects run and a UI image fills up. When the image is full, the rock is hidden and
 * replaced with a split dummy stone, and the shared reach count goes up by one. The reach count
 * picks which destination object is shown, and reaching maxReachCount ends the level. The static
 * counters and flags are shared by every instance and are reset in Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Pingpong : MonoBehaviour {
	
	public Transform a;
	public Transform b;

	[Range(0.0f, 10.0f)]
	public float speed = 1f;

	public GameObject[] destinations;
	/// <summary>
	/// Counts the rocks finished so far. It is static, so it is shared by all instances and read as
	/// an index into destinations.
	/// </summary>
	public static int reachCount;
	public int maxReachCount;
	private GameObject MainCamera;

	/// <summary>
	/// Set once the finish sequence has started, so that Update starts FinishDelay only one time.
	/// </summary>
	public static bool isReached;
	/// <summary>
	/// Stays true from the moment the fill completes until DrillDelay finishes, which blocks the
	/// image from refilling during that half-second wait.
	/// </summary>
	public static bool pickedUp;
	public Image pickUpImg;

	public GameObject Particles;
	public GameObject InsideStoneP;
	public GameObject FireParticles;

	public GameObject DummyStone;
	
	void Start () 
	{
		reachCount = 0;
		isReached = false;
		pickedUp = false;
		
		MainCamera = GameObject.Find ("MainCamera");
		
		// The particle objects are made active here but their emission is switched off. Later code
		// then only has to toggle enableEmission on the root system and on its direct children.
		Particles.gameObject.SetActive (true);
		Particles.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
		
		if (Particles.transform.childCount>0) 
		{
			foreach (Transform transform in Particles.transform) 
			{
				transform.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
			}
		}
		
		InsideStoneP.gameObject.SetActive (true);
		InsideStoneP.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
		
		if (InsideStoneP.transform.childCount>0) {
			foreach (Transform transform in InsideStoneP.transform) {
				transform.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
			}
		}
	}

	void Update () 
	{
		if (EVP.VehicleStandardInput.Drilling) {
			// Mathf.PingPong moves from 0 up to 1 and back down, for example with speed 2 at
			// Time.time 0.7 it gives PingPong(1.4, 1) = 0.6, which places the tool 60% of the way
			// from a to b.
			float movementFactor = Mathf.PingPong (Time.time * speed, 1.0f);
			transform.position = Vector3.Lerp (a.position, b.position, movementFactor);
		}

		if(EVP.VehicleStandardInput.Cutter)
		{
			// Turns by speed*5 degrees around z each frame, so the spin rate depends on the frame
			// rate.
			transform.Rotate (0,0,speed*5);
		}
		
		if (reachCount == maxReachCount && !isReached) 
		{
			isReached = true;
			StartCoroutine (FinishDelay(5));
		}
		
		// Only the destination whose index equals reachCount stays active, for example with
		// reachCount 1 only destinations[1] is shown. Once reachCount reaches destinations.Length,
		// none are active.
		for (int i = 0; i < destinations.Length; i++) 
		{
			if(reachCount == i)
			{
				destinations[i].SetActive (true);
			}
			else
			{
				destinations[i].SetActive (false);
			}
		}
	}
	
	void OnTriggerStay(Collider colInfo)
	{
		if (EVP.VehicleStandardInput.Drilling || EVP.VehicleStandardInput.Cutter) 
		{
			if (colInfo.gameObject.name == "Rock") 
			{
				pickUpImg.gameObject.SetActive (true);
				
				if (!pickedUp) {
					Particles.gameObject.GetComponent<ParticleSystem> ().enableEmission = true;
					
					if (FireParticles) {
						FireParticles.gameObject.GetComponent<ParticleSystem> ().enableEmission = true;
						MainCamera.GetComponent<CameraFilterPack_FX_EarthQuake> ().enabled = true;
					}

					if (Particles.transform.childCount > 0) {
						foreach (Transform transform in Particles.transform) {
							transform.gameObject.GetComponent<ParticleSystem> ().enableEmission = true;
						}
					}
					
					InsideStoneP.gameObject.GetComponent<ParticleSystem> ().enableEmission = true;
					
					if (InsideStoneP.transform.childCount > 0) {
						foreach (Transform transform in InsideStoneP.transform) {
							transform.gameObject.GetComponent<ParticleSystem> ().enableEmission = true;
						}
					}
					
					// The image fills by 0.05 per second of contact, so a full fill takes about 20
					// seconds. Because fillAmount is clamped to 0..1, the sum ends at exactly 1
					// and the equality check below can succeed.
					pickUpImg.fillAmount += Time.deltaTime * 0.05f;
					colInfo.GetComponent<TweenScale> ().enabled = true;
					
					if (pickUpImg.fillAmount == 1) 
					{
						pickedUp = true;
						
						Particles.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
						
						if (Particles.transform.childCount > 0) {
							foreach (Transform transform in Particles.transform) {
								transform.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
							}
						}
						
						InsideStoneP.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
						
						if (InsideStoneP.transform.childCount > 0) {
							foreach (Transform transform in InsideStoneP.transform) {
								transform.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
							}
						}
						// The rock is hidden only after the 0.5 second delay, while the fill image
						// is reset to 0 right away.
						StartCoroutine (DrillDelay (0.5f,colInfo.gameObject));

						colInfo.GetComponent<TweenScale>().enabled = false;
						pickUpImg.fillAmount = 0;
					}
				}
			} 
			else 
			{
				// While drilling or cutting, touching anything other than a rock hides the image
				// and stops emission, but the fill progress is kept.
				pickUpImg.gameObject.SetActive (false);
				Particles.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
				
				if (Particles.transform.childCount > 0) {
					foreach (Transform transform in Particles.transform) {
						transform.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
					}
				}
				
				InsideStoneP.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
				
				if (InsideStoneP.transform.childCount > 0) {
					foreach (Transform transform in InsideStoneP.transform) {
						transform.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
					}
				}
			}
		}
	}
	
	void OnTriggerExit(Collider colInfo)
	{
		// Leaving the rock stops the effects and the earthquake filter but keeps fillAmount, so
		// drilling the same rock again resumes from where it stopped.
		if (colInfo.gameObject.name == "Rock") 
		{
			colInfo.GetComponent<TweenScale>().enabled = false;
			
			Particles.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
			
			if (FireParticles) {
				FireParticles.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
				MainCamera.GetComponent<CameraFilterPack_FX_EarthQuake> ().enabled = false;
			}

			if (Particles.transform.childCount > 0) {
				foreach (Transform transform in Particles.transform) {
					transform.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
				}
			}
			
			InsideStoneP.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
			
			if (InsideStoneP.transform.childCount > 0) {
				foreach (Transform transform in InsideStoneP.transform) {
					transform.gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
				}
			}
			
			pickUpImg.gameObject.SetActive (false);
		}
	}

	IEnumerator DrillDelay(float time,GameObject rock)
	{
		yield return new WaitForSeconds(time);
		rock.SetActive (false);
		DummyStone.SetActive (true);
		DummyStone.GetComponent<MeshRenderer> ().enabled = false;
		DummyStone.GetComponent<ExplodeMesh> ().DivideMesh ();
		pickUpImg.gameObject.SetActive (false);
		// Advancing the count here makes Update show the next destination and, at maxReachCount,
		// start the finish sequence. Clearing both input flags stops the tool until input sets
		// them again.
		reachCount ++;
		pickedUp = false;
		
		EVP.VehicleStandardInput.Drilling = false;
		EVP.VehicleStandardInput.Cutter = false;
	}

	IEnumerator FinishDelay(float time)
	{
		// The UI is cleared right away, and isLevelFinish is set only after the wait.
		MainCamera.GetComponent<GameSetup> ().ClearUI();
		yield return new WaitForSeconds(time);
		GameSetup.isLevelFinish = true;
	}
}
