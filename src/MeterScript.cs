/*
 * Animates a tachometer-style gauge, a needle angle plus a radial fill, and grades the player's
 * launch and each gear change by the color band the fill is in at that moment. Update moves the
 * needle up while isAccel is set and down otherwise, using one set of limits and bands before
 * launch and another after. StarterLaunched must run first; it switches to the driving mode, and
 * ShiftNow then handles later gears. Both start coroutines that pulse isAccel and that report
 * early, perfect or late shifts to the FF_DragCarController found on the object tagged "Player".
 */
using UnityEngine;
using System.Collections;

public class MeterScript : MonoBehaviour {
	
	public bool isAccel;
	
	public UISprite GasFill;
	public Transform Needle;
	
	void Start(){
		// Needs an object tagged "Player" carrying FF_DragCarController when the scene starts; its
		// values replace the inspector defaults of MeterUpSpeed and MeterStartSpeed.
		Player = GameObject.FindWithTag ("Player").GetComponent<FF_DragCarController> ();
		MeterUpSpeed = Player.MeterUp;
		MeterStartSpeed = Player.MaxSpeed;		
	}
	
	public float MeterSpeed = 0.7f;
	
	private float MeterStartSpeed = 130;
	private float MeterDownSpeed = 70;	
	public float MeterUpSpeed = 70;
	
	public float RPMNeedleRotation;
	
	private float shiftDown = 0.18f;
	private float ShiftUp;
	public float shiftDelay = 0.4f;
	
	public bool launched;
	public int currentGear;
	
	public bool isTriggered;
	
	public UILabel GearLabel;
	
	public bool changingGear;	
	
	public bool padelShift;
	
	private FF_DragCarController Player;

	public Color[] FillColors;
	public GameObject[] ShiftUI;
	
	
	public bool RaceEnded;
	
	private bool gearsEnd;
	
	public GameObject GearButton;
	public GameObject NOS_Button;
	public GameObject Launch_Zone;
	public GameObject End_Zone;
	
	public UISprite Top_Glow;
	public UISprite Center_Glow;
	public UISprite Glow_Line;
	
	public GameObject HandbrakeGlow;
	
	public float NosMultiplier = 0.5f; 
	/// <summary>
	/// Fill per degree of needle rotation: fill = 0.25 + rotation × fill_diff, so a rotation of 100
	/// gives 0.25 + 0.3475 = 0.5975.
	/// </summary>
	public float fill_diff = 0.003475f;

