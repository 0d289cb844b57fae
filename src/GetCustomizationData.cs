/*
 * Picks a random vinyl at Awake and writes it, with a body colour, into the material's shader
 * properties. Cop cars use CopColor with vinyl 0 and black with any other vinyl. Other cars take a
 * random body colour from CarsColours, with a black decal tint for vinyl 0 and white otherwise.
 */
using UnityEngine;

public class GetCustomizationData : MonoBehaviour {
	public Color[] CarsColours;
	public Texture[] Vinyls;
	public Material myMaterial;
	private int ColorId;
	private int VinylId;
	public bool isCop;
	public Color CopColor;

	// Use this for initialization
	void Awake () {
		if(isCop)
		{
				// Integer Random.Range excludes the upper bound, so the index runs from 0 to
				// Length-1; with an empty array it is 0 and the indexing below throws.
				VinylId = Random.Range(0,Vinyls.Length);
				if(VinylId == 0)
				{
					myMaterial.SetColor("_Color" , CopColor);
					myMaterial.SetFloat("_decalPower" , 1);
					myMaterial.SetTexture("_DecalMask" , Vinyls[VinylId]);
					myMaterial.SetTexture("_DecalTex" , Vinyls[VinylId]);
				}else
				{
					myMaterial.SetColor("_Color" , Color.black);
					myMaterial.SetFloat("_decalPower" , 1);
					myMaterial.SetTexture("_DecalMask" , Vinyls[VinylId]);
					myMaterial.SetTexture("_DecalTex" , Vinyls[VinylId]);
				}
		}else
		{
		VinylId = Random.Range(0,Vinyls.Length);
		ColorId = Random.Range(0,CarsColours.Length);
		myMaterial.SetColor("_Color" , CarsColours[ColorId]);
		if(VinylId == 0)
			{
				// Only this branch sets _DecalColor, so a cop car's material keeps whatever decal
				// colour it already had.
				myMaterial.SetColor("_DecalColor" , Color.black);
				myMaterial.SetFloat("_decalPower" , 1);
				myMaterial.SetTexture("_DecalMask" , Vinyls[VinylId]);
				myMaterial.SetTexture("_DecalTex" , Vinyls[VinylId]);
			}else
			{
				myMaterial.SetColor("_DecalColor" , Color.white);
				myMaterial.SetFloat("_decalPower" , 1);
				myMaterial.SetTexture("_DecalMask" , Vinyls[VinylId]);
				myMaterial.SetTexture("_DecalTex" , Vinyls[VinylId]);
			}
		}


	}
}
