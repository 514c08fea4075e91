/*
 * A menu component that, when called, copies the high-score world rank and the Controller's energy
 * count into its two labels.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
	public TextMesh rankText;
	public TextMesh energyText;
	
	public void UpdateRank()
	{
		rankText.text = KTGameCenter.SharedCenter().highScoreRank.ToString();
	}
	
	public void UpdateEnergy()
	{
		energyText.text = Controller.SharedController().GetEnergyCount().ToString();
	}
}