	void Update(){
		
		// gearsEnd makes the gear button hide once, on the first frame gear 5 is reached, rather
		// than on every frame.
		if (currentGear == 5 && gearsEnd == false){
			GearButton.SetActive(false);
			gearsEnd = true;
		}
		
		if (launched == false){
		
			if (isAccel == true && padelShift == true){
				
				// Climbing stops once fill reaches 0.74, about 141 degrees of rotation ((0.74 −
				// 0.25) / 0.003475).
				if (GasFill.fillAmount < 0.74f){
				
					// Close to that cap the Triggered coroutine briefly drops isAccel, which makes
					// the needle twitch at the rev limit; it is started again on every frame spent
					// in this range.
					if(GasFill.fillAmount > 0.705f && GasFill.fillAmount < 0.74f && padelShift == true){
						
						isTriggered = true;
						StartCoroutine("Triggered");
						
					}
					
					RPMNeedleRotation += MeterStartSpeed * Time.deltaTime;
					this.Needle.eulerAngles = new Vector3(this.Needle.eulerAngles.x, this.Needle.eulerAngles.y, -RPMNeedleRotation);
					
					GasFill.fillAmount = 0.25f + (RPMNeedleRotation * fill_diff);
				}
				
			} else {
				// Falls back only to the 0.25 base, which is zero rotation.
				if(GasFill.fillAmount > 0.25f){
					
					isTriggered = false;
					
					RPMNeedleRotation -= MeterDownSpeed * Time.deltaTime;
					this.Needle.eulerAngles = new Vector3(this.Needle.eulerAngles.x, this.Needle.eulerAngles.y, -RPMNeedleRotation);
					
					GasFill.fillAmount = 0.25f + (RPMNeedleRotation * fill_diff);
					
				}
			}	
			
			// The pre-launch bands are 0.513–0.535 for color 0, 0.535–0.574 for color 1 and above
			// 0.574 for color 2. The color set here is what CalculateStartShift later compares
			// against.
			if (GasFill.fillAmount > 0.513f && GasFill.fillAmount < 0.535f){
					Top_Glow.gameObject.SetActive(true);
					GasFill.color = FillColors[0];
					Top_Glow.color = FillColors[0];
			} 
			else if (GasFill.fillAmount > 0.535f && GasFill.fillAmount < 0.574f){
				GasFill.color = FillColors[1];
				Top_Glow.color = FillColors[1];
			} 
			else if (GasFill.fillAmount > 0.574f){
				GasFill.color = FillColors[2];
				Top_Glow.color = FillColors[2];
			} else {
				Top_Glow.gameObject.SetActive(false);
				GasFill.color = Color.white;
			}	
			
		} else if (launched == true) {
			
			if (isAccel == true && changingGear == false && RaceEnded == false){
				
				// After launch the cap rises to 0.78, about 152 degrees, and the rate comes from
				// MeterSpeed, which ShiftGears and NOS_Effect change.
				if (GasFill.fillAmount < 0.78f){
					
					if(GasFill.fillAmount > 0.738f && GasFill.fillAmount < 0.78f && RaceEnded == false){
						
						isTriggered = true;
						StartCoroutine("Triggered");
						
					}
					
					RPMNeedleRotation += MeterSpeed * Time.deltaTime;
					this.Needle.eulerAngles = new Vector3(this.Needle.eulerAngles.x, this.Needle.eulerAngles.y, -RPMNeedleRotation);
					
					GasFill.fillAmount = 0.25f + (RPMNeedleRotation * fill_diff);
				}
				
			} else {
				
				if(GasFill.fillAmount > 0.25f){
					RPMNeedleRotation -= MeterSpeed * Time.deltaTime;
					this.Needle.eulerAngles = new Vector3(this.Needle.eulerAngles.x, this.Needle.eulerAngles.y, -RPMNeedleRotation);
					
					GasFill.fillAmount = 0.25f + (RPMNeedleRotation * fill_diff);
				}
			}
			
			if (GasFill.fillAmount > 0.662f && GasFill.fillAmount < 0.704f){
					Top_Glow.gameObject.SetActive(true);
					Top_Glow.color = FillColors[0];
					GasFill.color = FillColors[0];
			} 
			else if (GasFill.fillAmount > 0.704f && GasFill.fillAmount < 0.738f){
				GasFill.color = FillColors[1];
				Top_Glow.color = FillColors[1];
			} 
			else if (GasFill.fillAmount > 0.738f){
				GasFill.color = FillColors[2];
				Top_Glow.color = FillColors[2];
			} else {
				Top_Glow.gameObject.SetActive(false);
			}	
			
		}
	}
	
	public void StarterLaunched(){
		
		padelShift = false;
		
		currentGear = 1;
		Launch_Zone.SetActive(false);
		End_Zone.SetActive(true);
		StopCoroutine("Triggered");		
		isTriggered = false;
		isAccel = false;
		launched = true;
		StartCoroutine(CalculateStartShift());
		GearLabel.text = currentGear.ToString();
		StartCoroutine(ShiftGears());
		GasFill.color = FillColors[0];
	}
	
	public void ShiftNow(int gear){
		isAccel = false;
		// Grading starts before currentGear changes, so it reflects the fill at the moment of the
		// shift.
		StartCoroutine(CalculateShift());
		currentGear = gear;
		// With the default shiftDelay of 0.4 this gives 0.11; ShiftGears copies it back into
		// shiftDelay when it ends.
		ShiftUp = shiftDelay - 0.29f;
		GearLabel.text = currentGear.ToString();
		StartCoroutine(ShiftGears());
	}
	
	IEnumerator ShiftGears(){
		// changingGear blocks acceleration in Update until the pulse sequence below finishes.
		changingGear = true;	
		if (currentGear == 1){
			// After launch, a low fill (under 0.65) gets a shorter 0.1-second pause before
			// acceleration resumes; otherwise the pause is 0.25 seconds.
			if (GasFill.fillAmount < 0.65f){
				shiftDelay = 0.1f;	
			} else {
				shiftDelay = 0.25f;	
			}
			MeterSpeed = 180f;
			HandbrakeGlow.SetActive(true);			
			// The on/off/on toggling of isAccel with the handbrake glow gives a visible stutter
			// before acceleration resumes for good.
			yield return new WaitForSeconds(shiftDelay);
			isAccel = true;
			HandbrakeGlow.SetActive(false);			
			yield return new WaitForSeconds(0.1f);
			isAccel = false;
			HandbrakeGlow.SetActive(true);			
			yield return new WaitForSeconds(0.1f);
			HandbrakeGlow.SetActive(false);			
			isAccel = true;
			MeterSpeed = 45f;
			changingGear = false;
		} else {
			MeterSpeed = 150;
			// Later gears pause for a random 0.22–0.32 seconds, then climb at MeterUpSpeed taken
			// from the player controller.
			shiftDelay = Random.Range (0.22f, 0.32f);
			HandbrakeGlow.SetActive(true);			
			yield return new WaitForSeconds(shiftDelay);
			isAccel = true;
			HandbrakeGlow.SetActive(false);			
			yield return new WaitForSeconds(0.05f);
			isAccel = false;
			HandbrakeGlow.SetActive(true);			
			yield return new WaitForSeconds(0.05f);
			HandbrakeGlow.SetActive(false);			
			isAccel = true;
			shiftDelay = ShiftUp;
			MeterSpeed = MeterUpSpeed;
			changingGear = false;
		}	
	}
	
