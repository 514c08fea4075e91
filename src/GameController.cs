/*
 * Registers itself in Awake as the shared instance and, on request, shows the Controller's energy
 * count in its label.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	private static GameController sharedInstance;
	
	public TextMesh energyText;
	
	private void Awake()
	{
		sharedInstance = this;
	}
	
	public static GameController SharedController()
	{
		return sharedInstance;
	}
	
	public void UpdateEnergy()
	{
		energyText.text = Controller.SharedController().GetEnergyCount().ToString();
	}
}