	IEnumerator Triggered(){
		// The condition is read only when the coroutine starts; RaceEnd can stop instances that
		// are still waiting.
		if (isTriggered == true && RaceEnded == false){
			yield return new WaitForSeconds (0.02f);
			HandbrakeGlow.SetActive(true);			
			isAccel = false;
			yield return new WaitForSeconds (0.02f);
			HandbrakeGlow.SetActive(false);			
			isAccel = true;
		}
	}
	
	IEnumerator CalculateShift(){
		
		for (int i = 0; i < ShiftUI.Length; i++){
			ShiftUI[i].SetActive(false);
		}
		
		// Exact color equality decides the grade; a color matching none of the three entries, such
		// as white, shows no feedback and makes no player call.
		if(GasFill.color == FillColors[0]){
			Center_Glow.color = GasFill.color;
			Center_Glow.gameObject.SetActive(true);
			Glow_Line.color = GasFill.color;
			Glow_Line.gameObject.SetActive(true);
			ShiftUI[0].SetActive(true);
			
			Player.EarlyShift();
			
			yield return new WaitForSeconds (1);
			ShiftUI[0].SetActive(false);
		} 
		else if(GasFill.color == FillColors[1]){
			Center_Glow.color = GasFill.color;
			Center_Glow.gameObject.SetActive(true);
			Glow_Line.color = GasFill.color;
			Glow_Line.gameObject.SetActive(true);
			ShiftUI[1].SetActive(true);
			Player.PerfectShift();
			MissionManager.perfectShifts ++;
			yield return new WaitForSeconds (1);
			ShiftUI[1].SetActive(false);
		}
		else if (GasFill.color == FillColors[2]){
			Center_Glow.color = GasFill.color;
			Center_Glow.gameObject.SetActive(true);
			Glow_Line.color = GasFill.color;
			Glow_Line.gameObject.SetActive(true);
			ShiftUI[2].SetActive(true);
			Player.LateShift();
			yield return new WaitForSeconds (1);
			ShiftUI[2].SetActive(false);
		}
	}
	
	IEnumerator CalculateStartShift(){
		
		for (int i = 0; i < ShiftUI.Length; i++){
			ShiftUI[i].SetActive(false);
		}
		
		if(GasFill.color == FillColors[0]){
			Center_Glow.color = GasFill.color;
			Center_Glow.gameObject.SetActive(true);
			Glow_Line.color = GasFill.color;
			Glow_Line.gameObject.SetActive(true);
			Player.EarlyShift();
			ShiftUI[0].SetActive(true);
			yield return new WaitForSeconds (1.5f);
			ShiftUI[0].SetActive(false);
		} 
		else if(GasFill.color == FillColors[1]){
			Center_Glow.color = GasFill.color;
			Center_Glow.gameObject.SetActive(true);
			Glow_Line.color = GasFill.color;
			Glow_Line.gameObject.SetActive(true);
			Player.PerfectShift();
			MissionManager.isPerfectStart = true;
			ShiftUI[1].SetActive(true);
			yield return new WaitForSeconds (1.5f);
			ShiftUI[1].SetActive(false);
		}
		else if (GasFill.color == FillColors[2]){
			Center_Glow.color = GasFill.color;
			Center_Glow.gameObject.SetActive(true);
			Glow_Line.color = GasFill.color;
			Glow_Line.gameObject.SetActive(true);
			Player.LateShift();
			ShiftUI[2].SetActive(true);
			yield return new WaitForSeconds (1.5f);
			ShiftUI[2].SetActive(false);
		}
	}
	
	public void NOS_Effect(){
		// With the default multiplier of 0.5 this halves the climb rate; the effect lasts only
		// until ShiftGears next assigns MeterSpeed.
		MeterSpeed = MeterSpeed * NosMultiplier;
	}
	
	public void RaceEnd(){
		// Stopping by name works because Triggered is always started by its string name.
		StopCoroutine("Triggered");
	}
	
}
